namespace Seagull.BtSystem.Wizard.LogDb.Common
{
    using System.Diagnostics;
    using System.Windows.Forms;

    /// <summary>
    /// Generic interface to wrap up a win32 hanlde for creating a dialog owned by a particular window.
    /// </summary>
    internal class Win32Handle : IWin32Window
    {    //--------------------------------------------------------------------------------------------------------------------//
        //                                          G e n e r i c   I n t e r f a c e
        //--------------------------------------------------------------------------------------------------------------------//
        #region Generic Interface
        //--------------------------------------------------------------------------------------------------------------------//
        #region Private Data Members
        //--------------------------------------------------------------------------------------------------------------------//
        /// <summary>
        /// The win32 handle stored as a member.
        /// </summary>
        private System.IntPtr m_handle;
        //--------------------------------------------------------------------------------------------------------------------//
        #endregion
        //--------------------------------------------------------------------------------------------------------------------//
        #region Public Methods
        //--------------------------------------------------------------------------------------------------------------------//
        /// <summary>
        /// Overloaded constructor.
        /// </summary>
        public Win32Handle()
        {
            // Setting the id member to the applications main window handle.
            m_handle = Process.GetCurrentProcess().MainWindowHandle;
        }
        //--------------------------------------------------------------------------------------------------------------------//
        /// <summary>
        /// Overloaded constructor.
        /// </summary>
        /// <param name="windowhandle">A handle to allow an application to create an owned window.</param>
        public Win32Handle(System.IntPtr windowhandle)
        {
            // Setting the m_ handle member to the supplied window handle.
            m_handle = windowhandle;
        }
        #endregion
        #region <IWin32Window> interface implementation member data accessors.
        /// <summary>
        /// External interface to containing a win32 window handle.
        /// </summary>
        public System.IntPtr Handle
        {
            // Returns exactly what the constructor or the setter stored. With the parameterless
            // constructor this is the main window handle read at construction time, which is
            // IntPtr.Zero if the process had no main window then.
            get { return m_handle; }
            // Lets a caller point the owner at another window after construction, for example once
            // a form has created its handle.
            set { m_handle = value; }
        }
        #endregion
        //--------------------------------------------------------------------------------------------------------------------//
        #endregion
        //--------------------------------------------------------------------------------------------------------------------//
    }// end of class Win32Handle
}// end of namespace Seagull.BtSystem.Wizard.LogDb.Common
