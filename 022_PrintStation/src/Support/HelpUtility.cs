/*
 * Finds the compiled help file in a Help folder beside the entry executable. It then either opens
 * that file at a topic or returns a path string addressing the topic.
 */
using System;
using System.Security;
using System.Reflection;
using System.Windows.Forms;
using System.IO;

using Seagull.Repository;

namespace PrintStation.Support
{
    class HelpUtility
    {
        public static void ShowHelp(string topic)
        {
            Assembly myAssembly = System.Reflection.Assembly.GetEntryAssembly();
            string rootDir = Seagull.Repository.Path.GetDirectory(myAssembly.Location);
            string helpFile =  System.IO.Path.Combine(rootDir, "Help\\PrintStation.chm");
            // A topic T becomes the page path "/T.html" inside the help file; the null parent
            // leaves the help window unowned by any form.
            string hintPath = String.Format("/{0}.html", topic);

            Help.ShowHelp(null, helpFile, hintPath);
        }

        public static string GetHelpTopicLocation(string topic)
        {
            Assembly myAssembly = System.Reflection.Assembly.GetEntryAssembly();
            string rootDir = Seagull.Repository.Path.GetDirectory(myAssembly.Location);
            string helpFile = System.IO.Path.Combine(rootDir, "Help\\PrintStation.chm");
            // Builds the "file::/page" form that addresses a page inside a compiled help file. For
            // example, topic Printing gives "<helpFile>::/Printing.html". The file is not checked
            // for existence.
            string fullTopicPath = string.Format("{0}::/{1}.html", helpFile, topic);
            return fullTopicPath;
        }

    }
}
