/*
 * A dialog that gathers accounts from LocalAccountManager and, when a domain controller answers,
 * from ActiveDirectoryManager, using the text in the name box. Load and the Find button both run
 * FindAccounts, which refills the list with one row per account, with an icon chosen by account
 * type. OK is enabled only while a row is selected. Clicking it copies the selected rows' accounts
 * into SelectedAccounts, sets DialogResult to OK and closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Seagull.Framework.Controls;

namespace Seagull.Security.Configuration
{
   /// <summary>
   /// Dialog that finds accounts by the start of their name and returns the ones picked: the
   /// built-in groups, this computer's users and groups, and with a domain its Active Directory
   /// accounts. Shows all of them when it opens.
   /// </summary>
   public class AddSecurityGroupForm : FrameworkForm
   {
      /// <summary>
      /// Refilled only by the OK click. If the dialog is cancelled, it keeps whatever it held
      /// before.
      /// </summary>
      private List<UserAccount> _selectedAccounts = new List<UserAccount>();

      public AddSecurityGroupForm()
      {
         InitializeComponent();
         // These images are added in order, and that order gives the image index FindAccounts
         // takes from (int)account.AccountType.
         imageList1.Images.Add(Properties.Resources.GroupIcon);
         imageList1.Images.Add(Properties.Resources.UserIcon);
         imageList1.Images.Add(Properties.Resources.ComputerIcon);
         Icon = Properties.Resources.SecurityCenterIcon;
      }

      /// <summary>Whether several accounts may be picked (the default).</summary>
      public bool MultiSelect
      {
         // Write-only. It passes straight to the list view.
         set { listViewAccounts.MultiSelect = value; }
      }

      /// <summary>The accounts picked, once the dialog has closed with OK.</summary>
      public List<UserAccount> SelectedAccounts
      {
         get { return _selectedAccounts; }
      }

      public void SetTitle(string title)
      {
         Text = title;
      }

      public void SetDescription(string description)
      {
         labelDescription.Text = description;
      }

      /// <summary>Lists the accounts whose name starts with the text in the box.</summary>
      private void FindAccounts()
      {
         // The wait cursor covers both searches and is reset after the list is filled.
         Cursor.Current = Cursors.WaitCursor;
         List<UserAccount> accounts = LocalAccountManager.Find(textBoxName.Text);
         // Checking CanConnect first skips the domain search when there is no domain. A domain
         // search that fails anyway is caught below.
         if (ActiveDirectoryManager.CanConnect())
         {
            try
            {
               accounts.AddRange(ActiveDirectoryManager.Find(textBoxName.Text));
            }
            catch (Exception)
            {
               // The domain's accounts stay out when the search fails; the others are listed.
            }
         }
         // BeginUpdate and EndUpdate keep the list from redrawing once per added row.
         listViewAccounts.BeginUpdate();
         listViewAccounts.Items.Clear();
         foreach (UserAccount account in accounts)
         {
            // Fills the Name and "In" columns. The Tag keeps the account itself, so the OK click
            // can read it back.
            ListViewItem item = new ListViewItem(new string[] { account.Name, account.Domain }, (int)account.AccountType);
            item.Tag = account;
            listViewAccounts.Items.Add(item);
         }
         listViewAccounts.EndUpdate();
         Cursor.Current = Cursors.Default;
         // Clearing the items leaves no selection, so after every search OK is disabled until a
         // row is picked.
         EnableOK();
      }

      private void EnableOK()
      {
         buttonOK.Enabled = listViewAccounts.SelectedItems.Count > 0;
      }

      private void AddSecurityGroupForm_Load(object sender, EventArgs e)
      {
         FindAccounts();
      }

      private void buttonFind_Click(object sender, EventArgs e)
      {
         FindAccounts();
      }

      private void listViewAccounts_SelectedIndexChanged(object sender, EventArgs e)
      {
         EnableOK();
      }

      private void listViewAccounts_DoubleClick(object sender, EventArgs e)
      {
         // A double-click on empty space does nothing, because OK is only clicked while a row is
         // selected.
         if (listViewAccounts.SelectedItems.Count > 0)
            buttonOK.PerformClick();
      }

      private void buttonOK_Click(object sender, EventArgs e)
      {
         // Cleared first so that a second OK click does not add the same accounts again.
         _selectedAccounts.Clear();
         foreach (ListViewItem item in listViewAccounts.SelectedItems)
         {
            _selectedAccounts.Add((UserAccount)item.Tag);
         }
         DialogResult = DialogResult.OK;
         Close();
      }

      #region Windows Form Designer generated code

      /// <summary>
      /// AcceptButton is the Find button, so Enter runs a search rather than confirming.
      /// CancelButton closes the dialog with DialogResult.Cancel.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         this.imageList1 = new System.Windows.Forms.ImageList(this.components);
         this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
         this.labelDescription = new System.Windows.Forms.Label();
         this.flowLayoutPanelFind = new System.Windows.Forms.FlowLayoutPanel();
         this.labelName = new System.Windows.Forms.Label();
         this.textBoxName = new System.Windows.Forms.TextBox();
         this.buttonFind = new System.Windows.Forms.Button();
         this.listViewAccounts = new System.Windows.Forms.ListView();
         this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
         this.columnHeaderDomain = new System.Windows.Forms.ColumnHeader();
         this.flowLayoutPanelButtons = new System.Windows.Forms.FlowLayoutPanel();
         this.buttonCancel = new System.Windows.Forms.Button();
         this.buttonOK = new System.Windows.Forms.Button();
         this.tableLayoutPanel1.SuspendLayout();
         this.flowLayoutPanelFind.SuspendLayout();
         this.flowLayoutPanelButtons.SuspendLayout();
         this.SuspendLayout();
         // 
         // imageList1
         // 
         this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
         this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
         // 
         // tableLayoutPanel1
         // 
         this.tableLayoutPanel1.ColumnCount = 1;
         this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this.tableLayoutPanel1.Controls.Add(this.labelDescription, 0, 0);
         this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanelFind, 0, 1);
         this.tableLayoutPanel1.Controls.Add(this.listViewAccounts, 0, 2);
         this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanelButtons, 0, 3);
         this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.tableLayoutPanel1.Name = "tableLayoutPanel1";
         this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(6);
         this.tableLayoutPanel1.RowCount = 4;
         this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
         // 
         // labelDescription
         // 
         this.labelDescription.AutoSize = true;
         this.labelDescription.Margin = new System.Windows.Forms.Padding(3, 3, 3, 6);
         this.labelDescription.Name = "labelDescription";
         this.labelDescription.Text = "Find the users and groups to add, select them and click OK.";
         // 
         // flowLayoutPanelFind
         // 
         this.flowLayoutPanelFind.AutoSize = true;
         this.flowLayoutPanelFind.Controls.Add(this.labelName);
         this.flowLayoutPanelFind.Controls.Add(this.textBoxName);
         this.flowLayoutPanelFind.Controls.Add(this.buttonFind);
         this.flowLayoutPanelFind.Name = "flowLayoutPanelFind";
         // 
         // labelName
         // 
         this.labelName.AutoSize = true;
         this.labelName.Margin = new System.Windows.Forms.Padding(3, 8, 3, 0);
         this.labelName.Name = "labelName";
         this.labelName.Text = "Name starts with:";
         // 
         // textBoxName
         // 
         this.textBoxName.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
         this.textBoxName.Name = "textBoxName";
         this.textBoxName.Size = new System.Drawing.Size(180, 20);
         // 
         // buttonFind
         // 
         this.buttonFind.Name = "buttonFind";
         this.buttonFind.Size = new System.Drawing.Size(90, 25);
         this.buttonFind.Text = "&Find";
         this.buttonFind.UseVisualStyleBackColor = true;
         this.buttonFind.Click += new System.EventHandler(this.buttonFind_Click);
         // 
         // listViewAccounts
         // 
         this.listViewAccounts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeaderName, this.columnHeaderDomain });
         this.listViewAccounts.Dock = System.Windows.Forms.DockStyle.Fill;
         this.listViewAccounts.FullRowSelect = true;
         this.listViewAccounts.HideSelection = false;
         this.listViewAccounts.Name = "listViewAccounts";
         this.listViewAccounts.SmallImageList = this.imageList1;
         this.listViewAccounts.UseCompatibleStateImageBehavior = false;
         this.listViewAccounts.View = System.Windows.Forms.View.Details;
         this.listViewAccounts.SelectedIndexChanged += new System.EventHandler(this.listViewAccounts_SelectedIndexChanged);
         this.listViewAccounts.DoubleClick += new System.EventHandler(this.listViewAccounts_DoubleClick);
         // 
         // columnHeaderName
         // 
         this.columnHeaderName.Text = "Name";
         this.columnHeaderName.Width = 220;
         // 
         // columnHeaderDomain
         // 
         this.columnHeaderDomain.Text = "In";
         this.columnHeaderDomain.Width = 150;
         // 
         // flowLayoutPanelButtons
         // 
         this.flowLayoutPanelButtons.Anchor = System.Windows.Forms.AnchorStyles.Right;
         this.flowLayoutPanelButtons.AutoSize = true;
         this.flowLayoutPanelButtons.Controls.Add(this.buttonCancel);
         this.flowLayoutPanelButtons.Controls.Add(this.buttonOK);
         this.flowLayoutPanelButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
         this.flowLayoutPanelButtons.Name = "flowLayoutPanelButtons";
         // 
         // buttonCancel
         // 
         this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.buttonCancel.Name = "buttonCancel";
         this.buttonCancel.Size = new System.Drawing.Size(90, 25);
         this.buttonCancel.Text = "Cancel";
         this.buttonCancel.UseVisualStyleBackColor = true;
         // 
         // buttonOK
         // 
         this.buttonOK.Name = "buttonOK";
         this.buttonOK.Size = new System.Drawing.Size(90, 25);
         this.buttonOK.Text = "OK";
         this.buttonOK.UseVisualStyleBackColor = true;
         this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
         // 
         // AddSecurityGroupForm
         // 
         this.AcceptButton = this.buttonFind;
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.CancelButton = this.buttonCancel;
         this.ClientSize = new System.Drawing.Size(420, 380);
         this.Controls.Add(this.tableLayoutPanel1);
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "AddSecurityGroupForm";
         this.ShowInTaskbar = false;
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
         this.Text = "Add Users and Groups";
         this.Load += new System.EventHandler(this.AddSecurityGroupForm_Load);
         this.tableLayoutPanel1.ResumeLayout(false);
         this.tableLayoutPanel1.PerformLayout();
         this.flowLayoutPanelFind.ResumeLayout(false);
         this.flowLayoutPanelFind.PerformLayout();
         this.flowLayoutPanelButtons.ResumeLayout(false);
         this.flowLayoutPanelButtons.PerformLayout();
         this.ResumeLayout(false);
      }

      #endregion

      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.ImageList imageList1;
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
      private System.Windows.Forms.Label labelDescription;
      private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelFind;
      private System.Windows.Forms.Label labelName;
      private System.Windows.Forms.TextBox textBoxName;
      private System.Windows.Forms.Button buttonFind;
      private System.Windows.Forms.ListView listViewAccounts;
      private System.Windows.Forms.ColumnHeader columnHeaderName;
      private System.Windows.Forms.ColumnHeader columnHeaderDomain;
      private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelButtons;
      private System.Windows.Forms.Button buttonCancel;
      private System.Windows.Forms.Button buttonOK;
   }
}
