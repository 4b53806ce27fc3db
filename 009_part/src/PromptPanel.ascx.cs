using System.Collections.Generic;
using Seagull.BarTender.Print;

/// <summary>The wizard panel of the format's prompts.</summary>
public class PromptPanel : DataItemsPanel
{
    public const string Prefix = "prompt_";

    protected override List<DataItem> GetItems(LabelFormat format)
    {
        return format.Prompts;
    }

    protected override string KindPrefix
    {
        get { return Prefix; }
    }

    /// <summary>The height (pixels) the panel needs.</summary>
    public decimal GetHeight()
    {
        return 60 + 50 * GetItems(CurrentFormatDoc.Get()).Count;
    }
}
