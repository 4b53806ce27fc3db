/*
 * Builds SQL Server statement text for entities by plain string concatenation. The base method
 * CollectDbFields gathers column/value pairs from an entity into dictionaries, and each Emit
 * method joins them into DELETE, INSERT, SELECT or UPDATE against the dbo schema. The ConformValue
 * override renders field values: it quotes strings and dates and doubles embedded single quotes,
 * and writes other types with ToString. The static constructor creates one shared instance,
 * reached through Instance. EmitDelete, EmitInsert and EmitUpdate return an empty string when they
 * have nothing to write.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Seagull.BtSystem.DataAccess
{
    internal class SqlAssistantSql : SqlAssistant
    {
        #region constant strings

        //white space is important
        private const string cnsAnd = " AND ";
        private const string cnsDelete = "DELETE ";
        private const string cnsFrom = " FROM ";
        private const string cnsInsert = "INSERT INTO ";
        private const string cnsSelect = "SELECT ";
        private const string cnsAll = "* ";
        private const string cnsCount = "Count(*) ";
        private const string cnsSet = " SET ";
        private const string cnsMax = " MAX";
        private const string cnsMin = " Min";
        /// <summary>
        /// Exclusive table lock hint, used by GetLockType for ETableLockType.Exclusive.
        /// </summary>
        private const string cnsTableLock = " WITH (TABLOCKX,XLOCK) ";
        /// <summary>
        /// NOLOCK reads without shared locks, so uncommitted rows can be seen.
        /// </summary>
        private const string cnsNoLock = " WITH (NOLOCK) ";
        private const string cnsDboDot = " dbo.";
        private const string cnsTopOne = "TOP 1 ";
        private const string cnsUpdate = "UPDATE ";
        private const string cnsValues = " VALUES";
        private const string cnsWhere = " WHERE ";
        /// <summary>
        /// Appended to INSERT so the same batch returns the identity value generated in this scope.
        /// </summary>
        private const string cnsScope = "; SELECT SCOPE_IDENTITY()";
        private const string cnsN = "N";
        private const string cnsOpenParen = "(";
        private const string cnsCloseParen = ")";
        private const string cnsComma = ",";
        private const string cnsQuote = "'";
        private const string cnsQuoteQuote = "''";
        private const string cnsEqual = " = ";
        private const string cnsOpenBracket = "[";
        private const string cnsCloseBracket = "]";
        /// <summary>
        /// Fixed pattern with a T separator and milliseconds, always used with the invariant
        /// culture, so the text does not depend on the machine's locale.
        /// </summary>
        private const string cnsSqlDateTimeFormat = "yyyy-MM-ddTHH:mm:ss.fff";

        #endregion constant strings

        private static readonly SqlAssistantSql m_Instance;
        public static SqlAssistantSql Instance { get { return m_Instance;}}

        static SqlAssistantSql()
        {
            // The static constructor runs once per application domain, so Instance is always the
            // same object.
            m_Instance = new SqlAssistantSql();
        }

        public override string EmitDelete(IDataEntity iEntity, int keyFlag)
        {
            Dictionary<string, string> colPairs = new Dictionary<string, string>();
            // Only fields matching keyFlag form the WHERE clause; with none, empty text is
            // returned, so a DELETE without WHERE is never emitted.
            CollectDbFields(iEntity, keyFlag, false, colPairs);
            if (colPairs.Count == 0)
            {
                return String.Empty;
            }

            StringBuilder whereClause = new StringBuilder();
            WhereClause(ref whereClause, ref colPairs);

            return cnsDelete + cnsFrom + cnsDboDot + iEntity.TableName + cnsWhere + whereClause.ToString();
        }

        public override string EmitInsert(IDataEntity iEntity, bool bAutoNumber)
        {
            Dictionary<string, string> colPairs = new Dictionary<string, string>();
            // A Dictionary returns Keys and Values in the same order, so names and values line up.
            // Example: a table T with A=1 and B='x' and bAutoNumber gives "INSERT INTO  dbo.T(A,B)
            // VALUES(1,'x'); SELECT SCOPE_IDENTITY()".
            int iFill = CollectDbFields(iEntity, (int)DbFieldFlags.Original, false, colPairs);
            if (iFill == 0)
            {
                return String.Empty;
            }

            string[] names = new string[colPairs.Keys.Count];
            colPairs.Keys.CopyTo(names, 0);
            string namesFields = string.Join(cnsComma, names);

            string[] values = new string[colPairs.Values.Count];
            colPairs.Values.CopyTo(values, 0);
            string valuesFields = string.Join(cnsComma, values);

            string strScopeidentity = bAutoNumber ? cnsScope : String.Empty;
            return (cnsInsert + cnsDboDot + iEntity.TableName + cnsOpenParen + namesFields
                + cnsCloseParen + cnsValues + cnsOpenParen + valuesFields + cnsCloseParen + strScopeidentity);
        }

        public override string EmitSelect(IDataEntity iEntity, ESqlSelect selectType, ETableLockType lockType,
            int fieldFlag, int keyFlag)
        {
            Dictionary<string, string> valuePairs = null;   //only used in some select option
            Dictionary<string, string> wherePairs = new Dictionary<string, string>();
            
            StringBuilder columnSb = new StringBuilder();
            StringBuilder whereSb = new StringBuilder();

            if (selectType == ESqlSelect.All)
            {
                // SELECT * filters only on keyFlag fields; other select types also collect
                // fieldFlag fields for the column list.
                CollectDbFields(iEntity, keyFlag, true, wherePairs);
            }
            else
            {
                valuePairs = new Dictionary<string, string>();
                CollectDbFields(iEntity, fieldFlag, valuePairs, keyFlag, wherePairs);
            }

            // valuePairs stays null for All, and ColumnClause writes * for All before it reads the
            // dictionary.
            ColumnClause(ref columnSb, selectType, ref valuePairs);
            WhereClause(ref whereSb, ref wherePairs);

            // WHERE is added only when there are conditions, so with no key fields the SELECT
            // reads the whole table; the lock hint follows the table name.
            return (cnsSelect + columnSb.ToString() + cnsFrom + cnsDboDot + iEntity.TableName
                + GetLockType(lockType)
                +((wherePairs.Count > 0) ? (cnsWhere + whereSb.ToString()) : string.Empty)
                    );
        }

        public override string EmitUpdate(IDataEntity iEntity, int keyFlag)
        {
            Dictionary<string, string> valuePairs = new Dictionary<string, string>();
            Dictionary<string, string> wherePairs = new Dictionary<string, string>();
            CollectDbFields(iEntity, (int)DbFieldFlags.Original, valuePairs, keyFlag, wherePairs);
            // Both a SET part and a WHERE part are required; otherwise empty text is returned and
            // no UPDATE without WHERE is produced.
            if (valuePairs.Count == 0 || wherePairs.Count == 0)
            {
                return String.Empty;
            }

            StringBuilder setClause = new StringBuilder();
            foreach (KeyValuePair<string, string> kvp in valuePairs)
            {
                setClause.Append(kvp.Key + cnsEqual + kvp.Value + cnsComma);
            }
            setClause.Remove(setClause.Length - cnsComma.Length, cnsComma.Length);  //get rid of last seperator

            StringBuilder whereSb = new StringBuilder();
            WhereClause(ref whereSb, ref wherePairs);

            return (cnsUpdate + cnsDboDot + iEntity.TableName + cnsSet + setClause.ToString()
                + cnsWhere + whereSb.ToString());
        }

        public override string ConformEntityName(string originalName)
        {
            // A name that already starts with [ is returned unchanged; for example, Name becomes
            // [Name] and [Name] stays as it is.
            if (originalName.StartsWith(cnsOpenBracket))
            {
                return originalName;
            }
            else
            {
                return cnsOpenBracket + originalName + cnsCloseBracket;
            }
        }

        /// <summary>
        /// Wraps the text in single quotes, doubling any quote inside it. For example, abc gives 'abc'.
        /// </summary>
        public override string QuoteValue(string value)
        {
            // A null value becomes two quotes, an empty text literal, not the keyword NULL.
            return cnsQuote + (value ?? String.Empty).Replace(cnsQuote, cnsQuoteQuote) + cnsQuote;
        }

        protected void ColumnClause(ref StringBuilder sb, ESqlSelect selectType,
            ref Dictionary<string, string> colPairs)
        {
            if (selectType == ESqlSelect.All)
            {
                sb.Append(cnsAll);
                return;
            }
            else if (selectType == ESqlSelect.Count)
            {
                sb.Append(cnsCount);
                return;
            }

            //now we are dealing with distinct, max, & min
            string[] columns = new string[colPairs.Keys.Count];
            // Only MAX and MIN wrap the columns in parentheses.
            bool bParen = false;    //do we need paren for the clause
            colPairs.Keys.CopyTo(columns, 0);

            switch (selectType)
            {
                case ESqlSelect.Distinct:
                    // Distinct is written as TOP 1 over the chosen columns, so the query returns
                    // at most one row.
                    sb.Append(cnsTopOne);
                    break;
                case ESqlSelect.Max:
                    // With one column Revision and no conditions, the result is "SELECT
                    // MAX(Revision) FROM  dbo.T".
                    sb.Append(cnsMax + cnsOpenParen);
                    bParen = true;
                    break;
                case ESqlSelect.Min:
                    sb.Append(cnsMin + cnsOpenParen);
                    bParen = true;
                    break;
            }

            if (bParen)
            {
                sb.Append(string.Join(cnsComma, columns) + cnsCloseParen);
            }
            else
            {
                sb.Append(string.Join(cnsComma, columns));
            }

            return;
        }

        protected void WhereClause(ref StringBuilder sb, ref Dictionary<string, string> wherePairs)
        {
            foreach (KeyValuePair<string, string> kvp in wherePairs)
            {
                // Each condition uses = and the conditions are joined by AND, so A=1 and B='x'
                // give "A = 1 AND B = 'x'".
                sb.Append(kvp.Key + cnsEqual + kvp.Value + cnsAnd);
            }
            if (wherePairs.Count > 0)
            {
                // Removes the trailing AND; the count check keeps an empty builder from being
                // shortened.
                sb.Remove(sb.Length - cnsAnd.Length, cnsAnd.Length);
            }
            return;
        }

        protected override string ConformValue(StringBuilder builder, IDbField iField)
        {
            // The shared builder is emptied first, so earlier content never reaches this value.
            builder.Remove(0, builder.Length);
            if (iField.IsUnicode)
            {
                // Unicode fields become N'...' literals; for example, O'Neil gives N'O''Neil'.
                builder.Append(cnsN + cnsQuote + iField.ToString().Replace(cnsQuote, cnsQuoteQuote) + cnsQuote);
            }
            else if (iField.IsString)
            {
                // Date fields that report IsString are formatted with the fixed invariant pattern
                // rather than ToString.
                DbField<DateTime> dtField = iField as DbField<DateTime>;
                if (dtField != null)
                {
                    builder.Append(cnsQuote + dtField.Val.ToString(cnsSqlDateTimeFormat, System.Globalization.DateTimeFormatInfo.InvariantInfo).Replace(cnsQuote, cnsQuoteQuote) + cnsQuote);
                }
                else
                {
                    builder.Append(cnsQuote + iField.ToString().Replace(cnsQuote, cnsQuoteQuote) + cnsQuote);
                }
            }
            else
            {
                // Fields that are neither Unicode nor string are written unquoted from ToString.
                return iField.ToString();
            }
            return builder.ToString();
        }

        private string GetLockType(ETableLockType tlType)
        {
            switch (tlType)
            {
                case ETableLockType.None:
                    return string.Empty;
                case ETableLockType.NoLock:
                    return cnsNoLock;
                case ETableLockType.Exclusive:
                    return cnsTableLock;
                // Unknown lock types add no hint, the same as None.
                default:
                    return string.Empty;
            }
        }
    }
}
