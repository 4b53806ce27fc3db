using System;

namespace EventSystem.Router
{
    /// <summary>A channel could not connect or log on; Reason tells why.</summary>
    public class ChannelsConnectionException : Exception
    {
        public enum Status
        {
            Unknown = -1,
            InvalidUserName = 1,
            InvalidPassword = 2,
            UserLocked = 3,
            ClientExpired = 4
        }

        private readonly Status _reason;

        public ChannelsConnectionException(Status reason, string message, Exception inner)
            : base(message, inner)
        {
            _reason = reason;
        }

        public Status Reason
        {
            get { return _reason; }
        }
    }

    /// <summary>A channel's configuration is missing or not valid.</summary>
    public class ChannelsConfigurationException : Exception
    {
        public ChannelsConfigurationException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
