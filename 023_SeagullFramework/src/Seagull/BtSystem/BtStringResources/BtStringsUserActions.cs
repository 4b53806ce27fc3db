namespace Seagull.BtSystem.BtStringResources
{
    // The strings of the history viewer's user-actions plug-in (part 013).
    public static partial class BtStrings
    {
        public static string IDS_PERMISSION_CHECKS_EMPTY { get { return "There are no security events for this view."; } }
        /// <summary>{0} record number, {1} record count.</summary>
        public static string IDS_PERMISSION_CHECKS_STRING_FORMAT { get { return "Security event {0} of {1}"; } }
    }
}
