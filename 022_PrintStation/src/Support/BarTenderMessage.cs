/*
 * Copies an engine message's severity and text into read-only properties at construction; ToString
 * renders them as severity, a colon and the text.
 */
using Seagull.BarTender.Print;

namespace PrintStation.Support
{
    /// <summary>An engine message as the message list shows it.</summary>
    public class BarTenderMessage
    {
        public BarTenderMessage(Message message)
        {
            Severity = message.Severity;
            Text = message.Text;
        }

        public MessageSeverity Severity { get; private set; }

        public string Text { get; private set; }

        public override string ToString()
        {
            return Severity + ": " + Text;
        }
    }
}
