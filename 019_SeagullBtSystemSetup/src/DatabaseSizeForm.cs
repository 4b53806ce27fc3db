/*
 * Builds a read-only tree showing the reserved and used size of each area of a database, plus the
 * sizes of its data and log files. The constructor turns a size-info object into a flat list of
 * rows that point to their parent by key. The form's Load handler binds that list to the tree and
 * expands it. A help button opens a fixed topic in a localized help file.
 */
using DevExpress.XtraTreeList;
using Seagull.BtSystem.DataAccess.SqlClient;
using Seagull.BtSystem.Setup.Properties;
using Seagull.BtSystem.UI;
using Seagull.Framework.Controls;
using Seagull.Framework.Utility;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Seagull.BtSystem.Setup
{
    public partial class DatabaseSizeForm : FrameworkForm
    {
        /// <summary>
        /// The "fs2" specifier is read by _fsFormatter, which string.Format receives as its format
        /// provider, not by the default number formatting.
        /// </summary>
        private const string   NumberFormat = "{0:fs2}";

        #region Fields and Properties

        /// <summary>
        /// Set this before the form loads. OnFormLoad reads it once to extend the caption and
        /// ignores it when null.
        /// </summary>
        public string DatabaseName { get; set; }

        /// <summary>
        /// Flat row list from which the tree builds its hierarchy using KeyId and ParentId. It is
        /// filled once in the constructor and bound in OnFormLoad.
        /// </summary>
        private List<DbItemSizeNode>            _sizeInfoNodes  = new List<DbItemSizeNode>();
        private FileSizeFormatProvider          _fsFormatter    = new FileSizeFormatProvider();
        private string                          _helpFile       = string.Empty;

        #endregion

        #region Constructor
        public DatabaseSizeForm(DatabaseSizeInfo sizeInfo, string helpFile)
        {
            _helpFile = helpFile;
            _fsFormatter.LowerOrderLimit = 1;

            InitializeComponent();

            // The rows are built here but are only bound to the tree in OnFormLoad.
            FormatDataForDisplay(sizeInfo);
        }
        #endregion

        #region Event Handlers

        private void OnFormLoad(object sender, EventArgs e)
        {
            if (DatabaseName != null)
            {
                this.Text = string.Format("{0}: {1}", this.Text, DatabaseName);
            }

            _dbTreeList.DataSource = _sizeInfoNodes;
            // The tree shows no expand buttons, so without this the rows under the print job node
            // would stay hidden.
            _dbTreeList.ExpandAll();
        }

        #endregion

        #region Methods

        private void OnHelp(object sender, EventArgs e)
        {
            string localizedHelpFilePath = HelpUtility.GetLocalizedHelpFilePath(_helpFile);

            // If the topic can't be shown, the message names the localized path that was tried.
            if (!UiHelper.ShowHelpFileWithTopic( this, localizedHelpFilePath, "DatabaseSize.htm" ))
            {
                SeagullMessage.Show( SeagullMessage.MsgNum.IDS_CANT_FIND_HELP_FILE, localizedHelpFilePath );
            }
        }

        private void FormatDataForDisplay(DatabaseSizeInfo sizeInfo)
        {
            // A null argument leaves the list empty, so the tree shows no rows.
            if (sizeInfo == null)
            {
                return;
            }

            // create nodes for/add data to nodes as needed.

            int nodeCounter = 1;
            int appNodeId = 0;

            // Keys 100 and 101 are heading rows. The tree's format condition styles any row whose
            // KeyId is 100 or more, and these rows stand in for the hidden column headers.
            // Data-row keys must therefore stay below 100.
            _sizeInfoNodes.Add(new DbItemSizeNode(
                100,
                0,
                Setup.Properties.Resources.IDS_DBSETUP_TABLES,
                Setup.Properties.Resources.IDS_DBSETUP_RESERVED,
                Setup.Properties.Resources.IDS_DBSETUP_USED));

            AddSizeNode(nodeCounter++,
                        0,
                        Setup.Properties.Resources.IDS_DBSETUP_APP_MESSAGES,
                        sizeInfo.MessagesReservedBytes,
                        sizeInfo.MessagesUsedBytes);

            // nodeCounter is not incremented here, so key 2 is reused as appNodeId. The keys come
            // out as: messages 1, print jobs 2, templates 3, documents 4, images 5, librarian 6,
            // maestro 7, global data 8, then files 9 and 10.
            AddSizeNode(nodeCounter,
                        0,
                        Setup.Properties.Resources.IDS_DBSETUP_PJ_INFO,
                        sizeInfo.PrintJobReservedBytes,
                        sizeInfo.PrintJobUsedBytes);

            appNodeId = nodeCounter++;

            AddSizeNode(nodeCounter++,
                        appNodeId,
                        Setup.Properties.Resources.IDS_DBSETUP_TEMPLATES,
                        sizeInfo.TemplateDataReservedBytes,
                        sizeInfo.TemplateDataUsedBytes);

            AddSizeNode(nodeCounter++,
                        appNodeId,
                        Setup.Properties.Resources.IDS_DBSETUP_BTDOCS,
                        sizeInfo.DocumentReservedBytes,
                        sizeInfo.DocumentUsedBytes);

            AddSizeNode(nodeCounter++,
                        appNodeId,
                        Setup.Properties.Resources.IDS_DBSETUP_IMAGES,
                        sizeInfo.LabelImageReservedBytes,
                        sizeInfo.LabelImageUsedBytes);

            AddSizeNode(nodeCounter++,
                        0,
                        Setup.Properties.Resources.IDS_DBSETUP_LIBRARIAN,
                        sizeInfo.LibrarianReservedBytes,
                        sizeInfo.LibrarianUsedBytes);

            AddSizeNode(nodeCounter++,
                        0,
                        Setup.Properties.Resources.IDS_DBSETUP_MAESTRO,
                        sizeInfo.MaestroReservedBytes,
                        sizeInfo.MaestroUsedBytes);

            AddSizeNode(nodeCounter++,
                        0,
                        Setup.Properties.Resources.IDS_DBSETUP_GLOBAL_DATA,
                        sizeInfo.GlobalDataReservedBytes,
                        sizeInfo.GlobalDataUsedBytes);

            // The Used caption is empty because the file rows below have no used value.
            _sizeInfoNodes.Add(new DbItemSizeNode(
                101,
                0,
                Setup.Properties.Resources.IDS_DBSETUP_FILES,
                Setup.Properties.Resources.IDS_DBSETUP_RESERVED,
                string.Empty));

            // A used value of -1 leaves the Used cell blank.
            AddSizeNode(nodeCounter++,
                        0,
                        Setup.Properties.Resources.IDS_DBSETUP_DBFILESIZE,
                        sizeInfo.DatabaseSizeBytes,
                        -1);

            AddSizeNode(nodeCounter++,
                        0,
                        Setup.Properties.Resources.IDS_DBSETUP_TRANSLOGSIZE,
                        sizeInfo.TransLogSizeBytes,
                        -1);
        }

        private void AddSizeNode(int nodeId,
                                 int parentId,
                                 string title,
                                 long reservedBytes,
                                 long usedBytes)
        {
            DbItemSizeNode sizeInfoNode = new DbItemSizeNode(
                nodeId,
                parentId,
                title,
                string.Format(_fsFormatter, NumberFormat, reservedBytes),
                usedBytes <= -1 ? string.Empty : string.Format(_fsFormatter, NumberFormat, usedBytes));

            _sizeInfoNodes.Add(sizeInfoNode);
        }

        #endregion
    }
    #region Helper Classes

    /// <summary>
    /// These property names must match the FieldName, KeyFieldName and ParentFieldName strings set
    /// in the designer. Renaming one silently breaks the binding for that column.
    /// </summary>
    internal class DbItemSizeNode
    {
        public int KeyId { get; set; }
        public int ParentId { get; set; }
        public string Name { get; set; }
        public string Reserved { get; set; }
        public string Used { get; set; }

        public DbItemSizeNode()
        {

        }

        public DbItemSizeNode(int key,
                              int parentKey,
                              string name,
                              string reserved,
                              string used)
        {
            KeyId       = key;
            ParentId    = parentKey;
            Name        = name;
            Reserved    = reserved;
            Used        = used;
        }
    }

    #endregion
}
