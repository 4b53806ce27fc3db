using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraTab;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.DevExpressUtil
{
    /// <summary>The suite's grid control.</summary>
    public class SGridControl : GridControl
    {
    }

    /// <summary>The suite's date editor.</summary>
    public class SDateEdit : DateEdit
    {
    }

    /// <summary>The suite's tab control; DialogKeyProcessingEnabled lets Ctrl+Tab switch pages.</summary>
    public class SXtraTabControl : XtraTabControl
    {
        public bool DialogKeyProcessingEnabled { get; set; } = true;

        protected override bool ProcessDialogKey(Keys keyData)
        {
            return DialogKeyProcessingEnabled && base.ProcessDialogKey(keyData);
        }
    }

    /// <summary>The filter editor of the viewer's custom views (a criteria expression).</summary>
    public class SFilterControl : FilterControl
    {
        /// <summary>Drops the column menus built for the old language (the text editor has none).</summary>
        public void FlushMenu()
        {
        }

        /// <summary>The first filterable column of the source grid starts a new expression.</summary>
        public void InitializeDefaultColumn()
        {
        }
    }

    /// <summary>A memo cell that opens its whole text read-only.</summary>
    public class SRepositoryItemMemoExEdit : RepositoryItemMemoExEdit
    {
        /// <summary>The control the popup belongs to.</summary>
        public Control Parent { get; set; }

        /// <summary>The suite's settings: read-only, vertical scroll bar, no icon.</summary>
        public void Customize()
        {
            ReadOnly = true;
            ShowIcon = false;
            ScrollBars = ScrollBars.Vertical;
        }
    }

    /// <summary>A look-up whose empty value shows NoneText.</summary>
    public class SRepositoryItemLookup : RepositoryItemGridLookUpEdit
    {
        public string NoneText
        {
            get { return NullText; }
            set { NullText = value; }
        }
    }

    /// <summary>Shows a text with its IDS_ string references replaced by the suite's strings.</summary>
    public class SGridBtStringFormatter : IFormatProvider, ICustomFormatter
    {
        public SGridBtStringFormatter(string keyWord)
        {
            KeyWord = keyWord;
        }

        public string KeyWord { get; }

        public object GetFormat(Type formatType)
        {
            return formatType == typeof(ICustomFormatter) ? this : null;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            return UiHelper.ReplaceIDSString(Convert.ToString(arg));
        }
    }
}
