/*
 * Shows one inventory event as a read-only HTML report in a rich-edit control, with copy and print
 * buttons on a toolbar. Populate stores the event and queues work on the thread pool. That work
 * shows a "generating" message on the UI thread, then on a second pool thread serializes the event
 * to XML, transforms it with an XSL stylesheet into HTML, and posts the HTML back to
 * ConfigureReportControl. The field m_currentEvent is shared between the UI thread and these
 * workers, so clearing it makes the next build show the no-data text. ConfigureReportControl marks
 * placeholder text through the editor's Tag, and UpdateToolbar reads that mark to enable or
 * disable the buttons.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.Serialization;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraPrinting;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraPrintingLinks;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraRichEdit;
using DevExpress.Xpo;
using Seagull.BtSystem;
using Seagull.BtSystem.DevExpressUtil;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.BtStringResources;
using Seagull.DataViewer;
using Seagull.DataViewer.DataAccess;
using Seagull.XpoDataAccess;
using Seagull.Framework.Utility;

#pragma warning disable 1584,1711,1572,1581,1580

namespace Seagull.DataViewer.InventoryEvents
{
	internal class InventoryEventDetails : DevExpress.XtraEditors.XtraUserControl, ILocalizable
	{
      /// <summary>
      /// Registry subkey for this control, formed by appending \Details to the plugin's registry
      /// path.
      /// </summary>
      private static readonly string RegistryPath = InventoryEventsPlugin.RegistryPath + @"\Details";

      #region Constructor/Destructor

		/// <summary>
		/// Container that owns the image collections, bar manager and printing components created
		/// with it in InitializeComponent; Dispose releases it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		// required designer runtime variables.
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn17;

		public delegate void DelegateLong(long i);

		private DevExpress.XtraGrid.Columns.GridColumn gridColumn18;
      private DevExpress.XtraGrid.Columns.GridColumn gridColumn19;

		// Image View for the Binary image in the Popup Grid
		private DevExpress.XtraEditors.Repository.RepositoryItemImageEdit m_labelPreviewChildGridItem;

		// Grid Detail View
		private SGridView gridView5;

      private DevExpress.Utils.ImageCollection m_messageIcons;
      private DevExpress.Utils.ImageCollection m_statusIcons;
      private DevExpress.XtraBars.BarManager barManager1;
      private DevExpress.XtraBars.Bar m_toolbar;
      private DevExpress.XtraBars.BarDockControl barDockControlTop;
      private DevExpress.XtraBars.BarDockControl barDockControlBottom;
      private DevExpress.XtraBars.BarDockControl barDockControlLeft;
      private DevExpress.XtraBars.BarDockControl barDockControlRight;
      private DevExpress.XtraBars.BarButtonItem m_printToolbarButton;
      private DevExpress.XtraBars.BarButtonItem m_copyToolbarButton;
		/// <summary>
		/// The toolbar buttons pick their icons by ImageIndex, so the order in which images end up
		/// in this collection decides which icon each button shows.
		/// </summary>
		private DevExpress.Utils.ImageCollection m_toolbarIcons;
      /// <summary>
      /// Copy-row button; UpdateToolbarInvoked sets its visibility to Never on every pass, after
      /// setting its enabled state.
      /// </summary>
      private BarButtonItem barButtonItem1;
      /// <summary>
      /// Displays the report HTML. Its Tag is true while GeneratingText or NoDataText is shown,
      /// false for a real report, and null before any text is set.
      /// </summary>
      private RichEditControl m_richEditMaestroEvents;
      private PrintingSystem m_printingSystemMaestroInventory;
      /// <summary>
      /// Print link whose Component is set to the rich-edit control at each print click, so the
      /// printout reflects the editor's current content.
      /// </summary>
      private PrintableComponentLink m_maestroPrintableComponentLinkIE;

		private IViewerPlugin m_plugin;
      /// <summary>
      /// Last HTML passed to ConfigureReportControl, kept so the same text is not loaded twice.
      /// </summary>
      private string m_htmlString;
      /// <summary>
      /// DescriptionText of the last event serialized by ConfigureReportHtml, used as the print
      /// preview's document name; null until a report has been built.
      /// </summary>
      private string m_reportDocumentName;

      /// <summary>
      /// Event being shown. Populate and ClearInvoked write it, and pool threads read it in
      /// PopulateDetailsReport and ConfigureReportHtml.
      /// </summary>
      private InventoryEvent m_currentEvent = null;

	  /// <summary>
	  /// Releases the components container only on an explicit Dispose, not from a finalizer, then
	  /// lets the base class release the child controls.
	  /// </summary>
	  protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}

			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InventoryEventDetails));
			DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
			this.m_messageIcons = new DevExpress.Utils.ImageCollection(this.components);
			this.m_statusIcons = new DevExpress.Utils.ImageCollection(this.components);
			this.gridView5 = new SGridView();
			this.gridColumn17 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn18 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn19 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.m_labelPreviewChildGridItem = new DevExpress.XtraEditors.Repository.RepositoryItemImageEdit();
			this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
			this.m_toolbar = new DevExpress.XtraBars.Bar();
			this.m_copyToolbarButton = new DevExpress.XtraBars.BarButtonItem();
			this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
			this.m_printToolbarButton = new DevExpress.XtraBars.BarButtonItem();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			this.m_toolbarIcons = new DevExpress.Utils.ImageCollection(this.components);
			this.m_printingSystemMaestroInventory = new DevExpress.XtraPrinting.PrintingSystem(this.components);
			this.m_maestroPrintableComponentLinkIE = new DevExpress.XtraPrinting.PrintableComponentLink(this.components);
			this.m_richEditMaestroEvents = new DevExpress.XtraRichEdit.RichEditControl();
			((System.ComponentModel.ISupportInitialize)(this.m_messageIcons)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_statusIcons)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_labelPreviewChildGridItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_toolbarIcons)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_printingSystemMaestroInventory)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_maestroPrintableComponentLinkIE.ImageCollection)).BeginInit();
			this.SuspendLayout();
			// 
			// m_messageIcons
			// 
			this.m_messageIcons.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_messageIcons.ImageStream")));
			// 
			// m_statusIcons
			// 
			this.m_statusIcons.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_statusIcons.ImageStream")));
			// 
			// gridView5
			// 
			this.gridView5.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn17,
            this.gridColumn18,
            this.gridColumn19});
			this.gridView5.EmptyMessage = "There is no data available for this view.";
			this.gridView5.GroupEnabled = true;
			this.gridView5.KeyFieldName = "";
			this.gridView5.Name = "gridView5";
			this.gridView5.OptionsView.AllowCellMerge = true;
			this.gridView5.RetrievingMessage = "Retrieving Information...";
			this.gridView5.SearchMode = false;
			this.gridView5.ShowRetrievingMessage = false;
			// 
			// gridColumn17
			// 
			resources.ApplyResources(this.gridColumn17, "gridColumn17");
			this.gridColumn17.FieldName = "PrintedPageNumber";
			this.gridColumn17.Name = "gridColumn17";
			this.gridColumn17.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumn17.OptionsColumn.ReadOnly = true;
			// 
			// gridColumn18
			// 
			resources.ApplyResources(this.gridColumn18, "gridColumn18");
			this.gridColumn18.FieldName = "LabelNumber";
			this.gridColumn18.Name = "gridColumn18";
			this.gridColumn18.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumn18.OptionsColumn.ReadOnly = true;
			// 
			// gridColumn19
			// 
			resources.ApplyResources(this.gridColumn19, "gridColumn19");
			this.gridColumn19.ColumnEdit = this.m_labelPreviewChildGridItem;
			this.gridColumn19.FieldName = "Image";
			this.gridColumn19.Name = "gridColumn19";
			this.gridColumn19.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
			this.gridColumn19.OptionsColumn.ReadOnly = true;
			this.gridColumn19.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
			// 
			// m_labelPreviewChildGridItem
			// 
			resources.ApplyResources(this.m_labelPreviewChildGridItem, "m_labelPreviewChildGridItem");
			this.m_labelPreviewChildGridItem.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.m_labelPreviewChildGridItem.Name = "m_labelPreviewChildGridItem";
			this.m_labelPreviewChildGridItem.PopupFormSize = new System.Drawing.Size(400, 600);
			this.m_labelPreviewChildGridItem.ReadOnly = true;
			this.m_labelPreviewChildGridItem.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
			this.m_labelPreviewChildGridItem.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
			// 
			// barManager1
			// 
			this.barManager1.AllowCustomization = false;
			this.barManager1.AllowMoveBarOnToolbar = false;
			this.barManager1.AllowQuickCustomization = false;
			this.barManager1.AllowShowToolbarsPopup = false;
			this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.m_toolbar});
			this.barManager1.DockControls.Add(this.barDockControlTop);
			this.barManager1.DockControls.Add(this.barDockControlBottom);
			this.barManager1.DockControls.Add(this.barDockControlLeft);
			this.barManager1.DockControls.Add(this.barDockControlRight);
			this.barManager1.Form = this;
			this.barManager1.Images = this.m_toolbarIcons;
			this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.m_printToolbarButton,
            this.barButtonItem1,
            this.m_copyToolbarButton});
			this.barManager1.MaxItemId = 9;
			this.barManager1.ShowFullMenusAfterDelay = false;
			this.barManager1.ShowShortcutInScreenTips = false;
			this.barManager1.UseAltKeyForMenu = false;
			this.barManager1.UseF10KeyForMenu = false;
			// 
			// m_toolbar
			// 
			this.m_toolbar.BarName = "Tools";
			this.m_toolbar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
			this.m_toolbar.DockCol = 0;
			this.m_toolbar.DockRow = 0;
			this.m_toolbar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.m_toolbar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.m_copyToolbarButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.m_printToolbarButton)});
			this.m_toolbar.OptionsBar.AllowQuickCustomization = false;
			this.m_toolbar.OptionsBar.DrawDragBorder = false;
			this.m_toolbar.OptionsBar.RotateWhenVertical = false;
			this.m_toolbar.OptionsBar.UseWholeRow = true;
			resources.ApplyResources(this.m_toolbar, "m_toolbar");
			// 
			// m_copyToolbarButton
			// 
			resources.ApplyResources(this.m_copyToolbarButton, "m_copyToolbarButton");
			this.m_copyToolbarButton.Id = 1;
			this.m_copyToolbarButton.ImageIndex = 1;
			this.m_copyToolbarButton.Name = "m_copyToolbarButton";
			resources.ApplyResources(toolTipTitleItem1, "toolTipTitleItem1");
			toolTipItem1.LeftIndent = 6;
			resources.ApplyResources(toolTipItem1, "toolTipItem1");
			superToolTip1.Items.Add(toolTipTitleItem1);
			superToolTip1.Items.Add(toolTipItem1);
			this.m_copyToolbarButton.SuperTip = superToolTip1;
			this.m_copyToolbarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnCopyToolbarButtonItemClick);
			// 
			// barButtonItem1
			// 
			resources.ApplyResources(this.barButtonItem1, "barButtonItem1");
			this.barButtonItem1.Id = 8;
			this.barButtonItem1.ImageIndex = 2;
			this.barButtonItem1.Name = "barButtonItem1";
			resources.ApplyResources(toolTipTitleItem2, "toolTipTitleItem2");
			toolTipItem2.LeftIndent = 6;
			resources.ApplyResources(toolTipItem2, "toolTipItem2");
			superToolTip2.Items.Add(toolTipTitleItem2);
			superToolTip2.Items.Add(toolTipItem2);
			this.barButtonItem1.SuperTip = superToolTip2;
			this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnCopyRowItemClick);
			// 
			// m_printToolbarButton
			// 
			resources.ApplyResources(this.m_printToolbarButton, "m_printToolbarButton");
			this.m_printToolbarButton.Id = 0;
			this.m_printToolbarButton.ImageIndex = 0;
			this.m_printToolbarButton.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P));
			this.m_printToolbarButton.Name = "m_printToolbarButton";
			resources.ApplyResources(toolTipTitleItem3, "toolTipTitleItem3");
			toolTipItem3.LeftIndent = 6;
			resources.ApplyResources(toolTipItem3, "toolTipItem3");
			superToolTip3.Items.Add(toolTipTitleItem3);
			superToolTip3.Items.Add(toolTipItem3);
			this.m_printToolbarButton.SuperTip = superToolTip3;
			this.m_printToolbarButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnPrintToolbarButtonItemClick);
			// 
			// barDockControlTop
			// 
			this.barDockControlTop.CausesValidation = false;
			resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
			// 
			// barDockControlBottom
			// 
			this.barDockControlBottom.CausesValidation = false;
			resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
			// 
			// barDockControlLeft
			// 
			this.barDockControlLeft.CausesValidation = false;
			resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
			// 
			// barDockControlRight
			// 
			this.barDockControlRight.CausesValidation = false;
			resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
			// 
			// m_toolbarIcons
			// 
			this.m_toolbarIcons.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_toolbarIcons.ImageStream")));
			// 
			// m_printingSystemMaestroInventory
			// 
			this.m_printingSystemMaestroInventory.Links.AddRange(new object[] {
            this.m_maestroPrintableComponentLinkIE});
			// 
			// m_maestroPrintableComponentLinkIE
			// 
			this.m_maestroPrintableComponentLinkIE.ImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_maestroPrintableComponentLinkIE.ImageCollection.ImageStream")));
			this.m_maestroPrintableComponentLinkIE.PrintingSystem = this.m_printingSystemMaestroInventory;
			this.m_maestroPrintableComponentLinkIE.PrintingSystemBase = this.m_printingSystemMaestroInventory;
			// 
			// m_richEditMaestroEvents
			// 
			this.m_richEditMaestroEvents.ActiveViewType = DevExpress.XtraRichEdit.RichEditViewType.Simple;
			resources.ApplyResources(this.m_richEditMaestroEvents, "m_richEditMaestroEvents");
			this.m_richEditMaestroEvents.MenuManager = this.barManager1;
			this.m_richEditMaestroEvents.Name = "m_richEditMaestroEvents";
			this.m_richEditMaestroEvents.Options.HorizontalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
			this.m_richEditMaestroEvents.Options.VerticalRuler.Visibility = DevExpress.XtraRichEdit.RichEditRulerVisibility.Hidden;
			this.m_richEditMaestroEvents.ReadOnly = true;
			this.m_richEditMaestroEvents.ShowCaretInReadOnly = false;
			// 
			// InventoryEventDetails
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_richEditMaestroEvents);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.LookAndFeel.SkinName = "Office 2007 Blue";
			this.Name = "InventoryEventDetails";
			((System.ComponentModel.ISupportInitialize)(this.m_messageIcons)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_statusIcons)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_labelPreviewChildGridItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_toolbarIcons)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_printingSystemMaestroInventory)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_maestroPrintableComponentLinkIE.ImageCollection)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

      internal InventoryEventDetails( IViewerPlugin plugin )
		{
			// required designer init.
			InitializeComponent();
			m_plugin = plugin;

			// message type image collection
			m_messageIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.error);
			m_messageIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.Warning);
			m_messageIcons.AddImage(Properties.Resources.Information);

		   // print status icons
			m_statusIcons.AddImage(Properties.Resources.PrintStart);
			m_statusIcons.AddImage(Properties.Resources.PrintPause);
			m_statusIcons.AddImage(Properties.Resources.PrintCancel);
			m_statusIcons.AddImage(Properties.Resources.PrintComplete);
			m_statusIcons.AddImage(Properties.Resources.PrintError);
			m_statusIcons.AddImage(Properties.Resources.PrintUnknown);

			// AddImage appends, so these three calls must keep this order for the buttons'
			// ImageIndex values to keep pointing at the same images.
			m_toolbarIcons.AddImage(Properties.Resources.Print); 
			m_toolbarIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.CopyButton);
         m_toolbarIcons.AddImage(Seagull.BtSystem.UI.Properties.Resources.CopyRowButton);
            
			// Customize the superttips
			Support.CustomizeSuperTip(m_copyToolbarButton.SuperTip);
			Support.CustomizeSuperTip(m_printToolbarButton.SuperTip);
         Support.CustomizeSuperTip(barButtonItem1.SuperTip);

			// dock
			this.Dock = DockStyle.Fill;

			// subscribe
			GeneralPreferences.LanguageChanging += new DelegateCulture(Localize);
			// Clears the report synchronously before the database disconnects, so no event from
			// the closing connection stays on screen.
			XpoDatabaseConnection.Instance.OnBeforeDisconnect += new DatabaseConnectionDelegate(OnBeforeDisconnect);

			//load state
			LoadState();

			//251949: Program play's timeout sound, when there are no print jobs
			InternetFeaturesHelper.DisableSound();

			//Enable or Disable Toolbar
			UpdateToolbar();
			NonResourceManagerLocalize();
        }

      /// <summary>
      /// Returns the stylesheet as an in-memory stream. A file named InventoryItemOverview.xsl in
      /// the application's startup folder takes precedence over the copy embedded in the assembly.
      /// In either case the text is read with StreamReader and re-encoded as UTF-16 bytes. Any
      /// failure returns null, which makes XmlReader.Create in ConfigureReportHtml throw, so the
      /// report falls back to the no-data text.
      /// </summary>
      private Stream LoadXslFromResources()
      {
         try
         {
            string text = "";
            byte[] text2 = null;
            string getXslFile = Application.StartupPath + "\\InventoryItemOverview.xsl";

            if (File.Exists(getXslFile))
            {
               // get the xsl text
               using (FileStream getFile = new FileStream(getXslFile, FileMode.Open, FileAccess.Read))
               {
                  using (StreamReader readText = new StreamReader(getFile))
                  {
                     text = readText.ReadToEnd();
                     readText.Close();
                  }
                  getFile.Close();
               }

               text2 = System.Text.Encoding.Unicode.GetBytes(text);

               return new MemoryStream(text2);
            }
            else
            {
               // GetManifestResourceStream returns null when no resource has this exact name; the
               // StreamReader constructor then throws and the catch returns null.
               using (Stream getFile_2 = Assembly.GetExecutingAssembly().GetManifestResourceStream("Seagull.DataViewer.Maestro.Resources.InventoryItemOverview.xsl"))
               using (StreamReader readText = new StreamReader(getFile_2))
               {
                  text = readText.ReadToEnd();
                  readText.Close();
                  getFile_2.Close();
                  text2 = System.Text.Encoding.Unicode.GetBytes(text);
                  return new MemoryStream(text2);
               }
            }
         }
         catch
         {
            return null;
         }
      }
	  #endregion

		/// <summary>
		/// Bar items must be changed on the thread that owns the control. From a worker thread this
		/// waits on a blocking Invoke. Exceptions from Invoke, such as those thrown on a disposed
		/// control, are swallowed.
		/// </summary>
		private void UpdateToolbar()
		{
			try
			{
				if (InvokeRequired)
				{
					Invoke(new Seagull.BtSystem.Support.DelegateUpdate(UpdateToolbarInvoked));
				}
				else
				{
					UpdateToolbarInvoked();
				}
			}
			catch { }
		}

		/// <summary>
		/// All three buttons follow IsOverviewReportEmpty: they are disabled while a placeholder
		/// text is shown and enabled otherwise. Because a null Tag counts as not empty, the
		/// constructor's call leaves them enabled before any text is set. Visibility and supertip
		/// texts are reapplied on every call.
		/// </summary>
		private void UpdateToolbarInvoked()
		{
			// 251940: Blue screen while switching tabs
			try
			{
			   // The inner catch makes sure ResumeLayout still runs if any button update throws.
			   SuspendLayout();
				try
				{
					// Enable or Disable copyRowToolbarbutton
					if (IsOverviewReportEmpty())
					{
						barButtonItem1.Enabled = false;  					
						m_copyToolbarButton.Enabled = false;
                  m_printToolbarButton.Enabled = false;
					}
					else
					{
                  barButtonItem1.Enabled = true;
						m_copyToolbarButton.Enabled = true; 
                  m_printToolbarButton.Enabled = true;
					}

               m_printToolbarButton.Visibility = BarItemVisibility.Always;
               m_copyToolbarButton.Visibility = BarItemVisibility.Always;
               barButtonItem1.Visibility = BarItemVisibility.Never;
					DxGridUtility.SetSupertipText(m_copyToolbarButton.SuperTip, BtStrings.IDS_COPY, BtStrings.IDS_COPY_REPORT_TOOLTIP);
					DxGridUtility.SetSupertipText(m_printToolbarButton.SuperTip, BtStrings.IDS_PRINT, BtStrings.IDS_PRINT_DETAIL_TOOLTIP);
				}
				catch { }
				ResumeLayout();
			}
			catch { }
		}

		/// <summary>
		/// Wraps plain text in a minimal HTML page with a 12px font list led by Tahoma, so
		/// placeholder messages can be shown in the rich-edit control through HtmlText.
		/// </summary>
		private static string DecorateText(string text)
		{
			return String.Format("<html><body><font style=font:12px/1.0;font-family:\"Tahoma\", \"Bitstream Vera Sans\", Verdana, Helvetica, sans-serif> {0}</font></body></html>", text);
		}

		/// <summary>
		/// Built fresh from the current localized string on every read. ConfigureReportControl
		/// compares HTML against these values by string equality, so the result depends on the
		/// language active at that moment.
		/// </summary>
		public static string GeneratingText
		{
			get { return DecorateText(BtStrings.IDS_GENERATING); }
		}

		public static string NoDataText
		{
			get { return DecorateText(BtStrings.IDS_NO_DATA); }
		}

		#region INVENTORYEVENTDETAILS EVENTS

		/// <summary>
		/// The clipboard is cleared first, so if the copy of the whole document range throws, the
		/// clipboard ends empty instead of holding older data.
		/// </summary>
		private void CopyOverview()
		{
			// 250659: Error message while you copy event details to the clipboard
			try
			{
				Clipboard.Clear();
				// 252564
            m_richEditMaestroEvents.Document.Copy(m_richEditMaestroEvents.Document.Range);
			}
			catch { }
		}

		// 252611: Updated the method implementations
		internal void ClearAsync()
		{
			try
			{
				// Posts ClearInvoked without waiting. BeginInvoke throws when the control has no
				// window handle yet, and the catch absorbs that.
				BeginInvoke(new Seagull.BtSystem.Support.DelegateUpdate(ClearInvoked));
			}
			catch (Exception)
			{
				// 253428: Inventory events show
				// summary as both sides are clickable
			}
		}

		/// <summary>
		/// Finishes ClearInvoked before returning, either directly on the UI thread or through a
		/// blocking Invoke. OnBeforeDisconnect relies on this so the clear is done before its
		/// handler returns.
		/// </summary>
		internal void ClearSync()
		{
			try
			{
				if (InvokeRequired)
				{
					Invoke(new Seagull.BtSystem.Support.DelegateUpdate(ClearInvoked));
				}
				else
				{
					ClearInvoked();
				}
			}
			catch (Exception)
			{
				// 253428: Inventory events show
				// summary as both sides are clickable
			}
		}

		private void ClearInvoked()
		{
			try
			{
				// 252564
				m_currentEvent = null;
				// Nulling the event first means any build still queued will show no-data. The
				// no-data text also sets Tag to true, which disables the toolbar buttons.
				ConfigureReportControl(NoDataText);
			}
			catch (Exception)
			{
				// 253428: Inventory events show
				// summary as both sides are clickable
			}
		}

		/// <summary>
		/// While the database is disconnected this returns at once and leaves the previous event
		/// and text in place. Otherwise the caller returns before any serialization starts. A
		/// queued build reads whichever event is current when it runs, so rapid selections show
		/// only the latest one.
		/// </summary>
		internal void Populate(InventoryEvent invEvent)
		{
			try
			{
				if (!XpoDatabaseConnection.Instance.Connected)
				{
					// 253974
					return;
				}
				m_currentEvent = invEvent;

				// 252564
				ThreadPool.QueueUserWorkItem(PopulateCurrentDetail);
			}
			catch (Exception)
			{
				// 253428: Inventory events show
				// summary as both sides are clickable
			}
		}

		#endregion

		// 252611: Cleanup of the IV summary-details refresh logic
		// to use the right method
		public void RefreshGrid(bool backgroundRefresh)
		{
			// 252857
			// This is the refresh path used by the Maestro client refresh button	
			// this gets api called when we click the refresh from the main Maestro menu.
			try
			{
			   // Rebuilds the report for the current event without first showing the generating
			   // text, so the existing report stays visible until the new HTML replaces it.
			   PopulateDetailsReport(false);
			}
			catch
			{
			}
		}

		// 252611: Updated the method implementations
		private void PopulateInvoked1(object state)
		{
			// The as-cast yields null for any state that is not a PrintJobSummary, and the result
			// is only forwarded to PopulateCurrentDetail.
			try
			{
				// 252564
				PrintJobSummary summaryInAction = state as PrintJobSummary;

				// 252564
				PopulateCurrentDetail(summaryInAction);
			}
			catch (Exception)
			{
				// 253428: Inventory events show
				// summary as both sides are clickable
			}
		}
		#region Details

		// 252564: This method handles what needs to be done when an item in the
		// summary grids is selected.  Results in populating the detail grids.

		// 252611:  Moved code that fetches data to threads to
		//				make the UI thread non-blocking & clean up
		//				the code logic flow.
		//				Changed the method to add support for previewing
		//				events that are currently in the middle of being printed
		private void PopulateDetailsReport(bool showGenerating)
		{
			// Runs on a pool thread when reached from PopulateCurrentDetail, and on the UI thread
			// when reached from RefreshGrid or LocalizeInvoked.
			try
			{
				// Display the Generating... message while populating the grid
				if (showGenerating)
				{
					// A blocking Invoke puts the generating text in place before the build is
					// queued. Called on the UI thread, Invoke runs the delegate directly, so this
					// works from either thread.
					Invoke(new DelegateString(ConfigureReportControl), new object[] { GeneratingText });
				}

				// 252564
				if (m_currentEvent == null)
				{
					// The selection changed event can occur with a null reference, which occurs when summary grid(s) are reloaded or refreshed,
					// so we must protect against the attempts to dereference a null reference.
					BeginInvoke(new DelegateString(ConfigureReportControl), new object[] { NoDataText });
				}
				else
				{
					// ConfigureReportHtml checks m_currentEvent again, because a clear can happen
					// before the queued work runs.
					ThreadPool.QueueUserWorkItem(ConfigureReportHtml);
				}
			}
			catch (Exception)
			{
				// 253428: Inventory events show
				// summary as both sides are clickable
			}
		}

		// 252611: Created this method to migrate loading of data off
		//				of the UI thread onto a separate worker thread.
		//				Improves performance.
		private void PopulateCurrentDetail(object state)
		{
			// Thread-pool entry point queued by Populate; it builds the report with the generating
			// text shown first.
			try
			{
				PopulateDetailsReport(true);
			}
			catch
			{
			}
		}
      
		#endregion

		#region UTILITY METHODS

		// 252611:  Migrated data access off the UI thread onto a thread to improve performance
		private void RefreshInvoked(DevExpress.XtraGrid.GridControl grid, DevExpress.Xpo.XPServerCollectionSource collection)
		{
			// 252440: Enable or Disable the Preview Printing Status and Task Overview Toolbar.
			DxGridUtility.RefreshGrid(grid);
			// The toolbar is updated after the refresh so the button state follows the refreshed
			// view.
			UpdateToolbar();
		}

		// 252611:  Migrated gui ops to UI thread, removed data access
		private void PopulateGridInvoked(DevExpress.XtraGrid.GridControl grid, DevExpress.Xpo.XPServerCollectionSource collection)
		{
			// Binds the collection and applies saved view preferences under a wait cursor. On
			// failure ClearSync runs ClearInvoked directly, because this method runs on the UI
			// thread.
			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			try
			{
				grid.DataSource = collection;
				SGridView.ApplyPreferencesToGridView(grid.MainView);

				// 252440: Enable or Disable the Preview Printing Status and Task Overview Toolbar.
				UpdateToolbar();
			}
			catch (Exception)
			{
				// 253428: Inventory events show
				// summary as both sides are clickable
				ClearSync();
			}

			Cursor.Current = System.Windows.Forms.Cursors.Default;
		}
		#endregion UTILITY METHODS

      #region XSLT file report

      /// <summary>
      /// Runs on a thread-pool thread. The event is serialized with XmlSerializer and loaded into
      /// an XmlDocument. The XSL transform turns it into HTML, which is then posted to the UI
      /// thread. The local copy keeps serialization and the document name tied to one event even if
      /// m_currentEvent changes later.
      /// </summary>
      private void ConfigureReportHtml(object state)
      {
         try
         {
            if (m_currentEvent == null)
            {
               // The selection changed event can occur with a null reference, which occurs when summary grid(s) are reloaded or refreshed,
               // so we must protect against the attempts to dereference a null reference.
               Invoke(new DelegateString(ConfigureReportControl), new object[] { NoDataText });
               return;
            }

            // get the event
            InventoryEvent invEvent = m_currentEvent;

            // serialize the event
            XmlSerializer serializer = new XmlSerializer(typeof(InventoryEvent));
            StringBuilder eventBuiler = new StringBuilder();
            StringWriter writer = new StringWriter(eventBuiler);

            // set the report document name
            m_reportDocumentName = invEvent.DescriptionText;

            // get the event xml
            serializer.Serialize(writer, invEvent);

            // create the xml doc
            XmlDocument documentReport = new SafeXmlDocument();
            documentReport.LoadXml(eventBuiler.ToString());

            // A new transform is created, and the stylesheet loaded and compiled, on every build.
            XslCompiledTransform compiledTransform = new XslCompiledTransform();

            Stream getXslFile = LoadXslFromResources();

            // load the xsl
            compiledTransform.Load(XmlReader.Create(getXslFile));

            StringBuilder newHtmlDocument = new StringBuilder();

            XmlWriterSettings settings = new XmlWriterSettings();
            // Auto conformance lets the writer accept either a whole document or a fragment,
            // whichever the stylesheet produces.
            settings.ConformanceLevel = ConformanceLevel.Auto;

            XmlWriter htmlWriter = XmlWriter.Create(newHtmlDocument, settings);

            compiledTransform.Transform(documentReport, htmlWriter);

            getXslFile.Dispose();

            // BeginInvoke posts the HTML without blocking, so the pool thread finishes while the
            // UI thread loads the text.
            BeginInvoke(new DelegateString(ConfigureReportControl), new object[] { newHtmlDocument.ToString() });
         }
         catch (Exception)
         {
            // Any failure above, including a null stylesheet stream, shows the no-data text. This
            // Invoke is itself guarded because the control may already be disposed.
            try
            {
               Invoke(new DelegateString(ConfigureReportControl), new object[] { NoDataText });
            }
            catch
            {
            }
         }
      }

      /// <summary>
      /// Runs on the UI thread. For example, if NoDataText arrives twice in a row, the second call
      /// returns at the equality check, leaving Tag and the buttons as the first call set them.
      /// UpdateToolbar sits outside the try, so the buttons are updated even when setting HtmlText
      /// throws.
      /// </summary>
      private void ConfigureReportControl(string html)
      {
         try
         {
            if (m_htmlString == html)
            {
               return; // prevent reinit, knock effect
            }
            m_htmlString = html;

            // 251336: Use tag property to determine whether to disable copy and print
            if (html == GeneratingText || html == NoDataText )
            {
               m_richEditMaestroEvents.Tag = true;
            }
            else
            {
               m_richEditMaestroEvents.Tag = false;
            }

            // show the html
            m_richEditMaestroEvents.HtmlText = html;
         }
         catch (Exception)
         {
         }
         UpdateToolbar(); //251336: Keep cut and paste disabled
      }
      #endregion

		// 252564
		private bool IsOverviewReportEmpty()
		{
			// A null Tag counts as not empty. A non-bool Tag makes the cast throw, and the catch
			// also returns false, so in both cases the buttons stay enabled.
			try
			{
				if (m_richEditMaestroEvents == null || m_richEditMaestroEvents.Tag == null)
				{
					return false;
				}
				return (bool)m_richEditMaestroEvents.Tag;
			}
			catch
			{
				return false;
			}
		}

		public void SaveState() {}

		public void LoadState() {}

		#region Event Handlers

		private void OnTabsSelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
		{

		}

		private void OnBeforeDisconnect()
		{
			try
			{
				ClearSync();
			}
			catch {}
		}

		private void OnPrintToolbarButtonItemClick(object sender, ItemClickEventArgs e)
		{
			try
			{
				// A fresh print document is built from the editor and named after the last
				// serialized event, then the preview dialog opens with this control as owner.
				m_maestroPrintableComponentLinkIE.Component = m_richEditMaestroEvents;
				m_maestroPrintableComponentLinkIE.CreateDocument();
				m_maestroPrintableComponentLinkIE.PrintingSystem.Document.Name = m_reportDocumentName;
				m_maestroPrintableComponentLinkIE.ShowPreviewDialog(this);
			}
			catch {}
		}

		private void OnCopyToolbarButtonItemClick(object sender, ItemClickEventArgs e)
		{
			// 252564
			try
			{
				CopyOverview();
			}
			catch {}
		}

      private void OnCopyRowItemClick(object sender, ItemClickEventArgs e)
      {
      }

    

      #endregion EVENT HANDLERS

      #region ILocalizable Members

		/// <summary>
		/// This method is implemented from the ILocalizable interface.
		/// It allows us to know when the UI needs to be updated with 
		/// the new locale information. It is invoked on the next culture
		/// by the Preferences class once all of the plugins have been notified.
		/// </summary>
		/// <param name="culture"></param>
		public void Localize(CultureInfo culture)
		{
			// Reached through the static LanguageChanging event, possibly from another thread, so
			// the work is marshalled with a blocking Invoke.
			try
			{
				if (!InvokeRequired)
				{
					LocalizeInvoked(culture);
				}
            else
            {
					Invoke(new DelegateCulture(LocalizeInvoked), new object[] { culture });
				}
			}
			catch
			{
			}
		}
		
		private void LocalizeInvoked(CultureInfo culture)
		{
			// Applies localized resources, then rebuilds the report so the placeholder and report
			// text use the new culture.
			NonResourceManagerLocalize();
			UiHelper.Localize(this, typeof(InventoryEventDetails), culture, false);

      	// 252611
			PopulateDetailsReport(true);

			// Supertip items are addressed by position: index 0 is the title and 1 the body,
			// matching the order InitializeComponent added them.
			System.ComponentModel.ComponentResourceManager resources = UiHelper.GetResourceManager(typeof(InventoryEventDetails));

			resources.ApplyResources(m_copyToolbarButton.SuperTip.Items[0], "toolTipTitleItem1");
			resources.ApplyResources(m_copyToolbarButton.SuperTip.Items[1], "toolTipItem1");
			resources.ApplyResources(barButtonItem1.SuperTip.Items[0], "toolTipTitleItem2");
			resources.ApplyResources(barButtonItem1.SuperTip.Items[1], "toolTipItem2");
			resources.ApplyResources(m_printToolbarButton.SuperTip.Items[0], "toolTipTitleItem3");
			resources.ApplyResources(m_printToolbarButton.SuperTip.Items[1], "toolTipItem3");
		}

		public void NonResourceManagerLocalize()
		{
		}

		#endregion

		#region Delegates
		/// <summary>
		/// Delegate signatures for marshalling calls onto the UI thread; the grid-collection one
		/// matches RefreshInvoked and PopulateGridInvoked.
		/// </summary>
		private delegate void DelegatePrintJob(PrintJob printJob);
		// 252611
		private delegate void DelegateGridCollection(DevExpress.XtraGrid.GridControl grid, DevExpress.Xpo.XPServerCollectionSource collection);
		private delegate void DelegatePopulate();
		#endregion
	}
}
