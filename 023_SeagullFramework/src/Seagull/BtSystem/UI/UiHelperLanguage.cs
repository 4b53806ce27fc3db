using System;
using System.Globalization;
using Microsoft.Win32;

namespace Seagull.BtSystem.UI
{
    public static partial class UiHelper
    {
        /// <summary>The HKEY_LOCAL_MACHINE key whose "Language" value names the suite's language (a culture name).</summary>
        public const string RegistryLanguagePath = @"SOFTWARE\BrivaTia\System\Language";
        public const string RegistryLanguageValue = "Language";

        /// <summary>The culture the registry names, or null when it names none (or a culture not known).</summary>
        public static CultureInfo ReadRegistryLanguagePath()
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RegistryLanguagePath))
                {
                    string name = key == null ? null : key.GetValue(RegistryLanguageValue) as string;
                    return string.IsNullOrEmpty(name) ? null : CultureInfo.GetCultureInfo(name);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>Names the culture as the suite's language in the registry.</summary>
        public static void WriteRegistryLanguagePath(CultureInfo culture)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(RegistryLanguagePath))
            {
                key.SetValue(RegistryLanguageValue, culture.Name);
            }
        }
    }
}
