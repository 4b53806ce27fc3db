namespace EventSystem.Router
{
    /// <summary>
    /// A channel the event router hands events to (e-mail, messengers, event log, ...): opened with
    /// its Configuration element, then given each event, then closed.
    /// </summary>
    public interface IEventChannel
    {
        /// <summary>Reads the channel's configuration XML and connects; failures throw
        /// ChannelsConnectionException or ChannelsConfigurationException.</summary>
        void Open(string configurationXml, object context);

        void ProcessEvent(EventData eventData);

        void Close();
    }
}
