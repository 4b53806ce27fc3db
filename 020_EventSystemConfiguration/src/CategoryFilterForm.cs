/*
 * Dialog that edits a FilterItem's Condition and category list in place. The constructor keeps the
 * FilterItem and a ResourceManager holding the message catalogue. UpdateView then fills the two
 * conditions, adds one checkbox per distinct category read from that catalogue, and checks the
 * categories named in Value. The condition combo box writes Condition at once, but checkbox
 * changes only raise a flag; Value is rebuilt from the checked names when the mouse leaves the
 * list and again when OK is accepted. Changes written before Cancel stay on the FilterItem.
 */
using System;
using System.Text;
using Seagull.Framework.Controls;
using System.Windows.Forms;
using System.Resources;

namespace EventSystem.Configuration
{
    internal partial class CategoryFilterForm : FrameworkForm
    {
        FilterItem _currentFilterItem;
        ResourceManager _messagesResx;


        /// <summary>
        /// InitializeComponent must run first, since UpdateView fills controls it creates.
        /// </summary>
        public CategoryFilterForm(FilterItem filterItem, ResourceManager n_messagesResx)
        {
            InitializeComponent();

            _currentFilterItem = filterItem;
            _messagesResx = n_messagesResx;

            UpdateView();
        }

        /// <summary>
        /// Held true while UpdateView sets SelectedIndex and check states, which raise
        /// SelectedIndexChanged and ItemCheck, so those handlers do not write back to the
        /// FilterItem or mark a user change.
        /// </summary>
        bool _updatingView = false;
        private void UpdateView()
        {
            _updatingView = true;

            conditionComboBox.Items.Clear();
            conditionComboBox.Items.Add(Properties.Resources.filterConditionIsEqual);
            conditionComboBox.Items.Add(Properties.Resources.filterConditionIsNotEqual);


            // A Condition other than these two leaves no item selected.
            switch (_currentFilterItem.Condition)
            {
                case FilterItem.FilterCondition.Equals:
                    conditionComboBox.SelectedIndex = 0;
                    break;
                case FilterItem.FilterCondition.NotEquals:
                    conditionComboBox.SelectedIndex = 1;
                    break;
            }


            categoryCheckedListBox.Items.Clear();
            // The catalogue is an XML string resource; every Message element must carry a Category
            // attribute, as its InnerText is read with no null check.
            string messages = _messagesResx.GetObject("Messages.Xml") as string;
            System.Xml.XmlDocument xmlDoc = new Seagull.Framework.Utility.SafeXmlDocument();
            xmlDoc.LoadXml(messages);
            System.Xml.XmlNodeList messageNodes = xmlDoc.GetElementsByTagName("Message");
            // Category names are in the resx. Find them.
            System.Windows.Forms.CheckedListBox.ObjectCollection checkBoxItems = categoryCheckedListBox.Items;

            foreach (System.Xml.XmlNode messageNode in messageNodes)
            {
                // The attribute is used as a resource key for the shown name; when the lookup
                // gives null or empty, the raw attribute text is shown instead.
                string category = _messagesResx.GetString(messageNode.Attributes["Category"].InnerText);
                if (String.IsNullOrEmpty(category))
                    category = messageNode.Attributes["Category"].InnerText;
                // See if it exists
                bool found = true;
                // found stays true only when no listed item already has this name, so a category
                // shared by many messages is added once.
                for (int i = 0; i < checkBoxItems.Count; i++)
                {
                    if (checkBoxItems[i].ToString() == category)
                        found = false; ;
                }

                if (found)
                    checkBoxItems.Add(category);
            }



            // Value is a comma list; spaces around each part are removed before matching.
            string[] checkedCategories = _currentFilterItem.Value.Split(',');
            for (int i = 0; i < categoryCheckedListBox.Items.Count; i++)
            {
                categoryCheckedListBox.SetItemCheckState(i, CheckState.Unchecked);
            }
            foreach (string category in checkedCategories)
            {
                string cat = category.Trim();
                // A value is a category's key or its shown name; "All" checks every category.
                // Names that match no category are ignored.
                string shown = _messagesResx.GetString(cat);
                int index = categoryCheckedListBox.FindStringExact(string.IsNullOrEmpty(shown) ? cat : shown);
                for (int i = 0; i < categoryCheckedListBox.Items.Count; i++)
                {
                    // FindStringExact gives -1 when nothing matches, so only "All" can check items
                    // then. Example: Value "Error, All" checks every item.
                    if (i == index || cat == "All")
                    {
                        categoryCheckedListBox.SetItemCheckState(i, CheckState.Checked);
                    }
                }
            }


            _updatingView = false;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (categoryCheckedListBox.CheckedItems.Count == 0)
            {
                // user message
                System.Windows.Forms.MessageBox.Show("At least one category must be selected", "No Categories Selected", MessageBoxButtons.OK);
                return; //returns without setting the DialogResult so that the form doesn't close.
            }

            // Checks made with the keyboard reach the value here, as no MouseLeave follows them.
            categoryCheckedListBox_MouseLeave(sender, e);
  

            this.DialogResult = DialogResult.OK;
            this.Close();

           
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Index 0 and 1 match the order the two conditions were added in UpdateView.
        /// </summary>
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
        /// Set only by user checks, not by UpdateView. Value is rebuilt on MouseLeave and when OK
        /// is accepted, so it reflects the checks made before then.
        /// </summary>
        bool _categoryCheckedStateChanged;
        /// <summary>
        /// Entering the list starts a fresh run of changes, so a later MouseLeave rebuilds Value
        /// only if a check was made in between.
        /// </summary>
        private void categoryCheckedListBox_MouseEnter(object sender, EventArgs e)
        {
            _categoryCheckedStateChanged = false;
        }

        private void categoryCheckedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!_updatingView)
            {
                _categoryCheckedStateChanged = true;
            }
        }

        /// <summary>
        /// Rebuilds Value from the shown names of the checked items. Example: with "Error" and
        /// "Printer" checked, Value becomes "Error, Printer".
        /// </summary>
        private void categoryCheckedListBox_MouseLeave(object sender, EventArgs e)
        {
            if (_categoryCheckedStateChanged)
            {
                int i = 0;
                _currentFilterItem.Value = "";
                foreach(object checkedItem in categoryCheckedListBox.CheckedItems)
                {
                    // The separator goes before every item but the first.
                    if (i++ > 0) _currentFilterItem.Value += ", ";
                    _currentFilterItem.Value += checkedItem.ToString();
                }

                _categoryCheckedStateChanged = false;
            }
        }

        /// <summary>
        /// Opens this dialog's topic in the help.
        /// </summary>
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            HelpUtility.ShowTopic(this, "CategoryFilterForm.html");
        }

    }
}
