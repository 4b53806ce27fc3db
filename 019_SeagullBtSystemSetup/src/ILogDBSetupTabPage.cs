namespace Seagull.BtSystem.Setup
{
    /// <summary>A page (the one control of a tab page) of LogDBSetupForm.</summary>
    public interface ILogDBSetupTabPage
    {
        /// <summary>Takes the form's connection and state; called on each reload of the form.</summary>
        void Init(LogDBSetupForm theForm);
        /// <summary>The page's tab was selected (true) or left (false).</summary>
        void Active(bool bOnOff);
        /// <summary>The user's entries can be saved; false keeps the user on the page.</summary>
        bool IsValid();
        /// <summary>Puts the entries into the form's ServiceClientHelper (OK).</summary>
        void Save();
        /// <summary>Undoes what the page already applied (Cancel).</summary>
        void CancelSave();
        bool ReadOnly { get; set; }
    }
}
