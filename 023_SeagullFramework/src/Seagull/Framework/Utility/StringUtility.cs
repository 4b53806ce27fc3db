using System;

namespace Seagull.Framework.Utility
{
    /// <summary>
    /// String comparisons the suite uses for names.
    /// </summary>
    public static class StringUtility
    {
        public static bool EqualInvariantCultureIgnoreCase(this string a, string b)
        {
            return string.Equals(a, b, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
