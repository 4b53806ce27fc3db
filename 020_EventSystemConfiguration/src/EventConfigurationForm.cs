/*
 * Edits a list of event-routing targets and turns them back into an EventRouting XML document.
 * Each target is a named channel with its own settings and an event filter. The constructor parses
 * the given document into TargetItem objects, and selecting a target in the list copies its
 * settings into the tab controls. The controls' change handlers then write edits straight into
 * _configuration. Filters are edited either in a basic view of severity buttons and category
 * checks or in an advanced tree of And/Or groups and criteria. OK saves the visible view into the
 * current target and rebuilds the whole document from _targets, which GetXml then returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using EventSystem.Router;
using System.Diagnostics;
using Seagull.Framework.Utility;
using System.Resources;
using EventSystem.Configuration.Controls;
using Seagull.Framework.Controls;
using EventSystem.Configuration.Properties;
using System.Text.RegularExpressions;

namespace EventSystem.Configuration
{  
    internal partial class EventConfigurationForm : FrameworkForm
    {
        /// <summary>
        /// Targets in the order they were parsed or added. The list view sorts by name, so a
        /// target's position here usually differs from its position in the view; the two are
        /// matched through TargetItem.ID.
        /// </summary>
        private List<TargetItem> _targets;
        /// <summary>
        /// Set from the selected target's Configuration when the selection changes. Every email and
        /// messaging control handler casts it to the current channel's settings type and writes the
        /// new value into it. It is null for EventLog and SystemDatabase targets, whose setup tabs
        /// are never shown.
        /// </summary>
        private object _configuration;
        /// <summary>
        /// Index into _targets of the target shown on the right. The selection handler saves the
        /// tree before moving this index, so the saved filter goes to the outgoing target and not
        /// to the newly selected one.
        /// </summary>
        private int _currentTargetIndex;
        /// <summary>
        /// Text box last passed to InsertVariable. insertFieldMenuItem_Click inserts into it, so
        /// InsertVariable must have run at least once before that handler is used.
        /// </summary>
        private TextBox _currentTextBox;
        private TreeNode _filterTree = new TreeNode();
        /// <summary>
        /// The routing document. It is the one passed to the constructor or to SetXml until OK, and
        /// after that the one UpdateXml builds from _targets.
        /// </summary>
        private XmlDocument _eventRouterXML;

        /// <summary>
        /// Static, so a group or criterion that was cut or copied stays available after another
        /// target is selected, and in any later instance of this form in the same process. It holds
        /// one FilterGroup or Criteria element, the shape readXmlForNode rebuilds on paste.
        /// </summary>
        private static XmlElement clipboardXML;

        /// <summary>
        /// Resource set holding the embedded message list and the localized category names.
        /// InitializeView reads it, so the constructor must assign it before calling
        /// InitializeView.
        /// </summary>
        private ResourceManager _messagesResx = null;

        /// <summary>
        /// When false, AddTarget drops SystemDatabase targets, whether they are parsed or newly
        /// created, and the new-target dialog does not offer that channel.
        /// </summary>
        private bool _isSDSChannelAllowed;

        /// <summary>
        /// Every tab page in designer order, captured on the first call to UpdateTabVisibility.
        /// Nothing removes a tab before that call, so all five pages are present when it is
        /// captured. This list fixes the order in which tabs are put back.
        /// </summary>
        private List<TabPage> _allTabs;        
        /// <summary>
        /// Set while UpdateBasicEventView sets buttons and check states in code. The CheckedChanged
        /// and ItemCheck handlers test it so that those changes are not written back into the
        /// target as if the user had made them.
        /// </summary>
        private bool _updatingBasicView;
        private bool _updatingAdvancedView;
        /// <summary>
        /// Set by ItemCheck for a user change and read on MouseLeave. ItemCheck is raised before
        /// the item's check state changes, so CheckedItems would still show the old state at that
        /// point. The filter is therefore built after the mouse leaves the list.
        /// </summary>
        private bool _filterByCategoryCheckedStateChanged;
        /// <summary>
        /// The severity button that most recently lost its check. The All handler puts the check
        /// back on it when the excessive-alerts warning is answered No.
        /// </summary>
        private RadioButton previouslyCheckedButton;
        /// <summary>
        /// Enabled after an account test and stopped by its first tick, which closes the tested
        /// channel. The constructor sets its interval to 30000 milliseconds.
        /// </summary>
        private Timer closeChannelTimer = new Timer();
        /// <summary>
        /// True while the Messages tab shows the basic view. It is restored from the selected
        /// target's ViewBasicFilters on each selection. UpdateMessageView forces it to false when
        /// the current tree cannot be shown in basic form.
        /// </summary>
        private bool _isMessageModeBasic = true;
        private const string yahooLicenseInfo = "";

        //MSN license info will be displayed in messageLicenseText field and hidden for non MSN or Yahoo Target Channels
        //See UpdateChannelConfigView method where the network settings are set for each Target Channel
        private readonly string[] msnLicenseInfo = new string[] {
            "Third-party license agreement for DotMSN library:",
            "© 2003-2005 Xih Solutions",
            "",
            "Redistribution and use in source and binary forms, with or without modification, are permitted provided that the following conditions are met:\n\n",
            "",
            "  * Redistributions of source code must retain the above copyright notice, this list of conditions, and the following disclaimer.",
            "  * Redistributions in binary form must reproduce the above copyright notice, this list of conditions, and the following disclaimer in the documentation and/or other materials provided with the distribution.",
            "  * Neither the names of Joris Vlemmix or Xih Solutions nor the names of its contributors may be used to endorse or promote products derived from this software without specific prior written permission.",
            "",
            "THIS SOFTWARE IS PROVIDED BY THE COPYRIGHT HOLDERS AND CONTRIBUTORS \"AS IS\" AND ANY EXPRESS OR IMPLIED WARRANTIES, INCLUDING, BUT NOT LIMITED TO, THE IMPLIED WARRANTIES OF MERCHANTABILITY AND FITNESS FOR A PARTICULAR PURPOSE ARE DISCLAIMED. IN NO EVENT SHALL THE COPYRIGHT OWNER OR CONTRIBUTORS BE LIABLE FOR ANY DIRECT, INDIRECT, INCIDENTAL, SPECIAL, EXEMPLARY, OR CONSEQUENTIAL DAMAGES (INCLUDING, BUT NOT LIMITED TO, PROCUREMENT OF SUBSTITUTE GOODS OR SERVICES; LOSS OF USE, DATA, OR PROFITS; OR BUSINESS INTERRUPTION) HOWEVER CAUSED AND ON ANY THEORY OF LIABILITY, WHETHER IN CONTRACT, STRICT LIABILITY, OR TORT (INCLUDING NEGLIGENCE OR OTHERWISE) ARISING IN ANY WAY OUT OF THE USE OF THIS SOFTWARE, EVEN IF ADVISED OF THE POSSIBILITY OF SUCH DAMAGE."
        };

        //AIM license info will be displayed in messageLicenseText field and is the only license information displayed
        //See UpdateChannelConfigView method where the network settings are set for each Target Channel
        private readonly string[] aimLicenseInfo = new string[] {
            "Any use of the AOL Messenger remains subject to the AOL Messaging Network terms of service.",
            "",
            "The terms of service can be viewed at http://about.aol.com/aolnetwork/terms_use."
         };

        /// <summary>
        /// Creates the form without calling InitializeComponent, so no control fields are set and
        /// no targets are loaded. The three-argument constructor is the one that builds the
        /// controls and fills them.
        /// </summary>
        public EventConfigurationForm()
        {
        }

        /// <summary>
        /// Event Setup dialog Constructor
        /// </summary>
        /// <param name="eventRouterXml">EventRouterXml document with event targets</param>
        /// <param name="n_messagesResx">Resource file containing event message definitions</param>
        /// <param name="isSDSChannelAllowed">Whether Event Routing License permits use of the SDS Channel</param>
        public EventConfigurationForm(XmlDocument eventRouterXml, ResourceManager n_messagesResx, bool isSDSChannelAllowed)
        {
            // Every step below touches controls, so they must exist first.
            InitializeComponent();

            // AddTarget reads this flag during ParseXml, so it must be set before parsing starts.
            _isSDSChannelAllowed = isSDSChannelAllowed;
            _messagesResx = n_messagesResx;
            // Must run before ParseXml and the first selection. It fills the category list that
            // UpdateBasicEventView matches stored names against, and the importance and encoding
            // combos whose indices UpdateChannelConfigView sets.
            InitializeView();
            _eventRouterXML = eventRouterXml;
            // Builds _targets from the document. Targets with an unrecognized channel name are
            // skipped, and duplicate names receive a [n] suffix from AddTarget.
            ParseXml();
            // Selects the first target in the sorted list. The list's SelectedIndexChanged handler
            // loads the selected target's filter and settings into the tabs. _isMessageModeBasic
            // is already true at this point, so that handler saves no tree into a previous target.
            UpdateTargetListView();
            // The timer is only enabled by accountTestButton_Click. Its tick runs CloseChannel
            // 30000 milliseconds later.
            closeChannelTimer.Tick += new EventHandler(CloseChannel);
            closeChannelTimer.Interval = 30000;

            // Restores the saved window position under the form's Name, "EventConfigurationForm".
            // EventConfigurationForm_FormClosing saves the position under the same key.
            WindowUtility.LoadPosition(this, this.Name);
        }

        /// <summary>
        /// Sets titles from resources, starts in basic mode, and fills the category list, the
        /// importance combo and the encoding combo. Only the first three tab titles are set here;
        /// the two messaging tabs keep the text applied from the form's resources.
        /// </summary>
        private void InitializeView()
        {
            this.Text = EventSystem.Configuration.Properties.Resources.eventFormTitle;
            targetListView.Columns[0].Text = EventSystem.Configuration.Properties.Resources.eventTargetsTitle;
            this.setupTabControl.TabPages[0].Text = EventSystem.Configuration.Properties.Resources.eventMessagesTitle;
            this.setupTabControl.TabPages[1].Text = EventSystem.Configuration.Properties.Resources.eventEmailTitle;
            this.setupTabControl.TabPages[2].Text = EventSystem.Configuration.Properties.Resources.eventEmailServerTitle;
            
            //Set the display on load to Basic to match default mode
            _isMessageModeBasic = true;
            // The button's text names the mode a click switches to. In basic mode it therefore
            // offers the advanced view.
            messagesModeButton.Text = EventSystem.Configuration.Properties.Resources.advanced + "  >>";
            messagesAdvancedPanel.Visible = false;
            messagesBasicPanel.Visible = true;

            //Initialize category listbox - messages.xml is an embedded resource
            string messagesXml = _messagesResx.GetObject("Messages.Xml") as string;
            // The message list is stored in the resource set as an XML string. Each Message
            // element carries a Category attribute, which supplies the category names below.
            XmlDocument doc = new SafeXmlDocument();
            doc.LoadXml(messagesXml);

            XmlNodeList messageList = doc.GetElementsByTagName("Message");
          
            CheckedListBox.ObjectCollection categories = this.filterByCategoryCheckedListBox.Items;
            
            foreach (XmlNode message in messageList)
            {
                // ResourceManager.GetString returns null when no resource has that key, so a
                // category with no localized text is listed under its raw attribute value.
                string current = _messagesResx.GetString(message.Attributes["Category"].InnerText); 
                if (string.IsNullOrEmpty(current))
                {
                    current = message.Attributes["Category"].InnerText;
                }

                // A linear search keeps one list entry per displayed name, in first-seen order.
                // Example: ten messages whose categories all display as A add a single A item.
                bool foundDupilcate = false;
                for (int y = 0; y < categories.Count; y++)
                {
                    if (categories[y].ToString() == current)
                    {
                        foundDupilcate = true;
                    }
                }
                if (!foundDupilcate)
                    categories.Add(current);
            }

            //Initialize importance combo box
            this.emailImportanceComboBox.Items.Add(EventSystem.Configuration.Properties.Resources.eventEmailImportanceAutomatic);
            // Items are added in the order automatic, high, normal, low, so their indices are 0 to
            // 3. UpdateChannelConfigView casts the SMTPConfiguration.priority value to an index,
            // so this order must match the enum's numeric values.
            this.emailImportanceComboBox.Items.Add(EventSystem.Configuration.Properties.Resources.eventEmailImportanceHigh);
            this.emailImportanceComboBox.Items.Add(EventSystem.Configuration.Properties.Resources.eventEmailImportanceNormal);
            this.emailImportanceComboBox.Items.Add(EventSystem.Configuration.Properties.Resources.eventEmailImportanceLow);

            //Initialize encoding combo box
            foreach (CodePageVariables.CodePagePair pair in CodePageVariables.CodePagePairs)
            {
                // UpdateChannelConfigView selects an item by the index
                // CodePageVariables.CodePageToIndex returns. The combo must therefore list the
                // names in CodePagePairs order, as this loop does.
                this.emailEncodingComboBox.Items.Add(pair.Name);
            }

            // set the renderer for the tool strip to toolStripRender
            this.targetListToolStrip.Renderer = new WhidbeyToolStripRenderer();
        }

        /// <summary>
        /// It is never the case that we want to show a tab without another that has already
        /// been shown. So, the idea is to remove a tab unless the previous tab contains it.
        /// THat way, when you remove a tab, all other subsequent tabs are removed too, because
        /// they don't have their predecessor.
        /// </summary>
        /// <param name="visibleTabs">Tabs that should be visible</param>
        private void UpdateTabVisibility(List<TabPage> visibleTabs)
        {
            // Captured lazily on the first call. Nothing removes a tab before that call, so the
            // list holds all five designer tabs in their original order.
            if (_allTabs == null)
            {
                _allTabs = new List<TabPage>();
                foreach (TabPage page in this.setupTabControl.TabPages)
                {
                    _allTabs.Add(page);
                }
            }

            // tabIndex walks the pages currently in the tab control, while i walks the full list.
            // A wanted tab missing at tabIndex is inserted there, and an unwanted tab found there
            // is removed. Example: with all five present and filters, email and email server
            // wanted, the first three stay and the two messaging tabs are each removed at index 3.
            // Switching to filters and the two messaging tabs then removes both email tabs at
            // index 1 and inserts the messaging tabs at 1 and 2.
            int tabIndex = 0;
            for (int i = 0; i < _allTabs.Count; i++)
            {
                TabPage toPlace = null;
                // Past the end of the current pages, toPlace stays null, so any wanted tab is
                // appended at the end.
                if (tabIndex < this.setupTabControl.TabPages.Count)
                {
                    toPlace = this.setupTabControl.TabPages[tabIndex];
                }

                if (visibleTabs.Contains(_allTabs[i]))
                {                    
                    if (_allTabs[i] != toPlace)
                    {
                        this.setupTabControl.TabPages.Insert(tabIndex, _allTabs[i]);
                    }
                    tabIndex++;
                }
                else if (_allTabs[i] == toPlace)
                {
                    // RemoveAt does not advance tabIndex, because the next page has shifted into
                    // this position and is compared on the next pass.
                    this.setupTabControl.TabPages.RemoveAt(tabIndex);
                }
            }
        }

        /// <summary>
        /// Replaces the stored document only. _targets is not reparsed, so the list and tabs keep
        /// the targets loaded in the constructor, and OK overwrites this document from _targets.
        /// </summary>
        public void SetXml(XmlDocument eventRouterXML)
        {
            _eventRouterXML = eventRouterXML;
        }

        /// <summary>
        /// Streams the document through an XmlReader and turns each Target element into a
        /// TargetItem with its enabled flag, channel settings and filter. Only targets whose
        /// channel readXmlChannelData recognizes are kept.
        /// </summary>
        private void ParseXml()
        {
            _targets = new List<TargetItem>();
            
            // The document is serialized to UTF-8 bytes and read again. This gives a forward-only
            // reader over every Target element in document order.
            byte[] byteArray = Encoding.UTF8.GetBytes(_eventRouterXML.OuterXml);
            using (MemoryStream stream = new MemoryStream(byteArray))
            using (XmlReader reader = XmlReader.Create(stream))
            {
                // ReadToFollowing searches forward through nested content, so Target elements are
                // found at any depth under the root.
                while (reader.ReadToFollowing("Target"))
                {
                    TargetItem target = new TargetItem(reader.GetAttribute("Name"));
                    target.Enabled = IsTargetEnabled(reader.GetAttribute("Enabled"));
                    bool channelAdded = false;

                    // ReadSubtree limits the inner loop to this Target's content. When the subtree
                    // reader is disposed, the outer reader is left at the end of the Target, so
                    // the next ReadToFollowing continues after it.
                    using (XmlReader readerInner = reader.ReadSubtree())
                    {
                        while (readerInner.Read())
                        {
                            if (readerInner.NodeType == XmlNodeType.Element)
                            {
                                if (readerInner.Name == "Channel")
                                {
                                    // readXmlChannelData reads on through the same inner reader up
                                    // to the Channel end tag, so this loop resumes after the
                                    // channel's content. A target with more than one Channel
                                    // element keeps the type and result of the last one read.
                                    channelAdded = readXmlChannelData(readerInner, target);
                                }
                                else if (readerInner.Name == "Filter")
                                {
                                    // The Filter element is loaded into a document of its own. Its
                                    // first child, the Filter element itself, becomes the target's
                                    // filter, and UpdateXml later imports it into the output
                                    // document.
                                    XmlDocument doc = new SafeXmlDocument();
                                    doc.Load(readerInner);
                                    target.Filters = doc.FirstChild as XmlElement;
                                }
                            }
                        }
                    }

                    // A target whose channel name is unknown, or that has no Channel element, is
                    // dropped here. It is then absent from the document that OK writes.
                    if (channelAdded)
                    {
                        AddTarget(target);
                    }
                }
            }
        }

        /// <summary>
        /// Only the exact text "Yes" enables a target. A missing, empty or differently cased value,
        /// such as "yes", leaves it disabled. UpdateXml writes "Yes" or "No" to match this rule.
        /// </summary>
        private bool IsTargetEnabled(string enabledAttribute)
        {
            bool enabled = false;
            if (!String.IsNullOrEmpty(enabledAttribute))
            {
                enabled = enabledAttribute == "Yes";
            }
            return enabled;
        }

        /// <summary>
        /// Reads one Channel element's settings into a configuration object chosen by the channel's
        /// Name attribute, then sets the target's Type and Configuration. It returns false for an
        /// unrecognized name and leaves the target unchanged.
        /// </summary>
        private bool readXmlChannelData(XmlReader channelTree, TargetItem target)
        {
            bool channelAdded = true;
            switch (channelTree.GetAttribute("Name"))
            {
                case "SMTP":
                    SMTPConfiguration emailSettings = new SMTPConfiguration();
                    // The loop reads every element up to the Channel end tag, so the Mail and SMTP
                    // elements may appear in either order and at any depth inside it.
                    while (channelTree.Read())
                    {
                        if (channelTree.NodeType == XmlNodeType.Element)
                        {
                            if (channelTree.Name == "Mail")
                            {
                                emailSettings.From = channelTree.GetAttribute("From");
                                emailSettings.To = channelTree.GetAttribute("To");
                                emailSettings.Cc = channelTree.GetAttribute("Cc");
                                emailSettings.Bcc = channelTree.GetAttribute("Bcc");
                                // Stored text holds variable ids in braces, while the editor shows
                                // their names. writeXmlChannelData turns the names back into ids
                                // on save.
                                emailSettings.Subject = ReplaceMessageVariablesWithNames(channelTree.GetAttribute("Subject"));
                                emailSettings.Body = ReplaceMessageVariablesWithNames(channelTree.GetAttribute("Body"));
                                
                                // A missing Importance keeps SMTPConfiguration's default value.
                                // Any other text besides Automatic, High or Low, compared
                                // case-sensitively, becomes normal.
                                string priority = channelTree.GetAttribute("Importance");
                                if (!String.IsNullOrEmpty(priority))
                                {
                                    if (priority == "Automatic")
                                        emailSettings.Importance = SMTPConfiguration.priority.automatic;
                                    else if (priority == "High")
                                        emailSettings.Importance = SMTPConfiguration.priority.high;
                                    else if (priority == "Low")
                                        emailSettings.Importance = SMTPConfiguration.priority.low;
                                    else
                                        emailSettings.Importance = SMTPConfiguration.priority.normal;
                                }

                                string encoding = channelTree.GetAttribute("Encoding");
                                // The Unicode code page is the default. It is replaced by the
                                // Encoding attribute when that attribute is present and non-empty.
                                emailSettings.Codepage = CodePageVariables.NameToCodepage(EventSystem.Configuration.Properties.Resources.codePageUnicode);
                                if (!String.IsNullOrEmpty(encoding))
                                {
                                    emailSettings.Codepage = encoding;
                                }
                            }
                            else if (channelTree.Name == "SMTP")
                            {
                                emailSettings.Server = channelTree.GetAttribute("Server");
                                // The value is compared after lowercasing, so "True" and "TRUE"
                                // also turn authentication on. Any other value, or a missing
                                // attribute, turns it off.
                                if (channelTree.GetAttribute("RequiresAuthentication") != null && channelTree.GetAttribute("RequiresAuthentication").ToLowerInvariant() == "true")
                                {
                                    emailSettings.AuthenticationRequired = true;
                                }
                                else
                                {

                                    emailSettings.AuthenticationRequired = false;
                                }
                             
                                emailSettings.Username = channelTree.GetAttribute("User");
                                // Passwords are stored encrypted and held decrypted while the form
                                // is open. writeXmlChannelData encrypts them again when the
                                // document is rebuilt.
                                emailSettings.Password = Encryption.Decrypt(channelTree.GetAttribute("Password"));
                                // The port stays a string here. UpdateChannelConfigView parses it
                                // for the numeric control and falls back to a default when it is
                                // empty or not numeric.
                                emailSettings.Port = channelTree.GetAttribute("Port");
                            }
                        }
                        else if (channelTree.NodeType == XmlNodeType.EndElement)
                        {
                            // Stopping at the Channel end tag leaves the following Filter element
                            // for ParseXml's loop to read.
                            if (channelTree.Name == "Channel")
                                break;
                        }
                    }
                    target.Type = TargetItem.ChannelType.SMTP;
                    target.Configuration = emailSettings;
                    break;
                // The Message element supplies the recipient, body and SMS flag. The Yahoo element
                // supplies the account and the optional custom server and port. CustomNetwork and
                // SMS follow the same case-insensitive "true" rule as RequiresAuthentication.
                case "YahooMessenger":
                    YahooConfiguration yahooSettings = new YahooConfiguration();
                    while (channelTree.Read())
                    {
                        if (channelTree.NodeType == XmlNodeType.Element)
                        {
                            if (channelTree.Name == "Message")
                            {
                                yahooSettings.To = channelTree.GetAttribute("To");
                                yahooSettings.Message = ReplaceMessageVariablesWithNames(channelTree.GetAttribute("Body"));                                

                                if (channelTree.GetAttribute("SMS") != null && channelTree.GetAttribute("SMS").ToLowerInvariant() == "true")
                                {
                                    yahooSettings.IsMessageSMS = true;
                                }
                                else
                                {
                                    yahooSettings.IsMessageSMS = false;
                                }
                            }
                            else if (channelTree.Name == "Yahoo")
                            {
                                yahooSettings.Username = channelTree.GetAttribute("User");
                                yahooSettings.Password = Encryption.Decrypt(channelTree.GetAttribute("Password"));

                                if (channelTree.GetAttribute("CustomNetwork") != null && channelTree.GetAttribute("CustomNetwork").ToLowerInvariant() == "true")
                                {
                                    yahooSettings.UsingCustomNetwork = true;                                    
                                }
                                else
                                {
                                    yahooSettings.UsingCustomNetwork = false;
                                }                                

                                yahooSettings.Server = channelTree.GetAttribute("Server");
                                yahooSettings.Port = channelTree.GetAttribute("Port");

                            }
                        }
                        else if (channelTree.NodeType == XmlNodeType.EndElement)
                        {
                            if (channelTree.Name == "Channel")
                                break;
                        }
                    }
                    target.Type = TargetItem.ChannelType.Yahoo;
                    target.Configuration = yahooSettings;
                    break;
                // Same layout as the Yahoo case, except the account sits in an MSNIM element that
                // also carries Screenname.
                case "WindowsMessenger":
                    MSNConfiguration msnSettings = new MSNConfiguration();
                    while (channelTree.Read())
                    {
                        if (channelTree.NodeType == XmlNodeType.Element)
                        {
                            if (channelTree.Name == "Message")
                            {
                                msnSettings.To = channelTree.GetAttribute("To");
                                msnSettings.Message = ReplaceMessageVariablesWithNames(channelTree.GetAttribute("Body"));

                                if (channelTree.GetAttribute("SMS") != null && channelTree.GetAttribute("SMS").ToLowerInvariant() == "true")
                                {
                                    msnSettings.IsMessageSMS = true;
                                }
                                else
                                {
                                    msnSettings.IsMessageSMS = false;
                                }
                            }
                            else if (channelTree.Name == "MSNIM")
                            {
                                msnSettings.Username = channelTree.GetAttribute("User");
                                msnSettings.Password = Encryption.Decrypt(channelTree.GetAttribute("Password"));
                                msnSettings.Screenname = channelTree.GetAttribute("Screenname");

                                if (channelTree.GetAttribute("CustomNetwork") != null && channelTree.GetAttribute("CustomNetwork").ToLowerInvariant() == "true")
                                {
                                    msnSettings.UsingCustomNetwork = true;                                    
                                }
                                else
                                {
                                    msnSettings.UsingCustomNetwork = false;
                                }
                                
                                msnSettings.Server = channelTree.GetAttribute("Server");
                                msnSettings.Port = channelTree.GetAttribute("Port");
                            }
                        }
                        else if (channelTree.NodeType == XmlNodeType.EndElement)
                        {
                            if (channelTree.Name == "Channel")
                                break;
                        }
                    }
                    target.Type = TargetItem.ChannelType.MSN;
                    target.Configuration = msnSettings;
                    break;

                // The AIM element carries only a user and a password. This channel has no server,
                // port or network choice, so none is read.
                case "AOLMessenger":
                    AIMConfiguration aimSettings = new AIMConfiguration();
                    while (channelTree.Read())
                    {
                        if (channelTree.NodeType == XmlNodeType.Element)
                        {
                            if (channelTree.Name == "Message")
                            {
                                aimSettings.To = channelTree.GetAttribute("To");
                                aimSettings.Message = ReplaceMessageVariablesWithNames(channelTree.GetAttribute("Body"));

                                if (channelTree.GetAttribute("SMS") != null && channelTree.GetAttribute("SMS").ToLowerInvariant() == "true")
                                {
                                    aimSettings.IsMessageSMS = true;
                                }
                                else
                                {
                                    aimSettings.IsMessageSMS = false;
                                }
                            }
                            else if (channelTree.Name == "AIM")
                            {
                                aimSettings.Username = channelTree.GetAttribute("User");
                                aimSettings.Password = Encryption.Decrypt(channelTree.GetAttribute("Password"));
                            }
                        }
                        else if (channelTree.NodeType == XmlNodeType.EndElement)
                        {
                            if (channelTree.Name == "Channel")
                                break;
                        }
                    }
                    target.Type = TargetItem.ChannelType.AIM;
                    target.Configuration = aimSettings;
                    break;
                // EventLog and SystemDatabase targets have no settings. Their Configuration is
                // null and the rest of the channel element is not read.
                case "EventLog":
                    target.Type = TargetItem.ChannelType.EventLog;
                    target.Configuration = null;
                    break;
                case "SystemDatabase":
                    target.Type = TargetItem.ChannelType.SystemDatabase;
                    target.Configuration = null;
                    break;
                // An unrecognized channel returns false, and ParseXml then drops the target.
                default:
                    channelAdded = false;
                    break;
            }

            return channelAdded;
        }

        /// <summary>
        /// Fills the tree from a stored filter only when the Filter element has exactly one child,
        /// the top group. A null filter, or any other shape, leaves the tree as it is, which is
        /// normally empty because the callers clear it first.
        /// </summary>
        private void readXmlFilterData(XmlNode filterTreeXml)
        {
         if (filterTreeXml != null && filterTreeXml.ChildNodes.Count == 1)
         {
            readXmlForNode(filterTreeXml.FirstChild, eventFilterTreeView.Nodes);
         }
        }

        /// <summary>
        /// Recursively turns a FilterGroup or Criteria element into a tree node and adds it to
        /// groupNodes. Any other element name, and any text node, adds nothing. The same method
        /// rebuilds pasted and dragged branches from their XML.
        /// </summary>
        private void readXmlForNode(XmlNode filterTreeXml, TreeNodeCollection groupNodes)
        {
            switch (filterTreeXml.Name)
            {
                case "FilterGroup":
                    TreeNode groupNode = new TreeNode();

                    // Only "Or" gives an Or group. Any other operator value is read as And.
                    if ( filterTreeXml.Attributes["Operator"].Value == "Or" )
                    {
                        groupNode.Tag = new FilterItem(FilterItem.FilterGroupType.OrGroup);
                    }
                    else
                    { 
                        groupNode.Tag = new FilterItem(FilterItem.FilterGroupType.AndGroup);
                    }

                    groupNode.Text = (groupNode.Tag as FilterItem).NodeText;
 
                    foreach (XmlNode childNode in filterTreeXml.ChildNodes)
                    {
                        this.readXmlForNode(childNode, groupNode.Nodes);
                    }
             
                    groupNodes.Add(groupNode);

                    break;
                case "Criteria":
                    FilterItem filter = new FilterItem();
                    
                    filter.Field = filterTreeXml.Attributes["Field"].Value;

                    // An unknown condition name leaves the FilterItem's default condition in
                    // place.
                    switch (filterTreeXml.Attributes["Condition"].Value)
                    {
                        case "Equals":
                            filter.Condition = FilterItem.FilterCondition.Equals;
                            break;
                        case "NotEquals":
                            filter.Condition = FilterItem.FilterCondition.NotEquals;
                            break;
                        case "Contains":
                            filter.Condition = FilterItem.FilterCondition.Contains;
                            break;
                        case "NotContains":
                            filter.Condition = FilterItem.FilterCondition.NotContains;
                            break;
                        case "Regex":
                            filter.Condition = FilterItem.FilterCondition.Regex;
                            break;
                        default:
                            break;
                    }

                    // Value children are joined with ", " into one string, and writeXMLforNode
                    // splits that string on commas again. Example:
                    // <Value>Error</Value><Value>Warning</Value> becomes "Error, Warning". A
                    // single value that itself contains a comma comes back as two values.
                    string value = "";
                    foreach (XmlNode child in filterTreeXml.ChildNodes)
                    {
                        if (child.Name == "Value")
                        {
                            if (value.Length > 0)
                            {
                                value += ", ";
                            }
                            value += child.InnerText;
                        }
                    }
                    filter.Value = value;

                    TreeNode node = new TreeNode(filter.NodeText);
                    node.Tag = filter;
                    groupNodes.Add(node);

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Builds a new EventRouting document from _targets and makes it the stored document. Each
        /// target becomes a Target element with Name and Enabled attributes, a Channel element, and
        /// its filter when it has one.
        /// </summary>
        private void UpdateXml()
        {            
            XmlDocument eventRouterDoc = new XmlDocument();
            // Add the XML declaration 
            XmlDeclaration xmldecl;
            xmldecl = eventRouterDoc.CreateXmlDeclaration("1.0", "utf-8", null);
            eventRouterDoc.AppendChild(xmldecl);
            
            // Add the EventRouting element 
            XmlElement root = eventRouterDoc.CreateElement("EventRouting");
            eventRouterDoc.AppendChild(root);

            XmlElement targetElement, channelElement;
            // Targets are written in _targets order, not in the list view's sorted order.
            foreach (TargetItem target in _targets)
            {
                targetElement = eventRouterDoc.CreateElement("Target");
                targetElement.SetAttribute("Name", target.Name);
                targetElement.SetAttribute("Enabled", target.Enabled? "Yes" : "No");
                root.AppendChild(targetElement);

                channelElement = eventRouterDoc.CreateElement("Channel");
                writeXmlChannelData(eventRouterDoc, channelElement, target);
                targetElement.AppendChild(channelElement);

                // A target without a filter gets no Filter element.
                if (target.Filters != null)
                {
                    // Filters belongs to another document, and XmlNode.AppendChild rejects a node
                    // from a different document. A deep copy is therefore imported into this
                    // document first.
                    targetElement.AppendChild(eventRouterDoc.ImportNode(target.Filters, true));                    
                }
            }

            _eventRouterXML = eventRouterDoc;
        }

        /// <summary>
        /// Returns the document passed in or set by SetXml until OK calls UpdateXml. Cancel leaves
        /// it unchanged.
        /// </summary>
        public XmlDocument GetXml()
        {
            return _eventRouterXML;
        }

        /// <summary>
        /// Writes a target's channel name into channelElement. For SMTP and the three messaging
        /// channels it also writes a Configuration element holding the settings. This reverses
        /// readXmlChannelData: passwords are encrypted, variable names in text become ids, and
        /// booleans are written as lowercase "true" or "false". accountTestButton_Click uses it
        /// too, to build a channel configuration for a test.
        /// </summary>
        private void writeXmlChannelData(XmlDocument doc, XmlElement channelElement, TargetItem target)
        {
            switch (target.Type)
            {
                case TargetItem.ChannelType.SMTP:
                    SMTPConfiguration emailSettings = target.Configuration as SMTPConfiguration;
                    channelElement.SetAttribute("Name", "SMTP");

                    XmlElement configElement = doc.CreateElement("Configuration");
                    channelElement.AppendChild(configElement);

                    //Mail element
                    XmlElement mailElement = doc.CreateElement("Mail");
                    mailElement.SetAttribute("From", emailSettings.From);
                    mailElement.SetAttribute("To", emailSettings.To);
                    mailElement.SetAttribute("Cc", emailSettings.Cc);
                    mailElement.SetAttribute("Bcc", emailSettings.Bcc);
                    mailElement.SetAttribute("Subject", ReplaceMessageNamesWithVariables(emailSettings.Subject));
                    mailElement.SetAttribute("Body", ReplaceMessageNamesWithVariables(emailSettings.Body));

                    // This enum-to-text mapping mirrors the reader, which maps any unknown text
                    // back to normal.
                    if (emailSettings.Importance == SMTPConfiguration.priority.automatic)
                        mailElement.SetAttribute("Importance", "Automatic");
                    else if (emailSettings.Importance == SMTPConfiguration.priority.high)
                        mailElement.SetAttribute("Importance", "High");
                    else if (emailSettings.Importance == SMTPConfiguration.priority.low)
                        mailElement.SetAttribute("Importance", "Low");
                    else
                        mailElement.SetAttribute("Importance", "Normal");
                    // The code page is written in lowercase, and the reader takes the attribute as
                    // it is.
                    mailElement.SetAttribute("Encoding", emailSettings.Codepage.ToString().ToLowerInvariant());

                    configElement.AppendChild(mailElement);

                    //SMTP Server element                    
                    XmlElement smtpElement = doc.CreateElement("SMTP");
                    smtpElement.SetAttribute("Server", emailSettings.Server);
                    // bool.ToString gives "True" or "False". Lowercasing produces "true" or
                    // "false", which the reader compares case-insensitively.
                    smtpElement.SetAttribute("RequiresAuthentication", emailSettings.AuthenticationRequired.ToString().ToLowerInvariant());
                    smtpElement.SetAttribute("User", emailSettings.Username);
                    smtpElement.SetAttribute("Password", Encryption.Encrypt(emailSettings.Password));
                    smtpElement.SetAttribute("Port", emailSettings.Port);
                    configElement.AppendChild(smtpElement);

                    break;

                case TargetItem.ChannelType.Yahoo:
                    YahooConfiguration yahooSettings = target.Configuration as YahooConfiguration;
                    channelElement.SetAttribute("Name", "YahooMessenger");
                    XmlElement yahooConfigElement = doc.CreateElement("Configuration");
                    channelElement.AppendChild(yahooConfigElement);

                    //Yahoo Server element                
                    XmlElement yahooElement = doc.CreateElement("Yahoo");
                    yahooElement.SetAttribute("Server", yahooSettings.Server);
                    yahooElement.SetAttribute("Port", yahooSettings.Port);
                    yahooElement.SetAttribute("User", yahooSettings.Username);
                    yahooElement.SetAttribute("Password", Encryption.Encrypt(yahooSettings.Password));
                    yahooElement.SetAttribute("CustomNetwork", yahooSettings.UsingCustomNetwork.ToString().ToLowerInvariant());
                    yahooConfigElement.AppendChild(yahooElement);

                    XmlElement yahooMessageElement = doc.CreateElement("Message");                   
                    yahooMessageElement.SetAttribute("To", yahooSettings.To);                    
                    yahooMessageElement.SetAttribute("Body", ReplaceMessageNamesWithVariables(yahooSettings.Message));
                    yahooMessageElement.SetAttribute("SMS", yahooSettings.IsMessageSMS.ToString().ToLowerInvariant());

                    yahooConfigElement.AppendChild(yahooMessageElement);
                    break;

                case TargetItem.ChannelType.MSN:
                    MSNConfiguration msnSettings = target.Configuration as MSNConfiguration;
                    channelElement.SetAttribute("Name", "WindowsMessenger");

                    XmlElement msnConfigElement = doc.CreateElement("Configuration");
                    channelElement.AppendChild(msnConfigElement);

                    //MSN Server element                
                    XmlElement msnElement = doc.CreateElement("MSNIM");
                    msnElement.SetAttribute("Server", msnSettings.Server);
                    msnElement.SetAttribute("Screenname", msnSettings.Screenname);
                    msnElement.SetAttribute("User", msnSettings.Username);
                    msnElement.SetAttribute("Password", Encryption.Encrypt(msnSettings.Password));
                    msnElement.SetAttribute("Port", msnSettings.Port);
                    msnElement.SetAttribute("CustomNetwork", msnSettings.UsingCustomNetwork.ToString().ToLowerInvariant());
                    msnConfigElement.AppendChild(msnElement);

                    XmlElement msnMessageElement = doc.CreateElement("Message");
                    msnMessageElement.SetAttribute("To", msnSettings.To);
                    msnMessageElement.SetAttribute("Body", ReplaceMessageNamesWithVariables(msnSettings.Message));
                    msnMessageElement.SetAttribute("SMS", msnSettings.IsMessageSMS.ToString().ToLowerInvariant());
                    
                    msnConfigElement.AppendChild(msnMessageElement);
                    break;

               case TargetItem.ChannelType.AIM:
                    AIMConfiguration aimSettings = target.Configuration as AIMConfiguration;
                    channelElement.SetAttribute("Name", "AOLMessenger");

                    XmlElement aimConfigElement = doc.CreateElement("Configuration");
                    channelElement.AppendChild(aimConfigElement);

                    //AIM Server element                
                    XmlElement aimElement = doc.CreateElement("AIM");
                    aimElement.SetAttribute("User", aimSettings.Username);
                    aimElement.SetAttribute("Password", Encryption.Encrypt(aimSettings.Password));
                    aimConfigElement.AppendChild(aimElement);

                    XmlElement aimMessageElement = doc.CreateElement("Message");
                    aimMessageElement.SetAttribute("To", aimSettings.To);
                    aimMessageElement.SetAttribute("Body", ReplaceMessageNamesWithVariables(aimSettings.Message));
                    aimMessageElement.SetAttribute("SMS", aimSettings.IsMessageSMS.ToString().ToLowerInvariant());

                    aimConfigElement.AppendChild(aimMessageElement);
                    break;

                // EventLog and SystemDatabase channels carry only their name, so no Configuration
                // element is written.
                case TargetItem.ChannelType.EventLog:
                    channelElement.SetAttribute("Name", "EventLog");
                    break;

                case TargetItem.ChannelType.SystemDatabase:
                    channelElement.SetAttribute("Name", "SystemDatabase");
                    break;

                case TargetItem.ChannelType.None:
                default:
                    break;
            }
        }

        /// <summary>
        /// Saves the tree's first root as the target's Filter element. Callers check that the tree
        /// has a root first. The doc argument only creates the new elements.
        /// </summary>
        private void writeXmlFilterData(XmlDocument doc,TargetItem target)
        {
            TreeNode tree = eventFilterTreeView.Nodes[0];
            target.Filters = writeXmlFilterNode(tree,doc);
        }

        /// <summary>
        /// Wraps the node's XML in a Filter element. This is the shape readXmlFilterData and
        /// UpdateBasicEventView expect: exactly one child, the top group.
        /// </summary>
        private XmlElement writeXmlFilterNode(TreeNode node,XmlDocument doc)
        {
            XmlElement filterElement = doc.CreateElement("Filter");         
            filterElement.AppendChild( writeXMLforNode( node, doc ) );         
            return filterElement;
        }

        /// <summary>
        /// Recursively turns a tree node into XML. And and Or groups become FilterGroup elements
        /// with an Operator attribute and their children in tree order; criteria become Criteria
        /// elements. Every node's Tag must hold a FilterItem. The same method serializes nodes for
        /// cut, copy and drag.
        /// </summary>
        private XmlElement writeXMLforNode(TreeNode node, XmlDocument doc)
        {
            XmlElement criteriaElement;            
            if ((node.Tag as FilterItem).GroupType == FilterItem.FilterGroupType.AndGroup)
            {
                criteriaElement = doc.CreateElement("FilterGroup");
                criteriaElement.SetAttribute("Operator", "And");

                //Include each of the child nodes
                foreach (TreeNode childnode in node.Nodes)
                {
                    criteriaElement.AppendChild(this.writeXMLforNode(childnode, doc));            
                }

                return criteriaElement;
            }
            else if ((node.Tag as FilterItem).GroupType == FilterItem.FilterGroupType.OrGroup)
            {
                criteriaElement = doc.CreateElement("FilterGroup");
                criteriaElement.SetAttribute("Operator", "Or");
               
                //Include each of the child nodes
                foreach (TreeNode childnode in node.Nodes)
                {
                    criteriaElement.AppendChild(this.writeXMLforNode(childnode, doc));            
                }

                return criteriaElement;
            }
            else
            {                
                FilterItem filter = node.Tag as FilterItem;
                criteriaElement = doc.CreateElement("Criteria");
                
                //Set Field
                criteriaElement.SetAttribute("Field", filter.Field);

                //Set Condition
                criteriaElement.SetAttribute("Condition", filter.Condition.ToString());

                //Set Values
                string valueList = filter.Value;
                // The enum name written as Condition, such as NotContains, is the same text
                // readXmlForNode matches. Values are split on commas and trimmed: "Error, Warning"
                // gives two Value elements, and an empty value gives one empty Value element.
                string[] vals = valueList.Split(',');
                foreach (string val in vals)
                {
                    string value = val.Trim();
                    XmlElement valueElement = doc.CreateElement("Value");
                    valueElement.InnerText = value;
                    criteriaElement.AppendChild(valueElement);
                }
 
                return criteriaElement;
            }
        }

        /// <summary>
        /// Replaces each {name} in the text with {id} when MessageVariables knows the name; unknown
        /// names stay unchanged. Example: "Job {X} failed" becomes "Job {id} failed", where id is
        /// what NameToVariable returns for X. Scanning stops at a { with no closing }. The text
        /// must not be null, because its Length is read first.
        /// </summary>
        private string ReplaceMessageNamesWithVariables( string messageText)
        {
            //Determine all variables present in the message text (they are of the form {nnnnnnnnn})
            List<string> variableTakenFromText = new List<string>();

            int n = 0;
            int start = 0, end = 0;
            string variableString;
            // Each pass finds the next { from n and the } after it, records the text between them,
            // and continues after the }. Example: "a{b}c{d}" records "b" and then "d". The loop
            // ends when IndexOf finds no further {.
            while ((n < messageText.Length) && (start > -1))
            {
                start = messageText.IndexOf('{', n);
                if (start >= 0)
                {
                    end = messageText.IndexOf('}', start + 1);
                    if (end <= -1)
                    {
                        break;
                    }
                        
                    variableString = messageText.Substring(start + 1, end - start - 1);
                    variableTakenFromText.Add(variableString);
                    n = end + 1;
                }
            }

            //Replace all Variables names with their varId
            string convertedText = messageText;
            foreach (string variable in variableTakenFromText)
            {
                string id = MessageVariables.NameToVariable(variable);
                if (id != null)
                {
                    // String.Replace changes every occurrence. A name found twice is therefore
                    // converted on its first pass, and the second pass finds nothing left to
                    // change.
                    convertedText = convertedText.Replace("{" + variable + '}', "{" + id + '}');
                }
            }
            return convertedText;
        }


        /// <summary>
        /// This method replaces the variable ids in the message text with their names (such as Print Name)
        /// </summary>
        /// <param name="messageText"></param>
        /// <returns></returns>
        private string ReplaceMessageVariablesWithNames(string messageText)
        {
            //Determine all variables present in the message text (they are of the form {nnnnnnnnn})
            List<string> variableTakenFromText = new List<string>();

            int n = 0;
            int start = 0, end = 0;            
            string variableString;
            // Uses the same scan as ReplaceMessageNamesWithVariables. The two must agree so that
            // text survives the round trip between the editor and the stored XML.
            while ((n < messageText.Length) && (start > -1))
            {               
                start = messageText.IndexOf('{', n);
                if (start >= 0)
                {
                    end = messageText.IndexOf('}', start + 1);               
                    if (end <= -1)
                    {
                        break;
                    }
                    
                    variableString = messageText.Substring(start + 1, end - start - 1);
                    variableTakenFromText.Add(variableString);
                    n = end + 1;
                }
            }

            //Replace all Variable Ids with their names
            string convertedText = messageText;
            foreach (string variable in variableTakenFromText)
            {
                // A null name means the braces hold something MessageVariables does not know, so
                // that text is kept as written.
                string name = MessageVariables.TemplateName(variable);
                if (name != null)
                {
                    convertedText = convertedText.Replace("{" + variable + '}', "{" + name + '}');
                }
            }
            return convertedText;
        }


        /// <summary>
        /// Shows the basic or advanced filter view for the current target and refreshes it. If
        /// basic mode is requested but isBasicMessageViewSupported rejects the tree, the view
        /// switches to advanced. That choice is also stored in the target's ViewBasicFilters, so
        /// reselecting the target opens it in advanced view.
        /// </summary>
        private void UpdateMessageView()
        {
            if (_isMessageModeBasic && !isBasicMessageViewSupported())
            {
                _isMessageModeBasic = false;
                _targets[_currentTargetIndex].ViewBasicFilters = _isMessageModeBasic;
            }

            if (_isMessageModeBasic)
            {
                messagesModeButton.Text = EventSystem.Configuration.Properties.Resources.advanced + "  >>";
                messagesAdvancedPanel.Visible = false;
                messagesBasicPanel.Visible = true;
                UpdateBasicEventView();
            }
            else
            {
                messagesModeButton.Text = "<<  " + EventSystem.Configuration.Properties.Resources.basic;
                messagesAdvancedPanel.Visible = true;
                messagesBasicPanel.Visible = false;
                UpdateAdvancedEventView();
            }
        }

        /// <summary>
        /// Gets whether the current filter criteria can be displayed in the basic Message View
        /// </summary>
        /// <returns></returns>
        private bool isBasicMessageViewSupported()
        {
            // Judges the tree in eventFilterTreeView, not the stored Filters element. An empty
            // tree is supported, because the basic view then shows its defaults.
            bool isBasicSupported = true;

            if (eventFilterTreeView.Nodes.Count > 0)
            {
                if ((eventFilterTreeView.Nodes[0].Tag as FilterItem).GroupType == FilterItem.FilterGroupType.OrGroup)
                {
                    isBasicSupported = false;
                }
                else
                {
                    
                    // Only the first root is checked. Basic form means an And root whose children
                    // are all Severity or Category criteria that do not use NotEquals. Example:
                    // Severity Equals "Error, Warning" passes; Severity "Warning" alone, or any
                    // Message.ID criterion, fails.
                    foreach (TreeNode filter in eventFilterTreeView.Nodes[0].Nodes )
                    {
                        //Ensure that filter node is a criteria and not a group
                        if ((filter.Tag as FilterItem).GroupType != FilterItem.FilterGroupType.None)
                        {
                            isBasicSupported = false;
                            break;
                        }

                        FilterItem filterItem = filter.Tag as FilterItem;
                        
                        //Ensure that filter node is for basic Criteria Fields Category or Severity
                        if ((filterItem.Field != "Severity") && (filterItem.Field != "Category"))
                        {
                            isBasicSupported = false;
                            break;
                        }

                        //Ensure that filter node does not use the NotEquals condition
                        if (filterItem.Condition == FilterItem.FilterCondition.NotEquals )
                        {
                            isBasicSupported = false;
                            break;
                        }

                        //A severity selection without Error is only supported in the advanced view
                        if ( filterItem.Field == "Severity" ) 
                        {
                            // Values are compared as whole strings, so only these four spellings
                            // without Error are rejected. The basic view has no button for a
                            // severity selection that leaves out errors.
                            if ((filterItem.Value == "Information") ||
                                (filterItem.Value == "Warning") ||
                                (filterItem.Value == "Warning, Information") ||
                                (filterItem.Value == "Information, Warning"))
                            {
                                isBasicSupported = false;
                                break;
                            }
                        }
                    }

                }
            }

            return isBasicSupported;
        }

        //Update the basic message filter view section
        private void UpdateBasicEventView()
        {
            // While this runs, setting buttons and check states must not write back into the
            // target, so the handlers test this flag. Every control is cleared first so that
            // nothing from the previous target remains.
            _updatingBasicView = true;
            severityErrorsOnlyRadioButton.Checked = false;
            severityErrorsAndWarningsRadioButton.Checked = false;
            severityAllRadioButton.Checked = false;

            for (int x = 0; x < this.filterByCategoryCheckedListBox.Items.Count; x++)
            {
                this.filterByCategoryCheckedListBox.SetItemCheckState(x, CheckState.Unchecked);
            }           

            //Apply filter options if this is targeted.
            bool isTargeted = _targets[_currentTargetIndex].Enabled;
            // A disabled target shows no severity and no categories, and the controls below are
            // disabled.
            enableCheckBoxBasic.CheckState = isTargeted ? CheckState.Checked : CheckState.Unchecked;

            if (isTargeted)
            {
                bool foundSeverityCriteria = false;
                bool foundACategory = false;

                // The view is read from the stored Filter element, not from the tree. Its single
                // child is the top group, whose children are criteria with a Field attribute.
                XmlElement filterTreeXml = _targets[_currentTargetIndex].Filters;

                if (filterTreeXml != null && filterTreeXml.ChildNodes.Count == 1)
                {
                    XmlNode topGroup = filterTreeXml.FirstChild;
                   
                    //Iterate through each Filter Node for the Channel Target
                    foreach (XmlNode filter in topGroup.ChildNodes)
                    {
                        switch (filter.Attributes["Field"].Value)
                        {
                            case "Severity":
                                bool foundInformation = false;
                                bool foundWarning = false;
                                bool foundError = false;
                                //Determine appropriate selection(s) to make based on filter chosen for Severity
                                foreach (XmlNode severityNode in filter.ChildNodes)
                                {
                                    switch (severityNode.InnerText)
                                    {
                                        case "Information":
                                            foundInformation = true;
                                            break;

                                        case "Warning":
                                            foundWarning = true;
                                            break;

                                        case "Error":
                                            foundError = true;
                                            break;

                                          case "All":
                                            foundInformation = true;
                                            foundWarning = true;
                                            foundError = true;
                                            break;

                                        default:
                                            // Unknown Severity Type - do nothing
                                            break;
                                    }
                                }
                                
                                // Severity maps to a button only when Error is among the values.
                                // Error, Warning and Information give All; Error and Warning give
                                // errors and warnings; Error without Warning gives errors only,
                                // whether or not Information is present. Without Error no button
                                // is set here, and the default below applies.
                                if (foundError)
                                {
                                    if (foundWarning)
                                    {
                                        if ( foundInformation)
                                        {
                                            severityAllRadioButton.Checked = true;
                                        }
                                        else
                                        {
                                            severityErrorsAndWarningsRadioButton.Checked = true;
                                        }
                                    }
                                    else
                                    {
                                        severityErrorsOnlyRadioButton.Checked = true;
                                    }
                                    
                                    foundSeverityCriteria = true;
                                }
                                
                                break;
                            case "Category":
                                //Determine appropriate selection(s) to make based on filter chosen for Category
                                int childNodesCount = filter.ChildNodes.Count;
                                string[] categoryValues = null;

                                // A single "All" value checks every category. Otherwise each value
                                // is trimmed and matched exactly against the list, and names not
                                // in the list are skipped. Example: values "A" and "B" check just
                                // those two items.
                                if ((childNodesCount == 1) && (filter.ChildNodes[0].InnerText == "All"))
                                {
                                    int total = filterByCategoryCheckedListBox.Items.Count;
                                    categoryValues = new string[total];
                                    for (int x = 0; x < total; x++)
                                    {
                                        categoryValues[x] = filterByCategoryCheckedListBox.Items[x].ToString();
                                    }
                                }
                                else if (childNodesCount > 0)
                                {
                                    categoryValues = new string[childNodesCount];
                                    for (int x = 0; x < childNodesCount; x++)
                                    {
                                        categoryValues[x] = filter.ChildNodes[x].InnerText;
                                    }
                                }

                                if (categoryValues != null)
                                {
                                    foreach (string raw in categoryValues)
                                    {
                                        string cat = raw.Trim();
                                        int index = filterByCategoryCheckedListBox.FindStringExact(cat);
                                        if (index >= 0)
                                        {
                                            filterByCategoryCheckedListBox.SetItemCheckState(index, CheckState.Checked);
                                        }
                                    }
                                    foundACategory = true;
                                }
                                break;
                            default:
                                //Don't need to do anything in this situation
                                break;
                        }
                    }
                }

                // When no usable severity criterion is found, errors and warnings is shown. This
                // is the same filter BuildBasicViewFilterXML writes for that button.
                if (!foundSeverityCriteria)
                {
                    severityErrorsAndWarningsRadioButton.Checked = true;
                }

                // No Category criterion means every category passes, so all items are checked.
                // BuildBasicViewFilterXML writes no Category criterion when all items are checked,
                // so the two agree.
                if (!foundACategory)
                {
                    for (int x = 0; x < this.filterByCategoryCheckedListBox.Items.Count; x++)
                    {
                        this.filterByCategoryCheckedListBox.SetItemCheckState(x, CheckState.Checked);
                    }
                }
            }            
            
            severityLabel.Enabled = isTargeted;
            severityErrorsOnlyRadioButton.Enabled = isTargeted;
            severityErrorsAndWarningsRadioButton.Enabled = isTargeted;
            severityAllRadioButton.Enabled = isTargeted;
            categoriesLabel.Enabled = isTargeted;
            filterByCategoryCheckedListBox.Enabled = isTargeted;
            _updatingBasicView = false;
        }

        /// <summary>
        /// Shows the advanced tree for the current target. For an enabled target the tree is
        /// rebuilt from the stored filter, which replaces any unsaved edits in it. For a disabled
        /// target the tree is left as it was and only disabled. The flag stops the enabled check
        /// box handler from writing back while its state is set here.
        /// </summary>
        private void UpdateAdvancedEventView()
        {
            _updatingAdvancedView = true;
            bool isTargeted = _targets[_currentTargetIndex].Enabled;
            enableCheckBoxAdvanced.CheckState = isTargeted ? CheckState.Checked : CheckState.Unchecked;
         
            if (isTargeted)
            {
                eventFilterTreeView.Nodes.Clear();
                readXmlFilterData(_targets[_currentTargetIndex].Filters);
            }

            if (eventFilterTreeView.Nodes.Count > 0 && eventFilterTreeView.Nodes[0] != null)
            {
                eventFilterTreeView.Nodes[0].ExpandAll();
            }

            eventSelectionCriteriaLabel.Enabled = isTargeted;
            eventFilterTreeView.Enabled = isTargeted;
            _updatingAdvancedView = false;
        }

        /// <summary>
        /// Rebuilds the list from _targets and tags each item with its target's ID. The list sorts
        /// by name, so item 0 is the alphabetically first target, not necessarily _targets[0].
        /// Selecting it lets the SelectedIndexChanged handler load that target. An empty list
        /// selects nothing.
        /// </summary>
        private void UpdateTargetListView()
        {
            targetListView.Items.Clear();

            for (int i = 0; i < _targets.Count; i++)
            {
                string targetItem = _targets[i].Name.ToString();
                ListViewItem viewItem = new ListViewItem(targetItem);
                viewItem.Tag = _targets[i].ID;
                targetListView.Items.Add(viewItem);
            }

            if (targetListView.Items.Count > 0)
            {
                targetListView.Items[0].Selected = true;
            }            
        }

        /// <summary>
        /// Copies _configuration into the controls of the current channel's setup tabs and decides
        /// which tabs to show: the filters tab always, plus the channel's two setup tabs when the
        /// target is enabled. Setting control values raises their change handlers, which write the
        /// same values back into _configuration. Layout is suspended while the messaging fields are
        /// shown, hidden and filled.
        /// </summary>
        private void UpdateChannelConfigView()
        {
            //Set of tabs to be visible - default is filters only
            List<TabPage> visibleTabs = new List<TabPage>();
            visibleTabs.Add(filtersTab);

            this.messageTableLayoutPanel.SuspendLayout();
            this.messagingAuthenticationTableLayoutPanel.SuspendLayout();

            bool isTargetEnabled = _targets[_currentTargetIndex].Enabled;
            
            if (_configuration is SMTPConfiguration)
            {
                //Update E-mail Setup Tab contents
                SMTPConfiguration emailSettings = _configuration as SMTPConfiguration;
                
                if (isTargetEnabled)
                {
                    visibleTabs.Add(emailSetupTab);
                    visibleTabs.Add(emailServerSetupTab);
                }

                string fromValue = emailSettings.From;
                if (fromValue != null)
                {
                    string[] fromFields = fromValue.Split('<');

                    if (fromFields.Length == 1)
                    {
                        emailFromText.Text = "";
                        emailFromAddressText.Text = fromFields[0];
                    }
                    else
                    {
                        fromFields[1] = fromFields[1].TrimEnd('>');
                        emailFromText.Text = fromFields[0];
                        emailFromAddressText.Text = fromFields[1];
                    }
                }                
                
                emailToText.Text = emailSettings.To;
                emailCcText.Text = emailSettings.Cc;
                emailBccText.Text = emailSettings.Bcc; 
                
                // The enum's numeric value is used as the item index, so it must match the item
                // order set in InitializeView.
                emailImportanceComboBox.SelectedIndex = (int)emailSettings.Importance;                
                
                // CodePageToIndex maps the stored code page to its position in the encoding combo.
                // Selecting it raises the combo's handler, which stores the code page for that
                // name again.
                emailEncodingComboBox.SelectedIndex = CodePageVariables.CodePageToIndex(emailSettings.Codepage);
                
                emailSubjectText.Text = emailSettings.Subject;
                emailBodyText.Text = emailSettings.Body;
                emailServerText.Text = emailSettings.Server;
                
                decimal port;
                // An empty or non-numeric port shows 25. The control's Maximum is 65535, and
                // NumericUpDown throws when Value is set outside Minimum..Maximum.
                emailPortNumericUpDown.Value = Decimal.TryParse(emailSettings.Port, out port) ? port : 25;

                // The user name and password boxes are enabled only when authentication is
                // required, as emailAuthCheckbox_CheckedChanged also does. Their values are loaded
                // either way.
                if (emailSettings.AuthenticationRequired)
                {
                    emailAuthCheckbox.Checked = true;
                    emailUserNameLabel.Enabled = true;
                    emailUserNameText.Enabled = true;
                    emailPasswordLabel.Enabled = true;
                    emailPasswordText.Enabled = true;
                }
                else
                {
                    emailAuthCheckbox.Checked = false;
                    emailUserNameLabel.Enabled = false;
                    emailUserNameText.Enabled = false;
                    emailPasswordLabel.Enabled = false;
                    emailPasswordText.Enabled = false;
                }
                emailUserNameText.Text = emailSettings.Username;
                emailPasswordText.Text = emailSettings.Password;
            }
            else if (_configuration is YahooConfiguration)
            {
                //Update Message Setup Tab contents
                YahooConfiguration yahooSettings = _configuration as YahooConfiguration;

                if (isTargetEnabled)
                {
                    visibleTabs.Add(instantMessageTab);
                    visibleTabs.Add(messagingAuthenticationTab);
                }
                
                // A Yahoo target shows the account warning and the network panel, hides the screen
                // name, and enables the account fields.
                this.messageAccountSettingsWarningLabel.Show();
                
                //Changes for Start - Yahoo Specific Changes
                messageAuthenticationScreenNameLabel.Hide();
                messageAuthenticationScreenNameText.Hide();
                this.messageNetworkSettingsPanel.Show();

                messageAuthenticationServerLabel.Show();
                messageAuthenticationServerText.Show();

                messageAuthenticationPortLabel.Show();
                messageAuthenticationPortNumericUpDown.Show();                
                
                //Enable Authentication Fields
                messageAuthenticationUserNameLabel.Enabled = true;
                messageAuthenticationUserNameText.Enabled = true;
                
                messageAuthenticationPasswordLabel.Enabled = true;
                messageAuthenticationPasswordText.Enabled = true;
                //Changes for End - Yahoo Specific Changes

                //Set Message Fields
                if (yahooSettings.IsMessageSMS)
                {
                    instantMessageToLabel.Text = EventSystem.Configuration.Properties.Resources.eventMessageMobile;
                    // Checking SMS unchecks the IM button in the same panel. The IM button's
                    // CheckedChanged handler then sets the same label and stores IsMessageSMS in
                    // _configuration.
                    instantMessageSendAsSMSRadioButton.Checked = true;
                }
                else
                {
                    instantMessageSendAsIMRadioButton.Checked = true;
                    instantMessageToLabel.Text = EventSystem.Configuration.Properties.Resources.eventMessageTo;
                }

                instantMessageToText.Text = yahooSettings.To;
                instantMessageBodyText.Text = yahooSettings.Message;

                //Set Network Settings
                if (yahooSettings.UsingCustomNetwork)
                {
                    // Checking the custom button unchecks the public one in the same panel, and
                    // the public button's handler writes UsingCustomNetwork back. The Enabled
                    // settings here match what that handler sets.
                    messageCustomNetworkSettingsRadioButton.Checked = true;
                    messageAuthenticationServerLabel.Enabled = true;
                    messageAuthenticationServerText.Enabled = true;
                    messageAuthenticationPortLabel.Enabled = true;
                    messageAuthenticationPortNumericUpDown.Enabled = true;
                }
                else
                {
                    messagePublicNetworkSettingsRadioButton.Checked = true;
                    messageAuthenticationServerLabel.Enabled = false;
                    messageAuthenticationServerText.Enabled = false;
                    messageAuthenticationPortLabel.Enabled = false;
                    messageAuthenticationPortNumericUpDown.Enabled = false;
                }

                //Set Authentication Fields
                messageAuthenticationServerText.Text = yahooSettings.Server;
                
                decimal port;
                // A missing or non-numeric stored port shows 5050. The control's Maximum is 50000,
                // and the Value setter throws for a stored value above it.
                messageAuthenticationPortNumericUpDown.Value = Decimal.TryParse(yahooSettings.Port, out port) ? port : 5050;
                
                // A null user name or password becomes empty text in its box.
                messageAuthenticationUserNameText.Text = yahooSettings.Username != null ? yahooSettings.Username : "";
                messageAuthenticationPasswordText.Text = yahooSettings.Password != null ? yahooSettings.Password : "";

                // A Yahoo target shows no license text, so the panel is emptied and hidden.
                messageLicenseText.Text = "";
                messageLicensePanel.Hide();
            }
            else if (_configuration is MSNConfiguration)
            {
                // An MSN target shows the warning, the screen name field, the network panel and
                // the license text.
                MSNConfiguration msnSettings = _configuration as MSNConfiguration;

                if (isTargetEnabled)
                {
                    visibleTabs.Add(instantMessageTab);
                    visibleTabs.Add(messagingAuthenticationTab);
                }
                
                //Changes for Start - MSN Specific Changes
                this.messageAccountSettingsWarningLabel.Show();

                messageAuthenticationScreenNameLabel.Show();
                messageAuthenticationScreenNameText.Show();
                this.messageNetworkSettingsPanel.Show();

                messageAuthenticationServerLabel.Show();
                messageAuthenticationServerText.Show();

                messageAuthenticationPortLabel.Show();
                messageAuthenticationPortNumericUpDown.Show();
                
                //Enable Authentication Fields
                messageAuthenticationUserNameLabel.Enabled = true;
                messageAuthenticationUserNameText.Enabled = true;
                
                messageAuthenticationPasswordLabel.Enabled = true;
                messageAuthenticationPasswordText.Enabled = true;
                //Changes for End - MSN-Specific Changes

                //Set Message Fields
                if (msnSettings.IsMessageSMS)
                {
                    instantMessageToLabel.Text = EventSystem.Configuration.Properties.Resources.eventMessageMobile;
                    instantMessageSendAsSMSRadioButton.Checked = true;
                }
                else
                {
                    instantMessageSendAsIMRadioButton.Checked = true;
                  
                    instantMessageToLabel.Text = EventSystem.Configuration.Properties.Resources.eventMessageTo;
                }

                instantMessageToText.Text = msnSettings.To;

                instantMessageBodyText.Text = msnSettings.Message;

                //Set Network Settings
                if (msnSettings.UsingCustomNetwork)
                {
                    messageCustomNetworkSettingsRadioButton.Checked = true;
                    messageAuthenticationServerLabel.Enabled = true;
                    messageAuthenticationServerText.Enabled = true;
                    messageAuthenticationPortLabel.Enabled = true;
                    messageAuthenticationPortNumericUpDown.Enabled = true;
                }
                else
                {
                    messagePublicNetworkSettingsRadioButton.Checked = true;
                    messageAuthenticationServerLabel.Enabled = false;
                    messageAuthenticationServerText.Enabled = false;
                    messageAuthenticationPortLabel.Enabled = false;
                    messageAuthenticationPortNumericUpDown.Enabled = false;
                }

                //Set Authentication Fields
                messageAuthenticationServerText.Text = msnSettings.Server;

                messageAuthenticationScreenNameText.Text = msnSettings.Screenname;

                decimal port;
                // A missing or non-numeric stored port shows 5060. A stored value must not exceed
                // the control's Maximum of 50000.
                messageAuthenticationPortNumericUpDown.Value = Decimal.TryParse(msnSettings.Port, out port) ? port : 5060;
                
                messageAuthenticationUserNameText.Text = msnSettings.Username != null ? msnSettings.Username : "";
                messageAuthenticationPasswordText.Text = msnSettings.Password != null ? msnSettings.Password : "";

                messageLicenseText.Lines = msnLicenseInfo;
                messageLicensePanel.Show();
            }
            else if (_configuration is AIMConfiguration)
            {
                //Update Message Setup Tab contents
                AIMConfiguration aimSettings = _configuration as AIMConfiguration;

                if (isTargetEnabled)
                {
                    visibleTabs.Add(instantMessageTab);
                    visibleTabs.Add(messagingAuthenticationTab);
                }
                
                // An AIM target hides the warning, the screen name, the network panel, the server
                // and the port. Only the account, recipient, message and license remain.
                this.messageAccountSettingsWarningLabel.Hide();
                
                //Changes for Start - AIM Specific Changes
                messageAuthenticationScreenNameLabel.Hide();
                messageAuthenticationScreenNameText.Hide();
                this.messageNetworkSettingsPanel.Hide();

                messageAuthenticationServerLabel.Hide();
                messageAuthenticationServerText.Hide();

                messageAuthenticationPortLabel.Hide();
                messageAuthenticationPortNumericUpDown.Hide();                
                
                //Enable Authentication Fields
                messageAuthenticationUserNameLabel.Enabled = true;
                messageAuthenticationUserNameText.Enabled = true;
                
                messageAuthenticationPasswordLabel.Enabled = true;
                messageAuthenticationPasswordText.Enabled = true;
                //Changes for End - AIM Specific Changes

                //Set Message Fields
                if (aimSettings.IsMessageSMS)
                {
                    instantMessageToLabel.Text = EventSystem.Configuration.Properties.Resources.eventMessageMobile;
                    instantMessageSendAsSMSRadioButton.Checked = true;
                }
                else
                {
                    instantMessageSendAsIMRadioButton.Checked = true;
                    instantMessageToLabel.Text = EventSystem.Configuration.Properties.Resources.eventMessageTo;
                }

                instantMessageToText.Text = aimSettings.To;
                instantMessageBodyText.Text = aimSettings.Message;

                //Set Authentication Fields
                messageAuthenticationUserNameText.Text = aimSettings.Username != null ? aimSettings.Username : "";
                messageAuthenticationPasswordText.Text = aimSettings.Password != null ? aimSettings.Password : "";
                messageLicenseText.Lines = aimLicenseInfo;
                messageLicensePanel.Show();
            }

            this.messageTableLayoutPanel.ResumeLayout();
            this.messagingAuthenticationTableLayoutPanel.ResumeLayout();

            // Applied after the fields are filled, so any tabs put back already show this target's
            // values.
            UpdateTabVisibility(visibleTabs);
        }

        /// <summary>
        /// Adds a target under a name no other target uses. SystemDatabase targets are dropped when
        /// that channel is not allowed. A trailing [n] is stripped from the name, and numbering
        /// restarts from the base name.
        /// </summary>
        private void AddTarget(TargetItem newTarget)
        {
            if (newTarget.Type == TargetItem.ChannelType.SystemDatabase && !_isSDSChannelAllowed)
            {
                return;
            }


            //Determine unique name
            string origName = newTarget.Name;

            // Only the first [digits] match is considered, and it is removed only when the name
            // ends with it. Example: "Mail[3]" becomes "Mail", while "A[2]B" is kept as it is.
            Regex regex = new Regex(@"\[\d+\]");

            if (regex.IsMatch(origName))
            {
                string tempRem = regex.Match(origName).ToString();

                if (origName.EndsWith(tempRem))
                {
                    origName = origName.Replace(tempRem, "");
                }
            }

            string currName = origName;
            
            bool isUnique = false;
            int i = 1;

            // Each pass checks every target. A clash raises i and tries base[i], starting at [2].
            // Example: with "Mail" and "Mail[2]" present, adding "Mail" moves to "Mail[2]" and
            // then "Mail[3]", and the next pass finds "Mail[3]" free.
            while (!isUnique)
            {
                isUnique = true;

                foreach (TargetItem target in _targets)
                {
                    if (currName == target.Name)
                    {
                        i++;
                        //Determine if new name exists already - if so, add number starting at 2
                        currName = origName + "[" + i + "]";
                        isUnique = false;
                    }
                }
            }

            newTarget.Name = currName;

            // The target is appended at the end of _targets. UpdateTargetListView shows it in
            // sorted position.
            _targets.Add(newTarget);
        }

        /// <summary>
        /// Turns the basic view's severity button and category checks into a Filter element holding
        /// one And group, and stores it as the current target's filter, replacing the previous one.
        /// It runs on each user severity change, when the mouse leaves a changed category list, on
        /// a mode switch and on OK.
        /// </summary>
        private void BuildBasicViewFilterXML()
        {
            // A disabled target's view shows none of its choices: its stored filter stays.
            if (!_targets[_currentTargetIndex].Enabled)
            {
                return;
            }

            XmlDocument doc = new XmlDocument();
            XmlElement filterElement = doc.CreateElement("Filter");
            
            //Add Severity criteria for messages determined from Basic view of Filters.
            XmlElement criteriaGroupElement = doc.CreateElement("FilterGroup");
            criteriaGroupElement.SetAttribute("Operator", "And");

            // Example: All with two of five categories checked gives a Severity criterion Equals
            // Error, Warning, Information and a Category criterion Equals the two checked names.
            // With no severity button checked, no Severity criterion is written.
            if (severityAllRadioButton.Checked)
            {
                XmlElement errorsAndWarningsElement = doc.CreateElement("Criteria");
                errorsAndWarningsElement.SetAttribute("Field", "Severity");
                errorsAndWarningsElement.SetAttribute("Condition", "Equals");
                XmlElement valueElement = doc.CreateElement("Value");
                valueElement.InnerText = "Error";
                errorsAndWarningsElement.AppendChild(valueElement);
                valueElement = doc.CreateElement("Value");
                valueElement.InnerText = "Warning";
                errorsAndWarningsElement.AppendChild(valueElement);
                valueElement = doc.CreateElement("Value");
                valueElement.InnerText = "Information";
                errorsAndWarningsElement.AppendChild(valueElement);

                criteriaGroupElement.AppendChild(errorsAndWarningsElement);
            }
            else if (severityErrorsOnlyRadioButton.Checked)
            {
                XmlElement errorsOnlyElement = doc.CreateElement("Criteria");
                errorsOnlyElement.SetAttribute("Field", "Severity");
                errorsOnlyElement.SetAttribute("Condition", "Equals");
                XmlElement valueElement = doc.CreateElement("Value");
                valueElement.InnerText = "Error";
                errorsOnlyElement.AppendChild(valueElement);

                criteriaGroupElement.AppendChild(errorsOnlyElement);
            }
            else if (severityErrorsAndWarningsRadioButton.Checked)
            {
                XmlElement InformationErrorsAndWarningsElement = doc.CreateElement("Criteria");
                InformationErrorsAndWarningsElement.SetAttribute("Field", "Severity");
                InformationErrorsAndWarningsElement.SetAttribute("Condition", "Equals");
                XmlElement valueElement = doc.CreateElement("Value");
                valueElement.InnerText = "Error";
                InformationErrorsAndWarningsElement.AppendChild(valueElement);
                valueElement = doc.CreateElement("Value");
                valueElement.InnerText = "Warning";
                InformationErrorsAndWarningsElement.AppendChild(valueElement);

                criteriaGroupElement.AppendChild(InformationErrorsAndWarningsElement);
            }
            
            //Add Category criteria for messages determined from Basic view of Filters - do so only if some specified
            if (filterByCategoryCheckedListBox.CheckedItems.Count != filterByCategoryCheckedListBox.Items.Count)
            {
                // When every category is checked, no Category criterion is written, and
                // UpdateBasicEventView reads that back as all checked. A partial selection writes
                // one criterion listing the checked names.
                if (filterByCategoryCheckedListBox.CheckedItems.Count == 0)
                {
                    //No category checked - the target is disabled
                    _targets[_currentTargetIndex].Enabled = false;
                }
                else
                {
                    XmlElement categoryNameElement = doc.CreateElement("Criteria");
                    categoryNameElement.SetAttribute("Field", "Category");
                    categoryNameElement.SetAttribute("Condition", "Equals");

                    foreach (object category in filterByCategoryCheckedListBox.CheckedItems)
                    {
                        XmlElement valueElement = doc.CreateElement("Value");
                        valueElement.InnerText = category.ToString();
                        categoryNameElement.AppendChild(valueElement);
                    }

                    criteriaGroupElement.AppendChild(categoryNameElement);
                }
            }
            
            filterElement.AppendChild(criteriaGroupElement);
            // When no category is checked, the target is disabled above, but this group, with only
            // its severity criterion, is still stored.
            _targets[_currentTargetIndex].Filters = filterElement;
        }

        /// <summary>
        /// A user change to the enabled box updates the target. The filter view is then refreshed,
        /// which disables or enables its controls, and so are the tabs, which show or hide the
        /// channel setup tabs.
        /// </summary>
        private void enableCheckBoxBasic_CheckedChanged(object sender, EventArgs e)
        {
            if (!_updatingBasicView)
            {
                _targets[_currentTargetIndex].Enabled = enableCheckBoxBasic.Checked;
                UpdateMessageView();
                UpdateChannelConfigView();
            }
        }

        /// <summary>
        /// Same as the basic box. The advanced view also reloads the tree from the stored filter
        /// when the target becomes enabled.
        /// </summary>
        private void enableCheckBoxAdvanced_CheckedChanged(object sender, EventArgs e)
        {
            if (!_updatingAdvancedView)
            {
                _targets[_currentTargetIndex].Enabled = enableCheckBoxAdvanced.Checked;
                UpdateMessageView();
                UpdateChannelConfigView();
            }
        }

        /// <summary>
        /// With nothing selected, the criterion goes into the root group, or into a new And group
        /// that becomes the root of an empty tree. Otherwise it becomes the last child of the
        /// selected node, which the context menu offers only for groups.
        /// </summary>
        private void AddFilterItem(FilterItem filterItem)
        {
            TreeNode node = new TreeNode(filterItem.NodeText);
            node.Tag = filterItem;

            // With nothing selected, the root is selected, so the new criterion joins the root
            // group.
            if (eventFilterTreeView.SelectedNode == null && eventFilterTreeView.Nodes.Count > 0)
            {
                eventFilterTreeView.SelectedNode = eventFilterTreeView.Nodes[0];
            }

            if (eventFilterTreeView.SelectedNode == null)
            {
                TreeNode group = new TreeNode();

                group.Tag = new FilterItem(FilterItem.FilterGroupType.AndGroup);

                group.Text = (group.Tag as FilterItem).NodeText;

                group.Nodes.Add(node);

                group.Expand();

                eventFilterTreeView.Nodes.Add(group);
            }
            else
            {
                eventFilterTreeView.SelectedNode.Nodes.Add(node);
            }
        }

        /// <summary>
        /// Asks for a field, then opens the matching editor. Category, Severity and Message.ID have
        /// their own dialogs, and any other field name uses the generic one. The selected node,
        /// which receives the new criterion, is then expanded to show it.
        /// </summary>
        private void addNewFilterMenuItem_Click(object sender, EventArgs e)
        {
            NewFilterForm child = new NewFilterForm();
            if (child.ShowDialog() == DialogResult.OK)
            {
                string selectedField = child.SelectedField;

                switch (selectedField)
                {                    
                    case "Category":
                        addCategoryFilter();
                        break;
                    case "Severity":
                        addSeverityFilter();
                        break;
                    case "Message.ID":
                        addMessageFilter();
                        break;
                    default:
                        addCustomFilter(selectedField);
                        break;
                }

                if (eventFilterTreeView.SelectedNode != null)
                {
                    eventFilterTreeView.SelectedNode.Expand();
                }
            }
        }

        /// <summary>
        /// The item starts as NotEquals "Error, Warning" and is handed to the dialog. On OK, that
        /// same object is added to the tree.
        /// </summary>
        private void addSeverityFilter()
        {
            FilterItem filterItem = new FilterItem();
            filterItem.Field = "Severity";
            filterItem.Condition = FilterItem.FilterCondition.NotEquals;
            filterItem.Value = "Error, Warning";

            SeverityFilterForm child = new SeverityFilterForm(filterItem);
            if (child.ShowDialog(this) == DialogResult.OK)
            {
               AddFilterItem(filterItem);
            }            
        }

        /// <summary>
        /// Starts as NotEquals "All". The dialog also receives the resource set, which holds the
        /// category names.
        /// </summary>
        private void addCategoryFilter()
        {
            FilterItem filterItem = new FilterItem();
            filterItem.Field = "Category";
            filterItem.Condition = FilterItem.FilterCondition.NotEquals;
            filterItem.Value = "All";
           
            CategoryFilterForm child = new CategoryFilterForm(filterItem, _messagesResx);
            if (child.ShowDialog(this) == DialogResult.OK)
            {                                
              AddFilterItem(filterItem);
            }          
        }

        private void addMessageFilter()
        {
            FilterItem filterItem = new FilterItem();
            filterItem.Field = "Message.ID";
            filterItem.Condition = FilterItem.FilterCondition.Equals;
            filterItem.Value = "All";

            MessageFilterForm child = new MessageFilterForm(filterItem,_messagesResx);
            if (child.ShowDialog(this) == DialogResult.OK)
            {               
              AddFilterItem(filterItem);
            }                       
        }

        /// <summary>
        /// A custom field starts with Equals and an empty value.
        /// </summary>
        private void addCustomFilter(string field)
        {
            FilterItem filterItem = new FilterItem();
            filterItem.Field = field;
            filterItem.Condition = FilterItem.FilterCondition.Equals;
            filterItem.Value = "";

            CustomFilterForm child = new CustomFilterForm(filterItem);
            if (child.ShowDialog(this) == DialogResult.OK)
            {               
                AddFilterItem(filterItem);
            }            
        }

        /// <summary>
        /// Edits a copy, so a cancelled dialog leaves the criterion untouched. On OK the copy's
        /// field, condition and value go back into the item, and the selected node's text is
        /// refreshed. Callers make sure the node being edited is the selected one.
        /// </summary>
        private void EditFilterMenuItem(FilterItem item)
        {

            FilterItem filterCopy = new FilterItem();
            filterCopy.Field = item.Field;
            filterCopy.Condition = item.Condition;
            filterCopy.Value = item.Value;

            DialogResult result = DialogResult.None;

            // The dialog is chosen by the field, in the same way as when adding.
            switch (filterCopy.Field)
            {
                case "Severity":
                    SeverityFilterForm child1 = new SeverityFilterForm(filterCopy);
                    result = child1.ShowDialog(this);
                    break;
                case "Category":
                    CategoryFilterForm child2 = new CategoryFilterForm(filterCopy,_messagesResx);
                    result = child2.ShowDialog(this);
                    break;
                case "Message.ID":
                    MessageFilterForm child3 = new MessageFilterForm(filterCopy,_messagesResx);
                    result = child3.ShowDialog(this);
                    break;
                default:
                    CustomFilterForm child4 = new CustomFilterForm(filterCopy);
                    result = child4.ShowDialog(this);
                    break;
            }
            
            if (result == DialogResult.OK )
            {
                item.Field = filterCopy.Field;
                item.Condition = filterCopy.Condition;
                item.Value = filterCopy.Value;
                eventFilterTreeView.SelectedNode.Text = filterCopy.NodeText;
            }
        }
       
        /// <summary>
        /// Shows only the actions that fit the selected node. With nothing selected: add criterion,
        /// add group and paste. On a group: the And/Or switch, add, cut, copy, paste, delete group
        /// and clear. On a criterion: edit, cut, copy and delete.
        /// </summary>
        private void filterContextMenu_Opening(object sender, CancelEventArgs e)
        {
            if (eventFilterTreeView.SelectedNode == null)
            {
                this.andGroupCriteriaMenuItem.Visible = false;
                this.orGroupCriteriaMenuItem.Visible = false;
                this.addCriteriaMenuSeparator.Visible = false;
                this.addNewCriteriaMenuItem.Visible = true;
                this.addNewGroupCriteriaMenuItem.Visible = true;
                this.editCriteriaMenuItem.Visible = false;
                this.cutMenuSeparator.Visible = true;
                this.cutMenuItem.Visible = false;
                this.copyMenuItem.Visible = false;
                this.pasteMenuItem.Visible = true;
                // Paste is enabled once something has been cut or copied. Because clipboardXML is
                // static, this also holds across targets and form instances.
                if (clipboardXML != null)
                {
                    this.pasteMenuItem.Enabled = true;
                }
                this.deleteCriteriaMenuSeparator.Visible = false;
                this.deleteCriteriaMenuItem.Visible = false;
                this.deleteGroupMenuItem.Visible = false;
                this.clearAllCriteriaMenuItem.Visible = false;
            }
            else if ((eventFilterTreeView.SelectedNode.Tag as FilterItem).GroupType != FilterItem.FilterGroupType.None)
            {
                this.andGroupCriteriaMenuItem.Visible = true;
                this.orGroupCriteriaMenuItem.Visible = true;
                this.addCriteriaMenuSeparator.Visible = true;
                this.addNewCriteriaMenuItem.Visible = true;
                this.addNewGroupCriteriaMenuItem.Visible = true;
                this.editCriteriaMenuItem.Visible = false;
                this.cutMenuSeparator.Visible = true;
                this.cutMenuItem.Visible = true;
                this.copyMenuItem.Visible = true;
                this.pasteMenuItem.Visible = true;
                if (clipboardXML != null)
                {
                    this.pasteMenuItem.Enabled = true;
                }
                this.deleteCriteriaMenuSeparator.Visible = true;
                this.deleteGroupMenuItem.Visible = true;
                this.deleteCriteriaMenuItem.Visible = false;
                this.clearAllCriteriaMenuItem.Visible = true;

                // Checks the menu item that matches the group's current operator.
                if ((eventFilterTreeView.SelectedNode.Tag as FilterItem).GroupType == FilterItem.FilterGroupType.AndGroup)
                {
                    andGroupCriteriaMenuItem.Checked = true;
                    orGroupCriteriaMenuItem.Checked = false;
                }
                else if ((eventFilterTreeView.SelectedNode.Tag as FilterItem).GroupType == FilterItem.FilterGroupType.OrGroup)
                {
                    andGroupCriteriaMenuItem.Checked = false;
                    orGroupCriteriaMenuItem.Checked = true;
                }
                else
                {
                    andGroupCriteriaMenuItem.Checked = false;
                    orGroupCriteriaMenuItem.Checked = false;
                }
            }
            else
            {
                this.andGroupCriteriaMenuItem.Visible = false;
                this.orGroupCriteriaMenuItem.Visible = false;
                this.addCriteriaMenuSeparator.Visible = false;
                this.addNewCriteriaMenuItem.Visible = false;
                this.addNewGroupCriteriaMenuItem.Visible = false;
                this.editCriteriaMenuItem.Visible = true;
                this.cutMenuSeparator.Visible = true;
                this.cutMenuItem.Visible = true;
                this.copyMenuItem.Visible = true;
                this.pasteMenuItem.Visible = false;
                this.deleteCriteriaMenuSeparator.Visible = true;
                this.deleteGroupMenuItem.Visible = false;
                this.deleteCriteriaMenuItem.Visible = true;
                this.clearAllCriteriaMenuItem.Visible = false;
            }
        }

        /// <summary>
        /// Removes the selected node together with any children. The menu shows this only for
        /// criteria, while the Delete key can also reach it.
        /// </summary>
        private void deleteFilterMenuItem_Click(object sender, EventArgs e)
        {
            eventFilterTreeView.SelectedNode.Remove();
        }

        private void editFilterMenuItem_Click(object sender, EventArgs e)
        {
            FilterItem item = eventFilterTreeView.SelectedNode.Tag as FilterItem;
            EditFilterMenuItem(item);
        }

        /// <summary>
        /// Switches the selected group to And in place. Its children stay; only the label and the
        /// menu checks change.
        /// </summary>
        private void andGroupCriteriaMenuItem_Click(object sender, EventArgs e)
        {
            FilterItem filter = eventFilterTreeView.SelectedNode.Tag as FilterItem;
            filter.GroupType = FilterItem.FilterGroupType.AndGroup;
            eventFilterTreeView.SelectedNode.Text = filter.NodeText;
            andGroupCriteriaMenuItem.Checked = true;
            orGroupCriteriaMenuItem.Checked = false;
        }

        /// <summary>
        /// Same as the And item, for Or.
        /// </summary>
        private void orGroupCriteriaMenuItem_Click(object sender, EventArgs e)
        {
            FilterItem filter = eventFilterTreeView.SelectedNode.Tag as FilterItem;
            filter.GroupType = FilterItem.FilterGroupType.OrGroup;
            eventFilterTreeView.SelectedNode.Text = filter.NodeText;
            andGroupCriteriaMenuItem.Checked = false;
            orGroupCriteriaMenuItem.Checked = true;
        }

        /// <summary>
        /// Adds an empty And group under the root when nothing is selected, as the new root of an
        /// empty tree, or under the selected group.
        /// </summary>
        private void addNewGroupCriteriaMenuItem_Click(object sender, EventArgs e)
        {
            if (eventFilterTreeView.SelectedNode == null && eventFilterTreeView.Nodes.Count > 0)
            {
                eventFilterTreeView.SelectedNode = eventFilterTreeView.Nodes[0];
            }

            FilterItem groupItem = new FilterItem(FilterItem.FilterGroupType.AndGroup);
            TreeNode groupNode = new TreeNode(groupItem.NodeText);
            groupNode.Tag = groupItem;

            if (eventFilterTreeView.SelectedNode == null)
            {
                eventFilterTreeView.Nodes.Add(groupNode);
            }
            else
            {
                eventFilterTreeView.SelectedNode.Nodes.Add(groupNode);
                eventFilterTreeView.SelectedNode.Expand();
            }
        }

        /// <summary>
        /// Removes all children of the selected group but keeps the group itself.
        /// </summary>
        private void clearAllCriteriaMenuItem_Click(object sender, EventArgs e)
        {
            clearGroupChildren(eventFilterTreeView.SelectedNode);
        }

        /// <summary>
        /// Leaves _eventRouterXML unchanged, so GetXml still returns the original document.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Saves the current target's filter from whichever view is shown, then rebuilds the
        /// document from every target. Other targets were saved when the selection left them or, in
        /// basic mode, each time one of their controls changed.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;

            if (_targets.Count > 0)
            {
                if (!_isMessageModeBasic)
                {
                    if (eventFilterTreeView.Nodes.Count > 0 && eventFilterTreeView.Nodes[0] != null)
                    {
                        // An advanced tree with a root becomes the filter; an empty tree clears
                        // it.
                        writeXmlFilterData(new XmlDocument(), _targets[_currentTargetIndex]);
                    }
                    else
                    {
                        _targets[_currentTargetIndex].ClearFilters();
                    }
                }
                else
                {
                    BuildBasicViewFilterXML();
                }
            }

            // Runs even with no targets, giving an EventRouting root with no Target elements.
            UpdateXml();

            Close();
        }

        /// <summary>
        /// Saves the outgoing target's tree, finds the newly selected target by ID, and loads its
        /// filter, view mode and settings. Copy and rename are disabled for EventLog and
        /// SystemDatabase targets.
        /// </summary>
        private void targetListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // _currentTargetIndex still names the previous target here, so the tree is saved into
            // it. Basic mode needs no save, because its controls write the filter as they change.
            if (!_isMessageModeBasic)
            {
                if (eventFilterTreeView.Nodes.Count > 0 && eventFilterTreeView.Nodes[0] != null)
                {
                    writeXmlFilterData(new XmlDocument(), _targets[_currentTargetIndex]);
                }
                else
                {
                    _targets[_currentTargetIndex].ClearFilters();
                }
            }

            // With MultiSelect off, a count other than one means the selection was cleared. In
            // that case only the button states below are updated.
            if (targetListView.SelectedIndices.Count == 1)
            {
                // The tag holds the target's ID. The list is sorted, so the item's index cannot be
                // used to find the target.
                int collectionIndex = Int32.Parse(targetListView.SelectedItems[0].Tag.ToString());

                for (int i = 0; i < _targets.Count; i++)
                {
                    if (collectionIndex == _targets[i].ID)
                    {
                        _currentTargetIndex = i;
                        break;
                    }
                }

                // The tree is rebuilt from the stored filter before the mode is restored, because
                // UpdateMessageView judges the tree when deciding whether the basic view is
                // possible.
                eventFilterTreeView.Nodes.Clear();
                readXmlFilterData(_targets[_currentTargetIndex].Filters);

                _isMessageModeBasic = _targets[_currentTargetIndex].ViewBasicFilters;
                UpdateMessageView();
                // _configuration must be set before UpdateChannelConfigView, because the control
                // updates there raise handlers that write into it.
                _configuration = _targets[_currentTargetIndex].Configuration;
                UpdateChannelConfigView();
            }
            
            if (_targets[_currentTargetIndex].Type == TargetItem.ChannelType.EventLog || _targets[_currentTargetIndex].Type == TargetItem.ChannelType.SystemDatabase)
            {
                copyTargetMenuItem.Enabled = false;
                targetListCopyToolStripButton.Enabled = false;
                renameTargetMenuItem.Enabled = false;
            }
            else
            {
                copyTargetMenuItem.Enabled = true;
                targetListCopyToolStripButton.Enabled = true;
                renameTargetMenuItem.Enabled = true;
            }
        }
               
        /// <summary>
        /// Enables the credential fields to match the box and stores the choice. The user name and
        /// password keep their values while disabled.
        /// </summary>
        private void emailAuthCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            bool isChecked = emailAuthCheckbox.Checked;
            emailUserNameLabel.Enabled = isChecked;
            emailPasswordLabel.Enabled = isChecked;
            emailUserNameText.Enabled = isChecked;
            emailPasswordText.Enabled = isChecked;
            (_configuration as SMTPConfiguration).AuthenticationRequired = isChecked;
        }

        private void emailFromText_TextChanged(object sender, EventArgs e)
        {
            string format = "{0}<{1}>";
            format = String.Format(format, emailFromText.Text, emailFromAddressText.Text);
            
            (_configuration as SMTPConfiguration).From = format;
        }

        private void emailToText_TextChanged(object sender, EventArgs e)
        {
            (_configuration as SMTPConfiguration).To = emailToText.Text;
        }

        /// <summary>
        /// Lets the user pick contacts and appends them to the To text. If any text in the box is
        /// selected, the whole existing text is replaced rather than appended to. The TextChanged
        /// handler then stores the result.
        /// </summary>
        private void emailToSelectButton_Click(object sender, EventArgs e)
        {
            ContactBrowser browser = new ContactBrowser();
            browser.MultiSelect = true;
            if (browser.Browse())
            {
                if (emailToText.SelectionLength > 0)
                {
                    emailToText.Text = "";
                }
                emailToText.Text = browser.GetAppendedAddresses(emailToText.Text);
            }
        }

        private void emailCcText_TextChanged(object sender, EventArgs e)
        {
            (_configuration as SMTPConfiguration).Cc = emailCcText.Text;
        }

        /// <summary>
        /// Same as the To button, for Cc.
        /// </summary>
        private void emailCcSelectButton_Click(object sender, EventArgs e)
        {
            ContactBrowser browser = new ContactBrowser();
            browser.MultiSelect = true;
            if (browser.Browse())
            {
                if (emailCcText.SelectionLength > 0)
                {
                    emailCcText.Text = "";
                }
                emailCcText.Text = browser.GetAppendedAddresses(emailCcText.Text);
            }
        }

        private void emailBccText_TextChanged(object sender, EventArgs e)
        {
            (_configuration as SMTPConfiguration).Bcc = emailBccText.Text;
        }

        /// <summary>
        /// Same as the To button, for Bcc.
        /// </summary>
        private void emailBccSelectButton_Click(object sender, EventArgs e)
        {
            ContactBrowser browser = new ContactBrowser();
            browser.MultiSelect = true;
            if (browser.Browse())
            {
                if (emailBccText.SelectionLength > 0)
                {
                    emailBccText.Text = "";
                }
                emailBccText.Text = browser.GetAppendedAddresses(emailBccText.Text);
            }
        }

        private void emailSubjectText_TextChanged(object sender, EventArgs e)
        {
            (_configuration as SMTPConfiguration).Subject = emailSubjectText.Text;
        }

        /// <summary>
        /// Maps the displayed text back to the enum by comparing it with the same resource strings
        /// InitializeView added. Text that matches none of the three, including the normal item,
        /// gives normal.
        /// </summary>
        private void emailImportanceCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (emailImportanceComboBox.Text == EventSystem.Configuration.Properties.Resources.eventEmailImportanceAutomatic)
                (_configuration as SMTPConfiguration).Importance = SMTPConfiguration.priority.automatic;
            else if (emailImportanceComboBox.Text == EventSystem.Configuration.Properties.Resources.eventEmailImportanceHigh)
                (_configuration as SMTPConfiguration).Importance = SMTPConfiguration.priority.high;
            else if (emailImportanceComboBox.Text == EventSystem.Configuration.Properties.Resources.eventEmailImportanceLow)
                (_configuration as SMTPConfiguration).Importance = SMTPConfiguration.priority.low;
            else
                (_configuration as SMTPConfiguration).Importance = SMTPConfiguration.priority.normal;
        }

        /// <summary>
        /// Stores the code page looked up from the displayed encoding name.
        /// </summary>
        private void emailEncodingComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            (_configuration as SMTPConfiguration).Codepage = CodePageVariables.NameToCodepage(emailEncodingComboBox.Text);
        }

        private void emailBodyText_TextChanged(object sender, EventArgs e)
        {
            (_configuration as SMTPConfiguration).Body = emailBodyText.Text;
        }

        private void emailServerText_TextChanged(object sender, EventArgs e)
        {
            (_configuration as SMTPConfiguration).Server = emailServerText.Text;
        }

        private void emailUserNameText_TextChanged(object sender, EventArgs e)
        {
            (_configuration as SMTPConfiguration).Username = emailUserNameText.Text;
        }

        private void emailPasswordText_TextChanged(object sender, EventArgs e)
        {
            (_configuration as SMTPConfiguration).Password = emailPasswordText.Text;
        }

        /// <summary>
        /// The decimal value is stored as text, for example "25", matching the string Port read
        /// from XML.
        /// </summary>
        private void emailPortNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            (_configuration as SMTPConfiguration).Port = emailPortNumericUpDown.Value.ToString();
        }

        /// <summary>
        /// Opens the variable picker and inserts the chosen name at the caret of the given box.
        /// Setting Text raises TextChanged, so the change reaches _configuration. The box is also
        /// remembered in _currentTextBox.
        /// </summary>
        private void InsertVariable(TextBox textBox)
        {
            InsertVariableForm variableBox = new InsertVariableForm();

            _currentTextBox = textBox;
            if (variableBox.ShowDialog() == DialogResult.OK)
            {
                string toInsert = variableBox.SelectedName;
                // SelectionStart is the caret position. With text selected it is the start of the
                // selection, and the selected text is kept, not replaced.
                int caretPos = _currentTextBox.SelectionStart;
                _currentTextBox.Text = _currentTextBox.Text.Insert(caretPos, toInsert);
            }
        }

        private void emailSubjectInsertButton_Click(object sender, EventArgs e)
        {
            InsertVariable(emailSubjectText);
        }

        private void emailBodyInsertButton_Click(object sender, EventArgs e)
        {
            InsertVariable(emailBodyText);
        }

        /// <summary>
        /// Offers the channels that may still be added, creates a target with default settings for
        /// the chosen one, and adds it under a unique name. EventLog and SystemDatabase are each
        /// offered only while no such target exists, and SystemDatabase only when allowed.
        /// </summary>
        private void addTargetMenuItem_Click(object sender, EventArgs e)
        {
            NewTargetForm child = new NewTargetForm();

            bool showEventLog = true;
            bool showSystemDatabase = true;
            foreach (TargetItem target in _targets)
            {
                if (target.Type == TargetItem.ChannelType.EventLog)
                {
                    showEventLog = false;
                }
                else if (target.Type == TargetItem.ChannelType.SystemDatabase)
                {
                    showSystemDatabase = false;
                }
            }
            if (!_isSDSChannelAllowed)
            {
                showSystemDatabase = false;
            }
            child.ShowEventLog(showEventLog);
            child.ShowSystemDatabase(showSystemDatabase);

            if (child.ShowDialog() == DialogResult.OK)
            {
                TargetItem target = new TargetItem();
                string channel = child.ChosenChannel;
                TargetItem.ChannelType type = TargetItem.ChannelType.None;
                object newConfig = null;
                string name = "";

                // The chosen channel is identified by its display string, which also becomes the
                // target's base name. A second target of the same channel therefore gets a [2]
                // suffix from AddTarget.
                if (channel == EventSystem.Configuration.Properties.Resources.eventChannelEMailSMTP)
                {
                    newConfig = new SMTPConfiguration();
                    type = TargetItem.ChannelType.SMTP;
                    name = EventSystem.Configuration.Properties.Resources.eventChannelEMailSMTP;
                }                
                else if (channel == EventSystem.Configuration.Properties.Resources.eventChannelYahoo)
                {
                    newConfig = new YahooConfiguration();
                    type = TargetItem.ChannelType.Yahoo;
                    name = EventSystem.Configuration.Properties.Resources.eventChannelYahoo;
                }
                else if (channel == EventSystem.Configuration.Properties.Resources.eventChannelMSN)
                {
                    newConfig = new MSNConfiguration();
                    type = TargetItem.ChannelType.MSN;
                    name = EventSystem.Configuration.Properties.Resources.eventChannelMSN;
                }
                else if (channel == EventSystem.Configuration.Properties.Resources.eventChannelAIM)
                {
                    newConfig = new AIMConfiguration();
                    type = TargetItem.ChannelType.AIM;
                    name = EventSystem.Configuration.Properties.Resources.eventChannelAIM;
                }
                else if (channel == EventSystem.Configuration.Properties.Resources.eventChannelLog)
                {
                    newConfig = null;
                    type = TargetItem.ChannelType.EventLog;
                    name = EventSystem.Configuration.Properties.Resources.eventChannelLog;
                }
                else if (channel == EventSystem.Configuration.Properties.Resources.eventChannelSystemDatabase)
                {
                    newConfig = null;
                    type = TargetItem.ChannelType.SystemDatabase;
                    name = EventSystem.Configuration.Properties.Resources.eventChannelSystemDatabase;
                }

                target.Name = name;
                target.Type = type;
                target.Configuration = newConfig;

                // AddTarget drops a SystemDatabase target when that channel is not allowed, but
                // the dialog did not offer it in that case.
                AddTarget(target);

                // The rebuilt list selects its first item, which is not necessarily the new
                // target.
                UpdateTargetListView();
            }
        }

        /// <summary>
        /// Asks for confirmation, with No as the default button, then removes the current target.
        /// The toolbar delete button and the Delete key call this too. An empty list returns at
        /// once.
        /// </summary>
        private void deleteTargetMenuItem_Click(object sender, EventArgs e)
        {
            if (_targets.Count == 0)
            {
                return;
            }
            string msg = string.Format(EventSystem.Configuration.Properties.Resources.targetDeleteConfirmation, _targets[_currentTargetIndex].Name);
            string caption = EventSystem.Configuration.Properties.Resources.targetDeleteConfirmationTitle;
            if (MessageBox.Show(this, msg, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                _targets.RemoveAt(_currentTargetIndex);
                // The tree still shows the deleted target: it must not be written to another one
                // when the list selects its first target.
                _isMessageModeBasic = true;
                _currentTargetIndex = 0;
                UpdateTargetListView();
                eventFilterTreeView.Nodes.Clear();

                List<TabPage> visibleTabs = new List<TabPage>();
                visibleTabs.Add(filtersTab);
                UpdateTabVisibility(visibleTabs);
            }
        }

        /// <summary>
        /// Adds a copy of the current target, built by the TargetItem constructor that takes a
        /// target, and selects it. AddTarget numbers the copy. Example: copying "Mail[2]" while
        /// "Mail" and "Mail[2]" exist gives "Mail[3]".
        /// </summary>
        private void copyTargetMenuItem_Click(object sender, EventArgs e)
        {
            if (_targets.Count == 0)
            {
                return;
            }
            TargetItem newTarget = _targets[_currentTargetIndex];

            TargetItem copy = new TargetItem(newTarget);
            AddTarget(copy);
            UpdateTargetListView();

            // The copy is found by name because AddTarget may have renamed it. Selecting it lets
            // the SelectedIndexChanged handler load it into the tabs.
            foreach (ListViewItem item in targetListView.Items)
            {
                if (item.Text == copy.Name)
                {
                    item.Selected = true;
                }
            }
        }

        /// <summary>
        /// Stores the recipient text in whichever messaging configuration is current. Nothing is
        /// written for other configurations.
        /// </summary>
        private void instantMessageToText_TextChanged(object sender, EventArgs e)
        {
            if (_configuration is YahooConfiguration)
            {
                (_configuration as YahooConfiguration).To = instantMessageToText.Text;
            }
            else if (_configuration is MSNConfiguration)
            {
                (_configuration as MSNConfiguration).To = instantMessageToText.Text;
            }
            else if (_configuration is AIMConfiguration)
            {
                (_configuration as AIMConfiguration).To = instantMessageToText.Text;
            }
        }

        /// <summary>
        /// Keeps focus in the recipient box while it lists the account's own user name, for Yahoo
        /// and MSN targets. AIM targets skip the check.
        /// </summary>
        private void instantMessageToText_Validating(object sender, CancelEventArgs e)
        {
            string sender2 = null;

            string recipient = instantMessageToText.Text;

            if (_configuration is AIMConfiguration) 
            {                                
                return;                        
            }
            
            if (_configuration is YahooConfiguration)
            {
                sender2 = (_configuration as YahooConfiguration).Username;
            }
            else if (_configuration is MSNConfiguration)
            {
                sender2 = (_configuration as MSNConfiguration).Username;
            }

            if (isSenderARecipient(sender2, recipient))
            {
                MessageBox.Show(EventSystem.Configuration.Properties.Resources.senderIsRecipientWarning, EventSystem.Configuration.Properties.Resources.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Cancelling Validating keeps focus in the box until the recipient is changed.
                e.Cancel = true;                
            }  
        }

        private void instantMessageBodyText_TextChanged(object sender, EventArgs e)
        {
            if (_configuration is YahooConfiguration)
            {
                (_configuration as YahooConfiguration).Message = instantMessageBodyText.Text;                
            }
            else if (_configuration is MSNConfiguration)
            {
                (_configuration as MSNConfiguration).Message = instantMessageBodyText.Text;
            }
            else if (_configuration is AIMConfiguration)
            {
                (_configuration as AIMConfiguration).Message = instantMessageBodyText.Text;
            }
        }

        private void instantMessageBodyInsertButton_Click(object sender, EventArgs e)
        {
            InsertVariable(instantMessageBodyText);
        }

        private void messageAuthenticationUserNameText_TextChanged(object sender, EventArgs e)
        {
            if (_configuration is YahooConfiguration)
            {
                (_configuration as YahooConfiguration).Username = messageAuthenticationUserNameText.Text;                
            }
            else if (_configuration is MSNConfiguration)
            {
                (_configuration as MSNConfiguration).Username = messageAuthenticationUserNameText.Text;
            }
            else if (_configuration is AIMConfiguration)
            {
                (_configuration as AIMConfiguration).Username = messageAuthenticationUserNameText.Text;
            }
        }

        /// <summary>
        /// The reverse check: the account user name may not appear among the current recipients.
        /// AIM targets skip it here too.
        /// </summary>
        private void messageAuthenticationUserNameText_Validating(object sender, CancelEventArgs e)
        {
            string sender2 = messageAuthenticationUserNameText.Text;
            string recipient = null;
            if (_configuration is AIMConfiguration)
            {
                return;
            }
            


            if (_configuration is YahooConfiguration)
            {
                recipient = (_configuration as YahooConfiguration).To;
            }
            else if (_configuration is MSNConfiguration)
            {
                recipient = (_configuration as MSNConfiguration).To;
            }

            if (isSenderARecipient(sender2, recipient))
            {
                MessageBox.Show(EventSystem.Configuration.Properties.Resources.senderIsRecipientWarning, EventSystem.Configuration.Properties.Resources.error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
            }
        }

        //Checks if sender is listed within recipient list containing one or more semi-colon delimited fields
        private bool isSenderARecipient(string sender, string rawRecipients)
        {
            // Example: sender "me" with recipients "you; me " gives true, because each part is
            // trimmed. The match is case-sensitive, so "Me" gives false. An empty or null sender
            // or recipient list gives false.
            bool isRecipient = false;

            if ((!String.IsNullOrEmpty(sender)) && (!String.IsNullOrEmpty(rawRecipients)))
            {                
                string[] recipients = rawRecipients.Split(';');
                foreach (String recipient in recipients)
                {
                    if (recipient.Trim() == sender.Trim())
                    {
                        isRecipient = true;
                        break;
                    }
                }
            }

            return isRecipient;
        }

        private void messageAuthenticationPasswordText_TextChanged(object sender, EventArgs e)
        {
            if (_configuration is YahooConfiguration)
            {
                (_configuration as YahooConfiguration).Password = messageAuthenticationPasswordText.Text;                
            }
            else if (_configuration is MSNConfiguration)
            {
                (_configuration as MSNConfiguration).Password = messageAuthenticationPasswordText.Text;
            }
            else if (_configuration is AIMConfiguration)
            {
                (_configuration as AIMConfiguration).Password = messageAuthenticationPasswordText.Text;
            }
        }

        /// <summary>
        /// Only MSN targets have a screen name.
        /// </summary>
        private void messageAuthenticationScreenNameText_TextChanged(object sender, EventArgs e)
        {
            if (_configuration is MSNConfiguration)
            {
                (_configuration as MSNConfiguration).Screenname = messageAuthenticationScreenNameText.Text;
            }
        }

        /// <summary>
        /// Server and port exist only for Yahoo and MSN targets; AIM targets hide these fields.
        /// </summary>
        private void messageAuthenticationServerText_TextChanged(object sender, EventArgs e)
        {
            if (_configuration is YahooConfiguration)
            {
                (_configuration as YahooConfiguration).Server = messageAuthenticationServerText.Text;
            }
            else if (_configuration is MSNConfiguration)
            {
                (_configuration as MSNConfiguration).Server = messageAuthenticationServerText.Text;
            }
        }

        private void messageAuthenticationPortNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (_configuration is YahooConfiguration)
            {
                (_configuration as YahooConfiguration).Port = messageAuthenticationPortNumericUpDown.Value.ToString();
            }
            else if (_configuration is MSNConfiguration)
            {
                (_configuration as MSNConfiguration).Port = messageAuthenticationPortNumericUpDown.Value.ToString();
            }
        }
      
        /// <summary>
        /// Saves the current view into the target, then switches between basic and advanced. If the
        /// tree cannot be shown in basic form, the user is warned. No keeps the current view; Yes
        /// clears the target's filter and opens the basic view with its defaults.
        /// </summary>
        private void messagesModeButton_Click(object sender, EventArgs e)
        {
            if (!_isMessageModeBasic)
            {
                if (eventFilterTreeView.Nodes.Count > 0 && eventFilterTreeView.Nodes[0] != null)
                {
                    // Filters is replaced with the tree as it stands; an empty tree clears it.
                    _targets[_currentTargetIndex].Filters = writeXmlFilterNode(eventFilterTreeView.Nodes[0], new XmlDocument());
                }
                else
                {
                    _targets[_currentTargetIndex].ClearFilters();
                }
            }
            else
            {
                // From basic mode the filter is rebuilt from the controls. UpdateAdvancedEventView
                // then loads the tree from this filter.
                BuildBasicViewFilterXML();
            }

            bool isBasicSupported = isBasicMessageViewSupported();

            if (!isBasicSupported)
            {
                if (MessageBox.Show(EventSystem.Configuration.Properties.Resources.filterAdvancedViewWarning, EventSystem.Configuration.Properties.Resources.warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return;
                }

                eventFilterTreeView.Nodes.Clear();
                _targets[_currentTargetIndex].ClearFilters();
                _isMessageModeBasic = true;
                // The mode is stored on the target, so selecting the target again restores this
                // view.
                _targets[_currentTargetIndex].ViewBasicFilters = _isMessageModeBasic;
            }
            else
            {
                _isMessageModeBasic = !_isMessageModeBasic;
                _targets[_currentTargetIndex].ViewBasicFilters = _isMessageModeBasic;
            }

            UpdateMessageView();
        }

        /// <summary>
        /// Resets the change flag. Only category changes made while the mouse is over the list are
        /// built when it leaves.
        /// </summary>
        private void filterByCategoryCheckedListBox_MouseEnter(object sender, EventArgs e)
        {
            _filterByCategoryCheckedStateChanged = false;
        }

        /// <summary>
        /// Check states set by UpdateBasicEventView do not count as user changes.
        /// </summary>
        private void filterByCategoryCheckedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!_updatingBasicView)
            {
                _filterByCategoryCheckedStateChanged = true;
            }
        }

        /// <summary>
        /// Builds the filter once for all category changes made during this visit of the mouse.
        /// </summary>
        private void filterByCategoryCheckedListBox_MouseLeave(object sender, EventArgs e)
        {
            if (_filterByCategoryCheckedStateChanged)
            {
                BuildBasicViewFilterXML();
                _filterByCategoryCheckedStateChanged = false;
            }
        }

        /// <summary>
        /// Raised both when this button gains its check and when it loses it. Gaining builds the
        /// filter; losing records the button as the one to return to if All is refused.
        /// </summary>
        private void typeErrorsOnlyRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (!_updatingBasicView)
            {
                if (severityErrorsOnlyRadioButton.Checked)
                {
                    BuildBasicViewFilterXML();
                }
                else
                {
                    previouslyCheckedButton = severityErrorsOnlyRadioButton;
                }
            }
        }

        /// <summary>
        /// Same as the errors-only handler, for the errors-and-warnings button.
        /// </summary>
        private void typeErrorsAndWarningsRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (!_updatingBasicView)
            {
                if (severityErrorsAndWarningsRadioButton.Checked)
                {
                    BuildBasicViewFilterXML();
                }
                else
                {
                    previouslyCheckedButton = severityErrorsAndWarningsRadioButton;
                }
            }
        }

        /// <summary>
        /// Selecting All for a target that is not SystemDatabase, while the job category
        /// (Resources.job) is checked, asks for confirmation. No puts the check back on
        /// previouslyCheckedButton, and that button's own handler then builds the filter. Yes, or
        /// no job category, builds the filter with All.
        /// </summary>
        private void typeAllMessagesRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (!_updatingBasicView && severityAllRadioButton.Checked)
            {
                if (_targets[_currentTargetIndex].Type != TargetItem.ChannelType.SystemDatabase)
                {
                    bool containsJobCategory = false;
                    foreach (Object category in filterByCategoryCheckedListBox.CheckedItems)
                    {
                        if (category.ToString() == EventSystem.Configuration.Properties.Resources.job)
                        {
                            containsJobCategory = true;
                            break;
                        }
                    }

                    bool showQuestion = true;
                    if (containsJobCategory)
                    {
                        DialogResult dr = MessageBox.Show(EventSystem.Configuration.Properties.Resources.excessiveAlertsWarning, EventSystem.Configuration.Properties.Resources.warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (dr == DialogResult.No)
                        {
                            showQuestion = false;
                        }
                    }

                    if (showQuestion)
                    {
                        BuildBasicViewFilterXML();
                    }
                    else
                    {
                        previouslyCheckedButton.Checked = true;
                    }
                }
                else
                {
                    BuildBasicViewFilterXML();
                }
            }
        }

        /// <summary>
        /// The SMS button has no handler, so this one runs on both transitions of the IM button. It
        /// sets the label and IsMessageSMS for the current messaging type: IM checked means a
        /// normal message; unchecked means SMS with the mobile-number label.
        /// </summary>
        private void instantMessageSendAsIMRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            switch (_targets[_currentTargetIndex].Type)
            {
                case TargetItem.ChannelType.AIM:
                    if (this.instantMessageSendAsIMRadioButton.Checked)
                    {
                        instantMessageToLabel.Text = EventSystem.Configuration.Properties.Resources.eventMessageTo;
                        (_configuration as AIMConfiguration).IsMessageSMS = false;
                    }
                    else
                    {
                        instantMessageToLabel.Text = EventSystem.Configuration.Properties.Resources.eventMessageMobile;
                        (_configuration as AIMConfiguration).IsMessageSMS = true;
                    }
                    break;

                case TargetItem.ChannelType.MSN:
                    if (this.instantMessageSendAsIMRadioButton.Checked)
                    {
                        instantMessageToLabel.Text = EventSystem.Configuration.Properties.Resources.eventMessageTo;
                        (_configuration as MSNConfiguration).IsMessageSMS = false;
                    }
                    else
                    {
                        instantMessageToLabel.Text = EventSystem.Configuration.Properties.Resources.eventMessageMobile;
                        (_configuration as MSNConfiguration).IsMessageSMS = true;
                    }
                    break;

                case TargetItem.ChannelType.Yahoo:
                    if (this.instantMessageSendAsIMRadioButton.Checked)
                    {
                        instantMessageToLabel.Text = EventSystem.Configuration.Properties.Resources.eventMessageTo;
                        (_configuration as YahooConfiguration).IsMessageSMS = false;
                    }
                    else
                    {
                        instantMessageToLabel.Text = EventSystem.Configuration.Properties.Resources.eventMessageMobile;
                        (_configuration as YahooConfiguration).IsMessageSMS = true;
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Starts in-place editing of the selected item. AfterLabelEdit checks the result.
        /// </summary>
        private void renameTargetMenuItem_Click(object sender, EventArgs e)
        {
            if (targetListView.SelectedItems.Count > 0)
            {
                targetListView.Items[targetListView.SelectedItems[0].Index].BeginEdit();
            }
        }

        /// <summary>
        /// Cancels editing only for an item whose text equals the EventLog channel's display name.
        /// </summary>
        private void targetListView_BeforeLabelEdit(object sender, LabelEditEventArgs e)
        {
            if (targetListView.Items[e.Item].Text == EventSystem.Configuration.Properties.Resources.eventChannelLog)
            {
                e.CancelEdit = true;
            }
        }

        /// <summary>
        /// Accepts a new name only when it is not blank and matches no item's text exactly,
        /// comparing case-sensitively, then renames the current target. A null Label, which
        /// ListView passes when the edit is cancelled, is rejected.
        /// </summary>
        private void targetListView_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            e.CancelEdit = false;
                      
            if (e.Label != null && e.Label.Length > 0)
            {
                if (e.Label.Trim() != "")
                {
                    //Check that name does not create a duplicate
                    bool isDuplicate = false;
                    foreach (ListViewItem item in targetListView.Items)
                    {
                        if (e.Label == item.Text)
                        {
                            isDuplicate = true;
                            break;
                        }
                    }

                    if (isDuplicate)
                    {
                        e.CancelEdit = true;
                        MessageBox.Show("Duplicate target names are not allowed", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // The name is stored untrimmed. The rename goes to the current target,
                        // which is the selected item being edited.
                        _targets[_currentTargetIndex].Name = e.Label;
                    }
                }
                else
                {
                    e.CancelEdit = true;
                    MessageBox.Show("Invalid target name", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            else
            {
                e.CancelEdit = true;
            }
        }

        /// <summary>
        /// The custom button has no handler, so this runs on both transitions. For Yahoo and MSN
        /// targets, public network disables server and port and clears UsingCustomNetwork; custom
        /// enables them and sets it.
        /// </summary>
        private void messagePublicNetworkSettingsRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            bool authFieldsNeeded = !(messagePublicNetworkSettingsRadioButton.Checked);

            messageAuthenticationServerLabel.Enabled = authFieldsNeeded;
            messageAuthenticationServerText.Enabled = authFieldsNeeded;
            messageAuthenticationPortLabel.Enabled = authFieldsNeeded;
            messageAuthenticationPortNumericUpDown.Enabled = authFieldsNeeded;


            switch (_targets[_currentTargetIndex].Type)
            {
                case TargetItem.ChannelType.Yahoo:
                    (_configuration as YahooConfiguration).UsingCustomNetwork = authFieldsNeeded;
                    break;

                case TargetItem.ChannelType.MSN:
                    (_configuration as MSNConfiguration).UsingCustomNetwork = authFieldsNeeded;
                    break;

                default:
                    break;
            }
        }

        private void targetListView_KeyUp(object sender, KeyEventArgs e)
        {
            // Delete key pressed then delete the selected target
            if (e.KeyValue == 46)
                deleteTargetMenuItem_Click(null, null);
        }

        /// <summary>
        /// Removes the selected group with everything in it. Removing the root leaves an empty
        /// tree, which OK saves as no filter.
        /// </summary>
        private void deleteGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clearGroupChildren(eventFilterTreeView.SelectedNode);            
            eventFilterTreeView.SelectedNode.Remove();

        }

        private void clearGroupChildren(TreeNode parent)
        {
            parent.Nodes.Clear();
        }

        /// <summary>
        /// Serializes the selected node and its children into the shared clipboard, then removes
        /// the node from the tree.
        /// </summary>
        private void cutMenuItem_Click(object sender, EventArgs e)
        {
            XmlDocument doc = new XmlDocument();            
            TreeNode node = eventFilterTreeView.SelectedNode;
            clipboardXML = writeXMLforNode( node, doc );            
            clearGroupChildren(node);            
            node.Remove();
        }

        /// <summary>
        /// Copies the selected node's XML to the shared clipboard and leaves the tree unchanged.
        /// The element belongs to a throwaway document, and readXmlForNode only reads from it.
        /// </summary>
        private void copyMenuItem_Click(object sender, EventArgs e)
        {
            XmlDocument doc = new XmlDocument();
            TreeNode node = eventFilterTreeView.SelectedNode;
            clipboardXML = writeXMLforNode( node, doc );
        }

        /// <summary>
        /// With nothing selected, a paste becomes the root of an empty tree, or the root group's
        /// last child. With a node selected, it becomes that node's last child.
        /// </summary>
        private void pasteMenuItem_Click(object sender, EventArgs e)
        {
            TreeNodeCollection groupNodes = null;

            if (eventFilterTreeView.SelectedNode == null)
            {
               if (eventFilterTreeView.Nodes.Count == 0)
               {
                    groupNodes = eventFilterTreeView.Nodes;
               }
               else
               {
                    groupNodes = eventFilterTreeView.Nodes[0].Nodes;
               }
            }
            else
            {            
                groupNodes = eventFilterTreeView.SelectedNode.Nodes;
            }

            // Each paste builds new nodes from the same XML, so one cut or copy can be pasted many
            // times.
            this.readXmlForNode(clipboardXML, groupNodes);
        }

        /// <summary>
        /// Selecting the node on every click, right clicks included, makes the context menu act on
        /// the clicked node.
        /// </summary>
        private void eventFilterTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
         //Select the node where the mouse has been right clicked
         eventFilterTreeView.SelectedNode = e.Node; 
        }

        /// <summary>
        /// Delete removes a group with its children, or a single criterion. Ctrl+C, Ctrl+X and
        /// Ctrl+V act only with a node selected, and Ctrl+V only once something was cut or copied.
        /// </summary>
        private void eventFilterTreeView_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Delete)
            {
                TreeNode node = eventFilterTreeView.SelectedNode;
                if (node != null)
                {
                    if ((node.Tag as FilterItem).GroupType != FilterItem.FilterGroupType.None)
                    {
                        deleteGroupToolStripMenuItem_Click(null, null);
                    }
                    else
                    {
                        deleteFilterMenuItem_Click(null, null);
                    }
                }
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.C && e.Modifiers == System.Windows.Forms.Keys.Control)
            {
                if (eventFilterTreeView.SelectedNode != null)
                {
                    copyMenuItem_Click(null, null);
                }
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.X && e.Modifiers == System.Windows.Forms.Keys.Control)
            {
                if (eventFilterTreeView.SelectedNode != null)
                {
                    cutMenuItem_Click(null, null);
                }
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.V && e.Modifiers == System.Windows.Forms.Keys.Control)
            {
                if (eventFilterTreeView.SelectedNode != null && clipboardXML != null)
                {
                    pasteMenuItem_Click(null, null);
                }
            }                 
        }   

        /// <summary>
        /// Node being dragged. ItemDrag sets it, and DragDrop checks it.
        /// </summary>
        private TreeNode _sourceNode;
        /// <summary>
        /// XML snapshot of the dragged branch. DragDrop rebuilds it at the drop position before
        /// removing the source node.
        /// </summary>
        private XmlElement _dragXMLClipboard;

        /// <summary>
        /// Starts a drag only for the selected node. Its XML is saved first, because DragOver
        /// changes the selection during the drag and DragDrop removes the source.
        /// </summary>
        private void eventFilterTreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Get drag node and drop effect
            this._sourceNode = (TreeNode)e.Item;
            
            if (this._sourceNode != this.eventFilterTreeView.SelectedNode)
            {
                return;
            }

            //Store away copy of this XML as it will disappear when dragging
            if (eventFilterTreeView.SelectedNode != null)
            {
                XmlDocument doc = new XmlDocument();               
                TreeNode node = eventFilterTreeView.SelectedNode;
                _dragXMLClipboard = writeXMLforNode(node, doc);
            }

            // The node's text is the drag data. DragOver only checks that some text is present.
            this.DoDragDrop(e.Item.ToString(), DragDropEffects.Copy | DragDropEffects.Move);            
        }

        /// <summary>
        /// Moves the dragged branch under the group at the drop point by rebuilding it from the
        /// snapshot, then removes the original. Dragging the root, dropping a node on itself, and
        /// dropping on a criterion or empty space are ignored.
        /// </summary>
        private void eventFilterTreeView_DragDrop(object sender, DragEventArgs e)
        {
            // Retrieve the client coordinates of the drop location.
            Point targetPoint = eventFilterTreeView.PointToClient(new Point(e.X, e.Y));

            // Retrieve the node at the drop location.
            TreeNode targetNode = eventFilterTreeView.GetNodeAt(targetPoint);

            // A group is not dropped into its own branch.
            for (TreeNode parent = targetNode; parent != null; parent = parent.Parent)
            {
                if (parent == this._sourceNode)
                {
                    return;
                }
            }

            // SelectedNode is the node under the pointer, set by DragOver, so the branch is
            // rebuilt under the target group. Example: dragging a criterion from group A onto
            // group B adds a new copy as B's last child and removes the original from A.
            if (targetNode != null && this._sourceNode != this.eventFilterTreeView.Nodes[0] && this._sourceNode != targetNode && (targetNode.Tag as FilterItem).GroupType != FilterItem.FilterGroupType.None)
            {               
                this.readXmlForNode(_dragXMLClipboard, this.eventFilterTreeView.SelectedNode.Nodes);                
                this._sourceNode.Remove();
                this.eventFilterTreeView.Invalidate();
            }
        }

        /// <summary>
        /// Selects the node under the pointer as visual feedback and allows a move only over a
        /// group. Drags that carry no text data are ignored.
        /// </summary>
        private void eventFilterTreeView_DragOver(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DataFormats.Text, true))
            {
                return;
            }

            Point targetPoint = eventFilterTreeView.PointToClient(new Point(e.X, e.Y));
            TreeNode targetNode = eventFilterTreeView.GetNodeAt(targetPoint);
            if (this.eventFilterTreeView.SelectedNode != targetNode)
            {
                this.eventFilterTreeView.SelectedNode = targetNode;
            }

            bool showNodeBeingDroppedOn = targetNode != null && (targetNode.Tag as FilterItem).GroupType != FilterItem.FilterGroupType.None;

            if (showNodeBeingDroppedOn)
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Double-clicking a criterion opens its editor; groups are not edited this way.
        /// </summary>
        private void eventFilterTreeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            //Select the node where the mouse has been double clicked
         eventFilterTreeView.SelectedNode = e.Node;
         
         FilterItem item = e.Node.Tag as FilterItem;

         // Don't do anything if the Filter indicates a Group for And/Or
         if (item.GroupType == FilterItem.FilterGroupType.None)
         {
            EditFilterMenuItem(item);
         }

        }

        /// <summary>
        /// Inserts the clicked item's text in braces at the caret of the box last used with
        /// InsertVariable. Example: an item X inserts "{X}".
        /// </summary>
        private void insertFieldMenuItem_Click(object sender, EventArgs e)
        {
            string toInsert = "{" + (sender as ToolStripItem).Text + '}';
            int caretPos = _currentTextBox.SelectionStart;
            _currentTextBox.Text = _currentTextBox.Text.Insert(caretPos, toInsert);
        }

        //Tests the account settings of the current target by loading its channel and sending a dummy event.
        //Connection and configuration exceptions raised by the channel are reported to the user.
        private void accountTestButton_Click(object sender, EventArgs e)
        {
            // Channel assemblies are looked for beside this assembly. Each is named
            // EventSystem.Channels.<channel>.dll and holds a class
            // EventSystem.Channels.<channel>Channel. Example: an SMTP target loads
            // EventSystem.Channels.SMTP.dll and creates EventSystem.Channels.SMTPChannel.
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string fileName;
            string className;
            TargetItem target = _targets[_currentTargetIndex];

            // Channels without settings have nothing to test.
            if (target.Type == TargetItem.ChannelType.None ||
                target.Type == TargetItem.ChannelType.EventLog ||
                target.Type == TargetItem.ChannelType.SystemDatabase)
            {
                MessageBox.Show(EventSystem.Configuration.Properties.Resources.testAccountNoTest, EventSystem.Configuration.Properties.Resources.testAccountCaption, MessageBoxButtons.OK);
                return;
            }

            fileName = path + @"\EventSystem.Channels.";
            className = "EventSystem.Channels.";
            XmlDocument temp = new XmlDocument();
            XmlElement routerDoc = temp.CreateElement("EventRouting");
            // Writes the target's current settings under a temporary element, in the same form OK
            // would save them, so the test uses what is shown even before OK.
            writeXmlChannelData(temp, routerDoc, target);

            switch (target.Type)
            {
                case TargetItem.ChannelType.SMTP:
                    // The body is replaced with a fixed test text from the resources, so the test
                    // message carries neither the configured body nor its variables.
                    fileName = fileName + "SMTP.dll";
                    className = className + "SMTPChannel";
                    (routerDoc.GetElementsByTagName("Mail")[0] as XmlElement).SetAttribute("Body", EventSystem.Configuration.Properties.Resources.testAccountSMTPBody);
                    break;
                case TargetItem.ChannelType.Yahoo:
                    fileName = fileName + "YahooMessenger.dll";
                    className = className + "YahooMessengerChannel";
                    (routerDoc.GetElementsByTagName("Message")[0] as XmlElement).SetAttribute("Body", EventSystem.Configuration.Properties.Resources.testAccountYahooBody);
                    break;
                case TargetItem.ChannelType.MSN:
                    fileName = fileName + "WindowsMessenger.dll";
                    className = className + "WindowsMessengerChannel";
                    (routerDoc.GetElementsByTagName("Message")[0] as XmlElement).SetAttribute("Body", EventSystem.Configuration.Properties.Resources.testAccountWindowsMessengerBody);
                    break;
                case TargetItem.ChannelType.AIM:
                    fileName = fileName + "AOLMessenger.dll";
                    className = className + "AOLMessengerChannel";
                    (routerDoc.GetElementsByTagName("Message")[0] as XmlElement).SetAttribute("Body", EventSystem.Configuration.Properties.Resources.testAccountAIMBody);
                    break;
                case TargetItem.ChannelType.EventLog:
                case TargetItem.ChannelType.None:
                default:
                    break;
            }

            // Only the Configuration element is passed to the channel's Open.
            string configurationString = routerDoc.GetElementsByTagName("Configuration")[0].OuterXml;

            try
            {
                Assembly channelAssembly = Assembly.LoadFrom(fileName);

                // Keep a reference so the timer can close the channel when done instead of closing it here.
                _channelInterface = Activator.CreateInstance(channelAssembly.GetType(className)) as EventSystem.Router.IEventChannel;
                _channelInterface.Open(configurationString, null);

                // Send a dummy event - will throw exception if not operational
                _channelInterface.ProcessEvent(new EventData("<dummy/>"));

                MessageBox.Show(EventSystem.Configuration.Properties.Resources.testAccountSuccess, EventSystem.Configuration.Properties.Resources.testAccountCaption, MessageBoxButtons.OK);
            }
            catch (FileNotFoundException ex)
            {
                // Reached when the channel assembly is not found at the computed path. The message
                // includes that path.
                MessageBox.Show(string.Format(EventSystem.Configuration.Properties.Resources.testAccountLoadFailure, fileName, ex.Message), EventSystem.Configuration.Properties.Resources.testAccountCaption, MessageBoxButtons.OK);
            }

            // Was a Connection Exception thrown?
            catch (ChannelsConnectionException connectionException)
            {
                // Statuses other than the five listed show no message.
                switch (connectionException.Reason)
                {
                    case ChannelsConnectionException.Status.Unknown:   // -1
                        MessageBox.Show(EventSystem.Configuration.Properties.Resources.testAccountUnknownError, EventSystem.Configuration.Properties.Resources.testAccountCaption, MessageBoxButtons.OK);
                        try
                        {
                            // The unknown case also writes the exception message to the
                            // Application event log as a warning. A failure to log is ignored, so
                            // the message already shown stays the only result.
                            EventLog log = new EventLog("Application", ".", "Printer Maestro");
                            log.WriteEntry(connectionException.Message, EventLogEntryType.Warning);
                        }
                        catch (Exception) { }
                        break;
                    case ChannelsConnectionException.Status.InvalidUserName:   // 1
                        MessageBox.Show(string.Format(EventSystem.Configuration.Properties.Resources.testAccountFailure, EventSystem.Configuration.Properties.Resources.testAccountInvalidUserName), EventSystem.Configuration.Properties.Resources.testAccountCaption, MessageBoxButtons.OK);
                        break;
                    case ChannelsConnectionException.Status.InvalidPassword:   // 2
                        MessageBox.Show(string.Format(EventSystem.Configuration.Properties.Resources.testAccountFailure, EventSystem.Configuration.Properties.Resources.testAccountInvalidPassword), EventSystem.Configuration.Properties.Resources.testAccountCaption, MessageBoxButtons.OK);
                        break;
                    case ChannelsConnectionException.Status.UserLocked:  // 3
                        MessageBox.Show(string.Format(EventSystem.Configuration.Properties.Resources.testAccountFailure, EventSystem.Configuration.Properties.Resources.testAccountLocked), EventSystem.Configuration.Properties.Resources.testAccountCaption, MessageBoxButtons.OK);
                        break;
                    case ChannelsConnectionException.Status.ClientExpired:  // 4
                        MessageBox.Show(string.Format(EventSystem.Configuration.Properties.Resources.testAccountFailure, EventSystem.Configuration.Properties.Resources.testAccountClientExpired), EventSystem.Configuration.Properties.Resources.testAccountCaption, MessageBoxButtons.OK);
                        break;
                }
            }
            catch (ChannelsConfigurationException)
            {
                MessageBox.Show(EventSystem.Configuration.Properties.Resources.testAccountConfigurationError, EventSystem.Configuration.Properties.Resources.testAccountCaption, MessageBoxButtons.OK);
            }
            //Last Resort - any other exception, e.g. unknown host
            catch (Exception ex)
            {
                MessageBox.Show(EventSystem.Configuration.Properties.Resources.testAccountUnknownError, EventSystem.Configuration.Properties.Resources.testAccountCaption, MessageBoxButtons.OK);
                try
                {
                    EventLog log = new EventLog("Application", ".", "Printer Maestro");
                    log.WriteEntry(ex.Message, EventLogEntryType.Warning);
                }
                catch (Exception) { }
            }
            finally
            {
                // Do not close the channel here or the login is lost; a timer closes it later instead.
                if (_channelInterface != null)
                {
                    // The timer's one tick closes the channel 30 seconds later.
                    closeChannelTimer.Enabled = true;
                }
            }
        }
       
        /// <summary>
        /// Static: holds the last tested channel until CloseChannel closes it, and it is shared by
        /// every instance of the form.
        /// </summary>
        private static IEventChannel _channelInterface = null;

        /// <summary>
        /// Closes the tested channel and stops the timer, so it fires once per test.
        /// </summary>
        private void CloseChannel(object o, EventArgs ev)
        {
            if (_channelInterface != null)
            {
                _channelInterface.Close();
            }

            closeChannelTimer.Stop();
        }

        /// <summary>
        /// Picks the help page from the selected tab's current position. With filters plus one
        /// channel's two setup tabs shown, position 1 is the email or instant-message setup and
        /// position 2 the server or account setup. Both channel kinds therefore map to the same
        /// pages. Any other position falls back to the events page.
        /// </summary>
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            int currentIndex = setupTabControl.SelectedIndex;
            string helpPage;
            switch (currentIndex)
            {
                case 0:
                    helpPage = "EventsPage.html";
                    break;
                case 1:
                case 3:
                    helpPage = "MessagePage.html";
                    break;
                case 2:
                case 4:
                    helpPage = "AccountSettingsPage.html";
                    break;
                default:
                    helpPage = "EventsPage.html";
                    break;
            }

            HelpUtility.ShowTopic(this, helpPage);
        }

        /// <summary>
        /// Saves the window position under the same key the constructor loads it from.
        /// </summary>
        private void EventConfigurationForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            WindowUtility.SavePosition(this, this.Name);
        }      

    }       
}
