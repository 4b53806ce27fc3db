/*
 * Holds settings for a message destination and server connection, plus two flags. Every value
 * starts empty or false except the message template. The copy constructor lets an edited copy be
 * made without touching the original.
 */
namespace EventSystem.Configuration
{
    class YahooConfiguration
    {
        string to = "";
        string message = "";
        string server = "";
        string username = "";
        string password = "";
        string port = "";
        bool isMessageSMS = false;
        bool usingCustomNetwork = false;

        public YahooConfiguration()
        {
            // The template uses brace placeholders; nothing in this class fills them in.
            Message = "{Category} {Severity}: {Message}";
        }

        /// <summary>
        /// Copies all eight values through their properties; because strings are immutable, later
        /// edits to either object do not affect the other.
        /// </summary>
        public YahooConfiguration(YahooConfiguration old)
        {
            To = old.To;
            Message = old.Message;
            Server = old.Server;
            Username = old.Username;
            Password = old.Password;
            Port = old.Port;
            IsMessageSMS = old.IsMessageSMS;
            UsingCustomNetwork = old.UsingCustomNetwork;
        }

        public string To
        {
            get { return to; }
            set { to = value; }
        }

        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        public string Server
        {
            get { return server; }
            set { server = value; }
        }

        public string Username
        {
            get { return username; }
            set { username = value; }
        }

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        /// <summary>
        /// Kept as text with no check that it holds a number.
        /// </summary>
        public string Port
        {
            get { return port; }
            set { port = value; }
        }

        public bool IsMessageSMS
        {
            get { return isMessageSMS; }
            set { isMessageSMS = value; }
        }

        public bool UsingCustomNetwork
        {
            get { return usingCustomNetwork; }
            set { usingCustomNetwork = value; }
        }
    }
}
