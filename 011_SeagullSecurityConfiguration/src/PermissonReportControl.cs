/*
 * Shows every security permission as one record in a grouped ActiveX report grid and converts
 * between its checkboxes and per-application permission bitmasks. The constructor lays out six
 * columns, and InitializeReport fills one record per entry of SecurityPermissions.PermissionMap,
 * tagging each with its SecurityPermission; GetPermissions and SetPermissions read that tag to map
 * boxes to bits through SecurityManager.GetPermissionBit. A user click runs EnforcePermissionLinks
 * before ItemChecked is raised, while context-menu bulk actions go through SetPermissions, which
 * only marks the grid dirty until Populate redraws it at the same scroll position.
 * InitializeReport must run first, or GetPermissions returns 0 and SetPermissions does nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Seagull.Framework;
using Seagull.Security;
using Seagull.Framework.Utility;
using Seagull.Security.Configuration.Properties;
using System.Drawing;
using System.IO;

namespace Seagull.Security.Configuration
{
    internal partial class PermissonReportControl : UserControl
    {
        #region Private Data
        /// <summary>
        /// Designer container created in InitializeComponent and disposed by Dispose when disposing
        /// is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        protected AxXtremeReportControl.AxReportControl reportControl;
        /// <summary>
        /// Column objects are kept only for setup in InitializeControl; later code reaches columns
        /// and items by ColumnIndex position.
        /// </summary>
        private XtremeReportControl.ReportColumn _columnActionCheckbox;
        private XtremeReportControl.ReportColumn _columnAction;
        private XtremeReportControl.ReportColumn _columnApplication;
        private XtremeReportControl.ReportColumn _columnAllowCheckbox;
        private XtremeReportControl.ReportColumn _columnDenyCheckbox;
        private XtremeReportControl.ReportColumn _effectiveRights;
        private ContextMenuStrip contextMenu;
        /// <summary>
        /// Starts true, so calling EnableCheckBoxes(true) before any disable changes nothing.
        /// </summary>
        private bool _checksEnabled = true;
        private int _actionColumnWidth = 180;
        /// <summary>
        /// Set at the end of LoadData; GetPermissions and SetPermissions check it before touching
        /// records.
        /// </summary>
        private bool _initialized = false;
        /// <summary>
        /// Application caption captured by SetupContextMenu when the menu opens; the
        /// per-application handlers map it back to a SecurityApplication and return early when it
        /// is empty.
        /// </summary>
        private string _application = string.Empty;
        /// <summary>
        /// When false, the mouse-down handler returns before building or showing the context menu.
        /// </summary>
        private bool _showContextMenu = true;
        /// <summary>
        /// Dirty flag set by SetPermissions whenever it changes a matching record and cleared by
        /// Populate, so several SetPermissions calls in a row cost a single repopulate.
        /// </summary>
        private bool _populate = false;
        /// <summary>
        /// Top row index saved just before reportControl.Populate and written back just after.
        /// </summary>
        private int _scrollPosition;
        #endregion

        #region Events

        /// <summary>
        /// Raised with null EventArgs after a user check (once link propagation is done) and after
        /// every bulk context-menu action.
        /// </summary>
        internal event EventHandler ItemChecked;
        #endregion

        #region Properties

        public int ActionColumnWidth
        {
            get { return _actionColumnWidth; }
            set { _actionColumnWidth = value; }
        }

        /// <summary>
        /// Checked on every mouse-down; when false the context menu is neither built nor shown.
        /// </summary>
        public bool ShowContextMenu
        {
            get { return _showContextMenu; }
            set { _showContextMenu = value; }
        }
        #endregion

        #region Public Types
        /// <summary>
        /// Positions of the columns and of each record's items; they hold only because
        /// InitializeControl adds columns and LoadData adds items in exactly this order, so a
        /// change here needs matching changes in both.
        /// </summary>
        public class ColumnIndex
        {
            public const int ActionCheckbox = 0;
            public const int Action = 1;
            public const int Application = 2;
            public const int AllowCheckbox = 3;
            public const int DenyCheckbox = 4;
            public const int EffectiveRights = 5;
        }

        /// <summary>
        /// Icon ids under which AddEffectiveRightsIcons loads the two bitmaps and which
        /// SetPermissions assigns to EffectiveRights cells; ClearEffectivePermissions uses 0, which
        /// matches neither.
        /// </summary>
        public class EffectiveRightsIcons
        {
            public const int denyAction = 1;
            public const int allowAction = 2;
        }
        #endregion

        #region Constructor

        /// <summary>
        /// InitializeComponent creates reportControl, so it has to run before InitializeControl
        /// configures it.
        /// </summary>
        public PermissonReportControl()
        {
            this.InitializeComponent();
            this.InitializeControl();
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// columnIndex is a ColumnIndex value; whether Allow and Deny are both visible decides
        /// which menu SetupContextMenu builds and which column the bulk actions write.
        /// </summary>
        public void ShowColumn(int columnIndex, bool visible)
        {
            reportControl.Columns[columnIndex].Visible = visible;
        }

        /// <summary>
        /// Each call appends a full set of records through LoadData; nothing clears records added
        /// earlier.
        /// </summary>
        public void InitializeReport()
        {
            this.LoadData();
        }

        /// <summary>
        /// Does nothing unless a SetPermissions call changed a record since the last populate; the
        /// saved TopRowIndex keeps the view on the same top row across the rebuild.
        /// </summary>
        public void Populate()
        {
            if (_populate)
            {
                RememberScrollPosition();
                reportControl.Populate();
                RestoreScrollPosition();

                _populate = false;
            }
        }
        /// <summary>
        /// Does nothing when the requested state matches the current one; otherwise it repaints
        /// every record and calls reportControl.Populate directly, bypassing the _populate flag.
        /// </summary>
        public void EnableCheckBoxes(bool enable)
        {
                if (enable != _checksEnabled)
                {
                    _checksEnabled = enable;

                    // Determine ForeColor to use for non checkbox fields
                    Color backColor = enable ? SystemColors.ControlText : SystemColors.GrayText;
                    // ForeColor takes an OLE_COLOR (0x00BBGGRR).
                    uint color = (uint)ColorTranslator.ToOle(backColor);

                    // Enable/Disable checkbox
                    foreach (XtremeReportControl.ReportRecord record in reportControl.Records)
                    {
                        // Visits every item of the record, so the text, application and
                        // effective-rights cells are recoloured along with the checkboxes being
                        // toggled.
                        foreach (XtremeReportControl.ReportRecordItem item in record)
                        {
                            // Checkbox items are made editable or read-only; all other items get
                            // the computed text colour instead.
                            if (item.HasCheckbox)
                            {
                                item.Editable = enable;
                                if (!enable)
                                {
                                    // Disabling clears every checkbox, so enabling again shows all
                                    // boxes unchecked rather than their earlier state.
                                    item.Checked = false;
                                }
                            }
                            else
                            {
                                item.ForeColor = color;
                            }
                        }
                    }
                    reportControl.Populate();
                }
        }
        /// <summary>
        /// Every record's box in the column is made read-only, in collapsed groups too.
        /// </summary>
        public void ReadOnlyActionBoxes(int columnIndex)
        {
            // Neither Populate nor Redraw follows, so the grid repaints on its own schedule.
            foreach (XtremeReportControl.ReportRecord record in reportControl.Records)
            {
                record[columnIndex].Editable = false;
            }
        }

        /// <summary>
        /// Items without a checkbox are skipped, so passing Action or EffectiveRights changes
        /// nothing; Redraw repaints without rebuilding rows and leaves _populate unchanged.
        /// </summary>
        public void CheckAll(bool check, int columnIndex)
        {
            foreach (XtremeReportControl.ReportRecord record in reportControl.Records)
            {
                XtremeReportControl.ReportRecordItem item = record[columnIndex];
                if (item.HasCheckbox)
                {
                    item.Checked = check;
                }
            }

            reportControl.Redraw();
        }

        /// <summary>
        /// ORs the permission bit of each checked box in columnIndex whose record belongs to
        /// application. For example, if its records with bits 0x1 and 0x4 are checked and 0x2 is
        /// not, the result is 0x5. Before loading, it returns 0, the same value as nothing checked.
        /// </summary>
        public uint GetPermissions(SecurityApplication application, int columnIndex)
        {
            // If the data hasn't been loaded we can't get permissions
            if (!_initialized)
            {
                return 0;
            }

            uint permission = 0;

            foreach (XtremeReportControl.ReportRow row in reportControl.Rows)
            {
                // A plain row carries its record directly; its tag is the SecurityPermission
                // stored by LoadData.
                if (!row.GroupRow)
                {
                    XtremeReportControl.ReportRecord record = row.Record;
                    SecurityPermission perms = (SecurityPermission)record.Tag;

                    if (SecurityManager.GetSecurityApplication(perms) == application)
                    {
                        if (record[columnIndex].Checked)
                        {
                            // Bits are ORed, so permissions that share a bit contribute it once.
                            permission |= SecurityManager.GetPermissionBit(perms);
                        }
                    }
                }
                else
                {
                    // A collapsed group's records are read through its child rows; expanded groups
                    // are not read through Childs.
                    if (!row.Expanded)
                    {//Part of Application group
                        // Only one level of children is scanned; nested group rows are skipped.
                        foreach (XtremeReportControl.ReportRow rows in row.Childs)
                        {
                            if (!rows.GroupRow)
                            {
                                XtremeReportControl.ReportRecord record = rows.Record;
                                SecurityPermission perms = (SecurityPermission)record.Tag;

                                if (SecurityManager.GetSecurityApplication(perms) == application)
                                {
                                    if (record[columnIndex].Checked)
                                    {
                                        permission |= SecurityManager.GetPermissionBit(perms);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return permission;
        }

        /// <summary>
        /// Sets every record of application in columnIndex from the mask: a box is checked only
        /// when all bits of its permission's bit are set. With permissions 0x5, a record with bit
        /// 0x4 is checked and one with 0x2 is cleared; uint.MaxValue checks all, 0 clears all. The
        /// change is shown only after a later Populate.
        /// </summary>
        public void SetPermissions(SecurityApplication application, uint permissions, int columnIndex)
        {
            // If the data hasn't been loaded we can't set permissions
            if (!_initialized)
            {
                return;
            }


            // Walks Records, not Rows, so records under collapsed groups are reached too.
            foreach (XtremeReportControl.ReportRecord record in reportControl.Records)
            {
                SecurityPermission perm = (SecurityPermission)record.Tag;
                if (SecurityManager.GetSecurityApplication(perm) == application)
                {
                    uint permission = SecurityManager.GetPermissionBit(perm);
                    // The effective-rights cell has no checkbox, so the result is shown as the
                    // allow or deny icon instead.
                    if (columnIndex ==ColumnIndex.EffectiveRights)
                    {
                        try
                        {
                            if ((permissions & permission) == permission)
                            {
                                record[columnIndex].Icon = EffectiveRightsIcons.allowAction;

                            }
                            else
                            {
                                record[columnIndex].Icon = EffectiveRightsIcons.denyAction;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        // Boxes are assigned directly; this method does not itself call
                        // EnforcePermissionLinks.
                        record[columnIndex].Checked = ((permissions & permission) == permission);
                    }

                    // Marks the grid for repopulation only when at least one record of the
                    // application matched.
                    _populate = true;
                }
            }
        }

        /// <summary>
        /// Resets the effective-rights icon of every record to 0 without a redraw or populate.
        /// </summary>
        public void ClearEffectivePermissions()
        {
            foreach (XtremeReportControl.ReportRecord record in reportControl.Records)
            {
                record[ColumnIndex.EffectiveRights].Icon = 0;
            }


        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Paired with RestoreScrollPosition around reportControl.Populate inside Populate.
        /// </summary>
        private void RememberScrollPosition()
        {
            _scrollPosition = reportControl.TopRowIndex;
        }

        private void RestoreScrollPosition()
        {
            reportControl.TopRowIndex = _scrollPosition;
        }

        /// <summary>
        /// Adds the six columns in ColumnIndex order and groups records by the Application column,
        /// so each application becomes a group row whose caption shows its name while the
        /// Application column itself stays hidden.
        /// </summary>
        private void InitializeControl()
        {
            // Set report control properties
            reportControl.BorderStyle = XtremeReportControl.XTPReportBorderStyle.xtpReportBorderOffice2003;
            reportControl.AllowColumnRemove = false;
            reportControl.AllowColumnReorder = false;
            reportControl.AllowColumnSort = false;
            reportControl.SelectionEnable = false;
            reportControl.ShowRowFocus = false;

            reportControl.PaintManager.ColumnStyle = XtremeReportControl.XTPReportColumnStyle.xtpColumnExplorer;

            // Add columns
            _columnActionCheckbox = reportControl.Columns.Add(ColumnIndex.ActionCheckbox, string.Empty, 8, true);
            // The width here is the literal 180; _actionColumnWidth is not used for it.
            _columnAction = reportControl.Columns.Add(ColumnIndex.Action, Resources._Action, 180, true);
            _columnApplication = reportControl.Columns.Add(ColumnIndex.Application, Resources._Application, 5, true);
            _columnAllowCheckbox = reportControl.Columns.Add(ColumnIndex.AllowCheckbox, Resources._Allow, 30, true);
            _columnDenyCheckbox = reportControl.Columns.Add(ColumnIndex.DenyCheckbox, Resources._Deny, 30, true);
            _effectiveRights = reportControl.Columns.Add(ColumnIndex.EffectiveRights, Resources._Allowed, 30, true);

            // Default columns visible
            _columnActionCheckbox.Visible = false;
            // Default layout is Allow/Deny mode: Action, Allow and Deny show, while the single
            // action checkbox and effective rights stay hidden until ShowColumn changes them.
            _columnAction.Visible = true;
            _columnApplication.Visible = false;
            _columnAllowCheckbox.Visible = true;
            _columnDenyCheckbox.Visible = true;
            _effectiveRights.Visible = false;

            // Column sorting
            _columnActionCheckbox.Sortable = false;
            _columnAction.Sortable = false;
            _columnAllowCheckbox.Sortable = false;
            _columnDenyCheckbox.Sortable = false;
            _effectiveRights.Sortable = false;

            // Center checkboxes
            _columnActionCheckbox.HeaderAlignment = XtremeReportControl.XTPColumnAlignment.xtpAlignmentCenter;
            _columnAllowCheckbox.HeaderAlignment = XtremeReportControl.XTPColumnAlignment.xtpAlignmentCenter;
            _columnDenyCheckbox.HeaderAlignment = XtremeReportControl.XTPColumnAlignment.xtpAlignmentCenter;
            _effectiveRights.HeaderAlignment = XtremeReportControl.XTPColumnAlignment.xtpAlignmentCenter;

            // Add group
            reportControl.GroupsOrder.Add(_columnApplication);
            // Selection is switched off above, and single selection is also set here.
            reportControl.MultipleSelection = false;
        }

        /// <summary>
        /// Each PermissionMap entry becomes one record whose six items are added in ColumnIndex
        /// order; the record's tag holds the SecurityPermission that GetPermissions, SetPermissions
        /// and EnforcePermissionLinks cast back.
        /// </summary>
        private void LoadData()
        {
            foreach (KeyValuePair<SecurityPermission, string> kvp in SecurityPermissions.PermissionMap)
            {
                SecurityPermission perm = kvp.Key;
                string text = kvp.Value;

                // Items are indexed by insertion order, so the AddItem calls below must stay in
                // column order.
                XtremeReportControl.ReportRecord record = reportControl.Records.Add();

                XtremeReportControl.ReportRecordItem itemActionCheckbox = record.AddItem(string.Empty);
                itemActionCheckbox.HasCheckbox = true;
                itemActionCheckbox.Editable = true;

                XtremeReportControl.ReportRecordItem itemAction = record.AddItem(text);

                SecurityApplication app = SecurityManager.GetSecurityApplication(perm);
                string application = SecurityPermissions.ApplicationMap[app];
                XtremeReportControl.ReportRecordItem itemApplication = record.AddItem(application);
                // The group caption is the same application string the context menu later reads
                // back and GetSecurityApplicationFromString maps to an enum value.
                itemApplication.GroupCaption = application;

                XtremeReportControl.ReportRecordItem itemAllowCheckbox = record.AddItem(string.Empty);
                itemAllowCheckbox.HasCheckbox = true;
                itemAllowCheckbox.Editable = true;
                itemAllowCheckbox.Alignment = XtremeReportControl.XTPColumnAlignment.xtpAlignmentIconCenter;

                XtremeReportControl.ReportRecordItem itemDenyCheckbox = record.AddItem(string.Empty);
                itemDenyCheckbox.HasCheckbox = true;
                itemDenyCheckbox.Editable = true;
                itemDenyCheckbox.Alignment = XtremeReportControl.XTPColumnAlignment.xtpAlignmentIconCenter;

                XtremeReportControl.ReportRecordItem itemEffectiveRights = record.AddItem(string.Empty);
                // The effective-rights cell has no checkbox and displays only the icon that
                // SetPermissions assigns.
                itemEffectiveRights.HasCheckbox = false;
                itemEffectiveRights.Editable = false;
                itemEffectiveRights.Alignment = XtremeReportControl.XTPColumnAlignment.xtpAlignmentIconCenter;
                record.Tag = perm;
            }

            // Set before the first populate so GetPermissions and SetPermissions work as soon as
            // loading ends.
            _initialized = true;
            reportControl.Populate();
        }

        /// <summary>
        /// Keeps Allow and Deny consistent with each other and with PermissionLinkMap, where A's
        /// list holding B links A to B. Allowing B or un-denying B makes A follow; un-allowing A or
        /// denying A makes B follow. Every change recurses, and the Checked != item.Checked test
        /// stops it once items already match, so cycles end.
        /// </summary>
        private void EnforcePermissionLinks(XtremeReportControl.ReportRecordItem item)
        {
            if (item.Index != ColumnIndex.AllowCheckbox && item.Index != ColumnIndex.DenyCheckbox)
            {
                // Only the Allow and Deny columns take part in linking; other columns return at
                // once.
                return;
            }

            SecurityPermission perm = (SecurityPermission)item.Record.Tag;
            bool isAllow = item.Index == ColumnIndex.AllowCheckbox;

            if (item.Checked)
            {
                // uncheck the other checkbox
                int oppositeIndex = isAllow ? ColumnIndex.DenyCheckbox : ColumnIndex.AllowCheckbox;
                // Checking one box of the pair clears the other on the same record.
                XtremeReportControl.ReportRecordItem itemOpposite = item.Record[oppositeIndex];
                if (itemOpposite.Checked)
                {
                    itemOpposite.Checked = false;
                    // Recursing lets the opposite box's own links follow the change too.
                    EnforcePermissionLinks(itemOpposite);
                }
            }

            // True for Allow checked or Deny unchecked, the changes that grant access; these
            // spread to records that depend on this permission.
            bool itemIsEnabling = item.Checked == isAllow;

            if (itemIsEnabling)
            {
                // Scans every record to find those whose link list contains this permission.
                foreach (XtremeReportControl.ReportRecord record in reportControl.Records)
                {
                    SecurityPermission perm2 = (SecurityPermission)record.Tag;
                    if (SecurityPermissions.PermissionLinkMap.ContainsKey(perm2))
                    {
                        List<SecurityPermission> linkedPerms = SecurityPermissions.PermissionLinkMap[perm2];
                        foreach (SecurityPermission perm3 in linkedPerms)
                        {
                            if (perm3 == perm)
                            {
                                // The linked record's box in the same column as the changed item
                                // is updated.
                                XtremeReportControl.ReportRecordItem itemLinked = record[item.Index];

                                // Updating only mismatched boxes keeps the recursion finite.
                                if (itemLinked.Checked != item.Checked)
                                {
                                    itemLinked.Checked = item.Checked;
                                    EnforcePermissionLinks(itemLinked);
                                }

                                // Stops scanning this record's list after the first match.
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // Allow unchecked or Deny checked spreads to the permissions this one lists.
                if (SecurityPermissions.PermissionLinkMap.ContainsKey(perm))
                {
                    List<SecurityPermission> linkedPerms = SecurityPermissions.PermissionLinkMap[perm];
                    foreach (SecurityPermission perm2 in linkedPerms)
                    {
                        foreach (XtremeReportControl.ReportRecord record in reportControl.Records)
                        {
                            if (perm2 == (SecurityPermission)record.Tag)
                            {
                                XtremeReportControl.ReportRecordItem itemLinked = record[item.Index];

                                if (itemLinked.Checked != item.Checked)
                                {
                                    itemLinked.Checked = item.Checked;
                                    EnforcePermissionLinks(itemLinked);
                                }

                                // Stops at the first record tagged with perm2 and moves to the
                                // next linked permission.
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// LoadBitmap takes a file path, so each resource bitmap is saved as BMP to a random
        /// temporary file, loaded under its EffectiveRightsIcons id and then deleted.
        /// </summary>
        internal void AddEffectiveRightsIcons()
        {
            Bitmap bmp1 = Properties.Resources.OK1;
            Bitmap bmp2 = Properties.Resources.deny;

            string tempPath1 = TempFile.GetRandomTempFileName();
            string tempPath2 = TempFile.GetRandomTempFileName();

            // The using block closes the stream before LoadBitmap reads the file.
            using (FileStream file = new FileStream(tempPath1, FileMode.OpenOrCreate))
            {
                bmp1.Save(file, System.Drawing.Imaging.ImageFormat.Bmp);
            }

            using (FileStream file = new FileStream(tempPath2, FileMode.OpenOrCreate))
            {
                bmp2.Save(file, System.Drawing.Imaging.ImageFormat.Bmp);
            }

            reportControl.Icons.LoadBitmap(tempPath1, EffectiveRightsIcons.allowAction, XtremeReportControl.XTPImageState.xtpImageNormal);
            reportControl.Icons.LoadBitmap(tempPath2, EffectiveRightsIcons.denyAction, XtremeReportControl.XTPImageState.xtpImageNormal);

            // The files are deleted only after both LoadBitmap calls have returned.
            File.Delete(tempPath1);
            File.Delete(tempPath2);

        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Wired to the Load event by the designer; no work is done on load.
        /// </summary>
        private void BaseReportControl_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Links are enforced before ItemChecked is raised, so subscribers see the propagated
        /// state.
        /// </summary>
        private void reportControl_ItemCheck(object sender, AxXtremeReportControl._DReportControlEvents_ItemCheckEvent e)
        {
            EnforcePermissionLinks(e.item);
            ItemChecked?.Invoke(this, null);
        }

        private void reportControl_MouseDownEvent(object sender, AxXtremeReportControl._DReportControlEvents_MouseDownEvent e)
        {
            if (!_showContextMenu)
            {
                return;
            }

            // Button value 2 is the right mouse button; other buttons do nothing here.
            if (e.button == 2)
            {
                // Show the context menu only when mouse is over the control
                if (reportControl.ContextMenuStrip == null)
                {
                    return;
                }
                
                // The control takes focus before the hit test and the menu display.
                reportControl.Focus();
                XtremeReportControl.ReportHitTestInfo hitTest = reportControl.HitTest(e.x, e.y);

                if (hitTest != null)
                {
                    // Only hits in the report area rebuild the menu; other hit areas show it with
                    // whatever items were built last.
                    switch (hitTest.ht)
                    {
                        case XtremeReportControl.XTPReportHitTestInfoCode.xtpHitTestReportArea:
                            if (hitTest.Row == null)
                            { //None of the rows were right-clicked.
                                // Clean selected rows
                                reportControl.SelectedRows.DeleteAll();
                                // An empty application leaves only the all-applications section of
                                // the menu.
                                SetupContextMenu(string.Empty);
                            }
                            else if (hitTest.Row.GroupRow)
                            {//The Application group row was right-clicked.
                                // A group row has no record of its own, so the name comes from its
                                // first child's Application item.
                                XtremeReportControl.ReportRecord record = hitTest.Row.Childs[0].Record;
                                SetupContextMenu(record[2].Value as string);
                            }
                            else
                            {
                                XtremeReportControl.ReportRecord record = hitTest.Row.Record;
                                SetupContextMenu(record[PermissonReportControl.ColumnIndex.Application].Value as string);
                            }
                            break;
                    }

                    // Shown at the click point relative to the report control.
                    reportControl.ContextMenuStrip.Show(reportControl, e.x, e.y);
                }
            }
        }
        #endregion

        #region Context Menu

        /// <summary>
        /// Rebuilds the menu each time it opens. With Allow and Deny both visible it offers allow,
        /// deny, uncheck and reset; otherwise only check and uncheck, which act on the action
        /// checkbox column. The per-application section is added only for a non-empty application
        /// name.
        /// </summary>
        private void SetupContextMenu(string application)
        {
            contextMenu.Items.Clear();
            _application = application;

            if (reportControl.Columns[PermissonReportControl.ColumnIndex.AllowCheckbox].Visible
                && reportControl.Columns[PermissonReportControl.ColumnIndex.DenyCheckbox].Visible)
            {
                // Application context menu, apply only to rows with same application
                if (!string.IsNullOrEmpty(application))
                {
                    AddContextMenuDivider(contextMenu, string.Format(Resources.Application_Only, application));
                    AddContextMenuItem(contextMenu, Resources._AllowAll, new EventHandler(AllowAllForApplication));
                    AddContextMenuItem(contextMenu, Resources._DenyAll, new EventHandler(DenyAllForApplication));
                    AddContextMenuItem(contextMenu, Resources._UncheckAll, new EventHandler(UncheckAllForApplication));
                    AddContextMenuItem(contextMenu, Resources._Reset_to_defaults, new EventHandler(ResetToDefaultForApplication));
                    contextMenu.Items.Add(new ToolStripSeparator());
                }


                // Context menu with all rows

                AddContextMenuDivider(contextMenu, Resources.All_Applications);
                AddContextMenuItem(contextMenu, Resources._AllowAll, new EventHandler(AllowAll));
                AddContextMenuItem(contextMenu, Resources._DenyAll, new EventHandler(DenyAll));
                AddContextMenuItem(contextMenu, Resources._UncheckAll, new EventHandler(UncheckAll));
                AddContextMenuItem(contextMenu, Resources._Reset_to_defaults, new EventHandler(ResetToDefault));
            }
            else
            {
                if (!string.IsNullOrEmpty(application))
                {
                    AddContextMenuDivider(contextMenu, string.Format(Resources.Application_Only, application));
                    AddContextMenuItem(contextMenu, Resources._CheckAll, new EventHandler(AllowAllForApplication));
                    AddContextMenuItem(contextMenu, Resources._UncheckAll, new EventHandler(UncheckAllForApplication));
                    contextMenu.Items.Add(new ToolStripSeparator());
                }

                // Context menu with all rows

                AddContextMenuDivider(contextMenu, Resources.All_Applications);
                AddContextMenuItem(contextMenu, Resources._CheckAll, new EventHandler(AllowAll));
                AddContextMenuItem(contextMenu, Resources._UncheckAll, new EventHandler(UncheckAll));
            }
        }

        /// <summary>
        /// A bold, non-clickable label that heads each menu section.
        /// </summary>
        private void AddContextMenuDivider(ContextMenuStrip menu, string caption)
        {
            ToolStripLabel item = new ToolStripLabel(caption);
            item.Font = new System.Drawing.Font(item.Font, System.Drawing.FontStyle.Bold);
            menu.Items.Add(item);
        }

        /// <summary>
        /// Each item is new and the menu is cleared before every rebuild, so click handlers do not
        /// pile up.
        /// </summary>
        private void AddContextMenuItem(ContextMenuStrip menu, string caption, EventHandler clickEvent)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(caption);
            item.Click += clickEvent;
            menu.Items.Add(item);
        }

        /// <summary>
        /// In Allow/Deny mode it checks every Allow box of the application and clears its Deny
        /// boxes; otherwise it checks the action checkbox column. Populate then applies the changes
        /// SetPermissions marked.
        /// </summary>
        private void AllowAllForApplication(object sender, EventArgs ev)
        {
            if (string.IsNullOrEmpty(_application))
            {
                return;
            }

            if (reportControl.Columns[PermissonReportControl.ColumnIndex.AllowCheckbox].Visible
                && reportControl.Columns[PermissonReportControl.ColumnIndex.DenyCheckbox].Visible)
            {
                // uint.MaxValue has every bit set, so every permission of the application passes
                // the mask test.
                SetPermissions(GetSecurityApplicationFromString(_application), uint.MaxValue, ColumnIndex.AllowCheckbox);
                SetPermissions(GetSecurityApplicationFromString(_application), 0, ColumnIndex.DenyCheckbox);
            }
            else
            {
                SetPermissions(GetSecurityApplicationFromString(_application), uint.MaxValue, ColumnIndex.ActionCheckbox);
            }

            ItemChecked?.Invoke(this, null);
            this.Populate();
        }

        /// <summary>
        /// Applies the same change to every SecurityApplication value; values with no records match
        /// nothing and leave the grid unchanged.
        /// </summary>
        private void AllowAll(object sender, EventArgs ev)
        {
            foreach (SecurityApplication value in Enum.GetValues(typeof(SecurityApplication)))
            {
                if (reportControl.Columns[PermissonReportControl.ColumnIndex.AllowCheckbox].Visible
                    && reportControl.Columns[PermissonReportControl.ColumnIndex.DenyCheckbox].Visible)
                {
                    SetPermissions(value, uint.MaxValue, ColumnIndex.AllowCheckbox);
                    SetPermissions(value, 0, ColumnIndex.DenyCheckbox);
                }
                else
                {
                    SetPermissions(value, uint.MaxValue, ColumnIndex.ActionCheckbox);
                }
            }

            ItemChecked?.Invoke(this, null);
            this.Populate();
        }
        /// <summary>
        /// Unlike the allow handlers, it has no column-visibility check; it is offered only in the
        /// Allow/Deny menu.
        /// </summary>
        private void DenyAllForApplication(object sender, EventArgs ev)
        {

            if (string.IsNullOrEmpty(_application))
            {
                return;
            }

            SetPermissions(GetSecurityApplicationFromString(_application), uint.MaxValue, ColumnIndex.DenyCheckbox);
            SetPermissions(GetSecurityApplicationFromString(_application), 0, ColumnIndex.AllowCheckbox);

            ItemChecked?.Invoke(this, null);
            this.Populate();
        }

        /// <summary>
        /// Sets Deny and clears Allow for every application.
        /// </summary>
        private void DenyAll(object sender, EventArgs ev)
        {
            foreach (SecurityApplication value in Enum.GetValues(typeof(SecurityApplication)))
            {
                SetPermissions(value, uint.MaxValue, ColumnIndex.DenyCheckbox);
                SetPermissions(value, 0, ColumnIndex.AllowCheckbox);
            }

            ItemChecked?.Invoke(this, null);
            this.Populate();
        }

        /// <summary>
        /// Clears both boxes in Allow/Deny mode, or the action checkbox column otherwise.
        /// </summary>
        private void UncheckAllForApplication(object sender, EventArgs ev)
        {
            if (string.IsNullOrEmpty(_application))
            {
                return;
            }

            if (reportControl.Columns[PermissonReportControl.ColumnIndex.AllowCheckbox].Visible
                && reportControl.Columns[PermissonReportControl.ColumnIndex.DenyCheckbox].Visible)
            {
                SetPermissions(GetSecurityApplicationFromString(_application), 0, ColumnIndex.DenyCheckbox);
                SetPermissions(GetSecurityApplicationFromString(_application), 0, ColumnIndex.AllowCheckbox);
            }
            else
            {
                SetPermissions(GetSecurityApplicationFromString(_application), 0, ColumnIndex.ActionCheckbox);
            }

            ItemChecked?.Invoke(this, null);
            this.Populate();
        }

        /// <summary>
        /// Clears boxes for every SecurityApplication value, choosing columns by the same
        /// visibility test as UncheckAllForApplication.
        /// </summary>
        private void UncheckAll(object sender, EventArgs ev)
        {
            foreach (SecurityApplication value in Enum.GetValues(typeof(SecurityApplication)))
            {
                if (reportControl.Columns[PermissonReportControl.ColumnIndex.AllowCheckbox].Visible
                    && reportControl.Columns[PermissonReportControl.ColumnIndex.DenyCheckbox].Visible)
                {
                    SetPermissions(value, 0, ColumnIndex.DenyCheckbox);
                    SetPermissions(value, 0, ColumnIndex.AllowCheckbox);

                }
                else
                {
                    SetPermissions(value, 0, ColumnIndex.ActionCheckbox);
                }
            }

            ItemChecked?.Invoke(this, null);
            this.Populate();
        }

        /// <summary>
        /// Default permissions go into Allow and every Deny box is cleared; this is offered only in
        /// the Allow/Deny menu.
        /// </summary>
        private void ResetToDefaultForApplication(object sender, EventArgs ev)
        {
            if (string.IsNullOrEmpty(_application))
            {
                return;
            }

            SecurityApplication app = GetSecurityApplicationFromString(_application);
            uint permissions = SecurityPermissions.GetDefaultApplicationPermissions(app);

            SetPermissions(app, permissions, ColumnIndex.AllowCheckbox);
            SetPermissions(app, 0, ColumnIndex.DenyCheckbox);

            ItemChecked?.Invoke(this, null);
            this.Populate();
        }

        /// <summary>
        /// Resets every application to its default mask in Allow and clears Deny.
        /// </summary>
        private void ResetToDefault(object sender, EventArgs ev)
        {
            foreach (SecurityApplication value in Enum.GetValues(typeof(SecurityApplication)))
            {
                uint permissions = SecurityPermissions.GetDefaultApplicationPermissions(value);

                SetPermissions(value, permissions, ColumnIndex.AllowCheckbox);
                SetPermissions(value, 0, ColumnIndex.DenyCheckbox);
            }

            ItemChecked?.Invoke(this, null);
            this.Populate();
        }

        /// <summary>
        /// Reverse lookup by display string through ApplicationMap; when no entry matches it
        /// returns default(SecurityApplication), the enum's zero value. Callers pass only non-empty
        /// strings.
        /// </summary>
        private SecurityApplication GetSecurityApplicationFromString(string application)
        {
            foreach(KeyValuePair<SecurityApplication,string> kvp in SecurityPermissions.ApplicationMap)
            {
                if(application.Equals(kvp.Value))
                {
                    return kvp.Key;
                }
            }

            return default(SecurityApplication);
        }
        #endregion
    }
}
