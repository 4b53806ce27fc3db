namespace Seagull.BtSystem.Wizard.LogDb
{
	using System;
	using System.ComponentModel;

	using Seagull.BtSystem.WizardLib;
	using Seagull.BtSystem.Wizard.LogDb.Common;

	/// <summary>
	/// Wizard Step that handles the display and work of verifying the database
	/// installation and upgrade.  This class is also means to signal such things
	/// as "failure" and "cancel" conditions.
	/// </summary>
	internal class SetupProgressStep : BaseWizardStep
	{
		#region Constructors
		/// <summary>
		/// Object constructor
		/// </summary>
		/// <param name="page">The wizard page associated with this step.</param>
		public SetupProgressStep(IWizardPage page)
			: base(EWizardSteps.SetupProgress, page)
		{
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// A step always has functionality that occurs when the Step is just
		/// going to be entered.
		/// </summary>
		/// <param name="direction">How the user is navigating.</param>
		/// <returns>True to enter the step, false to not enter/navigate steps.</returns>
		public override bool OnEnter(ENavigation direction, bool bRefresh)
		{
			// If the base class refuses entry, no setup is started.
			if (!base.OnEnter(direction, bRefresh))
				return false;

			// "Refresh" on this page does nothing
			if (bRefresh)
				return false;

			// we do not want to go through this again if we are doing the progress
			// silently or if we click the back button.
			if (m_config.SetupAttempted)
				return true;

			// SetupAttempted is checked first, so returning to this step with Back does not start
			// a second setup.
			WizardEngine engine = WizardEngine.Instance;
	
			// silent setup with no Winform
			if (m_config.SilentMode)
			{
				// In silent mode setup runs synchronously on the calling thread, and its result
				// decides whether the step is entered.
				bool bSuccess = engine.PerformSetup();

				return bSuccess;
			}

			// winform GUI setup.
			// build up the background bool background object to do the setup.
			if (m_setupWorker == null)
			{
				// The worker is created once per step instance. If this code is reached again
				// while the worker exists, no second run is started.
				m_setupWorker = new BackgroundWorker();
				m_setupWorker.WorkerReportsProgress = true;
				m_setupWorker.DoWork += new DoWorkEventHandler(DoSetup);
				// BackgroundWorker raises ProgressChanged on the thread that called RunWorkerAsync
				// when that thread has a UI synchronization context, so UpdateProgress can update
				// controls.
				m_setupWorker.ProgressChanged += new ProgressChangedEventHandler((UpdateProgress));

				ProgressReporter reporter = ProgressReporter.Instance;

				// The reporter must receive the worker before RunWorkerAsync, so that progress
				// from PerformSetup is sent through this worker.
				reporter.SetBackgroundWorker(m_setupWorker);

				// This call returns at once. The step is entered while setup is still running in
				// the background.
				m_setupWorker.RunWorkerAsync();
			}

			return true;
		}
		#endregion

		#region Private / Internal Methods
		/// <summary>
		/// Method for the worker async thread to perform the database setup.
		/// </summary>
		/// <param name="sender">Does not apply, will be null.</param>
		/// <param name="e">Does not apply, will be null.</param>
		private void DoSetup(object sender, DoWorkEventArgs e)
		{
			// static class to manger the database setup, check, and upgrade
			WizardEngine engine = WizardEngine.Instance;
			// This runs on a thread-pool thread, so PerformSetup must not touch UI controls
			// directly.
			bool bStatus = engine.PerformSetup();
		}

		/// <summary>
		/// Method the worker async thread calls to update the progress bar during
		/// the database setup process.
		/// </summary>
		/// <param name="sender">Does not Apply - will be null</param>
		/// <param name="e">Argument that contains the percentage</param>
		private void UpdateProgress(object sender, ProgressChangedEventArgs e)
		{
			// m_page may be a page type that does not derive from BaseWizardPage. In that case
			// progress updates are dropped.
			BaseWizardPage page = m_page as BaseWizardPage;

			// it is possible that even through this step has a pointer to
			// it's page, the page has not been hydrated
			if (page == null || e == null)
				return;

			page.OnProgressUpdate(e);
		}
		#endregion

		#region Data Members
		/// <summary>
		/// Background worker that performs the database setup.
		/// </summary>
		private BackgroundWorker m_setupWorker;
		#endregion
	}
}
