using DevExpress.XtraEditors.Controls;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.BtSystem.DevExpressUtil
{
    /// <summary>
    /// The editors' texts in the suite's language (BtStrings.Culture). The suite holds its texts in
    /// English only, so the editors' own English texts are given.
    /// </summary>
    public class SLocalizer : Localizer
    {
        public override string Language
        {
            get { return BtStrings.Culture.Name; }
        }
    }
}
