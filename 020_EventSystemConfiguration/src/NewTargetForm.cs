/*
 * Dialog for choosing the channel of a new target from a list of localized channel names. The four
 * messaging channels are always listed, and callers add the event log and system database entries
 * through ShowEventLog and ShowSystemDatabase. The list sorts ascending, so display order follows
 * the localized names, not the order items are added. On OK the selected row's text goes into
 * ChosenChannel, so callers get back a resource string, not an enum, and must compare it against
 * the same resources.
 */
using System;
using System.Windows.Forms;
using Seagull.Framework.Controls;

namespace EventSystem.Configuration
{
    internal class NewTargetForm : FrameworkForm
    {
        /// <summary>
        /// Starts empty and stays that way if OK is pressed with nothing selected.
        /// </summary>
        private string chosenChannel;

        private System.ComponentModel.IContainer components = null;
        private Button OKButton;
        private Button cancelButton;
        private ListView targetList;
        private ColumnHeader targetColumn;
        private FlowLayoutPanel targetListLayoutPanel;
        private FlowLayoutPanel buttonLayoutPanel;
        private Label targetInfoLabel;
        private Button buttonHelp;

        public NewTargetForm()
        {
            InitializeComponent();
            InitializeView();
        }

        private void InitializeView()
        {
            chosenChannel = "";

            targetList.Items.Clear();

            // Only the first added item is kept so it can be preselected. Because of sorting, that
            // row need not be at the top.
            ListViewItem targetItem = targetList.Items.Add(Properties.Resources.eventChannelAIM);
            targetList.Items.Add(Properties.Resources.eventChannelEMailSMTP);
            targetList.Items.Add(Properties.Resources.eventChannelMSN);
            targetList.Items.Add(Properties.Resources.eventChannelYahoo);

            targetItem.Selected = true;
        }

        public string ChosenChannel
        {
            get
            {
                return chosenChannel;
            }

            set
            {
                chosenChannel = value;
            }
        }

        /// <summary>
        /// Each call with true adds another entry, so two calls list it twice; false does nothing.
        /// </summary>
        public void ShowEventLog(bool show)
        {
            if (show)
            {
                targetList.Items.Add(Properties.Resources.eventChannelLog);
            }
        }

        public void ShowSystemDatabase(bool show)
        {
            if (show)
            {
                targetList.Items.Add(Properties.Resources.eventChannelSystemDatabase);
            }
        }

        /// <summary>
        /// Also runs on a double-click in the list. The result is OK even with no selection, and
        /// ChosenChannel then keeps its previous value.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            if (targetList.SelectedItems.Count > 0)
            {
                ChosenChannel = targetList.SelectedItems[0].Text;
            }

            DialogResult = DialogResult.OK;

            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;

            Close();
        }

        /// <summary>
        /// Compares the row text with each channel resource to pick its description. Text matching
        /// none leaves the label as it was, and no selection shows the prompt text.
        /// </summary>
        private void targetList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(targetList.SelectedItems.Count > 0)
            {
                string selection = targetList.SelectedItems[0].Text;

                if(selection == Properties.Resources.eventChannelAIM)
                {
                    targetInfoLabel.Text = Properties.Resources.eventChannelInfoAim;
                }
                else if(selection == Properties.Resources.eventChannelEMailSMTP)
                {
                    targetInfoLabel.Text = Properties.Resources.eventChannelInfoEmail;
                }
                else if(selection == Properties.Resources.eventChannelLog)
                {
                    targetInfoLabel.Text = Properties.Resources.eventChannelInfoLog;
                }
                else if(selection == Properties.Resources.eventChannelMSN)
                {
                    targetInfoLabel.Text = Properties.Resources.eventChannelInfoMsn;
                }
                else if(selection == Properties.Resources.eventChannelYahoo)
                {
                    targetInfoLabel.Text = Properties.Resources.eventChannelInfoYahoo;
                }
                else if (selection == Properties.Resources.eventChannelSystemDatabase)
                {
                    targetInfoLabel.Text = Properties.Resources.eventChannelInfoSystemDatabase;
                } 
            }
            else
            {
                targetInfoLabel.Text = Properties.Resources.eventChannelInfoSelect;
            }
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            HelpUtility.ShowTopic(this, "NewTargetForm.html");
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
        /// The list shows one non-clickable column in Details view and sorts ascending; a
        /// double-click goes to the OK handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewTargetForm));
            this.OKButton = new Button();
            this.cancelButton = new Button();
            this.targetList = new ListView();
            this.targetColumn = new ColumnHeader();
            this.targetListLayoutPanel = new FlowLayoutPanel();
            this.targetInfoLabel = new Label();
            this.buttonLayoutPanel = new FlowLayoutPanel();
            this.buttonHelp = new Button();
            this.targetListLayoutPanel.SuspendLayout();
            this.buttonLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // OKButton
            // 
            resources.ApplyResources(this.OKButton, "OKButton");
            this.OKButton.Name = "OKButton";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new EventHandler(this.OKButton_Click);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            // 
            // targetList
            // 
            resources.ApplyResources(this.targetList, "targetList");
            this.targetList.Columns.AddRange(new ColumnHeader[] {
                this.targetColumn});
            this.targetList.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.targetList.Name = "targetList";
            this.targetList.Sorting = SortOrder.Ascending;
            this.targetList.UseCompatibleStateImageBehavior = false;
            this.targetList.View = View.Details;
            this.targetList.DoubleClick += new EventHandler(this.OKButton_Click);
            this.targetList.SelectedIndexChanged += new EventHandler(this.targetList_SelectedIndexChanged);
            // 
            // targetColumn
            // 
            this.targetColumn.Tag = Properties.Resources.String1;
            resources.ApplyResources(this.targetColumn, "targetColumn");
            // 
            // targetListLayoutPanel
            // 
            this.targetListLayoutPanel.Controls.Add(this.targetList);
            this.targetListLayoutPanel.Controls.Add(this.targetInfoLabel);
            resources.ApplyResources(this.targetListLayoutPanel, "targetListLayoutPanel");
            this.targetListLayoutPanel.Name = "targetListLayoutPanel";
            // 
            // targetInfoLabel
            // 
            resources.ApplyResources(this.targetInfoLabel, "targetInfoLabel");
            this.targetInfoLabel.Name = "targetInfoLabel";
            // 
            // buttonLayoutPanel
            // 
            this.buttonLayoutPanel.Controls.Add(this.OKButton);
            this.buttonLayoutPanel.Controls.Add(this.cancelButton);
            this.buttonLayoutPanel.Controls.Add(this.buttonHelp);
            resources.ApplyResources(this.buttonLayoutPanel, "buttonLayoutPanel");
            this.buttonLayoutPanel.Name = "buttonLayoutPanel";
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new EventHandler(this.buttonHelp_Click);
            // 
            // NewTargetForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.buttonLayoutPanel);
            this.Controls.Add(this.targetListLayoutPanel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewTargetForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.targetListLayoutPanel.ResumeLayout(false);
            this.targetListLayoutPanel.PerformLayout();
            this.buttonLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
