namespace Seagull.Security.Configuration
{
    partial class PermissonReportControl
    {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PermissonReportControl));
            this.reportControl = new AxXtremeReportControl.AxReportControl();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.reportControl)).BeginInit();
            this.SuspendLayout();
            // 
            // reportControl
            // 
            this.reportControl.ContextMenuStrip = this.contextMenu;
            resources.ApplyResources(this.reportControl, "reportControl");
            this.reportControl.Name = "reportControl";
            this.reportControl.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("reportControl.OcxState")));
            this.reportControl.MouseDownEvent += new AxXtremeReportControl._DReportControlEvents_MouseDownEventHandler(this.reportControl_MouseDownEvent);
            this.reportControl.ItemCheck += new AxXtremeReportControl._DReportControlEvents_ItemCheckEventHandler(this.reportControl_ItemCheck);
            // 
            // contextMenu
            // 
            this.contextMenu.Name = "contextMenu";
            resources.ApplyResources(this.contextMenu, "contextMenu");
            // 
            // PermissonReportControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.reportControl);
            this.Name = "PermissonReportControl";
            this.Load += new System.EventHandler(this.BaseReportControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.reportControl)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
