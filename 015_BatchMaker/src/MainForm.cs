/*
 * Builds the batch editor window in code: a list of label formats whose rows carry their
 * BatchLabelFormat objects, a button column, a media-handling tab and a menu. ListToBatch copies
 * the row tags back into the batch after each add, remove or reorder, and BatchToList does the
 * reverse after a load or a new batch. Settings edits go straight into the selected row's object
 * through SettingsToBatch. The _printing flag blocks list and file commands while PrintBatch runs,
 * and _modified drives the title's asterisk and the save prompt.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Seagull.BarTender.Print;
using Seagull.BarTender.PrintServer;
using Seagull.BarTender.PrintServer.Tasks;
using Seagull.Framework.Controls;

namespace BatchMaker
{
    /// <summary>
    /// The main window: the batch's label formats in print order, the media handling of the selected
    /// one, and the commands on the batch.
    /// </summary>
    public class MainForm : FrameworkForm
    {
        /// <summary>The languages offered in the Language menu.</summary>
        private static readonly string[] Languages = { "en-US", "de-DE", "es-ES", "fr-FR", "it-IT", "ja-JP", "zh-CN" };

        /// <summary>
        /// Set by each constructor call, so Instance returns the window built last.
        /// </summary>
        private static MainForm _instance;

        private Batch _batch = new Batch();
        private string _fileName;
        /// <summary>
        /// Set by any list or settings change and cleared only by a load, a new batch or a save; it
        /// decides the title's asterisk and whether closing, New and Open prompt to save.
        /// </summary>
        private bool _modified;
        /// <summary>
        /// True only while PrintBatch runs its queue; IsModifyAllowed reads it.
        /// </summary>
        private bool _printing;
        /// <summary>
        /// Raised while ShowSettings writes into the controls, so their change events do not write
        /// those values back into the label format.
        /// </summary>
        private bool _showingSettings;

        private readonly ListViewEx _list = new ListViewEx();
        private readonly ToolStripMenuItem _languageMenu = new ToolStripMenuItem(Properties.Resources.IdsMenuLanguage);
        private readonly TabControl _tabs = new TabControl();
        private readonly ComboBox _actionCombo = NewCombo(typeof(MediaHandlingAction));
        private readonly ComboBox _occurrenceCombo = NewCombo(typeof(MediaHandlingOccurrence));
        private readonly ComboBox _dataItemTypeCombo = NewCombo(typeof(MediaHandlingDataItemType));
        private readonly TextBox _dataItemNameText = new TextBox { Dock = DockStyle.Fill };
        private readonly NumericUpDown _numberOfLabels = new NumericUpDown { Minimum = 1, Maximum = 99999, Dock = DockStyle.Fill };

        public MainForm()
        {
            _instance = this;
            Text = Properties.Resources.IdsBatchMaker;
            Size = new System.Drawing.Size(720, 520);
            MinimumSize = new System.Drawing.Size(560, 420);

            _list.Dock = DockStyle.Fill;
            _list.View = View.Details;
            _list.FullRowSelect = true;
            _list.HideSelection = false;
            _list.AllowDrop = true;
            _list.Columns.Add(Properties.Resources.IdsColumnLabelFormat, 190);
            _list.Columns.Add(Properties.Resources.IdsColumnFolder, 220);
            _list.Columns.Add(Properties.Resources.IdsColumnMediaHandling, 140);
            // When the list reports a new order, the batch is rebuilt from its rows and marked
            // modified.
            _list.OrderChanged += delegate { ListToBatch(); };
            _list.SelectedIndexChangedEx += delegate { ShowSettings(); };
            // Delete goes through RemoveSelected, so it obeys the same printing check as the
            // Remove button.
            _list.KeyDown += delegate(object sender, KeyEventArgs e) { if (e.KeyCode == Keys.Delete) RemoveSelected(); };

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Right, FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(4) };
            buttons.Controls.Add(NewButton(Properties.Resources.IdsAdd, AddLabelFormats));
            buttons.Controls.Add(NewButton(Properties.Resources.IdsRemove, RemoveSelected));
            // The move buttons check IsModifyAllowed themselves because they call the list
            // directly instead of a form method.
            buttons.Controls.Add(NewButton(Properties.Resources.IdsMoveUp, delegate { if (IsModifyAllowed()) _list.MoveSelectedItemUp(); }));
            buttons.Controls.Add(NewButton(Properties.Resources.IdsMoveDown, delegate { if (IsModifyAllowed()) _list.MoveSelectedItemDown(); }));
            buttons.Controls.Add(NewButton(Properties.Resources.IdsPrint, Print));

            // Two label and control pairs per row: columns 0 and 2 hold auto-sized labels, and
            // columns 1 and 3 share the rest of the width equally.
            TableLayoutPanel settings = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 4, RowCount = 3, Padding = new Padding(6) };
            settings.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            settings.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            settings.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            settings.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            AddSetting(settings, 0, 0, Properties.Resources.IdsAction, _actionCombo);
            AddSetting(settings, 0, 1, Properties.Resources.IdsOccurrence, _occurrenceCombo);
            AddSetting(settings, 1, 0, Properties.Resources.IdsDataItemType, _dataItemTypeCombo);
            AddSetting(settings, 1, 1, Properties.Resources.IdsDataItemName, _dataItemNameText);
            AddSetting(settings, 2, 0, Properties.Resources.IdsNumberOfLabels, _numberOfLabels);
            // Every settings control writes back through SettingsToBatch, which ignores the
            // changes ShowSettings makes itself.
            _actionCombo.SelectedIndexChanged += delegate { SettingsToBatch(); };
            _occurrenceCombo.SelectedIndexChanged += delegate { SettingsToBatch(); };
            _dataItemTypeCombo.SelectedIndexChanged += delegate { SettingsToBatch(); };
            _dataItemNameText.TextChanged += delegate { SettingsToBatch(); };
            _numberOfLabels.ValueChanged += delegate { SettingsToBatch(); };

            BatchMakerTabPage mediaHandlingPage = new BatchMakerTabPage { Text = Properties.Resources.IdsMediaHandling };
            mediaHandlingPage.Controls.Add(settings);
            _tabs.TabPages.Add(mediaHandlingPage);
            _tabs.Dock = DockStyle.Bottom;
            _tabs.Height = 140;

            MenuStrip menu = new MenuStrip();
            menu.Items.Add(NewMenu(Properties.Resources.IdsMenuFile,
                NewItem(Properties.Resources.IdsMenuNew, Keys.Control | Keys.N, NewBatch),
                NewItem(Properties.Resources.IdsMenuOpen, Keys.Control | Keys.O, Open),
                NewItem(Properties.Resources.IdsMenuSave, Keys.Control | Keys.S, delegate { Save(false); }),
                NewItem(Properties.Resources.IdsMenuSaveAs, Keys.None, delegate { Save(true); }),
                new ToolStripSeparator(),
                NewItem(Properties.Resources.IdsMenuPrint, Keys.Control | Keys.P, Print),
                new ToolStripSeparator(),
                NewItem(Properties.Resources.IdsMenuExit, Keys.None, Close)));
            menu.Items.Add(NewMenu(Properties.Resources.IdsMenuTools,
                NewItem(Properties.Resources.IdsMenuBatchPrintingSetup, Keys.None, delegate { using (BatchPrintingSetupForm form = new BatchPrintingSetupForm()) form.ShowDialog(this); }),
                _languageMenu));
            menu.Items.Add(NewMenu(Properties.Resources.IdsMenuHelp,
                NewItem(Properties.Resources.IdsMenuHelpTopics, Keys.F1, delegate { Help.ShowHelp(this); })));
            // Each menu item captures its own culture and, when clicked, sets
            // GeneralPreferences.CurrentCulture, which switches the thread's UI culture and the
            // string resources and raises LanguageChanging.
            foreach (string name in Languages)
            {
                CultureInfo culture = CultureInfo.GetCultureInfo(name);
                _languageMenu.DropDownItems.Add(new ToolStripMenuItem(culture.NativeName, null, delegate { GeneralPreferences.CurrentCulture = culture; }) { Tag = culture });
            }
            // Check marks are set each time the menu opens by comparing LCIDs with the current
            // culture, so a change made elsewhere still shows.
            _languageMenu.DropDownOpening += delegate
            {
                foreach (ToolStripMenuItem item in _languageMenu.DropDownItems)
                    item.Checked = ((CultureInfo)item.Tag).LCID == GeneralPreferences.CurrentCulture.LCID;
            };

            // Docking works from the last control in the collection back, so the menu, then the
            // tabs and the buttons take their edges before the list fills the rest.
            Controls.Add(_list);
            Controls.Add(buttons);
            Controls.Add(_tabs);
            Controls.Add(menu);
            MainMenuStrip = menu;
            // Starts with nothing selected, so the settings tab is disabled and the title shows
            // the untitled name.
            ShowSettings();
            UpdateTitle();
        }

        /// <summary>The one main window.</summary>
        public static MainForm Instance
        {
            get { return _instance; }
        }

        /// <summary>The batch being edited.</summary>
        public Batch Batch
        {
            get { return _batch; }
        }

        /// <summary>The batch's file; null for a new batch not saved yet.</summary>
        public string FileName
        {
            get { return _fileName; }
        }

        public bool Modified
        {
            get { return _modified; }
        }

        /// <summary>The batch may be changed unless it is printing.</summary>
        public bool IsModifyAllowed()
        {
            return !_printing;
        }

        /// <summary>Opens a batch file; a file that is not a batch is reported and the batch is left as it was.</summary>
        public void LoadFile(string fileName)
        {
            // The full path is taken before loading, so the stored name and the title do not
            // depend on the current directory.
            fileName = Path.GetFullPath(fileName);
            try
            {
                // On failure, _batch, _fileName and the list keep their old values, since each is
                // assigned only after Load returns.
                _batch = Batch.Load(fileName);
            }
            catch (Exception ex)
            {
                // GetBaseException reports the innermost cause, e.g. the XML error inside the
                // serializer's InvalidOperationException.
                MessageBox.Show(this, string.Format(Properties.Resources.IdsNotABatchFile, fileName, ex.GetBaseException().Message),
                    Properties.Resources.IdsBatchMaker, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            _fileName = fileName;
            // The list is rebuilt before _modified is cleared; BatchToList itself does not mark
            // the batch changed.
            BatchToList();
            _modified = false;
            UpdateTitle();
        }

        /// <summary>Reads the batch again from its file.</summary>
        public void LoadFile()
        {
            // Uses the stored name, and the reload goes through the same error handling.
            LoadFile(_fileName);
        }

        /// <summary>Adds label formats at the end of the batch and selects them.</summary>
        public void AddLabelFormats(params string[] fileNames)
        {
            // Clearing the selection first leaves only the new rows selected.
            _list.SelectedItems.Clear();
            foreach (string fileName in fileNames)
            {
                // Each new entry starts with the driver-settings action, the end-of-job occurrence
                // and one label, from BatchLabelFormat's constructor.
                _list.Items.Add(NewListItem(new BatchLabelFormat(Path.GetFullPath(fileName)))).Selected = true;
            }
            ListToBatch();
        }

        /// <summary>Removes the selected label formats once the user confirms.</summary>
        public void RemoveSelected()
        {
            if (IsModifyAllowed() && _list.SelectedItems.Count > 0)
            {
                // Counting rows before and after tells whether anything was removed, so a declined
                // removal leaves the batch and the modified flag as they were.
                int count = _list.Items.Count;
                _list.RemoveSelectedItem(true);
                if (count != _list.Items.Count)
                {
                    ListToBatch();
                }
            }
        }

        /// <summary>Starts the licensed engine and prints the batch on it; a refused start is shown and nothing prints.</summary>
        public void Print()
        {
            // An empty batch, or one already printing, does not start the engine.
            if (!IsModifyAllowed() || _batch.LabelFormats.Count == 0)
            {
                return;
            }
            LicensedTaskManager engine = new LicensedTaskManager();
            engine.ParentWindow = Handle;
            try
            {
                engine.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Properties.Resources.IdsBatchMaker, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            PrintBatch(engine.TaskManager);
        }

        /// <summary>
        /// Prints the batch's label formats in order on the engine's task manager, then shows the print
        /// messages that the batch-printing setup asks for.
        /// </summary>
        public void PrintBatch(TaskManager taskManager)
        {
            List<PrintResultMessage> results = new List<PrintResultMessage>();
            // The flag is cleared in finally, so an exception from the queue still lets the batch
            // be edited again; that exception skips the results dialog.
            _printing = true;
            try
            {
                foreach (BatchLabelFormat labelFormat in _batch.LabelFormats)
                {
                    PrintLabelFormatTask task = new PrintLabelFormatTask(labelFormat.FileName);
                    // Each task is queued with an infinite wait before the next one, so the
                    // formats go to the queue in list order.
                    taskManager.TaskQueue.QueueTaskAndWait(task, Timeout.Infinite);
                    foreach (Seagull.BarTender.Print.Message message in task.Messages)
                    {
                        // Texts are prefixed with the format's file name through
                        // BatchLabelFormat.ToString, e.g. a format file named Box gives "Box: "
                        // before each message.
                        results.Add(new PrintResultMessage(message.Severity, message.ID, labelFormat + ": " + message.Text));
                    }
                    // A task exception is added as an error with ID 0, and the loop goes on to the
                    // next format.
                    if (task.Exception != null)
                    {
                        results.Add(new PrintResultMessage(MessageSeverity.Error, 0, labelFormat + ": " + task.Exception.Message));
                    }
                }
            }
            finally
            {
                _printing = false;
            }
            PrintMessageTypesToShow show = BatchPrintingSettings.LoadPrintMessagesToShowSetting();
            // Results are filtered by the saved setting only after printing, so every message is
            // collected first; the dialog opens even when none remain.
            results.RemoveAll(m => !m.IsShown(show));
            using (PrintResultForm form = new PrintResultForm(Properties.Resources.IdsPrintResults))
            {
                form.DataSource = results;
                form.ShowDialog(this);
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closing is refused while printing, and when the save prompt or its file dialog is
            // cancelled.
            e.Cancel = !IsModifyAllowed() || !SaveIfModified();
            base.OnFormClosing(e);
        }

        private void NewBatch()
        {
            // The same guard as Open: no change while printing, and a cancelled save prompt keeps
            // the current batch.
            if (IsModifyAllowed() && SaveIfModified())
            {
                _batch = new Batch();
                _fileName = null;
                BatchToList();
                _modified = false;
                UpdateTitle();
            }
        }

        private void Open()
        {
            if (IsModifyAllowed() && SaveIfModified())
            {
                using (OpenFileDialog dialog = new OpenFileDialog { Filter = Properties.Resources.IdsBatchFileFilter })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        LoadFile(dialog.FileName);
                    }
                }
            }
        }

        /// <summary>Saves the batch, asking for a file when it has none or for Save As; false when cancelled.</summary>
        private bool Save(bool saveAs)
        {
            // Save As and an unsaved batch ask for a file; cancelling returns false before
            // anything is written and keeps the old file name.
            if (saveAs || _fileName == null)
            {
                using (SaveFileDialog dialog = new SaveFileDialog { Filter = Properties.Resources.IdsBatchFileFilter, DefaultExt = "btbat" })
                {
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                    {
                        return false;
                    }
                    _fileName = dialog.FileName;
                }
            }
            SaveFile(_fileName);
            return true;
        }

        /// <summary>Writes the batch to the file, which it keeps.</summary>
        public void SaveFile(string fileName)
        {
            _fileName = Path.GetFullPath(fileName);
            _batch.Save(_fileName);
            // Only a completed write reaches this point and clears the modified flag.
            _modified = false;
            UpdateTitle();
        }

        /// <summary>Offers to save changes; false when the user cancels.</summary>
        private bool SaveIfModified()
        {
            if (!_modified)
            {
                return true;
            }
            // Yes saves and passes on Save's result, so cancelling its file dialog also cancels
            // the caller; No discards; Cancel or closing the box returns false.
            switch (MessageBox.Show(this, Properties.Resources.IdsSaveChanges, Properties.Resources.IdsBatchMaker, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                case DialogResult.Yes:
                    return Save(false);
                case DialogResult.No:
                    return true;
                default:
                    return false;
            }
        }

        private void AddLabelFormats()
        {
            if (IsModifyAllowed())
            {
                using (OpenFileDialog dialog = new OpenFileDialog { Filter = Properties.Resources.IdsLabelFormatFilter, Multiselect = true })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        AddLabelFormats(dialog.FileNames);
                    }
                }
            }
        }

        private void BatchToList()
        {
            // The list is emptied and refilled from the batch; the rows' tags are the batch's own
            // objects, not copies.
            _list.Items.Clear();
            foreach (BatchLabelFormat labelFormat in _batch.LabelFormats)
            {
                _list.Items.Add(NewListItem(labelFormat));
            }
            ShowSettings();
        }

        /// <summary>The batch takes the list's order: each row's Tag is its label format.</summary>
        private void ListToBatch()
        {
            // The batch list is cleared and refilled in row order; each row's Tag is the same
            // instance the settings tab edits, so no fields need copying.
            _batch.LabelFormats.Clear();
            foreach (ListViewItem item in _list.Items)
            {
                _batch.LabelFormats.Add((BatchLabelFormat)item.Tag);
            }
            SetModified();
            ShowSettings();
        }

        private static ListViewItem NewListItem(BatchLabelFormat labelFormat)
        {
            // Three columns: the file name, its folder, and the action's localized text, which
            // SettingsToBatch updates in place.
            ListViewItem item = new ListViewItem(new[] { labelFormat.ToString(), Path.GetDirectoryName(labelFormat.FileName), EnumText(labelFormat.Action) });
            item.Tag = labelFormat;
            return item;
        }

        /// <summary>Shows the media handling of the one selected label format; disabled otherwise.</summary>
        private void ShowSettings()
        {
            BatchLabelFormat labelFormat = _list.SelectedItem == null ? null : (BatchLabelFormat)_list.SelectedItem.Tag;
            _showingSettings = true;
            _tabs.Enabled = labelFormat != null;
            // The enum values serve as combo indices; a null format gives -1, which clears the
            // selection.
            _actionCombo.SelectedIndex = labelFormat == null ? -1 : (int)labelFormat.Action;
            _occurrenceCombo.SelectedIndex = labelFormat == null ? -1 : (int)labelFormat.Occurrence;
            _dataItemTypeCombo.SelectedIndex = labelFormat == null ? -1 : (int)labelFormat.DataItemType;
            _dataItemNameText.Text = labelFormat == null ? string.Empty : labelFormat.DataItemName;
            // Assigning below the control's Minimum of 1 would throw, so a stored 0 shows as 1.
            _numberOfLabels.Value = labelFormat == null ? 1 : Math.Max(1, labelFormat.NumberOfLabels);
            _showingSettings = false;
            EnableSettings();
        }

        /// <summary>The settings the action and its occurrence use are enabled.</summary>
        private void EnableSettings()
        {
            bool action = _actionCombo.SelectedIndex > (int)MediaHandlingAction.btMHDriverSettings;
            _occurrenceCombo.Enabled = action;
            _dataItemTypeCombo.Enabled = _dataItemNameText.Enabled = action && _occurrenceCombo.SelectedIndex == (int)MediaHandlingOccurrence.btMHAfterDataChange;
            _numberOfLabels.Enabled = action && _occurrenceCombo.SelectedIndex == (int)MediaHandlingOccurrence.btMHAfterNumberOfLabels;
        }

        private void SettingsToBatch()
        {
            // Ignoring the changes ShowSettings makes avoids writing half-updated controls into
            // the format (the action is set before the occurrence) and marking the batch modified
            // just by selecting a row.
            if (_showingSettings || _list.SelectedItem == null)
            {
                return;
            }
            BatchLabelFormat labelFormat = (BatchLabelFormat)_list.SelectedItem.Tag;
            // All five fields are written, including the ones currently disabled, straight from
            // the control values.
            labelFormat.Action = (MediaHandlingAction)_actionCombo.SelectedIndex;
            labelFormat.Occurrence = (MediaHandlingOccurrence)_occurrenceCombo.SelectedIndex;
            labelFormat.DataItemType = (MediaHandlingDataItemType)_dataItemTypeCombo.SelectedIndex;
            labelFormat.DataItemName = _dataItemNameText.Text;
            labelFormat.NumberOfLabels = (int)_numberOfLabels.Value;
            // Column 2 is the media-handling column, kept in step with the action just stored.
            _list.SelectedItem.SubItems[2].Text = EnumText(labelFormat.Action);
            EnableSettings();
            SetModified();
        }

        private void SetModified()
        {
            _modified = true;
            UpdateTitle();
        }

        private void UpdateTitle()
        {
            // e.g. a modified C:\Jobs\Week.btbat gives the window the title "Week.btbat* - "
            // followed by the application name.
            string name = _fileName == null ? Properties.Resources.IdsUntitled : Path.GetFileName(_fileName);
            Text = name + (_modified ? "*" : string.Empty) + " - " + Properties.Resources.IdsBatchMaker;
        }

        /// <summary>The text of a MediaHandling* value: the resource named after its type and name.</summary>
        private static string EnumText(object value)
        {
            // The resource key is the enum type name, an underscore and the value name, e.g.
            // MediaHandlingAction_btMHDriverSettings; without that resource the bare name is
            // shown.
            return Properties.Resources.ResourceManager.GetString(value.GetType().Name + "_" + value, Properties.Resources.Culture) ?? value.ToString();
        }

        /// <summary>A drop-down list of the enum's values in their numeric order, which is the item index.</summary>
        private static ComboBox NewCombo(Type enumType)
        {
            ComboBox combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
            // Enum.GetValues returns the values sorted by number, and the combos cast the selected
            // index back to the enum.
            foreach (object value in Enum.GetValues(enumType))
            {
                combo.Items.Add(EnumText(value));
            }
            return combo;
        }

        private static void AddSetting(TableLayoutPanel panel, int row, int column, string label, Control control)
        {
            // Setting column c takes table columns 2c and 2c+1, e.g. column 1 puts the label in
            // table column 2 and the control in column 3.
            panel.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, column * 2, row);
            panel.Controls.Add(control, column * 2 + 1, row);
        }

        private static Button NewButton(string text, MethodInvoker click)
        {
            Button button = new Button { Text = text, Width = 100 };
            // The MethodInvoker is wrapped, so any parameterless method can serve as a button's
            // click handler.
            button.Click += delegate { click(); };
            return button;
        }

        private static ToolStripMenuItem NewMenu(string text, params ToolStripItem[] items)
        {
            ToolStripMenuItem menu = new ToolStripMenuItem(text);
            menu.DropDownItems.AddRange(items);
            return menu;
        }

        private static ToolStripMenuItem NewItem(string text, Keys keys, MethodInvoker click)
        {
            // Keys.None leaves the item without a shortcut.
            return new ToolStripMenuItem(text, null, delegate { click(); }) { ShortcutKeys = keys };
        }
    }
}
