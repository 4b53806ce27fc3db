/*
 * Three unrelated pieces of BatchMaker UI and setup live together here. A tab page decides
 * mnemonic handling from the main form's modify state. An installer writes Windows
 * file-association keys for batch files under HKEY_CLASSES_ROOT on install and deletes them on
 * rollback or uninstall. A settings dialog loads the stored print-message level into a combo box
 * and tracks the user's pick in a field, and it saves that field only when OK is clicked.
 */
using System;
using Seagull.Framework.Controls;

namespace BatchMaker
{
	/// <summary>
	/// Summary description for BatchMakerTabPage.
	/// </summary>
	public class BatchMakerTabPage : System.Windows.Forms.TabPage
	{
		/// <summary>
		/// This override is needed since the default behavior is to sometimes always allow
		/// the TabPage.  IE: If I have tab control with two tabs:  tabA, tabB; people can press ALT-A
		/// to navigate to tabA, ALT-B to navigate to tabB.  Also, if I have a tabpage empty of controls, it will
		/// still accept the Mnemonic.  We don't want this.  If we're in a modal state, we want the
		/// mnemonic to be ignored during the process 
		/// </summary>
		/// <param name="charCode"></param>
		/// <returns></returns>
		protected override bool ProcessMnemonic(char charCode)
		{
            // The base implementation is never called: this returns true, reporting the key as
            // handled, only while the main form says modifying is not allowed, and false
            // otherwise.
            return !MainForm.Instance.IsModifyAllowed();
		}
	}

    /// <summary>
    /// Summary description for BatchMakerInstaller:
    /// </summary>
    public class BatchMakerInstaller : System.Configuration.Install.Installer
    {
        /// <summary>
        /// Unregister deletes exactly this key and FileType, so both must stay equal to what
        /// Install passes to RegisterBtShellFileTypes.
        /// </summary>
        private const string FileExtension = ".btbat";
        private const string FileType = "BarTender.Batch";

        #region Constructors
        /// <summary>
        /// Standard Constructor
        /// </summary>
        public BatchMakerInstaller()
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Override to get called at install time.
        /// </summary>
        /// <param name="savedState"></param>
        public override void Install(System.Collections.IDictionary savedState)
        {
            base.Install(savedState);
            // Icon index 201 is negated inside the registration, so it is stored as ",-201" after
            // the interop assembly path. A null perceived type means no PerceivedType value is
            // written.
            RegisterBtShellFileTypes(FileType, BatchMaker.Properties.Resources.IdsBatchFileDescription, FileExtension, 201, null, DDECommand.Open | DDECommand.Print, DDECommand.Print);
        }

        /// <summary>
        /// Override to get called at installer rollback time.
        /// </summary>
        /// <param name="savedState"></param>
        public override void Rollback(System.Collections.IDictionary savedState)
        {
            base.Rollback(savedState);
            // The base rollback runs first, and then both association keys are removed whether or
            // not Install got far enough to create them.
            Unregister();
        }

