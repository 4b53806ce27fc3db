/*
 * A one-way WPF multi-binding converter that turns one property of a RepositoryItemInfo into
 * display text. The second bound value names that property. "Length", "Location" and
 * "CreationTime" each fall back to another property name when the first is absent, and
 * "LastWriteTimeUtc" is shown in local time. Any other key is shown with ToString. When nothing
 * matches, the result is an empty string.
 */
using System;
using PrintStation.DocumentLibrary.FileTypes;
using System.Windows.Data;
using System.Globalization;
using Seagull.Repository;
using Seagull.Framework.Utility;
using PrintStation.DocumentLibrary.Utils;

namespace PrintStation.Converters
{
    public class RepositoryItemInfoValueToStringConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A values array whose length is not exactly two, a first value that is not a
            // RepositoryItemInfo, or a null or empty key all fall through to string.Empty.
            if (values.Length == 2)
            {
                RepositoryItemInfo info = values[0] as RepositoryItemInfo;

                string key = values[1] as string;
                if (!string.IsNullOrEmpty(key) && info != null)
                {
                    // string.Equals(string) compares ordinally, so the keys are case-sensitive:
                    // "length" goes to the generic branch below.
                    if (key.Equals("Length"))
                    {
                        // "Length" is read as a long and the fallback "Size" as an Int32. Both are
                        // formatted with the "fs" format and the resource byte suffix. When
                        // neither exists, the method falls out to an empty string.
                        FileSizeFormatProvider fp = new FileSizeFormatProvider();
                        fp.ByteSuffix = Properties.Resources.FileSize_Bytes_Suffix;
                        if (info.ContainsKey("Length"))
                            return string.Format(fp, "{0:fs}", info.GetPropertyValue<long>("Length"));
                        else if (info.ContainsKey("Size"))
                            return string.Format(fp, "{0:fs}", info.GetPropertyValue<Int32>("Size"));
                    }
                    else if (key.Equals("Location"))
                    {
                        if (info.ContainsKey("DirectoryName"))
                            return info.GetPropertyValue<string>("DirectoryName");
                        else if (info.ContainsKey("Path"))
                        {
                            string path = info.GetPropertyValue<string>("Path");
                            return Seagull.Repository.Path.GetDirectory(path);
                        }
                    }
                    else if (key.Equals("CreationTime"))
                    {
                        // default(DateTime) means "no value": if the chosen property yields the
                        // default, an empty string is returned instead of a year-0001 date.
                        DateTime creationTime = default(DateTime);

                        if (info.ContainsKey("CreationTime"))
                            creationTime = info.GetPropertyValue<DateTime>("CreationTime");
                        else
                            creationTime = info.GetPropertyValue<DateTime>("CreatedTime");

                        if (creationTime != default(DateTime))
                            return creationTime.ToString();
                    }
                    else if (key.Equals("LastWriteTimeUtc"))
                    {
                        DateTime time = info.GetPropertyValue<DateTime>(key);

                        // ToLocalTime converts the stored time, then the current culture formats
                        // it.
                        return time.ToLocalTime().ToString();
                    }
                    else
                    {
                        if (info.ContainsKey(key))
                        {
                            object value = info.GetPropertyValue<object>(key);

                            if (value != null)
                                return value.ToString();
                        }
                    }
                }
            }
            return string.Empty;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Converting back throws, so any binding using this converter must be one-way.
            throw new NotSupportedException();
        }

        #endregion
    }
}
