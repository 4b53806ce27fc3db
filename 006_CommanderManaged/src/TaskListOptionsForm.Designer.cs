using System;
namespace Commander.Managed {
	partial class TaskListOptionsForm {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.Font = System.Drawing.SystemFonts.DialogFont;
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskListOptionsForm));
			this.m_dataGridViewVariables = new System.Windows.Forms.DataGridView();
			this.m_columnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.m_columnValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.m_contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.m_insertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.m_moveUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_moveDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
			this.m_flowLayoutPanelButtons = new System.Windows.Forms.FlowLayoutPanel();
			this.m_buttonHelp = new System.Windows.Forms.Button();
			this.m_buttonCancel = new System.Windows.Forms.Button();
			this.m_buttonOK = new System.Windows.Forms.Button();
			this.m_tabControlMain = new System.Windows.Forms.TabControl();
			this.m_tabPageComments = new System.Windows.Forms.TabPage();
			this.m_tabPageVariables = new System.Windows.Forms.TabPage();
			this.m_menustripAdd = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.m_addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_commentsControl = new Commander.Managed.CommentsControl();
			((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewVariables)).BeginInit();
			this.m_contextMenuStrip.SuspendLayout();
			this.m_tableLayoutPanelMain.SuspendLayout();
			this.m_flowLayoutPanelButtons.SuspendLayout();
			this.m_tabControlMain.SuspendLayout();
			this.m_tabPageComments.SuspendLayout();
			this.m_tabPageVariables.SuspendLayout();
			this.m_menustripAdd.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_dataGridViewVariables
			// 
			this.m_dataGridViewVariables.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
			this.m_dataGridViewVariables.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.m_dataGridViewVariables.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_columnName,
            this.m_columnValue});
			resources.ApplyResources(this.m_dataGridViewVariables, "m_dataGridViewVariables");
			this.m_dataGridViewVariables.Name = "m_dataGridViewVariables";
			this.m_dataGridViewVariables.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.m_dataGridViewVariables_UserDeletingRow);
			this.m_dataGridViewVariables.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.m_dataGridViewVariables_CellMouseClick);
			this.m_dataGridViewVariables.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_dataGridViewVariables_CellEndEdit);
			this.m_dataGridViewVariables.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.m_dataGridViewVariables_UserAddedRow);
			// 
			// m_columnName
			// 
			resources.ApplyResources(this.m_columnName, "m_columnName");
			this.m_columnName.Name = "m_columnName";
			this.m_columnName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// m_columnValue
			// 
			resources.ApplyResources(this.m_columnValue, "m_columnValue");
			this.m_columnValue.Name = "m_columnValue";
			this.m_columnValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// m_contextMenuStrip
			// 
			resources.ApplyResources(this.m_contextMenuStrip, "m_contextMenuStrip");
			this.m_contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_insertToolStripMenuItem,
            this.m_deleteToolStripMenuItem,
            this.toolStripSeparator1,
            this.m_moveUpToolStripMenuItem,
            this.m_moveDownToolStripMenuItem});
			this.m_contextMenuStrip.Name = "contextMenuStrip";
			// 
			// m_insertToolStripMenuItem
			// 
			resources.ApplyResources(this.m_insertToolStripMenuItem, "m_insertToolStripMenuItem");
			this.m_insertToolStripMenuItem.Name = "m_insertToolStripMenuItem";
			this.m_insertToolStripMenuItem.Click += new System.EventHandler(this.m_insertToolStripMenuItem_Click);
			// 
			// m_deleteToolStripMenuItem
			// 
			resources.ApplyResources(this.m_deleteToolStripMenuItem, "m_deleteToolStripMenuItem");
			this.m_deleteToolStripMenuItem.Name = "m_deleteToolStripMenuItem";
			this.m_deleteToolStripMenuItem.Click += new System.EventHandler(this.m_deleteToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// m_moveUpToolStripMenuItem
			// 
			resources.ApplyResources(this.m_moveUpToolStripMenuItem, "m_moveUpToolStripMenuItem");
			this.m_moveUpToolStripMenuItem.Name = "m_moveUpToolStripMenuItem";
			this.m_moveUpToolStripMenuItem.Click += new System.EventHandler(this.m_moveUpToolStripMenuItem_Click);
			// 
			// m_moveDownToolStripMenuItem
			// 
			resources.ApplyResources(this.m_moveDownToolStripMenuItem, "m_moveDownToolStripMenuItem");
			this.m_moveDownToolStripMenuItem.Name = "m_moveDownToolStripMenuItem";
			this.m_moveDownToolStripMenuItem.Click += new System.EventHandler(this.m_moveDownToolStripMenuItem_Click);
			// 
			// m_tableLayoutPanelMain
			// 
			resources.ApplyResources(this.m_tableLayoutPanelMain, "m_tableLayoutPanelMain");
			this.m_tableLayoutPanelMain.Controls.Add(this.m_flowLayoutPanelButtons, 0, 1);
			this.m_tableLayoutPanelMain.Controls.Add(this.m_tabControlMain, 0, 0);
			this.m_tableLayoutPanelMain.Name = "m_tableLayoutPanelMain";
			// 
			// m_flowLayoutPanelButtons
			// 
			this.m_flowLayoutPanelButtons.Controls.Add(this.m_buttonHelp);
			this.m_flowLayoutPanelButtons.Controls.Add(this.m_buttonCancel);
			this.m_flowLayoutPanelButtons.Controls.Add(this.m_buttonOK);
			resources.ApplyResources(this.m_flowLayoutPanelButtons, "m_flowLayoutPanelButtons");
			this.m_flowLayoutPanelButtons.Name = "m_flowLayoutPanelButtons";
			// 
			// m_buttonHelp
			// 
			resources.ApplyResources(this.m_buttonHelp, "m_buttonHelp");
			this.m_buttonHelp.Name = "m_buttonHelp";
			this.m_buttonHelp.UseVisualStyleBackColor = true;
			this.m_buttonHelp.Click += new System.EventHandler(this.m_buttonHelp_Click);
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.m_buttonCancel, "m_buttonCancel");
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.UseVisualStyleBackColor = true;
			this.m_buttonCancel.Click += new System.EventHandler(this.m_buttonCancel_Click);
			// 
			// m_buttonOK
			// 
			resources.ApplyResources(this.m_buttonOK, "m_buttonOK");
			this.m_buttonOK.Name = "m_buttonOK";
			this.m_buttonOK.UseVisualStyleBackColor = true;
			this.m_buttonOK.Click += new System.EventHandler(this.m_buttonOK_Click);
			// 
			// m_tabControlMain
			// 
			this.m_tabControlMain.Controls.Add(this.m_tabPageComments);
			this.m_tabControlMain.Controls.Add(this.m_tabPageVariables);
			resources.ApplyResources(this.m_tabControlMain, "m_tabControlMain");
			this.m_tabControlMain.Name = "m_tabControlMain";
			this.m_tabControlMain.SelectedIndex = 0;
			this.m_tabControlMain.SelectedIndexChanged += new System.EventHandler(this.m_tabControlMain_SelectedIndexChanged);
			// 
			// m_tabPageComments
			// 
			this.m_tabPageComments.Controls.Add(this.m_commentsControl);
			resources.ApplyResources(this.m_tabPageComments, "m_tabPageComments");
			this.m_tabPageComments.Name = "m_tabPageComments";
			this.m_tabPageComments.UseVisualStyleBackColor = true;
			// 
			// m_tabPageVariables
			// 
			this.m_tabPageVariables.Controls.Add(this.m_dataGridViewVariables);
			resources.ApplyResources(this.m_tabPageVariables, "m_tabPageVariables");
			this.m_tabPageVariables.Name = "m_tabPageVariables";
			this.m_tabPageVariables.UseVisualStyleBackColor = true;
			// 
			// m_menustripAdd
			// 
			this.m_menustripAdd.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_addToolStripMenuItem});
			this.m_menustripAdd.Name = "m_menustripAdd";
			resources.ApplyResources(this.m_menustripAdd, "m_menustripAdd");
			// 
			// m_addToolStripMenuItem
			// 
			this.m_addToolStripMenuItem.Name = "m_addToolStripMenuItem";
			resources.ApplyResources(this.m_addToolStripMenuItem, "m_addToolStripMenuItem");
			this.m_addToolStripMenuItem.Click += new System.EventHandler(this.m_addToolStripMenuItem_Click);
			// 
			// m_commentsControl
			// 
			resources.ApplyResources(this.m_commentsControl, "m_commentsControl");
			this.m_commentsControl.Name = "m_commentsControl";
			// 
			// TaskListOptionsForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_buttonCancel;
			this.Controls.Add(this.m_tableLayoutPanelMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TaskListOptionsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TaskListOptionsForm_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.m_dataGridViewVariables)).EndInit();
			this.m_contextMenuStrip.ResumeLayout(false);
			this.m_tableLayoutPanelMain.ResumeLayout(false);
			this.m_flowLayoutPanelButtons.ResumeLayout(false);
			this.m_tabControlMain.ResumeLayout(false);
			this.m_tabPageComments.ResumeLayout(false);
			this.m_tabPageVariables.ResumeLayout(false);
			this.m_menustripAdd.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.DataGridView m_dataGridViewVariables;
		private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanelMain;
		private System.Windows.Forms.FlowLayoutPanel m_flowLayoutPanelButtons;
		private System.Windows.Forms.Button m_buttonHelp;
		private System.Windows.Forms.Button m_buttonCancel;
		private System.Windows.Forms.Button m_buttonOK;
		private System.Windows.Forms.TabControl m_tabControlMain;
		private System.Windows.Forms.TabPage m_tabPageComments;
		private System.Windows.Forms.TabPage m_tabPageVariables;
		private System.Windows.Forms.ContextMenuStrip m_contextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem m_insertToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem m_moveUpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem m_moveDownToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem m_deleteToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private CommentsControl m_commentsControl;
		private System.Windows.Forms.ContextMenuStrip m_menustripAdd;
		private System.Windows.Forms.ToolStripMenuItem m_addToolStripMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_columnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn m_columnValue;
	}
}
