/*
 * Defines two background tasks that open a label format through the print engine: one reads its
 * encryption value and closes without saving, the other writes a given value and saves. Each
 * records Filename, Encryption and Success for the form's completion handler. Any exception during
 * the open, read, write or close leaves Success false.
 */
using System;
using System.Windows.Forms;
using Seagull.BarTender.PrintServer;
using Seagull.BarTender.PrintServer.Tasks;
using Seagull.BarTender.Print;

namespace Seagull.Security.Encryptor
{
    internal abstract class EncryptionTask : Task
    {
        protected string _filename;
        /// <summary>
        /// Stays -1 when a lookup fails before reading the value.
        /// </summary>
        protected int _encryption = -1;
        protected bool _success;

        public string Filename
        { get { return _filename; } }

        public int Encryption
        { get { return _encryption; } }

        public bool Success
        { get { return _success; } }

    }

    internal class GetEncryptionTask : EncryptionTask
    {
        public GetEncryptionTask(string filename)
        {
            _filename = filename;
        }

        protected override bool OnRun()
        {
            try
            {
                // The document is opened only to read its value and is closed without saving, so
                // the file is unchanged.
                LabelFormatDocument format = Engine.Documents.Open(_filename);
                _encryption = format.Encryption;
                format.Close (SaveOptions.DoNotSaveChanges );
                _success = true;
            }
            catch
            { }

            return (_success);
        }
    }

    internal class SetEncryptionTask : EncryptionTask
    {
        public SetEncryptionTask(string filename, int encryption)
        {
            _filename = filename;
            _encryption = encryption;
        }

        /// <summary>
        /// Success is set only after the save completes, so a failed open, set or close reports
        /// failure.
        /// </summary>
        protected override bool OnRun()
        {
            try
            {
                LabelFormatDocument format = Engine.Documents.Open(_filename);
                format.Encryption = _encryption;
                format.Close(SaveOptions.SaveChanges);
                _success = true;
            }
            catch
            { }

            return (_success);
        }
    }

    internal delegate void DelegateEncryption(EncryptionTask task);
    internal delegate void DelegateError(System.Exception ex);
}
