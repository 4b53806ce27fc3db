using System;
using PrintStation.Support;

namespace PrintStation.DocumentLibrary.Events
{
    /// <summary>
    /// A folder of a library was added, deleted or renamed: the folder now there (Location), or
    /// only its path when it is gone, and the old path of a renamed one.
    /// </summary>
    public class FoldersChangedEventArgs : EventArgs
    {
        public FoldersChangedEventArgs(LibraryChangeAction action, LocationData location, string oldPath)
        {
            ActionType = action;
            Location = location;
            OldPath = oldPath;
            Path = location.Path.FullName;
        }

        public FoldersChangedEventArgs(LibraryChangeAction action, LocationData location)
            : this(action, location, null)
        {
        }

        public FoldersChangedEventArgs(LibraryChangeAction action, string path)
        {
            ActionType = action;
            Path = path;
        }

        public LibraryChangeAction ActionType { get; private set; }

        public LocationData Location { get; private set; }

        public string Path { get; private set; }

        public string OldPath { get; private set; }
    }
}
