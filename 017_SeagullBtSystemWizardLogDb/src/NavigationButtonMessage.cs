namespace Seagull.BtSystem.Wizard.LogDb
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Object used to communicate how navigation buttons on the Wizard form
	/// should be updated from the individual wizard step and page.
	/// Some values may be null.  If the value is null, whatever existing value
	/// is there should not be changed.
	/// </summary>
	public class NavigationButtonMessage
	{
		/// <summary>
		/// Constructor for the NavigationButtonMessage with the button identifier
		/// </summary>
		/// <param name="id">The navigation button that this message is associated with</param>
		public NavigationButtonMessage(ENavigationButtons id)
		{
			// The other fields stay at their "no change" values: null Enabled, Visible and Text,
			// and a None Result.
			m_button = id;
		}

		/// <summary>
		/// Another constructor that allows the text to be set.
		/// </summary>
		/// <param name="id">The navigation button that this message is associated with</param>
		/// <param name="sText">Text for the buttons</param>
		public NavigationButtonMessage(ENavigationButtons id, string sText)
			: this(id)
		{
			m_sText = sText;
		}

		/// <summary>
		/// Constructor that allows the messages to hide or display the buttons.
		/// </summary>
		/// <param name="id">The navigation button that this message is associated with</param>
		/// <param name="bEnabled">Enable or disable the button</param>
		/// <param name="bVisible">Make the button visible or invisible</param>
		public NavigationButtonMessage(ENavigationButtons id, bool bEnabled,bool bVisible)
			: this(id)
		{
			// This constructor always sets both flags, so it cannot change only one of them.
			m_bEnable = bEnabled;
			m_bVisible = bVisible;
		}

		/// <summary>
		/// Constructor that allows the message to toggle the navigation button visibility
		/// in addition to changing the text.
		/// </summary>
		/// <param name="id">The navigation button that this message is associated with</param>
		/// <param name="bEnabled">Enable or disable the button</param>
		/// <param name="bVisible">Make the button visible or invisible</param>
		/// <param name="sText">Text to display on the navigation button</param>
		public NavigationButtonMessage(ENavigationButtons id, bool bEnabled, bool bVisible, string sText)
			: this(id, bEnabled, bVisible)
		{
			m_sText = sText;
		}

		/// <summary>
		/// Constructor that allows the message to toggle the navigation button visibility
		/// and change the result while changing the text.
		/// </summary>
		/// <param name="id">The navigation button that this message is associated with</param>
		/// <param name="bEnabled">Enable or disable the button</param>
		/// <param name="bVisible">Make the button visible or invisible</param>
		/// <param name="sText">Text to display on the navigation button</param>
		/// <param name="result">Dialog result to use</param>
		public NavigationButtonMessage(ENavigationButtons id, bool bEnabled, bool bVisible, string sText, DialogResult result)
			: this(id, bEnabled, bVisible, sText)
		{
			// A result other than None is set only through this constructor or the Result setter.
			m_result = result;
		}

		/// <summary>
		/// Resets the message and returns the values to as if it was just constructed.
		/// </summary>
		public void Reset()
		{
			// Reset clears only the requested changes. Id is kept, so the message still refers to
			// the same button.
			m_bEnable = null;
			m_bVisible = null;
			m_sText = null;
			// None is also the value a new message starts with.
			m_result = DialogResult.None;
		}

		/// <summary>
		/// Identifier that tells what navigation button this message is so associated with
		/// </summary>
		public ENavigationButtons Id
		{
			get { return m_button; }
			set { m_button = value; }
		}

		/// <summary>
		/// Identifies if the button is disabled or enabled.
		/// Is null unless it has been explicitly set.
		/// </summary>
		public bool? Enabled
		{
			get { return m_bEnable; }
			set { m_bEnable = value; }
		}

		/// <summary>
		/// Identifies if the button is displayed or hidden.
		/// Is null unless it is explicitly set.
		/// </summary>
		public bool? Visible
		{
			get { return m_bVisible; }
			set { m_bVisible = value; }
		}

		/// <summary>
		/// Text message to use for the button.
		/// </summary>
		public string Text
		{
			get { return m_sText; }
			// A null Text means "leave the caption as is", while an empty string sets an empty
			// caption.
			set { m_sText = value; }
		}

		/// <summary>
		/// DialogResult to use when the button is clicked.
		/// This value is only set/used when the button is displayed.
		/// </summary>
		public DialogResult Result
		{
			get { return m_result; }
			set { m_result = value; }
		}

		/// <summary>
		/// The navigation button that this message is associated with
		/// </summary>
		private ENavigationButtons m_button;

		/// <summary>
		/// These are nullable so each flag has three states: null leaves the button unchanged, true
		/// or false sets it.
		/// </summary>
		private bool? m_bEnable = null;
		private bool? m_bVisible = null;

		private string m_sText;
		private DialogResult m_result = DialogResult.None;
	}
}
