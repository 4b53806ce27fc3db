namespace Seagull.Librarian
{
    /// <summary>
    /// What this installation knows of the document library server. No such server exists here,
    /// so none is set and the address bar is not restricted to it.
    /// </summary>
    public static class Support
    {
        public static void GetEditionInformation(out bool addressBarSecured, out bool librarianServerSet)
        {
            addressBarSecured = false;
            librarianServerSet = false;
        }
    }
}
