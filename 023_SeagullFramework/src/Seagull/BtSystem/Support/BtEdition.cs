namespace Seagull.BtSystem.Support
{
    /// <summary>Editions of the suite, from none (not licensed) up.</summary>
    public enum BtEdition
    {
        None,
        Basic,
        BtAutomation,
        Librarian,
        Enterprise
    }
}
