/*
 * Opens a topic in the compiled help file Help\Maestro.chm, found beside the entry assembly, with
 * the url passed through as the topic.
 */
using System.Windows.Forms;
using System.Reflection;

namespace EventSystem.Configuration
{
    public static class HelpUtility
    {
        public static void ShowTopic(Control parent,
                                     string url)
        {

            string helpNs = "Help\\Maestro.chm";
            Assembly executing =
                System.Reflection.Assembly.GetEntryAssembly();
            // Building the path from the executable's folder rather than the working directory
            // keeps the file findable wherever the program is started.
            string path = System.IO.Path.GetDirectoryName(executing.Location);
            string combined = System.IO.Path.Combine(path, helpNs);
            
            System.Windows.Forms.Help.ShowHelp(parent,
                                               combined,
                                               url);
      
        }       
    }

}
