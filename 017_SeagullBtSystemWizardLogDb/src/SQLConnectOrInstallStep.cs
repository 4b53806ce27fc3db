/*
 * Chooses the wizard step that follows the connect-or-install page, using two configuration flags.
 */
namespace Seagull.BtSystem.Wizard.LogDb {
   internal class SQLConnectOrInstallStep : BaseWizardStep {
      public SQLConnectOrInstallStep(IWizardPage page)
         : base(EWizardSteps.SQLConnectOrInstall, page) {
      }
      #region IWizardStep
      public override IWizardStep CalculateNext() {
         WizardFactory factory = WizardFactory.Instance;
         if (m_config.InstallNewSqlInstance) {
            // When a new instance is wanted but no installer is present, the download step comes
            // before installation; with no new instance wanted, the user selects a server.
            if (!m_config.SqlInstallerExists) {
               return factory.CreateStep(EWizardSteps.SQLDownload);
            }
            return factory.CreateStep(EWizardSteps.SQLInstallInstance);
         }
         return factory.CreateStep(EWizardSteps.SQLSelectServer);
      }
      #endregion
   }
}
