/*
 * Handles a command item from the label browser. A printable PrintStationCommandItem is passed to
 * a print wizard, which opens in full or instant-print mode depending on the site setting. A
 * repository file that cannot be printed but has a known file type instead produces a message box
 * saying the command file cannot be run, worded for a batch or an XML script. All other items are
 * ignored.
 */
using System;
using System.Windows.Controls;

using Seagull.Framework;
using Seagull.Repository;

using PrintStation.Controls.LabelBrowser;
using PrintStation.Controls.FolderNavigator;
using PrintStation.Controls.BreadCrumbControl;
using PrintStation.Support;
using PrintStation.DocumentLibrary.FileTypes;
using System.Windows;
using PrintStation.Properties;

namespace PrintStation.Commands
{
   public class CommandRunCommandFile : ICommand
   {
      private AppData _appData;
      private Window _ownerGrid;
      private LabelBrowser _labelBrowser;
      private FolderNavigator _folderNavigator;
      private BreadCrumbControl _breadCrumb;

      /// <summary>
      /// The window, browser, navigator and breadcrumb are only stored here so that each print
      /// wizard created in Execute receives the same UI references.
      /// </summary>
      public CommandRunCommandFile(AppData appData, Window ownerGrid, LabelBrowser labelBrowser, FolderNavigator folderNavigator, BreadCrumbControl breadCrumb)
      {
         _appData = appData;
         _ownerGrid = ownerGrid;
         _labelBrowser = labelBrowser;
         _folderNavigator = folderNavigator;
         _breadCrumb = breadCrumb;
      }

      #region ICommand Members

      /// <summary>
      /// Returns true on every path, including null items, items of other types and files that only
      /// produce a message, so callers cannot use the result to tell whether anything ran.
      /// </summary>
      public bool Execute(ICommandItem item)
      {
         if (item != null)
         {
            if (item is PrintStationCommandItem)
            {
               PrintStationCommandItem plCmdItem = item as PrintStationCommandItem;
               if (plCmdItem.IsPrintable())
               {
                  CommandRunCommandFile_PrintWizard.WizardMode mode;
                  // With SiteShowPrintWizard off, the wizard runs in InstantPrint mode, and the
                  // item goes straight to printing without the full wizard pages.
                  if (_appData.SiteShowPrintWizard)
                  {
                     mode = CommandRunCommandFile_PrintWizard.WizardMode.Full;
                  }
                  else
                  {
                     mode = CommandRunCommandFile_PrintWizard.WizardMode.InstantPrint;
                  }

                  CommandRunCommandFile_PrintWizard wizard = new CommandRunCommandFile_PrintWizard(mode, _appData, _ownerGrid, _labelBrowser, _folderNavigator, _breadCrumb);
                  wizard.Execute(item);
               }
               else if (item.Data != null && item.Data is RepositoryFile)
               {
                  RepositoryFile file = item.Data as RepositoryFile;
                  if (file.FileInfo != null && file.FileInfo.ContainsKey("FileType"))
                  {
                     string message = Resources.Message_CommandFileNotRunable;
                     string btBatch = Resources.Message_BtBatch;
                     string btXmlScript = Resources.Message_BtXmlScript;
                     // The message names a batch only when the extension is exactly "btbat", which
                     // is the lower-case value FileTypeBtBatch sets; any other registered file
                     // type gets the XML script wording.
                     string text = String.Format(message, (file.FileInfo.GetPropertyValue<FileTypeBase>("FileType").Extension == "btbat")
                                 ? btBatch : btXmlScript);
                     string caption = Resources.Control_MainWindowTitle;

                     System.Windows.MessageBox.Show(text, caption);
                  }
               }
            }
         }
         return true;
      }

      #endregion
   }
}
