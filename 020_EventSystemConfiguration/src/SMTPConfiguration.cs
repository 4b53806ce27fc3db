namespace EventSystem.Configuration
{
    /// <summary>
    /// E-mail (SMTP) alert settings. Every string starts empty rather than null; the code page
    /// starts as UTF-8.
    /// </summary>
    internal class SMTPConfiguration
    {
        /// <summary>
        /// The order is the order of the importance combo box, which is indexed by this value.
        /// </summary>
        public enum priority
        {
            automatic,
            high,
            normal,
            low
        }

        public string From { get; set; } = "";
        public string To { get; set; } = "";
        public string Cc { get; set; } = "";
        public string Bcc { get; set; } = "";
        public string Subject { get; set; } = "";
        public string Body { get; set; } = "";
        public string Server { get; set; } = "";
        public string Username { get; set; } = "";
        public string Password { get; set; } = "";
        public string Port { get; set; } = "";
        public string Codepage { get; set; } = "utf-8";
        public bool AuthenticationRequired { get; set; }
        public priority Importance { get; set; } = priority.normal;

        public SMTPConfiguration()
        {
            // Only the default constructor sets these templates; a copy takes the source's.
            Subject = "{Category} {Severity}";
            Body = "{Category} {Severity}: {Message}";
        }

        /// <summary>
        /// Copies every property; a property added to the class must be added here too.
        /// </summary>
        public SMTPConfiguration(SMTPConfiguration old)
        {
            From = old.From;
            To = old.To;
            Cc = old.Cc;
            Bcc = old.Bcc;
            Subject = old.Subject;
            Body = old.Body;
            Server = old.Server;
            Username = old.Username;
            Password = old.Password;
            Port = old.Port;
            Codepage = old.Codepage;
            AuthenticationRequired = old.AuthenticationRequired;
            Importance = old.Importance;
        }
    }
}
