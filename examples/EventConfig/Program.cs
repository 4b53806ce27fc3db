using System;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using EventSystem.Configuration;
using Seagull.BtSystem;
using Seagull.BtSystem.Support;

namespace EventConfig
{
    /// <summary>
    /// Does the caller's part for part 020: reads the event router's XML (FILE, or the sample
    /// EventRouting.xml beside the program), hands it with the message definitions of Messages.resx
    /// (Messages.Xml and the texts) to the event configuration dialog, and on OK writes the dialog's
    /// XML back to the file. The System Database channel is offered as the edition allows it.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            string file = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EventRouting.xml");
            XmlDocument eventRouting = new XmlDocument();
            eventRouting.Load(file);
            ResourceManager messages = new ResourceManager("EventConfig.Messages", typeof(Program).Assembly);

            BarTenderLicensingRegistryInfo.Refresh();
            bool isSDSChannelAllowed = BarTenderLicensingRegistryInfo.Edition == BtEdition.Enterprise && !BarTenderLicensingRegistryInfo.IsExpiredTrial();

            Application.EnableVisualStyles();
            using (EventConfigurationForm form = new EventConfigurationForm(eventRouting, messages, isSDSChannelAllowed))
            {
                if (form.ShowDialog() != DialogResult.OK)
                {
                    Console.WriteLine("Cancelled: {0} is unchanged.", file);
                    return 1;
                }
                form.GetXml().Save(file);
                Console.WriteLine("Saved {0}.", file);
                return 0;
            }
        }
    }
}
