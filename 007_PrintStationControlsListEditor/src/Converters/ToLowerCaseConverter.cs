/*
 * Turns a bound string into lower case for one-way binding. Null, empty and non-string values all
 * become an empty string, and converting back always throws NotSupportedException.
 */
using System;
using System.Windows.Data;

namespace PrintStation.Controls.ListEditor.Converters
{
    public class ToLowerCaseConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string str = value as string;
            if (!string.IsNullOrEmpty(str))
            {
                // The parameterless ToLower uses the current thread culture, not the culture
                // argument passed to Convert.
                return str.ToLower();
            }
            else
            {
                return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
