using System;

using Seagull.Security;
using System.Windows.Forms;

namespace Seagull.Security.Configuration
{
    /// <summary>
    /// The report control for looking at user rights.
    /// </summary>
    internal class UserRightsReportControl : PermissonReportControl 
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserRightsReportControl"/> class.
        /// </summary>
        public UserRightsReportControl()
            : base()
		{
            // Initialize the report.
            InitializeReport();
        }

        /// <summary>
        /// Gets the allow rights.
        /// </summary>
        /// <param name="application">The application.</param>
        /// <returns>The permissions.</returns>
        public UInt32 GetAllowRights(SecurityApplication application)
        {
            // Allow rights are kept in report column 3 as one bit mask per application.
            // SetAllowRights writes to the same column, so this returns what was last set there.
            return GetPermissions(application, 3);
        }

        /// <summary>
        /// Sets the allow rights.
        /// </summary>
        /// <param name="application">The application.</param>
        /// <param name="rights">The rights.</param>
        public void SetAllowRights(SecurityApplication application, UInt32 rights)
        {
            // This must use column 3, the column GetAllowRights reads.
            SetPermissions(application, rights, 3);
        }

        /// <summary>
        /// Gets the deny rights.
        /// </summary>
        /// <param name="application">The application.</param>
        /// <returns>The permissions.</returns>
        public UInt32 GetDenyRights(SecurityApplication application)
        {
            // Deny rights are kept in report column 4, separate from the allow mask in column 3.
            return GetPermissions(application, 4);
        }

        /// <summary>
        /// Sets the deny rights.
        /// </summary>
        /// <param name="application">The application.</param>
        /// <param name="rights">The rights.</param>
        public void SetDenyRights(SecurityApplication application, UInt32 rights)
        {
            // This must use column 4, the column GetDenyRights reads.
            SetPermissions(application, rights, 4);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserRightsReportControl));
            ((System.ComponentModel.ISupportInitialize)(this.reportControl)).BeginInit();
            this.SuspendLayout();
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "UserRightsReportControl";
            ((System.ComponentModel.ISupportInitialize)(this.reportControl)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
