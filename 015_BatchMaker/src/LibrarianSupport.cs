/*
 * Answers the repository client's callbacks by showing a numbered message over the main form and
 * turning the user's button choice into the value the base class expects. One instance is created
 * eagerly and reached through Instance. Each override shows exactly one message with the affected
 * path or paths. The boolean overrides return true only for one particular button, so any other
 * result, including closing the dialog, counts as a refusal.
 */
using System.Windows.Forms;

using Seagull.Librarian;
using Seagull.BtSystem.UI;

namespace BatchMaker
{
  public class LibrarianSupport : RepositoryClientSupport
  {
    #region Private static member fields
    /// <summary>
    /// Created when the class is first used, so every caller of Instance shares this one object.
    /// </summary>
    private static LibrarianSupport _instance = new LibrarianSupport();
    #endregion Private static member fields

    #region Public static properties

    public static LibrarianSupport Instance
    {
      get { return _instance; }
    }

    #endregion Public static properties

    #region Private constructors
    /// <summary>
    /// Private so that Instance is the only way to obtain the object.
    /// </summary>
    private LibrarianSupport()
      : base()
    {
    }
    #endregion Private constructors

    #region Overriden functions

    public override bool OnCheckingOut(string path)
    {
      // Send questionnaire message
      DialogResult result = SeagullMessage.Show(MainForm.Instance, SeagullMessage.MsgNum.LIB100_WouldYouLikeToCheckoutThisFile, path);

      // Return answer
      return result == DialogResult.OK;
    }

    public override bool OnFileModifiedByOtherUser(string path)
    {
      // Send questionnaire message
      DialogResult result = SeagullMessage.Show(MainForm.Instance, SeagullMessage.MsgNum.LIB101_ThisFileHasBeenModified, path);
      // On Yes the main form reloads the file, yet the method returns false because only No yields
      // true; any other result returns false without reloading.
      if (result == DialogResult.Yes)
        MainForm.Instance.LoadFile();
      return result == DialogResult.No;
    }

    public override SelectRevisionResult OnSelectingRevision(string path)
    {
      // Send questionnaire message
      DialogResult result = SeagullMessage.Show(MainForm.Instance, SeagullMessage.MsgNum.LIB102_ThisIsNotTheLatestRevision, path);
      // Yes maps to GetLatest and No to Select; any other result, such as closing the dialog,
      // falls through to Cancel.
      switch (result)
      {
        // Return answer
        case DialogResult.Yes:
          return SelectRevisionResult.GetLatest;
        case DialogResult.No:
          return SelectRevisionResult.Select;
        default:
          return SelectRevisionResult.Cancel;
      }
    }

    public override void OnFileLockedByOtherUser(string path)
    {
      // Send error message
      SeagullMessage.Show(MainForm.Instance, SeagullMessage.MsgNum.LIB103_ThisFileIsCheckedOut, path);
    }

    public override bool OnDatabaseConnectionChanged(string path)
    {
      // Send error message
      DialogResult result = SeagullMessage.Show(MainForm.Instance, SeagullMessage.MsgNum.LIB104_ThisFileNotInLibrary, path);

      // Return answer
      return result == DialogResult.Yes;
    }

    public override bool OnFileRenamedByOtherUser(string oldPath, string newPath)
    {
      // Send questionnaire message
      DialogResult result = SeagullMessage.Show(MainForm.Instance, SeagullMessage.MsgNum.LIB105_ThisFileHasBeenRenamed, oldPath, newPath);

      // Return answer
      return result == DialogResult.OK;
    }

    public override FileDeletedResult OnFileDeletedByOtherUser(string path)
    {
      // Send errorquestionnaire message
      DialogResult result = SeagullMessage.Show(MainForm.Instance, SeagullMessage.MsgNum.LIB106_ThisFileHasBeenDeleted, path);

      // Return answer
      switch (result)
      {
        // Yes maps to Save and No to NoSave; any other result falls through to Cancel.
        case DialogResult.Yes:
          return FileDeletedResult.Save;
        case DialogResult.No:
          return FileDeletedResult.NoSave;
        default:
          return FileDeletedResult.Cancel;
      }
    }

    #endregion Overriden functions
  }
}
