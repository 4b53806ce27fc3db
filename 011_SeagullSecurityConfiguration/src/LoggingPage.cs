/*
 * Lets the user pick, per SecurityApplication, the logging actions stored in a SecurityXmlDoc's
 * Logging dictionary. Report checkboxes are loaded from that dictionary in DataIn and written back
 * into it on every check change, which then raises Modified. The page also switches between two
 * views based on whether the system database is configured. One view holds the heading, report and
 * bulk buttons. The other holds a cannot-log message and a setup button. EnableControls makes that
 * choice at the end of DataIn and again after the database setup dialog returns, so masks are
 * loaded even while the report is hidden.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Seagull.Security.Configuration
{
    internal class LoggingPage : UserControl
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
        private Dictionary<SecurityApplication, ApplicationLoggingElement> _loggingElements;

        public LoggingPage()
        {
            InitializeComponent();
            loggingReportControl.ShowColumn( 0, true );    // action
            loggingReportControl.ShowColumn( 3, false );
            loggingReportControl.ShowColumn( 4, false );
            loggingReportControl.InitializeReport();
            // The handler is attached only after InitializeReport, so check events raised while
            // the report is built do not reach UpdateSecurityDoc.
            loggingReportControl.ItemChecked += new EventHandler( loggingReportControl_ItemChecked );
        }

        /// <summary>
        /// Loads masks first and decides visibility last, so the report holds the stored masks even
        /// when the database is not configured and it stays hidden.
        /// </summary>
        public void DataIn( SecurityXmlDoc securityDoc )
        {
            _loggingElements = securityDoc.Logging;
            foreach ( KeyValuePair<SecurityApplication, ApplicationLoggingElement> kvp in _loggingElements )
            {
                SecurityApplication application = kvp.Key;
                ApplicationLoggingElement appLoggingElement = kvp.Value;

                uint actions = appLoggingElement.Actions;

                loggingReportControl.SetPermissions( application, actions, 0 );
            }
            EnableControls();
        }

        /// <summary>
        /// Calls Refresh before reading Configured each time, so it does not rely on a stored flag.
        /// The two groups are exact complements. With Configured true, the heading, report and both
        /// bulk buttons show. With false, only the cannot-log label and the setup button show.
        /// </summary>
        private void EnableControls()
        {
            SystemDatabase.Refresh();
            bool configured = SystemDatabase.Configured;

            labelHeading.Visible = configured;
            loggingReportControl.Visible = configured;
            buttonCheckAll.Visible = configured;
            buttonUncheckAll.Visible = configured;
            labelCannotLog.Visible = !configured;
            buttonDatabaseSetup.Visible = !configured;
        }

        private void loggingReportControl_ItemChecked( object sender, EventArgs e )
        {
            UpdateSecurityDoc();
        }

        /// <summary>
        /// UpdateSecurityDoc is called directly, so the document is updated whether or not CheckAll
        /// raises ItemChecked.
        /// </summary>
        private void buttonCheckAll_Click( object sender, EventArgs e )
        {
            loggingReportControl.CheckAll( true, CheckIndex.Action );
            UpdateSecurityDoc();
        }

        private void buttonUncheckAll_Click( object sender, EventArgs e )
        {
            loggingReportControl.CheckAll( false, CheckIndex.Action );
            UpdateSecurityDoc();
        }

        /// <summary>
        /// Rewrites the mask of every application, not just the changed row, then raises Modified
        /// with null event data.
        /// </summary>
        private void UpdateSecurityDoc()
        {
            // Looks up every SecurityApplication value, so the dictionary needs an entry for each
            // one and DataIn must have run first.
            foreach (SecurityApplication application in Enum.GetValues( typeof( SecurityApplication ) ))
            {
                _loggingElements[application].Actions 
                    = loggingReportControl.GetPermissions( application, CheckIndex.Action );
            }
            Modified?.Invoke( this, null );
        }

        /// <summary>
        /// Passes this control's window handle and the current culture name to the setup.
        /// EnableControls runs afterwards, so a setup that leaves the database configured shows the
        /// logging controls without reloading the page.
        /// </summary>
        private void buttonDatabaseSetup_Click( object sender, EventArgs e )
        {
            SystemDatabase.RunDatabaseSetup( Handle, Application.CurrentCulture.Name );
            EnableControls();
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
        /// panel1 in row 1 holds both the report and tableLayoutPanel2 (cannot-log label and setup
        /// button), so the two groups EnableControls toggles share one area. The heading sits in
        /// row 0 and the bulk buttons in row 2.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = 
                new System.ComponentModel.ComponentResourceManager(typeof(LoggingPage));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonCheckAll = new System.Windows.Forms.Button();
            this.buttonUncheckAll = new System.Windows.Forms.Button();
            this.labelHeading = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.loggingReportControl = new Seagull.Security.Configuration.PermissonReportControl();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.buttonDatabaseSetup = new System.Windows.Forms.Button();
            this.labelCannotLog = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelHeading, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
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
            // labelHeading
            // 
            resources.ApplyResources(this.labelHeading, "labelHeading");
            this.labelHeading.Name = "labelHeading";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.loggingReportControl);
            this.panel1.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // loggingReportControl
            // 
            this.loggingReportControl.ActionColumnWidth = 180;
            resources.ApplyResources(this.loggingReportControl, "loggingReportControl");
            this.loggingReportControl.Name = "loggingReportControl";
            this.loggingReportControl.ShowContextMenu = true;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.buttonDatabaseSetup, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.labelCannotLog, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // buttonDatabaseSetup
            // 
            resources.ApplyResources(this.buttonDatabaseSetup, "buttonDatabaseSetup");
            this.buttonDatabaseSetup.Name = "buttonDatabaseSetup";
            this.buttonDatabaseSetup.UseVisualStyleBackColor = true;
            this.buttonDatabaseSetup.Click += new System.EventHandler(this.buttonDatabaseSetup_Click);
            // 
            // labelCannotLog
            // 
            resources.ApplyResources(this.labelCannotLog, "labelCannotLog");
            this.labelCannotLog.Name = "labelCannotLog";
            // 
            // LoggingPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "LoggingPage";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button buttonCheckAll;
        private System.Windows.Forms.Button buttonUncheckAll;
        private System.Windows.Forms.Label labelHeading;
        private System.Windows.Forms.Panel panel1;
        private PermissonReportControl loggingReportControl;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label labelCannotLog;
        private System.Windows.Forms.Button buttonDatabaseSetup;
    }
}
