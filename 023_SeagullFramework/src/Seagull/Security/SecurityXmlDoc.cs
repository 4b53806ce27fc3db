using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace Seagull.Security
{
    /// <summary>
    /// The security settings document: what the Security Center writes and SecurityManager reads. It
    /// is stored as an XML file (the local file, a shared file, or the cache of the shared file,
    /// see StorageManager):
    /// <code>
    /// &lt;SecuritySettings&gt;
    ///   &lt;Security SecurityEnabled="true" /&gt;
    ///   &lt;SecurityStorage Method="Local" FileName="" ErrorHandling="Deny_All" /&gt;
    ///   &lt;SecurityOptions AllowLoginOverride="false" /&gt;
    ///   &lt;UserRights&gt;
    ///     &lt;UserRight Name="labels" SID="" Domain="" Caption="" AccountType="Group"&gt;
    ///       &lt;Application Name="Designer" Allow="3" Deny="0" /&gt;
    ///     &lt;/UserRight&gt;
    ///   &lt;/UserRights&gt;
    ///   &lt;EncryptionKeys&gt;
    ///     &lt;EncryptionKey Name="Production" /&gt;
    ///   &lt;/EncryptionKeys&gt;
    ///   &lt;Logging&gt;&lt;Application Name="Designer" Actions="1" /&gt;&lt;/Logging&gt;
    ///   &lt;DigitalSignatures&gt;&lt;Application Name="Designer" Actions="0" /&gt;&lt;/DigitalSignatures&gt;
    /// &lt;/SecuritySettings&gt;
    /// </code>
    /// Method is Local, File (the settings are in the shared file FileName) or Database; ErrorHandling
    /// (Deny_All or Use_Cache) says what applies when that storage cannot be read. Application names
    /// are SecurityApplication names; Allow and Deny are decimal masks of permission bits, and so are the
    /// Actions that are logged or need an electronic signature. Encryption
    /// key n of a label format is the n-th EncryptionKey (0 is none), so keys keep their order.
    /// Missing elements and attributes take the defaults of the classes below; unknown ones are
    /// skipped.
    /// </summary>
    public class SecurityXmlDoc
    {
        private readonly SecurityElement _security = new SecurityElement();
        private readonly SecurityStorageElement _securityStorage = new SecurityStorageElement();
        private readonly Dictionary<string, UserRightElement> _userRights = new Dictionary<string, UserRightElement>();
        private readonly List<EncryptionKey> _encryptionKeys = new List<EncryptionKey>();
        private readonly SecurityOptionsElement _securityOptions = new SecurityOptionsElement();
        private readonly Dictionary<SecurityApplication, ApplicationLoggingElement> _logging =
            new Dictionary<SecurityApplication, ApplicationLoggingElement>();
        private readonly Dictionary<SecurityApplication, ApplicationSignatureElement> _digitalSignatures =
            new Dictionary<SecurityApplication, ApplicationSignatureElement>();

        public SecurityXmlDoc()
        {
            foreach (SecurityApplication app in Enum.GetValues(typeof(SecurityApplication)))
            {
                _logging.Add(app, new ApplicationLoggingElement());
                _digitalSignatures.Add(app, new ApplicationSignatureElement());
            }
        }

        public SecurityElement Security
        {
            get { return _security; }
        }

        public SecurityStorageElement SecurityStorage
        {
            get { return _securityStorage; }
        }

        /// <summary>Accounts by Name.</summary>
        public Dictionary<string, UserRightElement> UserRights
        {
            get { return _userRights; }
        }

        /// <summary>The keys label formats can be encrypted with, in key-number order.</summary>
        public List<EncryptionKey> EncryptionKeys
        {
            get { return _encryptionKeys; }
        }

        public SecurityOptionsElement SecurityOptions
        {
            get { return _securityOptions; }
        }

        /// <summary>Logged actions of each application (an entry for every application).</summary>
        public Dictionary<SecurityApplication, ApplicationLoggingElement> Logging
        {
            get { return _logging; }
        }

        /// <summary>Actions of each application that need an electronic signature (an entry for every application).</summary>
        public Dictionary<SecurityApplication, ApplicationSignatureElement> DigitalSignatures
        {
            get { return _digitalSignatures; }
        }

        /// <summary>The document's XML text, as Save writes it.</summary>
        public override string ToString()
        {
            XmlDocument xml = new XmlDocument();
            XmlElement root = xml.CreateElement("SecuritySettings");
            xml.AppendChild(root);
            Add(root, "Security", "SecurityEnabled", XmlConvert.ToString(Security.SecurityEnabled));
            Add(root, "SecurityStorage", "Method", SecurityStorage.Method, "FileName", SecurityStorage.FileName,
                "ErrorHandling", SecurityStorage.ErrorHandling);
            Add(root, "SecurityOptions", "AllowLoginOverride", XmlConvert.ToString(SecurityOptions.AllowLoginOverride));
            XmlElement userRights = Add(root, "UserRights");
            foreach (UserRightElement user in UserRights.Values)
            {
                XmlElement element = Add(userRights, "UserRight", "Name", user.Name, "SID", user.SID, "Domain", user.Domain,
                    "Caption", user.Caption, "AccountType", user.AccountType.ToString());
                foreach (KeyValuePair<SecurityApplication, ApplicationRightElement> app in user.Application)
                {
                    Add(element, "Application", "Name", app.Key.ToString(), "Allow", XmlConvert.ToString(app.Value.Allow),
                        "Deny", XmlConvert.ToString(app.Value.Deny));
                }
            }
            XmlElement keys = Add(root, "EncryptionKeys");
            foreach (EncryptionKey key in EncryptionKeys)
            {
                Add(keys, "EncryptionKey", "Name", key.EncryptionKeyName);
            }
            XmlElement logging = Add(root, "Logging");
            foreach (KeyValuePair<SecurityApplication, ApplicationLoggingElement> app in Logging)
            {
                Add(logging, "Application", "Name", app.Key.ToString(), "Actions", XmlConvert.ToString(app.Value.Actions));
            }
            XmlElement signatures = Add(root, "DigitalSignatures");
            foreach (KeyValuePair<SecurityApplication, ApplicationSignatureElement> app in DigitalSignatures)
            {
                Add(signatures, "Application", "Name", app.Key.ToString(), "Actions", XmlConvert.ToString(app.Value.Actions));
            }

            StringBuilder text = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true }))
            {
                xml.Save(writer);
            }
            return text.ToString();
        }

        /// <summary>Writes the document to the file, creating its folder when needed.</summary>
        internal void Save(string fileName)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
            File.WriteAllText(fileName, ToString(), Encoding.UTF8);
        }

        private static XmlElement Add(XmlElement parent, string name, params string[] attributes)
        {
            XmlElement element = parent.OwnerDocument.CreateElement(name);
            for (int i = 0; i < attributes.Length; i += 2)
            {
                element.SetAttribute(attributes[i], attributes[i + 1]);
            }
            parent.AppendChild(element);
            return element;
        }

        /// <summary>Reads a document; throws XmlException (or FormatException) when it is not one.</summary>
        internal static SecurityXmlDoc Load(string fileName)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(fileName);
            XmlElement root = xml.DocumentElement;
            if (root.Name != "SecuritySettings")
            {
                throw new XmlException(fileName + " is not a security settings document.");
            }

            SecurityXmlDoc doc = new SecurityXmlDoc();
            XmlElement security = root["Security"];
            if (security != null)
            {
                doc.Security.SecurityEnabled = Bool(security, "SecurityEnabled");
            }
            XmlElement storage = root["SecurityStorage"];
            if (storage != null)
            {
                doc.SecurityStorage.Method = Text(storage, "Method", doc.SecurityStorage.Method);
                doc.SecurityStorage.FileName = Text(storage, "FileName", doc.SecurityStorage.FileName);
                doc.SecurityStorage.ErrorHandling = Text(storage, "ErrorHandling", doc.SecurityStorage.ErrorHandling);
            }
            foreach (XmlElement element in root.SelectNodes("UserRights/UserRight"))
            {
                UserRightElement user = new UserRightElement();
                user.Name = Text(element, "Name", user.Name);
                user.SID = Text(element, "SID", user.SID);
                user.Domain = Text(element, "Domain", user.Domain);
                user.Caption = Text(element, "Caption", user.Caption);
                user.AccountType = (AccountType)Enum.Parse(typeof(AccountType), Text(element, "AccountType", "User"));
                foreach (XmlElement application in element.SelectNodes("Application"))
                {
                    SecurityApplication app;
                    if (Enum.TryParse(application.GetAttribute("Name"), out app))
                    {
                        user.Application[app].Allow = Mask(application, "Allow");
                        user.Application[app].Deny = Mask(application, "Deny");
                    }
                }
                doc.UserRights[user.Name] = user;
            }
            XmlElement options = root["SecurityOptions"];
            if (options != null)
            {
                doc.SecurityOptions.AllowLoginOverride = Bool(options, "AllowLoginOverride");
            }
            foreach (XmlElement element in root.SelectNodes("Logging/Application"))
            {
                SecurityApplication app;
                if (Enum.TryParse(element.GetAttribute("Name"), out app))
                {
                    doc.Logging[app].Actions = Mask(element, "Actions");
                }
            }
            foreach (XmlElement element in root.SelectNodes("DigitalSignatures/Application"))
            {
                SecurityApplication app;
                if (Enum.TryParse(element.GetAttribute("Name"), out app))
                {
                    doc.DigitalSignatures[app].Actions = Mask(element, "Actions");
                }
            }
            foreach (XmlElement element in root.SelectNodes("EncryptionKeys/EncryptionKey"))
            {
                EncryptionKey key = new EncryptionKey();
                key.EncryptionKeyName = Text(element, "Name", key.EncryptionKeyName);
                doc.EncryptionKeys.Add(key);
            }
            return doc;
        }

        private static string Text(XmlElement element, string name, string defaultValue)
        {
            return element.HasAttribute(name) ? element.GetAttribute(name) : defaultValue;
        }

        private static bool Bool(XmlElement element, string name)
        {
            return element.HasAttribute(name) && XmlConvert.ToBoolean(element.GetAttribute(name));
        }

        private static uint Mask(XmlElement element, string name)
        {
            return element.HasAttribute(name) ? XmlConvert.ToUInt32(element.GetAttribute(name)) : 0;
        }
    }

    public class SecurityElement
    {
        /// <summary>Off (the default): every permission is granted.</summary>
        public bool SecurityEnabled { get; set; }
    }

    public class SecurityStorageElement
    {
        private string _method = "Local";
        private string _fileName = string.Empty;
        private string _errorHandling = "Deny_All";

        /// <summary>"Local", "File" or "Database".</summary>
        public string Method
        {
            get { return _method; }
            set { _method = value; }
        }

        /// <summary>The shared file, when Method is "File".</summary>
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        /// <summary>"Deny_All" or "Use_Cache".</summary>
        public string ErrorHandling
        {
            get { return _errorHandling; }
            set { _errorHandling = value; }
        }
    }

    /// <summary>
    /// The rights of one account (user or group) in every application.
    /// </summary>
    public class UserRightElement
    {
        private readonly Dictionary<SecurityApplication, ApplicationRightElement> _application =
            new Dictionary<SecurityApplication, ApplicationRightElement>();

        public UserRightElement()
        {
            Name = SID = Domain = Caption = string.Empty;
            foreach (SecurityApplication app in Enum.GetValues(typeof(SecurityApplication)))
            {
                _application.Add(app, new ApplicationRightElement());
            }
        }

        public string Name { get; set; }
        public string SID { get; set; }
        public string Domain { get; set; }
        public string Caption { get; set; }
        public AccountType AccountType { get; set; }

        /// <summary>The account's masks, one entry for each application.</summary>
        public Dictionary<SecurityApplication, ApplicationRightElement> Application
        {
            get { return _application; }
        }
    }

    /// <summary>
    /// Permission bits allowed and denied to an account in one application. A denied bit wins over
    /// an allowed one, from the same or another of the user's accounts.
    /// </summary>
    public class ApplicationRightElement
    {
        public uint Allow { get; set; }
        public uint Deny { get; set; }
    }

    public class SecurityOptionsElement
    {
        /// <summary>Whether a user may log in as another user to get that user's permissions.</summary>
        public bool AllowLoginOverride { get; set; }
    }

    /// <summary>Mask of the permission bits of one application whose actions are logged.</summary>
    public class ApplicationLoggingElement
    {
        public uint Actions { get; set; }
    }

    /// <summary>Mask of the permission bits of one application whose actions need an electronic signature.</summary>
    public class ApplicationSignatureElement
    {
        public uint Actions { get; set; }
    }

    public class EncryptionKey
    {
        private string _encryptionKeyName = string.Empty;

        public string EncryptionKeyName
        {
            get { return _encryptionKeyName; }
            set { _encryptionKeyName = value; }
        }
    }
}
