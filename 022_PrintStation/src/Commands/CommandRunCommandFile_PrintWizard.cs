using System;
using System.Windows;
using Seagull.BarTender.PrintServer;
using Seagull.BarTender.PrintServer.Tasks;
using Seagull.Repository;
using PrintStation.Controls.BreadCrumbControl;
using PrintStation.Controls.FolderNavigator;
using PrintStation.Controls.LabelBrowser;
using PrintStation.Support;
using PrintStation.Tasks;
using PrintStation.UI.MessageResponse;
using PrintStation.UI.PrintWizard;

namespace PrintStation.Commands
{
    /// <summary>
    /// Prints a label format. Full: the wizard reads the document, asks for printer and quantity
    /// (with preview) and prints; InstantPrint: prints at once with the document's own (or last
    /// used) printer and counts. The print goes to the engine's task queue as BtTask_Print.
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
            RepositoryFile file = item.Data as RepositoryFile;
            TaskManager taskManager = TaskManagerSingleton.GetInstance();
            if (file == null)
            {
                return false;
            }
            if (taskManager == null)
            {
                MessageBox.Show(_owner, Properties.Resources.Message_CantStartBarTender, Properties.Resources.Control_MainWindowTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            _fileName = file.FullName;

            if (_mode == WizardMode.InstantPrint)
            {
                ReadPrintSetup(taskManager, () => Print(taskManager, null));
                return true;
            }

            _window = new PrintWizardWindow(_owner, _appData);
            _window.Title = Properties.Resources.Title_PrintDocument + " - " + file.Name;
            _window.Width = 640;
            _window.Height = 480;
            _window.WizardPreview += (s, e) => new PrintPreviewWindow(_window, item).ShowDialog();

            ReadingLabelFormatPage reading = new ReadingLabelFormatPage();
            reading.PreviewImageDataContext = item;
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
            _setup = PrintSetupCacheSingleton.GetInstance().Find(_fileName);
            if (_setup != null)
            {
                done();
                return;
            }
            BtTask_GetPrintSetup task = new BtTask_GetPrintSetup(_fileName);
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
            _printPage.PrinterName = !string.IsNullOrEmpty(_appData.SiteDefaultPrinter) && PrintSetupCacheSingleton.GetInstance().Find(_fileName) == null
                ? _appData.SiteDefaultPrinter : _setup.PrinterName;
            _printPage.IsPrinterSelectionEnabled = _appData.AllowPrinterSelection;
            _printPage.IdenticalCopies = _setup.IdenticalCopies;
            _printPage.SerializedCopies = _setup.SerializedCopies;
            _printPage.IsPrintQuantityDisabled = _appData.DisablePrintQuantity;
            _printPage.HideDocumentPrintPreview = !_appData.EnableDocumentPrintPreview;
            _printPage.PrintSetupDataChanged = false;
        }

        /// <summary>Queues the print; in the wizard, its page shows the outcome when the engine is done.</summary>
        private void Print(TaskManager taskManager, PrintingPage page)
        {
            BtTask_Print task = new BtTask_Print(_fileName);
            if (page != null && _printPage.PrintSetupDataChanged)
            {
                task.IdenticalCopies = _printPage.IdenticalCopies;
                task.SerializedCopies = _printPage.SerializedCopies;
                PrintSetupCacheSingleton.GetInstance().Add(_fileName, new PrintSetupItem
                {
                    PrinterName = _printPage.PrinterName,
                    IdenticalCopies = _printPage.IdenticalCopies,
                    SerializedCopies = _printPage.SerializedCopies
                });
            }
            task.Completed += (s, e) => Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                MessageCollection messages = new MessageCollection(task.Messages, _appData.MessageSeverityLevel);
                string status = task.Status == TaskStatus.Successful ? Properties.Resources.Control_PrintCompleted : Properties.Resources.Message_LabelNotPrintable;
                if (page != null)
                {
                    page.Done(status, messages);
                }
                else if (messages.Count > 0 || task.Status != TaskStatus.Successful)
                {
                    MessageBox.Show(_owner, status + Environment.NewLine + string.Join(Environment.NewLine, messages), Properties.Resources.Control_MainWindowTitle);
                }
            }));
            taskManager.TaskQueue.QueueTask(task);
        }
    }
}
