using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace Seagull.BtSystem.UI
{
    /// <summary>
    /// The suite's numbered messages: each MsgNum carries its text (with {0}.. for the values) in
    /// its Description, shown in a message box or read as text.
    /// </summary>
    public static partial class SeagullMessage
    {
        public enum MsgNum
        {
            [Description("Cannot connect to the database server {0}.")]
            IDE_MSG_129,
            [Description("The SQL Server Express installer '{0}' was not found.")]
            IDS_SQL_ERR_INVALID_SQL_INSTALLER_PATH,
            [Description("The computer management query failed: {0}")]
            WMIMgtException,
            [Description("The computer management query was refused: {0}")]
            WMISecExcetion,
            [Description("A database named {0} already exists.")]
            atsDbChekmkDBExists,
            [Description("{0} is not a valid database name.")]
            atsDbChekmkInvalidDbName,
            [Description("Unknown command line switch: {0}")]
            IDS_WIZARD_INVALID_SWITCH,
        }

        public static DialogResult Show(MsgNum id, params string[] parameters)
        {
            return Show(null, id, parameters);
        }

        public static DialogResult Show(IWin32Window owner, MsgNum id, params string[] parameters)
        {
            MessageBoxIcon icon = id.ToString().StartsWith("IDE_") || id.ToString().Contains("Exc") ? MessageBoxIcon.Error : MessageBoxIcon.Warning;
            return MessageBox.Show(owner, GetDescription(id, parameters), Application.ProductName, MessageBoxButtons.OK, icon);
        }

        /// <summary>The message's text with the values put in.</summary>
        public static string GetDescription(MsgNum id, params string[] parameters)
        {
            FieldInfo field = typeof(MsgNum).GetField(id.ToString());
            DescriptionAttribute text = field == null ? null : (DescriptionAttribute)field.GetCustomAttribute(typeof(DescriptionAttribute));
            string format = text == null ? id.ToString() : text.Description;
            return (parameters == null || parameters.Length == 0) ? format : string.Format(format, parameters);
        }
    }
}
