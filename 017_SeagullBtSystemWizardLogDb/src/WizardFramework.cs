namespace Seagull.BtSystem.Wizard.LogDb
{
	using System.Collections.Generic;
	using System.Drawing;

	/// <summary>Direction of a move between wizard steps.</summary>
	public enum ENavigation { Forward, Backward }

	/// <summary>The wizard form's navigation buttons.</summary>
	public enum ENavigationButtons { Forward, Backward, Cancel }

	/// <summary>Form events passed on to the current page.</summary>
	public enum EFormNotification { Activate, Deactivate, MoveBegin, MoveEnd }

	/// <summary>The wizard's steps, one page each (WizardFactory builds them).</summary>
	public enum EWizardSteps
	{
		Welcome, SQLConnectOrInstall, SQLDownload, SQLInstallInstance, SQLInstallFail, SQLSelectServer, NewDBName, SelectDB,
		SetupSuccess, SetupFail, Upgrade, SetupProgress, Maintenance, RemoteMaintenance, ReadyToSetup, UnprivilegedUser, UnprivilegedUpgrader
	}

	/// <summary>The window that hosts the pages and owns the navigation buttons.</summary>
	public interface IWizardController
	{
		Rectangle ClientRectangle { get; }
		void ShowWaitMode(bool bOnOff);
		void ResetNavigationButtons();
		void UpdateNavigationButtons(NavigationButtonEventArgs args);
	}

	/// <summary>The user interface of a step.</summary>
	public interface IWizardPage
	{
		bool IsLast { get; }
		bool Activate(ENavigation direction, bool bRefresh);
		bool Deactivate(ENavigation direction);
		void OnFormEvent(EFormNotification notification);
		void OnIdle();
	}

	/// <summary>A step of the wizard: what it does on entry and exit, and which step follows.</summary>
	public interface IWizardStep
	{
		EWizardSteps Id { get; }
		bool IsLast { get; }
		IWizardPage Page { get; }
		IWizardStep CalculateNext();
		bool OnEnter(ENavigation direction, bool bRefresh);
		bool OnLeave(ENavigation direction);
	}

	/// <summary>
	/// A step that shows its page (if any) on entry and lets it refuse the exit. Steps are the same
	/// when their ids are (the factory's cache finds them that way).
	/// </summary>
	internal class BaseWizardStep : IWizardStep
	{
		internal WizardConfiguration m_config = WizardConfiguration.Instance;
		internal Logger m_Logger = Logger.Instance;
		protected IWizardPage m_page;
		protected bool m_bLast;
		private readonly EWizardSteps m_id;

		public BaseWizardStep(EWizardSteps id) : this(id, null) { }

		public BaseWizardStep(EWizardSteps id, IWizardPage page)
		{
			m_id = id;
			m_page = page;
			m_bLast = page != null && page.IsLast;
		}

		public EWizardSteps Id { get { return m_id; } }
		public virtual bool IsLast { get { return m_bLast; } }
		public IWizardPage Page { get { return m_page; } }

		/// <summary>The step after this one; null when there is none.</summary>
		public virtual IWizardStep CalculateNext() { return null; }

		public virtual bool OnEnter(ENavigation direction, bool bRefresh)
		{
			return m_page == null || m_page.Activate(direction, bRefresh);
		}

		public virtual bool OnLeave(ENavigation direction)
		{
			return m_page == null || m_page.Deactivate(direction);
		}

		public override bool Equals(object obj)
		{
			IWizardStep other = obj as IWizardStep;
			return other != null && other.Id == m_id;
		}

		public override int GetHashCode() { return (int)m_id; }
	}

	/// <summary>
	/// Walks the steps. bRefresh is true only when a step is entered again because a move away
	/// from it was refused. Next leaves the current step, asks it for the next one and enters that;
	/// Previous goes back along the steps taken.
	/// </summary>
	internal class WizardPaginator
	{
		private readonly Stack<IWizardStep> m_history = new Stack<IWizardStep>();

		public WizardPaginator(IWizardStep first) { Current = first; }

		public IWizardStep Current { get; private set; }

		public bool Begin()
		{
			return Current != null && Current.OnEnter(ENavigation.Forward, false);
		}

		public bool Next()
		{
			if (Current == null)
				return false;
			IWizardStep next = null;
			if (!Current.OnLeave(ENavigation.Forward) || (next = Current.CalculateNext()) == null || !next.OnEnter(ENavigation.Forward, false))
			{
				// The move was refused: the current step is shown again as it was.
				Current.OnEnter(ENavigation.Forward, true);
				return false;
			}
			m_history.Push(Current);
			Current = next;
			Logger.Instance.Verbose(string.Format(LogStrings.IDS_CLICK_NEXT, WizardFactory.GetPageTitle(next.Id)));
			return true;
		}

		public bool Previous()
		{
			if (Current == null || m_history.Count == 0)
				return false;
			IWizardStep previous = m_history.Peek();
			if (!Current.OnLeave(ENavigation.Backward) || !previous.OnEnter(ENavigation.Backward, false))
			{
				Current.OnEnter(ENavigation.Backward, true);
				return false;
			}
			Current = m_history.Pop();
			Logger.Instance.Verbose(string.Format(LogStrings.IDS_CLICK_BACK, WizardFactory.GetPageTitle(previous.Id)));
			return true;
		}
	}
}
