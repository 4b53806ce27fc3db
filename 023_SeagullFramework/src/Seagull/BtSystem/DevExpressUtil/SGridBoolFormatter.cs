using System;
using System.Reflection;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.BtSystem.DevExpressUtil
{
    /// <summary>
    /// Shows a grid's true/false cells as two texts of BtStrings, named by their resource names (such as
    /// "IDS_COL_BACK" / "IDS_COL_FRONT"); Localize reads them again in the current language.
    /// </summary>
    public class SGridBoolFormatter : ICustomFormatter, IFormatProvider
    {
        private readonly string m_trueKey;
        private readonly string m_falseKey;
        private string m_trueText;
        private string m_falseText;

        public SGridBoolFormatter(string trueKey, string falseKey)
        {
            m_trueKey = trueKey;
            m_falseKey = falseKey;
            Localize();
        }

        public void Localize()
        {
            m_trueText = Text(m_trueKey);
            m_falseText = Text(m_falseKey);
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (arg is bool) return (bool)arg ? m_trueText : m_falseText;
            return arg == null ? string.Empty : arg.ToString();
        }

        public object GetFormat(Type formatType)
        {
            return formatType == typeof(ICustomFormatter) ? this : null;
        }

        private static string Text(string key)
        {
            PropertyInfo property = typeof(BtStrings).GetProperty(key, BindingFlags.Public | BindingFlags.Static);
            return property != null ? (string)property.GetValue(null, null) : key;
        }
    }

    /// <summary>A row object that takes the values of a grid row (a loaded object or a proxy row of an instant-feedback source).</summary>
    public interface IAbsorbGridRow
    {
        /// <summary>Whether the row could be taken.</summary>
        bool AbsorbRow(object row);
    }
}
