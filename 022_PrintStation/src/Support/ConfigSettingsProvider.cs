using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Configuration;
using System.Reflection;
using System.Collections.Specialized;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace PrintStation.Support
{
    /// <summary>
    /// This is a custom user settings storage provider. The default one writes everything
    /// into the HKCU area of the register. We want to store things in the common application
    /// config file area so that, if it's a workgroup install it can be stored away from user space
    /// and if it's a domain account, then they can get set back up.
    /// </summary>
    class ConfigSettingsProvider : SettingsProvider
    {
        #region Constants
        // Define names for specific pieces of the config file format
        private const string FileName = "Settings.config";
        /// <summary>
        /// Every setting is stored as a child element of this root, as in
        /// &lt;Settings&gt;&lt;Name&gt;value&lt;/Name&gt;&lt;/Settings&gt;. Lookups use the path
        /// "Settings/" plus the element name.
        /// </summary>
        private const string RootNode = "Settings";

        #endregion

        #region Fields
        XmlDocument _applicationSettings;
        XmlDocument _userSettings;
        string _allUsersAppDataPath;
        string _thisUserAppDataPath;
        /// <summary>
        /// Folder path below each data folder. It is also the name passed to base.Initialize.
        /// </summary>
        private string _applicationName = @"Seagull\Print Station";

        #endregion

        #region Constructors
        public ConfigSettingsProvider()
            : base()
        {
            // Both files share the same relative path, Seagull\Print Station\Settings.config.
            // Application-scoped settings go under the common application data folder and
            // user-scoped settings under the user's own data folder. The paths are fixed here, so
            // a later change to ApplicationName does not move the files.
            _allUsersAppDataPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ApplicationName + "\\" + FileName);
            _thisUserAppDataPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ApplicationName + "\\" + FileName);

            // Both documents are loaded once, and every later read comes from memory. Edits made
            // to the files afterwards are not seen until a new provider is created.
            _applicationSettings = LoadOrCreateSettingsDocument(_allUsersAppDataPath);
            _userSettings = LoadOrCreateSettingsDocument(_thisUserAppDataPath);
        }

        #endregion

        /// <summary>
        /// Required by SettingsProvider.
        /// </summary>
        public override void Initialize(string name, NameValueCollection config)
        {
            // Fill in default values for the ApplicationName fields - otherwise it throws exceptions.
            base.Initialize(this.ApplicationName, config);
        }

        /// <summary>
        /// Implementation from SettingsProvider... basically they use this
        /// to store the application name into the config file.
        /// </summary>
        public override string ApplicationName
        {
            get { return _applicationName; }
            set { _applicationName = value; }
        }

        /// <summary>
        /// If a file exists where we want it, load it.
        /// Otherwise, create it.
        /// </summary>
        private XmlDocument LoadOrCreateSettingsDocument(string location)
        {
            XmlDocument doc = new Seagull.Framework.Utility.SafeXmlDocument();

            // Create or open our data files.
            bool fileWasLoaded = false;
            // A missing file and a file that fails to load are treated alike. A fresh document
            // with only the root is built and saved over the old file.
            try
            {
                if (File.Exists(location))
                {
                    // Open the file
                    doc.Load(location);
                    fileWasLoaded = true;
                }
            }
            catch
            {
            }

            if (!fileWasLoaded)
            {
                // Create a new file
                try
                {
                    string directory = Path.GetDirectoryName(location);

                    if (!Directory.Exists(directory))
                    {
                        Directory.CreateDirectory(directory);
                    }

                    // Create the typical Xml declaration for version and encoding.
                    XmlDeclaration decl = doc.CreateXmlDeclaration("1.0", "utf-8", String.Empty);
                    doc.AppendChild(decl);

                    XmlNode rootNode = doc.CreateNode(XmlNodeType.Element, RootNode, "");
                    doc.AppendChild(rootNode);

                    doc.Save(location);
                }
                catch
                {
                    // Something is wrong. Perhaps they don't have access? We'll catch that further up and just keep
                    // N's in the defaults.
                }
            }
            // If creation fails before the root is added, the document is empty, and every read
            // falls back to the setting's default.
            return doc;
        }

        /// <summary>
        /// Gets settings from the settings section of the config.
        /// </summary>
        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context,
            SettingsPropertyCollection settingsCollection)
        {
            // Each requested setting gets exactly one value, from its scope's file or else from
            // the default. Values start clean, so nothing is written back unless it is changed.
            SettingsPropertyValueCollection returnCollection = new SettingsPropertyValueCollection();

            // Get a list of all of the settings we want.
            foreach (SettingsProperty setting in settingsCollection)
            {
                SettingsPropertyValue returnValue = new SettingsPropertyValue(setting);
                returnValue.IsDirty = false;

                // Get the values from the xml doc
                XmlNode propertyNode = null;
                XmlDocument doc;
                if (IsUserSetting(setting))
                {
                    doc = _userSettings;
                }
                else
                {
                    doc = _applicationSettings;
                }

                // NOTE: If we store strings they have to have namespace and class design specified,
                // e.g. "PrintStation.Support.LabelBrowserAppData"
                string rootName = null;

                // Support user defined root element names with XmlRootAttribute
                XmlRootAttribute rootAttribute = Attribute.GetCustomAttribute(setting.PropertyType, typeof(XmlRootAttribute)) as XmlRootAttribute;
                // The element name is the type's XmlRoot element name when one is set, otherwise
                // the setting's name. Writes use the same rule so both sides find the same node.
                // Two settings of one type with an XmlRoot name therefore share one element.
                if (rootAttribute != null && !String.IsNullOrEmpty(rootAttribute.ElementName))
                {
                    rootName = rootAttribute.ElementName;
                }
                else
                {
                    rootName = setting.Name;
                }

                // Only direct children of the root are searched, and the first match wins.
                propertyNode = doc.SelectSingleNode(RootNode + "/" + rootName);

                if (propertyNode != null)
                {
                    // We need to just store it as the string or to deserialize it. Look at the 
                    if (setting.SerializeAs == SettingsSerializeAs.String)
                    {
                        // String settings take the element's text. Xml settings take the whole
                        // element, under the serializer's root name. Other serialization kinds get no value set here.
                        returnValue.SerializedValue = propertyNode.InnerText;
                    }
                    else if (setting.SerializeAs == SettingsSerializeAs.Xml)
                    {
                        returnValue.SerializedValue = GetSerializerXml(propertyNode, setting.PropertyType);
                    }
                }
                else
                {
                    // The value isn't in our config file, so use the default instead.
                    returnValue.SerializedValue = setting.DefaultValue;
                }

                returnCollection.Add(returnValue);
            }
            return returnCollection;
        }

        /// <summary>
        /// Indicate if a setting is flagged as a user setting or an application setting.
        /// </summary>
        private bool IsUserSetting(SettingsProperty setting)
        {
            // A setting needs exactly one scope attribute. Having none or both throws
            // ConfigurationErrorsException, which stops the whole read or write.
            bool isUserSetting = setting.Attributes[typeof(UserScopedSettingAttribute)] is UserScopedSettingAttribute;
            bool isApplicationSetting = setting.Attributes[typeof(ApplicationScopedSettingAttribute)] is ApplicationScopedSettingAttribute;

            if (isUserSetting)
            {
                if (isApplicationSetting)
                {
                    throw new ConfigurationErrorsException("Both Scope Attributes");
                }
            }

            if (!isUserSetting && !isApplicationSetting)
            {
                throw new ConfigurationErrorsException("No Scope Attributes");
            }

            return isUserSetting;
        }

        /// <summary>
        /// Returns the stored element's content under the root name the serializer expects.
        /// </summary>
        private static string GetSerializerXml(XmlNode propertyNode, Type type)
        {
            XmlTypeMapping mapping = new XmlReflectionImporter().ImportTypeMapping(type);
            XmlDocument val = new Seagull.Framework.Utility.SafeXmlDocument();
            XmlElement element = val.CreateElement(mapping.ElementName, mapping.Namespace);
            foreach (XmlAttribute attrib in propertyNode.Attributes)
            {
                element.SetAttribute(attrib.Name, attrib.Value);
            }
            element.InnerXml = propertyNode.InnerXml;
            return element.OuterXml;
        }

        /// <summary>
        /// Update our config file with any settings that have changes
        /// </summary>
        public override void SetPropertyValues(SettingsContext context,
            SettingsPropertyValueCollection settingsCollection)
        {
            // See if we must create the user and/or app section.
            bool createUsr = false;
            bool createApp = false;

            XmlDocument doc = null;

            // Iterate through our settings to write.
            foreach (SettingsPropertyValue theSetting in settingsCollection)
            {
                // Only changed values are written, and each one marks its scope's file for saving.
                if (theSetting.IsDirty)
                {
                    XmlNode node = null;

                    if (IsUserSetting(theSetting.Property))
                    {
                        doc = _userSettings;
                        createUsr = true;
                    }
                    else
                    {
                        doc = _applicationSettings;
                        createApp = true;
                    }

                    // NOTE: If we store strings they have to have namespace and class design specified,
                    // e.g. "PrintStation.Support.LabelBrowserAppData"
                    string rootName = null;

                    // Support user defined root element names with XmlRootAttribute
                    XmlRootAttribute rootAttribute = Attribute.GetCustomAttribute(theSetting.Property.PropertyType, typeof(XmlRootAttribute)) as XmlRootAttribute;
                    if (rootAttribute != null && !String.IsNullOrEmpty(rootAttribute.ElementName))
                    {
                        rootName = rootAttribute.ElementName;
                    }
                    else
                    {
                        rootName = theSetting.Name;
                    }

                    node = doc.SelectSingleNode(RootNode + "/" + rootName);
                    // A setting written for the first time gets a new element appended under the
                    // root.
                    if (node == null && !String.IsNullOrEmpty(rootName))
                    {
                        node = doc.CreateElement(rootName);
                        XmlNode settingsRoot = doc.SelectSingleNode(RootNode);
                        if (settingsRoot == null)
                        {
                            settingsRoot = doc.AppendChild(doc.CreateElement(RootNode));
                        }
                        settingsRoot.AppendChild(node);
                    }

                    if (theSetting.Property.SerializeAs == SettingsSerializeAs.String)
                    {
                        // String values replace the element's whole content with text.
                        node.InnerText = theSetting.SerializedValue == null ? String.Empty : theSetting.SerializedValue.ToString();
                    }
                    else if (theSetting.Property.SerializeAs == SettingsSerializeAs.Xml)
                    {
                        // Setting the xml is a bit complex.You need to deserialize the value through 
                        // an xml document to extract the XmlElement object.
                        XmlDocument val;
                        val = new Seagull.Framework.Utility.SafeXmlDocument();
                        // The serialized XML is parsed only to copy its root's children and
                        // attributes. The stored element therefore keeps the name chosen above
                        // rather than the serializer's root name.
                        val.LoadXml(theSetting.SerializedValue.ToString());

                        // To get around a bug where you can't set the inner xml property to empty string. 
                        node.InnerXml = val.DocumentElement.InnerXml;

                        // Now, the attributes. We don't want the namespace stuff.
                        node.Attributes.RemoveAll();

                        // Old attributes were cleared first so stale ones do not remain. Only
                        // unprefixed attributes are copied across.
                        foreach (XmlAttribute attrib in val.LastChild.Attributes)
                        {
                            // don't add namespace attributes.
                            if (string.IsNullOrEmpty(attrib.Prefix))
                            {
                                XmlAttribute check = doc.CreateAttribute(attrib.Name);

                                check.Value = attrib.Value;

                                node.Attributes.Append(check);
                            }
                        }
                    }
                }
            }
            // Save the settings to disk
            // Vista would allow this write to succeed even though the config 
            // file doesn't exist (creates a virtualized copy, saves, and then
            // throws it away), but will return a permissions error on retrieve
            // if the file doesn't exist, so we have to protect against the write
            // failing here.
            try
            {
                // Each file is saved only if one of its settings changed. A failed save is
                // ignored, and the change stays in memory until a later save of that file
                // succeeds.
                if (createUsr)
                    _userSettings.Save(_thisUserAppDataPath);
            }
            catch
            {
            }

            try
            {
                if (createApp)
                    _applicationSettings.Save(_allUsersAppDataPath);
            }
            catch
            {
            }
        }
    }
}
