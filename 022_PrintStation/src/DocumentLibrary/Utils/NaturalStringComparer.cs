using System;
using System.Collections.Generic;
using System.Globalization;

namespace PrintStation.DocumentLibrary.Utils
{
    /// <summary>
    /// Orders names as people read them: runs of digits by their number ("Label 2" before
    /// "Label 10"), the rest by the current culture without regard to case.
    /// </summary>
    public class NaturalStringComparer : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            if (x == null || y == null)
            {
                // Two nulls are equal; a null sorts before any string.
                return (x == null ? 0 : 1) - (y == null ? 0 : 1);
            }

            int i = 0, j = 0;
            while (i < x.Length && j < y.Length)
            {
                if (char.IsDigit(x[i]) && char.IsDigit(y[j]))
                {
                    int si = i, sj = j;
                    while (i < x.Length && char.IsDigit(x[i])) i++;
                    while (j < y.Length && char.IsDigit(y[j])) j++;
                    // Leading zeros are dropped, so "007" equals "7". A longer run of digits is
                    // the larger number, and the text is never parsed, so long runs cannot
                    // overflow. "Label 2" against "Label 10": "2" is shorter than "10", so it
                    // sorts first.
                    string a = x.Substring(si, i - si).TrimStart('0');
                    string b = y.Substring(sj, j - sj).TrimStart('0');
                    int result = a.Length != b.Length ? a.Length - b.Length : string.CompareOrdinal(a, b);
                    if (result != 0)
                    {
                        return Math.Sign(result);
                    }
                }
                else
                {
                    // Any other characters are compared one at a time, by culture and without
                    // case.
                    int result = string.Compare(x, i, y, j, 1, CultureInfo.CurrentCulture, CompareOptions.IgnoreCase);
                    if (result != 0)
                    {
                        return result;
                    }
                    i++;
                    j++;
                }
            }
            // When one name is the start of the other, the one with less left sorts first: "Label"
            // before "Label 2".
            return (x.Length - i).CompareTo(y.Length - j);
        }
    }
}
