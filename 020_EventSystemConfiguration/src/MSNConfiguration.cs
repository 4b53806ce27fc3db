/*
 * Holds the settings for one outgoing message: recipient, message template, server, screen name,
 * login name, password, port, an SMS flag and a custom network flag. Each is a plain property over
 * a backing field that starts empty or false. The default constructor sets a brace-placeholder
 * template and the copy constructor duplicates another instance field by field.
 */
using System.Xml.Serialization;

namespace EventSystem.Configuration
{
	internal class MSNConfiguration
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

		private string server = "";
		public string Server
		{
			get
			{
                return server;
			}
			set
			{
                server = value;
			}
		}

        private string screenname = "";
		public string Screenname
		{
			get
			{
                return screenname;
			}
			set
			{
                screenname=value;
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

        /// <summary>
        /// Kept as text; nothing here checks that it is a number or in a port range.
        /// </summary>
        private string port = "";
        public string Port
        {
            get
            {
                return port;
            }
            set
            {
                port = value;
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
        /// Marks whether Server and Port are to be used; the class itself only stores it.
        /// </summary>
        private bool usingCustomNetwork = false;
        public bool UsingCustomNetwork
        {
            get
            {
                return usingCustomNetwork;
            }
            set
            {
                usingCustomNetwork = value;
            }
        }
		
		/// <summary>
		/// Only the template gets a default; all other strings stay empty until set.
		/// </summary>
		public MSNConfiguration()
        {
            Message = "{Category} {Severity}: {Message}";
        }

		/// <summary>
		/// Copies all nine properties; old must not be null, as every line reads from it.
		/// </summary>
		public MSNConfiguration(MSNConfiguration old)
		{
			To = old.To;
			Message = old.Message;
            Server = old.Server;
            Screenname = old.Screenname;
            Username = old.Username;
            Password = old.Password;
            Port = old.Port;
            IsMessageSMS = old.IsMessageSMS;
            UsingCustomNetwork = old.UsingCustomNetwork;
        }
	}

}
