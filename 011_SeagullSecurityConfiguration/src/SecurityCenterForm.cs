/*
 * Hosts four tab pages that edit one shared SecurityXmlDoc and tracks unsaved edits by hashing the
 * document's text. The constructor takes the baseline hash. Each page's Modified event and each
 * load call OnModified, which recomputes the current hash and enables Apply when the two differ.
 * Apply saves through StorageManager and moves the baseline only when the save succeeds. The OK
 * and storage-change paths then compare the hashes to learn whether the save went through. On
 * load, tabs for unlicensed features are removed, each page gets the document, and the storage
 * method is recorded for ReloadLocalXml.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Seagull.Framework.Controls;
using Seagull.BtSystem.Support;

namespace Seagull.Security.Configuration
{
    internal class SecurityCenterForm : FrameworkForm
    {
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = 
                new System.ComponentModel.ComponentResourceManager(typeof(SecurityCenterForm));
            this.BaseTableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.LayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.layoutPanelModifySecurityStorage = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonModifySecurityStorage = new System.Windows.Forms.Button();
            this.layoutPanelButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonApply = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabUserRights = new System.Windows.Forms.TabPage();
            this.userRightsPage = new Seagull.Security.Configuration.UserRightsPage();
            this.tabLogging = new System.Windows.Forms.TabPage();
            this.loggingPage = new Seagull.Security.Configuration.LoggingPage();
            this.tabDigitalSignatures = new System.Windows.Forms.TabPage();
            this.digitalSignaturePage = new Seagull.Security.Configuration.DigitalSignaturePage();
            this.tabEncryption = new System.Windows.Forms.TabPage();
            this.encryptionPage = new Seagull.Security.Configuration.EncryptionPage();
            this.BaseTableLayout.SuspendLayout();
            this.LayoutPanel.SuspendLayout();
            this.layoutPanelModifySecurityStorage.SuspendLayout();
            this.layoutPanelButtons.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabUserRights.SuspendLayout();
            this.tabLogging.SuspendLayout();
            this.tabDigitalSignatures.SuspendLayout();
            this.tabEncryption.SuspendLayout();
            this.SuspendLayout();
            // 
            // BaseTableLayout
            // 
            resources.ApplyResources(this.BaseTableLayout, "BaseTableLayout");
            this.BaseTableLayout.Controls.Add(this.LayoutPanel, 0, 1);
            this.BaseTableLayout.Controls.Add(this.tabControl1, 0, 0);
            this.BaseTableLayout.Name = "BaseTableLayout";
            // 
            // LayoutPanel
            // 
            resources.ApplyResources(this.LayoutPanel, "LayoutPanel");
            this.LayoutPanel.Controls.Add(this.layoutPanelModifySecurityStorage, 0, 0);
            this.LayoutPanel.Controls.Add(this.layoutPanelButtons, 1, 0);
            this.LayoutPanel.Name = "LayoutPanel";
            // 
            // layoutPanelModifySecurityStorage
            // 
            this.layoutPanelModifySecurityStorage.Controls.Add(this.buttonModifySecurityStorage);
            resources.ApplyResources(this.layoutPanelModifySecurityStorage, "layoutPanelModifySecurityStorage");
            this.layoutPanelModifySecurityStorage.Name = "layoutPanelModifySecurityStorage";
            // 
            // buttonModifySecurityStorage
            // 
            resources.ApplyResources(this.buttonModifySecurityStorage, "buttonModifySecurityStorage");
            this.buttonModifySecurityStorage.Name = "buttonModifySecurityStorage";
            this.buttonModifySecurityStorage.UseVisualStyleBackColor = true;
            this.buttonModifySecurityStorage.Click += new System.EventHandler(this.buttonModifySecurityStorage_Click);
            // 
            // layoutPanelButtons
            // 
            this.layoutPanelButtons.Controls.Add(this.buttonHelp);
            this.layoutPanelButtons.Controls.Add(this.buttonCancel);
            this.layoutPanelButtons.Controls.Add(this.buttonApply);
            this.layoutPanelButtons.Controls.Add(this.buttonOK);
            resources.ApplyResources(this.layoutPanelButtons, "layoutPanelButtons");
            this.layoutPanelButtons.Name = "layoutPanelButtons";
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
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabUserRights);
            this.tabControl1.Controls.Add(this.tabLogging);
            this.tabControl1.Controls.Add(this.tabDigitalSignatures);
            this.tabControl1.Controls.Add(this.tabEncryption);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.MinimumSize = new System.Drawing.Size( 300, 300 );
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabUserRights
            // 
            this.tabUserRights.Controls.Add(this.userRightsPage);
            resources.ApplyResources(this.tabUserRights, "tabUserRights");
            this.tabUserRights.Name = "tabUserRights";
            this.tabUserRights.UseVisualStyleBackColor = true;
            // 
            // userRightsPage
            // 
            resources.ApplyResources(this.userRightsPage, "userRightsPage");
            this.userRightsPage.Name = "userRightsPage";
            // 
            // tabLogging
            // 
            this.tabLogging.Controls.Add(this.loggingPage);
            resources.ApplyResources(this.tabLogging, "tabLogging");
            this.tabLogging.Name = "tabLogging";
            this.tabLogging.UseVisualStyleBackColor = true;
            // 
            // loggingPage
            // 
            resources.ApplyResources(this.loggingPage, "loggingPage");
            this.loggingPage.Name = "loggingPage";
            // 
            // tabDigitalSignatures
            // 
            this.tabDigitalSignatures.Controls.Add(this.digitalSignaturePage);
            resources.ApplyResources(this.tabDigitalSignatures, "tabDigitalSignatures");
            this.tabDigitalSignatures.Name = "tabDigitalSignatures";
            this.tabDigitalSignatures.UseVisualStyleBackColor = true;
            // 
            // digitalSignaturePage
            // 
            resources.ApplyResources(this.digitalSignaturePage, "digitalSignaturePage");
            this.digitalSignaturePage.Name = "digitalSignaturePage";
            // 
            // tabEncryption
            // 
            this.tabEncryption.Controls.Add(this.encryptionPage);
            resources.ApplyResources(this.tabEncryption, "tabEncryption");
            this.tabEncryption.Name = "tabEncryption";
            this.tabEncryption.UseVisualStyleBackColor = true;
            // 
            // encryptionPage
            // 
            resources.ApplyResources(this.encryptionPage, "encryptionPage");
            this.encryptionPage.Name = "encryptionPage";
            // 
            // SecurityCenterForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.BaseTableLayout);
            this.Name = "SecurityCenterForm";
            this.Load += new System.EventHandler(this.ConfigurationForm_Load);
            this.BaseTableLayout.ResumeLayout(false);
            this.LayoutPanel.ResumeLayout(false);
            this.layoutPanelModifySecurityStorage.ResumeLayout(false);
            this.layoutPanelModifySecurityStorage.PerformLayout();
            this.layoutPanelButtons.ResumeLayout(false);
            this.layoutPanelButtons.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabUserRights.ResumeLayout(false);
            this.tabLogging.ResumeLayout(false);
            this.tabDigitalSignatures.ResumeLayout(false);
            this.tabEncryption.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel BaseTableLayout;
        private System.Windows.Forms.TableLayoutPanel LayoutPanel;
        private System.Windows.Forms.FlowLayoutPanel layoutPanelModifySecurityStorage;
        private System.Windows.Forms.Button buttonModifySecurityStorage;
        private System.Windows.Forms.FlowLayoutPanel layoutPanelButtons;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabUserRights;
        private System.Windows.Forms.TabPage tabLogging;
        private System.Windows.Forms.TabPage tabDigitalSignatures;
        private System.Windows.Forms.TabPage tabEncryption;
        private UserRightsPage userRightsPage;
        private LoggingPage loggingPage;
        private DigitalSignaturePage digitalSignaturePage;
        private EncryptionPage encryptionPage;

        /// <summary>
        /// Shared with all four pages, which write their edits into it; Apply saves it.
        /// </summary>
        private SecurityXmlDoc _xmlDoc;
        /// <summary>
        /// Only passed on to the storage dialog.
        /// </summary>
        private BtEdition _edition;
        /// <summary>
        /// Hash of the document text as given to the constructor or as last saved; only a
        /// successful Apply moves it.
        /// </summary>
        private int _oldHashCode;
        /// <summary>
        /// Hash taken by the latest OnModified; a value different from _oldHashCode means there are
        /// unsaved edits.
        /// </summary>
        private int _newHashCode;

        /// <summary>
        /// True only when the storage method was "Local" at the first load or at the last
        /// successful save; before either, the null reads as false.
        /// </summary>
        public bool ReloadLocalXml
        {
            get { return _reloadLocalXml == true; }
        }
        private bool? _reloadLocalXml = null;

        /// <summary>
        /// Used in the encryption tab in place of encryptionPage for trials that lack the
        /// encryption licence.
        /// </summary>
        private UnlicensedFeaturePage unlicensedFeaturePage = new UnlicensedFeaturePage();

        /// <summary>
        /// The document must not be null, since its text is hashed here. All four pages report
        /// edits through page_Modified.
        /// </summary>
        public SecurityCenterForm( SecurityXmlDoc xmlDoc, BtEdition edition )
        {
            _xmlDoc = xmlDoc;
            _edition = edition;
            InitializeComponent();

            userRightsPage.Modified += new ModifiedEventHandler( page_Modified );
            loggingPage.Modified += new ModifiedEventHandler( page_Modified );
            digitalSignaturePage.Modified += new ModifiedEventHandler( page_Modified );
            encryptionPage.Modified += new ModifiedEventHandler( page_Modified );
            this.Icon = Properties.Resources.SecurityCenterIcon;
            _oldHashCode = _xmlDoc.ToString().GetHashCode();

            unlicensedFeaturePage.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Swaps the document and reruns the load handler against the unchanged baseline hash, so a
        /// document whose text differs from the last saved one comes up with Apply enabled.
        /// </summary>
        public void LoadSecurityXmlDoc( SecurityXmlDoc xmlDoc )
        {
            _xmlDoc = xmlDoc;
            ConfigurationForm_Load( null, null );
        }

        private void page_Modified( object sender, EventArgs e )
        {
            OnModified();
        }

        /// <summary>
        /// Runs on Load and again from LoadSecurityXmlDoc. Without a licence, the logging and
        /// signature tabs are dropped. For encryption, a trial shows the activation message page
        /// instead, and otherwise the tab is dropped.
        /// </summary>
        private void ConfigurationForm_Load( object sender, EventArgs e )
        {
            if ( !Licensing.IsFeatureLicensed( Licensing.SecurityFeature.Logging ) )
            {
                tabControl1.Controls.Remove( tabLogging );
            }

            if ( !Licensing.IsFeatureLicensed( Licensing.SecurityFeature.DigitalSignatures ) )
            {
                tabControl1.Controls.Remove( tabDigitalSignatures );
            }

            if ( !Licensing.IsFeatureLicensed( Licensing.SecurityFeature.Encryption ) )
            {
                if ( Licensing.IsTrial )
                {
                    tabEncryption.Controls.Remove( encryptionPage );
                    tabEncryption.Controls.Add( unlicensedFeaturePage );
                    unlicensedFeaturePage.Message = Properties.Resources.ActivationRequired;
                }
                else
                {
                    tabControl1.Controls.Remove( tabEncryption );
                }
            }

            if ( _xmlDoc != null )
            {
                userRightsPage.DataIn( _xmlDoc );
                loggingPage.DataIn( _xmlDoc );
                digitalSignaturePage.DataIn( _xmlDoc );
                encryptionPage.DataIn( _xmlDoc );

                // Set only by the first load that has a document; later reloads keep it, and
                // afterwards only Apply changes it.
                if ( !_reloadLocalXml.HasValue )
                {
                    _reloadLocalXml = _xmlDoc.SecurityStorage.Method == "Local";
                }
            }
            // Taken after the pages are filled, so Apply's state reflects how the loaded text
            // compares with the baseline.
            OnModified();
        }

        /// <summary>
        /// The storage dialog receives this form and the document. If security ends up disabled,
        /// the change is saved at once and this dialog closes with OK; if the save fails, it stays
        /// open with the edits.
        /// </summary>
        private void buttonModifySecurityStorage_Click( object sender, EventArgs e )
        {
            ModifyStorageSecurityForm form = new ModifyStorageSecurityForm( false, _edition );
            form.DataIn( this, _xmlDoc );
            if ( form.ShowDialog( this ) == DialogResult.OK )
            {
                // The dialog may have changed the document, so the hash is refreshed before Apply
                // compares it.
                OnModified();
                if ( !_xmlDoc.Security.SecurityEnabled )
                {
                    Apply();
                    // A successful Apply copies _newHashCode into _oldHashCode, so equal hashes
                    // here mean the save succeeded or there was nothing to save.
                    if ( _newHashCode == _oldHashCode )
                    {
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                }
            }
        }

        private void buttonApply_Click( object sender, EventArgs e )
        {
            Apply();
        }

        /// <summary>
        /// The button's DialogResult closes the form after this handler returns, unless the save
        /// failed: then the form stays open with the edits. Apply shows save errors itself.
        /// </summary>
        private void buttonOK_Click( object sender, EventArgs e )
        {
            Apply();
            // The hashes still differ only when Apply caught an exception, since success copies
            // the new hash into the old one. Setting None overrides the button's OK.
            if ( _newHashCode != _oldHashCode )
            {
                DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// Example: a page unchecks one action, the text and hash change, and Apply turns on.
        /// Checking it again restores the same text and hash, so Apply turns off.
        /// </summary>
        private void OnModified()
        {
            _newHashCode = _xmlDoc.ToString().GetHashCode();
            buttonApply.Enabled = _newHashCode != _oldHashCode;
        }

        /// <summary>
        /// Does nothing when the hashes match. On success it also resets cache file permissions,
        /// disables Apply, moves the baseline and refreshes the local-storage flag. An exception is
        /// shown as FailedToSave with its message and leaves those unchanged.
        /// </summary>
        private void Apply()
        {
            if ( _newHashCode == _oldHashCode )
            {
                return;
            }

            try
            {
                StorageManager.Save( _xmlDoc );
                StorageManager.ResetCacheFilePermissions();
                buttonApply.Enabled = false;
                _oldHashCode = _newHashCode;

                _reloadLocalXml = _xmlDoc.SecurityStorage.Method == "Local";
            }
            catch (Exception ex)
            {
                SecurityMessage.Show( SecurityMessage.MsgNum.FailedToSave, ex.Message );
            }
        }

        /// <summary>
        /// Picks the topic from the selected tab; when no listed tab matches, no help is shown.
        /// </summary>
        private void buttonHelp_Click( object sender, EventArgs e )
        {
            if ( tabControl1.SelectedTab == tabUserRights )
            {
                HelpUtility.ShowTopic( this, "SecCenterUserRightsPage.html" );
            }
            else if ( tabControl1.SelectedTab == tabLogging )
            {
                HelpUtility.ShowTopic( this, "SecCenterLoggingPage.html" );
            }
            else if ( tabControl1.SelectedTab == tabDigitalSignatures )
            {
                HelpUtility.ShowTopic( this, "SecCenterElectronicSignaturesPage.html" );
            }
            else if ( tabControl1.SelectedTab == tabEncryption )
            {
                HelpUtility.ShowTopic( this, "SecCenterEncryptionPage.html" );
            }
        }
    }
}
