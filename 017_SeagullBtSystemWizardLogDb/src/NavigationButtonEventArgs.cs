namespace Seagull.BtSystem.Wizard.LogDb
{
	using System.Collections.Generic;
	using System;


	/// <summary>
	/// This class is passed into an event when a page adjusts the navigation buttons
	/// on the wizard toolbar.  It contains information about actions to be taken.
	/// </summary>
	public class NavigationButtonEventArgs : EventArgs
	{
		/// <summary>
		/// This constructor is used to build this event args object from it's
		/// collection of NavigationButtonMessages.
		/// </summary>
		/// <param name="messages">The navigation button messages that are to
		/// be used to setup the Wizard's navigation buttons.</param>
		public NavigationButtonEventArgs(params NavigationButtonMessage[] messages)
		{
			// An explicit null array gives an empty message list instead of throwing. A single
			// null element is still added to the list.
			if (messages == null)
				return;

			foreach (NavigationButtonMessage message in messages)
				m_messages.Add(message);
		}

		/// <summary>
		/// Removes all messages from this arguments.
		/// </summary>
		public void Clear()
		{
			// Clear empties the same list instance, so references to Messages stay valid.
			m_messages.Clear();
		}

		/// <summary>
		/// The messages for the navigation buttons on the form.
		/// </summary>
		public List<NavigationButtonMessage> Messages
		{
			get { return m_messages; }
			set { m_messages = value; }
		}

		/// <summary>
		/// List of messages to send to the main wizard form.
		/// Each message contains instructions for adjusting the Wizard's naviation
		/// buttons on the main form.
		/// </summary>
		private List<NavigationButtonMessage> m_messages = new List<NavigationButtonMessage>();
	}
}
