using System;

namespace PrintStation.DocumentLibrary
{
    /// <summary>A library of label documents: a root folder under a name.</summary>
    public interface ISite : IDisposable
    {
        string Name { get; }
        string RootFolder { get; }
        bool IsDisposed { get; }
        bool IsEqual(ISite another);
    }

    public enum LibraryChangeAction
    {
        Add,
        Delete,
        Rename
    }

    public delegate void FolderChange(object sender, Events.FoldersChangedEventArgs e);

    /// <summary>Receives the data of a folder that GetDataAsyncForPath loaded (or the exception).</summary>
    public delegate void GetDataCallBack(string path, Events.GetDataCallbackArgs args);
}
