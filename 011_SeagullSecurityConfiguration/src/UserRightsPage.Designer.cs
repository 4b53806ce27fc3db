namespace Seagull.Security.Configuration
{
   partial class UserRightsPage
   {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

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

      #region Component Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserRightsPage));
         this.imageList1 = new System.Windows.Forms.ImageList(this.components);
         this.splitContainer = new System.Windows.Forms.SplitContainer();
         this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
         this.labelUserandGroups = new System.Windows.Forms.Label();
         this.userListView = new System.Windows.Forms.ListView();
         this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
         this.userContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
         this.userPageMenu_Add = new System.Windows.Forms.ToolStripMenuItem();
         this.userPageMenu_AddEffectiveSeparator = new System.Windows.Forms.ToolStripSeparator();
         this.userPageMenu_EffectivePermissions = new System.Windows.Forms.ToolStripMenuItem();
         this.userPageMenu_EffectiveAllowSeparator = new System.Windows.Forms.ToolStripSeparator();
         this.userPageMenu_AllowAll = new System.Windows.Forms.ToolStripMenuItem();
         this.userPageMenu_DenyAll = new System.Windows.Forms.ToolStripMenuItem();
         this.userPageMenu_UncheckAll = new System.Windows.Forms.ToolStripMenuItem();
         this.userPageMenu_ResetToDefaults = new System.Windows.Forms.ToolStripMenuItem();
         this.userPageMenu_ResetRemoveSeparator = new System.Windows.Forms.ToolStripSeparator();
         this.userPageMenu_Remove = new System.Windows.Forms.ToolStripMenuItem();
         this.flowLayoutPanel5 = new System.Windows.Forms.FlowLayoutPanel();
         this.buttonAddUser = new System.Windows.Forms.Button();
         this.buttonRemoveUser = new System.Windows.Forms.Button();
         this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
         this.labelPermissions = new System.Windows.Forms.Label();
         this.permissionReportControl = new UserRightsReportControl();
         this.checkBoxLoginOverride = new System.Windows.Forms.CheckBox();
         this.splitContainer.Panel1.SuspendLayout();
         this.splitContainer.Panel2.SuspendLayout();
         this.splitContainer.SuspendLayout();
         this.tableLayoutPanel1.SuspendLayout();
         this.userContextMenu.SuspendLayout();
         this.flowLayoutPanel5.SuspendLayout();
         this.tableLayoutPanel2.SuspendLayout();
         this.SuspendLayout();
         // 
         // imageList1
         // 
         this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
         resources.ApplyResources(this.imageList1, "imageList1");
         this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
         // 
         // splitContainer
         // 
         resources.ApplyResources(this.splitContainer, "splitContainer");
         this.splitContainer.Name = "splitContainer";
         // 
         // splitContainer.Panel1
         // 
         this.splitContainer.Panel1.Controls.Add(this.tableLayoutPanel1);
         // 
         // splitContainer.Panel2
         // 
         this.splitContainer.Panel2.Controls.Add(this.tableLayoutPanel2);
         // 
         // tableLayoutPanel1
         // 
         resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
         this.tableLayoutPanel1.Controls.Add(this.labelUserandGroups, 0, 0);
         this.tableLayoutPanel1.Controls.Add(this.userListView, 0, 1);
         this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel5, 0, 2);
         this.tableLayoutPanel1.Name = "tableLayoutPanel1";
         // 
         // labelUserandGroups
         // 
         resources.ApplyResources(this.labelUserandGroups, "labelUserandGroups");
         this.labelUserandGroups.Name = "labelUserandGroups";
         // 
         // userListView
         // 
         this.userListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
         this.userListView.ContextMenuStrip = this.userContextMenu;
         resources.ApplyResources(this.userListView, "userListView");
         this.userListView.FullRowSelect = true;
         this.userListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
         this.userListView.HideSelection = false;
         this.userListView.MultiSelect = false;
         this.userListView.Name = "userListView";
         this.userListView.SmallImageList = this.imageList1;
         this.userListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
         this.userListView.UseCompatibleStateImageBehavior = false;
         this.userListView.View = System.Windows.Forms.View.Details;
         this.userListView.SelectedIndexChanged += new System.EventHandler(this.userListView_SelectedIndexChanged);
         // 
         // columnHeader1
         // 
         resources.ApplyResources(this.columnHeader1, "columnHeader1");
         // 
         // userContextMenu
         // 
         this.userContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.userPageMenu_Add,
            this.userPageMenu_AddEffectiveSeparator,
            this.userPageMenu_AllowAll,
            this.userPageMenu_DenyAll,
            this.userPageMenu_UncheckAll,
            this.userPageMenu_ResetToDefaults,
            this.userPageMenu_ResetRemoveSeparator,
            this.userPageMenu_Remove,
            this.userPageMenu_EffectiveAllowSeparator,
            this.userPageMenu_EffectivePermissions});
         this.userContextMenu.Name = "userContextMenu";
         resources.ApplyResources(this.userContextMenu, "userContextMenu");
         this.userContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.userContextMenu_Opening);
         // 
         // userPageMenu_Add
         // 
         this.userPageMenu_Add.Name = "userPageMenu_Add";
         resources.ApplyResources(this.userPageMenu_Add, "userPageMenu_Add");
         this.userPageMenu_Add.Click += new System.EventHandler(this.addUserMenuItem_Click);
         // 
         // userPageMenu_AddEffectiveSeparator
         // 
         this.userPageMenu_AddEffectiveSeparator.Name = "userPageMenu_AddEffectiveSeparator";
         resources.ApplyResources(this.userPageMenu_AddEffectiveSeparator, "userPageMenu_AddEffectiveSeparator");
         // 
         // userPageMenu_EffectivePermissions
         // 
         this.userPageMenu_EffectivePermissions.Name = "userPageMenu_EffectivePermissions";
         resources.ApplyResources(this.userPageMenu_EffectivePermissions, "userPageMenu_EffectivePermissions");
         this.userPageMenu_EffectivePermissions.Click += new System.EventHandler(this.effectivePermissionsToolStripMenuItem_Click);
         // 
         // userPageMenu_EffectiveAllowSeparator
         // 
         this.userPageMenu_EffectiveAllowSeparator.Name = "userPageMenu_EffectiveAllowSeparator";
         resources.ApplyResources(this.userPageMenu_EffectiveAllowSeparator, "userPageMenu_EffectiveAllowSeparator");
         // 
         // userPageMenu_AllowAll
         // 
         this.userPageMenu_AllowAll.Name = "userPageMenu_AllowAll";
         resources.ApplyResources(this.userPageMenu_AllowAll, "userPageMenu_AllowAll");
         this.userPageMenu_AllowAll.Click += new System.EventHandler(this.allowAllMenuItem_Click);
         // 
         // userPageMenu_DenyAll
         // 
         this.userPageMenu_DenyAll.Name = "userPageMenu_DenyAll";
         resources.ApplyResources(this.userPageMenu_DenyAll, "userPageMenu_DenyAll");
         this.userPageMenu_DenyAll.Click += new System.EventHandler(this.denyAllMenuItem_Click);
         // 
         // userPageMenu_UncheckAll
         // 
         this.userPageMenu_UncheckAll.Name = "userPageMenu_UncheckAll";
         resources.ApplyResources(this.userPageMenu_UncheckAll, "userPageMenu_UncheckAll");
         this.userPageMenu_UncheckAll.Click += new System.EventHandler(this.uncheckAllMenuItem_Click);
         // 
         // userPageMenu_ResetToDefaults
         // 
         this.userPageMenu_ResetToDefaults.Name = "userPageMenu_ResetToDefaults";
         resources.ApplyResources(this.userPageMenu_ResetToDefaults, "userPageMenu_ResetToDefaults");
         this.userPageMenu_ResetToDefaults.Click += new System.EventHandler(this.resetToDefaultsMenuItem_Click);
         // 
         // userPageMenu_ResetRemoveSeparator
         // 
         this.userPageMenu_ResetRemoveSeparator.Name = "userPageMenu_ResetRemoveSeparator";
         resources.ApplyResources(this.userPageMenu_ResetRemoveSeparator, "userPageMenu_ResetRemoveSeparator");
         // 
         // userPageMenu_Remove
         // 
         this.userPageMenu_Remove.Name = "userPageMenu_Remove";
         resources.ApplyResources(this.userPageMenu_Remove, "userPageMenu_Remove");
         this.userPageMenu_Remove.Click += new System.EventHandler(this.removeUserMenuItem_Click);
         // 
         // flowLayoutPanel5
         // 
         this.flowLayoutPanel5.Controls.Add(this.buttonAddUser);
         this.flowLayoutPanel5.Controls.Add(this.buttonRemoveUser);
         resources.ApplyResources(this.flowLayoutPanel5, "flowLayoutPanel5");
         this.flowLayoutPanel5.Name = "flowLayoutPanel5";
         // 
         // buttonAddUser
         // 
         resources.ApplyResources(this.buttonAddUser, "buttonAddUser");
         this.buttonAddUser.Name = "buttonAddUser";
         this.buttonAddUser.UseVisualStyleBackColor = true;
         this.buttonAddUser.Click += new System.EventHandler(this.buttonAddUser_Click);
         // 
         // buttonRemoveUser
         // 
         resources.ApplyResources(this.buttonRemoveUser, "buttonRemoveUser");
         this.buttonRemoveUser.Name = "buttonRemoveUser";
         this.buttonRemoveUser.UseVisualStyleBackColor = true;
         this.buttonRemoveUser.Click += new System.EventHandler(this.buttonRemoveUser_Click);
         // 
         // tableLayoutPanel2
         // 
         resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
         this.tableLayoutPanel2.Controls.Add(this.labelPermissions, 0, 0);
         this.tableLayoutPanel2.Controls.Add(this.permissionReportControl, 0, 1);
         this.tableLayoutPanel2.Controls.Add(this.checkBoxLoginOverride, 0, 2);
         this.tableLayoutPanel2.Name = "tableLayoutPanel2";
         // 
         // labelPermissions
         // 
         resources.ApplyResources(this.labelPermissions, "labelPermissions");
         this.labelPermissions.Name = "labelPermissions";
         // 
         // permissionReportControl
         // 
         this.permissionReportControl.ActionColumnWidth = 180;
         resources.ApplyResources(this.permissionReportControl, "permissonReportControl");
         this.permissionReportControl.Name = "permissonReportControl";
         this.permissionReportControl.ShowContextMenu = true;
         // 
         // checkBoxLoginOverride
         // 
         resources.ApplyResources(this.checkBoxLoginOverride, "checkBoxLoginOverride");
         this.checkBoxLoginOverride.Name = "checkBoxLoginOverride";
         this.checkBoxLoginOverride.UseVisualStyleBackColor = true;
         this.checkBoxLoginOverride.CheckedChanged += new System.EventHandler(this.checkBoxLoginOverride_CheckedChanged);
         // 
         // UserRightsPage
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.splitContainer);
         this.Name = "UserRightsPage";
         this.splitContainer.Panel1.ResumeLayout(false);
         this.splitContainer.Panel2.ResumeLayout(false);
         this.splitContainer.ResumeLayout(false);
         this.tableLayoutPanel1.ResumeLayout(false);
         this.tableLayoutPanel1.PerformLayout();
         this.userContextMenu.ResumeLayout(false);
         this.flowLayoutPanel5.ResumeLayout(false);
         this.flowLayoutPanel5.PerformLayout();
         this.tableLayoutPanel2.ResumeLayout(false);
         this.tableLayoutPanel2.PerformLayout();
         this.ResumeLayout(false);
      }

      #endregion

      private System.Windows.Forms.Label labelUserandGroups;
      private System.Windows.Forms.Label labelPermissions;
      private System.Windows.Forms.ListView userListView;
      private System.Windows.Forms.Button buttonAddUser;
      private System.Windows.Forms.Button buttonRemoveUser;
      private System.Windows.Forms.CheckBox checkBoxLoginOverride;
      private UserRightsReportControl permissionReportControl;
      private System.Windows.Forms.SplitContainer splitContainer;
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
      private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel5;
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
      private System.Windows.Forms.ImageList imageList1;
      private System.Windows.Forms.ColumnHeader columnHeader1;
      private System.Windows.Forms.ContextMenuStrip userContextMenu;
      private System.Windows.Forms.ToolStripMenuItem userPageMenu_ResetToDefaults;
      private System.Windows.Forms.ToolStripMenuItem userPageMenu_Remove;
      private System.Windows.Forms.ToolStripMenuItem userPageMenu_EffectivePermissions;
      private System.Windows.Forms.ToolStripSeparator userPageMenu_EffectiveAllowSeparator;
      private System.Windows.Forms.ToolStripMenuItem userPageMenu_AllowAll;
      private System.Windows.Forms.ToolStripMenuItem userPageMenu_DenyAll;
      private System.Windows.Forms.ToolStripSeparator userPageMenu_ResetRemoveSeparator;
      private System.Windows.Forms.ToolStripMenuItem userPageMenu_UncheckAll;
      private System.Windows.Forms.ToolStripMenuItem userPageMenu_Add;
      private System.Windows.Forms.ToolStripSeparator userPageMenu_AddEffectiveSeparator;
   }
}
