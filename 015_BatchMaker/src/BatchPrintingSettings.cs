/*
 * Keeps the print-message setting as the enum's name in a string value under the current user's
 * key, and reads it back by parsing that name.
 */
using System;
using Microsoft.Win32;

namespace BatchMaker
{
    /// <summary>The user's batch-printing settings, kept under the current user's registry key.</summary>
    public static class BatchPrintingSettings
    {
        internal const string RegistryKey = @"SOFTWARE\Seagull Scientific\BatchMaker";
        private const string PrintMessagesToShowValue = "PrintMessagesToShow";

        /// <summary>Which print messages the results show; errors only when none was saved.</summary>
        public static PrintMessageTypesToShow LoadPrintMessagesToShowSetting()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryKey))
            {
                object value = key == null ? null : key.GetValue(PrintMessagesToShowValue);
                PrintMessageTypesToShow types;
                // Enum.TryParse is case-sensitive here, so a missing key, a missing value or text
                // that is not a member's name or a number also yields errors only.
                return value != null && Enum.TryParse(value.ToString(), out types) ? types : PrintMessageTypesToShow.Errors;
            }
        }

        public static void SavePrintMessagesToShowSetting(PrintMessageTypesToShow messageTypes)
        {
            // CreateSubKey opens the key or creates it when absent, so the first save works.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryKey))
            {
                key.SetValue(PrintMessagesToShowValue, messageTypes.ToString());
            }
        }
    }
}
