using System.Xml;

namespace EventSystem.Router
{
    /// <summary>One event as the router passes it on: its XML document.</summary>
    public class EventData
    {
        private readonly XmlDocument _xml = new XmlDocument();

        public EventData(string xml)
        {
            _xml.LoadXml(xml);
        }

        public XmlDocument Xml
        {
            get { return _xml; }
        }
    }
}
