/*
 * Shows the Security Center's message boxes. A MsgNum picks the text, buttons and icon, the args
 * fill the text's placeholders through string.Format, and the button the user pressed is returned.
 * Unless a case says otherwise, the box has only OK and an error icon. The two overwrite questions
 * offer Yes and No, and a few notices use the information icon.
 */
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

        /// <summary>
        /// Values whose comment names no {0} take no args, and string.Format ignores any that are
        /// given.
        /// </summary>
        public enum MsgNum
        {
            /// <summary>{0} error text of a background (engine) task.</summary>
            ConfigurationThreadError,
            /// <summary>{0} account, {1} permission, {2} application.</summary>
            PermDenied,
            /// <summary>{0} error text.</summary>
            FailedToSave,
            /// <summary>{0} the path given.</summary>
            InvalidPath,
            /// <summary>{0} why the file cannot be the shared file.</summary>
            ErrorSharedFile,
            /// <summary>{0} the new shared file.</summary>
            CreatedSharedFile,
            /// <summary>{0} error text.</summary>
            AccessDenied,
            /// <summary>{0} why the settings cannot be read.</summary>
            InvalidSharedFile,
            /// <summary>{0} the shared file; Yes uses the settings already in it.</summary>
            OverwriteSharedFile,
            DBAlreadyConfigured,
            /// <summary>Yes uses the settings already in the system database.</summary>
            OverwriteDBSettings,
            DBNotConfigured
        }

        public static DialogResult Show(MsgNum msgNum, params object[] args)
        {
            return Show(null, msgNum, args);
        }

        public static DialogResult Show(IWin32Window owner, MsgNum msgNum, params object[] args)
        {
            // The buttons and icon start at OK and error; only the cases that differ set them.
            string text;
            MessageBoxButtons buttons = MessageBoxButtons.OK;
            MessageBoxIcon icon = MessageBoxIcon.Error;
            switch (msgNum)
            {
                // This text comes from the string resources rather than a literal here.
                // SecurityManager passes the account name, the permission text and the application
                // text as its arguments.
                case MsgNum.PermDenied:
                    text = BtStrings.IDS_PERMISSION_DENIED_FROM_SECURITY_CENTER;
                    break;
                case MsgNum.FailedToSave:
                    text = "The security settings could not be saved:\n\n{0}";
                    break;
                case MsgNum.InvalidPath:
                    text = "\"{0}\" is not a valid full path of a file.";
                    break;
                case MsgNum.ErrorSharedFile:
                    text = "This file cannot be the shared file: {0}";
                    break;
                case MsgNum.CreatedSharedFile:
                    text = "The shared file \"{0}\" has been created.";
                    icon = MessageBoxIcon.Information;
                    break;
                case MsgNum.AccessDenied:
                    text = "Access denied:\n\n{0}";
                    break;
                case MsgNum.InvalidSharedFile:
                    text = "The file does not hold valid security settings:\n\n{0}";
                    break;
                // Only the two overwrite questions can return something other than OK, so only
                // their callers need the DialogResult.
                case MsgNum.OverwriteSharedFile:
                    text = "\"{0}\" already holds security settings. Use them in place of the current settings?";
                    buttons = MessageBoxButtons.YesNo;
                    icon = MessageBoxIcon.Question;
                    break;
                case MsgNum.DBAlreadyConfigured:
                    text = "The system database holds no security settings yet: the current settings will be used.";
                    icon = MessageBoxIcon.Information;
                    break;
                case MsgNum.OverwriteDBSettings:
                    text = "The system database already holds security settings. Use them in place of the current settings?";
                    buttons = MessageBoxButtons.YesNo;
                    icon = MessageBoxIcon.Question;
                    break;
                case MsgNum.DBNotConfigured:
                    text = "The system database is not set up. Run the database setup first.";
                    break;
                // ConfigurationThreadError, and any value without a case of its own, ends up here,
                // with the first of the args as the error text.
                default:
                    text = "An error occurred while working on the label formats:\n\n{0}";
                    break;
            }
            // string.Format throws FormatException when the text has a placeholder and args holds
            // too few items, for example Show(MsgNum.InvalidPath) with no args.
            return MessageBox.Show(owner, string.Format(text, args), Caption, buttons, icon);
        }
    }
}
