using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Seagull.BtSystem.UI
{
    public static partial class UiHelper
    {
        private static string m_appName;

        /// <summary>The running program's title: as set, else its AssemblyTitle, else its name.</summary>
        public static string AppName
        {
            set { m_appName = value; }
            get
            {
                if (m_appName != null)
                    return m_appName;
                Assembly entry = Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly();
                AssemblyTitleAttribute title = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(entry, typeof(AssemblyTitleAttribute));
                return title != null && title.Title.Length > 0 ? title.Title : entry.GetName().Name;
            }
        }

        /// <summary>
        /// The file of that path (relative to the program's folder) in the culture's folder beside it,
        /// or its parent culture's (Help\de-DE\x.chm, Help\de\x.chm); else the path itself. With
        /// bMustExist, null when none of them exists.
        /// </summary>
        public static string GetLocalizedFilename(string path, CultureInfo culture, bool bMustExist)
        {
            string full = Path.IsPathRooted(path) ? path : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
            string dir = Path.GetDirectoryName(full), name = Path.GetFileName(full);
            for (CultureInfo c = culture; c != null && c.Name.Length > 0; c = c.Parent)
            {
                string localized = Path.Combine(dir, c.Name, name);
                if (File.Exists(localized))
                    return localized;
            }
            return bMustExist && !File.Exists(full) ? null : full;
        }

        /// <summary>Shows the topic of the help file; false when the file is not there.</summary>
        public static bool ShowHelpFileWithTopic(IWin32Window owner, string helpFile, string topic)
        {
            if (string.IsNullOrEmpty(helpFile) || !File.Exists(helpFile))
                return false;
            Help.ShowHelp(owner as Control, helpFile, HelpNavigator.Topic, topic);
            return true;
        }

        /// <summary>Opens the topic of the help file in the help viewer's own process; false when the file is not there.</summary>
        public static bool SpawnHelpFileWithTopic(string helpFile, string topic)
        {
            if (string.IsNullOrEmpty(helpFile) || !File.Exists(helpFile))
                return false;
            try
            {
                Process.Start("hh.exe", "\"" + helpFile + "::/" + topic + "\"");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
