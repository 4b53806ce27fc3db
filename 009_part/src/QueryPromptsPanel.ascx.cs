using System.Collections.Generic;
using Seagull.BarTender.Print;

/// <summary>The wizard panel of the format's query prompts.</summary>
public class QueryPromptsPanel : DataItemsPanel
{
    public const string Prefix = "query_";

    protected override List<DataItem> GetItems(LabelFormat format)
    {
        return format.QueryPrompts;
    }

    protected override string KindPrefix
    {
        get { return Prefix; }
    }
}
