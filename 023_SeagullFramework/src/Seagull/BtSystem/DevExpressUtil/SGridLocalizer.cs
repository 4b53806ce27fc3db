using DevExpress.XtraGrid.Localization;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.BtSystem.DevExpressUtil
{
    /// <summary>
    /// The grid's texts in the suite's language (BtStrings.Culture). The suite holds its texts in English
    /// only, so the grid's own English texts are given.
    /// </summary>
    public class SGridLocalizer : GridLocalizer
    {
        public override string Language
        {
            get { return BtStrings.Culture.Name; }
        }
    }
}
