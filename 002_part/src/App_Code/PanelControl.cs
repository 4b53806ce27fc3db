using System;
using System.Globalization;
using System.Web.UI;

/// <summary>
/// Base of the data-entry wizard's panels: each shows one part of the current format, copies what was
/// posted into it (UpdateFormatDoc) and reports errors and information to the wizard.
/// </summary>
public class PanelControl : System.Web.UI.UserControl
{
    public delegate void PrintErrorDelegate(string sPrintError, bool bDisablePrinting);
    public delegate void PrintInfoDelegate(string sPrintInfo);

    public event PrintErrorDelegate PrintErrorChanged;
    public event PrintInfoDelegate PrintInfoChanged;

    /// <summary>The format the wizard shows.</summary>
    public CurrentFormatDoc CurrentFormatDoc { get; set; }

    /// <summary>The panel's element that the wizard shows and hides (set by DeterminePanelVisibility).</summary>
    public Control MainVisibleDiv { get; set; }

    /// <summary>Whether the panel has anything to show for the current format.</summary>
    public virtual bool DeterminePanelVisibility()
    {
        return false;
    }

    /// <summary>Copies the posted values into the current format and shows them.</summary>
    public virtual void UpdateFormatDoc()
    {
    }

    protected void SetPrintError(string message, bool disablePrinting)
    {
        if (PrintErrorChanged != null)
            PrintErrorChanged(message, disablePrinting);
    }

    protected void SetPrintInfo(string message)
    {
        if (PrintInfoChanged != null)
            PrintInfoChanged(message);
    }

    /// <summary>Keeps the panel's rows apart on a mobile browser.</summary>
    protected void AddMobileSpacer()
    {
        if (Request.Browser.IsMobileDevice)
            Controls.Add(new LiteralControl("<br />"));
    }

    /// <summary>The posted value of the panel's child control, or current when none was posted.</summary>
    protected string UpdateDataIfInput(string current, string controlId)
    {
        string posted = Request.Form[UniqueID + IdSeparator + controlId];
        return posted ?? current;
    }

    /// <summary>The posted whole number of the panel's child control, or current when none (or no number) was posted.</summary>
    protected int UpdateDataIfInputInt(int current, string controlId)
    {
        int value;
        return Int32.TryParse(UpdateDataIfInput(null, controlId), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : current;
    }
}
