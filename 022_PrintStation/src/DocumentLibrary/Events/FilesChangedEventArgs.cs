/*
 * Carries what changed in the document library: an action plus either the affected repository file
 * or just a file name, depending on which constructor is used.
 */
using System;
using System.IO;

using Seagull.Repository;

namespace PrintStation.DocumentLibrary.Events
{
    public class FilesChangedEventArgs : System.EventArgs
    {
        #region Constructors

        public FilesChangedEventArgs(LibraryChangeAction actionType, RepositoryFile file)
        {
            ActionType = actionType;
            File = file;
        }


        /// <summary>
        /// Only the name is set here, so File stays null; the other constructor leaves FileName
        /// null instead.
        /// </summary>
        public FilesChangedEventArgs(LibraryChangeAction actionType, string fileName)
        {
            ActionType = actionType;
            FileName = fileName;
        }

        #endregion

        #region Properties

        public LibraryChangeAction ActionType { get; private set; }


        public RepositoryFile File { get; private set; }


        public string FileName { get; private set; }

        #endregion
    }
}
