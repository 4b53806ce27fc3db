/*
 * Shows trace output to the user as a modal message box, one box per entry. The TraceEvent
 * overloads ask the optional Filter first and then build the text, while Write and WriteLine show
 * their text as information. Show picks the icon from the event type and moves the box onto
 * ParentForm's thread when needed.
 */
using System.Diagnostics;
using System.Windows.Forms;

namespace Seagull.BtSystem.UI
{
    /// <summary>
    /// Shows each log entry to the user in a message box (owned by ParentForm when it is set): errors
    /// and warnings with their icon, the rest as information.
    /// </summary>
    public class SeagullMessageTraceListener : TraceListener
    {
        public Form ParentForm { get; set; }

        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
        {
            if (Filter != null && !Filter.ShouldTrace(eventCache, source, eventType, id, message, null, null, null))
                return;
            Show(message, eventType);
        }

        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string format, params object[] args)
        {
            if (Filter != null && !Filter.ShouldTrace(eventCache, source, eventType, id, format, args, null, null))
                return;
            // Without args the format is shown as it is, so braces in plain text do not throw.
            Show(args == null || args.Length == 0 ? format : string.Format(format, args), eventType);
        }

        /// <summary>
        /// The Filter is not asked here, and each call opens its own box, so text written in pieces
        /// gives several boxes.
        /// </summary>
        public override void Write(string message)
        {
            Show(message, TraceEventType.Information);
        }

        public override void WriteLine(string message)
        {
            Show(message, TraceEventType.Information);
        }

        private void Show(string text, TraceEventType eventType)
        {
            // TraceEventType ranks Critical (1) below Error (2), so both get the Error icon.
            // Information, Verbose and the activity types get Information.
            MessageBoxIcon icon = eventType <= TraceEventType.Error ? MessageBoxIcon.Error
                : eventType == TraceEventType.Warning ? MessageBoxIcon.Warning : MessageBoxIcon.Information;
            Form owner = ParentForm;
            // Invoke blocks the calling thread until the user closes the box on the form's thread.
            // A disposed form is dropped, and the box then shows without an owner.
            if (owner != null && !owner.IsDisposed && owner.InvokeRequired)
                owner.Invoke((MethodInvoker)(() => MessageBox.Show(owner, text, Application.ProductName, MessageBoxButtons.OK, icon)));
            else
                MessageBox.Show(owner != null && !owner.IsDisposed ? owner : null, text, Application.ProductName, MessageBoxButtons.OK, icon);
        }
    }

    /// <summary>Lets through the entries of the given levels.</summary>
    public class SeagullMessageTraceFilter : EventTypeFilter
    {
        /// <summary>
        /// Example: SourceLevels.Warning lets Critical, Error and Warning entries through and drops
        /// Information.
        /// </summary>
        public SeagullMessageTraceFilter(SourceLevels levels)
            : base(levels)
        {
        }
    }
}
