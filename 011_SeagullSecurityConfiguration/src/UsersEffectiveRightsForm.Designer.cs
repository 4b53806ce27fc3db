namespace Seagull.Security.Configuration
{
    partial class UsersEffectiveRightsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UsersEffectiveRightsForm));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.effectiveRightsReportControl = new Seagull.Security.Configuration.PermissonReportControl();
            this.informationLabel = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.closeButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.selectButton = new System.Windows.Forms.Button();
            this.groupUserNameComboBox = new System.Windows.Forms.ComboBox();
            this.groupUserNameLabel = new System.Windows.Forms.Label();
            this.selectUserTimer = new System.Windows.Forms.Timer(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.effectiveRightsReportControl, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.informationLabel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.UseWaitCursor = true;
            // 
            // effectiveRightsReportControl
            // 
            this.effectiveRightsReportControl.ActionColumnWidth = 180;
            resources.ApplyResources(this.effectiveRightsReportControl, "effectiveRightsReportControl");
            this.effectiveRightsReportControl.Name = "effectiveRightsReportControl";
            this.effectiveRightsReportControl.ShowContextMenu = true;
            this.effectiveRightsReportControl.UseWaitCursor = true;
            // 
            // informationLabel
            // 
            resources.ApplyResources(this.informationLabel, "informationLabel");
            this.informationLabel.Name = "informationLabel";
            this.informationLabel.UseWaitCursor = true;
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.closeButton);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.UseWaitCursor = true;
            // 
            // closeButton
            // 
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Name = "closeButton";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.UseWaitCursor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.selectButton, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.groupUserNameComboBox, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.groupUserNameLabel, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.UseWaitCursor = true;
            // 
            // selectButton
            // 
            resources.ApplyResources(this.selectButton, "selectButton");
            this.selectButton.Name = "selectButton";
            this.selectButton.UseVisualStyleBackColor = true;
            this.selectButton.UseWaitCursor = true;
            this.selectButton.Click += new System.EventHandler(this.selectButton_Click);
            // 
            // groupUserNameComboBox
            // 
            this.groupUserNameComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            resources.ApplyResources(this.groupUserNameComboBox, "groupUserNameComboBox");
            this.groupUserNameComboBox.FormattingEnabled = true;
            this.groupUserNameComboBox.Name = "groupUserNameComboBox";
            this.groupUserNameComboBox.UseWaitCursor = true;
            this.groupUserNameComboBox.SelectedIndexChanged += new System.EventHandler(this.groupUserNameComboBox_SelectedIndexChanged);
            this.groupUserNameComboBox.Leave += new System.EventHandler(this.groupUserNameComboBox_Leave);
            this.groupUserNameComboBox.Enter += new System.EventHandler(this.groupUserNameComboBox_Enter);
            this.groupUserNameComboBox.TextChanged += new System.EventHandler(this.groupUserNameComboBox_TextChanged);
            // 
            // groupUserNameLabel
            // 
            resources.ApplyResources(this.groupUserNameLabel, "groupUserNameLabel");
            this.groupUserNameLabel.Name = "groupUserNameLabel";
            this.groupUserNameLabel.UseWaitCursor = true;
            // 
            // selectUserTimer
            // 
            this.selectUserTimer.Interval = 75;
            this.selectUserTimer.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // UsersEffectiveRightsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.closeButton;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "UsersEffectiveRightsForm";
            this.ShowIcon = false;
            this.UseWaitCursor = true;
            this.Load += new System.EventHandler(this.UsersEffectiveRightsForm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private PermissonReportControl effectiveRightsReportControl;
        private System.Windows.Forms.Label groupUserNameLabel;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Label informationLabel;
        private System.Windows.Forms.ComboBox groupUserNameComboBox;
        private System.Windows.Forms.Button selectButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Timer selectUserTimer;
    }
}
