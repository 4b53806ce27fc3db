using System.Collections.Generic;

namespace EventSystem.Configuration
{
    /// <summary>
    /// This class hard code things can be dynamically calculated later.
    /// Don't want to look up the codepage information anymore.
    /// </summary>
    class CodePageVariables
    {
        /// <summary>
        /// Private, because every member is static.
        /// </summary>
        CodePageVariables() { }

        /// <summary>
        /// Returns the codepages for a given condepage name
        /// </summary>
        /// <param name="name">The name for the code page. </param>
        public static string NameToCodepage(string name)
        {
            // Names are compared with ordinal, case-sensitive equality. Any unknown name maps to
            // "utf-8".
            foreach (CodePagePair cpp in CodePagePairs)
                if (cpp.Name == name)
                    return cpp.CodePage;

            return "utf-8";
        }

        /// <summary>
        /// Returns the code page name for a given code page.
        /// </summary>
        public static string CodePageToName(string codePage)
        {
            foreach (CodePagePair cpp in CodePagePairs)
                if (cpp.CodePage == codePage)
                    return cpp.Name;

            // Same text as the utf-8 entry's name, so an unknown code page shows as UTF-8.
            return Properties.Resources.codePageUnicode+" (UTF-8)";
        }

        /// <summary>
        /// Returns the index of the code page name given.
        /// </summary>
        public static int NameToIndex(string name)
        {
            // Returns the position in CodePagePairs, so reordering or inserting entries changes
            // every index callers hold.
            int count = 0;
            foreach (CodePagePair cpp in CodePagePairs)
            {

                if (cpp.Name == name)
                    return count;
                count++;
            }

            return UTF8Index();
        }

        /// <summary>
        /// Gets the index of a code page name (string) given the codePage.
        /// </summary>
        public static int CodePageToIndex(string codePage)
        {
            // Code page names are compared ignoring case, as encodings are named.
            int count = 0;
            foreach (CodePagePair cpp in CodePagePairs)
            {
                if (string.Equals(cpp.CodePage, codePage, System.StringComparison.OrdinalIgnoreCase))
                    return count;
                count++;
            }

            return UTF8Index();
        }

        /// <summary>
        /// Returns the index for utf-8 in the code page pairs
        /// </summary>
        public static int UTF8Index()
        {
            // utf-8 is entry 30 in the current table. If it were absent, this would return the
            // array length, which is not a valid index.
            int count = 0;
            foreach (CodePagePair cpp in CodePagePairs)
            {
                if (cpp.CodePage == "utf-8")
                    break;
                count++;
            }

            return count;
        }





        // make some convient names
        private static string iso = " (ISO)";
        /// <summary>
        /// These suffixes must stay declared above CodePagePairs. Static initializers run in text
        /// order, so a later declaration would still be null when the array is built and the suffix
        /// would vanish.
        /// </summary>
        private static string windows = " (Windows)";

        /// <summary>
        ///  List of the built in code pages in the .NET framework
        /// </summary>
        public static readonly CodePagePair[] CodePagePairs = 
		{
			new CodePagePair (Properties.Resources.codePageArabic+iso, "iso-8859-6"),
			new CodePagePair (Properties.Resources.codePageArabic+windows, "windows-1256"),
			new CodePagePair (Properties.Resources.codePageBaltic+iso, "iso-8859-4"),
			new CodePagePair (Properties.Resources.codePageBaltic+windows, "windows-1257"),
			new CodePagePair (Properties.Resources.codePageCentralEuropean+iso, "iso-8859-2"),
			new CodePagePair (Properties.Resources.codePageCentralEuropean+windows, "windows-1250"),
			new CodePagePair (Properties.Resources.codePageChineseSimplified+" (GB18030)", "GB18030"),
			new CodePagePair (Properties.Resources.codePageChineseSimplified+" (GB2312)", "gb2312"),
			new CodePagePair (Properties.Resources.codePageChineseSimplified+" (HZ)", "hz-gb-2312"),
			new CodePagePair (Properties.Resources.codePageChineseTraditional+" (Big5)", "big5"),
			new CodePagePair (Properties.Resources.codePageCyrillic+iso, "iso-8859-5"),
			new CodePagePair (Properties.Resources.codePageCyrillic+" (KOI8-R)", "koi8-r"),
			new CodePagePair (Properties.Resources.codePageCyrillic+" (KOI8-U)", "koi8-u"),
			new CodePagePair (Properties.Resources.codePageCyrillic+windows, "windows-1251"),
			new CodePagePair (Properties.Resources.codePageEstonian+iso, "iso-8859-13"),
			new CodePagePair (Properties.Resources.codePageGreek+iso, "iso-8859-7"),
			new CodePagePair (Properties.Resources.codePageGreek+windows, "windows-1253"),
			new CodePagePair (Properties.Resources.codePageHebrew+" (ISO-Logical)", "iso-8859-8-i"),
			new CodePagePair (Properties.Resources.codePageHebrew+windows, "windows-1255"),
			new CodePagePair (Properties.Resources.codePageJapanese+" (EUC)", "euc-jp"),
			new CodePagePair (Properties.Resources.codePageJapanese+" (JIS)", "iso-2022-jp"),
			new CodePagePair (Properties.Resources.codePageJapanese+" "+Properties.Resources.codePageAllow1ByteKana, "csISO2022JP"),
			new CodePagePair (Properties.Resources.codePageJapanese+" (Shift-JIS)", "shift_jis"),
			new CodePagePair (Properties.Resources.codePageKorean, "ks_c_5601-1987"),
			new CodePagePair (Properties.Resources.codePageKorean+" (EUC)", "euc-kr"),
			new CodePagePair (Properties.Resources.codePageLatin9+iso, "iso-8859-15"),
			new CodePagePair (Properties.Resources.codePageThai+windows, "windows-874"),
			new CodePagePair (Properties.Resources.codePageTurkish+iso, "iso-8859-9"),
			new CodePagePair (Properties.Resources.codePageTurkish+windows, "windows-1254"),
			new CodePagePair (Properties.Resources.codePageUnicode+" (UTF-7)", "utf-7"),
			new CodePagePair (Properties.Resources.codePageUnicode+" (UTF-8)", "utf-8"),
			new CodePagePair ("US-ASCII", "us-ascii"),
			new CodePagePair (Properties.Resources.codePageVietnamese+windows, "windows-1258"),
			new CodePagePair (Properties.Resources.codePageWesternEuropean+iso, "iso-8859-1"),
			new CodePagePair (Properties.Resources.codePageWesternEuropean+windows, "windows-1252"),
		};


        // A structure to make the class
        // more readable
        internal struct CodePagePair
        {
            /// <summary>
            /// Name holds localized text. It is built once when the class is first used, so a later
            /// change of UI culture does not change the names.
            /// </summary>
            public string Name;
            public string CodePage;
            internal CodePagePair(string name, string codePage)
            {
                Name = name;
                CodePage = codePage;
            }
        }
    }
}
