/*
 * Shows the message catalogue from the "Messages.Xml" resource as a checkable list in a report
 * control, so the user can tick which message IDs a filter should match. A caller sets
 * MessagesResource and optionally Filter, then calls UpdateView. UpdateView rebuilds the records
 * from the XML, parses the filter value as comma-separated IDs and ticks the matching rows, and
 * SelectedRows later hands the ticked rows back. The mouse and check handlers share
 * _selectedRowsMap, so one checkbox click can tick or untick a whole block of rows chosen with
 * Select All. The context menu regroups the rows by category, by severity or not at all.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using EventSystem.Router;
using System.Collections.Generic;
using System.Xml;
using System.Resources;
using EventSystem.Configuration.Properties;

namespace EventSystem.Configuration
{
    public class MessageSelectionControl : UserControl
    {
        #region "Subclasses"
        /// <summary>
        /// Icon numbers: AddIcon loads each image into the report's icon list under this number,
        /// and columns and record items refer to it through their Icon property, so each value must
        /// stay distinct.
        /// </summary>
        private class Images
        {
            public const int Error = 1;
            public const int Warning = 2;
            public const int Information = 3;
            public const int Exclamation = 4;
            public const int Checkbox = 5;
        }
        /// <summary>
        /// Item positions inside a record; UpdateMessageList adds items in exactly this order, and
        /// the constructor gives each column the same number, so each column shows the record item
        /// with its own index.
        /// </summary>
        private static class ColumnIndex
        {
            public const int CheckBox = 0;
            public const int Severity = 1;
            public const int SeverityIcon = 2;
            public const int Message = 3;
            public const int Category = 4;
            public const int ID = 5;
        }
        #endregion

        #region Private Variables

        /// <summary>
        /// Filter whose Value holds the comma-separated message IDs to tick; UpdateView replaces a
        /// null one with an empty "Message.ID" equals filter.
        /// </summary>
        private FilterItem _currentFilterItem;
        /// <summary>
        /// Trimmed ID strings taken from the filter value, compared with each record's Tag in
        /// SetSelection.
        /// </summary>
        private ArrayList _messageIDs = new ArrayList();
        /// <summary>
        /// Source of the message XML and of the category and message texts; it must be set before
        /// UpdateView, because UpdateMessageList calls into it at once.
        /// </summary>
        private System.Resources.ResourceManager _messagesResx;

        private XtremeReportControl.ReportColumn columnCheckbox;
        private XtremeReportControl.ReportColumn columnSeverity;
        private XtremeReportControl.ReportColumn columnSeverityIcon;
        private XtremeReportControl.ReportColumn columnMessage;
        private XtremeReportControl.ReportColumn columnCategory;
        private XtremeReportControl.ReportColumn columnID;
        /// <summary>
        /// Grouping states, used only to decide which group-by menu item gets a check mark.
        /// </summary>
        private enum GroupBy
        {
            None = 0,
            Severity = 1,
            Category = 2
        }

        /// <summary>
        /// Records which columns the current grouping hid, so RevertColumnVisibility can show them
        /// again before another grouping is applied.
        /// </summary>
        private HiddenByGroup hiddenByGroup = new HiddenByGroup();

        struct HiddenByGroup
        {
            public bool Severity;
            public bool Category;
        }

        /// <summary>
        /// Rows of the last selection, keyed by row index; MouseUp keeps it when the user clicks a
        /// checkbox inside that set, so ItemCheck can give the new state to every row in it.
        /// </summary>
        private Dictionary<int, XtremeReportControl.ReportRow> _selectedRowsMap = 
            new Dictionary<int, XtremeReportControl.ReportRow>();

        #endregion

        #region Public Methods

        /// <summary>
        /// Builds the six columns in ColumnIndex order, groups by the hidden category column and
        /// hides the severity column. It then loads the icons and fixes which columns may be sized,
        /// sorted or removed.
        /// </summary>
        public MessageSelectionControl()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            columnCheckbox = messageReport.Columns.Add(ColumnIndex.CheckBox, string.Empty, 18, false);
            columnSeverity = messageReport.Columns.Add(ColumnIndex.Severity, Resources.filterFieldSeverity, 10, true);
            columnSeverityIcon = messageReport.Columns.Add(ColumnIndex.SeverityIcon, string.Empty, 4, true);
            columnMessage = messageReport.Columns.Add(ColumnIndex.Message, Resources.filterFieldMessage, 50, true);
            columnCategory = messageReport.Columns.Add(ColumnIndex.Category, Resources.filterFieldCategory, 30, true);
            columnID = messageReport.Columns.Add(ColumnIndex.ID, "ID", 7, true);
            columnCheckbox.Icon = Images.Checkbox;
            columnSeverityIcon.Icon = Images.Exclamation;

            //category is the default group
            messageReport.GroupsOrder.Add(columnCategory);
            // Grouping by category starts with its column hidden; the flag lets
            // RevertColumnVisibility show it again when another grouping is chosen.
            columnCategory.Visible = false;
            hiddenByGroup.Category = true;

            //severity should not be displayed
            columnSeverity.Visible = false;

            //set context menu
            messageReport.ContextMenuStrip = filterMenu;
            messageReport.SendContextMenuForWholeHeaderArea = true;

            //only select one message at a time
            messageReport.MultiSelectionMode = false;

            //load the default column icons
            AddIcon(EventSystem.Configuration.MessageSelectionControl.Images.Error);
            // AddIcon has no case for Information; its default branch loads the information icon,
            // here under index 3.
            AddIcon(EventSystem.Configuration.MessageSelectionControl.Images.Information);
            AddIcon(EventSystem.Configuration.MessageSelectionControl.Images.Warning);
            AddIcon(EventSystem.Configuration.MessageSelectionControl.Images.Exclamation);
            AddIcon(EventSystem.Configuration.MessageSelectionControl.Images.Checkbox);

            //define which columns can be hidden, moved and sized
            columnID.AutoSize = false;
            columnID.AllowRemove = false;
            columnCategory.AutoSize = false;
            columnCategory.AllowRemove = false;
            columnSeverity.AutoSize = false;
            columnSeverityIcon.AutoSize = false;
            columnSeverityIcon.Resizable = false;
            columnSeverityIcon.AllowRemove = false;
            columnCheckbox.Width = 20;
            columnCheckbox.AllowRemove = false;
            columnCheckbox.HeaderAlignment = XtremeReportControl.XTPColumnAlignment.xtpColumnIconCenter;
            columnCheckbox.Sortable = false;
            columnSeverityIcon.Width = 19;
            columnSeverityIcon.AllowRemove = false;
            columnMessage.AllowRemove = false;

            messageReport.BorderStyle = XtremeReportControl.XTPReportBorderStyle.xtpReportBorderSingleLine;

            //set the message report colors
            messageReport.PaintManager.VerticalGridStyle = XtremeReportControl.XTPReportGridStyle.xtpGridSolid;
            messageReport.PaintManager.HorizontalGridStyle = XtremeReportControl.XTPReportGridStyle.xtpGridSolid;
            messageReport.PaintManager.ShadeSortColumn = false;

            messageReport.PaintManager.GroupIndentColor = 0xFFEBE3;
            messageReport.PaintManager.ColumnStyle = XtremeReportControl.XTPReportColumnStyle.xtpColumnExplorer;
        }
        /// <summary>
        /// Undoes what a group-by handler hid: the category column is shown again if grouping hid
        /// it. For severity only the flag is cleared, so that column stays hidden as the
        /// constructor left it.
        /// </summary>
        private void RevertColumnVisibility()
        {
            if (this.hiddenByGroup.Severity)
            {
                this.hiddenByGroup.Severity = false;
            }

            if (this.hiddenByGroup.Category)
            {
                this.columnCategory.Visible = true;
                this.hiddenByGroup.Category = false;
            }
        }

        /// <summary>
        /// Reuses the report's own selection collection: it is emptied and refilled with every
        /// non-group row whose checkbox (item 0) is ticked. Reading this property therefore also
        /// changes what the report shows as selected, and the result means ticked rather than
        /// highlighted.
        /// </summary>
        public XtremeReportControl.ReportSelectedRows SelectedRows
        {
            get
            {
                XtremeReportControl.ReportSelectedRows selectedRows = messageReport.SelectedRows;
                selectedRows.DeleteAll();
                foreach (XtremeReportControl.ReportRow row in messageReport.Rows)
                {
                    if (!row.GroupRow && row.Record[0].Checked)
                    {
                        selectedRows.Add(row);
                    }
                }
                return selectedRows;
            }
        }

        public FilterItem Filter
        {
            set
            {
                _currentFilterItem = value;
            }
        }

        public System.Resources.ResourceManager MessagesResource
        {
            set
            {
                _messagesResx = value;
            }
        }

        public void DoPropExchange(XtremeReportControl.PropExchange propExchange)
        {
            messageReport.DoPropExchange(propExchange);
        }

        /// <summary>
        /// Order matters: UpdateMessageList must populate the rows before SetSelection walks them,
        /// and the ID list is rebuilt from the filter in between. With no filter an empty one is
        /// created, and its empty value leaves every row unticked.
        /// </summary>
        public void UpdateView()
        {
            UpdateMessageList();
            if (_currentFilterItem == null)
            {
                _currentFilterItem = new FilterItem();
                _currentFilterItem.Field = "Message.ID";
                _currentFilterItem.Condition = FilterItem.FilterCondition.Equals;
                _currentFilterItem.Value = "";
            }
            UpdateMessageIDList(_currentFilterItem.Value);
            SetSelection();
        }

        /// <summary>
        /// Also forgets the remembered set, so a later checkbox click affects only its own row.
        /// </summary>
        public void ClearSelection()
        {
            _selectedRowsMap.Clear();

            foreach(XtremeReportControl.ReportRow selectedRow in messageReport.SelectedRows)
                selectedRow.Selected = false;
        }

        /// <summary>
        /// Highlights every message row and stores every row, group headers included, in
        /// _selectedRowsMap; ItemCheck later skips the group rows when ticking.
        /// </summary>
        public void SelectAll()
        {
            _selectedRowsMap.Clear();

            foreach (XtremeReportControl.ReportRow row in messageReport.Rows)
            {
                if (!row.GroupRow)
                {
                    row.Selected = true;
                }
                _selectedRowsMap.Add(row.Index, row);
            }
        }


        #endregion

        #region "Private"

        /// <summary>
        /// Splits the filter value on commas and trims each part, e.g. "12, 15 ,20" gives "12",
        /// "15", "20". An empty value gives an empty list, so nothing is ticked. An empty part, as
        /// in "12,,15", is kept as "" and matches no row, since every Tag is a number.
        /// </summary>
        private void UpdateMessageIDList(string messages)
        {
            _messageIDs.Clear();
            if (messages.Length > 0)
            {
                foreach (string str in messages.Split(','))
                {
                    _messageIDs.Add(str.Trim());
                }
            }
        }
        /// <summary>
        /// Rebuilds all records from the resource XML: each Message element becomes one record
        /// whose items follow ColumnIndex order (checkbox, severity text, severity icon, message
        /// text, category name, ID). A missing Severity, Name, Category or ID attribute, or a
        /// non-numeric ID, stops the load with an exception.
        /// </summary>
        private void UpdateMessageList()
        {
            //load the message resources from the resgen resource file
            string resourceText = _messagesResx.GetObject("Messages.Xml") as string;
            XmlDocument doc = new Seagull.Framework.Utility.SafeXmlDocument();
            doc.LoadXml(resourceText);

            // Old records are removed first, so calling UpdateView again does not duplicate
            // messages.
            messageReport.Records.DeleteAll();

            //fill up the rows
            XmlNodeList nodes = doc.GetElementsByTagName("Message");
            foreach (XmlNode node in nodes)
            {
                XtremeReportControl.ReportRecord record = messageReport.Records.Add();
                XtremeReportControl.ReportRecordItem checkBoxItem = record.AddItem(string.Empty);
                // Item 0 is the editable checkbox that SelectedRows, SetSelection and ItemCheck
                // read and write.
                checkBoxItem.HasCheckbox = true;
                checkBoxItem.Editable = true;

                string severity = node.Attributes["Severity"].InnerText;
                // The severity text is kept as an item of its own so the hidden severity column
                // can serve as a group-by key.
                record.AddItem(severity);
                int iconId = GetIconID(severity);
                XtremeReportControl.ReportRecordItem severityItem = record.AddItem(string.Empty);
                severityItem.Icon = iconId;
                severityItem.Tooltip = severity;

                string name = node.Attributes["Name"].InnerText;

                string category = node.Attributes["Category"].InnerText;
                // The category attribute is used as a resource key; when no text is found, the raw
                // key is shown instead.
                string categoryName = _messagesResx.GetString(category);
                if (string.IsNullOrEmpty(categoryName)) categoryName = category;
                
                // Message texts are keyed by category and name joined with an underscore, e.g.
                // category "Printer" and name "Offline" look up "Printer_Offline".
                string messageText = category + "_" + name;
                string message = _messagesResx.GetString(messageText);

                int id = int.Parse(node.Attributes["ID"].InnerText);

                record.AddItem(message);
                record.AddItem(categoryName);
                record.AddItem(id);
                // SetSelection compares this ID string with the filter's IDs.
                record.Tag = id.ToString();
            }

            // Builds the rows from the new records, in the current grouping; SetSelection walks
            // these rows next.
            messageReport.Populate();
        }

        /// <summary>
        /// Resets every row to unselected and unticked, then ticks each message row whose Tag
        /// equals one of the filter IDs. The comparison is exact, so "012" does not match the row
        /// of ID 12, whose Tag is "12".
        /// </summary>
        private void SetSelection()
        {
            foreach (XtremeReportControl.ReportRow messageRow in messageReport.Rows)
            {
                messageRow.Selected = false;

                if (!messageRow.GroupRow)
                {
                    messageRow.Record[0].Checked = false;

                    foreach (string messageID in _messageIDs)
                    {
                        XtremeReportControl.ReportRecord record = messageRow.Record;
                        if (messageID == record.Tag as string)
                        {
                            messageRow.Record[ColumnIndex.CheckBox].Checked = true;
                            break;
                        }
                    }
                }
            }
        }
        #region Event Reporting
        /// <summary>
        /// On button 1 it decides whether the remembered set survives this click. If exactly one
        /// row is now selected, that row is in the remembered set and the click hit the checkbox
        /// column, the whole set goes back into the selection and is kept, so the tick that follows
        /// applies to all of it. Any other click replaces the remembered set with the current
        /// selection. Button 2 opens the filter menu at the pointer.
        /// </summary>
        private void MessageReport_MouseUpEvent(object sender, AxXtremeReportControl._DReportControlEvents_MouseUpEvent e)
        {
            if (e.button == 1)
            {
                bool shoulDesetSelection = true; //this variable makes it possibile to allow checkbox changes on a ctrl + A select.
                XtremeReportControl.ReportSelectedRows selectedRows = messageReport.SelectedRows;

                if ((selectedRows.Count == 1) &&
                    _selectedRowsMap.ContainsKey(((selectedRows)[0]).Index))
                {
                    //Clicking on a column will deselect the selected rows.
                    //Here we prevent this for the checkbox column. Like this a click on a checkbox
                    //does not deselect the selected rows, so we can easily set all selected to checked.
                    XtremeReportControl.ReportColumn rowColumn = messageReport.HitTest(e.x, e.y).Column;
                    if (rowColumn.Equals(columnCheckbox))
                    {
                        shoulDesetSelection = false;
                        // Swaps the single clicked row for the full remembered set.
                        selectedRows.DeleteAll();

                        foreach (XtremeReportControl.ReportRow row in _selectedRowsMap.Values)
                        {
                            selectedRows.Add(row);
                        }
                    }
                }

                if (shoulDesetSelection)
                {
                    _selectedRowsMap.Clear();
                    foreach (XtremeReportControl.ReportRow selectedRow in messageReport.SelectedRows)
                    {
                        _selectedRowsMap.Add(selectedRow.Index, selectedRow);
                    }
                }
            }
            if (e.button == 2)
            {
                messageReport.ContextMenuStrip.Show(this.messageReport, e.x, e.y);
            }
        }

        private void filterMenu_ClearSelection_Click(object sender, System.EventArgs e)
        {
            ClearSelection();
        }

        private void filterMenu_SelectAll_Click(object sender, System.EventArgs e)
        {
            SelectAll();
        }

        /// <summary>
        /// Each group-by handler first restores what the previous grouping hid, clears sorting and
        /// grouping, and then sets the new group column. The visibility before hiding is recorded,
        /// so the category column reappears later only if this grouping hid it. Populate then
        /// rebuilds the rows in the new order.
        /// </summary>
        private void filterMenu_GroupBy_Category_Click(object sender, System.EventArgs e)
        {
            RevertColumnVisibility();
            messageReport.SortOrder.DeleteAll();
            messageReport.GroupsOrder.DeleteAll();
            messageReport.GroupsOrder.Add(this.columnCategory);
            hiddenByGroup.Category = columnCategory.Visible;
            this.columnCategory.Visible = false;           
            messageReport.Populate();
        }

        private void filterMenu_GroupBy_Type_Click(object sender, System.EventArgs e)
        {
            RevertColumnVisibility();
            messageReport.SortOrder.DeleteAll();
            messageReport.GroupsOrder.DeleteAll();
            messageReport.GroupsOrder.Add(this.columnSeverity);
            // The constructor hides the severity column, so this flag stays false unless that
            // column has been made visible since.
            hiddenByGroup.Severity = this.columnSeverity.Visible;
            this.columnSeverity.Visible = false;    
            messageReport.Populate();
        }

        /// <summary>
        /// Removing all group columns leaves a flat list; columns hidden by the last grouping come
        /// back through RevertColumnVisibility.
        /// </summary>
        private void filterMenu_GroupBy_None_Click(object sender, System.EventArgs e)
        {
            RevertColumnVisibility();
            messageReport.SortOrder.DeleteAll();
            messageReport.GroupsOrder.DeleteAll();
            messageReport.Populate();
        }

        /// <summary>
        /// Reads the grouping from the report instead of remembering the last menu choice. Any
        /// state other than exactly one severity or category group column leaves None checked.
        /// </summary>
        private void filterMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GroupBy groupBy = GroupBy.None;
            if (messageReport.GroupsOrder.Count == 0)
            {
                groupBy = GroupBy.None;
            }
            else if(messageReport.GroupsOrder.Count == 1)
            {
                // ItemIndex names the record item the group column shows, which is the same number
                // the constructor gave that column.
                int itemIndex = messageReport.GroupsOrder[0].ItemIndex;
                if (itemIndex == columnSeverity.Index)
                {
                    groupBy = GroupBy.Severity;
                }
                else if (itemIndex == columnCategory.Index)
                {
                    groupBy = GroupBy.Category;
                }
            }
            filterMenu_GroupBy_Category.Checked = groupBy == GroupBy.Category;
            filterMenu_GroupBy_Type.Checked = groupBy == GroupBy.Severity;
            filterMenu_GroupBy_None.Checked = groupBy == GroupBy.None;
        }
        #endregion
        /// <summary>
        /// Exact, case-sensitive match: "Warning" gives 2 and "Error" gives 1. Any other text,
        /// including "warning" or an empty string, gives the information icon 3.
        /// </summary>
        private int GetIconID(string severity)
        {
            int iconId;
            if (severity == "Warning")
            {
                iconId = EventSystem.Configuration.MessageSelectionControl.Images.Warning;
            }
            else if (severity == "Error")
            {
                iconId = EventSystem.Configuration.MessageSelectionControl.Images.Error;
            }
            else
            {
                iconId = EventSystem.Configuration.MessageSelectionControl.Images.Information;
            }

            return iconId;
        }

        /// <summary>
        /// Picks the icon resource for the index, with Information and any unknown index falling to
        /// the default branch. It saves the icon to a fresh temp file, loads that file into the
        /// report's icon list under the same index and deletes the file.
        /// </summary>
        private void AddIcon(int iconIndex)
        {
            // XRC expects an icon file but the resources hold icons, so we need
            // a temporary file
            Icon icon;
            switch (iconIndex)
            {
                case EventSystem.Configuration.MessageSelectionControl.Images.Error:
                    icon = Resources.ErrorIcon;
                    break;
                case EventSystem.Configuration.MessageSelectionControl.Images.Warning:
                    icon = Resources.WarningIcon;
                    break;
                case EventSystem.Configuration.MessageSelectionControl.Images.Exclamation:
                    icon = Resources.Exclamation;
                    break;
                case EventSystem.Configuration.MessageSelectionControl.Images.Checkbox:
                    icon = Resources.Checkbox;
                    break;
                default:
                    icon = Resources.InformationIcon;
                    break;
            }

            string path = Seagull.Framework.TempFile.GetRandomTempFileName();
            // The using block closes the stream before LoadIcon reads the file, so the icon is
            // fully written by then.
            using (FileStream fileStream = new FileStream(path, System.IO.FileMode.OpenOrCreate))
            {
                icon.Save(fileStream);
            }
            messageReport.Icons.LoadIcon(path, iconIndex, XtremeReportControl.XTPImageState.xtpImageNormal);
            File.Delete(path);
        }

        /// <summary>
        /// Spreads a tick change beyond the clicked item. With one selected row that is in the
        /// remembered set, every message row of the set gets the new state; a selected row outside
        /// the set gets only its own. With several rows selected, each selected message row gets
        /// the state. Group rows are skipped throughout, and with no row selected nothing more
        /// changes.
        /// </summary>
        private void MessageReport_ItemCheck(object sender, AxXtremeReportControl._DReportControlEvents_ItemCheckEvent e)
        {
            bool setChecked = e.item.Checked;
            if (messageReport.SelectedRows.Count == 1)
            {
                XtremeReportControl.ReportRow selectedRow = messageReport.SelectedRows[0];

                if (_selectedRowsMap.ContainsKey(selectedRow.Index))
                {
                    foreach (XtremeReportControl.ReportRow row in _selectedRowsMap.Values)
                    {
                        if (!row.GroupRow)
                        {
                            row.Record[0].Checked = setChecked;
                        }
                    }
                }
                else
                {
                    selectedRow.Record[0].Checked = setChecked;
                }
            }
            else if (messageReport.SelectedRows.Count > 1)
            {
                XtremeReportControl.ReportSelectedRows selectedRows = messageReport.SelectedRows;

                foreach (XtremeReportControl.ReportRow row in selectedRows)
                {
                    if (!row.GroupRow)
                    {
                        row.Record[0].Checked = setChecked;
                    }
                }
            }
        }
        #endregion //"Private"

        #region Dispose
        /// <summary>
        /// Disposes the designer container, which owns the context menu, before the base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);

        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageSelectionControl));
            this.messageReport = new AxXtremeReportControl.AxReportControl();
            this.filterMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.filterMenu_ClearSelection = new System.Windows.Forms.ToolStripMenuItem();
            this.filterMenu_SelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.filterMenu_GroupBy = new System.Windows.Forms.ToolStripMenuItem();
            this.filterMenu_GroupBy_Category = new System.Windows.Forms.ToolStripMenuItem();
            this.filterMenu_GroupBy_Type = new System.Windows.Forms.ToolStripMenuItem();
            this.filterMenu_GroupBy_None = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.messageReport)).BeginInit();
            this.filterMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // messageReport
            // 
            resources.ApplyResources(this.messageReport, "messageReport");
            this.messageReport.Name = "messageReport";
            this.messageReport.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("messageReport.OcxState")));
            this.messageReport.ItemCheck += new AxXtremeReportControl._DReportControlEvents_ItemCheckEventHandler(this.MessageReport_ItemCheck);
            this.messageReport.MouseUpEvent += new AxXtremeReportControl._DReportControlEvents_MouseUpEventHandler(this.MessageReport_MouseUpEvent);
            // 
            // filterMenu
            // 
            this.filterMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.filterMenu_ClearSelection,
            this.filterMenu_SelectAll,
            this.toolStripMenuItem1,
            this.filterMenu_GroupBy});
            this.filterMenu.Name = "filterMenuStrip";
            resources.ApplyResources(this.filterMenu, "filterMenu");
            this.filterMenu.Opening += new System.ComponentModel.CancelEventHandler(this.filterMenu_Opening);
            // 
            // filterMenu_ClearSelection
            // 
            this.filterMenu_ClearSelection.Name = "filterMenu_ClearSelection";
            resources.ApplyResources(this.filterMenu_ClearSelection, "filterMenu_ClearSelection");
            this.filterMenu_ClearSelection.Click += new System.EventHandler(this.filterMenu_ClearSelection_Click);
            // 
            // filterMenu_SelectAll
            // 
            this.filterMenu_SelectAll.Name = "filterMenu_SelectAll";
            resources.ApplyResources(this.filterMenu_SelectAll, "filterMenu_SelectAll");
            this.filterMenu_SelectAll.Click += new System.EventHandler(this.filterMenu_SelectAll_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // filterMenu_GroupBy
            // 
            this.filterMenu_GroupBy.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.filterMenu_GroupBy_Category,
            this.filterMenu_GroupBy_Type,
            this.filterMenu_GroupBy_None});
            this.filterMenu_GroupBy.Name = "filterMenu_GroupBy";
            resources.ApplyResources(this.filterMenu_GroupBy, "filterMenu_GroupBy");
            // 
            // filterMenu_GroupBy_Category
            // 
            this.filterMenu_GroupBy_Category.Name = "filterMenu_GroupBy_Category";
            resources.ApplyResources(this.filterMenu_GroupBy_Category, "filterMenu_GroupBy_Category");
            this.filterMenu_GroupBy_Category.Click += new System.EventHandler(this.filterMenu_GroupBy_Category_Click);
            // 
            // filterMenu_GroupBy_Type
            // 
            this.filterMenu_GroupBy_Type.Name = "filterMenu_GroupBy_Type";
            resources.ApplyResources(this.filterMenu_GroupBy_Type, "filterMenu_GroupBy_Type");
            this.filterMenu_GroupBy_Type.Click += new System.EventHandler(this.filterMenu_GroupBy_Type_Click);
            // 
            // filterMenu_GroupBy_None
            // 
            this.filterMenu_GroupBy_None.Name = "filterMenu_GroupBy_None";
            resources.ApplyResources(this.filterMenu_GroupBy_None, "filterMenu_GroupBy_None");
            this.filterMenu_GroupBy_None.Click += new System.EventHandler(this.filterMenu_GroupBy_None_Click);
            // 
            // MessageSelectionControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.messageReport);
            this.Name = "MessageSelectionControl";
            ((System.ComponentModel.ISupportInitialize)(this.messageReport)).EndInit();
            this.filterMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        #region Private Properties
        /// <summary>
        /// Designer container that owns filterMenu.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Report control holding all message records and rows.
        /// </summary>
        private AxXtremeReportControl.AxReportControl messageReport;
        /// <summary>
        /// Context menu opened on button 2; the constructor also assigns it as the report's
        /// ContextMenuStrip.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip filterMenu;
        private System.Windows.Forms.ToolStripMenuItem filterMenu_ClearSelection;
        private System.Windows.Forms.ToolStripMenuItem filterMenu_SelectAll;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem filterMenu_GroupBy;
        private System.Windows.Forms.ToolStripMenuItem filterMenu_GroupBy_Category;
        private System.Windows.Forms.ToolStripMenuItem filterMenu_GroupBy_Type;
        private System.Windows.Forms.ToolStripMenuItem filterMenu_GroupBy_None;
        #endregion
    }
}
