namespace BatchMaker
{
  partial class PrintResultForm
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    private System.Windows.Forms.Panel	dialogPanel;
    private System.Windows.Forms.Panel	gridPpanel;
    private System.Windows.Forms.Panel	buttonsPanel;
    private System.Windows.Forms.Button	okButton;
    private DevExpress.XtraGrid.GridControl m_resultsGridControl;
    private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_severityImageCombo;
    private DevExpress.Utils.ImageCollection m_severityIcons;
    private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit1;
    private DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand4;
    private DevExpress.XtraGrid.Views.Layout.LayoutView layoutView1;
    private DevExpress.XtraGrid.Columns.LayoutViewColumn severityGridColumn;
    private DevExpress.XtraGrid.Columns.LayoutViewColumn idGridColumn;
    private DevExpress.XtraGrid.Columns.LayoutViewColumn textGridColumn;
    private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_severityGridColumn;
    private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_idGridColumn;
    private DevExpress.XtraGrid.Views.Layout.LayoutViewField layoutViewField_textGridColumn;
    private DevExpress.XtraGrid.Views.Layout.LayoutViewCard layoutViewCard1;
    private DevExpress.XtraLayout.SimpleSeparator item1;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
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
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintResultForm));
      this.dialogPanel = new System.Windows.Forms.Panel();
      this.buttonsPanel = new System.Windows.Forms.Panel();
      this.okButton = new System.Windows.Forms.Button();
      this.gridPpanel = new System.Windows.Forms.Panel();
      this.m_resultsGridControl = new DevExpress.XtraGrid.GridControl();
      this.layoutView1 = new DevExpress.XtraGrid.Views.Layout.LayoutView();
      this.severityGridColumn = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
      this.m_severityImageCombo = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
      this.m_severityIcons = new DevExpress.Utils.ImageCollection(this.components);
      this.layoutViewField_severityGridColumn = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
      this.idGridColumn = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
      this.layoutViewField_idGridColumn = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
      this.textGridColumn = new DevExpress.XtraGrid.Columns.LayoutViewColumn();
      this.repositoryItemMemoEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
      this.layoutViewField_textGridColumn = new DevExpress.XtraGrid.Views.Layout.LayoutViewField();
      this.layoutViewCard1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewCard();
      this.item1 = new DevExpress.XtraLayout.SimpleSeparator();
      this.gridBand4 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
      this.dialogPanel.SuspendLayout();
      this.buttonsPanel.SuspendLayout();
      this.gridPpanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_resultsGridControl)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutView1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_severityImageCombo)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_severityIcons)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_severityGridColumn)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_idGridColumn)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_textGridColumn)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutViewCard1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.item1)).BeginInit();
      this.SuspendLayout();
      // 
      // dialogPanel
      // 
      this.dialogPanel.Controls.Add(this.buttonsPanel);
      this.dialogPanel.Controls.Add(this.gridPpanel);
      resources.ApplyResources(this.dialogPanel, "dialogPanel");
      this.dialogPanel.MinimumSize = new System.Drawing.Size(425, 197);
      this.dialogPanel.Name = "dialogPanel";
      // 
      // buttonsPanel
      // 
      resources.ApplyResources(this.buttonsPanel, "buttonsPanel");
      this.buttonsPanel.Controls.Add(this.okButton);
      this.buttonsPanel.Name = "buttonsPanel";
      // 
      // okButton
      // 
      resources.ApplyResources(this.okButton, "okButton");
      this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.okButton.Name = "okButton";
      this.okButton.UseVisualStyleBackColor = true;
      // 
      // gridPpanel
      // 
      resources.ApplyResources(this.gridPpanel, "gridPpanel");
      this.gridPpanel.Controls.Add(this.m_resultsGridControl);
      this.gridPpanel.MinimumSize = new System.Drawing.Size(425, 169);
      this.gridPpanel.Name = "gridPpanel";
      // 
      // m_resultsGridControl
      // 
      resources.ApplyResources(this.m_resultsGridControl, "m_resultsGridControl");
      this.m_resultsGridControl.CausesValidation = false;
      this.m_resultsGridControl.Cursor = System.Windows.Forms.Cursors.Default;
      // 
      // m_resultsGridControl.EmbeddedNavigator
      // 
      this.m_resultsGridControl.EmbeddedNavigator.Buttons.Append.Visible = false;
      this.m_resultsGridControl.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
      this.m_resultsGridControl.EmbeddedNavigator.Buttons.Edit.Visible = false;
      this.m_resultsGridControl.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
      this.m_resultsGridControl.EmbeddedNavigator.Buttons.Remove.Visible = false;
      this.m_resultsGridControl.MainView = this.layoutView1;
      this.m_resultsGridControl.MinimumSize = new System.Drawing.Size(425, 169);
      this.m_resultsGridControl.Name = "m_resultsGridControl";
      this.m_resultsGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_severityImageCombo,
            this.repositoryItemMemoEdit1});
      this.m_resultsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.layoutView1});
      // 
      // layoutView1
      // 
      resources.ApplyResources(this.layoutView1, "layoutView1");
      this.layoutView1.CardMinSize = new System.Drawing.Size(332, 50);
      this.layoutView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.LayoutViewColumn[] {
            this.severityGridColumn,
            this.idGridColumn,
            this.textGridColumn});
      this.layoutView1.GridControl = this.m_resultsGridControl;
      this.layoutView1.Name = "layoutView1";
      this.layoutView1.OptionsBehavior.AllowExpandCollapse = false;
      this.layoutView1.OptionsBehavior.AllowPanCards = false;
      this.layoutView1.OptionsBehavior.AutoFocusCardOnScrolling = true;
      this.layoutView1.OptionsItemText.AlignMode = DevExpress.XtraGrid.Views.Layout.FieldTextAlignMode.AutoSize;
      this.layoutView1.OptionsLayout.Columns.AddNewColumns = false;
      this.layoutView1.OptionsLayout.Columns.RemoveOldColumns = false;
      this.layoutView1.OptionsMultiRecordMode.StretchCardToViewHeight = true;
      this.layoutView1.OptionsMultiRecordMode.StretchCardToViewWidth = true;
      this.layoutView1.OptionsSingleRecordMode.CardAlignment = DevExpress.XtraGrid.Views.Layout.CardsAlignment.Near;
      this.layoutView1.OptionsSingleRecordMode.StretchCardToViewWidth = true;
      this.layoutView1.OptionsView.AllowHotTrackFields = false;
      this.layoutView1.OptionsView.CardArrangeRule = DevExpress.XtraGrid.Views.Layout.LayoutCardArrangeRule.AllowPartialCards;
      this.layoutView1.OptionsView.CardsAlignment = DevExpress.XtraGrid.Views.Layout.CardsAlignment.Far;
      this.layoutView1.OptionsView.ContentAlignment = System.Drawing.ContentAlignment.TopCenter;
      this.layoutView1.OptionsView.ShowCardCaption = false;
      this.layoutView1.OptionsView.ShowCardExpandButton = false;
      this.layoutView1.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
      this.layoutView1.OptionsView.ShowHeaderPanel = false;
      this.layoutView1.OptionsView.ViewMode = DevExpress.XtraGrid.Views.Layout.LayoutViewMode.Column;
      this.layoutView1.TemplateCard = this.layoutViewCard1;
      // 
      // severityGridColumn
      // 
      this.severityGridColumn.AppearanceCell.Font = ((System.Drawing.Font)(resources.GetObject("severityGridColumn.AppearanceCell.Font")));
      this.severityGridColumn.AppearanceCell.Options.UseFont = true;
      resources.ApplyResources(this.severityGridColumn, "severityGridColumn");
      this.severityGridColumn.ColumnEdit = this.m_severityImageCombo;
      this.severityGridColumn.FieldName = "Severity";
      this.severityGridColumn.LayoutViewField = this.layoutViewField_severityGridColumn;
      this.severityGridColumn.Name = "severityGridColumn";
      this.severityGridColumn.OptionsColumn.AllowEdit = false;
      this.severityGridColumn.OptionsColumn.AllowFocus = false;
      this.severityGridColumn.OptionsColumn.AllowMove = false;
      this.severityGridColumn.OptionsColumn.AllowSize = false;
      this.severityGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      this.severityGridColumn.OptionsColumn.ReadOnly = true;
      this.severityGridColumn.OptionsFilter.AllowAutoFilter = false;
      this.severityGridColumn.OptionsFilter.AllowFilter = false;
      // 
      // m_severityImageCombo
      // 
      resources.ApplyResources(this.m_severityImageCombo, "m_severityImageCombo");
      this.m_severityImageCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_severityImageCombo.Buttons"))))});
      this.m_severityImageCombo.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("m_severityImageCombo.Items"), resources.GetString("m_severityImageCombo.Items1"), ((int)(resources.GetObject("m_severityImageCombo.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("m_severityImageCombo.Items3"), resources.GetString("m_severityImageCombo.Items4"), ((int)(resources.GetObject("m_severityImageCombo.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("m_severityImageCombo.Items6"), resources.GetString("m_severityImageCombo.Items7"), ((int)(resources.GetObject("m_severityImageCombo.Items8"))))});
      this.m_severityImageCombo.Name = "m_severityImageCombo";
      this.m_severityImageCombo.SmallImages = this.m_severityIcons;
      // 
      // m_severityIcons
      // 
      this.m_severityIcons.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_severityIcons.ImageStream")));
      // 
      // layoutViewField_severityGridColumn
      // 
      this.layoutViewField_severityGridColumn.EditorPreferredWidth = 211;
      this.layoutViewField_severityGridColumn.Location = new System.Drawing.Point(0, 0);
      this.layoutViewField_severityGridColumn.Name = "layoutViewField_severityGridColumn";
      this.layoutViewField_severityGridColumn.Size = new System.Drawing.Size(215, 18);
      this.layoutViewField_severityGridColumn.TextSize = new System.Drawing.Size(0, 0);
      this.layoutViewField_severityGridColumn.TextToControlDistance = 0;
      this.layoutViewField_severityGridColumn.TextVisible = false;
      // 
      // idGridColumn
      // 
      this.idGridColumn.AppearanceCell.Font = ((System.Drawing.Font)(resources.GetObject("idGridColumn.AppearanceCell.Font")));
      this.idGridColumn.AppearanceCell.Options.UseFont = true;
      this.idGridColumn.AppearanceCell.Options.UseTextOptions = true;
      this.idGridColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      resources.ApplyResources(this.idGridColumn, "idGridColumn");
      this.idGridColumn.FieldName = "Id";
      this.idGridColumn.LayoutViewField = this.layoutViewField_idGridColumn;
      this.idGridColumn.Name = "idGridColumn";
      this.idGridColumn.OptionsColumn.AllowEdit = false;
      this.idGridColumn.OptionsColumn.AllowFocus = false;
      this.idGridColumn.OptionsColumn.AllowMove = false;
      this.idGridColumn.OptionsColumn.AllowSize = false;
      this.idGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      this.idGridColumn.OptionsColumn.ReadOnly = true;
      this.idGridColumn.OptionsFilter.AllowAutoFilter = false;
      this.idGridColumn.OptionsFilter.AllowFilter = false;
      // 
      // layoutViewField_idGridColumn
      // 
      this.layoutViewField_idGridColumn.EditorPreferredWidth = 208;
      this.layoutViewField_idGridColumn.ImageAlignment = System.Drawing.ContentAlignment.MiddleRight;
      this.layoutViewField_idGridColumn.Location = new System.Drawing.Point(215, 0);
      this.layoutViewField_idGridColumn.Name = "layoutViewField_idGridColumn";
      this.layoutViewField_idGridColumn.Size = new System.Drawing.Size(212, 18);
      this.layoutViewField_idGridColumn.TextLocation = DevExpress.Utils.Locations.Right;
      this.layoutViewField_idGridColumn.TextSize = new System.Drawing.Size(0, 0);
      this.layoutViewField_idGridColumn.TextToControlDistance = 0;
      this.layoutViewField_idGridColumn.TextVisible = false;
      // 
      // textGridColumn
      // 
      this.textGridColumn.AppearanceCell.Options.UseTextOptions = true;
      this.textGridColumn.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
      resources.ApplyResources(this.textGridColumn, "textGridColumn");
      this.textGridColumn.ColumnEdit = this.repositoryItemMemoEdit1;
      this.textGridColumn.FieldName = "Text";
      this.textGridColumn.LayoutViewField = this.layoutViewField_textGridColumn;
      this.textGridColumn.Name = "textGridColumn";
      this.textGridColumn.OptionsColumn.AllowMove = false;
      this.textGridColumn.OptionsColumn.AllowSize = false;
      this.textGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      this.textGridColumn.OptionsColumn.ReadOnly = true;
      this.textGridColumn.OptionsFilter.AllowAutoFilter = false;
      this.textGridColumn.OptionsFilter.AllowFilter = false;
      // 
      // repositoryItemMemoEdit1
      // 
      this.repositoryItemMemoEdit1.Name = "repositoryItemMemoEdit1";
      this.repositoryItemMemoEdit1.ScrollBars = System.Windows.Forms.ScrollBars.None;
      // 
      // layoutViewField_textGridColumn
      // 
      this.layoutViewField_textGridColumn.EditorPreferredWidth = 423;
      this.layoutViewField_textGridColumn.Location = new System.Drawing.Point(0, 20);
      this.layoutViewField_textGridColumn.Name = "layoutViewField_textGridColumn";
      this.layoutViewField_textGridColumn.Size = new System.Drawing.Size(427, 22);
      this.layoutViewField_textGridColumn.TextSize = new System.Drawing.Size(0, 0);
      this.layoutViewField_textGridColumn.TextToControlDistance = 0;
      this.layoutViewField_textGridColumn.TextVisible = false;
      // 
      // layoutViewCard1
      // 
      resources.ApplyResources(this.layoutViewCard1, "layoutViewCard1");
      this.layoutViewCard1.ExpandButtonLocation = DevExpress.Utils.GroupElementLocation.AfterText;
      this.layoutViewCard1.GroupBordersVisible = false;
      this.layoutViewCard1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutViewField_severityGridColumn,
            this.layoutViewField_textGridColumn,
            this.layoutViewField_idGridColumn,
            this.item1});
      this.layoutViewCard1.Name = "layoutViewTemplateCard";
      this.layoutViewCard1.OptionsItemText.TextToControlDistance = 5;
      this.layoutViewCard1.Spacing = new DevExpress.XtraLayout.Utils.Padding(7, 7, 2, 2);
      // 
      // item1
      // 
      this.item1.AllowHotTrack = false;
      resources.ApplyResources(this.item1, "item1");
      this.item1.Location = new System.Drawing.Point(0, 18);
      this.item1.Name = "item1";
      this.item1.Size = new System.Drawing.Size(427, 2);
      // 
      // gridBand4
      // 
      resources.ApplyResources(this.gridBand4, "gridBand4");
      // 
      // PrintResultForm
      // 
      this.AcceptButton = this.okButton;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.okButton;
      this.Controls.Add(this.dialogPanel);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "PrintResultForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.dialogPanel.ResumeLayout(false);
      this.buttonsPanel.ResumeLayout(false);
      this.gridPpanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.m_resultsGridControl)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutView1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_severityImageCombo)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_severityIcons)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_severityGridColumn)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_idGridColumn)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutViewField_textGridColumn)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutViewCard1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.item1)).EndInit();
      this.ResumeLayout(false);

  }

    #endregion
  }
}
