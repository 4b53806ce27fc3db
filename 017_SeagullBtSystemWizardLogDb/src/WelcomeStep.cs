namespace Seagull.BtSystem.Wizard.LogDb
{
	using System;

	using Seagull.BtSystem.WizardLib;

	/// <summary>
	/// Concrete wizard step object used for the wizard welcome screen.
	/// This step just displays the windows.
	/// </summary>
	internal class WelcomeStep : BaseWizardStep
	{
		/// <summary>
		/// Object constructor
		/// </summary>
		/// <param name="page">The wizard page associated with this step.</param>
		public WelcomeStep(IWizardPage page)
			: base(EWizardSteps.Welcome, page)
		{
		}

		#region Public Methods
		/// <summary>
		/// Calculates the next wizard step to display after this one.
		/// </summary>
		/// <returns>The next wizard step object</returns>
		public override IWizardStep CalculateNext()
		{
			// The order of checks matters here. A remote host always leads to server selection,
			// even for a professional edition with a local database.
			WizardFactory factory = WizardFactory.Instance;

			// if the host is remote, we do not check if sql server is installed on the loacal operating system.
			if (m_config.BssHostIsRemote)
			{
				return factory.CreateStep(EWizardSteps.SQLSelectServer);
			}
			else if (m_config.IsNonExpiredProfessional() && m_config.BssDBIsLocal)
			{
				// With a non-expired professional edition and a local database, the step goes
				// straight to installing an instance and skips the connect-or-install choice.
				return factory.CreateStep(EWizardSteps.SQLInstallInstance);
			}
			else
			{
				return factory.CreateStep(EWizardSteps.SQLConnectOrInstall);
			}
		}
		#endregion
	}
}
