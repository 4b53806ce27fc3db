// Stand-in for the event router's instant-messenger channels (Yahoo! Messenger, Windows Messenger,
// AOL Instant Messenger). Those networks no longer exist: a channel refuses to connect, as the real
// one does when its network does not answer.
using EventSystem.Router;

namespace EventSystem.Channels
{
    public abstract class MessengerChannel : IEventChannel
    {
        public void Open(string configurationXml, object context)
        {
            throw new ChannelsConnectionException(ChannelsConnectionException.Status.Unknown, GetType().Name + ": the messenger network does not exist any more.", null);
        }

        public void ProcessEvent(EventData eventData)
        {
            Open(null, null);
        }

        public void Close()
        {
        }
    }
}
