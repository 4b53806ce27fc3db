/*
 * Translates filter field keys such as "Message.ID" or "Printer.Name" into display names read from
 * the project's resources, and back again, using one static table. Both lookups scan the table in
 * order and return the first match, or null when nothing matches. TemplateName combines them so
 * that a name written into a template converts back to the same key.
 */
using System;

namespace EventSystem.Configuration
{
    internal class MessageVariables
    {
        /// <summary>
        /// Private constructor: the class offers only static members, so no instance is needed.
        /// </summary>
        private MessageVariables()
        {            
        }

#region Variable names
        /// <summary>
        /// Order matters: both lookups stop at the first match, so when two entries share a display
        /// name the earlier key wins. Display texts come from resources, while "XML" uses the same
        /// text for key and name.
        /// </summary>
        public static readonly VariableName[] VariableNames = new VariableName[] 
            {
                // common
                new VariableName("Severity", Properties.Resources.filterFieldSeverity),
                new VariableName("Category", Properties.Resources.filterFieldCategory),
                new VariableName("XML", "XML"),
                //message
                new VariableName("Message", Properties.Resources.filterFieldMessage),
                new VariableName("Message.ID", Properties.Resources.filterFieldMessageID),
                new VariableName("Message.Name", Properties.Resources.filterFieldMessageName),
                //computer
                new VariableName("Computer.Name", Properties.Resources.filterFieldComputerName),
                new VariableName("Computer.IPAddress", Properties.Resources.filterFieldComputerIPAddress),
                //printer
                new VariableName("Printer.Name", Properties.Resources.filterFieldPrinterName),
                new VariableName("Printer.Port", Properties.Resources.filterFieldPrinterPort),
                new VariableName("Printer.Model", Properties.Resources.filterFieldPrinterModel),
                new VariableName("Printer.DriverVersion", Properties.Resources.filterFieldPrinterDriverVersion),
                new VariableName("Printer.Status", Properties.Resources.filterFieldPrinterStatus),
                new VariableName("Printer.Location", Properties.Resources.filterFieldPrinterLocation),
                new VariableName("Printer.Comment", Properties.Resources.filterFieldPrinterComment),
                //job
                new VariableName("Job.Status", Properties.Resources.filterFieldJobStatus),
                new VariableName("Job.ID", Properties.Resources.filterFieldJobID),
                new VariableName("Job.User", Properties.Resources.filterFieldJobUser),
                new VariableName("Job.Name", Properties.Resources.filterFieldJobName),
                new VariableName("Job.TotalPages", Properties.Resources.filterFieldJobTotalPages),
                new VariableName("Job.PagesPrinted", Properties.Resources.filterFieldJobPagesPrinted),
                new VariableName("Job.Priority", Properties.Resources.filterFieldJobPriority),
                //inventory
                new VariableName("Inventory.Description", Properties.Resources.filterFieldInventoryDescription),
                new VariableName("Inventory.PartNumber", Properties.Resources.filterFieldInventoryPartNumber),
                new VariableName("Inventory.Notes", Properties.Resources.filterFieldInventoryNotes),
                new VariableName("Inventory.Type", Properties.Resources.filterFieldInventoryType),
                new VariableName("Inventory.Category", Properties.Resources.filterFieldInventoryCategory),
                new VariableName("Inventory.Usage", Properties.Resources.filterFieldInventoryUsage),
                // user defined
                new VariableName("UserDefined", Properties.Resources.filterFieldUserDefined),
            };
        /// <summary>
        /// One key with its display text; being a struct, each copy taken from the table is an
        /// independent value.
        /// </summary>
        internal struct VariableName
        {
            public string Variable;
            public string Name;

            internal VariableName(string variable, string name)
            {
                Variable = variable;
                Name = name;
            }
        }
#endregion

        /// <summary>
        /// Linear, exact and case-sensitive scan; an unknown key such as "Job.Id" (instead of
        /// "Job.ID") returns null.
        /// </summary>
        public static string VariableToName(string variable)
        {
            foreach (VariableName name in VariableNames)
            {
                if (name.Variable == variable)
                    return name.Name;
            }
            return null;
        }

        /// <summary>
        /// Same scan in the reverse direction, matching on display text; returns null when no entry
        /// matches.
        /// </summary>
        public static string NameToVariable(string name)
        {
            foreach (VariableName variableName in VariableNames)
            {
                if (variableName.Name == name)
                    return variableName.Variable;
            }
            return null;
        }

        /// <summary>
        /// How a message template shows the field: its display name, or its key where an earlier
        /// field has the same display name, so that NameToVariable gives the same key back.
        /// </summary>
        public static string TemplateName(string variable)
        {
            string name = VariableToName(variable);
            // Worked case: for "Job.ID" with a unique display text, the round trip gives "Job.ID"
            // back, so the display text is returned. An unknown key gets null from VariableToName
            // and is returned unchanged.
            return name != null && NameToVariable(name) == variable ? name : variable;
        }
    }
}
