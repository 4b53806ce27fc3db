using System.Windows.Forms;
using System.IO;
using System.Reflection;

namespace Seagull.Security.Configuration
{
    /// <summary>
    /// Utility class to display topics from the help file.
    /// </summary>
    public static class HelpUtility
    {
        /// <summary>
        /// Shows a topic from the help file.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="url">The URL.  Do not include the .chm name, just the topic section.</param>
        public static void ShowTopic(Control parent, string url)
        {
            // The help folder is found from the launching executable's folder, so
            // Help\SecurityCenter.chm must be installed next to that executable.
            Assembly assembly = Assembly.GetEntryAssembly();
            string path = Path.GetDirectoryName( assembly.Location );

            // Callers pass only the topic part; the file path is added here.
            string helpFile = Path.Combine( path, "Help", "SecurityCenter.chm");

            Help.ShowHelp(parent, helpFile, url );
        }
    }
}
