using System.Globalization;
using Seagull.BtSystem.UI;

namespace Seagull.Framework.Utility
{
    /// <summary>The suite's help files.</summary>
    public static class HelpUtility
    {
        /// <summary>The help file (relative to the program's folder) in the user's language where there is one.</summary>
        public static string GetLocalizedHelpFilePath(string helpFile)
        {
            return UiHelper.GetLocalizedFilename(helpFile, CultureInfo.CurrentUICulture, false);
        }
    }
}
