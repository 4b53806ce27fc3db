using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.BtSystem.UI
{
    /// <summary>
    /// Helpers for the suite's windows.
    /// </summary>
    public static partial class UiHelper
    {
        private static readonly Regex IdsToken = new Regex(@"%(IDS_\w+)%");

        /// <summary>
        /// Puts the shared strings into a text: each %IDS_NAME% becomes BtStrings.IDS_NAME (the
        /// product and part names); unknown names stay as written.
        /// </summary>
        public static string ReplaceIDSString(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            return IdsToken.Replace(text, m =>
            {
                PropertyInfo property = typeof(BtStrings).GetProperty(m.Groups[1].Value, BindingFlags.Public | BindingFlags.Static);
                return property == null ? m.Value : (string)property.GetValue(null, null);
            });
        }

        /// <summary>ReplaceIDSString on the control's text.</summary>
        public static void ReplaceIDSString(Control control)
        {
            control.Text = ReplaceIDSString(control.Text);
        }
    }
}
