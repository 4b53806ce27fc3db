using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Seagull.Drawing.Imaging;

namespace Seagull.Repository
{
    /// <summary>Decides which items a repository hands back when it reads a folder.</summary>
    public interface IRepositoryFilter
    {
        bool IsMatch(RepositoryItem item);
    }

    /// <summary>A file or folder of a repository.</summary>
    public abstract class RepositoryItem
    {
        protected RepositoryItem(string fullName)
        {
            FullName = fullName;
            Name = Path.GetFileName(fullName);
        }

        public string Name { get; private set; }

        public string FullName { get; private set; }

        public override string ToString()
        {
            return FullName;
        }
    }

    /// <summary>
    /// The properties of an item, by name. On disk a file has Length, DirectoryName, CreationTime and
    /// LastWriteTimeUtc, a folder DirectoryName, CreationTime and LastWriteTimeUtc; callers add their
    /// own (FileType). A property that is absent reads as the type's default.
    /// </summary>
    public class RepositoryItemInfo
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public bool ContainsKey(string key)
        {
            lock (_values)
            {
                return _values.ContainsKey(key);
            }
        }

        public void Add(string key, object value)
        {
            lock (_values)
            {
                _values[key] = value;
            }
        }

        public T GetPropertyValue<T>(string key)
        {
            object value;
            lock (_values)
            {
                if (!_values.TryGetValue(key, out value) || value == null)
                {
                    return default(T);
                }
            }
            return (T)value;
        }
    }

    public class RepositoryFile : RepositoryItem
    {
        public RepositoryFile(string fullName)
            : base(fullName)
        {
            FileInfo = new RepositoryItemInfo();
            System.IO.FileInfo info = new System.IO.FileInfo(fullName);
            if (info.Exists)
            {
                FileInfo.Add("Length", info.Length);
                FileInfo.Add("DirectoryName", info.DirectoryName);
                FileInfo.Add("CreationTime", info.CreationTime);
                FileInfo.Add("LastWriteTimeUtc", info.LastWriteTimeUtc);
            }
        }

        /// <summary>The name of the file itself, extension included.</summary>
        public string TargetName
        {
            get { return Name; }
        }

        public RepositoryItemInfo FileInfo { get; private set; }

        /// <summary>The document's thumbnail fitted into size on the background colour; null when it has none.</summary>
        public Image GetPreview(Size size, Color background)
        {
            return Thumbnail.Create(FullName, Thumbnail.FileType.LabelFormat, background, size, null);
        }
    }

    public class RepositoryFolder : RepositoryItem
    {
        public RepositoryFolder(string fullName)
            : base(fullName)
        {
            DirectoryInfo = new RepositoryItemInfo();
            System.IO.DirectoryInfo info = new System.IO.DirectoryInfo(fullName);
            if (info.Exists)
            {
                DirectoryInfo.Add("DirectoryName", info.Parent == null ? null : info.Parent.FullName);
                DirectoryInfo.Add("CreationTime", info.CreationTime);
                DirectoryInfo.Add("LastWriteTimeUtc", info.LastWriteTimeUtc);
            }
        }

        public RepositoryItemInfo DirectoryInfo { get; private set; }
    }
}
