// Stand-in for the DevExpress ASP.NET spin editor (DevExpress.Web.ASPxEditors.ASPxSpinEdit): a plain
// WebForms number box; its value is posted under the control's UniqueID, brought to a whole number in
// MinValue..MaxValue when the box is left.
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DevExpress.Web.ASPxEditors
{
    public class ASPxSpinEdit : WebControl
    {
        public ASPxSpinEdit() : base(HtmlTextWriterTag.Input)
        {
            MinValue = 1;
            MaxValue = 999999;
        }

        public decimal Number { get; set; }

        public decimal MinValue { get; set; }

        public decimal MaxValue { get; set; }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "number");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, Number.ToString(CultureInfo.InvariantCulture));
            writer.AddAttribute("min", MinValue.ToString(CultureInfo.InvariantCulture));
            writer.AddAttribute("max", MaxValue.ToString(CultureInfo.InvariantCulture));
            // The box holds whole numbers: a fraction or a value outside the range is brought to a whole number
            // in it when the box is left, so the form always posts.
            writer.AddAttribute("onchange", "this.value = this.value === '' ? this.min : Math.min(Math.max(Math.round(+this.value), +this.min), +this.max);");
            base.AddAttributesToRender(writer);
        }
    }
}
