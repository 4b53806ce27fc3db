/*
 * Exercises the batch maker end to end through its main window. Each test makes a fresh temporary
 * folder that holds a printers list and label format files, then opens a MainForm and drives it
 * through public methods, or through private controls and methods reached by name with Get and
 * Call. It then checks the batch, the list view and any messages. As these tests use it, a Dialogs
 * scope gathers shown messages in Messages, gives Answer to questions, and with On<T> acts on a
 * window of type T when it comes up. Tests that change the saved print-message setting, the
 * registry or the culture put it back in finally blocks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Layout;
using Microsoft.Win32;
using Seagull.BarTender.PrintServer;
using Seagull.BtSystem.UI;
using Xunit;
using static BatchMaker.Tests.Ui;
using static Members;

namespace BatchMaker.Tests
{
    /// <summary>The batch maker's jobs, through its main window as Main joins it.</summary>
    public class BatchMakerTests
    {
        [Fact]
        public void NewBatch_AddFormats_MediaHandling_SaveAndReopen()
        {
            string dir = NewFolder();
            string a = NewFormat(dir, "A.btw"), b = NewFormat(dir, "B.btw"), file = Path.Combine(dir, "daily.btbat");
            using (MainForm form = Open())
            {
                // Adding two formats marks the batch modified; after the save and reload below the
                // flag is expected to be false again.
                form.AddLabelFormats(a, b);
                Assert.True(form.Modified);
                Select(form, 1);
                // The combos are set by casting enum values to indexes, so the test relies on each
                // combo listing its items in the enum's order.
                Get<ComboBox>(form, "_actionCombo").SelectedIndex = (int)MediaHandlingAction.btMHCut;
                Get<ComboBox>(form, "_occurrenceCombo").SelectedIndex = (int)MediaHandlingOccurrence.btMHAfterNumberOfLabels;
                Get<NumericUpDown>(form, "_numberOfLabels").Value = 5;
                // With the after-a-number-of-labels occurrence chosen, the data item name box is
                // expected to be disabled.
                Assert.False(Get<TextBox>(form, "_dataItemNameText").Enabled);
                // Column 2 of row 1 shows the action, so the combo change must reach the list at
                // once, before any save.
                Assert.Equal("Cut", List(form).Items[1].SubItems[2].Text);
                form.SaveFile(file);

                // NewBatch is private and reached by name; it must empty both the batch and the
                // list view.
                Call(form, "NewBatch");
                Assert.Empty(form.Batch.LabelFormats);
                Assert.Equal(0, List(form).Items.Count);

                // Reloading must bring back the order a, b, the cut settings of the second format,
                // the driver-settings action of the untouched first one, a cleared modified flag
                // and a title built from the file name.
                form.LoadFile(file);
                Assert.Equal(new[] { a, b }, form.Batch.LabelFormats.Select(f => f.FileName));
                BatchLabelFormat second = form.Batch.LabelFormats[1];
                Assert.Equal(MediaHandlingAction.btMHCut, second.Action);
                Assert.Equal(MediaHandlingOccurrence.btMHAfterNumberOfLabels, second.Occurrence);
                Assert.Equal(5, second.NumberOfLabels);
                Assert.Equal(MediaHandlingAction.btMHDriverSettings, form.Batch.LabelFormats[0].Action);
                Assert.False(form.Modified);
                Assert.Equal("daily.btbat - Batch Maker", form.Text);
            }
        }

        [Fact]
        public void Open_AFileThatIsNotABatch_IsReported_AndTheBatchStays()
        {
            string dir = NewFolder();
            string notABatch = NewFormat(dir, "A.btw");
            using (Dialogs dialogs = new Dialogs())
            using (MainForm form = Open())
            {
                form.AddLabelFormats(NewFormat(dir, "B.btw"));
                // The file handed to LoadFile is a label format, not a batch: exactly one message
                // naming its path is expected, the open batch with B must stay, and FileName stays
                // null because nothing was saved.
                form.LoadFile(notABatch);
                Assert.Contains(notABatch + " is not a batch file.", dialogs.Messages.Single());
                Assert.Equal(new[] { "B.btw" }, Names(form));
                Assert.Null(form.FileName);
            }
        }

        [Fact]
        public void CommandLine_OpensTheFile()
        {
            string dir = NewFolder();
            Batch batch = new Batch();
            batch.LabelFormats.Add(new BatchLabelFormat(NewFormat(dir, "A.btw")));
            batch.Save(Path.Combine(dir, "daily.btbat"));
            string[] shown = null;
            // The callback records the formats the window lists and closes the window, which lets
            // the Main call below finish.
            using (new Dialogs().On<MainForm>(f => { shown = Names(f); f.Close(); }))
            {
                // The cast to object makes the path array go in as a single argument to Main.
                Call(typeof(Program), "Main", (object)new[] { Path.Combine(dir, "daily.btbat") });
            }
            Assert.Equal(new[] { "A.btw" }, shown);
        }

        [Fact]
        public void CommandLinePrint_EndsAtTheEnginesLicenceRefusal()
        {
            string dir = NewFolder();
            Batch batch = new Batch();
            batch.LabelFormats.Add(new BatchLabelFormat(NewFormat(dir, "A.btw")));
            batch.Save(Path.Combine(dir, "daily.btbat"));
            using (Dialogs dialogs = new Dialogs())
            {
                // With /P before the path, Main prints instead of opening the window; the run is
                // expected to stop at the licence refusal, reported as the only message, so
                // printed.txt must not appear.
                Call(typeof(Program), "Main", (object)new[] { "/P", Path.Combine(dir, "daily.btbat") });
                Assert.Equal(new[] { "The print engine is not licensed on this computer and cannot be started." }, dialogs.Messages);
            }
            Assert.False(File.Exists(Path.Combine(dir, "printed.txt")));
        }

        [Fact]
        public void Remove_AsksFirst_ThenRemovesAndSelectsTheNextFormat()
        {
            string dir = NewFolder();
            using (Dialogs dialogs = new Dialogs())
            using (MainForm form = Open())
            {
                form.AddLabelFormats(NewFormat(dir, "A.btw"), NewFormat(dir, "B.btw"), NewFormat(dir, "C.btw"));
                Select(form, 1);
                // With No, the prompt is shown but all three formats must stay.
                dialogs.Answer = "No";
                form.RemoveSelected();
                Assert.Equal(new[] { "A.btw", "B.btw", "C.btw" }, Names(form));
                dialogs.Answer = "Yes";
                form.RemoveSelected();
                Assert.Equal(new[] { "A.btw", "C.btw" }, Names(form));
                // The same question is asked on both attempts, so it is counted twice.
                Assert.Equal(2, dialogs.Messages.Count(m => m == "Remove the selected label formats from the batch?"));
                // Once B is gone, C moves up to index 1, the removed row's place, and is the row
                // selected.
                Assert.Equal("C.btw", List(form).SelectedItems[0].Text);
            }
        }

        [Fact]
        public void MoveUpDown_AndDragAndDrop_ReorderTheBatch()
        {
            string dir = NewFolder();
            using (MainForm form = Open())
            {
                form.AddLabelFormats(NewFormat(dir, "A.btw"), NewFormat(dir, "B.btw"), NewFormat(dir, "C.btw"), NewFormat(dir, "D.btw"));
                // Rows 2 and 3 (C and D) are selected together; moving up swaps the block with B,
                // giving A, C, D, B.
                Select(form, 2, 3);
                Call(List(form), "MoveSelectedItemUp");
                Assert.Equal(new[] { "A.btw", "C.btw", "D.btw", "B.btw" }, Names(form));
                // The first move down puts C and D back below B; the second finds them already at
                // the bottom and must leave the order as it is.
                Call(List(form), "MoveSelectedItemDown");
                Call(List(form), "MoveSelectedItemDown");
                Assert.Equal(new[] { "A.btw", "B.btw", "C.btw", "D.btw" }, Names(form));

                // The drag carries the row pressed; dropping it on another row moves the selection as far.
                ListView list = List(form);
                Select(form, 3);
                // OnMouseDown at a point 5 across and 2 down inside row 3 (D) records the hit in
                // m_hitInfo, which becomes the drag data below.
                Call(list, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, list.Items[3].Bounds.X + 5, list.Items[3].Bounds.Y + 2, 0));
                DataObject data = new DataObject(Get<object>(list, "m_hitInfo"));
                // DragEventArgs takes screen coordinates, so the point inside row 0 is converted
                // with PointToScreen; dropping there moves D to the top and marks the batch
                // modified.
                System.Drawing.Point drop = list.PointToScreen(new System.Drawing.Point(list.Items[0].Bounds.X + 5, list.Items[0].Bounds.Y + 2));
                Call(list, "OnDragDrop", new DragEventArgs(data, 0, drop.X, drop.Y, DragDropEffects.Move, DragDropEffects.Move));
                Assert.Equal(new[] { "D.btw", "A.btw", "B.btw", "C.btw" }, Names(form));
                Assert.True(form.Modified);
            }
        }

        [Fact]
        public void PrintBatch_PrintsEachFormatInOrder_AndShowsTheMessagesTheSettingAsksFor()
        {
            string dir = NewFolder();
            string notAFormat = Path.Combine(dir, "notes.btw");
            // A .btw name with plain text inside, so that one format fails to open.
            File.WriteAllText(notAFormat, "shopping list");
            // The print-message setting persists beyond the test, so its value is kept here and
            // restored in finally.
            PrintMessageTypesToShow saved = BatchPrintingSettings.LoadPrintMessagesToShowSetting();
            TaskManager engine = new TaskManager();
            // The test starts its own TaskManager with 2 as the argument, passes it to PrintBatch
            // and stops it in finally.
            engine.Start(2);
            try
            {
                using (MainForm form = Open())
                {
                    // A and C print on Shipping, notes.btw is not a format, and B names the
                    // printer Nowhere, which the printers list lacks.
                    form.AddLabelFormats(NewFormat(dir, "A.btw"), notAFormat, NewFormat(dir, "B.btw", "Nowhere"), NewFormat(dir, "C.btw"));
                    // With errors only, the two failures are the only messages, in batch order.
                    BatchPrintingSettings.SavePrintMessagesToShowSetting(PrintMessageTypesToShow.Errors);
                    List<PrintResultMessage> shown = PrintAndRead(form, engine);
                    Assert.Equal(new[] { "Error", "Error" }, shown.Select(m => m.Severity));
                    Assert.Contains("notes.btw: ", shown[0].Text);
                    Assert.Contains("is not a label format", shown[0].Text);
                    Assert.Equal("B.btw: The printer 'Nowhere' was not found.", shown[1].Text);
                    // printed.txt in the folder is expected to get one line per printed format, A
                    // then C.
                    string[] printed = File.ReadAllLines(Path.Combine(dir, "printed.txt"));
                    Assert.Equal(2, printed.Length);
                    Assert.Contains("A.btw", printed[0]);
                    Assert.Contains("C.btw", printed[1]);

                    BatchPrintingSettings.SavePrintMessagesToShowSetting(PrintMessageTypesToShow.ErrorsWarningsInformation);
                    shown = PrintAndRead(form, engine);
                    // Each message begins with the file name and a colon, so "B.btw: The printer
                    // 'Nowhere' was not found." splits to "B.btw"; with information shown there is
                    // one message per format, and C's, the fourth, is Information.
                    Assert.Equal(new[] { "A.btw", "notes.btw", "B.btw", "C.btw" }, shown.Select(m => m.Text.Split(':')[0]));
                    Assert.Equal("Information", shown[3].Severity);
                }
            }
            finally
            {
                // The engine is stopped with 1000 and true as arguments, then the saved setting is
                // put back.
                engine.Stop(1000, true);
                BatchPrintingSettings.SavePrintMessagesToShowSetting(saved);
            }
        }

        /// <summary>Prints the batch and reads the cards of the results window, then closes it.</summary>
        static List<PrintResultMessage> PrintAndRead(MainForm form, TaskManager engine)
        {
            List<PrintResultMessage> shown = null;
            using (new Dialogs().On<PrintResultForm>(f =>
            {
                // The results window's DataSource is read as PrintResultMessage items, in bound
                // order.
                shown = ((IEnumerable)f.DataSource).Cast<PrintResultMessage>().ToList();
                LayoutView cards = Get<LayoutView>(f, "layoutView1");
                Assert.Equal(shown.Count, cards.DataRowCount);
                // When there are no messages both sides are null, so no display text is asked of a
                // row that does not exist; otherwise the first card's Severity text must match the
                // first message.
                Assert.Equal(shown.Count == 0 ? null : shown[0].Severity, shown.Count == 0 ? null : cards.GetRowCellDisplayText(0, "Severity"));
                f.Close();
            }))
            {
                // PrintBatch runs inside the On scope, so the callback can read and close the
                // results window when it opens.
                form.PrintBatch(engine);
            }
            return shown;
        }

        [Fact]
        public void SetupDialog_KeepsTheChosenSetting_AndCancelDiscardsIt()
        {
            PrintMessageTypesToShow saved = BatchPrintingSettings.LoadPrintMessagesToShowSetting();
            try
            {
                // The test starts from Errors, so choosing index 1 is a real change.
                BatchPrintingSettings.SavePrintMessagesToShowSetting(PrintMessageTypesToShow.Errors);
                using (BatchPrintingSetupForm form = new BatchPrintingSetupForm())
                using (new Dialogs().On<BatchPrintingSetupForm>(f =>
                {
                    // Index 1 stands for ErrorsWarnings, as the check after the dialog shows; OK
                    // must save it.
                    Get<ComboBox>(f, "comboBoxPrintMessages").SelectedIndex = 1;
                    Get<Button>(f, "buttonOK").PerformClick();
                }))
                {
                    Assert.Equal(DialogResult.OK, form.ShowDialog());
                }
                Assert.Equal(PrintMessageTypesToShow.ErrorsWarnings, BatchPrintingSettings.LoadPrintMessagesToShowSetting());

                string kept = null;
                using (BatchPrintingSetupForm form = new BatchPrintingSetupForm())
                using (new Dialogs().On<BatchPrintingSetupForm>(f =>
                {
                    // The second dialog must open showing the saved choice, "Errors and warnings".
                    kept = Get<ComboBox>(f, "comboBoxPrintMessages").Text;
                    // Index 2 is picked and then cancelled, so the saved setting must still be
                    // ErrorsWarnings.
                    Get<ComboBox>(f, "comboBoxPrintMessages").SelectedIndex = 2;
                    Get<Button>(f, "buttonCancel").PerformClick();
                }))
                {
                    form.ShowDialog();
                }
                Assert.Equal("Errors and warnings", kept);
                Assert.Equal(PrintMessageTypesToShow.ErrorsWarnings, BatchPrintingSettings.LoadPrintMessagesToShowSetting());
            }
            finally
            {
                BatchPrintingSettings.SavePrintMessagesToShowSetting(saved);
            }
        }

        [Fact]
        public void RevisionControl_FileModifiedByOtherUser_YesReloadsTheBatch()
        {
            string dir = NewFolder();
            string file = Path.Combine(dir, "daily.btbat");
            using (Dialogs dialogs = new Dialogs())
            using (MainForm form = Open())
            {
                form.AddLabelFormats(NewFormat(dir, "A.btw"));
                form.SaveFile(file);
                // A second Batch loads the saved file, adds B and saves over it, as another user
                // would, while the window still shows only A.
                Batch changed = Batch.Load(file);
                changed.LabelFormats.Add(new BatchLabelFormat(NewFormat(dir, "B.btw")));
                changed.Save(file);

                dialogs.Answer = "No";
                // With No, the handler returns true and the window keeps A.
                Assert.True(LibrarianSupport.Instance.OnFileModifiedByOtherUser(file));
                Assert.Equal(new[] { "A.btw" }, Names(form));
                dialogs.Answer = "Yes";
                // With Yes, it returns false and the window reloads to A and B; the second
                // recorded message is the modified-file prompt for this path.
                Assert.False(LibrarianSupport.Instance.OnFileModifiedByOtherUser(file));
                Assert.Equal(new[] { "A.btw", "B.btw" }, Names(form));
                Assert.Equal(SeagullMessage.GetDescription(SeagullMessage.MsgNum.LIB101_ThisFileHasBeenModified, file), dialogs.Messages[1]);

                // The revision handler returns GetLatest; then, with Cancel as the answer, the
                // deleted-file handler returns Cancel and checking out returns false.
                Assert.Equal(Seagull.Librarian.SelectRevisionResult.GetLatest, LibrarianSupport.Instance.OnSelectingRevision(file));
                dialogs.Answer = "Cancel";
                Assert.Equal(Seagull.Librarian.FileDeletedResult.Cancel, LibrarianSupport.Instance.OnFileDeletedByOtherUser(file));
                Assert.False(LibrarianSupport.Instance.OnCheckingOut(file));
            }
        }

        [Fact]
        public void Installer_RegistersTheBatchFiles_AndUninstallRemovesThem()
        {
            BatchMakerInstaller installer = new BatchMakerInstaller();
            // Install gets an empty state Hashtable and writes under HKEY_CLASSES_ROOT: .btbat
            // points to BarTender.Batch, whose default shell verb is Print.
            installer.Install(new Hashtable());
            using (RegistryKey extension = Registry.ClassesRoot.OpenSubKey(".btbat"))
            using (RegistryKey print = Registry.ClassesRoot.OpenSubKey(@"BarTender.Batch\shell\print\command"))
            using (RegistryKey shell = Registry.ClassesRoot.OpenSubKey(@"BarTender.Batch\shell"))
            {
                Assert.Equal("BarTender.Batch", extension.GetValue(""));
                // The print command runs the program's own assembly path, quoted, with /P and the
                // quoted %L file name, the same switch the command-line print test uses.
                Assert.Equal("\"" + typeof(MainForm).Assembly.Location + "\" /P \"%L\"", print.GetValue(""));
                Assert.Equal("Print", shell.GetValue(""));
            }
            // Uninstall must remove both the extension key and the whole BarTender.Batch key.
            installer.Uninstall(new Hashtable());
            Assert.Null(Registry.ClassesRoot.OpenSubKey(".btbat"));
            Assert.Null(Registry.ClassesRoot.OpenSubKey("BarTender.Batch"));
        }

        [Fact]
        public void LanguageMenu_ChangesTheLanguage_AndKeepsItInTheRegistry()
        {
            CultureInfo before = GeneralPreferences.CurrentCulture;
            List<string> changed = new List<string>();
            DelegateCulture onChanged = c => changed.Add(c.Name);
            GeneralPreferences.LanguageChanged += onChanged;
            try
            {
                using (MainForm form = Open())
                {
                    ToolStripMenuItem language = Get<ToolStripMenuItem>(form, "_languageMenu");
                    // The target always differs from the current culture, so the click is a real
                    // change: fr-FR, or de-DE when fr-FR is already current.
                    string target = before.Name == "fr-FR" ? "de-DE" : "fr-FR";
                    // Each language item carries its CultureInfo in Tag, and exactly one must
                    // match the target.
                    language.DropDownItems.Cast<ToolStripMenuItem>().Single(i => ((CultureInfo)i.Tag).Name == target).PerformClick();
                    // The click must raise LanguageChanged once, store the language in the
                    // registry and switch the string resources' culture.
                    Assert.Equal(new[] { target }, changed);
                    Assert.Equal(target, UiHelper.ReadRegistryLanguagePath().Name);
                    Assert.Equal(target, Seagull.BtSystem.BtStringResources.BtStrings.Culture.Name);
                }
            }
            finally
            {
                // The handler is removed and the culture restored, then the stored language value
                // is deleted, with false so that a missing value does not throw.
                GeneralPreferences.LanguageChanged -= onChanged;
                GeneralPreferences.CurrentCulture = before;
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(UiHelper.RegistryLanguagePath))
                    key.DeleteValue(UiHelper.RegistryLanguageValue, false);
            }
        }
    }
}
