namespace Seagull.BtSystem.Setup
{
    partial class DatabaseSizeForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatabaseSizeForm));
            DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition styleFormatCondition1 = new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition();
            this.colKeyId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colParentId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this._btnClose = new System.Windows.Forms.Button();
            this._btnHelp = new System.Windows.Forms.Button();
            this._dbTreeList = new DevExpress.XtraTreeList.TreeList();
            this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colReserved = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colUsed = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dbTreeList)).BeginInit();
            this.SuspendLayout();
            // 
            // colKeyId
            // 
            resources.ApplyResources(this.colKeyId, "colKeyId");
            this.colKeyId.FieldName = "KeyId";
            this.colKeyId.Name = "colKeyId";
            // 
            // colParentId
            // 
            resources.ApplyResources(this.colParentId, "colParentId");
            this.colParentId.FieldName = "ParentId";
            this.colParentId.Name = "colParentId";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel4, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._dbTreeList, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this._btnClose, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this._btnHelp, 2, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // _btnClose
            // 
            resources.ApplyResources(this._btnClose, "_btnClose");
            this._btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._btnClose.Name = "_btnClose";
            this._btnClose.UseVisualStyleBackColor = true;
            // 
            // _btnHelp
            // 
            resources.ApplyResources(this._btnHelp, "_btnHelp");
            this._btnHelp.Name = "_btnHelp";
            this._btnHelp.UseVisualStyleBackColor = true;
            this._btnHelp.Click += new System.EventHandler(this.OnHelp);
            // 
            // _dbTreeList
            // 
            this._dbTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colName,
            this.colReserved,
            this.colUsed,
            this.colParentId,
            this.colKeyId});
            resources.ApplyResources(this._dbTreeList, "_dbTreeList");
            styleFormatCondition1.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("resource.BackColor")));
            styleFormatCondition1.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font")));
            styleFormatCondition1.Appearance.Options.UseBackColor = true;
            styleFormatCondition1.Appearance.Options.UseFont = true;
            styleFormatCondition1.ApplyToRow = true;
            styleFormatCondition1.Column = this.colKeyId;
            styleFormatCondition1.Condition = DevExpress.XtraGrid.FormatConditionEnum.GreaterOrEqual;
            styleFormatCondition1.Value1 = 100;
            this._dbTreeList.FormatConditions.AddRange(new DevExpress.XtraTreeList.StyleFormatConditions.StyleFormatCondition[] {
            styleFormatCondition1});
            this._dbTreeList.KeyFieldName = "KeyId";
            this._dbTreeList.Name = "_dbTreeList";
            this._dbTreeList.OptionsMenu.EnableColumnMenu = false;
            this._dbTreeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this._dbTreeList.OptionsSelection.EnableAppearanceFocusedRow = false;
            this._dbTreeList.OptionsView.ShowButtons = false;
            this._dbTreeList.OptionsView.ShowColumns = false;
            this._dbTreeList.OptionsView.ShowFocusedFrame = false;
            this._dbTreeList.OptionsView.ShowHorzLines = false;
            this._dbTreeList.OptionsView.ShowIndicator = false;
            this._dbTreeList.OptionsView.ShowRoot = false;
            this._dbTreeList.OptionsView.ShowVertLines = false;
            this._dbTreeList.ParentFieldName = "ParentId";
            // 
            // colName
            // 
            this.colName.AppearanceCell.Options.UseTextOptions = true;
            this.colName.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.colName, "colName");
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.OptionsColumn.AllowEdit = false;
            this.colName.OptionsColumn.AllowSort = false;
            // 
            // colReserved
            // 
            this.colReserved.AppearanceCell.Options.UseTextOptions = true;
            this.colReserved.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colReserved.AppearanceHeader.Options.UseTextOptions = true;
            this.colReserved.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colReserved.FieldName = "Reserved";
            this.colReserved.Name = "colReserved";
            this.colReserved.OptionsColumn.AllowEdit = false;
            this.colReserved.OptionsColumn.AllowSort = false;
            resources.ApplyResources(this.colReserved, "colReserved");
            // 
            // colUsed
            // 
            this.colUsed.AppearanceCell.Options.UseTextOptions = true;
            this.colUsed.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colUsed.AppearanceHeader.Options.UseTextOptions = true;
            this.colUsed.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.colUsed.FieldName = "Used";
            this.colUsed.Name = "colUsed";
            this.colUsed.OptionsColumn.AllowEdit = false;
            this.colUsed.OptionsColumn.AllowSort = false;
            resources.ApplyResources(this.colUsed, "colUsed");
            // 
            // DatabaseSizeForm
            // 
            this.AcceptButton = this._btnClose;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._btnClose;
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.DoubleBuffered = true;
            this.Name = "DatabaseSizeForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._dbTreeList)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraTreeList.TreeList _dbTreeList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colReserved;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colUsed;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Button _btnClose;
        private System.Windows.Forms.Button _btnHelp;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colParentId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colKeyId;
    }
}
