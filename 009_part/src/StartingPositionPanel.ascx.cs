using System;
using System.Globalization;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Seagull.BarTender.Print;

/// <summary>The wizard panel of the position of the first label on a sheet, for formats printed on sheets.</summary>
public class StartingPositionPanel : PanelControl
{
    protected HtmlGenericControl divPanel;
    protected DropDownList lstStartingPosition;

    public override bool DeterminePanelVisibility()
    {
        LabelFormat format = CurrentFormatDoc.Get();
        MainVisibleDiv = divPanel;
        return format != null && format.PrintSetup.NumberOfPositions > 1;
    }

    public override void UpdateFormatDoc()
    {
        PrintSetup setup = CurrentFormatDoc.Get().PrintSetup;
        int position = UpdateDataIfInputInt(setup.StartingPosition, lstStartingPosition.ID);
        if (position >= 1 && position <= setup.NumberOfPositions)
            setup.StartingPosition = position;
        lstStartingPosition.Items.Clear();
        for (int i = 1; i <= setup.NumberOfPositions; i++)
            lstStartingPosition.Items.Add(i.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>Shows the position the format has now: after a print, the one following the labels printed.</summary>
    protected void Page_PreRender(object sender, EventArgs e)
    {
        LabelFormat format = CurrentFormatDoc == null ? null : CurrentFormatDoc.Get();
        if (format != null && lstStartingPosition.Items.Count > 0)
            lstStartingPosition.SelectedValue = format.PrintSetup.StartingPosition.ToString(CultureInfo.InvariantCulture);
    }
}
