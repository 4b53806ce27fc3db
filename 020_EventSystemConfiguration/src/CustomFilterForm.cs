/*
 * Dialog that edits one FilterItem in place. The constructor copies the item's field, condition
 * and value into the controls, and each change handler writes straight back to that same object.
 * Because edits land at once, Cancel only sets the dialog result, and anything already typed stays
 * in the FilterItem. The _updatingView flag is set while the constructor fills the controls, so
 * the handlers don't write the loaded values back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Seagull.Framework;
using Seagull.Framework.Controls;

namespace EventSystem.Configuration
{
    internal class CustomFilterForm : FrameworkForm
    {
        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel addRuleTableLayoutPanel;
        private RadioButton radioButton1;
        private Label valueLabel;
        private TextBox valueTextBox;
        private FlowLayoutPanel flowLayoutButtons;
        private Button okButton;
        private Button cancelButton;
        private ComboBox conditionComboBox;
        private Label conditionLabel;
        private Label label1;
        private Panel textPanel;
        private Button helpButton;
        private Label attributeLabel;
        private TextBox attributeTextBox;

        /// <summary>
        /// Holds the trimmed comma-separated parts of the value. UpdateValueList rebuilds it at
        /// load, and valueTextBox_TextChanged rebuilds it on each edit.
        /// </summary>
        private System.Collections.ArrayList _valueList = new System.Collections.ArrayList();
        private FilterItem _currentFilterItem;
        /// <summary>
        /// True only while the constructor loads the controls. During that time all three change
        /// handlers skip writing to the FilterItem.
        /// </summary>
        private bool _updatingView;

        public CustomFilterForm(FilterItem filterItem)
        {
            _currentFilterItem = filterItem;
            InitializeComponent();

            _updatingView = true;

            string variableName = MessageVariables.VariableToName(_currentFilterItem.Field);
            // A field with no display name, or the "UserDefined" marker itself, is edited through
            // the free-text attribute box, and the title then uses the UserDefined display name.
            // E.g. Field "MyAttr" puts "MyAttr" in the box, while Field "UserDefined" leaves the
            // box empty.
            if (_currentFilterItem.Field == "UserDefined" || string.IsNullOrEmpty(variableName))
            {
                attributeLabel.Show();
                attributeTextBox.Show();

                variableName = MessageVariables.VariableToName("UserDefined");
                
                if (_currentFilterItem.Field != "UserDefined")
                {
                    attributeTextBox.Text = _currentFilterItem.Field;
                }
                else
                {
                    attributeTextBox.Text = "";
                }
            }
            else
            {
                attributeLabel.Hide();
                attributeTextBox.Hide();
            }

            this.Text = string.Format(Properties.Resources.filterFormTitle, variableName);      

            conditionComboBox.Items.Clear();
            conditionComboBox.Items.Add(Properties.Resources.filterConditionIsEqual);       
            conditionComboBox.Items.Add(Properties.Resources.filterConditionIsNotEqual);      
            conditionComboBox.Items.Add(Properties.Resources.filterConditionContains);      
            conditionComboBox.Items.Add(Properties.Resources.filterConditionDoesNotContain);       
            conditionComboBox.Items.Add(Properties.Resources.filterConditionRegex); 

            // Combo indexes follow the order the conditions were added above. Equals and any value
            // outside the enum both select index 0.
            switch (_currentFilterItem.Condition)
            {
                default:
                case FilterItem.FilterCondition.Equals:
                    conditionComboBox.SelectedIndex = 0;
                    break;

                case FilterItem.FilterCondition.NotEquals:
                    conditionComboBox.SelectedIndex = 1;
                    break;

                case FilterItem.FilterCondition.Contains:
                    conditionComboBox.SelectedIndex = 2;
                    break;

                case FilterItem.FilterCondition.NotContains:
                    conditionComboBox.SelectedIndex = 3;
                    break;

                case FilterItem.FilterCondition.Regex:
                    conditionComboBox.SelectedIndex = 4;
                    break;
            }


            UpdateValueList(_currentFilterItem.Value);

            // Split always yields at least one part, so this branch runs whenever Value is
            // non-null. The value is shown one part per line: "Error, Warning" becomes the lines
            // "Error" and "Warning".
            if (_valueList.Count > 0)
            {
                string[] valueComponents = _currentFilterItem.Value.Split(',');
                for(int index = 0; index < valueComponents.Length; index++)
                {
                    valueComponents[index] = valueComponents[index].Trim();
                }

                // Setting Lines raises TextChanged, which is ignored here only because
                // _updatingView is still true.
                valueTextBox.Lines = valueComponents;
            }

            valueTextBox.Refresh();


            _updatingView = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Loads control text and layout from the form's resources. OK is the AcceptButton and
        /// Cancel the CancelButton, so Enter and Escape reach the same handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomFilterForm));
            this.addRuleTableLayoutPanel = new TableLayoutPanel();
            this.conditionComboBox = new ComboBox();
            this.conditionLabel = new Label();
            this.valueLabel = new Label();
            this.textPanel = new Panel();
            this.valueTextBox = new TextBox();
            this.flowLayoutButtons = new FlowLayoutPanel();
            this.helpButton = new Button();
            this.cancelButton = new Button();
            this.okButton = new Button();
            this.attributeLabel = new Label();
            this.attributeTextBox = new TextBox();
            this.label1 = new Label();
            this.radioButton1 = new RadioButton();
            this.addRuleTableLayoutPanel.SuspendLayout();
            this.textPanel.SuspendLayout();
            this.flowLayoutButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // addRuleTableLayoutPanel
            // 
            resources.ApplyResources(this.addRuleTableLayoutPanel, "addRuleTableLayoutPanel");
            this.addRuleTableLayoutPanel.BackColor = Color.Transparent;
            this.addRuleTableLayoutPanel.Controls.Add(this.conditionComboBox, 1, 1);
            this.addRuleTableLayoutPanel.Controls.Add(this.conditionLabel, 0, 1);
            this.addRuleTableLayoutPanel.Controls.Add(this.valueLabel, 0, 2);
            this.addRuleTableLayoutPanel.Controls.Add(this.textPanel, 1, 2);
            this.addRuleTableLayoutPanel.Controls.Add(this.flowLayoutButtons, 0, 4);
            this.addRuleTableLayoutPanel.Controls.Add(this.attributeLabel, 0, 0);
            this.addRuleTableLayoutPanel.Controls.Add(this.attributeTextBox, 1, 0);
            this.addRuleTableLayoutPanel.Controls.Add(this.label1, 1, 3);
            this.addRuleTableLayoutPanel.Name = "addRuleTableLayoutPanel";
            // 
            // conditionComboBox
            // 
            resources.ApplyResources(this.conditionComboBox, "conditionComboBox");
            this.conditionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.conditionComboBox.FormattingEnabled = true;
            this.conditionComboBox.Name = "conditionComboBox";
            this.conditionComboBox.SelectedIndexChanged += new EventHandler(this.conditionComboBox_SelectedIndexChanged);
            // 
            // conditionLabel
            // 
            resources.ApplyResources(this.conditionLabel, "conditionLabel");
            this.conditionLabel.Name = "conditionLabel";
            // 
            // valueLabel
            // 
            resources.ApplyResources(this.valueLabel, "valueLabel");
            this.valueLabel.Name = "valueLabel";
            // 
            // textPanel
            // 
            this.textPanel.BackColor = SystemColors.Control;
            this.textPanel.Controls.Add(this.valueTextBox);
            resources.ApplyResources(this.textPanel, "textPanel");
            this.textPanel.Name = "textPanel";
            // 
            // valueTextBox
            // 
            this.valueTextBox.AcceptsReturn = true;
            resources.ApplyResources(this.valueTextBox, "valueTextBox");
            this.valueTextBox.Name = "valueTextBox";
            this.valueTextBox.TextChanged += new EventHandler(this.valueTextBox_TextChanged);
            // 
            // flowLayoutButtons
            // 
            resources.ApplyResources(this.flowLayoutButtons, "flowLayoutButtons");
            this.addRuleTableLayoutPanel.SetColumnSpan(this.flowLayoutButtons, 2);
            this.flowLayoutButtons.Controls.Add(this.helpButton);
            this.flowLayoutButtons.Controls.Add(this.cancelButton);
            this.flowLayoutButtons.Controls.Add(this.okButton);
            this.flowLayoutButtons.Name = "flowLayoutButtons";
            // 
            // helpButton
            // 
            resources.ApplyResources(this.helpButton, "helpButton");
            this.helpButton.Name = "helpButton";
            this.helpButton.UseVisualStyleBackColor = true;
            this.helpButton.Click += new EventHandler(this.helpButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // attributeLabel
            // 
            resources.ApplyResources(this.attributeLabel, "attributeLabel");
            this.attributeLabel.Name = "attributeLabel";
            // 
            // attributeTextBox
            // 
            resources.ApplyResources(this.attributeTextBox, "attributeTextBox");
            this.attributeTextBox.Name = "attributeTextBox";
            this.attributeTextBox.TextChanged += new EventHandler(this.attributeTextBox_TextChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // radioButton1
            // 
            resources.ApplyResources(this.radioButton1, "radioButton1");
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.TabStop = true;
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // CustomFilterForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.addRuleTableLayoutPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomFilterForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.addRuleTableLayoutPanel.ResumeLayout(false);
            this.addRuleTableLayoutPanel.PerformLayout();
            this.textPanel.ResumeLayout(false);
            this.textPanel.PerformLayout();
            this.flowLayoutButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        private void UpdateValueList(string values)
        {
            string[] valueParts = values.Split(',');

            _valueList.Clear();

            for(int index = 0; index < valueParts.Length; index++)
            {
                _valueList.Add(valueParts[index].Trim());   
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Joins the lines with ", ", the separator the constructor splits on, so values
        /// round-trip. A separator is added only once text exists, so a leading blank line
        /// vanishes, while lines "Error" and "" give "Error, ".
        /// </summary>
        private void valueTextBox_TextChanged(object sender, EventArgs e)
        {
            if(!_updatingView)
            {
                string value = "";

                _valueList.Clear();

                foreach(string valueComponent in valueTextBox.Lines)
                {
                    if (value.Length > 0)
                    {
                        value += ", ";
                    }

                    value += valueComponent;

                    _valueList.Add(valueComponent);
                }

                _currentFilterItem.Value = value;
            }
        }

        /// <summary>
        /// Maps the index back in the same order as the constructor's switch. An index outside 0 to
        /// 4, such as -1 with nothing selected, returns without touching Condition.
        /// </summary>
        private void conditionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_updatingView)
            {
                switch (conditionComboBox.SelectedIndex)
                {
                    default:
                        return;
      
                    case 0:
                        _currentFilterItem.Condition = FilterItem.FilterCondition.Equals;
                        break;

                    case 1:
                        _currentFilterItem.Condition = FilterItem.FilterCondition.NotEquals;
                        break;

                    case 2:
                        _currentFilterItem.Condition = FilterItem.FilterCondition.Contains;
                        break;

                    case 3:
                        _currentFilterItem.Condition = FilterItem.FilterCondition.NotContains;
                        break;

                    case 4:
                        _currentFilterItem.Condition = FilterItem.FilterCondition.Regex;
                        break;
                }
            }
        }

        /// <summary>
        /// The typed text becomes Field itself, replacing "UserDefined"; an empty box sets Field to
        /// an empty string.
        /// </summary>
        private void attributeTextBox_TextChanged(object sender, EventArgs e)
        {
            if(!_updatingView)
            {
                _currentFilterItem.Field = attributeTextBox.Text;   
            }
        }

        private void helpButton_Click(object sender, EventArgs e)
        {
            HelpUtility.ShowTopic(this, "CustomFilterForm.html");
        }
    }
}
