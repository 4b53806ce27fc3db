namespace PrintStation.Controls.ListEditor.Data
{
    /// <summary>The settings one panel of the list editor edits; NameToDisplay names its entry.</summary>
    public interface IPanelData
    {
        string NameToDisplay { get; set; }
    }
}
