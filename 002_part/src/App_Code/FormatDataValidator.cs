using System.Collections.Generic;
using Seagull.BarTender.Print;

/// <summary>A data item whose value is shorter than it must be.</summary>
public class Minimum
{
    public Minimum(int characterCount, string controlName)
    {
        CharacterCount = characterCount;
        ControlName = controlName;
    }

    /// <summary>The least number of characters.</summary>
    public int CharacterCount { get; private set; }

    /// <summary>The id of the item's text box on the page.</summary>
    public string ControlName { get; private set; }
}

public static class FormatDataValidator
{
    /// <summary>
    /// The first prompt, query prompt or named data source whose value is shorter than its minimum, or
    /// null; type names its kind for the message.
    /// </summary>
    public static Minimum CheckMinimums(LabelFormat format, out string type)
    {
        type = string.Empty;
        Minimum violation = Check(format.Prompts, PromptPanel.Prefix) ?? Check(format.QueryPrompts, QueryPromptsPanel.Prefix)
            ?? Check(format.NamedDataSources, NamedDataSourcesPanel.Prefix);
        if (violation != null)
            type = violation.ControlName.StartsWith(PromptPanel.Prefix) ? Resources.resource.Prompt
                : violation.ControlName.StartsWith(QueryPromptsPanel.Prefix) ? Resources.resource.QueryPrompt : Resources.resource.NamedDataSource;
        return violation;
    }

    private static Minimum Check(List<DataItem> items, string prefix)
    {
        int i = items.FindIndex(item => (item.Value ?? "").Length < item.MinimumLength);
        return i < 0 ? null : new Minimum(items[i].MinimumLength, prefix + i);
    }
}
