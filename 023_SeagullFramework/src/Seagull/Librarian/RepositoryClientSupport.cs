namespace Seagull.Librarian
{
    /// <summary>The answers to a revision the user is asked to choose.</summary>
    public enum SelectRevisionResult
    {
        GetLatest,
        Select,
        Cancel
    }

    /// <summary>The answers to a file that another user deleted from the library.</summary>
    public enum FileDeletedResult
    {
        Save,
        NoSave,
        Cancel
    }

    /// <summary>
    /// The questions the revision-control client asks a program about the library's files. A program
    /// overrides them to ask its user; the answers here go on without asking.
    /// </summary>
    public class RepositoryClientSupport
    {
        protected RepositoryClientSupport()
        {
        }

        /// <summary>Whether to check out the file before it is changed.</summary>
        public virtual bool OnCheckingOut(string path)
        {
            return true;
        }

        /// <summary>Whether to keep working on a file another user changed.</summary>
        public virtual bool OnFileModifiedByOtherUser(string path)
        {
            return true;
        }

        /// <summary>Which revision to open when the file is not the latest.</summary>
        public virtual SelectRevisionResult OnSelectingRevision(string path)
        {
            return SelectRevisionResult.GetLatest;
        }

        /// <summary>Tells that another user has the file checked out.</summary>
        public virtual void OnFileLockedByOtherUser(string path)
        {
        }

        /// <summary>Whether to go on with a file that is not in the library now connected to.</summary>
        public virtual bool OnDatabaseConnectionChanged(string path)
        {
            return true;
        }

        /// <summary>Whether to follow a file another user renamed.</summary>
        public virtual bool OnFileRenamedByOtherUser(string oldPath, string newPath)
        {
            return true;
        }

        /// <summary>What to do with a file another user deleted.</summary>
        public virtual FileDeletedResult OnFileDeletedByOtherUser(string path)
        {
            return FileDeletedResult.Save;
        }
    }
}
