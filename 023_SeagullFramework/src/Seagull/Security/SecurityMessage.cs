using System.Windows.Forms;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.Security
{
    /// <summary>
    /// The security programs' message boxes.
    /// </summary>
    public static class SecurityMessage
    {
        private const string Caption = "Security Center";

        public enum MsgNum
        {
            /// <summary>{0} error text of a background (engine) task.</summary>
            ConfigurationThreadError,
            /// <summary>{0} account, {1} permission, {2} application.</summary>
            PermDenied
        }

        public static DialogResult Show(MsgNum msgNum, params object[] args)
        {
            return Show(null, msgNum, args);
        }

        public static DialogResult Show(IWin32Window owner, MsgNum msgNum, params object[] args)
        {
            string text;
            switch (msgNum)
            {
                case MsgNum.PermDenied:
                    text = BtStrings.IDS_PERMISSION_DENIED_FROM_SECURITY_CENTER;
                    break;
                default:
                    text = "An error occurred while working on the label formats:\n\n{0}";
                    break;
            }
            return MessageBox.Show(owner, string.Format(text, args), Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
