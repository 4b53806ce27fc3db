using System.Collections.Generic;
using Seagull.BarTender.Print;

/// <summary>The wizard panel of the format's named data sources.</summary>
public class NamedDataSourcesPanel : DataItemsPanel
{
    public const string Prefix = "source_";

    protected override List<DataItem> GetItems(LabelFormat format)
    {
        return format.NamedDataSources;
    }

    protected override string KindPrefix
    {
        get { return Prefix; }
    }
}
