using System;
using System.Windows;
using System.Windows.Controls;
using PrintStation.Controls.FolderNavigator;

namespace PrintStation.Controls.BreadCrumbControl
{
    /// <summary>
    /// The path of the folder shown, from the library's root, one button a folder: a click raises
    /// PathSelected with that folder's path.
    /// </summary>
    public class BreadCrumbControl : StackPanel
    {
        public event FolderSelectedEventHandler PathSelected;

        public BreadCrumbControl()
        {
            Orientation = Orientation.Horizontal;
        }

        /// <summary>Shows the crumbs of path under the library (rootName at rootPath); nothing for no library.</summary>
        public void SetPath(string rootName, string rootPath, string path)
        {
            Children.Clear();
            if (rootPath == null || path == null)
            {
                return;
            }
            AddCrumb(rootName, rootPath);
            string relative = path.Length > rootPath.Length ? path.Substring(rootPath.Length) : string.Empty;
            string current = rootPath;
            foreach (string part in relative.Split(new[] { System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries))
            {
                current = System.IO.Path.Combine(current, part);
                Children.Add(new TextBlock { Text = " > ", VerticalAlignment = VerticalAlignment.Center });
                AddCrumb(part, current);
            }
        }

        private void AddCrumb(string text, string path)
        {
            Button crumb = new Button { Content = text, Padding = new Thickness(4, 0, 4, 0) };
            crumb.Click += (s, e) =>
            {
                FolderSelectedEventHandler handler = PathSelected;
                if (handler != null)
                {
                    handler(this, path);
                }
            };
            Children.Add(crumb);
        }
    }
}
