// Stand-in for the event router's WindowsMessenger channel: refuses to connect (see ../MessengerChannel.cs).
namespace EventSystem.Channels
{
    public class WindowsMessengerChannel : MessengerChannel
    {
    }
}
