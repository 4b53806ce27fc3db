using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EventSystem.Configuration.Controls;
namespace EventSystem.Configuration
{
    partial class EventConfigurationForm : global::Seagull.Framework.Controls.FrameworkForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EventConfigurationForm));
            this.criteriaContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.andGroupCriteriaMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.orGroupCriteriaMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addCriteriaMenuSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.addNewGroupCriteriaMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addNewCriteriaMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editCriteriaMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cutMenuSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.cutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteCriteriaMenuSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.deleteGroupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteCriteriaMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearAllCriteriaMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.targetListView = new System.Windows.Forms.ListView();
            this.columnTarget = new System.Windows.Forms.ColumnHeader();
            this.targetsContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addTargetMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteTargetMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyTargetMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renameTargetMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.eventsSetupTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.terminationButtonLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.targetListToolStripPanel = new System.Windows.Forms.Panel();
            this.targetListToolStrip = new System.Windows.Forms.ToolStrip();
            this.targetListNewToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.targetListCopyToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.targetListDeleteToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.setupTabControl = new System.Windows.Forms.TabControl();
            this.filtersTab = new System.Windows.Forms.TabPage();
            this.messagesModeButton = new System.Windows.Forms.Button();
            this.messagesAdvancedPanel = new System.Windows.Forms.Panel();
            this.eventFilterTreeView = new System.Windows.Forms.TreeView();
            this.eventSelectionCriteriaLabel = new System.Windows.Forms.Label();
            this.enableCheckBoxAdvanced = new System.Windows.Forms.CheckBox();
            this.messagesBasicPanel = new System.Windows.Forms.Panel();
            this.enableCheckBoxBasic = new System.Windows.Forms.CheckBox();
            this.eventSelectionGroupBox = new System.Windows.Forms.GroupBox();
            this.categoriesLabel = new System.Windows.Forms.Label();
            this.severityAllRadioButton = new System.Windows.Forms.RadioButton();
            this.severityLabel = new System.Windows.Forms.Label();
            this.severityErrorsAndWarningsRadioButton = new System.Windows.Forms.RadioButton();
            this.severityErrorsOnlyRadioButton = new System.Windows.Forms.RadioButton();
            this.filterByCategoryCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.emailSetupTab = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.emailCcText = new System.Windows.Forms.TextBox();
            this.emailToText = new System.Windows.Forms.TextBox();
            this.emailBccText = new System.Windows.Forms.TextBox();
            this.emailToSelectButton = new System.Windows.Forms.Button();
            this.emailCcSelectButton = new System.Windows.Forms.Button();
            this.emailBccSelectButton = new System.Windows.Forms.Button();
            this.emailImportanceLabel = new System.Windows.Forms.Label();
            this.emailImportanceComboBox = new System.Windows.Forms.ComboBox();
            this.emailSubjectLabel = new System.Windows.Forms.Label();
            this.emailSubjectText = new System.Windows.Forms.TextBox();
            this.emailSubjectInsertButton = new System.Windows.Forms.Button();
            this.encodingLabel = new System.Windows.Forms.Label();
            this.emailEncodingComboBox = new System.Windows.Forms.ComboBox();
            this.emailBodyInsertButton = new System.Windows.Forms.Button();
            this.emailBodyText = new System.Windows.Forms.TextBox();
            this.emailBodyLabel = new System.Windows.Forms.Label();
            this.emailServerSetupTab = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.emailFromText = new System.Windows.Forms.TextBox();
            this.mailAccountTestButton = new System.Windows.Forms.Button();
            this.emailFromLabel = new System.Windows.Forms.Label();
            this.emailPortLabel = new System.Windows.Forms.Label();
            this.emailAuthCheckbox = new System.Windows.Forms.CheckBox();
            this.emailPortNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.emailUserNameLabel = new System.Windows.Forms.Label();
            this.emailUserNameText = new System.Windows.Forms.TextBox();
            this.emailPasswordLabel = new System.Windows.Forms.Label();
            this.emailServerText = new System.Windows.Forms.TextBox();
            this.emailPasswordText = new System.Windows.Forms.TextBox();
            this.emailFromAddressText = new System.Windows.Forms.TextBox();
            this.emailServerLabel = new System.Windows.Forms.Label();
            this.emailFromAddressLabel = new System.Windows.Forms.Label();
            this.instantMessageTab = new System.Windows.Forms.TabPage();
            this.messageTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.instantMessageToLabel = new System.Windows.Forms.Label();
            this.instantMessageBodyText = new System.Windows.Forms.TextBox();
            this.instantMessageMessageLabel = new System.Windows.Forms.Label();
            this.instantMessageMessageInsertButton = new System.Windows.Forms.Button();
            this.instantMessageToText = new System.Windows.Forms.TextBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.instantMessageSendAsIMRadioButton = new System.Windows.Forms.RadioButton();
            this.instantMessageSendAsSMSRadioButton = new System.Windows.Forms.RadioButton();
            this.instantMessageSendAsLabel = new System.Windows.Forms.Label();
            this.messagingAuthenticationTab = new System.Windows.Forms.TabPage();
            this.messagingAuthenticationTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.messageNetworkSettingsPanel = new System.Windows.Forms.Panel();
            this.messageCustomNetworkSettingsRadioButton = new System.Windows.Forms.RadioButton();
            this.messagePublicNetworkSettingsRadioButton = new System.Windows.Forms.RadioButton();
            this.messageAuthenticationUserNameLabel = new System.Windows.Forms.Label();
            this.messageAuthenticationScreenNameText = new System.Windows.Forms.TextBox();
            this.messageAuthenticationUserNameText = new System.Windows.Forms.TextBox();
            this.messageAuthenticationPasswordLabel = new System.Windows.Forms.Label();
            this.messageAuthenticationPasswordText = new System.Windows.Forms.TextBox();
            this.messageAuthenticationScreenNameLabel = new System.Windows.Forms.Label();
            this.messageAuthenticationPortNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.messageAuthenticationServerText = new System.Windows.Forms.TextBox();
            this.messageAuthenticationPortLabel = new System.Windows.Forms.Label();
            this.messageAuthenticationServerLabel = new System.Windows.Forms.Label();
            this.messageLicensePanel = new System.Windows.Forms.Panel();
            this.messageLicenseText = new System.Windows.Forms.TextBox();
            this.accountTestButton = new System.Windows.Forms.Button();
            this.messageAccountSettingsWarningLabel = new System.Windows.Forms.Label();
            this.criteriaContextMenu.SuspendLayout();
            this.targetsContextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.eventsSetupTableLayoutPanel.SuspendLayout();
            this.terminationButtonLayoutPanel.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.targetListToolStripPanel.SuspendLayout();
            this.targetListToolStrip.SuspendLayout();
            this.setupTabControl.SuspendLayout();
            this.filtersTab.SuspendLayout();
            this.messagesAdvancedPanel.SuspendLayout();
            this.messagesBasicPanel.SuspendLayout();
            this.eventSelectionGroupBox.SuspendLayout();
            this.emailSetupTab.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.emailServerSetupTab.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.emailPortNumericUpDown)).BeginInit();
            this.instantMessageTab.SuspendLayout();
            this.messageTableLayoutPanel.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.messagingAuthenticationTab.SuspendLayout();
            this.messagingAuthenticationTableLayoutPanel.SuspendLayout();
            this.messageNetworkSettingsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.messageAuthenticationPortNumericUpDown)).BeginInit();
            this.messageLicensePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // criteriaContextMenu
            // 
            this.criteriaContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.andGroupCriteriaMenuItem,
            this.orGroupCriteriaMenuItem,
            this.addCriteriaMenuSeparator,
            this.addNewGroupCriteriaMenuItem,
            this.addNewCriteriaMenuItem,
            this.editCriteriaMenuItem,
            this.cutMenuSeparator,
            this.cutMenuItem,
            this.copyMenuItem,
            this.pasteMenuItem,
            this.deleteCriteriaMenuSeparator,
            this.deleteGroupMenuItem,
            this.deleteCriteriaMenuItem,
            this.clearAllCriteriaMenuItem});
            this.criteriaContextMenu.Name = "contextMenuStrip1";
            resources.ApplyResources(this.criteriaContextMenu, "criteriaContextMenu");
            this.criteriaContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.filterContextMenu_Opening);
            // 
            // andGroupCriteriaMenuItem
            // 
            this.andGroupCriteriaMenuItem.Name = "andGroupCriteriaMenuItem";
            resources.ApplyResources(this.andGroupCriteriaMenuItem, "andGroupCriteriaMenuItem");
            this.andGroupCriteriaMenuItem.Click += new System.EventHandler(this.andGroupCriteriaMenuItem_Click);
            // 
            // orGroupCriteriaMenuItem
            // 
            this.orGroupCriteriaMenuItem.Name = "orGroupCriteriaMenuItem";
            resources.ApplyResources(this.orGroupCriteriaMenuItem, "orGroupCriteriaMenuItem");
            this.orGroupCriteriaMenuItem.Click += new System.EventHandler(this.orGroupCriteriaMenuItem_Click);
            // 
            // addCriteriaMenuSeparator
            // 
            this.addCriteriaMenuSeparator.Name = "addCriteriaMenuSeparator";
            resources.ApplyResources(this.addCriteriaMenuSeparator, "addCriteriaMenuSeparator");
            // 
            // addNewGroupCriteriaMenuItem
            // 
            this.addNewGroupCriteriaMenuItem.Name = "addNewGroupCriteriaMenuItem";
            resources.ApplyResources(this.addNewGroupCriteriaMenuItem, "addNewGroupCriteriaMenuItem");
            this.addNewGroupCriteriaMenuItem.Click += new System.EventHandler(this.addNewGroupCriteriaMenuItem_Click);
            // 
            // addNewCriteriaMenuItem
            // 
            this.addNewCriteriaMenuItem.Name = "addNewCriteriaMenuItem";
            resources.ApplyResources(this.addNewCriteriaMenuItem, "addNewCriteriaMenuItem");
            this.addNewCriteriaMenuItem.Click += new System.EventHandler(this.addNewFilterMenuItem_Click);
            // 
            // editCriteriaMenuItem
            // 
            this.editCriteriaMenuItem.Name = "editCriteriaMenuItem";
            resources.ApplyResources(this.editCriteriaMenuItem, "editCriteriaMenuItem");
            this.editCriteriaMenuItem.Click += new System.EventHandler(this.editFilterMenuItem_Click);
            // 
            // cutMenuSeparator
            // 
            this.cutMenuSeparator.Name = "cutMenuSeparator";
            resources.ApplyResources(this.cutMenuSeparator, "cutMenuSeparator");
            // 
            // cutMenuItem
            // 
            this.cutMenuItem.Name = "cutMenuItem";
            resources.ApplyResources(this.cutMenuItem, "cutMenuItem");
            this.cutMenuItem.Click += new System.EventHandler(this.cutMenuItem_Click);
            // 
            // copyMenuItem
            // 
            this.copyMenuItem.Name = "copyMenuItem";
            resources.ApplyResources(this.copyMenuItem, "copyMenuItem");
            this.copyMenuItem.Click += new System.EventHandler(this.copyMenuItem_Click);
            // 
            // pasteMenuItem
            // 
            resources.ApplyResources(this.pasteMenuItem, "pasteMenuItem");
            this.pasteMenuItem.Name = "pasteMenuItem";
            this.pasteMenuItem.Click += new System.EventHandler(this.pasteMenuItem_Click);
            // 
            // deleteCriteriaMenuSeparator
            // 
            this.deleteCriteriaMenuSeparator.Name = "deleteCriteriaMenuSeparator";
            resources.ApplyResources(this.deleteCriteriaMenuSeparator, "deleteCriteriaMenuSeparator");
            // 
            // deleteGroupMenuItem
            // 
            this.deleteGroupMenuItem.Name = "deleteGroupMenuItem";
            resources.ApplyResources(this.deleteGroupMenuItem, "deleteGroupMenuItem");
            this.deleteGroupMenuItem.Click += new System.EventHandler(this.deleteGroupToolStripMenuItem_Click);
            // 
            // deleteCriteriaMenuItem
            // 
            this.deleteCriteriaMenuItem.Name = "deleteCriteriaMenuItem";
            resources.ApplyResources(this.deleteCriteriaMenuItem, "deleteCriteriaMenuItem");
            this.deleteCriteriaMenuItem.Click += new System.EventHandler(this.deleteFilterMenuItem_Click);
            // 
            // clearAllCriteriaMenuItem
            // 
            this.clearAllCriteriaMenuItem.Name = "clearAllCriteriaMenuItem";
            resources.ApplyResources(this.clearAllCriteriaMenuItem, "clearAllCriteriaMenuItem");
            this.clearAllCriteriaMenuItem.Click += new System.EventHandler(this.clearAllCriteriaMenuItem_Click);
            // 
            // targetListView
            // 
            resources.ApplyResources(this.targetListView, "targetListView");
            this.targetListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnTarget});
            this.targetListView.ContextMenuStrip = this.targetsContextMenu;
            this.targetListView.FullRowSelect = true;
            this.targetListView.HideSelection = false;
            this.targetListView.LabelEdit = true;
            this.targetListView.MultiSelect = false;
            this.targetListView.Name = "targetListView";
            this.targetListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.targetListView.UseCompatibleStateImageBehavior = false;
            this.targetListView.View = System.Windows.Forms.View.Details;
            this.targetListView.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.targetListView_AfterLabelEdit);
            this.targetListView.SelectedIndexChanged += new System.EventHandler(this.targetListView_SelectedIndexChanged);
            this.targetListView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.targetListView_KeyUp);
            this.targetListView.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.targetListView_BeforeLabelEdit);
            // 
            // columnTarget
            // 
            resources.ApplyResources(this.columnTarget, "columnTarget");
            // 
            // targetsContextMenu
            // 
            this.targetsContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addTargetMenuItem,
            this.deleteTargetMenuItem,
            this.copyTargetMenuItem,
            this.renameTargetMenuItem});
            this.targetsContextMenu.Name = "targetsContextMenu";
            resources.ApplyResources(this.targetsContextMenu, "targetsContextMenu");
            // 
            // addTargetMenuItem
            // 
            this.addTargetMenuItem.Name = "addTargetMenuItem";
            resources.ApplyResources(this.addTargetMenuItem, "addTargetMenuItem");
            this.addTargetMenuItem.Click += new System.EventHandler(this.addTargetMenuItem_Click);
            // 
            // deleteTargetMenuItem
            // 
            this.deleteTargetMenuItem.Name = "deleteTargetMenuItem";
            resources.ApplyResources(this.deleteTargetMenuItem, "deleteTargetMenuItem");
            this.deleteTargetMenuItem.Click += new System.EventHandler(this.deleteTargetMenuItem_Click);
            // 
            // copyTargetMenuItem
            // 
            this.copyTargetMenuItem.Name = "copyTargetMenuItem";
            resources.ApplyResources(this.copyTargetMenuItem, "copyTargetMenuItem");
            this.copyTargetMenuItem.Click += new System.EventHandler(this.copyTargetMenuItem_Click);
            // 
            // renameTargetMenuItem
            // 
            this.renameTargetMenuItem.Name = "renameTargetMenuItem";
            resources.ApplyResources(this.renameTargetMenuItem, "renameTargetMenuItem");
            this.renameTargetMenuItem.Click += new System.EventHandler(this.renameTargetMenuItem_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // eventsSetupTableLayoutPanel
            // 
            resources.ApplyResources(this.eventsSetupTableLayoutPanel, "eventsSetupTableLayoutPanel");
            this.eventsSetupTableLayoutPanel.Controls.Add(this.terminationButtonLayoutPanel, 0, 1);
            this.eventsSetupTableLayoutPanel.Controls.Add(this.splitContainer1, 0, 0);
            this.eventsSetupTableLayoutPanel.Name = "eventsSetupTableLayoutPanel";
            // 
            // terminationButtonLayoutPanel
            // 
            resources.ApplyResources(this.terminationButtonLayoutPanel, "terminationButtonLayoutPanel");
            this.terminationButtonLayoutPanel.Controls.Add(this.buttonHelp);
            this.terminationButtonLayoutPanel.Controls.Add(this.cancelButton);
            this.terminationButtonLayoutPanel.Controls.Add(this.okButton);
            this.terminationButtonLayoutPanel.Name = "terminationButtonLayoutPanel";
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.targetListToolStripPanel);
            this.splitContainer1.Panel1.Controls.Add(this.targetListView);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.setupTabControl);
            // 
            // targetListToolStripPanel
            // 
            resources.ApplyResources(this.targetListToolStripPanel, "targetListToolStripPanel");
            this.targetListToolStripPanel.Controls.Add(this.targetListToolStrip);
            this.targetListToolStripPanel.Name = "targetListToolStripPanel";
            // 
            // targetListToolStrip
            // 
            resources.ApplyResources(this.targetListToolStrip, "targetListToolStrip");
            this.targetListToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.targetListToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.targetListNewToolStripButton,
            this.targetListCopyToolStripButton,
            this.targetListDeleteToolStripButton});
            this.targetListToolStrip.Name = "targetListToolStrip";
            // 
            // targetListNewToolStripButton
            // 
            this.targetListNewToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.targetListNewToolStripButton.Image = global::EventSystem.Configuration.Properties.Resources.NewTargetIcon;
            resources.ApplyResources(this.targetListNewToolStripButton, "targetListNewToolStripButton");
            this.targetListNewToolStripButton.Name = "targetListNewToolStripButton";
            this.targetListNewToolStripButton.Click += new System.EventHandler(this.addTargetMenuItem_Click);
            // 
            // targetListCopyToolStripButton
            // 
            this.targetListCopyToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.targetListCopyToolStripButton, "targetListCopyToolStripButton");
            this.targetListCopyToolStripButton.Name = "targetListCopyToolStripButton";
            this.targetListCopyToolStripButton.Click += new System.EventHandler(this.copyTargetMenuItem_Click);
            // 
            // targetListDeleteToolStripButton
            // 
            this.targetListDeleteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.targetListDeleteToolStripButton.Image = global::EventSystem.Configuration.Properties.Resources.TargetDeleteIcon;
            resources.ApplyResources(this.targetListDeleteToolStripButton, "targetListDeleteToolStripButton");
            this.targetListDeleteToolStripButton.Name = "targetListDeleteToolStripButton";
            this.targetListDeleteToolStripButton.Click += new System.EventHandler(this.deleteTargetMenuItem_Click);
            // 
            // setupTabControl
            // 
            resources.ApplyResources(this.setupTabControl, "setupTabControl");
            this.setupTabControl.Controls.Add(this.filtersTab);
            this.setupTabControl.Controls.Add(this.emailSetupTab);
            this.setupTabControl.Controls.Add(this.emailServerSetupTab);
            this.setupTabControl.Controls.Add(this.instantMessageTab);
            this.setupTabControl.Controls.Add(this.messagingAuthenticationTab);
            this.setupTabControl.Name = "setupTabControl";
            this.setupTabControl.SelectedIndex = 0;
            // 
            // filtersTab
            // 
            this.filtersTab.Controls.Add(this.messagesModeButton);
            this.filtersTab.Controls.Add(this.messagesAdvancedPanel);
            this.filtersTab.Controls.Add(this.messagesBasicPanel);
            resources.ApplyResources(this.filtersTab, "filtersTab");
            this.filtersTab.Name = "filtersTab";
            this.filtersTab.UseVisualStyleBackColor = true;
            // 
            // messagesModeButton
            // 
            resources.ApplyResources(this.messagesModeButton, "messagesModeButton");
            this.messagesModeButton.Name = "messagesModeButton";
            this.messagesModeButton.UseVisualStyleBackColor = true;
            this.messagesModeButton.Click += new System.EventHandler(this.messagesModeButton_Click);
            // 
            // messagesAdvancedPanel
            // 
            resources.ApplyResources(this.messagesAdvancedPanel, "messagesAdvancedPanel");
            this.messagesAdvancedPanel.Controls.Add(this.eventFilterTreeView);
            this.messagesAdvancedPanel.Controls.Add(this.eventSelectionCriteriaLabel);
            this.messagesAdvancedPanel.Controls.Add(this.enableCheckBoxAdvanced);
            this.messagesAdvancedPanel.Name = "messagesAdvancedPanel";
            // 
            // eventFilterTreeView
            // 
            this.eventFilterTreeView.AllowDrop = true;
            this.eventFilterTreeView.ContextMenuStrip = this.criteriaContextMenu;
            this.eventFilterTreeView.HideSelection = false;
            resources.ApplyResources(this.eventFilterTreeView, "eventFilterTreeView");
            this.eventFilterTreeView.Name = "eventFilterTreeView";
            this.eventFilterTreeView.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.eventFilterTreeView_NodeMouseDoubleClick);
            this.eventFilterTreeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.eventFilterTreeView_DragDrop);
            this.eventFilterTreeView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.eventFilterTreeView_KeyUp);
            this.eventFilterTreeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.eventFilterTreeView_NodeMouseClick);
            this.eventFilterTreeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.eventFilterTreeView_ItemDrag);
            this.eventFilterTreeView.DragOver += new System.Windows.Forms.DragEventHandler(this.eventFilterTreeView_DragOver);
            // 
            // eventSelectionCriteriaLabel
            // 
            resources.ApplyResources(this.eventSelectionCriteriaLabel, "eventSelectionCriteriaLabel");
            this.eventSelectionCriteriaLabel.Name = "eventSelectionCriteriaLabel";
            // 
            // enableCheckBoxAdvanced
            // 
            resources.ApplyResources(this.enableCheckBoxAdvanced, "enableCheckBoxAdvanced");
            this.enableCheckBoxAdvanced.Name = "enableCheckBoxAdvanced";
            this.enableCheckBoxAdvanced.UseVisualStyleBackColor = true;
            this.enableCheckBoxAdvanced.CheckedChanged += new System.EventHandler(this.enableCheckBoxAdvanced_CheckedChanged);
            // 
            // messagesBasicPanel
            // 
            resources.ApplyResources(this.messagesBasicPanel, "messagesBasicPanel");
            this.messagesBasicPanel.Controls.Add(this.enableCheckBoxBasic);
            this.messagesBasicPanel.Controls.Add(this.eventSelectionGroupBox);
            this.messagesBasicPanel.Name = "messagesBasicPanel";
            // 
            // enableCheckBoxBasic
            // 
            resources.ApplyResources(this.enableCheckBoxBasic, "enableCheckBoxBasic");
            this.enableCheckBoxBasic.Name = "enableCheckBoxBasic";
            this.enableCheckBoxBasic.UseVisualStyleBackColor = true;
            this.enableCheckBoxBasic.CheckedChanged += new System.EventHandler(this.enableCheckBoxBasic_CheckedChanged);
            // 
            // eventSelectionGroupBox
            // 
            resources.ApplyResources(this.eventSelectionGroupBox, "eventSelectionGroupBox");
            this.eventSelectionGroupBox.Controls.Add(this.categoriesLabel);
            this.eventSelectionGroupBox.Controls.Add(this.severityAllRadioButton);
            this.eventSelectionGroupBox.Controls.Add(this.severityLabel);
            this.eventSelectionGroupBox.Controls.Add(this.severityErrorsAndWarningsRadioButton);
            this.eventSelectionGroupBox.Controls.Add(this.severityErrorsOnlyRadioButton);
            this.eventSelectionGroupBox.Controls.Add(this.filterByCategoryCheckedListBox);
            this.eventSelectionGroupBox.Name = "eventSelectionGroupBox";
            this.eventSelectionGroupBox.TabStop = false;
            // 
            // categoriesLabel
            // 
            resources.ApplyResources(this.categoriesLabel, "categoriesLabel");
            this.categoriesLabel.Name = "categoriesLabel";
            // 
            // severityAllRadioButton
            // 
            resources.ApplyResources(this.severityAllRadioButton, "severityAllRadioButton");
            this.severityAllRadioButton.Name = "severityAllRadioButton";
            this.severityAllRadioButton.TabStop = true;
            this.severityAllRadioButton.UseVisualStyleBackColor = true;
            this.severityAllRadioButton.CheckedChanged += new System.EventHandler(this.typeAllMessagesRadioButton_CheckedChanged);
            // 
            // severityLabel
            // 
            resources.ApplyResources(this.severityLabel, "severityLabel");
            this.severityLabel.Name = "severityLabel";
            // 
            // severityErrorsAndWarningsRadioButton
            // 
            resources.ApplyResources(this.severityErrorsAndWarningsRadioButton, "severityErrorsAndWarningsRadioButton");
            this.severityErrorsAndWarningsRadioButton.Name = "severityErrorsAndWarningsRadioButton";
            this.severityErrorsAndWarningsRadioButton.UseVisualStyleBackColor = true;
            this.severityErrorsAndWarningsRadioButton.CheckedChanged += new System.EventHandler(this.typeErrorsAndWarningsRadioButton_CheckedChanged);
            // 
            // severityErrorsOnlyRadioButton
            // 
            resources.ApplyResources(this.severityErrorsOnlyRadioButton, "severityErrorsOnlyRadioButton");
            this.severityErrorsOnlyRadioButton.Name = "severityErrorsOnlyRadioButton";
            this.severityErrorsOnlyRadioButton.UseVisualStyleBackColor = true;
            this.severityErrorsOnlyRadioButton.CheckedChanged += new System.EventHandler(this.typeErrorsOnlyRadioButton_CheckedChanged);
            // 
            // filterByCategoryCheckedListBox
            // 
            resources.ApplyResources(this.filterByCategoryCheckedListBox, "filterByCategoryCheckedListBox");
            this.filterByCategoryCheckedListBox.BackColor = System.Drawing.SystemColors.Window;
            this.filterByCategoryCheckedListBox.CheckOnClick = true;
            this.filterByCategoryCheckedListBox.FormattingEnabled = true;
            this.filterByCategoryCheckedListBox.Name = "filterByCategoryCheckedListBox";
            this.filterByCategoryCheckedListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.filterByCategoryCheckedListBox_ItemCheck);
            this.filterByCategoryCheckedListBox.MouseEnter += new System.EventHandler(this.filterByCategoryCheckedListBox_MouseEnter);
            this.filterByCategoryCheckedListBox.MouseLeave += new System.EventHandler(this.filterByCategoryCheckedListBox_MouseLeave);
            // 
            // emailSetupTab
            // 
            this.emailSetupTab.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.emailSetupTab, "emailSetupTab");
            this.emailSetupTab.Name = "emailSetupTab";
            this.emailSetupTab.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.emailCcText, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.emailToText, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.emailBccText, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.emailToSelectButton, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.emailCcSelectButton, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.emailBccSelectButton, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.emailImportanceLabel, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.emailImportanceComboBox, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.emailSubjectLabel, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.emailSubjectText, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.emailSubjectInsertButton, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.encodingLabel, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.emailEncodingComboBox, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.emailBodyInsertButton, 2, 6);
            this.tableLayoutPanel1.Controls.Add(this.emailBodyText, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.emailBodyLabel, 0, 6);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // emailCcText
            // 
            resources.ApplyResources(this.emailCcText, "emailCcText");
            this.tableLayoutPanel1.SetColumnSpan(this.emailCcText, 2);
            this.emailCcText.Name = "emailCcText";
            this.emailCcText.TextChanged += new System.EventHandler(this.emailCcText_TextChanged);
            // 
            // emailToText
            // 
            resources.ApplyResources(this.emailToText, "emailToText");
            this.tableLayoutPanel1.SetColumnSpan(this.emailToText, 2);
            this.emailToText.Name = "emailToText";
            this.emailToText.TextChanged += new System.EventHandler(this.emailToText_TextChanged);
            // 
            // emailBccText
            // 
            resources.ApplyResources(this.emailBccText, "emailBccText");
            this.tableLayoutPanel1.SetColumnSpan(this.emailBccText, 2);
            this.emailBccText.Name = "emailBccText";
            this.emailBccText.TextChanged += new System.EventHandler(this.emailBccText_TextChanged);
            // 
            // emailToSelectButton
            // 
            resources.ApplyResources(this.emailToSelectButton, "emailToSelectButton");
            this.emailToSelectButton.Name = "emailToSelectButton";
            this.emailToSelectButton.UseVisualStyleBackColor = true;
            this.emailToSelectButton.Click += new System.EventHandler(this.emailToSelectButton_Click);
            // 
            // emailCcSelectButton
            // 
            resources.ApplyResources(this.emailCcSelectButton, "emailCcSelectButton");
            this.emailCcSelectButton.Name = "emailCcSelectButton";
            this.emailCcSelectButton.UseVisualStyleBackColor = true;
            this.emailCcSelectButton.Click += new System.EventHandler(this.emailCcSelectButton_Click);
            // 
            // emailBccSelectButton
            // 
            resources.ApplyResources(this.emailBccSelectButton, "emailBccSelectButton");
            this.emailBccSelectButton.Name = "emailBccSelectButton";
            this.emailBccSelectButton.UseVisualStyleBackColor = true;
            this.emailBccSelectButton.Click += new System.EventHandler(this.emailBccSelectButton_Click);
            // 
            // emailImportanceLabel
            // 
            resources.ApplyResources(this.emailImportanceLabel, "emailImportanceLabel");
            this.emailImportanceLabel.Name = "emailImportanceLabel";
            // 
            // emailImportanceComboBox
            // 
            this.emailImportanceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.emailImportanceComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.emailImportanceComboBox, "emailImportanceComboBox");
            this.emailImportanceComboBox.Name = "emailImportanceComboBox";
            this.emailImportanceComboBox.SelectedIndexChanged += new System.EventHandler(this.emailImportanceCombo_SelectedIndexChanged);
            // 
            // emailSubjectLabel
            // 
            resources.ApplyResources(this.emailSubjectLabel, "emailSubjectLabel");
            this.emailSubjectLabel.Name = "emailSubjectLabel";
            // 
            // emailSubjectText
            // 
            resources.ApplyResources(this.emailSubjectText, "emailSubjectText");
            this.emailSubjectText.Name = "emailSubjectText";
            this.emailSubjectText.TextChanged += new System.EventHandler(this.emailSubjectText_TextChanged);
            // 
            // emailSubjectInsertButton
            // 
            resources.ApplyResources(this.emailSubjectInsertButton, "emailSubjectInsertButton");
            this.emailSubjectInsertButton.Name = "emailSubjectInsertButton";
            this.emailSubjectInsertButton.UseVisualStyleBackColor = true;
            this.emailSubjectInsertButton.Click += new System.EventHandler(this.emailSubjectInsertButton_Click);
            // 
            // encodingLabel
            // 
            resources.ApplyResources(this.encodingLabel, "encodingLabel");
            this.encodingLabel.Name = "encodingLabel";
            // 
            // emailEncodingComboBox
            // 
            resources.ApplyResources(this.emailEncodingComboBox, "emailEncodingComboBox");
            this.emailEncodingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.emailEncodingComboBox.FormattingEnabled = true;
            this.emailEncodingComboBox.Name = "emailEncodingComboBox";
            this.emailEncodingComboBox.SelectedIndexChanged += new System.EventHandler(this.emailEncodingComboBox_SelectedIndexChanged);
            // 
            // emailBodyInsertButton
            // 
            resources.ApplyResources(this.emailBodyInsertButton, "emailBodyInsertButton");
            this.emailBodyInsertButton.Name = "emailBodyInsertButton";
            this.emailBodyInsertButton.UseVisualStyleBackColor = true;
            this.emailBodyInsertButton.Click += new System.EventHandler(this.emailBodyInsertButton_Click);
            // 
            // emailBodyText
            // 
            this.emailBodyText.AcceptsReturn = true;
            resources.ApplyResources(this.emailBodyText, "emailBodyText");
            this.emailBodyText.Name = "emailBodyText";
            this.emailBodyText.TextChanged += new System.EventHandler(this.emailBodyText_TextChanged);
            // 
            // emailBodyLabel
            // 
            resources.ApplyResources(this.emailBodyLabel, "emailBodyLabel");
            this.emailBodyLabel.Name = "emailBodyLabel";
            // 
            // emailServerSetupTab
            // 
            this.emailServerSetupTab.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this.emailServerSetupTab, "emailServerSetupTab");
            this.emailServerSetupTab.Name = "emailServerSetupTab";
            this.emailServerSetupTab.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.emailFromText, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.mailAccountTestButton, 1, 8);
            this.tableLayoutPanel2.Controls.Add(this.emailFromLabel, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.emailPortLabel, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.emailAuthCheckbox, 0, 5);
            this.tableLayoutPanel2.Controls.Add(this.emailPortNumericUpDown, 1, 4);
            this.tableLayoutPanel2.Controls.Add(this.emailUserNameLabel, 0, 6);
            this.tableLayoutPanel2.Controls.Add(this.emailUserNameText, 1, 6);
            this.tableLayoutPanel2.Controls.Add(this.emailPasswordLabel, 0, 7);
            this.tableLayoutPanel2.Controls.Add(this.emailServerText, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.emailPasswordText, 1, 7);
            this.tableLayoutPanel2.Controls.Add(this.emailFromAddressText, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.emailServerLabel, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.emailFromAddressLabel, 0, 1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // emailFromText
            // 
            resources.ApplyResources(this.emailFromText, "emailFromText");
            this.emailFromText.Name = "emailFromText";
            this.emailFromText.TextChanged += new System.EventHandler(this.emailFromText_TextChanged);
            // 
            // mailAccountTestButton
            // 
            resources.ApplyResources(this.mailAccountTestButton, "mailAccountTestButton");
            this.mailAccountTestButton.Name = "mailAccountTestButton";
            this.mailAccountTestButton.UseVisualStyleBackColor = true;
            this.mailAccountTestButton.Click += new System.EventHandler(this.accountTestButton_Click);
            // 
            // emailFromLabel
            // 
            resources.ApplyResources(this.emailFromLabel, "emailFromLabel");
            this.emailFromLabel.Name = "emailFromLabel";
            // 
            // emailPortLabel
            // 
            resources.ApplyResources(this.emailPortLabel, "emailPortLabel");
            this.emailPortLabel.Name = "emailPortLabel";
            // 
            // emailAuthCheckbox
            // 
            resources.ApplyResources(this.emailAuthCheckbox, "emailAuthCheckbox");
            this.tableLayoutPanel2.SetColumnSpan(this.emailAuthCheckbox, 2);
            this.emailAuthCheckbox.Name = "emailAuthCheckbox";
            this.emailAuthCheckbox.UseVisualStyleBackColor = true;
            this.emailAuthCheckbox.CheckedChanged += new System.EventHandler(this.emailAuthCheckbox_CheckedChanged);
            // 
            // emailPortNumericUpDown
            // 
            resources.ApplyResources(this.emailPortNumericUpDown, "emailPortNumericUpDown");
            this.emailPortNumericUpDown.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.emailPortNumericUpDown.Name = "emailPortNumericUpDown";
            this.emailPortNumericUpDown.ValueChanged += new System.EventHandler(this.emailPortNumericUpDown_ValueChanged);
            // 
            // emailUserNameLabel
            // 
            resources.ApplyResources(this.emailUserNameLabel, "emailUserNameLabel");
            this.emailUserNameLabel.Name = "emailUserNameLabel";
            // 
            // emailUserNameText
            // 
            resources.ApplyResources(this.emailUserNameText, "emailUserNameText");
            this.emailUserNameText.Name = "emailUserNameText";
            this.emailUserNameText.TextChanged += new System.EventHandler(this.emailUserNameText_TextChanged);
            // 
            // emailPasswordLabel
            // 
            resources.ApplyResources(this.emailPasswordLabel, "emailPasswordLabel");
            this.emailPasswordLabel.Name = "emailPasswordLabel";
            // 
            // emailServerText
            // 
            resources.ApplyResources(this.emailServerText, "emailServerText");
            this.emailServerText.Name = "emailServerText";
            this.emailServerText.TextChanged += new System.EventHandler(this.emailServerText_TextChanged);
            // 
            // emailPasswordText
            // 
            resources.ApplyResources(this.emailPasswordText, "emailPasswordText");
            this.emailPasswordText.Name = "emailPasswordText";
            this.emailPasswordText.UseSystemPasswordChar = true;
            this.emailPasswordText.TextChanged += new System.EventHandler(this.emailPasswordText_TextChanged);
            // 
            // emailFromAddressText
            // 
            resources.ApplyResources(this.emailFromAddressText, "emailFromAddressText");
            this.emailFromAddressText.Name = "emailFromAddressText";
            this.emailFromAddressText.TextChanged += new System.EventHandler(this.emailFromText_TextChanged);
            // 
            // emailServerLabel
            // 
            resources.ApplyResources(this.emailServerLabel, "emailServerLabel");
            this.emailServerLabel.Name = "emailServerLabel";
            // 
            // emailFromAddressLabel
            // 
            resources.ApplyResources(this.emailFromAddressLabel, "emailFromAddressLabel");
            this.emailFromAddressLabel.Name = "emailFromAddressLabel";
            // 
            // instantMessageTab
            // 
            this.instantMessageTab.Controls.Add(this.messageTableLayoutPanel);
            resources.ApplyResources(this.instantMessageTab, "instantMessageTab");
            this.instantMessageTab.Name = "instantMessageTab";
            this.instantMessageTab.UseVisualStyleBackColor = true;
            // 
            // messageTableLayoutPanel
            // 
            resources.ApplyResources(this.messageTableLayoutPanel, "messageTableLayoutPanel");
            this.messageTableLayoutPanel.Controls.Add(this.instantMessageToLabel, 0, 2);
            this.messageTableLayoutPanel.Controls.Add(this.instantMessageBodyText, 1, 4);
            this.messageTableLayoutPanel.Controls.Add(this.instantMessageMessageLabel, 0, 4);
            this.messageTableLayoutPanel.Controls.Add(this.instantMessageMessageInsertButton, 2, 4);
            this.messageTableLayoutPanel.Controls.Add(this.instantMessageToText, 1, 2);
            this.messageTableLayoutPanel.Controls.Add(this.flowLayoutPanel1, 1, 0);
            this.messageTableLayoutPanel.Controls.Add(this.instantMessageSendAsLabel, 0, 0);
            this.messageTableLayoutPanel.Name = "messageTableLayoutPanel";
            // 
            // instantMessageToLabel
            // 
            resources.ApplyResources(this.instantMessageToLabel, "instantMessageToLabel");
            this.instantMessageToLabel.Name = "instantMessageToLabel";
            // 
            // instantMessageBodyText
            // 
            this.instantMessageBodyText.AcceptsReturn = true;
            resources.ApplyResources(this.instantMessageBodyText, "instantMessageBodyText");
            this.instantMessageBodyText.Name = "instantMessageBodyText";
            this.instantMessageBodyText.TextChanged += new System.EventHandler(this.instantMessageBodyText_TextChanged);
            // 
            // instantMessageMessageLabel
            // 
            resources.ApplyResources(this.instantMessageMessageLabel, "instantMessageMessageLabel");
            this.instantMessageMessageLabel.Name = "instantMessageMessageLabel";
            // 
            // instantMessageMessageInsertButton
            // 
            resources.ApplyResources(this.instantMessageMessageInsertButton, "instantMessageMessageInsertButton");
            this.instantMessageMessageInsertButton.Name = "instantMessageMessageInsertButton";
            this.instantMessageMessageInsertButton.UseVisualStyleBackColor = true;
            this.instantMessageMessageInsertButton.Click += new System.EventHandler(this.instantMessageBodyInsertButton_Click);
            // 
            // instantMessageToText
            // 
            resources.ApplyResources(this.instantMessageToText, "instantMessageToText");
            this.instantMessageToText.Name = "instantMessageToText";
            this.instantMessageToText.TextChanged += new System.EventHandler(this.instantMessageToText_TextChanged);
            this.instantMessageToText.Validating += new System.ComponentModel.CancelEventHandler(this.instantMessageToText_Validating);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.instantMessageSendAsIMRadioButton);
            this.flowLayoutPanel1.Controls.Add(this.instantMessageSendAsSMSRadioButton);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // instantMessageSendAsIMRadioButton
            // 
            resources.ApplyResources(this.instantMessageSendAsIMRadioButton, "instantMessageSendAsIMRadioButton");
            this.instantMessageSendAsIMRadioButton.Checked = true;
            this.instantMessageSendAsIMRadioButton.Name = "instantMessageSendAsIMRadioButton";
            this.instantMessageSendAsIMRadioButton.TabStop = true;
            this.instantMessageSendAsIMRadioButton.UseVisualStyleBackColor = true;
            this.instantMessageSendAsIMRadioButton.CheckedChanged += new System.EventHandler(this.instantMessageSendAsIMRadioButton_CheckedChanged);
            // 
            // instantMessageSendAsSMSRadioButton
            // 
            resources.ApplyResources(this.instantMessageSendAsSMSRadioButton, "instantMessageSendAsSMSRadioButton");
            this.instantMessageSendAsSMSRadioButton.Name = "instantMessageSendAsSMSRadioButton";
            this.instantMessageSendAsSMSRadioButton.UseVisualStyleBackColor = true;
            // 
            // instantMessageSendAsLabel
            // 
            resources.ApplyResources(this.instantMessageSendAsLabel, "instantMessageSendAsLabel");
            this.instantMessageSendAsLabel.Name = "instantMessageSendAsLabel";
            // 
            // messagingAuthenticationTab
            // 
            this.messagingAuthenticationTab.Controls.Add(this.messagingAuthenticationTableLayoutPanel);
            resources.ApplyResources(this.messagingAuthenticationTab, "messagingAuthenticationTab");
            this.messagingAuthenticationTab.Name = "messagingAuthenticationTab";
            this.messagingAuthenticationTab.UseVisualStyleBackColor = true;
            // 
            // messagingAuthenticationTableLayoutPanel
            // 
            resources.ApplyResources(this.messagingAuthenticationTableLayoutPanel, "messagingAuthenticationTableLayoutPanel");
            this.messagingAuthenticationTableLayoutPanel.Controls.Add(this.messageNetworkSettingsPanel, 0, 4);
            this.messagingAuthenticationTableLayoutPanel.Controls.Add(this.messageAuthenticationUserNameLabel, 0, 1);
            this.messagingAuthenticationTableLayoutPanel.Controls.Add(this.messageAuthenticationScreenNameText, 1, 3);
            this.messagingAuthenticationTableLayoutPanel.Controls.Add(this.messageAuthenticationUserNameText, 1, 1);
            this.messagingAuthenticationTableLayoutPanel.Controls.Add(this.messageAuthenticationPasswordLabel, 0, 2);
            this.messagingAuthenticationTableLayoutPanel.Controls.Add(this.messageAuthenticationPasswordText, 1, 2);
            this.messagingAuthenticationTableLayoutPanel.Controls.Add(this.messageAuthenticationScreenNameLabel, 0, 3);
            this.messagingAuthenticationTableLayoutPanel.Controls.Add(this.messageAuthenticationPortNumericUpDown, 1, 6);
            this.messagingAuthenticationTableLayoutPanel.Controls.Add(this.messageAuthenticationServerText, 1, 5);
            this.messagingAuthenticationTableLayoutPanel.Controls.Add(this.messageAuthenticationPortLabel, 0, 6);
            this.messagingAuthenticationTableLayoutPanel.Controls.Add(this.messageAuthenticationServerLabel, 0, 5);
            this.messagingAuthenticationTableLayoutPanel.Controls.Add(this.messageLicensePanel, 0, 7);
            this.messagingAuthenticationTableLayoutPanel.Controls.Add(this.accountTestButton, 1, 8);
            this.messagingAuthenticationTableLayoutPanel.Controls.Add(this.messageAccountSettingsWarningLabel, 0, 0);
            this.messagingAuthenticationTableLayoutPanel.Name = "messagingAuthenticationTableLayoutPanel";
            // 
            // messageNetworkSettingsPanel
            // 
            this.messagingAuthenticationTableLayoutPanel.SetColumnSpan(this.messageNetworkSettingsPanel, 2);
            this.messageNetworkSettingsPanel.Controls.Add(this.messageCustomNetworkSettingsRadioButton);
            this.messageNetworkSettingsPanel.Controls.Add(this.messagePublicNetworkSettingsRadioButton);
            resources.ApplyResources(this.messageNetworkSettingsPanel, "messageNetworkSettingsPanel");
            this.messageNetworkSettingsPanel.Name = "messageNetworkSettingsPanel";
            // 
            // messageCustomNetworkSettingsRadioButton
            // 
            resources.ApplyResources(this.messageCustomNetworkSettingsRadioButton, "messageCustomNetworkSettingsRadioButton");
            this.messageCustomNetworkSettingsRadioButton.Name = "messageCustomNetworkSettingsRadioButton";
            this.messageCustomNetworkSettingsRadioButton.UseVisualStyleBackColor = true;
            // 
            // messagePublicNetworkSettingsRadioButton
            // 
            resources.ApplyResources(this.messagePublicNetworkSettingsRadioButton, "messagePublicNetworkSettingsRadioButton");
            this.messagePublicNetworkSettingsRadioButton.Checked = true;
            this.messagePublicNetworkSettingsRadioButton.Name = "messagePublicNetworkSettingsRadioButton";
            this.messagePublicNetworkSettingsRadioButton.TabStop = true;
            this.messagePublicNetworkSettingsRadioButton.UseVisualStyleBackColor = true;
            this.messagePublicNetworkSettingsRadioButton.CheckedChanged += new System.EventHandler(this.messagePublicNetworkSettingsRadioButton_CheckedChanged);
            // 
            // messageAuthenticationUserNameLabel
            // 
            resources.ApplyResources(this.messageAuthenticationUserNameLabel, "messageAuthenticationUserNameLabel");
            this.messageAuthenticationUserNameLabel.Name = "messageAuthenticationUserNameLabel";
            // 
            // messageAuthenticationScreenNameText
            // 
            resources.ApplyResources(this.messageAuthenticationScreenNameText, "messageAuthenticationScreenNameText");
            this.messageAuthenticationScreenNameText.Name = "messageAuthenticationScreenNameText";
            this.messageAuthenticationScreenNameText.TextChanged += new System.EventHandler(this.messageAuthenticationScreenNameText_TextChanged);
            // 
            // messageAuthenticationUserNameText
            // 
            resources.ApplyResources(this.messageAuthenticationUserNameText, "messageAuthenticationUserNameText");
            this.messageAuthenticationUserNameText.Name = "messageAuthenticationUserNameText";
            this.messageAuthenticationUserNameText.TextChanged += new System.EventHandler(this.messageAuthenticationUserNameText_TextChanged);
            this.messageAuthenticationUserNameText.Validating += new System.ComponentModel.CancelEventHandler(this.messageAuthenticationUserNameText_Validating);
            // 
            // messageAuthenticationPasswordLabel
            // 
            resources.ApplyResources(this.messageAuthenticationPasswordLabel, "messageAuthenticationPasswordLabel");
            this.messageAuthenticationPasswordLabel.Name = "messageAuthenticationPasswordLabel";
            // 
            // messageAuthenticationPasswordText
            // 
            resources.ApplyResources(this.messageAuthenticationPasswordText, "messageAuthenticationPasswordText");
            this.messageAuthenticationPasswordText.Name = "messageAuthenticationPasswordText";
            this.messageAuthenticationPasswordText.UseSystemPasswordChar = true;
            this.messageAuthenticationPasswordText.TextChanged += new System.EventHandler(this.messageAuthenticationPasswordText_TextChanged);
            // 
            // messageAuthenticationScreenNameLabel
            // 
            resources.ApplyResources(this.messageAuthenticationScreenNameLabel, "messageAuthenticationScreenNameLabel");
            this.messageAuthenticationScreenNameLabel.Name = "messageAuthenticationScreenNameLabel";
            // 
            // messageAuthenticationPortNumericUpDown
            // 
            resources.ApplyResources(this.messageAuthenticationPortNumericUpDown, "messageAuthenticationPortNumericUpDown");
            this.messageAuthenticationPortNumericUpDown.Maximum = new decimal(new int[] {
            50000,
            0,
            0,
            0});
            this.messageAuthenticationPortNumericUpDown.Name = "messageAuthenticationPortNumericUpDown";
            this.messageAuthenticationPortNumericUpDown.ValueChanged += new System.EventHandler(this.messageAuthenticationPortNumericUpDown_ValueChanged);
            // 
            // messageAuthenticationServerText
            // 
            resources.ApplyResources(this.messageAuthenticationServerText, "messageAuthenticationServerText");
            this.messageAuthenticationServerText.Name = "messageAuthenticationServerText";
            this.messageAuthenticationServerText.TextChanged += new System.EventHandler(this.messageAuthenticationServerText_TextChanged);
            // 
            // messageAuthenticationPortLabel
            // 
            resources.ApplyResources(this.messageAuthenticationPortLabel, "messageAuthenticationPortLabel");
            this.messageAuthenticationPortLabel.Name = "messageAuthenticationPortLabel";
            // 
            // messageAuthenticationServerLabel
            // 
            resources.ApplyResources(this.messageAuthenticationServerLabel, "messageAuthenticationServerLabel");
            this.messageAuthenticationServerLabel.Name = "messageAuthenticationServerLabel";
            // 
            // messageLicensePanel
            // 
            resources.ApplyResources(this.messageLicensePanel, "messageLicensePanel");
            this.messageLicensePanel.BackColor = System.Drawing.SystemColors.Control;
            this.messagingAuthenticationTableLayoutPanel.SetColumnSpan(this.messageLicensePanel, 2);
            this.messageLicensePanel.Controls.Add(this.messageLicenseText);
            this.messageLicensePanel.Name = "messageLicensePanel";
            // 
            // messageLicenseText
            // 
            this.messageLicenseText.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.messageLicenseText, "messageLicenseText");
            this.messageLicenseText.Name = "messageLicenseText";
            this.messageLicenseText.ReadOnly = true;
            // 
            // accountTestButton
            // 
            resources.ApplyResources(this.accountTestButton, "accountTestButton");
            this.accountTestButton.Name = "accountTestButton";
            this.accountTestButton.UseVisualStyleBackColor = true;
            this.accountTestButton.Click += new System.EventHandler(this.accountTestButton_Click);
            // 
            // messageAccountSettingsWarningLabel
            // 
            resources.ApplyResources(this.messageAccountSettingsWarningLabel, "messageAccountSettingsWarningLabel");
            this.messagingAuthenticationTableLayoutPanel.SetColumnSpan(this.messageAccountSettingsWarningLabel, 2);
            this.messageAccountSettingsWarningLabel.Name = "messageAccountSettingsWarningLabel";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.eventsSetupTableLayoutPanel);
            this.Name = "EventConfigurationForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EventConfigurationForm_FormClosing);
            this.criteriaContextMenu.ResumeLayout(false);
            this.targetsContextMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.eventsSetupTableLayoutPanel.ResumeLayout(false);
            this.terminationButtonLayoutPanel.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.targetListToolStripPanel.ResumeLayout(false);
            this.targetListToolStripPanel.PerformLayout();
            this.targetListToolStrip.ResumeLayout(false);
            this.targetListToolStrip.PerformLayout();
            this.setupTabControl.ResumeLayout(false);
            this.filtersTab.ResumeLayout(false);
            this.messagesAdvancedPanel.ResumeLayout(false);
            this.messagesAdvancedPanel.PerformLayout();
            this.messagesBasicPanel.ResumeLayout(false);
            this.messagesBasicPanel.PerformLayout();
            this.eventSelectionGroupBox.ResumeLayout(false);
            this.eventSelectionGroupBox.PerformLayout();
            this.emailSetupTab.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.emailServerSetupTab.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.emailPortNumericUpDown)).EndInit();
            this.instantMessageTab.ResumeLayout(false);
            this.messageTableLayoutPanel.ResumeLayout(false);
            this.messageTableLayoutPanel.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.messagingAuthenticationTab.ResumeLayout(false);
            this.messagingAuthenticationTab.PerformLayout();
            this.messagingAuthenticationTableLayoutPanel.ResumeLayout(false);
            this.messagingAuthenticationTableLayoutPanel.PerformLayout();
            this.messageNetworkSettingsPanel.ResumeLayout(false);
            this.messageNetworkSettingsPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.messageAuthenticationPortNumericUpDown)).EndInit();
            this.messageLicensePanel.ResumeLayout(false);
            this.messageLicensePanel.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ContextMenuStrip criteriaContextMenu;
        private System.Windows.Forms.ToolStripMenuItem addNewCriteriaMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editCriteriaMenuItem;
        private System.Windows.Forms.ToolStripSeparator deleteCriteriaMenuSeparator;
        private System.Windows.Forms.ToolStripMenuItem deleteCriteriaMenuItem;
        private System.Windows.Forms.ListView targetListView;
        private System.Windows.Forms.ColumnHeader columnTarget;
        private System.Windows.Forms.ContextMenuStrip targetsContextMenu;
        private System.Windows.Forms.ToolStripMenuItem addTargetMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteTargetMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyTargetMenuItem;
        private ErrorProvider errorProvider1;
        private System.Windows.Forms.ToolStripMenuItem renameTargetMenuItem;
        private System.Windows.Forms.TableLayoutPanel eventsSetupTableLayoutPanel;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.FlowLayoutPanel terminationButtonLayoutPanel;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.TabControl setupTabControl;
        private System.Windows.Forms.TabPage filtersTab;
        private System.Windows.Forms.Button messagesModeButton;
        private System.Windows.Forms.Panel messagesAdvancedPanel;
        private System.Windows.Forms.Panel messagesBasicPanel;
        private System.Windows.Forms.GroupBox eventSelectionGroupBox;
        private System.Windows.Forms.RadioButton severityErrorsAndWarningsRadioButton;
        private System.Windows.Forms.RadioButton severityErrorsOnlyRadioButton;
        private System.Windows.Forms.TabPage emailSetupTab;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TextBox emailBodyText;
        private System.Windows.Forms.TextBox emailSubjectText;
        private System.Windows.Forms.TextBox emailCcText;
        private System.Windows.Forms.TextBox emailToText;
        private System.Windows.Forms.Label emailImportanceLabel;
        private System.Windows.Forms.Label emailSubjectLabel;
        private System.Windows.Forms.Label emailBodyLabel;
        private System.Windows.Forms.TextBox emailBccText;
        private System.Windows.Forms.ComboBox emailImportanceComboBox;
        private System.Windows.Forms.Button emailSubjectInsertButton;
        private System.Windows.Forms.Button emailBodyInsertButton;
        private System.Windows.Forms.TabPage emailServerSetupTab;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.NumericUpDown emailPortNumericUpDown;
        private System.Windows.Forms.TextBox emailServerText;
        private System.Windows.Forms.TextBox emailPasswordText;
        private System.Windows.Forms.TextBox emailUserNameText;
        private System.Windows.Forms.Label emailServerLabel;
        private System.Windows.Forms.CheckBox emailAuthCheckbox;
        private System.Windows.Forms.Label emailUserNameLabel;
        private System.Windows.Forms.Label emailPasswordLabel;
        private System.Windows.Forms.Label emailPortLabel;
        private System.Windows.Forms.TabPage instantMessageTab;
        private System.Windows.Forms.TableLayoutPanel messageTableLayoutPanel;
        private System.Windows.Forms.Button instantMessageMessageInsertButton;
        private System.Windows.Forms.Label instantMessageToLabel;
        private System.Windows.Forms.Label instantMessageMessageLabel;
        private System.Windows.Forms.TextBox instantMessageToText;
        private System.Windows.Forms.TextBox instantMessageBodyText;
        private System.Windows.Forms.TabPage messagingAuthenticationTab;
        private System.Windows.Forms.TableLayoutPanel messagingAuthenticationTableLayoutPanel;
        private System.Windows.Forms.NumericUpDown messageAuthenticationPortNumericUpDown;
        private System.Windows.Forms.Label messageAuthenticationUserNameLabel;
        private System.Windows.Forms.Label messageAuthenticationPortLabel;
        private System.Windows.Forms.TextBox messageAuthenticationScreenNameText;
        private System.Windows.Forms.TextBox messageAuthenticationUserNameText;
        private System.Windows.Forms.Label messageAuthenticationPasswordLabel;
        private System.Windows.Forms.TextBox messageAuthenticationPasswordText;
        private System.Windows.Forms.TextBox messageAuthenticationServerText;
        private System.Windows.Forms.Label messageAuthenticationServerLabel;
        private System.Windows.Forms.Label messageAuthenticationScreenNameLabel;
        private System.Windows.Forms.RadioButton instantMessageSendAsIMRadioButton;
        private System.Windows.Forms.Label instantMessageSendAsLabel;
        private System.Windows.Forms.RadioButton instantMessageSendAsSMSRadioButton;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.ToolStrip targetListToolStrip;
        private System.Windows.Forms.ToolStripButton targetListNewToolStripButton;
        private System.Windows.Forms.ToolStripButton targetListDeleteToolStripButton;
        private System.Windows.Forms.ToolStripButton targetListCopyToolStripButton;
        private System.Windows.Forms.Button emailToSelectButton;
        private System.Windows.Forms.Button emailCcSelectButton;
        private System.Windows.Forms.Button emailBccSelectButton;
        private System.Windows.Forms.Label encodingLabel;
        private System.Windows.Forms.ComboBox emailEncodingComboBox;
        private System.Windows.Forms.Panel targetListToolStripPanel;
        private Panel messageLicensePanel;
        private RadioButton messageCustomNetworkSettingsRadioButton;
        private RadioButton messagePublicNetworkSettingsRadioButton;

        #endregion

        private System.Windows.Forms.ToolStripMenuItem andGroupCriteriaMenuItem;
        private System.Windows.Forms.ToolStripMenuItem orGroupCriteriaMenuItem;
        private System.Windows.Forms.ToolStripSeparator addCriteriaMenuSeparator;
        private System.Windows.Forms.ToolStripMenuItem addNewGroupCriteriaMenuItem;        
        private System.Windows.Forms.ToolStripMenuItem clearAllCriteriaMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteGroupMenuItem;
   
        
        private System.Windows.Forms.ToolStripSeparator cutMenuSeparator;
        private System.Windows.Forms.ToolStripMenuItem cutMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteMenuItem;

        #region Define Individual Targets Views

        //Controls on Event Definition form

        private Label eventSelectionCriteriaLabel;
        private CheckBox enableCheckBoxAdvanced;

        //******* Basic Event View Control Fields *******
        private CheckBox enableCheckBoxBasic;
        private RadioButton severityAllRadioButton;
        private Label severityLabel;
        private Label categoriesLabel;
        private CheckedListBox filterByCategoryCheckedListBox;
        //******* End Basic Event View Control Fields *******

        //Controls for Messages, Email and Account Set-up Tabs
        //Email Configuration
        private Panel messageNetworkSettingsPanel;
        private TextBox messageLicenseText;        
        private TextBox emailFromText;
        private Label emailFromLabel;
        private TextBox emailFromAddressText;
        private Label emailFromAddressLabel;
        private Button accountTestButton;
        private TreeView eventFilterTreeView;     
        private Button mailAccountTestButton;
        private Button buttonHelp;
        private Label messageAccountSettingsWarningLabel;        
        #endregion
    }
}