        /// <summary>
        /// Override to get called at uninstall time.
        /// </summary>
        /// <param name="savedState"></param>
        public override void Uninstall(System.Collections.IDictionary savedState)
        {
            base.Uninstall(savedState);
            Unregister();
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Removes the existing file associations
        /// </summary>
        private void Unregister()
        {
            // A key that does not exist is skipped, so each key is removed even if the other is missing.
            Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree(FileExtension, false);
            Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree(FileType, false);
        }

        /// <summary>
        /// Registers a double click behavior for a file type
        /// </summary>
        /// <param name="fileTypeId"></param>
        /// <param name="fileTypeDescription"></param>
        /// <param name="extension"></param>
        /// <param name="iconIndex"></param>
        /// <param name="perceivedType"></param>
        /// <param name="ddeCommands"></param>
        /// <param name="defaultDdeCommand"></param>
        private void RegisterBtShellFileTypes(string fileTypeId,
            string fileTypeDescription,
            string extension,
            int iconIndex,
            string perceivedType,
            DDECommand ddeCommands,
            DDECommand defaultDdeCommand)
        {
            // This is the path of the assembly running the installer, and it becomes the program
            // path in the open and print command lines.
            string fullBatchMakerPath = System.Reflection.Assembly.GetExecutingAssembly().Location;

            // An empty or null type id writes nothing at all, not even the extension mapping.
            if (!String.IsNullOrEmpty(fileTypeId))
            {
                if (String.IsNullOrEmpty(fileTypeDescription))
                {
                    fileTypeDescription = fileTypeId;
                }

                using (Microsoft.Win32.RegistryKey keyConfirmed = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(fileTypeId))
                {
                    keyConfirmed.SetValue("", fileTypeDescription);
                }

                // Any exception while finding the interop assembly or writing DefaultIcon is
                // swallowed, so the commands and extension are still registered, just without an
                // icon.
                try
                {
                    System.Reflection.AssemblyName[] refAssemblies = System.Reflection.Assembly.GetExecutingAssembly().GetReferencedAssemblies();
                    foreach (System.Reflection.AssemblyName assmName in refAssemblies)
                    {
                        if (assmName.Name.Equals("Seagull.Interop"))
                        {
                            System.Reflection.Assembly assemblyToUse = System.Reflection.Assembly.Load(assmName);
                            // The parameter is a local copy, so negating it does not affect the
                            // caller. A negative icon index in DefaultIcon selects the icon by
                            // resource id rather than by position.
                            iconIndex = -iconIndex;
                            string btFileIcon = assemblyToUse.Location + "," + iconIndex.ToString();
                            using (Microsoft.Win32.RegistryKey keyConfirmed = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(fileTypeId + "\\DefaultIcon"))
                            {
                                keyConfirmed.SetValue("", btFileIcon);
                            }
                            // Only the first referenced assembly with that name is used.
                            break;
                        }
                    }
                }
                catch (System.Exception) { }

                //Register all specified DDE commands
                if ((ddeCommands & DDECommand.Open) != 0)
                {
                    RegisterDdeCommand(fileTypeId, "open", "\"" + fullBatchMakerPath + "\" \"%L\"");
                }
                // The flags are tested bit by bit, so Open | Print registers both verbs, and print
                // adds the /P switch before the file.
                if ((ddeCommands & DDECommand.Print) != 0)
                {
                    RegisterDdeCommand(fileTypeId, "print", "\"" + fullBatchMakerPath + "\" /P \"%L\"");
                }

                //Register the default DDE command
                if (DDECommand.Print == defaultDdeCommand)
                {
                    // Only Print can be made the default verb here; with any other default nothing
                    // is written and the shell falls back to its own choice. Registry key names
                    // ignore case, so "Print" matches the "print" key.
                    using (Microsoft.Win32.RegistryKey keyConfirmed = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(fileTypeId + "\\shell"))
                    {
                        keyConfirmed.SetValue("", "Print");
                    }
                }

                //Register the btf file-type
                if (!String.IsNullOrEmpty(extension))
                {
                    // The extension key's default value names the type key, which is how the shell
                    // finds the verbs and icon written above.
                    using (Microsoft.Win32.RegistryKey keyConfirmed = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(extension))
                    {
                        keyConfirmed.SetValue("", fileTypeId);
                        if (!String.IsNullOrEmpty(perceivedType))
                        {
                            keyConfirmed.SetValue("PerceivedType", perceivedType);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds fileTypeId\shell\commandName\command and sets only its default value to the
        /// command line; the key is closed explicitly instead of with a using block.
        /// </summary>
        private void RegisterDdeCommand(string fileTypeId, string commandName, string btCommandLine)
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(fileTypeId + "\\shell\\" + commandName + "\\command");
            key.SetValue("", btCommandLine);
            key.Close();
        }
        #endregion

        /// <summary>
        /// The values are distinct bits so they can be combined with | and tested with &amp;, as
        /// Install and the registration do.
        /// </summary>
        private enum DDECommand
        {
            Open = 1,
            Print = 2,
        }
    }

    /// <summary>
    /// Summary description for BatchPrintingSetupForm.
    /// </summary>
    public class BatchPrintingSetupForm : FrameworkForm
	{
        /// <summary>
        /// Set on Load and on every combo change, even if the dialog is later cancelled; only
        /// buttonOK_Click persists it.
        /// </summary>
        private PrintMessageTypesToShow _messageTypes;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Label labelPrintMessages;
        private System.Windows.Forms.ComboBox comboBoxPrintMessages;

        /// <summary>
        /// Standard constructor.
        /// </summary>
		public BatchPrintingSetupForm()
		{
			InitializeComponent();
		}

        /// <summary>
        /// After the dialog closes this holds the last selection whether OK or Cancel was pressed,
        /// though only OK saved it.
        /// </summary>
        public PrintMessageTypesToShow BarTenderPrintMessageTypesToShow
        {
            get
            {
                return _messageTypes;
            }
        }

        /// <summary>
        /// The three items must be added before the stored setting is matched against them.
        /// Assigning SelectedItem raises SelectedIndexChanged, which writes the same value back
        /// into _messageTypes. If no item matches, nothing is selected and the loaded value stays
        /// in the field.
        /// </summary>
        private void BatchPrintingSetupForm_Load(object sender, System.EventArgs e)
        {
            this.comboBoxPrintMessages.Items.Add(new PrintMessagesComboBoxItem(global::BatchMaker.Properties.Resources.IdsErrors, PrintMessageTypesToShow.Errors));
            this.comboBoxPrintMessages.Items.Add(new PrintMessagesComboBoxItem(global::BatchMaker.Properties.Resources.IdsErrorsWarnings, PrintMessageTypesToShow.ErrorsWarnings));
            this.comboBoxPrintMessages.Items.Add(new PrintMessagesComboBoxItem(global::BatchMaker.Properties.Resources.IdsErrorsWarningsInformation, PrintMessageTypesToShow.ErrorsWarningsInformation));

			_messageTypes = BatchPrintingSettings.LoadPrintMessagesToShowSetting();
            foreach (object item in this.comboBoxPrintMessages.Items)
            {
                PrintMessagesComboBoxItem printItem = item as PrintMessagesComboBoxItem;
                if (printItem.MessageTypes == _messageTypes)
                {
                    this.comboBoxPrintMessages.SelectedItem = item;
                    break;
                }
            }
        }

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
			// The button's DialogResult is OK, so the form closes after this handler has saved the
			// setting.
			BatchPrintingSettings.SavePrintMessagesToShowSetting(_messageTypes);
        }

        private void buttonHelp_Click(object sender, System.EventArgs e)
        {
            // This resolves to the BatchMaker Help class, which shows a message box instead of
            // throwing if the help file cannot be opened.
            Help.ShowHelp(this, "BatchPrintingSetupDialog.html");
        }

        private void comboBoxPrintMessages_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            PrintMessagesComboBoxItem printItem = this.comboBoxPrintMessages.SelectedItem as PrintMessagesComboBoxItem;
            // The list is DropDownList and holds only PrintMessagesComboBoxItem objects, so the
            // cast yields an item whenever one is selected.
            _messageTypes = printItem.MessageTypes;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout, texts and sizes come from the form's resource file. The OK and Cancel buttons
        /// also serve as Accept and Cancel buttons, so Enter and Esc close the dialog with those
        /// results.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatchPrintingSetupForm));
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.labelPrintMessages = new System.Windows.Forms.Label();
            this.comboBoxPrintMessages = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel1, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.buttonHelp, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonCancel, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonOK, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tableLayoutPanel3);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.labelPrintMessages, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.comboBoxPrintMessages, 1, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // labelPrintMessages
            // 
            resources.ApplyResources(this.labelPrintMessages, "labelPrintMessages");
            this.labelPrintMessages.Name = "labelPrintMessages";
            // 
            // comboBoxPrintMessages
            // 
            resources.ApplyResources(this.comboBoxPrintMessages, "comboBoxPrintMessages");
            this.comboBoxPrintMessages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPrintMessages.FormattingEnabled = true;
            this.comboBoxPrintMessages.Name = "comboBoxPrintMessages";
            this.comboBoxPrintMessages.SelectedIndexChanged += new System.EventHandler(this.comboBoxPrintMessages_SelectedIndexChanged);
            // 
            // BatchPrintingSetupForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.tableLayoutPanel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BatchPrintingSetupForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.BatchPrintingSetupForm_Load);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Pairs a localized caption with its enum value, so the combo box shows text while the
        /// form reads the value back.
        /// </summary>
        private class PrintMessagesComboBoxItem
        {
            private string _messageTypesName;
            private PrintMessageTypesToShow _messageTypes;

            internal PrintMessagesComboBoxItem(string messageTypesName, PrintMessageTypesToShow messageTypes)
            {
                _messageTypesName = messageTypesName;
                _messageTypes = messageTypes;
            }

            internal string MessageTypesName
            {
                get
                {
                    return _messageTypesName;
                }
            }

            internal PrintMessageTypesToShow MessageTypes
            {
                get
                {
                    return _messageTypes;
                }
            }

            /// <summary>
            /// No DisplayMember is set, so the combo box displays what this returns.
            /// </summary>
            public override string ToString()
            {
                return _messageTypesName;
            }
        }
    }
}
