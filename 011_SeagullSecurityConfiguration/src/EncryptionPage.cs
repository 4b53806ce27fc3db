/*
 * A UserControl that lists the key names in a one-column list view whose rows match _keys by
 * index. DataIn takes the list that the document's EncryptionKeys returns, and adding, renaming
 * and removing all change that list object. Names are kept unique, ignoring case, through
 * IsFreeName on both add and rename. Each accepted change raises Modified.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Seagull.Security.Configuration
{
   /// <summary>
   /// Page of the keys that label formats can be encrypted with (the document's EncryptionKeys,
   /// which the encryptor offers): add, rename (edit the name in the list) and remove. A format
   /// keeps the number of its key, so the list's order is the keys' numbering (1 = first).
   /// </summary>
   internal class EncryptionPage : UserControl
   {
      /// <summary>
      /// Raised after each add, each remove and each accepted rename.
      /// </summary>
      public event ModifiedEventHandler Modified;
      /// <summary>
      /// Row i of listViewKeys stands for _keys[i], and every change updates both at the same
      /// index.
      /// </summary>
      private List<EncryptionKey> _keys = new List<EncryptionKey>();

      public EncryptionPage()
      {
         InitializeComponent();
      }

      public void DataIn(SecurityXmlDoc securityDoc)
      {
         _keys = securityDoc.EncryptionKeys;
         listViewKeys.Items.Clear();
         foreach (EncryptionKey key in _keys)
         {
            listViewKeys.Items.Add(key.EncryptionKeyName);
         }
         EnableButtons();
      }

      private void EnableButtons()
      {
         buttonRename.Enabled = buttonRemove.Enabled = listViewKeys.SelectedIndices.Count > 0;
      }

      private void OnModified()
      {
         if (Modified != null)
            Modified(this, EventArgs.Empty);
      }

      /// <summary>A name no key has yet (ignoring case), except the key at index except.</summary>
      private bool IsFreeName(string name, int except)
      {
         // An except of -1 matches no index, so every key is checked.
         for (int i = 0; i < _keys.Count; i++)
         {
            if (i != except && string.Equals(_keys[i].EncryptionKeyName, name, StringComparison.OrdinalIgnoreCase))
               return false;
         }
         return true;
      }

      private void buttonAdd_Click(object sender, EventArgs e)
      {
         string name = "New Key";
         // For example, with "New Key" and "New Key 2" taken, the loop tries "New Key 2", then
         // stops at "New Key 3".
         for (int n = 2; !IsFreeName(name, -1); n++)
            name = "New Key " + n;

         EncryptionKey key = new EncryptionKey();
         key.EncryptionKeyName = name;
         _keys.Add(key);
         ListViewItem item = listViewKeys.Items.Add(name);
         // Clears any earlier selection so that only the new key is selected.
         listViewKeys.SelectedIndices.Clear();
         item.Selected = true;
         OnModified();
         // BeginEdit needs the window handle. Without it the key is still added, but no edit
         // starts.
         if (listViewKeys.IsHandleCreated)
            item.BeginEdit();
      }

      private void buttonRename_Click(object sender, EventArgs e)
      {
         if (listViewKeys.SelectedItems.Count > 0)
            listViewKeys.SelectedItems[0].BeginEdit();
      }

      private void buttonRemove_Click(object sender, EventArgs e)
      {
         if (listViewKeys.SelectedIndices.Count == 0)
            return;
         // MultiSelect is off, so the first selected index is the only one.
         int index = listViewKeys.SelectedIndices[0];
         _keys.RemoveAt(index);
         // Removing from both at the same index keeps them aligned. Each key after it moves up
         // one, so its number drops by one.
         listViewKeys.Items.RemoveAt(index);
         EnableButtons();
         OnModified();
      }

      /// <summary>An empty name, or one another key has, is refused and the old name stays.</summary>
      private void listViewKeys_AfterLabelEdit(object sender, LabelEditEventArgs e)
      {
         // Label is null when the edit ends without a new text, and the old name then stays.
         if (e.Label == null)
            return;
         // Trim only tests for blank input, and the stored name is the text as typed. The edited
         // row is excluded from the check, so a key's own name in a different case is accepted.
         if (e.Label.Trim().Length == 0 || !IsFreeName(e.Label, e.Item))
         {
            // Cancelling puts the old text back in the list, and _keys is left untouched.
            e.CancelEdit = true;
            return;
         }
         _keys[e.Item].EncryptionKeyName = e.Label;
         OnModified();
      }

      private void listViewKeys_SelectedIndexChanged(object sender, EventArgs e)
      {
         EnableButtons();
      }

      #region Component Designer generated code

      /// <summary>
      /// LabelEdit lets names be edited in place, and MultiSelect off keeps at most one row
      /// selected.
      /// </summary>
      private void InitializeComponent()
      {
         this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
         this.labelHeading = new System.Windows.Forms.Label();
         this.listViewKeys = new System.Windows.Forms.ListView();
         this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
         this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
         this.buttonAdd = new System.Windows.Forms.Button();
         this.buttonRename = new System.Windows.Forms.Button();
         this.buttonRemove = new System.Windows.Forms.Button();
         this.tableLayoutPanel1.SuspendLayout();
         this.flowLayoutPanel1.SuspendLayout();
         this.SuspendLayout();
         // 
         // tableLayoutPanel1
         // 
         this.tableLayoutPanel1.ColumnCount = 1;
         this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this.tableLayoutPanel1.Controls.Add(this.labelHeading, 0, 0);
         this.tableLayoutPanel1.Controls.Add(this.listViewKeys, 0, 1);
         this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 2);
         this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.tableLayoutPanel1.Name = "tableLayoutPanel1";
         this.tableLayoutPanel1.RowCount = 3;
         this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
         this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
         // 
         // labelHeading
         // 
         this.labelHeading.AutoSize = true;
         this.labelHeading.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
         this.labelHeading.Name = "labelHeading";
         this.labelHeading.Text = "Keys that label formats can be encrypted with:";
         // 
         // listViewKeys
         // 
         this.listViewKeys.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeaderName });
         this.listViewKeys.Dock = System.Windows.Forms.DockStyle.Fill;
         this.listViewKeys.FullRowSelect = true;
         this.listViewKeys.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
         this.listViewKeys.HideSelection = false;
         this.listViewKeys.LabelEdit = true;
         this.listViewKeys.MultiSelect = false;
         this.listViewKeys.Name = "listViewKeys";
         this.listViewKeys.UseCompatibleStateImageBehavior = false;
         this.listViewKeys.View = System.Windows.Forms.View.Details;
         this.listViewKeys.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listViewKeys_AfterLabelEdit);
         this.listViewKeys.SelectedIndexChanged += new System.EventHandler(this.listViewKeys_SelectedIndexChanged);
         // 
         // columnHeaderName
         // 
         this.columnHeaderName.Width = 300;
         // 
         // flowLayoutPanel1
         // 
         this.flowLayoutPanel1.AutoSize = true;
         this.flowLayoutPanel1.Controls.Add(this.buttonAdd);
         this.flowLayoutPanel1.Controls.Add(this.buttonRename);
         this.flowLayoutPanel1.Controls.Add(this.buttonRemove);
         this.flowLayoutPanel1.Name = "flowLayoutPanel1";
         // 
         // buttonAdd
         // 
         this.buttonAdd.Name = "buttonAdd";
         this.buttonAdd.Size = new System.Drawing.Size(90, 25);
         this.buttonAdd.Text = "&Add";
         this.buttonAdd.UseVisualStyleBackColor = true;
         this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
         // 
         // buttonRename
         // 
         this.buttonRename.Name = "buttonRename";
         this.buttonRename.Size = new System.Drawing.Size(90, 25);
         this.buttonRename.Text = "Re&name";
         this.buttonRename.UseVisualStyleBackColor = true;
         this.buttonRename.Click += new System.EventHandler(this.buttonRename_Click);
         // 
         // buttonRemove
         // 
         this.buttonRemove.Name = "buttonRemove";
         this.buttonRemove.Size = new System.Drawing.Size(90, 25);
         this.buttonRemove.Text = "&Remove";
         this.buttonRemove.UseVisualStyleBackColor = true;
         this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
         // 
         // EncryptionPage
         // 
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.tableLayoutPanel1);
         this.Name = "EncryptionPage";
         this.Size = new System.Drawing.Size(414, 288);
         this.tableLayoutPanel1.ResumeLayout(false);
         this.tableLayoutPanel1.PerformLayout();
         this.flowLayoutPanel1.ResumeLayout(false);
         this.flowLayoutPanel1.PerformLayout();
         this.ResumeLayout(false);
      }

      #endregion

      private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
      private System.Windows.Forms.Label labelHeading;
      private System.Windows.Forms.ListView listViewKeys;
      private System.Windows.Forms.ColumnHeader columnHeaderName;
      private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
      private System.Windows.Forms.Button buttonAdd;
      private System.Windows.Forms.Button buttonRename;
      private System.Windows.Forms.Button buttonRemove;
   }
}
