/*
 * Shows the picture of one printed label from a print job, lets the user step through the job's
 * labels with a data navigator, and switches between front and back sides. Populate binds the
 * navigator to a server-side collection of the job's labels, filtered by job id, side and a
 * nonzero label number. Each navigator move goes through PopulateFromNavigator to SetLabelPreview,
 * which records m_currentLabel, shows a placeholder and restarts a one-shot timer; when it fires,
 * DoSetLabelPreview takes the image from the database, from a generated preview, or from either,
 * as GeneralPreferences.LabelImageSource says. Work done off the UI thread reaches the controls
 * through Invoke, and finished images are dropped when their label id no longer matches
 * m_currentLabel. The toolbar, context menu and keys copy, save, reprint or refresh the current
 * image.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using DevExpress.Xpo.Metadata.Helpers;
using DevExpress.XtraEditors;

using Seagull.XpoDataAccess;
using Seagull.BtSystem.BtStringResources;
using System.Threading;
using Seagull.BtSystem.UI;
using System.ComponentModel;
using System.Globalization;
using Seagull.DataViewer.DataAccess;
using Seagull.DataViewer.BarTender.Properties;
using Seagull.BtSystem.Support;
using Seagull.DataViewer.BarTender.DataAccess;
using DevExpress.Data;

using ReprintJob = Seagull.DataViewer.DataAccess.ReprintJob;
using Label = Seagull.DataViewer.DataAccess.Label;

namespace Seagull.DataViewer.BarTender
{
	internal partial class Preview : XtraUserControl, ILocalizable
	{
		/// <summary>
		/// Where the shown image came from; assigning it through the Source property rebuilds the
		/// pane title only when the value changes.
		/// </summary>
		enum ImageSource
		{
			None = 0,
			Database = 1,
			Generated = 2,
		}

		/// <summary>
		/// Milliseconds the update timer waits before fetching an image; each new selection
		/// restarts the wait, so pressing Next three times within 250 ms loads only the third
		/// label.
		/// </summary>
		private const int PreviewDelay = 250;

		private Settings m_settings;
		/// <summary>
		/// Print job bound to the navigator, with Int32.MinValue for none. Populate rebuilds the
		/// collection only when the requested id differs from this one, which is why the
		/// side-change paths set it to -1 before calling Populate.
		/// </summary>
		private int m_submissionId;
		private ImageSource m_imageSource;
		private PreviewManager m_previewManager;
		private IViewerPlugin m_plugin;
		private string m_previewName;
		/// <summary>
		/// Label count of the bound collection, used for the page tooltips; PopulateInvoked resets
		/// it to 0 on each rebind.
		/// </summary>
		private int m_nLabels;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// True while the navigator lists back sides; it is a parameter of the query built in
		/// Populate.
		/// </summary>
		private bool m_onLabelBack;
		/// <summary>
		/// Set per job by ConfigureLabelSideButtons; together with m_haveBlankPages it decides
		/// whether Reprint sends an explicit list of label ids.
		/// </summary>
		private bool m_haveLabelBacks;
		private bool m_haveBlankPages;
		/// <summary>
		/// Set when the user presses a navigator button; the next label selection raises
		/// LabelChanged once and clears it, so moves made by code do not raise the event.
		/// </summary>
		private bool m_navigatorClick = false;

		private NavigatorCustomButton m_btnFront;
		private NavigatorCustomButton m_btnBack;

		/// <summary>
		/// Kept so OnHandleDestroyed can remove the same delegate it added to the parent's Resize
		/// event.
		/// </summary>
		private EventHandler m_imageResizeEventHandler;
		/// <summary>
		/// Label whose image is wanted. The timer and the preview callbacks compare ids against it
		/// to discard results meant for an earlier selection.
		/// </summary>
		private Label m_currentLabel;
		/// <summary>
		/// Created without a due time, so it never fires until SetLabelPreview calls Change.
		/// </summary>
		private System.Threading.Timer m_updateTimer;

		internal Preview( IViewerPlugin plugin )
		{
			m_settings = new Settings();
			// Int32.MinValue means no job is bound, so the first Populate call for any real job
			// rebuilds.
			m_submissionId = Int32.MinValue;
			m_previewManager = new PreviewManager();
			m_previewName = BtStrings.IDS_LABEL_IMAGE;

			// Controls must exist before the navigator's custom buttons and images can be added.
			InitializeComponent();
			InitializeFrontBackButtons();

			ToolbarEnabled = false;
			// The field already defaults to None, so this assignment leaves the pane name alone;
			// SetPaneName first runs from NonResourceManagerLocalize below, after m_plugin is set,
			// because it calls into the plugin.
			Source = ImageSource.None;

			m_navigator.Enabled = false;
			this.Dock = DockStyle.Fill;

			m_plugin = plugin;

			m_image.NullText = BtStrings.IDS_LABELIMAGEUNAVAILABLE;

			// Manually load toolbar icons to give DPI awareness.
			imageCollection.Clear();

			// The order must match the ImageIndex values 0 to 3 given to the Copy, Save, Print and
			// Refresh buttons in InitializeComponent.
			imageCollection.AddImage( Seagull.BtSystem.UI.Properties.Resources.CopyButton );
			imageCollection.AddImage( Seagull.BtSystem.UI.Properties.Resources.SaveButton );
			imageCollection.AddImage( Seagull.DataViewer.Properties.Resources.Print );
			imageCollection.AddImage( Seagull.DataViewer.Properties.Resources.RepeatHS );

			Support.CustomizeSuperTip( barButtonItemCopy.SuperTip );
			Support.CustomizeSuperTip( barButtonItemSave.SuperTip );
			Support.CustomizeSuperTip( barButtonItemPrint.SuperTip );
			Support.CustomizeSuperTip( barButtonItemRefresh.SuperTip );

			// Its callback runs on a thread-pool thread, so everything it does to the controls has
			// to be marshalled.
			m_updateTimer = new System.Threading.Timer( new TimerCallback( UpdateTimer_Tick ) );

			// A language change can arrive from any thread; Localize checks InvokeRequired for
			// that reason.
			GeneralPreferences.LanguageChanging += new DelegateCulture(Localize);

			// Before the database connection drops, the bound collection and the image are
			// cleared.
			XpoDatabaseConnection.Instance.OnBeforeDisconnect += OnBeforeDisconnect;

			// Every move, whether from a button, ChangeLabel or a rebind, runs
			// PopulateFromNavigator.
			m_navigator.PositionChanged += new EventHandler(m_navigator_PositionChanged);
			m_previewManager.PreviewReady += new PreviewReadyEventHandler(m_previewManager_PreviewReady);
			m_image.KeyDown += new KeyEventHandler( m_image_KeyDown );

			// Builds the context menu, navigator hints and pane name with the current language.
			NonResourceManagerLocalize();
		}

	    #region OnBeforeDisconnect
		/// <summary>
		/// Errors while clearing are swallowed so the disconnect carries on.
		/// </summary>
		private void OnBeforeDisconnect()
		{
			try
			{
				ClearSync();
			}
			catch
			{
			}
		}
		#endregion

		/// <summary>
		/// The getter reflects only the Copy button; Refresh is left out because callers set it
		/// separately, sometimes enabled with no image.
		/// </summary>
		public bool ToolbarEnabled
		{
			get { return barButtonItemCopy.Enabled; }
			set
			{
				barButtonItemCopy.Enabled = value;
				barButtonItemSave.Enabled = value;
				barButtonItemPrint.Enabled = value;
			}
		}

		public string PreviewName
		{
			get { return m_previewName; }
		}

		/// <summary>
		/// Only a real change calls SetPaneName, which calls back into the plugin.
		/// </summary>
		private ImageSource Source
		{
			get { return m_imageSource; }
			set 
			{
				if (m_imageSource != value)
				{
					m_imageSource = value;
					SetPaneName();
				}
			}
		}

		#region SetPaneName
		/// <summary>
		/// Builds the pane title from the image source, for example the label image text followed
		/// by the database text in parentheses. The Source setter can run on worker threads, so the
		/// plugin call is marshalled to the UI thread.
		/// </summary>
		private void SetPaneName()
		{
			switch( m_imageSource )
			{
				case ImageSource.None:
					m_previewName = BtStrings.IDS_LABEL_IMAGE;
					break;

				case ImageSource.Database:
					m_previewName = BtStrings.IDS_LABEL_IMAGE + " (" + BtStrings.IDS_FROM_DATABASE + ")";
					break;

				case ImageSource.Generated:
					m_previewName = BtStrings.IDS_LABEL_IMAGE + " (" + BtStrings.IDS_GENERATED_PREVIEW + ")";
					break;

				default:
					m_previewName = BtStrings.IDS_LABEL_IMAGE;
					break;
			}

			if (this.InvokeRequired)
			{
				this.Invoke(new DelegateUpdate(m_plugin.UpdatePanelNames));
			}
			else
			{
				m_plugin.UpdatePanelNames();
			}
		}
		#endregion SetPaneName

		#region Append front and back buttons
		/// <summary>
		/// Copies the navigator's default button images into m_navigatorImages so the two side
		/// icons can be appended after them. Each custom button takes as ImageIndex the count
		/// before its own image is added: with 10 default images, Front gets 10 and Back gets 11.
		/// </summary>
		private void InitializeFrontBackButtons()
		{
			m_navigatorImages.Clear();

			object collection = m_navigator.Buttons.DefaultImageList;
			ImageCollection imageCollection = collection as ImageCollection;
			if (imageCollection == null || imageCollection.Images == null)
			{
				return;
			}

			foreach (System.Drawing.Image image in imageCollection.Images)
			{
				m_navigatorImages.AddImage( image );
			}

			m_btnFront = m_navigator.Buttons.CustomButtons.Add();
			m_btnFront.Hint = BtStrings.IDS_LABEL_FRONT;
			m_btnFront.ImageIndex = m_navigatorImages.Images.Count;
			m_navigatorImages.AddImage(Resources.LabelFront);

			m_btnBack = m_navigator.Buttons.CustomButtons.Add();
			m_btnBack.Hint = BtStrings.IDS_LABEL_BACK;
			m_btnBack.ImageIndex = m_navigatorImages.Images.Count;
			m_navigatorImages.AddImage(Resources.LabelBack);

			// The image list is swapped in only after both icons are appended, so the default
			// buttons keep their original indexes.
			m_navigator.Buttons.ImageList = m_navigatorImages;

			EnableFrontBackButtons();
		}

		/// <summary>
		/// Hiding the buttons also returns to the front side, since a job without backs has only
		/// front labels to query.
		/// </summary>
		private void ShowFrontBackButtons( bool bVisible )
		{
			m_btnFront.Visible = bVisible;
			m_btnBack.Visible = bVisible;

			if (!bVisible)
			{
				// Also, turn front back in case we never will see back
				m_onLabelBack = false;
				EnableFrontBackButtons();
			}
		}

		/// <summary>
		/// Only the button for the side not shown is enabled, so the current side cannot be chosen
		/// again.
		/// </summary>
		private void EnableFrontBackButtons()
		{
			m_btnFront.Enabled = m_onLabelBack;
			m_btnBack.Enabled = !m_onLabelBack;
		}
		#endregion Append front and back buttons

		#region Reprint
		/// <summary>
		/// When the job has backs or blank pages the reprint gets an explicit id list from
		/// GetReprintLabels, and nothing is added if that list comes back empty; otherwise only the
		/// current label is added.
		/// </summary>
		private void Reprint()
		{
			if (m_currentLabel != null)
			{
				ReprintJob job = new ReprintJob(this.ParentForm);

				if (m_haveLabelBacks || m_haveBlankPages)
				{
					List<int> labelIds = new List<int>();
					GetReprintLabels(ref labelIds);

					if (labelIds.Count > 0)
					{
						job.AddReprint(m_currentLabel, labelIds.ToArray());
					}
				}
				else
				{
					job.AddReprint(m_currentLabel);
				}

				job.Execute();
			}
		}

	    #endregion

	    /// <summary>
		/// Populates the control from the PrintQueue data source
		/// </summary>
		internal void PopulateFromNavigator()
		{
			try
			{
				XPServerCollectionSource source = m_navigator.DataSource as XPServerCollectionSource;
				XpoCollectionUtility.ReloadCollection(source);

				// With no bound source, the tooltips are hidden and the display is left as it is.
				if(source == null)
				{
					SetPageTooltips(0);
					return;
				}

				IList collection = Seagull.XpoDataAccess.XpoCollectionUtility.GetIList(source);

				Label label = collection[m_navigator.Position] as Label;
				SetPageTooltips(collection.Count);

				// When the row at the navigator position is not a loaded Label, the job's labels
				// are fetched through a session with the same filter and the loop walks to the
				// same index.
				if (label == null)
				{
					// Load the label as a "client" in order to take advantage of local caching
					Session session = XpoDatabaseConnection.Instance.ConnectToDatabase(false);
					XPClassInfo labelClassInfo = (session.DataLayer as IXPDictionaryProvider).Dictionary.GetClassInfo(typeof(Label));
					// Arguments: no sorting, at most collection.Count rows, deleted objects
					// excluded, reload forced. Position 2 then takes the third object the
					// enumeration returns.
					ICollection labels = session.GetObjects(labelClassInfo, source.FixedFilterCriteria, new SortingCollection(), collection.Count, false, true);
				
					int ix = 0;
					foreach (Label l in labels)
					{
						if (ix == m_navigator.Position)
						{
							label = l;
							break;
						}
						ix++;
					}

					// No object at that index: the image is cleared but the navigator stays bound.
					if (label == null)
					{
						ClearImageSync();
						return;
					}
				}

				// Already the current label, so no reload; a pending navigator click still raises
				// LabelChanged for it.
				if (m_currentLabel != null && m_currentLabel.PrintedLabelID == label.PrintedLabelID)
				{
					if ((m_navigatorClick == true) && (LabelChanged != null))
					{
						m_navigatorClick = false;
						LabelChanged( label );
					}
					return;
				}

				SetLabelPreview(label);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Rebinds for the side now in m_onLabelBack. m_submissionId is set to -1 so Populate
		/// cannot take its same-job shortcut, then the previous position is restored if the rebind
		/// moved it: position 3 on the fronts becomes position 3 on the backs.
		/// </summary>
		void PopulateForLabelSideChange()
		{
			EnableFrontBackButtons();

			int currentId = m_submissionId;
			int previousPosition = m_navigator.Position;

			m_submissionId = -1;
			Populate( currentId );

			if (previousPosition == m_navigator.Position)
			{
				return;
			}

			m_navigator.Position = previousPosition;
		}

		#region Populate( submissionId ) and Populate( submissionId, printedLabelId )
		/// <summary>
		/// If what we show is currently invalid, populate with new label image data.
		/// </summary>
		internal void Populate( int submissionId )
		{
			// Runs first so that a job without backs has m_onLabelBack reset to false before the
			// query is built.
			ConfigureLabelSideButtons( submissionId );
			// Int32.MinValue as the label id tells PopulateInvoked to show the first label itself.
			Populate( submissionId, Int32.MinValue );
		}

		/// <summary>
		/// If what we show is currently invalid, populate with new label image data.
		/// </summary>
		internal void Populate( int submissionId, int printedLabelId )
		{
			try
			{
				if (m_currentLabel != null && m_currentLabel.PrintedLabelID == printedLabelId )
				{
					return;
				}

				// Only a different job triggers a rebuild; within the bound job this call selects
				// nothing, ChangeLabel does that.
				if ( m_submissionId != submissionId )
				{
					m_submissionId = submissionId;

					XPServerCollectionSource labels = null;
					// With Int32.MinValue the collection stays null, which PopulateInvoked treats
					// as a request to clear.
					if (submissionId != Int32.MinValue)
					{
						// Labels of this job on the current side, skipping rows whose LabelNumber
						// is 0; for job 42 on fronts that is PrintJobID 42, Back false.
						CriteriaOperator criteria = CriteriaOperator.Parse("[PrintJobID] = ? AND [Back] = ? AND [LabelNumber] != 0", submissionId, m_onLabelBack);
						labels = XpoCollectionUtility.CreateServerCollection(typeof(Label), criteria);
					}

					// Binding touches controls, so it runs on the UI thread; Invoke waits until it
					// is done.
					if( InvokeRequired )
					{
						this.Invoke( new DelegatePreview( PopulateInvoked ), new object[] { labels, printedLabelId } );
					}
					else
					{
						PopulateInvoked( labels, printedLabelId );
					}
				}
			}
			catch
			{
			}
		}

		public delegate void DelegatePreview( XPServerCollectionSource labels, int printedLabelId );
		/// <summary>
		/// Clears when there is no collection, or when it is empty and no label was asked for.
		/// Without a requested label, the first label is loaded through a session and shown before
		/// binding; with one, the navigator is moved to it afterwards on a pool thread.
		/// </summary>
		private void PopulateInvoked( XPServerCollectionSource labels, int printedLabelId )
		{
			try
			{
				m_nLabels = 0;

				bool update = (labels != null);
				if (update)
				{
					IList list = Seagull.XpoDataAccess.XpoCollectionUtility.GetIList(labels);
					m_nLabels = list.Count;

					if (printedLabelId == Int32.MinValue && list.Count == 0)
					{
						update = false;
					}
				}

				if (update)
				{
					if (printedLabelId == Int32.MinValue)
					{
						// Load the label as a "client" in order to take advantage of local caching
						Session session = XpoDatabaseConnection.Instance.ConnectToDatabase(true);
						XPClassInfo labelClassInfo = (session.DataLayer as IXPDictionaryProvider).Dictionary.GetClassInfo(typeof(Label));
						// Limited to one row, so the loop shows at most one label.
						ICollection list = session.GetObjects(labelClassInfo, labels.FixedFilterCriteria, new SortingCollection(), 1, false, true);

						foreach (Label label in list)
						{
							SetLabelPreview(label);
						}
					}

					m_navigator.Enabled = true;
					// Because SetLabelPreview ran before this binding, m_currentLabel is already
					// set, and a PopulateFromNavigator that lands on the same label returns early.
					m_navigator.DataSource = labels;
				}
				else
				{
					ClearSync();
				}

				if (printedLabelId != Int32.MinValue)
				{
					// ChangeLabel reloads the collection and moves the navigator through
					// BeginInvoke, so this method returns before the move happens.
					ThreadPool.QueueUserWorkItem( new WaitCallback( ChangeLabelInvoked ), printedLabelId );
				}
			}
			catch (Exception)
			{
				// On failure the image is blanked, the toolbar disabled and the pane title reset.
				m_image.Image = null;
				ToolbarEnabled = false;
				Source = ImageSource.None;
			}

			// Runs on every path, including failure, with the count reached so far (0 when there
			// was no collection).
			SetPageTooltips(m_nLabels);
		}

		/// <summary>
		/// For the side already shown, selects by id. Otherwise finds, in the list still bound for
		/// the current side, the row whose LabelNumber equals label.PageLabelNumber and selects
		/// that row; the side and binding stay unchanged. A back with page label number 5 picked
		/// while fronts are shown selects front 5. No matching row leaves the selection alone.
		/// </summary>
		public void ChangeLabel( LabelDetails label )
		{
			try
			{
				if (label.Back == m_onLabelBack) // no need to touch front / back buttons
				{
					ChangeLabel( label.PrintedLabelID );
					return;
				}

				XPServerCollectionSource source = m_navigator.DataSource as XPServerCollectionSource;
				DevExpress.Data.IListServer list = Seagull.XpoDataAccess.XpoCollectionUtility.GetIListServer(source);
				if (list == null)
				{
					return;
				}

				object newLabelKey = null;
				CriteriaOperator valueCriterion = CriteriaOperator.Parse("LabelNumber" );
				// Searches forward from row 0; -1 means no row has that value.
				int position = list.LocateByValue( valueCriterion, label.PageLabelNumber, 0, false );
				if (position != -1)
				{
					newLabelKey = list.GetRowKey( position );
				}

				if (newLabelKey == null)
				{
					return;
				}

				// Row keys of this collection are printed label ids and are cast to int.
				ChangeLabel( (int) newLabelKey );
			}
			catch
			{
			}
		}

		/// <summary>
		/// Unlike the LabelDetails overload, this one switches side and rebinds first, then selects
		/// by id in the new list.
		/// </summary>
		public void ChangeLabel( LabelObject labelObject )
		{
			if (labelObject.Back != m_onLabelBack)
			{
				m_onLabelBack = labelObject.Back;
				PopulateForLabelSideChange();
			}

			ChangeLabel( labelObject.PrintedLabelID );
		}


		/// <summary>
		/// Thread-pool entry point; state must hold a boxed int printed label id.
		/// </summary>
		public void ChangeLabelInvoked( object state )
		{
			try
			{
				ChangeLabel((int)state);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Reloads the collection so recently printed labels are found, looks up the row index for
		/// the id, and sets the position on the UI thread through BeginInvoke, which returns at
		/// once.
		/// </summary>
		public void ChangeLabel(int printedLabelId)
		{
			try
			{
				if (m_currentLabel != null && m_currentLabel.PrintedLabelID == printedLabelId)
				{
					return;
				}

				XPServerCollectionSource source = m_navigator.DataSource as XPServerCollectionSource;
				Seagull.XpoDataAccess.XpoCollectionUtility.ReloadCollection(source);

				DevExpress.Data.IListServer list = Seagull.XpoDataAccess.XpoCollectionUtility.GetIListServer(source);
				int position = list.GetRowIndexByKey(printedLabelId);

				DelegateKey del = new DelegateKey(SetPositionInvoked);
				BeginInvoke(del, new object[] { position });
			}
			catch
			{
			}
		}

		/// <summary>
		/// Setting Position raises PositionChanged, which loads the label through
		/// PopulateFromNavigator.
		/// </summary>
		private void SetPositionInvoked(int position)
		{
			try
			{
				m_navigator.Position = position;
			}
			catch (Exception)
			{
				m_image.Image = null;
				ToolbarEnabled = false;
				Source = ImageSource.None;
			}
		}

		#endregion Populate( submissionId ) and Populate( submissionId, printedLabelId )

		/// <summary>
		/// Records the label before anything else so later callbacks compare against it, raises
		/// LabelChanged once per navigator click, shows the placeholder, then restarts the timer:
		/// due in PreviewDelay, period Infinite, so it fires once.
		/// </summary>
		private void SetLabelPreview( object state )
		{
			try
			{
				m_currentLabel = state as Label;

				if ((m_navigatorClick == true) && (LabelChanged != null) && (m_currentLabel != null))
				{
					m_navigatorClick = false;
					LabelChanged( m_currentLabel );
				}

				SetLabelRetrievingSync();
				m_updateTimer.Change( Preview.PreviewDelay, Timeout.Infinite );
			}
			catch
			{
			}
		}

		/// <summary>
		/// Decide how to populate the control depending on settings.
		/// </summary>
		private void DoSetLabelPreview( object state )
		{
			try
			{
				Label label = state as Label;

				// Labels from database
				if (GeneralPreferences.LabelImageSource == GeneralPreferences.LabelImageSources.FromDatabase)
				{
					// Reading Image here does the fetch on the timer thread; SetLabelInvoked on
					// the UI thread then shows it only if IsImageCached is true.
					Image img = label.Image;
					this.Invoke( new DelegateLabel( SetLabelInvoked ), new object[] { label });
				}
				else if (GeneralPreferences.LabelImageSource == GeneralPreferences.LabelImageSources.GeneratedPreview)
				{
					// A cached preview is shown at once; otherwise one is requested and
					// m_previewManager_PreviewReady delivers it later, with the generating text
					// already shown by SetLabelRetrievingInvoked.
					LabelPreview preview = m_previewManager.GetPreview(label.PrintedLabelID);
					if (preview == null)
					{
						m_previewManager.RequestPreview(label);
					}
					else 
					{
						this.Invoke(new DelegateLabelPreview(SetPreviewInvoked), new object[] { preview, label });
					}
				}
				else if (GeneralPreferences.LabelImageSource == GeneralPreferences.LabelImageSources.DatabaseOrGeneratedPreview)
				{
					// The database image is tried first; if it is missing, the generated preview
					// is used and the placeholder switches to the generating text.
					if (label.Image != null)
					{
						this.Invoke( new DelegateLabel( SetLabelInvoked ), new object[] { label });
					}
					else
					{
						LabelPreview preview = m_previewManager.GetPreview(label.PrintedLabelID);
						if (preview == null)
						{
							// For some reason, we could not find the image in the label file, so we'll 
							// try the label preview.  Either this is occurring because:
							// 1) There was probably no label file in the first place.
							// 2) The label file got deleted.
							// 3) ProAuto removed the label file.
							SetLabelGeneratingSync();
							m_previewManager.RequestPreview(label);
						}
						else 
						{
							this.Invoke(new DelegateLabelPreview(SetPreviewInvoked), new object[] { preview, label });
						}
					}
				}
			}
			catch (Exception)
			{
				ClearImageSync();
			}
		}

		#region SetLabelInvoked
		/// <summary>
		/// A null label means the current label was gone when the timer fired, so the image is
		/// blanked. A label that is no longer current leaves the image as is, but the text, Result
		/// and buttons are still updated. Refresh is enabled in both cases; Source is Database only
		/// when an image is shown.
		/// </summary>
		private void SetLabelInvoked( Label label )
		{
			try
			{
				if (label == null)
				{
					m_image.Image = null;
				}
				else if (label.PrintedLabelID == m_currentLabel.PrintedLabelID)
				{
					if (label.IsImageCached == true)
					{
						m_image.Image = label.Image;
					}
					else
					{
						m_image.Image = null;
					}
				}

				m_image.NullText = GetLabelUnavailableText();
				m_image.Result = null;

				ToolbarEnabled = (m_image.Image != null);
				barButtonItemRefresh.Enabled = true;
				Source = m_image.Image != null ? ImageSource.Database : ImageSource.None;
			}
			catch
			{
			}
		}
		#endregion SetLabelInvoked

		#region SetPreviewInvoked
		public delegate void DelegateLabelPreview( LabelPreview preview, Label label );
		/// <summary>
		/// Drops the result if the user moved on; otherwise shows the image and keeps
		/// preview.Result with it in the editor.
		/// </summary>
		private void SetPreviewInvoked( LabelPreview preview, Label label )
		{
			try
			{
				// Is the label still the same as when the delegate was created?
				if (label == null || label.PrintedLabelID != m_currentLabel.PrintedLabelID )
				{
					return;
				}

				if (preview == null)
				{
					m_image.Image = null;
					m_image.Result = null;
				}
				else 
				{
					m_image.Image = preview.Image;
					m_image.Result = preview.Result;
				}

				m_image.NullText = GetLabelUnavailableText();

				ToolbarEnabled = (m_image.Image != null);
				barButtonItemRefresh.Enabled = true;
				Source = m_image.Image != null ? ImageSource.Generated : ImageSource.None;
			}
			catch
			{
			}
		}
		#endregion SetPreviewInvoked

		#region ClearImageSync
		/// <summary>
		/// Each ...Sync method hops to the UI thread with Invoke and waits; its ...Invoked partner
		/// does the work and must run on the UI thread.
		/// </summary>
		private void ClearImageSync()
		{
			try
			{
				if( InvokeRequired )
				{
					this.Invoke( new DelegateUpdate( ClearImageInvoked ) );
				}
				else
				{
					ClearImageInvoked();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Resets the placeholder to the generic unavailable text and disables every toolbar
		/// button.
		/// </summary>
		private void ClearImageInvoked()
		{
			try
			{
				m_image.Image = null;
				m_image.Result = null;
				m_image.NullText = BtStrings.IDS_LABELIMAGEUNAVAILABLE;
				ToolbarEnabled = false;
				barButtonItemRefresh.Enabled = (m_image.Result != null);		// Need result in order to try regeneration
				Source = ImageSource.None;
			}
			catch
			{
			}
		}
		#endregion ClearImageSync

		#region ClearSync
		/// <summary>
		/// Besides the image, also unbinds the navigator and resets m_submissionId, so the next
		/// Populate for any job rebuilds.
		/// </summary>
		public void ClearSync()
		{
			try
			{
				if ( InvokeRequired )
				{
					this.Invoke( new DelegateUpdate( ClearInvoked ) );
				}
				else
				{
					ClearInvoked();
				}
			}
			catch
			{
			}
		}

		private void ClearInvoked()
		{
			try
			{
				m_navigator.DataSource = null;
				m_submissionId = Int32.MinValue;
				// ClearInvoked already runs on the UI thread, so this call goes straight to
				// ClearImageInvoked.
				ClearImageSync();
			}
			catch
			{
			}
		}
		#endregion ClearSync

		#region SetLabelRetrievingSync
		private void SetLabelRetrievingSync()
		{
			try
			{
				if (InvokeRequired)
				{
					this.Invoke( new DelegateUpdate( SetLabelRetrievingInvoked ) );
				}
				else
				{
					SetLabelRetrievingInvoked();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Blanks the image and disables all buttons, Refresh included, until a result arrives;
		/// only the GeneratedPreview mode shows the generating text, the database and mixed modes
		/// show the retrieving text.
		/// </summary>
		private void SetLabelRetrievingInvoked()
		{
			try
			{
				m_image.Image = null;
				m_image.Result = null;

				if (GeneralPreferences.LabelImageSource == GeneralPreferences.LabelImageSources.GeneratedPreview)
				{
					m_image.NullText = BtStrings.IDS_PREVIEW_GENERATING;
				}
				else
				{
					m_image.NullText = BtStrings.IDS_RETRIEVING_LABEL_IMAGE;
				}

				ToolbarEnabled = false;
				barButtonItemRefresh.Enabled = false;
				Source = ImageSource.None;
			}
			catch
			{
			}
		}
		#endregion SetLabelRetrievingSync

		#region SetLabelGeneratingSync
		private void SetLabelGeneratingSync()
		{
			try
			{
				if (InvokeRequired)
				{
					this.Invoke( new DelegateUpdate( SetLabelGeneratingInvoked ) );
				}
				else
				{
					SetLabelGeneratingInvoked();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Same reset as SetLabelRetrievingInvoked with the texts swapped: only the FromDatabase
		/// mode shows the retrieving text.
		/// </summary>
		private void SetLabelGeneratingInvoked()
		{
			try
			{
				m_image.Image = null;
				m_image.Result = null;

				if (GeneralPreferences.LabelImageSource == GeneralPreferences.LabelImageSources.FromDatabase )
				{
					m_image.NullText = BtStrings.IDS_RETRIEVING_LABEL_IMAGE;
				}
				else
				{
					m_image.NullText = BtStrings.IDS_PREVIEW_GENERATING;
				}

				ToolbarEnabled = false;
				barButtonItemRefresh.Enabled = false;
				Source = ImageSource.None;
			}
			catch
			{
			}
		}
		#endregion SetLabelGeneratingSync

		#region private void ConfigureLabelSideButtons(int submissionId)
		/// <summary>
		/// With no job the flags and button visibility are left from before; otherwise both flags
		/// are read for the job, and the side buttons show only when it has backs.
		/// </summary>
		private void ConfigureLabelSideButtons(int submissionId)
		{
			if (submissionId == Int32.MinValue)
			{
				return;
			}

			m_haveLabelBacks = DuplexLabelHelper.HasDuplexLabels(submissionId);
			m_haveBlankPages = DuplexLabelHelper.HasBlankPages(submissionId);
			ShowFrontBackButtons( m_haveLabelBacks );
		}
		#endregion

		#region private IList<int> GetReprintLabels( Label label )
		/// <summary>
		/// Fills labelIds with the current label and, for duplex jobs, its complement, front first,
		/// without duplicates; a current back with id 17 whose front is 16 gives 16, 17. Jobs with
		/// blank pages then pass the list to DuplexLabelHelper, whose result replaces it, hence the
		/// ref parameter.
		/// </summary>
		private void GetReprintLabels( ref List<int> labelIds )
		{
			labelIds.Clear();

			if (m_currentLabel == null) return;
			if (m_submissionId == Int32.MinValue) return;

			CriteriaOperator filterCriterion;
			XPServerCollectionSource labels;

			// Unlike the navigator query, no side or label-number filter, so both sides of the job
			// can be searched.
			filterCriterion = CriteriaOperator.Parse("[PrintJobID] = ?", m_submissionId);
			labels = Seagull.XpoDataAccess.XpoCollectionUtility.CreateServerCollection(typeof(LabelDetails), filterCriterion);

			DevExpress.Data.IListServer list = Seagull.XpoDataAccess.XpoCollectionUtility.GetIListServer(labels);
			if (list == null)
			{
				return;
			}

			if (m_haveLabelBacks)
			{
				LabelDetails frontLabel = null;
				LabelDetails backLabel = null;

				bool frontLabelEvenNumbered = false;
				// The duplex type is worked out once from the whole job and then used to find the
				// complement.
				EDuplexType duplexType = DuplexLabelHelper.CharacterizeDuplexType( list, null, null, out frontLabelEvenNumbered );

				for (int ix = 0; ix < list.Count; ix++)
				{
					LabelDetails label = (list as IList)[ix] as LabelDetails;

					if (label != null && label.PrintedLabelID == m_currentLabel.PrintedLabelID)
					{
						if (label.Back)
						{
							backLabel = label;
						}
						else
						{
							frontLabel = label;
						}

						LabelDetails complementLabel = DuplexLabelHelper.FindComplementaryLabel( label, list, null, duplexType ) as LabelDetails;

						if (complementLabel == null)
						{
							// In reprint the back label may have been deleted, in which case
							// we show the front label.
							break;
						}

						if (complementLabel.Back)
						{
							backLabel = complementLabel;
						}
						else
						{
							frontLabel = complementLabel;
						}

						break;
					}
				}

				if (frontLabel != null)
				{
					if (!labelIds.Contains( frontLabel.PrintedLabelID ))
					{
						labelIds.Add( frontLabel.PrintedLabelID );
					}
				}

				if (backLabel != null)
				{
					if (!labelIds.Contains( backLabel.PrintedLabelID ))
					{
						labelIds.Add( backLabel.PrintedLabelID );
					}
				}
			}
			else if (m_haveBlankPages)
			{
				// Without backs, only the current label seeds the blank-page expansion below.
				labelIds.Add(m_currentLabel.PrintedLabelID);
			}

			if (m_haveBlankPages)
			{
				// The helper returns a new list, which replaces the one the caller passed.
				labelIds = DuplexLabelHelper.GetRecordsAndBlankPages( labelIds, list, null );
			}
		}
		#endregion private IList<int> GetReprintLabels( Label label )

		private void m_navigator_PositionChanged(object sender, EventArgs e)
		{
			PopulateFromNavigator();
		}

		#region UpdateTimer_Tick
		/// <summary>
		/// Runs on a thread-pool thread. m_currentLabel is read once into a local so a selection
		/// made during the call does not swap the label half-way.
		/// </summary>
		private void UpdateTimer_Tick( object state )
		{
			try
			{
				Label label = m_currentLabel;
				
				if( label == null )
				{
					// Invoke SetLabelInvoked if label is deleted.
					this.Invoke( new DelegateLabel( SetLabelInvoked ), new object[] { null } );
					return;
				}

				DoSetLabelPreview(label);
			}
			catch (Exception)
			{
				ClearImageSync();
			}
		}
		#endregion UpdateTimer_Tick

		/// <summary>
		/// Handles the PreviewReady event of the m_previewManager control.  Will update the preview
		/// if the label is still the same as the one that was changed.
		/// </summary>
		private void m_previewManager_PreviewReady(object sender, PreviewReadyEventArgs e)
		{
			try
			{
				// Results for a label that is no longer current are ignored.
				if (e.Label == null || e.Label.PrintedLabelID != m_currentLabel.PrintedLabelID )
				{
					return;
				}

				// Waits 4 seconds on the calling thread and requests again only if the same label
				// is still current.
				if (e.RetryRequest)
				{
					// Retry after waiting for a few seconds.
					// This is not an ideal solution because it is possible that the next
					// attempt will fail too  
					Thread.Sleep( 4000 );
					if (e.Label.PrintedLabelID == m_currentLabel.PrintedLabelID )
					{
						m_previewManager.RequestPreview(m_currentLabel);
					}
				}
				else if( InvokeRequired )
				{
					// Marshals to the UI thread; PreviewReadyInvoked relies on this id check
					// having been done.
					DelegatePreviewReady del = new DelegatePreviewReady(PreviewReadyInvoked);
					this.Invoke(del, new object[] { e});
				}
				else
				{
					PreviewReadyInvoked(e);
				}
			}
			catch
			{
			}
		}

		#region m_btnBack_ButtonClick
		/// <summary>
		/// Side buttons are handled here and marked Handled so the navigator does nothing else with
		/// them; any other button only sets m_navigatorClick and lets the navigator move. A side
		/// change rebinds as in PopulateForLabelSideChange and then restores the position.
		/// </summary>
		private void m_navigator_ButtonClick(object sender, NavigatorButtonClickEventArgs e)
		{
			// Change front / back labels
			if (e.Button == m_btnBack)
			{
				m_onLabelBack = true;
				e.Handled = true;
			}
			else if (e.Button == m_btnFront)
			{
				m_onLabelBack = false;
				e.Handled = true;
			}
			// User pressed another navigator button.
			else
			{
				m_navigatorClick = true;
				return;
			}

			// A label side button was pressed.
			EnableFrontBackButtons();

			int currentId = m_submissionId;
			int previousPosition = m_navigator.Position;

			m_submissionId = -1;
			Populate( currentId );

			// We tell the system that a navigate button
			// was clicked so we can set the inspection view fields correctly
			m_navigatorClick = true;
			m_navigator.Position = previousPosition;

			// At position 0, PopulateInvoked has already shown a label before m_navigatorClick was
			// set; this call lets PopulateFromNavigator handle row 0 with the flag set, raising
			// LabelChanged when that label is already current.
			if (previousPosition == 0) // If moving from first label to first label.
			{
				PopulateFromNavigator();
			}
		}
		#endregion

		#region PreviewReadyInvoked
		/// <summary>
		/// Does no id check of its own; m_previewManager_PreviewReady checks before calling it.
		/// </summary>
		private void PreviewReadyInvoked(PreviewReadyEventArgs e)
		{
			try
			{
				m_image.Image = e.Preview.Image;
				m_image.Result = e.Preview.Result;

				m_image.NullText = GetLabelUnavailableText();

				ToolbarEnabled = (m_image.Image != null);
				barButtonItemRefresh.Enabled = true;
				Source = m_image.Image != null ? ImageSource.Generated : ImageSource.None;
			}
			catch (Exception)
			{
				ClearImageSync();
			}
		}
		#endregion PreviewReadyInvoked


		#region GetLabelUnavailableText
		/// <summary>
		/// Placeholder text for when loading ended without an image: not found in FromDatabase
		/// mode, not generated in the generated and mixed modes, generic otherwise.
		/// </summary>
		private string GetLabelUnavailableText()
		{
			if (GeneralPreferences.LabelImageSource == GeneralPreferences.LabelImageSources.FromDatabase)
			{
				return BtStrings.IDS_LABELIMAGE_NOT_FOUND;
			}
			else if (GeneralPreferences.LabelImageSource == GeneralPreferences.LabelImageSources.GeneratedPreview ||
				GeneralPreferences.LabelImageSource == GeneralPreferences.LabelImageSources.DatabaseOrGeneratedPreview)
			{
				return BtStrings.IDS_LABELIMAGE_NOT_GENERATED;
			}

			return BtStrings.IDS_LABELIMAGEUNAVAILABLE;
		}

		#endregion GetLabelUnavailableText

		#region internal void PreviewMinSizeChanged()
		/// <summary>
		/// Asks the navigator for its preferred size at width 150, applies it, makes that width the
		/// control's minimum width, and then tells the plugin control that the minimum changed.
		/// </summary>
		private void Preview_SizeChanged(object sender, EventArgs e)
		{
			try
			{
				System.Drawing.Size m_navigatorSize = m_navigator.Size;
				m_navigatorSize.Width = 150;
				m_navigatorSize = m_navigator.GetPreferredSize(m_navigatorSize);
				m_navigator.Size = m_navigatorSize;

				System.Drawing.Size previewMinimumSize = this.MinimumSize;
				previewMinimumSize.Width = m_navigatorSize.Width;
				this.MinimumSize = previewMinimumSize;

				m_plugin.MyPluginControl.PreviewMinSizeChanged();
			}
			catch
			{
			}
		}
		#endregion internal void PreviewMinSizeChanged()

		/// <summary>
		/// Keeps the placeholder text area equal to the parent's display area; an empty area is
		/// ignored so the last good one stays.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (m_image != null && Parent != null)
			{
				if (!Parent.DisplayRectangle.IsEmpty)
				{
					m_image.NullTextDisplayRectangle = Parent.DisplayRectangle;
				}
			}
		}

		/// <summary>
		/// Hooks the parent's Resize; the delegate is stored so OnHandleDestroyed can unhook the
		/// same one.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated (e);
			if (Parent != null)
			{
				m_imageResizeEventHandler = new EventHandler(Parent_Resize);
				Parent.Resize += m_imageResizeEventHandler;
			}
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			if (Parent != null && m_imageResizeEventHandler != null)
			{
				Parent.Resize -= m_imageResizeEventHandler;
			}

			base.OnHandleDestroyed (e);
		}

		/// <summary>
		/// Same update as OnResize, for when the parent is resized.
		/// </summary>
		private void Parent_Resize(object sender, EventArgs e)
		{
			if (m_image != null && Parent != null)
			{
				if (!Parent.DisplayRectangle.IsEmpty)
				{
					m_image.NullTextDisplayRectangle = Parent.DisplayRectangle;
				}
			}
		}

		/// <summary>
		/// A change in navigator size reruns the minimum-size calculation.
		/// </summary>
		private void m_navigator_SizeChanged( object sender, EventArgs e )
		{
			Preview_SizeChanged( sender, e );
		}

		#region Toolbar Click Handlers
		private void barButtonItemCopy_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				m_image.CopyPreview();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Context menu items reuse the toolbar handlers, passing nulls because those handlers
		/// ignore their arguments.
		/// </summary>
		private new void ContextCopy_Click(object sender, EventArgs e)
		{
			barButtonItemCopy_ItemClick(null, null);
		}

		private void barButtonItemSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				m_image.SavePreview();
			}
			catch
			{
			}
		}

		private new void ContextSave_Click(object sender, EventArgs e)
		{
			barButtonItemSave_ItemClick( null, null );
		}

		private void barButtonItemPrint_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				Reprint();
			}
			catch
			{
			}
		}

		private new void ContextReprint_Click(object sender, EventArgs e)
		{
			barButtonItemPrint_ItemClick( null, null );
		}

		/// <summary>
		/// Per mode: FromDatabase drops the cached image, reads it again and shows it;
		/// GeneratedPreview drops the cached preview and requests a new one, which arrives through
		/// PreviewReady; the mixed mode tries the database first and generates when no image comes
		/// back. PopulateFromNavigator then picks up a different label at the current row, or
		/// returns early when it is the same one.
		/// </summary>
		private void barButtonItemRefresh_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			try
			{
				if (m_currentLabel != null)
				{
					if (GeneralPreferences.LabelImageSource == GeneralPreferences.LabelImageSources.FromDatabase)
					{
						SetLabelRetrievingInvoked();

						Label.RemoveImageFromCache(m_currentLabel.PrintedLabelID);
						Image img = m_currentLabel.Image;

						SetLabelInvoked(m_currentLabel);
					}
					else if (GeneralPreferences.LabelImageSource == GeneralPreferences.LabelImageSources.GeneratedPreview)
					{
						SetLabelGeneratingInvoked();
						m_previewManager.RemoveFromCache(m_currentLabel);
						m_previewManager.RequestPreview(m_currentLabel);
					}
					else
					{
						SetLabelRetrievingInvoked();
						Label.RemoveImageFromCache(m_currentLabel.PrintedLabelID);
						Image img = m_currentLabel.Image;
						if (m_currentLabel.Image != null)
						{
							SetLabelInvoked(m_currentLabel);
						}
						else
						{
							SetLabelGeneratingInvoked();
							m_previewManager.RemoveFromCache(m_currentLabel);
							m_previewManager.RequestPreview(m_currentLabel);
						}
					}
				}

				PopulateFromNavigator();
			}
			catch
			{
			}
		}

		private new void ContextRefresh_Click(object sender, EventArgs e)
		{
			barButtonItemRefresh_ItemClick( null, null );
		}

		/// <summary>
		/// While no image is shown the whole menu is suppressed, Refresh included.
		/// </summary>
		private void ContextMenuStrip_Opening(object sender, CancelEventArgs e)
		{
			if (m_image.Image == null)
			{
				e.Cancel = true;
			}
		}
		#endregion

		#region m_image_KeyDown
		/// <summary>
		/// Ctrl+C, Ctrl+S and Ctrl+P act directly; F5 here only reruns PopulateFromNavigator and,
		/// unlike the toolbar Refresh, does not clear any cache.
		/// </summary>
		private void m_image_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.C)
			{
				m_image.CopyPreview();
				return;
			}

			if (e.Control && e.KeyCode == Keys.S)
			{
				m_image.SavePreview();
				return;
			}

			if (e.Control && e.KeyCode == Keys.P)
			{
				Reprint();
				return;
			}

			if (e.KeyCode == Keys.F5)
			{
				PopulateFromNavigator();
			}
		}
		#endregion m_image_KeyDown

		#region Localize
		/// <summary>
		/// May be called from another thread, so it marshals to the UI thread before touching
		/// controls.
		/// </summary>
		public void Localize(CultureInfo culture)
		{
			try
			{
				if (!InvokeRequired)
				{
					LocalizeInvoked(culture);
				}
				else
				{
					DelegateCulture d = new DelegateCulture(LocalizeInvoked);
					this.Invoke(d, new object[] { culture });
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Reloads the super tips by index, 0 for the title and 1 for the body, the order in which
		/// InitializeComponent added them.
		/// </summary>
		private void LocalizeInvoked(CultureInfo culture)
		{
			UiHelper.Localize(this, typeof(Preview), culture, false);

			NonResourceManagerLocalize();

			System.ComponentModel.ComponentResourceManager localRes = UiHelper.GetResourceManager(typeof(Preview));

			localRes.ApplyResources(barButtonItemCopy.SuperTip.Items[0], "toolTipTitleItem1");
			localRes.ApplyResources(barButtonItemCopy.SuperTip.Items[1], "toolTipItem1");

			localRes.ApplyResources(barButtonItemSave.SuperTip.Items[0], "toolTipTitleItem2");
			localRes.ApplyResources(barButtonItemSave.SuperTip.Items[1], "toolTipItem2");

			localRes.ApplyResources(barButtonItemPrint.SuperTip.Items[0], "toolTipTitleItem3");
			localRes.ApplyResources(barButtonItemPrint.SuperTip.Items[1], "toolTipItem3");

			localRes.ApplyResources(barButtonItemRefresh.SuperTip.Items[0], "toolTipTitleItem4");
			localRes.ApplyResources(barButtonItemRefresh.SuperTip.Items[1], "toolTipItem4");
		}

		public void NonResourceManagerLocalize()
		{
			LoadLocalizedStrings();
		}


		private void LoadLocalizedStrings()
		{
			// A new menu is built on every call so its item texts follow the current language.
			ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip();

			ContextMenuStrip.Items.Add(BtStrings.IDS_COPY_LABEL_IMAGE, Seagull.BtSystem.UI.Properties.Resources.CopyButton, new EventHandler(this.ContextCopy_Click));
			ContextMenuStrip.Items.Add(BtStrings.IDS_SAVE_LABEL_IMAGE_CONTEXT, Seagull.BtSystem.UI.Properties.Resources.SaveButton, new EventHandler(this.ContextSave_Click));
			ContextMenuStrip.Items.Add(new ToolStripSeparator());

			ContextMenuStrip.Items.Add(BtStrings.IDS_REPRINT_THIS_LABEL, Seagull.DataViewer.Properties.Resources.Print, new EventHandler(this.ContextReprint_Click));
			ContextMenuStrip.Items.Add(new ToolStripSeparator());

			ContextMenuStrip.Items.Add(BtStrings.IDS_REFRESH, Seagull.DataViewer.Properties.Resources.RepeatHS, new EventHandler(this.ContextRefresh_Click));

			ContextMenuStrip.RenderMode = ToolStripRenderMode.System;
			ContextMenuStrip.Opening += new CancelEventHandler(this.ContextMenuStrip_Opening);

			m_navigator.Buttons.First.Hint = BtStrings.IDS_FIRST_LABEL;
			m_navigator.Buttons.Last.Hint = BtStrings.IDS_LAST_LABEL;
			m_navigator.Buttons.Next.Hint = BtStrings.IDS_NEXT_LABEL;
			m_navigator.Buttons.Prev.Hint = BtStrings.IDS_PREVIOUS_LABEL;
			SetPageTooltips(m_nLabels);

			m_navigator.TextStringFormat = BtStrings.IDS_LABEL_TEXT_STRING_FORMAT;
			m_image.NullText = GetLabelUnavailableText();
			
			// Runs last so the title uses the strings just loaded.
			SetPaneName();
		}

		/// <summary>
		/// With 0 or 1 labels tooltips are hidden and m_nLabels is left unchanged. With
		/// PageRecordCount 10 and 25 labels: at position 5, 5+10+1=16 is below 25, so NextPage
		/// offers the next page; at position 14, 25 is not below 25, so it reads last label.
		/// PrevPage offers the previous page above position 10 and reads first label otherwise; a
		/// negative position gives both page hints.
		/// </summary>
		private void SetPageTooltips(int nLabels)
		{
			if (nLabels <= 1)
			{
				m_navigator.ShowToolTips = false;
				return;
			}

			m_navigator.ShowToolTips = true;
			m_nLabels = nLabels;
			int pageRecordCount = m_navigator.Buttons.PageRecordCount;
			if (m_navigator.Position < 0 || m_navigator.Position + pageRecordCount + 1 < nLabels)
			{
				m_navigator.Buttons.NextPage.Hint = string.Format(BtStrings.IDS_NEXT_PREVIEW_PAGE, pageRecordCount);
			}
			else
			{
				m_navigator.Buttons.NextPage.Hint = BtStrings.IDS_LAST_LABEL;
			}

			if (m_navigator.Position < 0 || m_navigator.Position > pageRecordCount)
			{
				m_navigator.Buttons.PrevPage.Hint = string.Format(BtStrings.IDS_PREVIOUS_PREVIEW_PAGE, pageRecordCount);
			}
			else
			{
				m_navigator.Buttons.PrevPage.Hint = BtStrings.IDS_FIRST_LABEL;
			}
		}
		#endregion Localize
	}
}
