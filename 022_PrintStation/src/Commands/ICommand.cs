namespace PrintStation.Commands
{
    /// <summary>What runs when a browser item is chosen; returns whether it was handled.</summary>
    public interface ICommand
    {
        bool Execute(ICommandItem item);
    }

    /// <summary>The item a command runs on; Data is the repository item behind it.</summary>
    public interface ICommandItem
    {
        object Data { get; set; }
    }
}
