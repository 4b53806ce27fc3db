/*
 * Holds one notification target: its name, enabled flag, channel type, a per-channel configuration
 * object, and its filter tree as an XML element. Every constructor takes a fresh ID from a static
 * counter shared by all instances, so IDs rise 1, 2, 3 in creation order within the process and
 * are never reused. The filter starts as an empty "Filter" element. ClearFilters swaps in a new
 * empty element, and the copy constructor deep-clones the source's filter.
 */
using System;
using System.Xml;

namespace EventSystem.Configuration
{
    internal class TargetItem
    {
        private string               _targetName;
        private bool                 _enabled;
        private ChannelType          _channelType;
        /// <summary>
        /// SMTP, Yahoo, MSN and AIM get their own configuration class; every other type leaves this
        /// null.
        /// </summary>
        private object               _targetConfiguration = null;
        private XmlElement           filterXML;
        private int                  _id;
        /// <summary>
        /// Shared by all TargetItems. Each constructor increments it and takes the new value as its
        /// ID.
        /// </summary>
        private static int           _lastId = 0;

        /// <summary>
        /// Starts true in the two non-copy constructors; the copy takes the source's flag.
        /// </summary>
        private bool                 _viewBasicFilters;

        public int ID
        {
            get { return _id; }
        }

        public string Name
        {
            get { return _targetName; }
            set { _targetName = value; }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public ChannelType Type
        {
            get { return _channelType; }
            set { _channelType = value; }
        }

        public enum ChannelType
        {
            None = 0,
            SMTP = 1,
            Yahoo = 2,
            MSN = 3,
            AIM = 4,
            EventLog = 5,
            SystemDatabase = 6
        };

        public object Configuration
        {
            get 
            {
                return _targetConfiguration;
            }
            set
            {
                _targetConfiguration = value;
            }
        }


        public XmlElement Filters
        {
            get
            {
                return filterXML;
            }
            set
            {
                filterXML = value;
            }
        }

        public bool ViewBasicFilters
        {
            get
            {
                return _viewBasicFilters;
            }
            set
            {
                _viewBasicFilters = value;
            }
        }

        /// <summary>
        /// Sets only the ID, the basic-filter flag and the empty filter. Name stays null, Enabled
        /// false, Type None and Configuration null.
        /// </summary>
        public TargetItem()
        {
            _lastId++;
            _id = _lastId;

            _viewBasicFilters = true;

            XmlDocument xDoc = new XmlDocument();
            XmlElement filterElement = xDoc.CreateElement("Filter");
            filterXML = filterElement;

        }

        /// <summary>
        /// Chains to the three-argument constructor as a disabled None target, so Configuration
        /// ends up null.
        /// </summary>
        public TargetItem(string name)
            : this(name, false, ChannelType.None)
        {
        }

        public TargetItem(string name, bool enabled, ChannelType type)
        {
            Name = name;
            Enabled = enabled;
            Type = type;

            // EventLog and SystemDatabase, the latter through default, get no configuration
            // object.
            switch (type)
            {
                case ChannelType.SMTP:
                    Configuration = new SMTPConfiguration();
                    break;
                
                case ChannelType.Yahoo:
                    Configuration = new YahooConfiguration();
                    break;

                case ChannelType.MSN:
                    Configuration = new MSNConfiguration();
                    break;

                case ChannelType.AIM:
                    Configuration = new AIMConfiguration();
                    break;

                case ChannelType.EventLog:
                    Configuration = null;
                    break;

                default:
                    Configuration = null;
                    break;

            }

            _viewBasicFilters = true;

            // The new filter gets its own XmlDocument as its owner document.
            XmlDocument xDoc = new XmlDocument();
            XmlElement filterElement = xDoc.CreateElement("Filter");
            filterXML = filterElement;

            _lastId++;
            _id = _lastId;

        }


        /// <summary>
        /// The copy gets a fresh ID, never the source's, and a copy of the source's filter. Only the
        /// four messaging channels get a copied configuration; for every other type Configuration
        /// stays null.
        /// </summary>
        public TargetItem(TargetItem oldTarget)
        {
            Name = oldTarget.Name;
            // CloneNode(true) copies the whole filter tree. The clone keeps the source's owner
            // document but shares no nodes, so editing one target's filter leaves the other's
            // intact.
            Filters = (XmlElement)oldTarget.Filters.CloneNode(true);
            Enabled = oldTarget.Enabled;
            Type = oldTarget.Type;
            ViewBasicFilters = oldTarget.ViewBasicFilters;

            switch (oldTarget.Type)
            {
                case ChannelType.SMTP:
                    Configuration = new SMTPConfiguration(oldTarget.Configuration as SMTPConfiguration);
                    break;

                case ChannelType.Yahoo:
                    Configuration = new YahooConfiguration(oldTarget.Configuration as YahooConfiguration);
                    break;

                case ChannelType.MSN:
                    Configuration = new MSNConfiguration(oldTarget.Configuration as MSNConfiguration);
                    break;

                case ChannelType.AIM:
                    Configuration = new AIMConfiguration(oldTarget.Configuration as AIMConfiguration);
                    break;

                case ChannelType.None:
                    break;

                case ChannelType.EventLog:
                    break;
            }

            _lastId++;
            _id = _lastId;
        }

        /// <summary>
        /// Replaces the element rather than emptying it, so an XmlElement a caller got earlier from
        /// Filters keeps its old rules.
        /// </summary>
        public void ClearFilters()
        {
            XmlDocument xDoc = new XmlDocument();
            XmlElement filterElement = xDoc.CreateElement("Filter");
            Filters = filterElement;
        }
    }
}
