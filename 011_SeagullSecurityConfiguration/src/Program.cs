using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Seagull.BtSystem;
using Seagull.BtSystem.Support;
using Seagull.Framework.Utility;

[assembly: InternalsVisibleTo("Seagull.Security.Configuration.Tests")]

namespace Seagull.Security.Configuration
{
   internal static class Program
   {
      /// <summary>
      /// The Security Center: with security off, only the storage and security dialog, and the
      /// console itself once security has been turned on there.
      /// </summary>
      [STAThread]
      private static void Main()
      {
         CultureSupport.UpdateCurrentUICulture();
         Application.EnableVisualStyles();
         Application.SetCompatibleTextRenderingDefault(false);

         BarTenderLicensingRegistryInfo.Refresh();
         BtEdition edition = BarTenderLicensingRegistryInfo.Edition;
         SecurityXmlDoc xmlDoc = LoadSecurityXmlDoc();

         if (!xmlDoc.Security.SecurityEnabled)
         {
            ModifyStorageSecurityForm form = new ModifyStorageSecurityForm(true, edition);
            form.DataIn(null, xmlDoc);
            if (form.ShowDialog() != DialogResult.OK)
            {
               return;
            }
            xmlDoc = form.XmlDoc;
            try
            {
               StorageManager.Save(xmlDoc);
               StorageManager.ResetCacheFilePermissions();
            }
            catch (Exception ex)
            {
               SecurityMessage.Show(SecurityMessage.MsgNum.FailedToSave, ex.Message);
               return;
            }
            if (!xmlDoc.Security.SecurityEnabled)
            {
               return;
            }
         }

         new SecurityCenterForm(xmlDoc, edition).ShowDialog();
      }

      /// <summary>
      /// The settings to edit: the local document, or with shared-file storage the shared file's
      /// (with this computer's storage settings). When either cannot be read, the reason is shown
      /// and the local settings (or new ones) are edited, so that storage can be set right.
      /// </summary>
      internal static SecurityXmlDoc LoadSecurityXmlDoc()
      {
         SecurityXmlDoc local;
         try
         {
            local = StorageManager.GetSecurityXmlDocument();
         }
         catch (Exception ex)
         {
            SecurityMessage.Show(SecurityMessage.MsgNum.InvalidSharedFile, ex.Message);
            return new SecurityXmlDoc();
         }
         if (local.SecurityStorage.Method != "File")
         {
            return local;
         }

         string error;
         SecurityXmlDoc shared = StorageManager.GetSecurityXmlFile(local.SecurityStorage.FileName, out error);
         if (shared == null)
         {
            SecurityMessage.Show(SecurityMessage.MsgNum.InvalidSharedFile, error);
            return local;
         }
         shared.Security.SecurityEnabled = local.Security.SecurityEnabled;
         shared.SecurityStorage.Method = local.SecurityStorage.Method;
         shared.SecurityStorage.FileName = local.SecurityStorage.FileName;
         shared.SecurityStorage.ErrorHandling = local.SecurityStorage.ErrorHandling;
         return shared;
      }
   }
}
