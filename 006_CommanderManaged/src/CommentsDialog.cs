/*
 * Hosts a CommentsControl in a dialog form. DataIn and DataOut pass the caller's CommentsParam
 * straight to that control, and the OK and Cancel buttons record a DialogResult and then close the
 * form.
 */
using System;
using System.Windows.Forms;

namespace Commander.Managed
{
    public partial class CommentsDialog : Form
    {
        #region Constructors

        public CommentsDialog()
        {
            // This must run first because it creates m_commentsControl, which DataIn and DataOut
            // call into.
            InitializeComponent();
        }

        #endregion

        #region Public methods

        public void DataIn(CommentsControl.CommentsParam inParam)
        {
            m_commentsControl.DataIn(inParam);
        }
        public void DataOut(ref CommentsControl.CommentsParam outParam)
        {
            m_commentsControl.DataOut(ref outParam);
        }
        #endregion

        #region Private methods

        private void m_buttonOK_Click(object sender, EventArgs e)
        {
            // The result is set before Close so that the caller of ShowDialog sees OK.
            this.DialogResult = DialogResult.OK;
            Close();
        }
        private void m_buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion

    }
}
