using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Seagull.BarTender.Print;

/// <summary>
/// A wizard panel with one text box for each data item of a kind (prompts, query prompts, named data
/// sources). The box of item i of a kind has the id KindPrefix + i (see FormatDataValidator).
/// </summary>
public abstract class DataItemsPanel : PanelControl
{
    protected HtmlGenericControl divPanel;
    protected PlaceHolder itemsHolder;
    private readonly List<TextBox> m_boxes = new List<TextBox>();

    /// <summary>The data items of the format this panel shows.</summary>
    protected abstract List<DataItem> GetItems(LabelFormat format);

    /// <summary>The start of the ids of this panel's text boxes.</summary>
    protected abstract string KindPrefix { get; }

    public override bool DeterminePanelVisibility()
    {
        LabelFormat format = CurrentFormatDoc.Get();
        MainVisibleDiv = divPanel;
        return format != null && GetItems(format).Count > 0;
    }

    public override void UpdateFormatDoc()
    {
        List<DataItem> items = GetItems(CurrentFormatDoc.Get());
        for (int i = 0; i < items.Count; i++)
        {
            TextBox box = new TextBox();
            box.ID = KindPrefix + i;
            box.ClientIDMode = ClientIDMode.Static;
            box.CssClass = "dataEntry";
            items[i].Value = UpdateDataIfInput(items[i].Value, box.ID);
            box.Text = items[i].Value;
            itemsHolder.Controls.Add(new LiteralControl("<div class=\"dataRow\"><label for=\"" + box.ID + "\">" +
                HttpUtility.HtmlEncode(items[i].Name) + "</label>"));
            itemsHolder.Controls.Add(box);
            m_boxes.Add(box);
            itemsHolder.Controls.Add(new LiteralControl("</div>"));
        }
    }

    /// <summary>Shows the values the format has now: after a print a serial number has counted on.</summary>
    protected void Page_PreRender(object sender, System.EventArgs e)
    {
        if (m_boxes.Count == 0)
            return;
        List<DataItem> items = GetItems(CurrentFormatDoc.Get());
        for (int i = 0; i < m_boxes.Count; i++)
            m_boxes[i].Text = items[i].Value;
    }
}
