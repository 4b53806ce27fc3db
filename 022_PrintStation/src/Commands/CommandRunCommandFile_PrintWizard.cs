/*
 * Runs a print or batch command on a repository file chosen in the browser, through the engine's
 * shared TaskManager. Execute picks between an instant run and the wizard, and between a label
 * format and a batch. In the wizard the pages are wired so that ReadPrintSetup fills _setup before
 * LoadPrintPage and Print read it, and the printing page then calls Print or RunBatch. Engine work
 * is queued on the shared TaskQueue. Completions of the setup and print tasks come back through
 * the WPF dispatcher, the print ones by way of Report.
 */
using System;
using System.Windows;
using BatchMaker;
using Seagull.BarTender.Print;
using Seagull.BarTender.PrintServer;
using Seagull.BarTender.PrintServer.Tasks;
using Seagull.Repository;
using PrintStation.Controls.BreadCrumbControl;
using PrintStation.Controls.FolderNavigator;
using PrintStation.Controls.LabelBrowser;
using PrintStation.DocumentLibrary.FileTypes;
using PrintStation.Support;
using PrintStation.Tasks;
using PrintStation.UI.MessageResponse;
using PrintStation.UI.PrintWizard;

namespace PrintStation.Commands
{
    /// <summary>
    /// Prints a label format, or runs a batch (its formats in order). Full: the wizard reads the
    /// document, asks for printer and quantity (with preview) and prints, or asks to run the batch;
    /// InstantPrint: prints at once with the last used printer and counts (else the site's default
    /// printer, else the document's own). Each print goes to the engine's task queue as BtTask_Print.
    /// </summary>
    public class CommandRunCommandFile_PrintWizard : ICommand
    {
        public enum WizardMode
        {
            Full,
            InstantPrint
        }

        private readonly WizardMode _mode;
        private readonly AppData _appData;
        private readonly Window _owner;
        private PrintWizardWindow _window;
        private PrintLabelFormatPage _printPage;
        /// <summary>
        /// Filled by ReadPrintSetup from the cache, from the engine, or as an empty item when the
        /// engine returns none. LoadPrintPage and Print read it, so it must be set before either of
        /// them runs.
        /// </summary>
        private PrintSetupItem _setup;
        private string _fileName;

        public CommandRunCommandFile_PrintWizard(WizardMode mode, AppData appData, Window owner, LabelBrowser labelBrowser, FolderNavigator folderNavigator, BreadCrumbControl breadCrumb)
        {
            _mode = mode;
            _appData = appData;
            _owner = owner;
        }

