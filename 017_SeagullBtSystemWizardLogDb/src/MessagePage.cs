namespace Seagull.BtSystem.Wizard.LogDb
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using Seagull.BtSystem.BtStringResources;
	using Seagull.BtSystem.UI.Properties;

	/// <summary>
	/// The message page is used to display information to the user
	/// </summary>
	public class MessagePage : BaseWizardPage
	{
		#region Constructors

		/// <summary>
		/// Constructor used by the Designer capability
		/// </summary>
		public MessagePage()
		{
			// The designer path gives the base class no controller or configuration, so this page
			// cannot drive the wizard buttons.
			BasicInitialization();
		}

		/// <summary>
		/// This constructor is used by the wizard to setup the informational page.
		/// </summary>
		/// <param name="sTitle">The page title.</param>
		/// <param name="bIsStartPage">Activate this page first when displaying the wizard.</param>
		/// <param name="bIsEndPage">Last page.  Closes the wizard when it is OK to go forward.</param>
		/// <param name="parent">The parent window that controls and switches between pages</param>
		/// <param name="config">Class that holds all the wizard configuration items.</param>
		internal MessagePage(string sTitle, bool bIsStartPage, bool bIsEndPage, IWizardController parent, WizardConfiguration config)
			: base(sTitle, bIsStartPage, bIsEndPage, parent, config)
		{
			// InitializeComponent creates _lblTitle, so this must run before the label text is
			// assigned below.
			BasicInitialization();
			_lblTitle.Text = sTitle;
		}

		#endregion

		#region Public Properties
		/// <summary>
		/// Sets the base title and also shows it in the title label.
		/// </summary>
		public override string Title
		{
			get
			{
				return base.Title;
			}

			set
			{
				base.Title = value;
				// The label is updated together with the base title so the shown heading always
				// matches Title.
				_lblTitle.Text = value;
			}
		}

		/// <summary>
		/// Method that initially gets called when the page is made visible.
		/// </summary>
		/// <param name="direction">What direction the user is navigating</param>
		/// <param name="bRefresh">True if the page is only being refreshed.</param>
		/// <returns>True to display the page</returns>
		public override bool Activate(ENavigation direction, bool bRefresh)
		{
			if (!base.Activate(direction, bRefresh))
				return false;

			// A refresh returns before UpdateButtons, so the navigation buttons are only re-sent
			// on a real activation.
			if (bRefresh)
				return true;

			// NOTE - This is OnEnter from the wizard step perspective, because we are at the last
			// page, we want to update the UI right here, not delegate to the wizard step because
			// we are no longer navigating the wizard steps.
			UpdateButtons();

			return true;
		}

		/// <summary>
		/// This updates the navigation buttons on the main wizard dialog.
		/// At the last page we need to do something different.
		/// </summary>
		protected override void UpdateButtons()
		{
			// this message box should never be directly displayed
			if (m_parent == null)
				return;

			// We are not at the last page, let the base class handle it.
			if (!m_bLastPage)
			{
				// Pages that are not last use the normal Back/Next/Cancel handling.
				base.UpdateButtons();
				return;
			}

			// hide all buttons but cancel
			NavigationButtonMessage back = BackButtonMessage;
			// On the last page only the cancel button stays visible, relabelled as Exit, so the
			// user can only close the wizard.
			back.Visible = false;

			NavigationButtonMessage next = NextButtonMessage;
			next.Visible = false;

			NavigationButtonMessage cancel = CancelButtonMessage;
			cancel.Text = BtStrings.IDS_EXIT;

			// IsFailure must be set before the page is activated, because its value is read only
			// here. It defaults to false, which gives an OK result.
			if (m_bFailure)
				cancel.Result = DialogResult.Cancel;
			else
				cancel.Result = DialogResult.OK;

			// The shared arguments object is cleared first so that messages left from an earlier
			// update are not sent again.
			NavigationButtonEventArgs nbea = NavigationEventArgs;
			nbea.Clear();

			nbea.Messages.Add(back);
			nbea.Messages.Add(next);
			nbea.Messages.Add(cancel);

			m_parent.UpdateNavigationButtons(nbea);
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// This method contains all the basic initialization steps required
		/// when using the different constructors.
		/// </summary>
		private void BasicInitialization()
		{
			InitializeComponent();
			// The designer image is replaced at runtime with the overview frame image.
			_picBoxLeft.Image = Seagull.BtSystem.UI.Properties.Resources.OverviewFrame_Image;
			// The title image starts hidden, so a caller must set ShowTitleImage to true to show
			// TitleImage.
			ShowTitleImage = false;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// The image that is displayed above the title.
		/// </summary>
		public Image TitleImage
		{
			set
			{
				_picBoxTitle.Image = value;
			}

		}

		/// <summary>
		/// Show or hide the title image.
		/// </summary>
		public bool ShowTitleImage
		{
			set
			{
				_picBoxTitle.Visible = value;
				// The spacer column sits between the title image and the title, so it is shown and
				// hidden together with the image.
				_lblSpacer.Visible = value;
			}
		}

		/// <summary>
		/// Property for setting the general message displayed on the message page.
		/// </summary>
		public string Message
		{
			set
			{
				_lblMessage.Text = value;
			}
		}

		/// <summary>
		/// This property is passed in only by step that are navigating off of the message.
		/// If this is false the exit button closes the wizard with an OK result.  If this is true
		/// the exit button closes the wizard with a Cancel result.
		/// </summary>
		public bool IsFailure
		{
			set
			{
				// This is write-only. UpdateButtons is the only place that reads it.
				m_bFailure = value;
			}
		}

		private bool m_bFailure;
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessagePage));
			this._tlpMain = new System.Windows.Forms.TableLayoutPanel();
			this._picBoxLeft = new System.Windows.Forms.PictureBox();
			this._tlpRightSide = new System.Windows.Forms.TableLayoutPanel();
			this._lblMessage = new System.Windows.Forms.Label();
			this._tlpTitle = new System.Windows.Forms.TableLayoutPanel();
			this._picBoxTitle = new System.Windows.Forms.PictureBox();
			this._lblSpacer = new System.Windows.Forms.Label();
			this._lblTitle = new System.Windows.Forms.Label();
			this._tlpMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._picBoxLeft)).BeginInit();
			this._tlpRightSide.SuspendLayout();
			this._tlpTitle.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._picBoxTitle)).BeginInit();
			this.SuspendLayout();
			// 
			// _tlpMain
			// 
			resources.ApplyResources(this._tlpMain, "_tlpMain");
			this._tlpMain.Controls.Add(this._picBoxLeft, 0, 0);
			this._tlpMain.Controls.Add(this._tlpRightSide, 1, 0);
			this._tlpMain.Name = "_tlpMain";
			// 
			// _picBoxLeft
			// 
			resources.ApplyResources(this._picBoxLeft, "_picBoxLeft");
			this._picBoxLeft.Name = "_picBoxLeft";
			this._picBoxLeft.TabStop = false;
			// 
			// _tlpRightSide
			// 
			resources.ApplyResources(this._tlpRightSide, "_tlpRightSide");
			this._tlpRightSide.Controls.Add(this._lblMessage, 1, 1);
			this._tlpRightSide.Controls.Add(this._tlpTitle, 1, 0);
			this._tlpRightSide.Name = "_tlpRightSide";
			// 
			// _lblMessage
			// 
			resources.ApplyResources(this._lblMessage, "_lblMessage");
			this._lblMessage.Name = "_lblMessage";
			// 
			// _tlpTitle
			// 
			resources.ApplyResources(this._tlpTitle, "_tlpTitle");
			this._tlpTitle.Controls.Add(this._picBoxTitle, 0, 0);
			this._tlpTitle.Controls.Add(this._lblSpacer, 1, 0);
			this._tlpTitle.Controls.Add(this._lblTitle, 2, 0);
			this._tlpTitle.Name = "_tlpTitle";
			// 
			// _picBoxTitle
			// 
			resources.ApplyResources(this._picBoxTitle, "_picBoxTitle");
			this._picBoxTitle.Name = "_picBoxTitle";
			this._picBoxTitle.TabStop = false;
			// 
			// _lblSpacer
			// 
			resources.ApplyResources(this._lblSpacer, "_lblSpacer");
			this._lblSpacer.Name = "_lblSpacer";
			// 
			// _lblTitle
			// 
			resources.ApplyResources(this._lblTitle, "_lblTitle");
			this._lblTitle.Name = "_lblTitle";
			// 
			// MessagePage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this._tlpMain);
			this.DoubleBuffered = true;
			this.Name = "MessagePage";
			this._tlpMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._picBoxLeft)).EndInit();
			this._tlpRightSide.ResumeLayout(false);
			this._tlpRightSide.PerformLayout();
			this._tlpTitle.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._picBoxTitle)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.TableLayoutPanel _tlpMain;
		private System.Windows.Forms.PictureBox _picBoxLeft;
		private System.Windows.Forms.TableLayoutPanel _tlpRightSide;
		private System.Windows.Forms.Label _lblMessage;
		private System.Windows.Forms.TableLayoutPanel _tlpTitle;
		private System.Windows.Forms.PictureBox _picBoxTitle;
		private System.Windows.Forms.Label _lblSpacer;
		private System.Windows.Forms.Label _lblTitle;
		#endregion
	}
}
