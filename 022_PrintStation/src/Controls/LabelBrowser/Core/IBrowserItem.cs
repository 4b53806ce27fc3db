namespace PrintStation.Controls.LabelBrowser.Core
{
    /// <summary>An entry of the label browser.</summary>
    public interface IBrowserItem
    {
        string Name { get; set; }

        /// <summary>What the entry shows: a repository item, or a library for a home entry.</summary>
        object Data { get; set; }

        /// <summary>Whether the entry differs from the one it replaces, so that the browser must redraw it.</summary>
        bool HasChanged(IBrowserItem oldVersion);
    }
}
