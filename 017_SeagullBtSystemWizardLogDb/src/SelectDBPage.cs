/*
 * Wizard page where the user either picks an existing compatible database from a sorted list or
 * chooses to create a new one. Activate reloads the list only on forward navigation and preselects
 * the database already named in the configuration. Deactivate writes the choice back into
 * WizardConfiguration. The radio buttons, the list box and m_sSelection keep each other in step,
 * so the last chosen name survives switching to the new-database option and back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DataAccess.SqlClient;
using Seagull.BtSystem.NetClient;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Wizard.LogDb
{
 public class SelectDBPage : BaseActionPage
 {
  #region Constructors
  public SelectDBPage()
  {
   BasicInitialization();
   Title = BtStrings.IDS_WIZARD_EXISTING_DB;
  }

  internal SelectDBPage(string sTitle, IWizardController parent, WizardConfiguration config)
      : base(sTitle, parent, config)
  {
   BasicInitialization();
  }

  #endregion Constructors

  #region Public Methods

  public override bool Activate(ENavigation direction, bool bRefresh)
  {
   if (!base.Activate(direction, bRefresh))
   {
    return false;
   }
   if (bRefresh)
   {
    return true;
   }
   // Going back to this page keeps the list and selection as the user left them.
   if(direction != ENavigation.Forward)
   {
    UpdateButtons();
    return true;
   }

   m_lbxAvailableDB.Items.Clear();

   List<string> compatibleDbList = m_config.Facets.GetBtCompatibleDatabases();

   // With no compatible databases the page refuses activation.
   if(compatibleDbList == null || compatibleDbList.Count == 0)
   {
    return false;
   }
   m_lbxAvailableDB.Items.AddRange(compatibleDbList.ToArray());

   m_sSelection = WizardEngine.FindString(compatibleDbList, m_config.ExistingDatabaseName, true);
   if (string.IsNullOrEmpty(m_sSelection))
   {
    // Falls back to the first name as returned; since the list box sorts its items, this need not
    // be the top row.
    m_sSelection = compatibleDbList[0];
   }
   m_lbxAvailableDB.SelectedItem = m_sSelection;
   // When Options equals NoBtDatabaseAndCreateDatabaseRights, both radio buttons are hidden, the
   // existing database option is forced and a different prompt is shown. Otherwise the prompt
   // saved in BasicInitialization is restored.
   bool isCreateNewAndExists = (m_config.Facets.Options != UserOptions.NoBtDatabaseAndCreateDatabaseRights);
   m_rbExistingDB.Visible = isCreateNewAndExists;
   m_rbNewDB.Visible = isCreateNewAndExists;
   if (isCreateNewAndExists)
   {
    lblSelectDB.Text = m_sPrompt;
   }
   else
   {
    m_rbExistingDB.Checked = true;
    m_rbNewDB.Checked = false;
    lblSelectDB.Text = UiHelper.ReplaceIDSString(BtStrings.IDS_WIZARD_CONNECTDB_PROMPT);
   }
   return true;
  }

  public override bool Deactivate(ENavigation direction)
  {
   m_config.CreateNewDatabase = m_rbNewDB.Checked;
   // For a new database, the existing name and CreateSchemaOnly are left as they were.
   if (!m_config.CreateNewDatabase)
   {
    m_config.CreateSchemaOnly = false;
    m_config.ExistingDatabaseName = m_sSelection;
   }
   return true;
  }

  #endregion Public Methods

  #region Protected Methods
  protected override void UpdateButtons()
  {
   if (m_parent == null)
   {
    return;
   }
   NavigationButtonMessage nextButtonMsg = NextButtonMessage;
   NavigationButtonEventArgs e = NavigationEventArgs;
   e.Clear();

   bool enableNextButton = false;
   if (m_rbNewDB.Checked || m_lbxAvailableDB.SelectedIndex != -1)
   {
    enableNextButton = true;
   }

   nextButtonMsg.Enabled = enableNextButton;
   e.Messages.Add(nextButtonMsg);
   m_parent.UpdateNavigationButtons(e);
  }

  protected override void Dispose(bool disposing)
  {
   if (disposing && (components != null))
   {
    components.Dispose();
   }
   base.Dispose(disposing);
  }

  #endregion Protected Methods

  #region Private Methods

  private void m_rbExistingDB_CheckedChanged(object sender, EventArgs e)
  {
   if (m_rbExistingDB.Checked)
   {
    m_lbxAvailableDB.SelectedItem = m_sSelection;
   }

   // Both TabStops are set back to true after every change so each button stays reachable with
   // Tab.
   m_rbExistingDB.TabStop = true;
   m_rbNewDB.TabStop = true;
  }

  private void m_rbNewDB_CheckedChanged(object sender, EventArgs e)
  {
   // This raises SelectedIndexChanged with no item, which leaves m_sSelection untouched, so
   // checking the existing option again restores the earlier pick.
   m_lbxAvailableDB.SelectedIndex = -1;
   m_rbExistingDB.TabStop = true;
   m_rbNewDB.TabStop = true;
  }

  private void m_btnAvailDB_Click(object sender, EventArgs e)
  {
   m_rbExistingDB.Checked = true;
  }

  private void m_lbxAvailableDB_SelectedIndexChanged(object sender, EventArgs e)
  {
   string selectName = m_lbxAvailableDB.SelectedItem as string;
   if (!String.IsNullOrEmpty(selectName))
   {
    m_sSelection = selectName;
   }
   // Only a selection made while the list has focus switches the radio button, so the programmatic
   // selections in Activate and in the radio handlers do not.
   if (m_lbxAvailableDB.Focused)
   {
    m_rbExistingDB.Checked = true;
   }
  }
  
  private void BasicInitialization()
  {
   InitializeComponent();
   UiHelper.ReplaceIDSString(lblSelectDB);
   UiHelper.ReplaceIDSString(m_rbExistingDB);
   UiHelper.ReplaceIDSString(m_rbNewDB);
   m_sPrompt = lblSelectDB.Text;

   m_rbExistingDB.TabStop = true;
   m_rbNewDB.TabStop = true;

  }

  private void InitializeComponent()
  {
   ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectDBPage));
   this._tlpMain5 = new System.Windows.Forms.TableLayoutPanel();
   this.m_rbNewDB = new System.Windows.Forms.RadioButton();
   this.lblSelectDB = new System.Windows.Forms.Label();
   this.m_rbExistingDB = new System.Windows.Forms.RadioButton();
   this.m_btnAvailDB = new System.Windows.Forms.Button();
   this.m_lbxAvailableDB = new System.Windows.Forms.ListBox();
   this.m_panelContent.SuspendLayout();
   this._tlpMain5.SuspendLayout();
   this.SuspendLayout();
   //
   // m_panelContent
   //
   this.m_panelContent.Controls.Add(this._tlpMain5);
   //
   // _tlpMain5
   //
   resources.ApplyResources(this._tlpMain5, "_tlpMain5");
   this._tlpMain5.Controls.Add(this.m_rbNewDB, 0, 4);
   this._tlpMain5.Controls.Add(this.lblSelectDB, 0, 0);
   this._tlpMain5.Controls.Add(this.m_rbExistingDB, 0, 1);
   this._tlpMain5.Controls.Add(this.m_btnAvailDB, 0, 2);
   this._tlpMain5.Controls.Add(this.m_lbxAvailableDB, 0, 3);
   this._tlpMain5.Name = "_tlpMain5";
   //
   // m_rbNewDB
   //
   resources.ApplyResources(this.m_rbNewDB, "m_rbNewDB");
   this.m_rbNewDB.Name = "m_rbNewDB";
   this.m_rbNewDB.UseVisualStyleBackColor = true;
   this.m_rbNewDB.CheckedChanged += new System.EventHandler(this.m_rbNewDB_CheckedChanged);
   //
   // lblSelectDB
   //
   resources.ApplyResources(this.lblSelectDB, "lblSelectDB");
   this.lblSelectDB.Name = "lblSelectDB";
   //
   // m_rbExistingDB
   //
   resources.ApplyResources(this.m_rbExistingDB, "m_rbExistingDB");
   this.m_rbExistingDB.Checked = true;
   this.m_rbExistingDB.Name = "m_rbExistingDB";
   this.m_rbExistingDB.TabStop = true;
   this.m_rbExistingDB.UseVisualStyleBackColor = true;
   this.m_rbExistingDB.CheckedChanged += new System.EventHandler(this.m_rbExistingDB_CheckedChanged);
   //
   // m_btnAvailDB
   //
   resources.ApplyResources(this.m_btnAvailDB, "m_btnAvailDB");
   this.m_btnAvailDB.FlatAppearance.BorderSize = 0;
   this.m_btnAvailDB.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
   this.m_btnAvailDB.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
   this.m_btnAvailDB.Name = "m_btnAvailDB";
   this.m_btnAvailDB.TabStop = false;
   this.m_btnAvailDB.UseVisualStyleBackColor = false;
   this.m_btnAvailDB.Click += new System.EventHandler(this.m_btnAvailDB_Click);
   //
   // m_lbxAvailableDB
   //
   resources.ApplyResources(this.m_lbxAvailableDB, "m_lbxAvailableDB");
   this.m_lbxAvailableDB.FormattingEnabled = true;
   this.m_lbxAvailableDB.Name = "m_lbxAvailableDB";
   this.m_lbxAvailableDB.Sorted = true;
   this.m_lbxAvailableDB.SelectedIndexChanged += new System.EventHandler(this.m_lbxAvailableDB_SelectedIndexChanged);
   //
   // SelectDBPage
   //
   this.Name = "SelectDBPage";
   this.m_panelContent.ResumeLayout(false);
   this._tlpMain5.ResumeLayout(false);
   this._tlpMain5.PerformLayout();
   this.ResumeLayout(false);
  }
  #endregion Private Methods

  #region Private Data

  private IContainer components;
  private TableLayoutPanel _tlpMain5;
  private Label lblSelectDB;
  private RadioButton m_rbExistingDB;
  private Button m_btnAvailDB;
  private ListBox m_lbxAvailableDB;
  private RadioButton m_rbNewDB;

  private string m_sSelection = string.Empty;
  private string m_sPrompt = string.Empty;


  #endregion Private Data
 }
}
