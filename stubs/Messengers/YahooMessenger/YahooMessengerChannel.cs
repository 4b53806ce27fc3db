// Stand-in for the event router's YahooMessenger channel: refuses to connect (see ../MessengerChannel.cs).
namespace EventSystem.Channels
{
    public class YahooMessengerChannel : MessengerChannel
    {
    }
}
