/*
 * Four wizard pages, each built on BaseActionPage or MessagePage, add their controls to
 * m_panelContent in the constructor. Each Activate override runs the base Activate first and gives
 * up if it refuses. The editable pages fill their controls from the shared WizardConfiguration in
 * Activate and write the user's choice back in Deactivate. So when a step's OnLeave runs after
 * base.OnLeave, the page's values are already in the configuration. The summary page only reads
 * the configuration, and the unprivileged-user page is a fixed failure message with no behaviour
 * of its own.
 */
namespace Seagull.BtSystem.Wizard.LogDb
{
	using System.Drawing;
	using System.Windows.Forms;
	using Seagull.BtSystem.BtStringResources;
	using Seagull.BtSystem.UI;

	/// <summary>Names the new SQL Server Express instance that the next step installs.</summary>
	public class SQLInstallInstancePage : BaseActionPage
	{
		private readonly TextBox m_txtInstance = new TextBox { Name = "m_txtInstance", Location = new Point(0, 64), Width = 300 };

		internal SQLInstallInstancePage(string sTitle, IWizardController parent, WizardConfiguration config)
			: base(sTitle, parent, config)
		{
			Label prompt = new Label { Location = new Point(0, 0), Size = new Size(440, 56),
				Text = UiHelper.ReplaceIDSString(Resources.IDS_SQLEXPRESS_INSTALLER + ": " + m_config.SqlInstallerPath) };
			m_panelContent.Controls.Add(prompt);
			m_panelContent.Controls.Add(m_txtInstance);
		}

		public override bool Activate(ENavigation direction, bool bRefresh)
		{
			if (!base.Activate(direction, bRefresh))
				return false;
			// On a refresh (the page shown again after a refused move) the box keeps what the user
			// typed; otherwise it is reset to the configured instance name.
			if (!bRefresh)
				m_txtInstance.Text = m_config.NewDataSourceInstanceName;
			return true;
		}

		public override bool Deactivate(ENavigation direction)
		{
			// Trimmed, so leading or trailing blanks never reach the instance name; Deactivate
			// never refuses the move, so an empty name is stored as it is.
			m_config.NewDataSourceInstanceName = m_txtInstance.Text.Trim();
			return true;
		}
	}

	/// <summary>Whether the data service keeps the database in shape (its maintenance plan).</summary>
	public class MaintenancePage : BaseActionPage
	{
		private readonly RadioButton m_rbYes = new RadioButton { Name = "m_rbYes", Location = new Point(16, 72), AutoSize = true };
		private readonly RadioButton m_rbNo = new RadioButton { Name = "m_rbNo", Location = new Point(16, 96), AutoSize = true };

		internal MaintenancePage(string sTitle, IWizardController parent, WizardConfiguration config, bool bRemote)
			: base(sTitle, parent, config)
		{
			m_rbYes.Text = Resources.IDS_ENABLE_MAINTENANCE + ": " + BtStrings.IDS_YES;
			m_rbNo.Text = Resources.IDS_ENABLE_MAINTENANCE + ": " + BtStrings.IDS_NO;
			m_panelContent.Controls.Add(new Label { Location = new Point(0, 0), Size = new Size(440, 64), Text = UiHelper.ReplaceIDSString(Resources.IDS_OPTION_PROMPT) });
			m_panelContent.Controls.Add(m_rbYes);
			m_panelContent.Controls.Add(m_rbNo);
			// bRemote picks the note below the options: remote servers get the text about letting
			// other machines connect.
			m_panelContent.Controls.Add(new Label { Location = new Point(0, 128), Size = new Size(440, 80),
				Text = UiHelper.ReplaceIDSString(bRemote ? Resources.IDS_ALLOW_OTHER_MACHINES_TO_CONNECT : Resources.IDS_OPTION_NOTE) });
		}

		public override bool Activate(ENavigation direction, bool bRefresh)
		{
			if (!base.Activate(direction, bRefresh))
				return false;
			// Loaded only when arriving forward and not on a refresh, so coming back from a later
			// page, or being shown again after a refused move, keeps the radio buttons as the user
			// left them.
			if (!bRefresh && direction == ENavigation.Forward)
			{
				bool bEnable = m_config.GetActiveMaintenance().Enable;
				m_rbYes.Checked = bEnable;
				m_rbNo.Checked = !bEnable;
			}
			return true;
		}

		public override bool Deactivate(ENavigation direction)
		{
			// Stored on every leave, backward as well as forward; MaintenanceStep.OnLeave logs
			// this value right after base.OnLeave has called this method.
			m_config.GetActiveMaintenance().Enable = m_rbYes.Checked;
			return true;
		}
	}

	/// <summary>What the setup is about to do; Next starts it.</summary>
	public class ReadyToSetupPage : BaseActionPage
	{
		private readonly Label m_lblSummary = new Label { Name = "m_lblSummary", Location = new Point(0, 0), Size = new Size(440, 200) };

		internal ReadyToSetupPage(string sTitle, IWizardController parent, WizardConfiguration config)
			: base(sTitle, parent, config)
		{
			m_panelContent.Controls.Add(m_lblSummary);
		}

		public override bool Activate(ENavigation direction, bool bRefresh)
		{
			if (!base.Activate(direction, bRefresh))
				return false;
			// Upgrade takes precedence over creation: with UpgradeRequired and DoUpgrade both true
			// the summary says upgrading even if CreateNewDatabase is set; with no upgrade and
			// neither create flag it says connecting.
			string action = m_config.UpgradeRequired && m_config.DoUpgrade ? BtStrings.IDS_UPGRADING_DB
				: (m_config.CreateNewDatabase || m_config.CreateSchemaOnly) ? BtStrings.IDS_CREATING_DB : BtStrings.IDS_CONNECTING_DB;
			// Three lines for server, database and login, a blank line, then the action; with
			// Windows authentication the login shown is WizardConfiguration.WindowsUser rather
			// than UserName.
			m_lblSummary.Text = string.Format("{0}: {1}\r\n{2}: {3}\r\n{4}: {5}\r\n\r\n{6}",
				Resources.IDS_WIZAR_SERVER, m_config.FinalDataSourceName,
				Resources.IDS_WIZARD_DATABASE, m_config.FinalDatabaseName,
				Resources.IDS_AUTHENTICATION, m_config.SqlAuthenticationType == ESqlAuthenticationType.Windows ? WizardConfiguration.WindowsUser : m_config.UserName,
				action);
			return true;
		}
	}

	/// <summary>The last page when the login may neither use nor create a database, or not upgrade it.</summary>
	public class UnpriviligedUserPage : MessagePage
	{
		internal UnpriviligedUserPage(string sTitle, IWizardController parent, WizardConfiguration config, bool bUpgrader)
			: base(sTitle, false, true, parent, config)
		{
			TitleImage = Seagull.BtSystem.UI.Properties.Resources.error_hires;
			ShowTitleImage = true;
			IsFailure = true;
			// bUpgrader chooses between the no-upgrade-rights and the no-rights message.
			Message = UiHelper.ReplaceIDSString(bUpgrader ? BtStrings.IDS_WIZARD_NO_UPGRADE_RIGHTS_MESSAGE : BtStrings.IDS_WIZARD_NO_RIGHTS_MESSAGE);
		}
	}
}
