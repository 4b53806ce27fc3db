/*
 * Dialog that turns security on or off and chooses where the settings are stored: a local file, a
 * shared file, or the system database (Enterprise edition only), plus error handling for the two
 * remote choices. DataIn has to run before OK, since validation and Apply read the document it
 * stores. On OK, ValidateSharedFile and ValidateDatabase check the choice. They may load an
 * existing shared file or database document into _sharedDoc or _dbDoc once the user agrees to use
 * it. Apply then either hands that document to the parent form or edits the storage settings of
 * the current one, and XmlDoc exposes the result. UpdateRadioControls recomputes which controls
 * are enabled after every toggle, on load, and after database setup.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using Seagull.Security.Configuration.Properties;
using Seagull.BtSystem.Support;
using Seagull.Framework.Controls;
using Seagull.Framework.Utility;
using Microsoft.Win32;

namespace Seagull.Security.Configuration
{
	internal class ModifyStorageSecurityForm : FrameworkForm
	{
		#region Private Fields

		/// <summary>
		/// Parent form, may be null. Apply then keeps the chosen document in _xmlDoc instead of
		/// loading it into the parent.
		/// </summary>
		private SecurityCenterForm _configForm;
		/// <summary>
		/// Static, so the last browsed directory is shared by every instance of the dialog.
		/// </summary>
		private static string _initialSharedFileDir;

		private SecurityXmlDoc _xmlDoc;
		/// <summary>
		/// Existing shared-file document, set only after it parsed and the user accepted it.
		/// </summary>
		private SecurityXmlDoc _sharedDoc;
		/// <summary>
		/// Existing database document, set only after it loaded and the user accepted it.
		/// </summary>
		private SecurityXmlDoc _dbDoc;

		private BtEdition _edition;
		#endregion

		#region Times of Standard Code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModifyStorageSecurityForm));
			this.layoutPanelStorage = new System.Windows.Forms.TableLayoutPanel();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.checkBoxEnableSecurity = new System.Windows.Forms.CheckBox();
			this.groupBoxStorage = new System.Windows.Forms.GroupBox();
			this.buttonDatabaseSetup = new System.Windows.Forms.Button();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.textBoxSharedFileName = new System.Windows.Forms.TextBox();
			this.labelSharedFileName = new System.Windows.Forms.Label();
			this.labelLocalFileName = new System.Windows.Forms.Label();
			this.textBoxLocalFileName = new System.Windows.Forms.TextBox();
			this.radioButtonSystemDatabase = new System.Windows.Forms.RadioButton();
			this.radioButtonSharedFile = new System.Windows.Forms.RadioButton();
			this.radioButtonLocalFile = new System.Windows.Forms.RadioButton();
			this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.errorHandlingGroupBox = new System.Windows.Forms.GroupBox();
			this.errorHandlingLabel = new System.Windows.Forms.Label();
			this.errorHandlingUseCacheRadioButton = new System.Windows.Forms.RadioButton();
			this.errorHandlingDenyRadioButton = new System.Windows.Forms.RadioButton();
			this.layoutPanelStorage.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.groupBoxStorage.SuspendLayout();
			this.flowLayoutPanel2.SuspendLayout();
			this.errorHandlingGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// layoutPanelStorage
			// 
			resources.ApplyResources(this.layoutPanelStorage, "layoutPanelStorage");
			this.layoutPanelStorage.Controls.Add(this.flowLayoutPanel1, 0, 0);
			this.layoutPanelStorage.Controls.Add(this.groupBoxStorage, 0, 1);
			this.layoutPanelStorage.Controls.Add(this.flowLayoutPanel2, 0, 3);
			this.layoutPanelStorage.Controls.Add(this.errorHandlingGroupBox, 0, 2);
			this.layoutPanelStorage.Name = "layoutPanelStorage";
			// 
			// flowLayoutPanel1
			// 
			resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
			this.flowLayoutPanel1.Controls.Add(this.checkBoxEnableSecurity);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			// 
			// checkBoxEnableSecurity
			// 
			resources.ApplyResources(this.checkBoxEnableSecurity, "checkBoxEnableSecurity");
			this.checkBoxEnableSecurity.Name = "checkBoxEnableSecurity";
			this.checkBoxEnableSecurity.UseVisualStyleBackColor = true;
			this.checkBoxEnableSecurity.CheckedChanged += new System.EventHandler(this.checkBoxEnableSecurity_CheckedChanged);
			// 
			// groupBoxStorage
			// 
			this.groupBoxStorage.Controls.Add(this.buttonDatabaseSetup);
			this.groupBoxStorage.Controls.Add(this.buttonBrowse);
			this.groupBoxStorage.Controls.Add(this.textBoxSharedFileName);
			this.groupBoxStorage.Controls.Add(this.labelSharedFileName);
			this.groupBoxStorage.Controls.Add(this.labelLocalFileName);
			this.groupBoxStorage.Controls.Add(this.textBoxLocalFileName);
			this.groupBoxStorage.Controls.Add(this.radioButtonSystemDatabase);
			this.groupBoxStorage.Controls.Add(this.radioButtonSharedFile);
			this.groupBoxStorage.Controls.Add(this.radioButtonLocalFile);
			resources.ApplyResources(this.groupBoxStorage, "groupBoxStorage");
			this.groupBoxStorage.Name = "groupBoxStorage";
			this.groupBoxStorage.TabStop = false;
			// 
			// buttonDatabaseSetup
			// 
			resources.ApplyResources(this.buttonDatabaseSetup, "buttonDatabaseSetup");
			this.buttonDatabaseSetup.Name = "buttonDatabaseSetup";
			this.buttonDatabaseSetup.UseVisualStyleBackColor = true;
			this.buttonDatabaseSetup.Click += new System.EventHandler(this.buttonDatabaseSetup_Click);
			// 
			// buttonBrowse
			// 
			resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.UseVisualStyleBackColor = true;
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// textBoxSharedFileName
			// 
			resources.ApplyResources(this.textBoxSharedFileName, "textBoxSharedFileName");
			this.textBoxSharedFileName.Name = "textBoxSharedFileName";
			// 
			// labelSharedFileName
			// 
			resources.ApplyResources(this.labelSharedFileName, "labelSharedFileName");
			this.labelSharedFileName.Name = "labelSharedFileName";
			// 
			// labelLocalFileName
			// 
			resources.ApplyResources(this.labelLocalFileName, "labelLocalFileName");
			this.labelLocalFileName.Name = "labelLocalFileName";
			// 
			// textBoxLocalFileName
			// 
			resources.ApplyResources(this.textBoxLocalFileName, "textBoxLocalFileName");
			this.textBoxLocalFileName.Name = "textBoxLocalFileName";
			this.textBoxLocalFileName.ReadOnly = true;
			// 
			// radioButtonSystemDatabase
			// 
			resources.ApplyResources(this.radioButtonSystemDatabase, "radioButtonSystemDatabase");
			this.radioButtonSystemDatabase.Name = "radioButtonSystemDatabase";
			this.radioButtonSystemDatabase.UseVisualStyleBackColor = true;
			this.radioButtonSystemDatabase.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// radioButtonSharedFile
			// 
			resources.ApplyResources(this.radioButtonSharedFile, "radioButtonSharedFile");
			this.radioButtonSharedFile.Name = "radioButtonSharedFile";
			this.radioButtonSharedFile.UseVisualStyleBackColor = true;
			this.radioButtonSharedFile.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// radioButtonLocalFile
			// 
			resources.ApplyResources(this.radioButtonLocalFile, "radioButtonLocalFile");
			this.radioButtonLocalFile.Checked = true;
			this.radioButtonLocalFile.Name = "radioButtonLocalFile";
			this.radioButtonLocalFile.TabStop = true;
			this.radioButtonLocalFile.UseVisualStyleBackColor = true;
			this.radioButtonLocalFile.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// flowLayoutPanel2
			// 
			this.flowLayoutPanel2.Controls.Add(this.buttonHelp);
			this.flowLayoutPanel2.Controls.Add(this.buttonCancel);
			this.flowLayoutPanel2.Controls.Add(this.buttonOK);
			resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
			this.flowLayoutPanel2.Name = "flowLayoutPanel2";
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
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// errorHandlingGroupBox
			// 
			this.errorHandlingGroupBox.Controls.Add(this.errorHandlingLabel);
			this.errorHandlingGroupBox.Controls.Add(this.errorHandlingUseCacheRadioButton);
			this.errorHandlingGroupBox.Controls.Add(this.errorHandlingDenyRadioButton);
			resources.ApplyResources(this.errorHandlingGroupBox, "errorHandlingGroupBox");
			this.errorHandlingGroupBox.Name = "errorHandlingGroupBox";
			this.errorHandlingGroupBox.TabStop = false;
			// 
			// errorHandlingLabel
			// 
			resources.ApplyResources(this.errorHandlingLabel, "errorHandlingLabel");
			this.errorHandlingLabel.Name = "errorHandlingLabel";
			// 
			// errorHandlingUseCacheRadioButton
			// 
			resources.ApplyResources(this.errorHandlingUseCacheRadioButton, "errorHandlingUseCacheRadioButton");
			this.errorHandlingUseCacheRadioButton.Name = "errorHandlingUseCacheRadioButton";
			this.errorHandlingUseCacheRadioButton.UseVisualStyleBackColor = true;
			this.errorHandlingUseCacheRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// errorHandlingDenyRadioButton
			// 
			resources.ApplyResources(this.errorHandlingDenyRadioButton, "errorHandlingDenyRadioButton");
			this.errorHandlingDenyRadioButton.Checked = true;
			this.errorHandlingDenyRadioButton.Name = "errorHandlingDenyRadioButton";
			this.errorHandlingDenyRadioButton.TabStop = true;
			this.errorHandlingDenyRadioButton.UseVisualStyleBackColor = true;
			this.errorHandlingDenyRadioButton.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// ModifyStorageSecurityForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.layoutPanelStorage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ModifyStorageSecurityForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.ModifyStorageSecurityForm_Load);
			this.layoutPanelStorage.ResumeLayout(false);
			this.layoutPanelStorage.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this.groupBoxStorage.ResumeLayout(false);
			this.groupBoxStorage.PerformLayout();
			this.flowLayoutPanel2.ResumeLayout(false);
			this.flowLayoutPanel2.PerformLayout();
			this.errorHandlingGroupBox.ResumeLayout(false);
			this.errorHandlingGroupBox.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel layoutPanelStorage;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.CheckBox checkBoxEnableSecurity;
		private System.Windows.Forms.GroupBox groupBoxStorage;
		private System.Windows.Forms.Label labelSharedFileName;
		private System.Windows.Forms.Label labelLocalFileName;
		private System.Windows.Forms.TextBox textBoxLocalFileName;
		private System.Windows.Forms.RadioButton radioButtonSystemDatabase;
		private System.Windows.Forms.RadioButton radioButtonSharedFile;
		private System.Windows.Forms.RadioButton radioButtonLocalFile;
		private System.Windows.Forms.Button buttonDatabaseSetup;
		private System.Windows.Forms.Button buttonBrowse;
		private System.Windows.Forms.TextBox textBoxSharedFileName;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.GroupBox errorHandlingGroupBox;
		private System.Windows.Forms.RadioButton errorHandlingUseCacheRadioButton;
		private System.Windows.Forms.RadioButton errorHandlingDenyRadioButton;
		private System.Windows.Forms.Label errorHandlingLabel;
		#endregion

		#region Constructor

		public ModifyStorageSecurityForm(bool showInTaskbar, BtEdition edition)
		{
			InitializeComponent();
			// One flag controls both the icon and the taskbar entry.
			ShowIcon = showInTaskbar;
			ShowInTaskbar = showInTaskbar;
			this.Icon = Resources.SecurityCenterIcon;
			textBoxLocalFileName.Text = StorageManager.LocalFile;
			_edition = edition;
		}

		#endregion

		#region Properties

		public SecurityXmlDoc XmlDoc
		{
			// After Apply this may be a different object from the one passed to DataIn, namely a
			// reloaded local document or the validated shared or database one.
			get { return _xmlDoc; }
		}

		#endregion

		#region Public Methods

		public void DataIn(SecurityCenterForm form, SecurityXmlDoc xmlDoc)
		{
			_configForm = form;
			_xmlDoc = xmlDoc;

			checkBoxEnableSecurity.Checked = _xmlDoc.Security.SecurityEnabled;
			groupBoxStorage.Enabled = _xmlDoc.Security.SecurityEnabled;
			textBoxSharedFileName.Text = _xmlDoc.SecurityStorage.FileName;

			// Unrecognized values leave the designer defaults: local file and Deny_All.
			switch (_xmlDoc.SecurityStorage.Method)
			{
				case "Local":
					radioButtonLocalFile.Checked = true;
					break;
				case "File":
					radioButtonSharedFile.Checked = true;
					break;
				case "Database":
					radioButtonSystemDatabase.Checked = true;
					break;
			}

			switch (_xmlDoc.SecurityStorage.ErrorHandling)
			{
				case "Deny_All":
					errorHandlingDenyRadioButton.Checked = true;
					break;
				case "Use_Cache":
					errorHandlingUseCacheRadioButton.Checked = true;
					break;
			}

			SystemDatabase.Refresh();
			UpdateRadioControls();
		}

		#endregion

		#region Private Methods

		private void Apply()
		{
			// Unchecking security forces local storage whichever radio button is selected.
			if (radioButtonLocalFile.Checked || !checkBoxEnableSecurity.Checked)
			{
				// Switch from File or Database to Local if needed.
				if (_xmlDoc.SecurityStorage.Method != "Local")
				{
					// Load the local configuration file only if it needs to be reloaded. 
					if (_configForm != null && _configForm.ReloadLocalXml)
					{
						// A fresh local document replaces the remote one and is passed to the
						// parent.
						_xmlDoc = StorageManager.GetSecurityXmlDocument();
						_configForm.LoadSecurityXmlDoc(_xmlDoc);
					}
					// Switch to local file either way.
					_xmlDoc.SecurityStorage.Method = "Local";
				}
			}
			else if (radioButtonSharedFile.Checked)
			{
				// Set the XmlDoc to the current shared file if it 
				// was validated and you are editing a local file, otherwise
				// load the shared file if you are editing a local file.
				// If you are editing a remote file and _sharedDoc is 
				// null then nothing has changed so just set the Method.
				if (_sharedDoc != null)
				{
					if (_configForm != null)
						_configForm.LoadSecurityXmlDoc(_sharedDoc);
					else
						_xmlDoc = _sharedDoc;
				}
				else
				{
					// With no validated document, only the current document's storage fields
					// change. For example, a new shared file that validation just created leaves
					// _sharedDoc null and lands here.
					_xmlDoc.SecurityStorage.Method = "File";
					_xmlDoc.SecurityStorage.FileName = textBoxSharedFileName.Text;
					_xmlDoc.SecurityStorage.ErrorHandling =
						errorHandlingDenyRadioButton.Checked ? "Deny_All" : "Use_Cache";
				}
			}
			else if (radioButtonSystemDatabase.Checked)
			{
				if (_dbDoc != null)
				{
					if (_configForm != null)
						_configForm.LoadSecurityXmlDoc(_dbDoc);
					else
						_xmlDoc = _dbDoc;
				}
				else
				{
					// _dbDoc could be null if there wasn't a previous valid database
					// connection but now there is - that case is still handled here.
					_xmlDoc.SecurityStorage.Method = "Database";
					// The file name is not touched for database storage.
					_xmlDoc.SecurityStorage.ErrorHandling =
						errorHandlingDenyRadioButton.Checked ? "Deny_All" : "Use_Cache";
				}
			}
			// Set last, on the document the parent now edits.
			_xmlDoc.Security.SecurityEnabled = checkBoxEnableSecurity.Checked;
		}

		#endregion

		#region Event Handlers

		private void ModifyStorageSecurityForm_Load(object sender, EventArgs e)
		{
			// Set the radio controls again because loading the window may
			// throw off what happens in DataIn.
			UpdateRadioControls();
		}

		private void buttonDatabaseSetup_Click(object sender, EventArgs e)
		{
			SystemDatabase.RunDatabaseSetup(this.Handle,
				Application.CurrentCulture.Name);

			// This code may have installed a security database, so
			// reconfigure the radio controls again.
			UpdateRadioControls();
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// A failed validation keeps the dialog open with nothing applied.
			if (!ValidateSettings())
				return;
			Apply();

			DialogResult = DialogResult.OK;
			Close();
		}

		private void buttonHelp_Click(object sender, EventArgs e)
		{
			HelpUtility.ShowTopic(this, "SecCenterModifyStorageSecurityForm.html");
		}

		private void radioButton_CheckedChanged(object sender, EventArgs e)
		{
			UpdateRadioControls();
		}

		private void buttonBrowse_Click(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Filter = Resources.XmlFileTypeFilter;
			openFileDialog.Title = Resources.SelectSharedFile;
			// Allows a name that does not exist yet; ValidateSharedFile later creates that file.
			openFileDialog.CheckFileExists = false;

			// Set the initial shared file directory.
			RegistryKey key = Registry.CurrentUser.CreateSubKey(
				@"SOFTWARE\Seagull Scientific\Security Center");
			// CreateSubKey opens the key, or creates it under HKEY_CURRENT_USER if it is absent.
			// With no saved directory, the local file's folder is used instead.
			_initialSharedFileDir = key.GetValue("Shared File Directory") as string;
			if (String.IsNullOrEmpty(_initialSharedFileDir))
				_initialSharedFileDir = Path.GetDirectoryName(StorageManager.LocalFile);
			openFileDialog.InitialDirectory = _initialSharedFileDir;
			// The registry value is updated only when a file is actually chosen.
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				// Save the initial directory setting for the next time.
				_initialSharedFileDir = Path.GetDirectoryName(openFileDialog.FileName);
				key.SetValue("Shared File Directory", _initialSharedFileDir);
				textBoxSharedFileName.Text = openFileDialog.FileName;
			}
		}

		private void checkBoxEnableSecurity_CheckedChanged(object sender, EventArgs e)
		{
			UpdateRadioControls();
		}

		#endregion

		#region Private Methods

		private void UpdateRadioControls()
		{
			// Every enabled state depends on the security checkbox. The label, text box and Browse
			// button follow their own radio button.
			groupBoxStorage.Enabled = checkBoxEnableSecurity.Checked;
			radioButtonLocalFile.Enabled = checkBoxEnableSecurity.Checked;
			labelLocalFileName.Enabled = radioButtonLocalFile.Enabled &&
				radioButtonLocalFile.Checked;
			textBoxLocalFileName.Enabled = radioButtonLocalFile.Enabled &&
				radioButtonLocalFile.Checked;

			radioButtonSharedFile.Enabled = checkBoxEnableSecurity.Checked;
			labelSharedFileName.Enabled = radioButtonSharedFile.Enabled &&
				radioButtonSharedFile.Checked;
			textBoxSharedFileName.Enabled = radioButtonSharedFile.Enabled &&
				radioButtonSharedFile.Checked;
			buttonBrowse.Enabled = radioButtonSharedFile.Enabled &&
				radioButtonSharedFile.Checked;

			// Database storage needs the Enterprise edition. The setup button also needs the
			// database radio checked.
			radioButtonSystemDatabase.Enabled = checkBoxEnableSecurity.Checked &&
				_edition == BtEdition.Enterprise;
			buttonDatabaseSetup.Enabled = checkBoxEnableSecurity.Checked &&
				_edition == BtEdition.Enterprise && radioButtonSystemDatabase.Checked;
			// Error handling applies only to shared file or database storage.
			errorHandlingGroupBox.Enabled = checkBoxEnableSecurity.Checked &&
				(radioButtonSharedFile.Checked || radioButtonSystemDatabase.Checked);
		}

		private bool ValidateSettings()
		{
			bool success = false;

			Cursor.Current = Cursors.WaitCursor;
			// Each validator returns true when its radio is not selected, so only the chosen
			// method is really checked. The && skips the database check when the shared file
			// fails.
			success = ValidateSharedFile() && ValidateDatabase();
			Cursor.Current = Cursors.Default;
			return success;
		}

		private bool ValidateSharedFile()
		{
			// Nothing is checked when the file name matches the current one (case-insensitive) and
			// the method is already File.
			if (!radioButtonSharedFile.Checked)
				return true;
			string fileName = textBoxSharedFileName.Text;
			// If the shared file changed, the file doesn't exist and
			// the user can't create it, return a failure.
			if (!StringUtility.EqualInvariantCultureIgnoreCase(fileName, _xmlDoc.SecurityStorage.FileName) ||
				_xmlDoc.SecurityStorage.Method != "File")
			{
				FileInfo infoOrig = null;
				try
				{
					// If the file isn't rooted the exception will be thrown so the 
					// function won't continue on and the Length test below won't fail.
					if (!Path.IsPathRooted(fileName))
						throw new Exception();
					// FileInfo throws on malformed paths, which also leads to the InvalidPath
					// message.
					infoOrig = new FileInfo(fileName);
				}
				catch
				{
					SecurityMessage.Show(SecurityMessage.MsgNum.InvalidPath, fileName);
					return false;
				}
				// The local file cannot double as the shared file.
				if (StringUtility.EqualInvariantCultureIgnoreCase(fileName, StorageManager.LocalFile))
				{
					SecurityMessage.Show(SecurityMessage.MsgNum.ErrorSharedFile,
						Resources.ErrorLocalSelected);
					return false;
				}
				try
				{
					if (!infoOrig.Exists)
					{
						// Opening for write creates an empty file. Success returns without setting
						// _sharedDoc, so Apply only edits the current document.
						using (FileStream stream = File.OpenWrite(fileName))
						{
						}
						SecurityMessage.Show(SecurityMessage.MsgNum.CreatedSharedFile, fileName);
						return true;
					}
				}
				catch (Exception exc)
				{
					// Indicate the problem, then return a failure.
					SecurityMessage.Show(SecurityMessage.MsgNum.AccessDenied,
						exc.Message);
					return false;
				}
				// If the file exists, make sure it is a valid xml file.
				if (infoOrig.Length > 0)
				{
					SecurityXmlDoc xmlDoc = null;
					string xmlError = null;
					xmlDoc = StorageManager.GetSecurityXmlFile(fileName, out xmlError);
					if (xmlDoc == null)
					{
						SecurityMessage.Show(SecurityMessage.MsgNum.InvalidSharedFile, xmlError);
						return false;
					}
					// Anything but Yes cancels.
					if (SecurityMessage.Show(SecurityMessage.MsgNum.OverwriteSharedFile,
						fileName) != DialogResult.Yes)
					{
						return false;
					}
					// Set the properties correctly now since it will be used almost
					// immediately (if the xml file couldn't be validated and the 
					// configuration was cancelled the next configure might have
					// different settings).
					xmlDoc.Security.SecurityEnabled = true;
					xmlDoc.SecurityStorage.Method = "File";
					xmlDoc.SecurityStorage.FileName = fileName;
					xmlDoc.SecurityStorage.ErrorHandling =
						(errorHandlingDenyRadioButton.Checked) ? "Deny_All" : "Use_Cache";
					// Apply prefers this document over editing the current one.
					_sharedDoc = xmlDoc;
				}
			}
			return true;
		}

		private bool ValidateDatabase()
		{
			// If the database is changed, the database isn't configured and
			// the user chooses not too, return a failure.
			if (!radioButtonSystemDatabase.Checked)
				return true;
			// Checks run only when switching to database storage from another method.
			if (_xmlDoc.SecurityStorage.Method != "Database")
			{
				string errMsg = null;
				if (SystemDatabase.Configured)
				{
					if (!SystemDatabase.CanConnect(out errMsg))
					{
						SecurityMessage.Show(SecurityMessage.MsgNum.AccessDenied, errMsg);
						return false;
					}

					// If the database doesn't have settings, no validation can be done.
					if (!SystemDatabase.HasSettings)
					{
						// An empty database is accepted. _dbDoc stays null, so Apply just sets
						// Method on the current document.
						SecurityMessage.Show(SecurityMessage.MsgNum.DBAlreadyConfigured);
						return true;
					}
					SecurityXmlDoc xmlDoc = null;
					xmlDoc = SystemDatabase.GetSecurityXmlDocument(out errMsg);
					if (xmlDoc == null)
					{
						SecurityMessage.Show(SecurityMessage.MsgNum.InvalidSharedFile, errMsg);
						return false;
					}
					// Using the existing database settings needs a Yes.
					if (SecurityMessage.Show(SecurityMessage.MsgNum.OverwriteDBSettings)
						!= DialogResult.Yes)
						return false;
					xmlDoc.Security.SecurityEnabled = true;
					xmlDoc.SecurityStorage.Method = "Database";
					xmlDoc.SecurityStorage.ErrorHandling =
						(errorHandlingDenyRadioButton.Checked) ? "Deny_All" : "Use_Cache";
					_dbDoc = xmlDoc;
				}
				else
				{
					// Choosing an unconfigured database always fails; buttonDatabaseSetup can
					// configure it first.
					SecurityMessage.Show(SecurityMessage.MsgNum.DBNotConfigured);
					return false;
				}
			}
			return true;
		}

		#endregion
	}
}
