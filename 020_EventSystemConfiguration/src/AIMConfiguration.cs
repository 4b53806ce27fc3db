/*
 * Holds the settings for one outgoing message: recipient, message template, login name and
 * password, and an SMS flag. Each is a plain property over a backing field that starts empty or
 * false. The copy constructor copies another instance field by field.
 */
using System.Xml.Serialization;

namespace EventSystem.Configuration
{
	internal class AIMConfiguration
	{
        private string to = "";
		public string To
		{
			get
			{
				return to;
			}
			set
			{
				to = value;
			}
		}

		private string message = "";
		public string Message
		{
			get
			{
				return message;
			}
			set
			{
				message = value;
			}
		}

		private string username = "";
		public string Username
		{
			get
			{
				return username;
			}
			set
			{
				username = value;
			}
		}

        private string password = "";
        public string Password
		{
			get
			{
                return password;
			}
			set
			{
                password = value;
			}
		}

        private bool isMessageSMS = false;
        public bool IsMessageSMS
        {
            get
            {
                return isMessageSMS;
            }
            set
            {
                isMessageSMS = value;
            }
        }

		/// <summary>
		/// Only the template gets a default, a brace-placeholder format; To, Username and Password
		/// stay empty until set.
		/// </summary>
		public AIMConfiguration()
        {
            Message = "{Category} {Severity}: {Message}";
        }

        /// <summary>
        /// Copies all five properties; old must not be null, as every line reads from it.
        /// </summary>
        public AIMConfiguration(AIMConfiguration old)
        {
            To = old.To;
            Message = old.Message;
            Username = old.Username;
            Password = old.Password;
            IsMessageSMS = old.IsMessageSMS;
        }
	}

}
