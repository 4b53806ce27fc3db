/*
 * Builds an observable list of wrapped BarTender messages, keeping only those that pass the chosen
 * severity level.
 */
using System.Collections.ObjectModel;

using Seagull.BarTender.Print;

using PrintStation.Support;


namespace PrintStation.UI.MessageResponse
{
    public class MessageCollection : ObservableCollection<BarTenderMessage>
    {
        /// <summary>
        /// All keeps every message, ErrorsAndWarnings keeps Warning and Error, and Errors keeps
        /// only Error. For example, a Warning passes under ErrorsAndWarnings but is dropped under
        /// Errors. Any other level adds nothing, leaving the list empty.
        /// </summary>
        public MessageCollection(Messages messages, AppData.SeverityLevel severityLevel)
        {
            foreach (Message message in messages)
            {
                bool add = false;

                if (severityLevel == AppData.SeverityLevel.All)
                {
                    add = true;
                }
                else if(severityLevel == AppData.SeverityLevel.ErrorsAndWarnings)
                {
                    add = ((message.Severity == MessageSeverity.Warning) || (message.Severity == MessageSeverity.Error));
                }
                else if(severityLevel == AppData.SeverityLevel.Errors)
                {
                    if(message.Severity == MessageSeverity.Error)
                        add = true;
                }

                if(add)
                    Add(new BarTenderMessage(message));
            }
        }
    }
}
