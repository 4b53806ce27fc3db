/*
 * Lets the user either name a new database to create or pick an existing empty database that will
 * receive only the schema, then writes the choice back to the shared wizard configuration. On
 * forward navigation AdjustControlsForOptions reads the configuration's facets to decide which
 * options show and to prefill them. The text and selection handlers then validate and remember
 * entries, UpdateButtons enables Next, and Deactivate copies the results into the configuration.
 * m_sNewDatabase and m_sEmptyDatabase hold the entry of whichever option is not selected, because
 * switching options clears its control.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Seagull.BtSystem.DataAccess.SqlClient;
using Seagull.BtSystem.UI;
using BTS = Seagull.BtSystem.BtStringResources.BtStrings;

namespace Seagull.BtSystem.Wizard.LogDb {
   public class DBNamePage : BaseActionPage {
      /// <summary>
      /// The parameterless constructor sets the title itself from the string resources, while the
      /// other constructor passes its title to the base class.
      /// </summary>
      public DBNamePage() {
         BasicInitialization();
         Title = BTS.IDS_WIZARD_NEW_DB;
      }

      internal DBNamePage(String sTitle, IWizardController parent, WizardConfiguration config)
         : base(sTitle, parent, config) {
         BasicInitialization();
      }

      #region WizardPage
      public override Boolean Activate(ENavigation direction, Boolean bRefresh) {
         if (!base.Activate(direction, bRefresh)) {
            return false;
         }
         // A refresh leaves the controls as they are. Only forward arrival reloads them from the
         // configuration, so coming back with Back keeps what the user entered.
         if (bRefresh) {
            return true;
         }

         if (direction != ENavigation.Forward) {
            UpdateButtons();
            return true;
         }
         AdjustControlsForOptions();
         UpdateButtons();
         // ShowErrorTip does nothing until this flag is set, and Deactivate clears it again.
         m_bActivated = true;
         return true;               // yes we've successfully activated
      }

      public override bool Deactivate(ENavigation direction) {
         // Tip state is reset before the base call, so the balloon is hidden even when the base
         // refuses to leave the page.
         m_bNeedTipUpdate = true;
         m_tipUpdates = 0;
         ShowErrorTip(false);
         m_bActivated = false;
         if (!base.Deactivate(direction)) {
            return false;
         }
         m_config.CreateNewDatabase = m_rbCreate.Checked;
         m_config.CreateSchemaOnly = m_rbSchema.Checked;
         // In schema mode the text box was cleared, so an empty box keeps the name remembered from
         // create mode. The saved name is trimmed: "  Logs " is stored as "Logs".
         if (!String.IsNullOrEmpty(m_textNewDbName.Text)) {
            m_sNewDatabase = m_textNewDbName.Text;
         }
         if (!String.IsNullOrEmpty(m_sNewDatabase)) {
            m_sNewDatabase = m_sNewDatabase.Trim();
            m_config.NewDatabaseName = m_sNewDatabase;
         }
         if (!String.IsNullOrEmpty(m_sEmptyDatabase)) {
            m_config.SchemaDatabaseName = m_sEmptyDatabase;
         }

         return true;
      }
      #endregion

      #region additional support
      protected override void UpdateButtons() {
         if (m_parent == null) {
            return;
         }

         NavigationButtonMessage message = NextButtonMessage;

         NavigationButtonEventArgs args = NavigationEventArgs;
         Boolean bButtonFlag = false;
         // In create mode Next needs a name that passed validation and is not empty. In schema
         // mode it needs any selected list entry.
         if (m_rbCreate.Checked) {
            bButtonFlag = m_bValidName && !String.IsNullOrEmpty(m_textNewDbName.Text);
         }
         else {
            bButtonFlag = m_lbxEmptyDbs.SelectedIndex != -1;
         }
         args.Clear();
         message.Enabled = bButtonFlag;
         args.Messages.Add(message);

         // Once the name is valid or schema mode is chosen, the pending tip is dropped. Otherwise
         // the tip is re-shown on at most MAX_TIP_UPDATES calls after each Deactivate, which
         // resets the counter.
         if (m_bValidName || m_rbSchema.Checked) {
            m_bNeedTipUpdate = false;
         }
         if (m_bNeedTipUpdate && m_tipUpdates < MAX_TIP_UPDATES ) {
            ShowErrorTip(true);
            ++m_tipUpdates;
         }
         else {
            m_bNeedTipUpdate = false;
         }
         m_parent.UpdateNavigationButtons(args);
      }

      #region IFormHandler
      /// <summary>
      /// Keeps the balloon tip in step with the form. It is hidden when the form loses activation
      /// or starts moving, and re-shown for an invalid name on reactivation or after a move, so it
      /// appears beside the text box again.
      /// </summary>
      public override void OnFormEvent(EFormNotification notification) {
         switch (notification) {
            case EFormNotification.Activate:
               ShowErrorTip(!m_bValidName);
               break;

            case EFormNotification.Deactivate:
               // While the left button is held, the tip is hidden only if the pointer lies outside
               // the parent's client rectangle, with the pointer converted to this page's client
               // coordinates. Without that button the tip is hidden.
               if (!m_bValidName) {
                  if ((MouseButtons & MouseButtons.Left) == MouseButtons.Left) {
                     if (m_parent != null) {
                        if (!m_parent.ClientRectangle.Contains(PointToClient(MousePosition))) {
                           ShowErrorTip(false);
                        }
                     }
                  }
                  else {
                     ShowErrorTip(false);
                  }
               }
               m_bNeedTipUpdate = false;
               break;

            case EFormNotification.MoveBegin:
               ShowErrorTip(false);
               m_bNeedTipUpdate = false;
               break;

            case EFormNotification.MoveEnd:
               ShowErrorTip(!m_bValidName);
               break;
         }
      }
      #endregion // IFormHandler

      /// <summary>
      /// Runs on every text change, including those made by the radio-button handlers. The engine
      /// holds the two SQL validators added in BasicInitialization and supplies the message the tip
      /// shows.
      /// </summary>
      private void DbNameChanged(object sender, EventArgs e) {
         m_bValidName = m_validator.Execute(m_textNewDbName.Text);
         ShowErrorTip(!m_bValidName);
      }

      /// <summary>
      /// Entering the text box selects create mode, and m_rbCreate_CheckedChanged then restores the
      /// remembered name.
      /// </summary>
      private void m_textNewDbName_Enter(object sender, EventArgs e) {
         m_rbCreate.Checked = true;
      }

      /// <summary>
      /// Fires on both check and uncheck. Both TabStop flags are set again so each radio button
      /// stays reachable with Tab. Unchecking stashes the typed name and clears the box; checking
      /// puts it back.
      /// </summary>
      private void m_rbCreate_CheckedChanged(object sender, EventArgs e) {
         m_rbCreate.TabStop = true;
         m_rbSchema.TabStop = true;

         if (m_rbCreate.Checked) {
            m_textNewDbName.Text = m_sNewDatabase;
         }
         else {
            if (!String.IsNullOrEmpty(m_textNewDbName.Text)) {
               m_sNewDatabase = m_textNewDbName.Text;
            }
            m_textNewDbName.Text = String.Empty;
         }
      }

      private void m_rbSchema_CheckedChanged(object sender, EventArgs e) {
         m_rbCreate.TabStop = true;
         m_rbSchema.TabStop = true;

         // Restores the remembered empty database or selects the first entry. Either assignment
         // raises m_lbxEmptyDbs_SelectedIndexChanged, which records the choice.
         if (m_rbSchema.Checked) {
            if (!String.IsNullOrEmpty(m_sEmptyDatabase)) {
               m_lbxEmptyDbs.SelectedItem = m_sEmptyDatabase;
            }
            else {
               m_lbxEmptyDbs.SelectedIndex = 0;
            }
         }
         else {
            // Unchecking saves the selection and then clears it, so the list shows nothing chosen
            // while create mode is active.
            String sDbName = m_lbxEmptyDbs.SelectedItem as String;
            if (!String.IsNullOrEmpty(sDbName)) {
               m_sEmptyDatabase = sDbName;
            }
            m_lbxEmptyDbs.SelectedIndex = -1;
         }
      }

      /// <summary>
      /// A cleared selection yields null and keeps the remembered name. Only a change made while
      /// the list has focus switches to schema mode, so selection changes made by the other
      /// handlers do not flip the radio buttons.
      /// </summary>
      private void m_lbxEmptyDbs_SelectedIndexChanged(object sender, EventArgs e) {
         String sDbName = m_lbxEmptyDbs.SelectedItem as String;
         if (!String.IsNullOrEmpty(sDbName)) {
            m_sEmptyDatabase = sDbName;
         }
         if (m_lbxEmptyDbs.Focused) {
            m_rbSchema.Checked = true;
         }
      }
      /// <summary>
      /// StripAmpersands is off because DefaultTheToolTip already removes '&amp;' from the label
      /// text: a label "&amp;New database" gives "New database".
      /// </summary>
      private void BasicInitialization() {
         InitializeComponent();

         m_DbNameToolTip.StripAmpersands = false;
         m_validator.AddValidator(new SqlCharValidator());
         m_validator.AddValidator(new SqlNameValidator());

         UiHelper.ReplaceIDSString(m_lblNewDatabase);
         DefaultTheToolTip();
      }
      private const int MAX_TIP_UPDATES = 2;

      /// <summary>
      /// Shows the validator's message as an error balloon just below the text box, 3 pixels in
      /// from its left edge and 3 pixels under its bottom edge. Hiding the tip restores the plain
      /// tooltip.
      /// </summary>
      private void ShowErrorTip(bool bOnOff) {
         if (!m_bActivated) {
            return;
         }
         if (bOnOff) {
            m_DbNameToolTip.ToolTipTitle = BTS.IDS_DB_INVALIDNAME;
            m_DbNameToolTip.ToolTipIcon = ToolTipIcon.Error;
            m_DbNameToolTip.Show(m_validator.ErrorMessage, m_textNewDbName, 3, m_textNewDbName.Height + 3);
         }
         else {
            m_DbNameToolTip.Hide(m_textNewDbName);
            DefaultTheToolTip();
         }
      }

      private void DefaultTheToolTip() {
         m_DbNameToolTip.ToolTipTitle = String.Empty;
         m_DbNameToolTip.ToolTipIcon = ToolTipIcon.None;
         m_DbNameToolTip.SetToolTip(m_textNewDbName, m_lblNewDatabase.Text.Replace("&", ""));
      }
      /// <summary>
      /// With no facets, only the name field shows and create mode is selected. With facets, create
      /// needs UserCanCreate and the list needs at least one empty database, and the radio buttons
      /// appear only when both hold. For example, UserCanCreate true with 3 empty databases shows
      /// both options, checked from the configuration's flags.
      /// </summary>
      private void AdjustControlsForOptions() {
         DatabaseFacets dbFacet = m_config.Facets;
         Boolean bFacet = dbFacet != null;
         Boolean bCanCreate = dbFacet == null || dbFacet.UserCanCreate;
         Boolean bEmpties = bFacet && dbFacet.EmptyDatabaseCount > 0;
         Boolean bRadioButtons = (bCanCreate && bEmpties);

         m_rbCreate.Visible = bRadioButtons;
         // Schema is assigned after create, and checking it unchecks create, so schema wins when
         // both end up true, as when the user cannot create.
         m_rbCreate.Checked = m_config.CreateNewDatabase || !bEmpties;
         m_rbSchema.Visible = bRadioButtons;
         m_rbSchema.Checked = m_config.CreateSchemaOnly || !bCanCreate;
         m_tblNewDb.Visible = bCanCreate;
         m_tblSelectDb.Visible = bEmpties;

         m_sNewDatabase = GetNewDatabaseName();
         m_sEmptyDatabase = m_config.SchemaDatabaseName;
         if (m_rbCreate.Checked) {
            m_textNewDbName.Text = m_sNewDatabase;
         }
         else {
            m_textNewDbName.Text = String.Empty;
         }

         if (bEmpties) {
            // The designer's placeholder items are replaced by the facets' list. The configured
            // schema database is reselected if found, otherwise the first entry is, and the
            // selection is cleared outside schema mode.
            m_lbxEmptyDbs.Items.Clear();
            List<string> dbs = dbFacet.GetEmptyDatabases();
            m_lbxEmptyDbs.Items.AddRange(dbs.ToArray());

            String sDbName = WizardEngine.FindString(dbs, m_config.SchemaDatabaseName, true);
            if (!String.IsNullOrEmpty(sDbName)) {
               m_lbxEmptyDbs.SelectedItem = sDbName;
            }
            else {
               m_lbxEmptyDbs.SelectedIndex = 0;
            }

            m_sEmptyDatabase = m_lbxEmptyDbs.SelectedItem as String;
            if (!m_rbSchema.Checked) {
               m_lbxEmptyDbs.SelectedIndex = -1;
            }
         }
         if (m_rbCreate.Checked) {
            if (!m_bValidName && !String.IsNullOrEmpty(m_textNewDbName.Text)) {
               ShowErrorTip(true);
            }
            m_textNewDbName.Focus();
         }
      }

      /// <summary>
      /// Appends 1, 2, ... until no compatible database has the name. Example: with "Log" and
      /// "Log1" taken, "Log" becomes "Log2". Missing facets give the default resource name, and an
      /// empty configured name starts from the default resource name.
      /// </summary>
      private String GetNewDatabaseName() {
         String sDbName = m_config.NewDatabaseName;

         if (m_config.Facets == null) {
            return BTS.IDS_BARTENDER;
         }
         if (String.IsNullOrEmpty(sDbName)) {
            sDbName = BTS.IDS_BARTENDER;
         }

         List<string> btDbs = m_config.Facets.GetBtCompatibleDatabases();

         // With no existing compatible databases nothing can clash, so the name is returned
         // without a suffix.
         if (btDbs.Count == 0) {
            return sDbName;
         }

         String sSeedName = sDbName + "{0}";
         Int32 nCount = 1;
         while (true) {
            if (WizardEngine.FindString(btDbs, sDbName, true) == null) {
               break;
            }
            sDbName = String.Format(sSeedName, nCount++);
         }
         return sDbName;
      }
      #endregion

      #region our data
      private ValidationEngine m_validator = new ValidationEngine();
      private String m_sNewDatabase = String.Empty;
      private String m_sEmptyDatabase = String.Empty;
      /// <summary>
      /// Starts true so no error tip is shown before the first edit.
      /// </summary>
      private Boolean m_bValidName = true;
      /// <summary>
      /// Deactivate sets this flag to ask UpdateButtons to re-show the error tip, and m_tipUpdates
      /// counts how often it has.
      /// </summary>
      private bool m_bNeedTipUpdate;
      private bool m_bActivated;
      private int m_tipUpdates;
      #endregion

      protected override void Dispose(bool disposing) {
         if (disposing && (components != null)) {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Windows Form Designer generated code

      private void InitializeComponent() {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DBNamePage));
         this.m_DbNameToolTip = new System.Windows.Forms.ToolTip(this.components);
         this.m_rbSchema = new System.Windows.Forms.RadioButton();
         this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
         this.m_rbCreate = new System.Windows.Forms.RadioButton();
         this.m_tblSelectDb = new System.Windows.Forms.TableLayoutPanel();
         this.label2 = new System.Windows.Forms.Label();
         this.m_lbxEmptyDbs = new System.Windows.Forms.ListBox();
         this.m_tblNewDb = new System.Windows.Forms.TableLayoutPanel();
         this.m_lblNewDatabase = new System.Windows.Forms.Label();
         this.m_textNewDbName = new System.Windows.Forms.TextBox();
         this.m_panelContent.SuspendLayout();
         this.tableLayoutPanel2.SuspendLayout();
         this.m_tblSelectDb.SuspendLayout();
         this.m_tblNewDb.SuspendLayout();
         this.SuspendLayout();
         // 
         // m_panelContent
         // 
         this.m_panelContent.Controls.Add(this.tableLayoutPanel2);
         // 
         // m_DbNameToolTip
         // 
         this.m_DbNameToolTip.AutoPopDelay = 5000;
         this.m_DbNameToolTip.InitialDelay = 250;
         this.m_DbNameToolTip.IsBalloon = true;
         this.m_DbNameToolTip.ReshowDelay = 100;
         this.m_DbNameToolTip.ShowAlways = true;
         this.m_DbNameToolTip.UseAnimation = false;
         this.m_DbNameToolTip.UseFading = false;
         // 
         // m_rbSchema
         // 
         resources.ApplyResources(this.m_rbSchema, "m_rbSchema");
         this.m_rbSchema.Name = "m_rbSchema";
         this.m_rbSchema.TabStop = true;
         this.m_rbSchema.UseVisualStyleBackColor = true;
         this.m_rbSchema.CheckedChanged += new System.EventHandler(this.m_rbSchema_CheckedChanged);
         // 
         // tableLayoutPanel2
         // 
         resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
         this.tableLayoutPanel2.Controls.Add(this.m_rbCreate, 0, 1);
         this.tableLayoutPanel2.Controls.Add(this.m_rbSchema, 0, 3);
         this.tableLayoutPanel2.Controls.Add(this.m_tblSelectDb, 0, 4);
         this.tableLayoutPanel2.Controls.Add(this.m_tblNewDb, 0, 2);
         this.tableLayoutPanel2.Name = "tableLayoutPanel2";
         // 
         // m_rbCreate
         // 
         resources.ApplyResources(this.m_rbCreate, "m_rbCreate");
         this.m_rbCreate.Name = "m_rbCreate";
         this.m_rbCreate.TabStop = true;
         this.m_rbCreate.UseVisualStyleBackColor = true;
         this.m_rbCreate.CheckedChanged += new System.EventHandler(this.m_rbCreate_CheckedChanged);
         // 
         // m_tblSelectDb
         // 
         resources.ApplyResources(this.m_tblSelectDb, "m_tblSelectDb");
         this.m_tblSelectDb.Controls.Add(this.label2, 0, 0);
         this.m_tblSelectDb.Controls.Add(this.m_lbxEmptyDbs, 0, 1);
         this.m_tblSelectDb.Name = "m_tblSelectDb";
         // 
         // label2
         // 
         resources.ApplyResources(this.label2, "label2");
         this.label2.Name = "label2";
         // 
         // m_lbxEmptyDbs
         // 
         resources.ApplyResources(this.m_lbxEmptyDbs, "m_lbxEmptyDbs");
         this.m_lbxEmptyDbs.FormattingEnabled = true;
         this.m_lbxEmptyDbs.Items.AddRange(new object[] {
            resources.GetString("m_lbxEmptyDbs.Items"),
            resources.GetString("m_lbxEmptyDbs.Items1"),
            resources.GetString("m_lbxEmptyDbs.Items2")});
         this.m_lbxEmptyDbs.Name = "m_lbxEmptyDbs";
         this.m_lbxEmptyDbs.SelectedIndexChanged += new System.EventHandler(this.m_lbxEmptyDbs_SelectedIndexChanged);
         // 
         // m_tblNewDb
         // 
         resources.ApplyResources(this.m_tblNewDb, "m_tblNewDb");
         this.m_tblNewDb.Controls.Add(this.m_lblNewDatabase, 0, 0);
         this.m_tblNewDb.Controls.Add(this.m_textNewDbName, 0, 1);
         this.m_tblNewDb.Name = "m_tblNewDb";
         // 
         // m_lblNewDatabase
         // 
         resources.ApplyResources(this.m_lblNewDatabase, "m_lblNewDatabase");
         this.m_lblNewDatabase.Name = "m_lblNewDatabase";
         // 
         // m_textNewDbName
         // 
         resources.ApplyResources(this.m_textNewDbName, "m_textNewDbName");
         this.m_textNewDbName.Name = "m_textNewDbName";
         this.m_textNewDbName.TextChanged += new System.EventHandler(this.DbNameChanged);
         this.m_textNewDbName.Enter += new System.EventHandler(this.m_textNewDbName_Enter);
         // 
         // DBNamePage
         // 
         this.Name = "DBNamePage";
         this.m_panelContent.ResumeLayout(false);
         this.tableLayoutPanel2.ResumeLayout(false);
         this.tableLayoutPanel2.PerformLayout();
         this.m_tblSelectDb.ResumeLayout(false);
         this.m_tblSelectDb.PerformLayout();
         this.m_tblNewDb.ResumeLayout(false);
         this.m_tblNewDb.PerformLayout();
         this.ResumeLayout(false);

      }

      #endregion

      private System.ComponentModel.IContainer components;
      private ToolTip m_DbNameToolTip;
      private TableLayoutPanel tableLayoutPanel2;
      private RadioButton m_rbCreate;
      private RadioButton m_rbSchema;
      private TableLayoutPanel m_tblSelectDb;
      private Label label2;
      private ListBox m_lbxEmptyDbs;
      private TableLayoutPanel m_tblNewDb;
      private Label m_lblNewDatabase;
      private TextBox m_textNewDbName;

   }
}
