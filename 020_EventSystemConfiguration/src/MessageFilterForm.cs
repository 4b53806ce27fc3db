/*
 * Dialog that edits a FilterItem's Condition and its list of message IDs. The constructor keeps
 * the FilterItem and the message resource and hands both to MessageSelectionControl, which lists
 * the messages. UpdateView selects the condition and refreshes that control. On OK, Value is
 * rebuilt from the selected rows; the designer's DialogResult.OK on the button then closes the
 * form.
 */
using System;
using System.Windows.Forms;
using Seagull.Framework.Controls;
using System.Resources;
using System.Collections;
using System.Xml.XPath;
using XtremeReportControl;
using Seagull.Framework.Utility;

namespace EventSystem.Configuration
{
    internal partial class MessageFilterForm : FrameworkForm
    {
        FilterItem _currentFilterItem;
        ResourceManager _messagesResx;
	    ArrayList _messageIDs = new ArrayList();



        public MessageFilterForm(FilterItem filterItem, ResourceManager n_messagesResx)
        {
            _currentFilterItem = filterItem;
            _messagesResx = n_messagesResx;
            InitializeComponent();

            // Set after InitializeComponent, so it replaces the size the resources applied.
            Height = 480; 
            Width = 640;

            messageSelection.Filter = filterItem;
            messageSelection.MessagesResource = n_messagesResx;

            UpdateView();
        }

        bool _updatingView;
        private void UpdateView()
        {
            _updatingView = true;

            conditionComboBox.Items.Clear();
            conditionComboBox.Items.Add(Properties.Resources.filterConditionIsEqual);
            conditionComboBox.Items.Add(Properties.Resources.filterConditionIsNotEqual);


            switch (_currentFilterItem.Condition)
            {
                case FilterItem.FilterCondition.Equals:
                    conditionComboBox.SelectedIndex = 0;
                    break;
                case FilterItem.FilterCondition.NotEquals:
                    conditionComboBox.SelectedIndex = 1;
                    break;
            }


            // The flag guards only this form's combo box handler, not any events inside the
            // control.
            messageSelection.UpdateView();

            _updatingView = false;
        }

        /// <summary>
        /// Joins the Tag strings of the selected record rows with ", "; two rows tagged A and B
        /// give "A, B". With no rows selected Value becomes empty, as nothing checks for that.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
			string val = "";
		    foreach (XtremeReportControl.ReportRow row in messageSelection.SelectedRows )
		    {
			    // Group rows are skipped, so only rows with a record add an ID.
			    if (row.GroupRow == false)
			    {
				    XtremeReportControl.ReportRecord rec = row.Record;
				    if (val.Length > 0)
				    {
					    val = val + ", ";
				    }
				    // A Tag that is not a string adds nothing but its separator, since string +
				    // null gives the left side.
				    val = val + (rec.Tag as string);
			    }
		    }
		    _currentFilterItem.Value = val;
        }

        private void conditionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_updatingView)
            {
                switch (conditionComboBox.SelectedIndex)
                {
                    case 0:
                        _currentFilterItem.Condition = FilterItem.FilterCondition.Equals;
                        break;
                    case 1:
                        _currentFilterItem.Condition = FilterItem.FilterCondition.NotEquals;
                        break;
                }
            }

        }

        /// <summary>
        /// Opens this dialog's topic in the help.
        /// </summary>
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            HelpUtility.ShowTopic(this, "MessageFilterForm.html");
        }
    }
}
