using System;
using System.Globalization;

namespace Seagull.Framework.Utility
{
    /// <summary>
    /// Formats a byte count in the largest unit that keeps it at 1 or more: "{0:fs}" with no
    /// decimals, "{0:fs2}" with two ("1.50 MB"). LowerOrderLimit is the smallest unit used
    /// (0 bytes, 1 KB, 2 MB...). Other formats are left to the value itself.
    /// </summary>
    public class FileSizeFormatProvider : IFormatProvider, ICustomFormatter
    {
        private static readonly string[] Units = { "bytes", "KB", "MB", "GB", "TB", "PB" };

        public int LowerOrderLimit { get; set; }

        /// <summary>The name of the smallest unit, "bytes" unless set (a translated text).</summary>
        public string ByteSuffix { get; set; }

        public object GetFormat(Type formatType)
        {
            return formatType == typeof(ICustomFormatter) ? this : null;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (format == null || !format.StartsWith("fs") || !(arg is IConvertible) || arg is string)
                return arg is IFormattable ? ((IFormattable)arg).ToString(format, CultureInfo.CurrentCulture) : Convert.ToString(arg);

            int decimals = format.Length > 2 ? int.Parse(format.Substring(2)) : 0;
            double size = Convert.ToDouble(arg);
            int order = 0;
            for (; order < LowerOrderLimit && order < Units.Length - 1; order++)
                size /= 1024;
            for (; Math.Abs(size) >= 1024 && order < Units.Length - 1; order++)
                size /= 1024;
            return size.ToString("N" + (order == 0 ? 0 : decimals), CultureInfo.CurrentCulture) + " " + (order == 0 && ByteSuffix != null ? ByteSuffix : Units[order]);
        }
    }
}
