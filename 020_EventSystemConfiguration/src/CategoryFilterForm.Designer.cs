namespace EventSystem.Configuration
{
    partial class CategoryFilterForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CategoryFilterForm));
            this.addRuleTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.conditionLabel = new System.Windows.Forms.Label();
            this.conditionComboBox = new System.Windows.Forms.ComboBox();
            this.categoryLabel = new System.Windows.Forms.Label();
            this.categoryCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.addRuleTableLayoutPanel.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // addRuleTableLayoutPanel
            // 
            resources.ApplyResources(this.addRuleTableLayoutPanel, "addRuleTableLayoutPanel");
            this.addRuleTableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            this.addRuleTableLayoutPanel.Controls.Add(this.conditionLabel, 0, 4);
            this.addRuleTableLayoutPanel.Controls.Add(this.conditionComboBox, 1, 4);
            this.addRuleTableLayoutPanel.Controls.Add(this.categoryLabel, 0, 5);
            this.addRuleTableLayoutPanel.Controls.Add(this.categoryCheckedListBox, 1, 5);
            this.addRuleTableLayoutPanel.Name = "addRuleTableLayoutPanel";
            // 
            // conditionLabel
            // 
            resources.ApplyResources(this.conditionLabel, "conditionLabel");
            this.conditionLabel.Name = "conditionLabel";
            // 
            // conditionComboBox
            // 
            resources.ApplyResources(this.conditionComboBox, "conditionComboBox");
            this.conditionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.conditionComboBox.FormattingEnabled = true;
            this.conditionComboBox.Name = "conditionComboBox";
            this.conditionComboBox.SelectedIndexChanged += new System.EventHandler(this.conditionComboBox_SelectedIndexChanged);
            // 
            // categoryLabel
            // 
            resources.ApplyResources(this.categoryLabel, "categoryLabel");
            this.categoryLabel.Name = "categoryLabel";
            // 
            // categoryCheckedListBox
            // 
            resources.ApplyResources(this.categoryCheckedListBox, "categoryCheckedListBox");
            this.categoryCheckedListBox.CheckOnClick = true;
            this.categoryCheckedListBox.FormattingEnabled = true;
            this.categoryCheckedListBox.Name = "categoryCheckedListBox";
            this.categoryCheckedListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.categoryCheckedListBox_ItemCheck);
            this.categoryCheckedListBox.MouseEnter += new System.EventHandler(this.categoryCheckedListBox_MouseEnter);
            this.categoryCheckedListBox.MouseLeave += new System.EventHandler(this.categoryCheckedListBox_MouseLeave);
            // 
            // radioButton1
            // 
            resources.ApplyResources(this.radioButton1, "radioButton1");
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.TabStop = true;
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.okButton);
            this.flowLayoutPanel1.Controls.Add(this.cancelButton);
            this.flowLayoutPanel1.Controls.Add(this.buttonHelp);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // CategoryFilterForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.addRuleTableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CategoryFilterForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.addRuleTableLayoutPanel.ResumeLayout(false);
            this.addRuleTableLayoutPanel.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel addRuleTableLayoutPanel;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.Label categoryLabel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.ComboBox conditionComboBox;
        private System.Windows.Forms.Label conditionLabel;
        private System.Windows.Forms.CheckedListBox categoryCheckedListBox;
        private System.Windows.Forms.Button buttonHelp;
    }
}
