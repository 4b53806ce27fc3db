namespace Seagull.BtSystem.Wizard.LogDb
{
    using System.Diagnostics.CodeAnalysis;
    using Seagull.BtSystem.DataAccess.SqlClient;

    /// <summary>
    ///     A wizard step in which the user selects the database to set up.
    /// </summary>
    internal class SelectDBStep : BaseWizardStep
    {
        /// <summary>
        ///     Initializes the step.
        /// </summary>
        /// <param name="page">
        ///     The page that represents the UI for the step.
        /// </param>
        public SelectDBStep(IWizardPage page)
            : base(EWizardSteps.SelectDB, page)
        {
        }

        /// <summary>
        ///     Indicates that the page is leaving the view of the user.
        /// </summary>
        /// <returns>
        ///     True if the page may be switched to the next one, false otherwise.
        /// </returns>
        public override bool OnLeave(ENavigation direction)
        {
            if (!base.OnLeave(direction))
            {
                return false;
            }

            // Upgrade state is worked out only on a forward exit; Back leaves the configuration as
            // it was.
            if (direction != ENavigation.Forward)
            {
                return true;
            }

            var engine = WizardEngine.Instance;
            if (this.m_config.CreateNewDatabase)
            {
                // A database about to be created never needs an upgrade.
                this.m_config.UpgradeRequired = false;
            }
            else
            {
                // The compatibility flag is read after the upgrade check, so any value the check
                // sets is the one stored.
                this.m_config.UpgradeRequired = engine.DatabaseUpgradeRequired();
                this.m_config.UpgradeIsBackwardsCompatible = engine.UpgradeIsBackwardsCompatible;
            }

            return true;
        }

        /// <summary>
        ///     Gets the next step for initial setup.
        /// </summary>
        /// <returns>
        ///     Returns the next step of the page.
        /// </returns>
        public override IWizardStep CalculateNext()
        {
            var factory = WizardFactory.Instance;

            if (this.m_config.CreateNewDatabase)
            {
                return factory.CreateStep(EWizardSteps.NewDBName);
            }

            if (this.m_config.UpgradeRequired)
            {
                // Without upgrade rights on the final database, the wizard goes to the
                // unprivileged path instead of running the upgrade.
                if (!m_config.Facets.CanUpgrade(m_config.FinalDatabaseName, true))
                {
                    return factory.CreateStep(EWizardSteps.UnprivilegedUpgrader);
                }

                return factory.CreateStep(EWizardSteps.Upgrade);
            }

            //
            // If the db was newly created, we need to run maintenance because the db can be
            // empty of records and won't have been upgraded.
            //
            if (this.m_config.CreateNewDatabase)
            {
                return factory.CreateStep(EWizardSteps.Maintenance);
            }

            // An existing database that needs no upgrade goes straight to setup.
            return factory.CreateStep(EWizardSteps.ReadyToSetup);
        }
    }
}
