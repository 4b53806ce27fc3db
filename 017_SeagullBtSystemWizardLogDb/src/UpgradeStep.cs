namespace Seagull.BtSystem.Wizard.LogDb
{
	using System;

	using Seagull.BtSystem.WizardLib;

	/// <summary>
	/// Wizard step used for the database upgrade screen.
	/// </summary>
	internal class UpgradeStep : BaseWizardStep
	{
		#region Constructors
		/// <summary>
		/// Object constructor
		/// </summary>
		/// <param name="page">The wizard page associated with this step.</param>
		public UpgradeStep(IWizardPage page)
			: base(EWizardSteps.Upgrade, page)
		{
		}
		#endregion

		#region Base Class Overrides
		/// <summary>
		/// This method should be called before the wizard moves to the
		/// new wizard step and page.
		/// </summary>
		/// <param name="direction">What direction the user is navigating.</param>
		/// <returns>True to change steps and pages, false to not navigate.</returns>
		public override bool OnLeave(ENavigation direction)
		{
			if (!base.OnLeave(direction))
				return false;

			// The last-page flag is captured only when moving forward and only if a page is
			// attached. Moving back keeps the earlier value.
			if (direction == ENavigation.Forward && m_page != null)
				m_bLast = Page.IsLast;
			
			return true;
		}


		/// <summary>
		/// Calculates the next wizard step to display after this one.
		/// </summary>
		/// <returns>The next wizard step object</returns>
		public override IWizardStep CalculateNext()
		{
			WizardFactory factory = WizardFactory.Instance;

			// An upgrade goes to the ready-to-setup confirmation. Silent mode goes straight to the
			// progress step. Otherwise there is no next step.
			if (m_config.DoUpgrade)
				return factory.CreateStep(EWizardSteps.ReadyToSetup);
			else if (m_config.SilentMode)
				return factory.CreateStep(EWizardSteps.SetupProgress);
			else
				return null;
		}
		#endregion
	}
}
