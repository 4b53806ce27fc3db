/*
 * A wizard step that, when left going forward, requires the configured SQL installer file to exist
 * and records the installer's product major and minor version in the configuration. The next step
 * is always the SQL instance installation step.
 */
using System.IO;
using System.Diagnostics;

namespace Seagull.BtSystem.Wizard.LogDb
{
	class SQLDownloadStep : BaseWizardStep
	{
		public SQLDownloadStep(IWizardPage page) : base(EWizardSteps.SQLDownload, page) { }

		public override bool OnLeave(ENavigation direction)
		{
			if (!base.OnLeave(direction)) { return false; }
			if (direction != ENavigation.Forward) { return true; }
			// A missing installer logs an error with the path and returns false, which keeps the
			// wizard on this step.
			if (!File.Exists(m_config.SqlInstallerPath)) {
				m_Logger.Error(Seagull.BtSystem.UI.SeagullMessage.MsgNum.IDS_SQL_ERR_INVALID_SQL_INSTALLER_PATH, m_config.SqlInstallerPath);
				return false;
			}

			// If reading the version fails, the failure is ignored and the earlier version numbers
			// stay, which the configuration's version checks then read.
			try {
				FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(m_config.SqlInstallerPath);
				m_config.SqlInstallerVersionMajor = versionInfo.ProductMajorPart;
				m_config.SqlInstallerVersionMinor = versionInfo.ProductMinorPart;
			}
			catch { }
			return true;
		}

		public override IWizardStep CalculateNext()
		{
			WizardFactory wizFactory = WizardFactory.Instance;
			return wizFactory.CreateStep(EWizardSteps.SQLInstallInstance);
		}
	}
}
