/*
 * Shows one checkbox per SecurityApplication in a permission report and keeps the
 * digital-signature action masks of a SecurityXmlDoc in step with it. DataIn keeps the dictionary
 * returned by the document's DigitalSignatures and loads each entry's Actions into the report.
 * After that, every check change reads all masks back into that same dictionary and raises
 * Modified. This covers single clicks and the two bulk buttons. The page holds no other copy of
 * the data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Seagull.Security.Configuration
{
    internal class DigitalSignaturePage : UserControl
    {
        #region CheckIndex

        /// <summary>
        /// Check index passed to CheckAll and GetPermissions for the single action checkbox of each
        /// row.
        /// </summary>
        private static class CheckIndex
        {
            public const int Action = 0;
        }

        #endregion

        public event ModifiedEventHandler Modified;
        /// <summary>
        /// Null until DataIn runs; UpdateSecurityDoc writes the report's masks into it.
        /// </summary>
        private Dictionary<SecurityApplication, ApplicationSignatureElement> _applicationSignatures;

        public DigitalSignaturePage()
        {
            InitializeComponent();

            digitalSignatureReportControl.ShowColumn( 0, true );    // action
            digitalSignatureReportControl.ShowColumn( 3, false );
            digitalSignatureReportControl.ShowColumn( 4, false );
            digitalSignatureReportControl.InitializeReport();
            // The handler is attached only after InitializeReport, so check events raised while
            // the report is built do not reach UpdateSecurityDoc.
            digitalSignatureReportControl.ItemChecked += new EventHandler( digitalSignatureReportControl_ItemChecked );
        }

        /// <summary>
        /// Pushes each stored mask into the report; an application with no entry in the dictionary
        /// keeps whatever its row already shows.
        /// </summary>
        public void DataIn( SecurityXmlDoc securityDoc )
        {
            _applicationSignatures = securityDoc.DigitalSignatures;
            foreach ( KeyValuePair<SecurityApplication, ApplicationSignatureElement> kvp in _applicationSignatures )
            {
                SecurityApplication application = kvp.Key;
                ApplicationSignatureElement appSignatureElement = kvp.Value;

                uint actions = appSignatureElement.Actions;

                digitalSignatureReportControl.SetPermissions( application, actions, 0 );
            }
        }

        private void digitalSignatureReportControl_ItemChecked( object sender, EventArgs e )
        {
            UpdateSecurityDoc();
        }

        /// <summary>
        /// UpdateSecurityDoc is called directly, so the document is updated whether or not CheckAll
        /// raises ItemChecked.
        /// </summary>
        private void buttonCheckAll_Click( object sender, EventArgs e )
        {
            digitalSignatureReportControl.CheckAll( true, CheckIndex.Action );
            UpdateSecurityDoc();
        }

        private void buttonUncheckAll_Click( object sender, EventArgs e )
        {
            digitalSignatureReportControl.CheckAll( false, CheckIndex.Action );
            UpdateSecurityDoc();
        }

        /// <summary>
        /// Rewrites the mask of every application, not just the changed row, then raises Modified
        /// with null event data.
        /// </summary>
        private void UpdateSecurityDoc()
        {
            // Looks up every SecurityApplication value, so the dictionary needs an entry for each
            // one and DataIn must run before any check event.
            foreach (SecurityApplication application in Enum.GetValues( typeof( SecurityApplication ) ))
            {
                _applicationSignatures[application].Actions 
                    = digitalSignatureReportControl.GetPermissions( application, CheckIndex.Action );
            }
            Modified?.Invoke( this, null );
        }

        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary>
        /// Heading label in row 0, report in row 1, check and uncheck buttons in row 2; texts,
        /// sizes and placement come from the resource file.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = 
                new System.ComponentModel.ComponentResourceManager(typeof(DigitalSignaturePage));
            this.LayoutPanelDigitalSignatures = new System.Windows.Forms.TableLayoutPanel();
            this.digitalSignatureReportControl = new Seagull.Security.Configuration.PermissonReportControl();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonCheckAll = new System.Windows.Forms.Button();
            this.buttonUncheckAll = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.LayoutPanelDigitalSignatures.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // LayoutPanelDigitalSignatures
            // 
            resources.ApplyResources(this.LayoutPanelDigitalSignatures, "LayoutPanelDigitalSignatures");
            this.LayoutPanelDigitalSignatures.Controls.Add(this.digitalSignatureReportControl, 0, 1);
            this.LayoutPanelDigitalSignatures.Controls.Add(this.flowLayoutPanel1, 0, 2);
            this.LayoutPanelDigitalSignatures.Controls.Add(this.label1, 0, 0);
            this.LayoutPanelDigitalSignatures.Name = "LayoutPanelDigitalSignatures";
            // 
            // digitalSignatureReportControl
            // 
            this.digitalSignatureReportControl.ActionColumnWidth = 180;
            resources.ApplyResources(this.digitalSignatureReportControl, "digitalSignatureReportControl");
            this.digitalSignatureReportControl.Name = "digitalSignatureReportControl";
            this.digitalSignatureReportControl.ShowContextMenu = true;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.buttonCheckAll);
            this.flowLayoutPanel1.Controls.Add(this.buttonUncheckAll);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // buttonCheckAll
            // 
            resources.ApplyResources(this.buttonCheckAll, "buttonCheckAll");
            this.buttonCheckAll.Name = "buttonCheckAll";
            this.buttonCheckAll.UseVisualStyleBackColor = true;
            this.buttonCheckAll.Click += new System.EventHandler(this.buttonCheckAll_Click);
            // 
            // buttonUncheckAll
            // 
            resources.ApplyResources(this.buttonUncheckAll, "buttonUncheckAll");
            this.buttonUncheckAll.Name = "buttonUncheckAll";
            this.buttonUncheckAll.UseVisualStyleBackColor = true;
            this.buttonUncheckAll.Click += new System.EventHandler(this.buttonUncheckAll_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // DigitalSignaturePage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LayoutPanelDigitalSignatures);
            this.Name = "DigitalSignaturePage";
            this.LayoutPanelDigitalSignatures.ResumeLayout(false);
            this.LayoutPanelDigitalSignatures.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel LayoutPanelDigitalSignatures;
        private PermissonReportControl digitalSignatureReportControl;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button buttonCheckAll;
        private System.Windows.Forms.Button buttonUncheckAll;
        private System.Windows.Forms.Label label1;
    }
}
