// Stand-in for the event router's AOLMessenger channel: refuses to connect (see ../MessengerChannel.cs).
namespace EventSystem.Channels
{
    public class AOLMessengerChannel : MessengerChannel
    {
    }
}
