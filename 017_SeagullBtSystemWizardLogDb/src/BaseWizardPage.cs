namespace Seagull.BtSystem.Wizard.LogDb
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// A page of the wizard: a user control the wizard form shows for a step. It tells the form how
	/// to set the navigation buttons, on activation and on every idle moment.
	/// </summary>
	public class BaseWizardPage : UserControl, IWizardPage
	{
		/// <summary>The wizard form; shared by all pages, set by the first page made with one.</summary>
		protected static IWizardController m_parent;
		internal WizardConfiguration m_config;
		protected bool m_bLastPage;
		private readonly bool m_bStartPage;
		private string m_sTitle = string.Empty;
		private readonly NavigationButtonMessage m_next = new NavigationButtonMessage(ENavigationButtons.Forward);
		private readonly NavigationButtonMessage m_back = new NavigationButtonMessage(ENavigationButtons.Backward);
		private readonly NavigationButtonMessage m_cancel = new NavigationButtonMessage(ENavigationButtons.Cancel);
		private readonly NavigationButtonEventArgs m_args = new NavigationButtonEventArgs();

		public BaseWizardPage()
		{
			m_config = WizardConfiguration.Instance;
		}

		internal BaseWizardPage(string sTitle, IWizardController controller, WizardConfiguration config)
			: this(sTitle, false, false, controller, config)
		{
		}

		internal BaseWizardPage(string sTitle, bool bStartPage, bool bEndPage, IWizardController controller, WizardConfiguration config)
		{
			// Title is virtual and a derived override may touch controls not made yet, so the
			// field is set directly.
			m_sTitle = sTitle;
			m_bStartPage = bStartPage;
			m_bLastPage = bEndPage;
			m_config = config ?? WizardConfiguration.Instance;
			if (controller != null)
				m_parent = controller;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string Title
		{
			get { return m_sTitle; }
			set { m_sTitle = value; }
		}

		public bool IsLast { get { return m_bLastPage; } }

		/// <summary>The message for the Next button, with no change requested yet.</summary>
		protected NavigationButtonMessage NextButtonMessage { get { m_next.Reset(); return m_next; } }
		protected NavigationButtonMessage BackButtonMessage { get { m_back.Reset(); return m_back; } }
		protected NavigationButtonMessage CancelButtonMessage { get { m_cancel.Reset(); return m_cancel; } }
		protected NavigationButtonEventArgs NavigationEventArgs { get { return m_args; } }

		/// <summary>
		/// Called when the page is shown; false keeps it from being shown. The buttons start from
		/// their defaults on each new showing.
		/// </summary>
		public virtual bool Activate(ENavigation direction, bool bRefresh)
		{
			if (!bRefresh && m_parent != null)
				m_parent.ResetNavigationButtons();
			return true;
		}

		/// <summary>Called when the page is left; false keeps it.</summary>
		public virtual bool Deactivate(ENavigation direction)
		{
			return true;
		}

		/// <summary>Back is off on the first page; the rest stay as they are.</summary>
		protected virtual void UpdateButtons()
		{
			if (m_parent == null)
				return;
			NavigationButtonMessage back = BackButtonMessage;
			back.Enabled = !m_bStartPage;
			m_args.Clear();
			m_args.Messages.Add(back);
			m_parent.UpdateNavigationButtons(m_args);
		}

		public virtual void OnFormEvent(EFormNotification notification)
		{
		}

		public virtual void OnIdle()
		{
			UpdateButtons();
		}

		/// <summary>Progress of work that runs behind the page.</summary>
		public virtual void OnProgressUpdate(ProgressChangedEventArgs args)
		{
		}
	}

	/// <summary>
	/// A page with its title in a white band at the top and its controls in m_panelContent below.
	/// </summary>
	public class BaseActionPage : BaseWizardPage
	{
		protected Panel m_panelContent;
		private Label m_lblTitle;

		public BaseActionPage()
		{
			CreateLayout();
		}

		internal BaseActionPage(string sTitle, IWizardController controller, WizardConfiguration config)
			: base(sTitle, controller, config)
		{
			CreateLayout();
			m_lblTitle.Text = sTitle;
		}

		public override string Title
		{
			get { return base.Title; }
			set { base.Title = value; m_lblTitle.Text = value; }
		}

		private void CreateLayout()
		{
			m_panelContent = new Panel { Name = "m_panelContent", Dock = DockStyle.Fill, Padding = new Padding(24, 12, 24, 0) };
			m_lblTitle = new Label { Name = "m_lblTitle", Dock = DockStyle.Top, Height = 48, BackColor = Color.White, Padding = new Padding(16, 0, 0, 0), TextAlign = ContentAlignment.MiddleLeft };
			m_lblTitle.Font = new Font(Font, FontStyle.Bold);
			Controls.Add(m_panelContent);
			Controls.Add(m_lblTitle);
			Size = new Size(497, 314);
		}
	}
}
