namespace Seagull.BtSystem.Wizard.LogDb
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Seagull.BtSystem.DataAccess.SqlClient;
    using Seagull.BtSystem.UI;

    /// <summary>
    /// A wizard step in which the user names a new database.
    /// </summary>
    internal class DBNameStep : BaseWizardStep
    {
        /// <summary>
        /// Initializes the step.
        /// </summary>
        /// <param name="page">
        /// The page that represents the UI for the step.
        /// </param>
        public DBNameStep(IWizardPage page)
            : base(EWizardSteps.NewDBName, page)
        {
        }

        /// <summary>
        /// Initializes page data when the page is activated.
        /// </summary>
        /// <param name="direction">
        /// The button that was used to navigate to this page. The button may be
        /// NavigationButton.NoButton if there is no specific start state.
        /// </param>
        /// <param name="bRefresh">
        /// A false value if this page has not been activated before. If the page has been previously
        /// activated, this value will return true
        /// </param>
        /// <returns>
        /// False if the page is not to be activated.
        /// </returns>
        public override bool OnEnter(ENavigation direction, bool bRefresh)
        {
            /*
             * Enumerate the databases for this server so that we can present the user
             * with a list of DBs if they continue to choose that option.
             */
            var engine = WizardEngine.Instance;
            // InstallNewSqlInstance decides whether enumeration treats the server as local.
            var isLocalSql = this.m_config.InstallNewSqlInstance;

            // Databases are enumerated only when none are known yet. This runs before
            // base.OnEnter, so it happens even if activation is refused, and in either navigation
            // direction.
            if ((this.m_config.Facets == null) || (this.m_config.Facets.Count == 0))
            {
                engine.EnumerateDatabases(isLocalSql);
            }

            if (!base.OnEnter(direction, bRefresh))
            {
                return false;
            }

            if (direction != ENavigation.Forward)
            {
                return true;
            }

            // Only entering forward switches to new-database mode; coming back to the page keeps
            // the earlier choice.
            this.m_config.CreateNewDatabase = true;
            return true;
        }

        /// <summary>
        /// Indicates that the page is leaving the view of the user.
        /// </summary>
        /// <returns> True if the page may be switched to the next one, false otherwise.</returns>
        public override bool OnLeave(ENavigation direction)
        {
            if (!base.OnLeave(direction))
            {
                return false;
            }

            if (direction != ENavigation.Forward)
            {
                return true;
            }

            // Schema-only setup skips both the name check and the existing-database check.
            if (this.m_config.CreateSchemaOnly)
            {
                return true;
            }

            // An invalid name is logged and keeps the user on this page.
            if (!this.m_config.IsValidDatabaseName(this.m_config.NewDatabaseName))
            {
                m_Logger.Error(SeagullMessage.MsgNum.atsDbChekmkInvalidDbName,
                                 this.m_config.NewDatabaseName);
                return false;
            }

            // The name is lower-cased with the invariant culture before the lookup. When Facets is
            // null the existence check is skipped.
            if ((this.m_config.Facets != null) &&
                (this.m_config.Facets.FindDatabase(this.m_config.NewDatabaseName.ToLowerInvariant(), true) != null))
            {
                m_Logger.Error(SeagullMessage.MsgNum.atsDbChekmkDBExists,
                                 this.m_config.NewDatabaseName);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the next step for initial setup.
        /// </summary>
        /// <returns>
        /// Returns the next step of the page.
        /// </returns>
        public override IWizardStep CalculateNext()
        {
            var factory = WizardFactory.Instance;

            // A local server goes to Maintenance, and any other server to RemoteMaintenance.
            if (SqlDSNameHelper.IsLocalSQLServer(this.m_config.FinalDataSourceServerName))
            {
                return factory.CreateStep(EWizardSteps.Maintenance);
            }
            else
            {
                return factory.CreateStep(EWizardSteps.RemoteMaintenance);
            }
        }
    }
}
