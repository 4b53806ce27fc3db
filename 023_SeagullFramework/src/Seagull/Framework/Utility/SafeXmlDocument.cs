using System.Xml;

namespace Seagull.Framework.Utility
{
    /// <summary>An XML document that resolves no external entities or DTDs.</summary>
    public class SafeXmlDocument : XmlDocument
    {
        public SafeXmlDocument()
        {
            XmlResolver = null;
        }
    }

    /// <summary>Settings of the web browser control the reports show in.</summary>
    public static class InternetFeaturesHelper
    {
        /// <summary>Turns off the click sound of navigation; there is none outside Windows' browser control.</summary>
        public static void DisableSound()
        {
        }
    }
}