        public bool Execute(ICommandItem item)
        {
            // Only repository files are run. Any other item data returns false without showing
            // anything.
            RepositoryFile file = item.Data as RepositoryFile;
            TaskManager taskManager = TaskManagerSingleton.GetInstance();
            if (file == null)
            {
                return false;
            }
            // Without the engine's task manager nothing can be queued, so the user is told and the
            // item counts as not handled.
            if (taskManager == null)
            {
                MessageBox.Show(_owner, Properties.Resources.Message_CantStartBarTender, Properties.Resources.Control_MainWindowTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            _fileName = file.FullName;
            // A file is a batch when its FileType property holds the batch type. Every other file
            // takes the label-format path.
            bool batch = file.FileInfo.GetPropertyValue<FileTypeBase>("FileType") is FileTypeBtBatch;

            // Instant mode returns true as soon as the work is started. The outcome arrives later
            // through Report, in a message box when there is one.
            if (_mode == WizardMode.InstantPrint)
            {
                if (batch)
                {
                    RunBatch(taskManager, null);
                }
                else
                {
                    // Print needs _setup, so it runs as ReadPrintSetup's done action: at once on a
                    // cache hit, or after the engine has answered.
                    ReadPrintSetup(taskManager, () => Print(taskManager, null));
                }
                return true;
            }

            _window = new PrintWizardWindow(_owner, _appData);
            _window.Title = Properties.Resources.Title_PrintDocument + " - " + file.Name;
            _window.Width = 640;
            _window.Height = 480;
            _window.WizardPreview += (s, e) => new PrintPreviewWindow(_window, item).ShowDialog();

            // For a batch no setup is read and no printer is chosen here. The run page only
            // describes the batch, and the running page starts RunBatch.
            if (batch)
            {
                RunCommandFilePage run = new RunCommandFilePage();
                run.Initialize += (s, e) =>
                {
                    run.DescriptionText = Properties.Resources.Control_RunBtBatchDescription;
                    run.RunButtonDescription = Properties.Resources.Control_RunBtBatch;
                    run.PreviewImageDataContext = item;
                };
                PrintingPage running = new PrintingPage { Status = Properties.Resources.Message_RunBtBatchStatus };
                running.Print += (s, e) => RunBatch(taskManager, running);
                _window.Add(run);
                _window.Add(running);
                _window.ShowDialog();
                return true;
            }

            ReadingLabelFormatPage reading = new ReadingLabelFormatPage();
            reading.PreviewImageDataContext = item;
            // The page is marked done only from ReadPrintSetup's done action. The print page's
            // LoadPrintPage reads _setup, so it depends on this page having finished first.
            reading.ReadLabelFormat += (s, e) => ReadPrintSetup(taskManager, () => reading.ReadingLabelFormatIsDone = true);
            reading.CancelReading += (s, e) => _window.Close();

            _printPage = new PrintLabelFormatPage();
            _printPage.PreviewImageDataContext = item;
            _printPage.Initialize += (s, e) => LoadPrintPage();

            PrintingPage printing = new PrintingPage();
            printing.Print += (s, e) => Print(taskManager, printing);

            _window.Add(reading);
            _window.Add(_printPage);
            _window.Add(printing);
            _window.ShowDialog();
            return true;
        }

        /// <summary>The document's printer and counts: those last used here, else the document's own (read by the engine).</summary>
        private void ReadPrintSetup(TaskManager taskManager, Action done)
        {
            // Entries come only from Print, after the user changed the wizard's values. A cache
            // hit therefore needs no engine task.
            _setup = PrintSetupCacheSingleton.GetInstance().Find(_fileName);
            if (_setup != null)
            {
                done();
                return;
            }
            BtTask_GetPrintSetup task = new BtTask_GetPrintSetup(_fileName);
            // The result is applied, and done is run, on the dispatcher's thread. A missing
            // PrintSetup becomes an empty item so later reads of _setup never meet null.
            task.Completed += (s, e) => Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                _setup = task.PrintSetup ?? new PrintSetupItem();
                done();
            }));
            taskManager.TaskQueue.QueueTask(task);
        }

        private void LoadPrintPage()
        {
            _printPage.DocumentFileName = _fileName;
            // The site's default printer wins only until the user has saved a choice for this
            // file. With site printer "P1" and no cache entry, the page shows P1. Once the cache
            // holds "P2", it shows P2.
            _printPage.PrinterName = !string.IsNullOrEmpty(_appData.SiteDefaultPrinter) && PrintSetupCacheSingleton.GetInstance().Find(_fileName) == null
                ? _appData.SiteDefaultPrinter : _setup.PrinterName;
            _printPage.IsPrinterSelectionEnabled = _appData.AllowPrinterSelection;
            _printPage.IdenticalCopies = _setup.IdenticalCopies;
            _printPage.SerializedCopies = _setup.SerializedCopies;
            _printPage.IsPrintQuantityDisabled = _appData.DisablePrintQuantity;
            _printPage.HideDocumentPrintPreview = !_appData.EnableDocumentPrintPreview;
            // Cleared after filling the page, so only the user's later edits count as changes in
            // Print.
            _printPage.PrintSetupDataChanged = false;
        }

