using Seagull.BarTender.Print;

namespace BatchMaker
{
    /// <summary>One print message as PrintResultForm's cards show it (fields Severity, Id and Text).</summary>
    public class PrintResultMessage
    {
        public PrintResultMessage(MessageSeverity severity, int id, string text)
        {
            Severity = severity.ToString();
            Id = id;
            Text = text;
        }

        /// <summary>The engine's severity by name, as the severity images are keyed in the form's resources.</summary>
        public string Severity { get; private set; }

        public int Id { get; private set; }

        public string Text { get; private set; }

        /// <summary>Errors are always shown; warnings and then information as the setting adds them.</summary>
        public bool IsShown(PrintMessageTypesToShow show)
        {
            return Severity == MessageSeverity.Error.ToString()
                || (Severity == MessageSeverity.Warning.ToString() && show >= PrintMessageTypesToShow.ErrorsWarnings)
                || show == PrintMessageTypesToShow.ErrorsWarningsInformation;
        }
    }
}
