/*
 * Picks the tooltip template for a repository item from the dictionary in ToolTipViews.xaml.
 * Folders get FolderToolTip, files whose FileInfo has a Revision key get LibrarianFileToolTip and
 * other files get FileToolTip. Anything else, or a container that is not a FrameworkElement, gets
 * null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Seagull.Repository;

namespace PrintStation.UI.Controls
{
    class ToolTipDataTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            DataTemplate template = null;

            if (element != null && item != null && item is RepositoryItem)
            {
                // The dictionary is loaded anew on every call, before the item's kind is checked.
                ResourceDictionary resources = Application.LoadComponent(new Uri("/PrintStation;component/UI/Views/ToolTipViews.xaml", UriKind.Relative)) as ResourceDictionary;
                RepositoryItem repositoryItem = item as RepositoryItem;

                if (repositoryItem is RepositoryFolder)
                {
                    template = resources["FolderToolTip"] as DataTemplate;
                }
                else if (repositoryItem is RepositoryFile)
                {
                    // Only the presence of the Revision key matters, not its value.
                    if (((RepositoryFile)repositoryItem).FileInfo.ContainsKey("Revision"))
                    {
                        template = resources["LibrarianFileToolTip"] as DataTemplate;
                    }
                    else
                    {
                        template = resources["FileToolTip"] as DataTemplate;
                    }
                }
            }

            if (template != null)
                return template;
            else
                return null;
        }
    }
}