        /// <summary>Queues the print; in the wizard, its page shows the outcome when the engine is done.</summary>
        private void Print(TaskManager taskManager, PrintingPage page)
        {
            BtTask_Print task = new BtTask_Print(_fileName);
            if (page == null)
            {
                // At once: the printer and counts last used here, else the site's default printer.
                bool used = PrintSetupCacheSingleton.GetInstance().Find(_fileName) != null;
                string printer = used ? _setup.PrinterName : _appData.SiteDefaultPrinter;
                if (!string.IsNullOrEmpty(printer))
                {
                    // Queued ahead of the print task, so the queue applies the printer first. With
                    // neither a cached nor a site printer, the document's own printer stays.
                    taskManager.TaskQueue.QueueTask(new BtTask_SetPrinter(printer, _fileName));
                }
                // Counts come only from the cache. Otherwise they are left as the new task has
                // them, even though _setup was read from the engine.
                if (used)
                {
                    task.IdenticalCopies = _setup.IdenticalCopies;
                    task.SerializedCopies = _setup.SerializedCopies;
                }
            }
            else if (_printPage.PrintSetupDataChanged)
            {
                // Only values the user changed are applied and remembered. The next run, instant
                // or wizard, then finds them in the cache and starts from them.
                task.IdenticalCopies = _printPage.IdenticalCopies;
                task.SerializedCopies = _printPage.SerializedCopies;
                PrintSetupCacheSingleton.GetInstance().Add(_fileName, new PrintSetupItem
                {
                    PrinterName = _printPage.PrinterName,
                    IdenticalCopies = _printPage.IdenticalCopies,
                    SerializedCopies = _printPage.SerializedCopies
                });
            }
            if (page != null)
            {
                // The printer the page shows: one set before its panel was loaded queued no BtTask_SetPrinter.
                taskManager.TaskQueue.QueueTask(new BtTask_SetPrinter(_printPage.PrinterName, _fileName));
            }
            // In instant mode the page is null, so Report shows the outcome in a box instead.
            task.Completed += (s, e) => Report(page, task.Messages, task.Status == TaskStatus.Successful);
            taskManager.TaskQueue.QueueTask(task);
        }

        /// <summary>Runs a batch: prints its label formats in their order, each with its own settings.</summary>
        private void RunBatch(TaskManager taskManager, PrintingPage page)
        {
            Batch batch;
            try
            {
                // A batch that can't be loaded is reported as one error message, with code 0 and
                // the exception's text, and nothing is queued.
                batch = Batch.Load(_fileName);
            }
            catch (Exception e)
            {
                Report(page, new Messages { new Message(0, MessageSeverity.Error, e.Message) }, false);
                return;
            }

            Messages messages = new Messages();
            // Counts down as the queued tasks complete. The final report waits for all of them.
            int remaining = batch.LabelFormats.Count;
            bool success = true;
            if (remaining == 0)
            {
                // With no formats no task will ever complete, so success is reported here at once
                // with no messages.
                Report(page, messages, true);
            }
            foreach (BatchLabelFormat format in batch.LabelFormats)
            {
                // Format names are resolved against the batch file's folder. Path.Combine keeps a
                // rooted name as it is.
                BtTask_Print task = new BtTask_Print(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(_fileName), format.FileName));
                task.Completed += (s, e) =>
                {
                    // The lock serializes the completions' updates to messages, success and
                    // remaining, and only the completion that brings remaining to zero reports.
                    // Example: with three formats where the second fails, remaining goes 3, 2, 1,
                    // 0, success ends false, and a single Report carries every task's messages.
                    lock (messages)
                    {
                        messages.AddRange(task.Messages);
                        success &= task.Status == TaskStatus.Successful;
                        if (--remaining == 0)
                        {
                            Report(page, messages, success);
                        }
                    }
                };
                taskManager.TaskQueue.QueueTask(task);
            }
        }

        /// <summary>The outcome, with the messages the settings let through: on the wizard's page, else in a box when there is something to say.</summary>
        private void Report(PrintingPage page, Messages engineMessages, bool success)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Messages below the configured severity level are dropped before anything is
                // shown.
                MessageCollection messages = new MessageCollection(engineMessages, _appData.MessageSeverityLevel);
                string status = success ? Properties.Resources.Control_PrintCompleted : Properties.Resources.Message_LabelNotPrintable;
                if (page != null)
                {
                    page.Done(status, messages);
                }
                else if (messages.Count > 0 || !success)
                {
                    MessageBox.Show(_owner, status + Environment.NewLine + string.Join(Environment.NewLine, messages), Properties.Resources.Control_MainWindowTitle);
                }
            }));
        }
    }
}
