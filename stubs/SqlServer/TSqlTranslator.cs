// Stand-in for SQL Server (see README.md): turns the few T-SQL forms that MariaDB in MSSQL mode lacks
// into MariaDB's own before a command runs. MSSQL mode already takes [brackets] and N'...'. Anything
// not listed here is sent as written, so a form MariaDB cannot run fails loudly on the server.
using System.Data;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    public static class TSqlTranslator
    {
        private const RegexOptions Opts = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;

        private static readonly Regex StringLiteral = new Regex(@"N?'(?:[^']|'')*'", Opts);

        // IF EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'name') AND type in (...)) SELECT a ELSE SELECT b
        private static readonly Regex ObjectLookup = new Regex(
            @"^\s*IF\s+EXISTS\s*\(\s*SELECT\s+\*\s+FROM\s+sys\.objects\s+WHERE\s+object_id\s*=\s*OBJECT_ID\s*\(\s*N?'(?<name>(?:[^']|'')*)'\s*\)" +
            @"\s+AND\s+type\s+in\s*\((?<types>[^)]*)\)\s*\)\s*SELECT\s+(?<yes>-?\d+)\s+ELSE\s+SELECT\s+(?<no>-?\d+)\s*;?\s*$", Opts);

        private const string HintWord = @"(?:NOLOCK|READUNCOMMITTED|READCOMMITTED|TABLOCKX|TABLOCK|XLOCK|UPDLOCK|HOLDLOCK|ROWLOCK|PAGLOCK|SERIALIZABLE)";
        private static readonly Regex TableHint = new Regex(@"\s*\bWITH\s*\(\s*" + HintWord + @"(?:\s*,\s*" + HintWord + @")*\s*\)", Opts);
        private static readonly Regex ExclusiveHint = new Regex(@"TABLOCKX|XLOCK|UPDLOCK", Opts);
        private static readonly Regex DboSchema = new Regex(@"(?:\[dbo\]|\bdbo)\.(?=[\[\w])", Opts);
        private static readonly Regex ScopeIdentity = new Regex(@"\bSCOPE_IDENTITY\s*\(\s*\)", Opts);
        private static readonly Regex Identity = new Regex(@"\bIDENTITY\s*\(\s*1\s*,\s*1\s*\)", Opts);
        private static readonly Regex Brackets = new Regex(@"\[([^\]]*)\]");

        /// <summary>The text MariaDB is sent for a command of the given type.</summary>
        public static string Translate(string sql, CommandType type)
        {
            if (string.IsNullOrEmpty(sql))
            {
                return sql;
            }
            if (type == CommandType.StoredProcedure)
            {
                // [db].[dbo].[Proc] -> db.Proc: MariaDB has no schemas, and the client quotes names itself.
                return Brackets.Replace(DboSchema.Replace(sql, string.Empty), "$1");
            }

            Match lookup = ObjectLookup.Match(sql);
            if (lookup.Success)
            {
                string query = ObjectQuery(lookup.Groups["name"].Value, lookup.Groups["types"].Value);
                if (query != null)
                {
                    return "SELECT CASE WHEN EXISTS (" + query + ") THEN " + lookup.Groups["yes"].Value +
                           " ELSE " + lookup.Groups["no"].Value + " END";
                }
            }

            // The rest applies outside string literals only.
            bool exclusive = false;
            StringBuilder result = new StringBuilder(sql.Length);
            int pos = 0;
            foreach (Match literal in StringLiteral.Matches(sql))
            {
                result.Append(TranslateCode(sql.Substring(pos, literal.Index - pos), ref exclusive));
                result.Append(literal.Value);
                pos = literal.Index + literal.Length;
            }
            result.Append(TranslateCode(sql.Substring(pos), ref exclusive));

            string text = result.ToString();
            // An exclusive table hint on a single SELECT becomes a locking read.
            if (exclusive && text.TrimStart().StartsWith("SELECT", System.StringComparison.OrdinalIgnoreCase) && text.IndexOf(';') < 0)
            {
                text = text.TrimEnd() + " FOR UPDATE";
            }
            return text;
        }

        private static string TranslateCode(string code, ref bool exclusive)
        {
            foreach (Match hint in TableHint.Matches(code))
            {
                exclusive |= ExclusiveHint.IsMatch(hint.Value);
            }
            code = TableHint.Replace(code, string.Empty);
            code = DboSchema.Replace(code, string.Empty);
            code = ScopeIdentity.Replace(code, "LAST_INSERT_ID()");
            return Identity.Replace(code, "AUTO_INCREMENT");
        }

        /// <summary>
        /// The information_schema query that finds the object OBJECT_ID names, or null for object
        /// types it cannot answer.
        /// </summary>
        private static string ObjectQuery(string name, string types)
        {
            string[] parts = DboSchema.Replace(name.Replace("''", "'"), string.Empty).Split('.');
            string obj = Quote(parts[parts.Length - 1].Trim('[', ']'));
            string schema = parts.Length > 1 ? Quote(parts[0].Trim('[', ']')) : "DATABASE()";
            string kinds = types.ToUpperInvariant();
            if (Regex.IsMatch(kinds, @"'(P|PC|X)'"))
            {
                return "SELECT 1 FROM information_schema.ROUTINES WHERE ROUTINE_SCHEMA = " + schema +
                       " AND ROUTINE_NAME = " + obj + " AND ROUTINE_TYPE = 'PROCEDURE'";
            }
            if (Regex.IsMatch(kinds, @"'U'"))
            {
                return "SELECT 1 FROM information_schema.TABLES WHERE TABLE_SCHEMA = " + schema +
                       " AND TABLE_NAME = " + obj;
            }
            return null;
        }

        private static string Quote(string value)
        {
            return "'" + value.Replace("\\", "\\\\").Replace("'", "''") + "'";
        }
    }
}
