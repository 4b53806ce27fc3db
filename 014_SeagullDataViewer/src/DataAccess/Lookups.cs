using System;
using System.Linq;
using System.Reflection;
using DevExpress.Xpo;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.DataViewer.DataAccess
{
    /// <summary>
    /// A row of StringResources: a string of the suite by resource name, with its English text.
    /// Localized is the BtStrings text of that name, or the stored text when BtStrings has none.
    /// </summary>
    public abstract class StringResource : XPLiteObject
    {
        [Key]
        public int StringID { get; set; }
        public int CategoryID { get; set; }
        public int Enumeration { get; set; }
        public string ResourceName { get; set; }
        public string String { get; set; }

        public string Localized
        {
            get
            {
                PropertyInfo text = string.IsNullOrEmpty(ResourceName) ? null : typeof(BtStrings).GetProperty(ResourceName, BindingFlags.Public | BindingFlags.Static);
                return text != null ? (string)text.GetValue(null, null) : String;
            }
        }
    }

    /// <summary>The severities (error, warning, information, verbose) of the events.</summary>
    [Persistent("StringResourcesSeverity")]
    public class StringResourcesSeverity : StringResource
    {
    }

    /// <summary>The categories of the events.</summary>
    [Persistent("StringResourcesCategory")]
    public class StringResourcesCategory : StringResource
    {
    }

    /// <summary>A computer of the system that events and jobs come from.</summary>
    [Persistent("Servers")]
    public class Server : XPLiteObject
    {
        [Key]
        public int ServerID { get; set; }
        public string ServerDescription { get; set; }
        public string Domain { get; set; }

        /// <summary>The computer's name, then its domain, one a line.</summary>
        public static string GetServerTooltip(Server server)
        {
            return JoinLines(server.ServerDescription, server.Domain);
        }

        internal static string JoinLines(params string[] lines)
        {
            return string.Join(Environment.NewLine, lines.Where(l => !string.IsNullOrEmpty(l)).ToArray());
        }
    }

    /// <summary>A printer that the printer monitor watches.</summary>
    [Persistent("PmPrinters")]
    public class Printer : XPLiteObject
    {
        [Key]
        public int PrinterID { get; set; }
        public string PrinterDescription { get; set; }
        public string Model { get; set; }
        public string Port { get; set; }

        /// <summary>The printer's name, model and port, one a line.</summary>
        public static string GetPrinterTooltip(Printer printer)
        {
            return Server.JoinLines(printer.PrinterDescription, printer.Model, printer.Port);
        }
    }
}
