/*
 * Moves comment settings between a CommentsParam and the control's check box and rich text box.
 * DataIn fills the controls from the object, and DataOut copies their current state back.
 */
using System.Windows.Forms;

namespace Commander.Managed
{
    public partial class CommentsControl : UserControl
    {
        public CommentsControl()
        {
            InitializeComponent();
        }

        #region Public interfaces

        public class CommentsParam
        {
            public string sTaskListComments;
            public CheckState cbPopup;
        }

        public void DataIn(CommentsParam inParam)
        {
            m_cbPopupComments.CheckState    = inParam.cbPopup;
            m_rbComments.Text               = inParam.sTaskListComments;
        }
        /// <summary>
        /// Writes into the fields of the object the caller passes and never replaces the reference,
        /// so outParam must not be null.
        /// </summary>
        public void DataOut(ref CommentsParam outParam)
        {
            outParam.cbPopup             = m_cbPopupComments.CheckState;
            outParam.sTaskListComments   = m_rbComments.Text;
        }

        #endregion
    }
}
