// Stand-in for DevExpress.Data.Filtering (see README.md): the criteria language the suite's filters are
// written in. CriteriaOperator.Parse reads a criteria string ([Property], [A.B] or [A].[B] paths, bare
// names, ?, numbers, 'strings', #dates#, true/false/null, = == != <> < <= > >= Like, Is [Not] Null,
// In (...), Between (a, b), And/Or/Not, && || !, Contains/StartsWith/EndsWith/IsNullOrEmpty/Count()),
// into a tree that prints back as criteria text; XPO turns the tree into SQL with parameters, and
// ExpressionEvaluator tests it against objects in memory, as the grid views do with their ActiveFilterString.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.Data.Filtering
{
    public abstract class CriteriaOperator
    {
        private static Tuple<string, ExpressionEvaluator> s_lastGridFilter;

        static CriteriaOperator()
        {
            ConnectGridFilter();
        }

        /// <summary>Has the grid views test their ActiveFilterString with this language.</summary>
        internal static void ConnectGridFilter()
        {
            ColumnView.FilterEvaluator = (filter, row) =>
            {
                Tuple<string, ExpressionEvaluator> last = s_lastGridFilter;
                if (last == null || last.Item1 != filter)
                {
                    CriteriaOperator criteria;
                    try
                    {
                        criteria = Parse(filter);
                    }
                    catch (CriteriaParserException)
                    {
                        criteria = null; // text that is no criteria filters nothing out
                    }
                    last = Tuple.Create(filter, new ExpressionEvaluator(criteria));
                    s_lastGridFilter = last;
                }
                return last.Item2.Fit(row);
            };
        }

        /// <summary>Parses criteria text; each ? takes the next of the parameters. Empty text gives null.</summary>
        public static CriteriaOperator Parse(string criteria, params object[] parameters)
        {
            if (criteria == null || criteria.Trim().Length == 0)
            {
                return null;
            }
            return new CriteriaParser(criteria, parameters).ParseAll();
        }

        public static string ToString(CriteriaOperator criteria)
        {
            return ReferenceEquals(criteria, null) ? string.Empty : criteria.ToString();
        }

        public static bool IsNull(CriteriaOperator criteria)
        {
            return ReferenceEquals(criteria, null);
        }

        internal static string Text(CriteriaOperator operand)
        {
            return ReferenceEquals(operand, null) ? "null" : operand.ToString();
        }
    }

    /// <summary>A property of the object, or a path through its references ("A.B").</summary>
    public class OperandProperty : CriteriaOperator
    {
        public OperandProperty(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; set; }

        public override string ToString()
        {
            return "[" + PropertyName + "]";
        }
    }

    /// <summary>A value: a literal of the text or a parameter given to Parse.</summary>
    public class OperandValue : CriteriaOperator
    {
        public OperandValue(object value)
        {
            Value = value;
        }

        public object Value { get; set; }

        public override string ToString()
        {
            object v = Value;
            if (v == null)
            {
                return "null";
            }
            if (v is string)
            {
                return "'" + ((string)v).Replace("'", "''") + "'";
            }
            if (v is DateTime)
            {
                return "#" + ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "#";
            }
            if (v is bool)
            {
                return (bool)v ? "True" : "False";
            }
            if (v is Enum)
            {
                return Convert.ToInt64(v, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            }
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Only comparisons exist here. DevExpress's BinaryOperatorType also has arithmetic and bitwise
    /// operators, so text such as [A] + 1 fails to parse in this stub.
    /// </summary>
    public enum BinaryOperatorType { Equal, NotEqual, Greater, Less, LessOrEqual, GreaterOrEqual, Like }

    public class BinaryOperator : CriteriaOperator
    {
        private static readonly string[] Symbols = { "=", "<>", ">", "<", "<=", ">=", "Like" };

        public BinaryOperator(CriteriaOperator leftOperand, CriteriaOperator rightOperand, BinaryOperatorType type)
        {
            LeftOperand = leftOperand;
            RightOperand = rightOperand;
            OperatorType = type;
        }

        public BinaryOperator(string propertyName, object value, BinaryOperatorType type)
            : this(new OperandProperty(propertyName), new OperandValue(value), type)
        {
        }

        public BinaryOperator(string propertyName, object value)
            : this(propertyName, value, BinaryOperatorType.Equal)
        {
        }

        public CriteriaOperator LeftOperand { get; set; }
        public CriteriaOperator RightOperand { get; set; }
        public BinaryOperatorType OperatorType { get; set; }

        public override string ToString()
        {
            return Text(LeftOperand) + " " + Symbols[(int)OperatorType] + " " + Text(RightOperand);
        }
    }

    public enum GroupOperatorType { And, Or }

    public class GroupOperator : CriteriaOperator
    {
        public GroupOperator(GroupOperatorType type, params CriteriaOperator[] operands)
        {
            OperatorType = type;
            Operands = new List<CriteriaOperator>(operands.Where(o => !ReferenceEquals(o, null)));
        }

        public GroupOperatorType OperatorType { get; set; }
        public List<CriteriaOperator> Operands { get; private set; }

        /// <summary>The operands joined by And; null ones are left out, and one alone is returned as it is.</summary>
        public static CriteriaOperator And(params CriteriaOperator[] operands)
        {
            return Combine(GroupOperatorType.And, operands);
        }

        public static CriteriaOperator Or(params CriteriaOperator[] operands)
        {
            return Combine(GroupOperatorType.Or, operands);
        }

        public static CriteriaOperator Combine(GroupOperatorType type, params CriteriaOperator[] operands)
        {
            GroupOperator group = new GroupOperator(type, operands);
            switch (group.Operands.Count)
            {
                case 0: return null;
                case 1: return group.Operands[0];
                default: return group;
            }
        }

        public override string ToString()
        {
            string separator = OperatorType == GroupOperatorType.And ? " And " : " Or ";
            return "(" + string.Join(separator, Operands.Select(o => o.ToString()).ToArray()) + ")";
        }
    }

    /// <summary>
    /// DevExpress's UnaryOperatorType also has Plus and BitwiseNot, and this stub reads only a
    /// leading minus.
    /// </summary>
    public enum UnaryOperatorType { Not, IsNull, Minus }

    public class UnaryOperator : CriteriaOperator
    {
        public UnaryOperator(UnaryOperatorType type, CriteriaOperator operand)
        {
            OperatorType = type;
            Operand = operand;
        }

        public UnaryOperatorType OperatorType { get; set; }
        public CriteriaOperator Operand { get; set; }

        public override string ToString()
        {
            switch (OperatorType)
            {
                case UnaryOperatorType.IsNull: return Text(Operand) + " Is Null";
                case UnaryOperatorType.Minus: return "-" + Text(Operand);
                default: return "Not (" + Text(Operand) + ")";
            }
        }
    }

    /// <summary>
    /// Only five functions exist here, so DevExpress functions such as Iif, Upper or Len fail to
    /// parse. A name before ( that is not one of these becomes a property, and ParseAll then throws
    /// at the (.
    /// </summary>
    public enum FunctionOperatorType { Contains, StartsWith, EndsWith, IsNullOrEmpty, Count }

    public class FunctionOperator : CriteriaOperator
    {
        public FunctionOperator(FunctionOperatorType type, params CriteriaOperator[] operands)
        {
            OperatorType = type;
            Operands = new List<CriteriaOperator>(operands);
        }

        public FunctionOperatorType OperatorType { get; set; }
        public List<CriteriaOperator> Operands { get; private set; }

        public override string ToString()
        {
            return OperatorType + "(" + string.Join(", ", Operands.Select(Text).ToArray()) + ")";
        }
    }

    public class InOperator : CriteriaOperator
    {
        public InOperator(CriteriaOperator leftOperand, IEnumerable<CriteriaOperator> operands)
        {
            LeftOperand = leftOperand;
            Operands = new List<CriteriaOperator>(operands);
        }

        public CriteriaOperator LeftOperand { get; set; }
        public List<CriteriaOperator> Operands { get; private set; }

        public override string ToString()
        {
            return Text(LeftOperand) + " In (" + string.Join(", ", Operands.Select(Text).ToArray()) + ")";
        }
    }

    public class BetweenOperator : CriteriaOperator
    {
        public BetweenOperator(CriteriaOperator testExpression, CriteriaOperator beginExpression, CriteriaOperator endExpression)
        {
            TestExpression = testExpression;
            BeginExpression = beginExpression;
            EndExpression = endExpression;
        }

        public CriteriaOperator TestExpression { get; set; }
        public CriteriaOperator BeginExpression { get; set; }
        public CriteriaOperator EndExpression { get; set; }

        public override string ToString()
        {
            return Text(TestExpression) + " Between (" + Text(BeginExpression) + ", " + Text(EndExpression) + ")";
        }
    }

    /// <summary>Criteria text that does not follow the language.</summary>
    public class CriteriaParserException : Exception
    {
        public CriteriaParserException(string message)
            : base(message)
        {
        }
    }

    internal sealed class CriteriaParser
    {
        private readonly string m_text;
        private readonly object[] m_parameters;
        private int m_pos;
        private int m_nextParameter;

        public CriteriaParser(string text, object[] parameters)
        {
            m_text = text;
            m_parameters = parameters ?? new object[0];
        }

        public CriteriaOperator ParseAll()
        {
            CriteriaOperator result = ParseOr();
            SkipBlanks();
            if (m_pos < m_text.Length)
            {
                throw Error("unexpected '" + m_text.Substring(m_pos) + "'");
            }
            return result;
        }

        private CriteriaOperator ParseOr()
        {
            List<CriteriaOperator> operands = new List<CriteriaOperator> { ParseAnd() };
            while (TakeWord("Or") || TakeSymbol("||"))
            {
                operands.Add(ParseAnd());
            }
            return operands.Count == 1 ? operands[0] : new GroupOperator(GroupOperatorType.Or, operands.ToArray());
        }

        private CriteriaOperator ParseAnd()
        {
            List<CriteriaOperator> operands = new List<CriteriaOperator> { ParseNot() };
            while (TakeWord("And") || TakeSymbol("&&"))
            {
                operands.Add(ParseNot());
            }
            return operands.Count == 1 ? operands[0] : new GroupOperator(GroupOperatorType.And, operands.ToArray());
        }

        private CriteriaOperator ParseNot()
        {
            if (TakeWord("Not") || (!PeekSymbol("!=") && TakeSymbol("!")))
            {
                return new UnaryOperator(UnaryOperatorType.Not, ParseNot());
            }
            return ParseComparison();
        }

        private CriteriaOperator ParseComparison()
        {
            CriteriaOperator left = ParsePrimary();
            string[] symbols = { "==", "!=", "<>", "<=", ">=", "=", "<", ">" };
            BinaryOperatorType[] types =
            {
                BinaryOperatorType.Equal, BinaryOperatorType.NotEqual, BinaryOperatorType.NotEqual, BinaryOperatorType.LessOrEqual,
                BinaryOperatorType.GreaterOrEqual, BinaryOperatorType.Equal, BinaryOperatorType.Less, BinaryOperatorType.Greater
            };
            for (int i = 0; i < symbols.Length; i++)
            {
                if (TakeSymbol(symbols[i]))
                {
                    return new BinaryOperator(left, ParsePrimary(), types[i]);
                }
            }
            if (TakeWord("Like"))
            {
                return new BinaryOperator(left, ParsePrimary(), BinaryOperatorType.Like);
            }
            if (TakeWord("Is"))
            {
                bool not = TakeWord("Not");
                Expect(TakeWord("Null"), "Null");
                CriteriaOperator isNull = new UnaryOperator(UnaryOperatorType.IsNull, left);
                return not ? new UnaryOperator(UnaryOperatorType.Not, isNull) : isNull;
            }
            int start = m_pos;
            bool notIn = TakeWord("Not");
            if (TakeWord("In"))
            {
                CriteriaOperator inOperator = new InOperator(left, ParseList());
                return notIn ? new UnaryOperator(UnaryOperatorType.Not, inOperator) : inOperator;
            }
            m_pos = start;
            if (TakeWord("Between"))
            {
                List<CriteriaOperator> range = ParseList();
                Expect(range.Count == 2, "two values");
                return new BetweenOperator(left, range[0], range[1]);
            }
            return left;
        }

        private List<CriteriaOperator> ParseList()
        {
            List<CriteriaOperator> items = new List<CriteriaOperator>();
            Expect(TakeSymbol("("), "(");
            if (!TakeSymbol(")"))
            {
                do
                {
                    items.Add(ParseOr());
                }
                while (TakeSymbol(","));
                Expect(TakeSymbol(")"), ")");
            }
            return items;
        }

        private CriteriaOperator ParsePrimary()
        {
            SkipBlanks();
            if (m_pos >= m_text.Length)
            {
                throw Error("an operand is missing");
            }
            char c = m_text[m_pos];
            if (TakeSymbol("("))
            {
                CriteriaOperator inner = ParseOr();
                Expect(TakeSymbol(")"), ")");
                return inner;
            }
            if (c == '[')
            {
                return new OperandProperty(ReadPath());
            }
            if (c == '?')
            {
                m_pos++;
                if (m_nextParameter >= m_parameters.Length)
                {
                    throw Error("more ? than parameters");
                }
                return new OperandValue(m_parameters[m_nextParameter++]);
            }
            if (c == '\'')
            {
                return new OperandValue(ReadQuoted('\'', true));
            }
            if (c == '#')
            {
                string date = ReadQuoted('#', false);
                return new OperandValue(DateTime.Parse(date, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces));
            }
            if (char.IsDigit(c) || ((c == '-' || c == '.') && m_pos + 1 < m_text.Length && char.IsDigit(m_text[m_pos + 1])))
            {
                return new OperandValue(ReadNumber());
            }
            if (c == '-')
            {
                m_pos++;
                return new UnaryOperator(UnaryOperatorType.Minus, ParsePrimary());
            }
            if (char.IsLetter(c) || c == '_')
            {
                string name = ReadIdentifier();
                while (m_pos < m_text.Length && m_text[m_pos] == '.' && m_pos + 1 < m_text.Length && (char.IsLetter(m_text[m_pos + 1]) || m_text[m_pos + 1] == '_'))
                {
                    m_pos++;
                    name += "." + ReadIdentifier();
                }
                switch (name.ToLowerInvariant())
                {
                    case "true": return new OperandValue(true);
                    case "false": return new OperandValue(false);
                    case "null": return new OperandValue(null);
                }
                FunctionOperatorType function;
                SkipBlanks();
                if (m_pos < m_text.Length && m_text[m_pos] == '(' && Enum.TryParse(name, true, out function))
                {
                    return new FunctionOperator(function, ParseList().ToArray());
                }
                return new OperandProperty(name);
            }
            throw Error("unexpected '" + c + "'");
        }

        /// <summary>[A], [A.B] or [A].[B]: the property path "A.B".</summary>
        private string ReadPath()
        {
            StringBuilder path = new StringBuilder();
            while (true)
            {
                int end = m_text.IndexOf(']', m_pos);
                if (end < 0)
                {
                    throw Error("] is missing");
                }
                if (path.Length > 0)
                {
                    path.Append('.');
                }
                path.Append(m_text, m_pos + 1, end - m_pos - 1);
                m_pos = end + 1;
                if (m_pos + 1 >= m_text.Length || m_text[m_pos] != '.' || m_text[m_pos + 1] != '[')
                {
                    return path.ToString();
                }
                m_pos++;
            }
        }

        private string ReadQuoted(char quote, bool doubledQuoteEscapes)
        {
            StringBuilder value = new StringBuilder();
            m_pos++;
            while (true)
            {
                if (m_pos >= m_text.Length)
                {
                    throw Error(quote + " is not closed");
                }
                char c = m_text[m_pos++];
                if (c == quote)
                {
                    if (doubledQuoteEscapes && m_pos < m_text.Length && m_text[m_pos] == quote)
                    {
                        m_pos++;
                    }
                    else
                    {
                        return value.ToString();
                    }
                }
                value.Append(c);
            }
        }

        private object ReadNumber()
        {
            int start = m_pos;
            if (m_text[m_pos] == '-')
            {
                m_pos++;
            }
            while (m_pos < m_text.Length && (char.IsDigit(m_text[m_pos]) || m_text[m_pos] == '.'))
            {
                m_pos++;
            }
            string number = m_text.Substring(start, m_pos - start);
            if (number.Contains("."))
            {
                return double.Parse(number, CultureInfo.InvariantCulture);
            }
            long value = long.Parse(number, CultureInfo.InvariantCulture);
            if (value >= int.MinValue && value <= int.MaxValue)
            {
                return (int)value;
            }
            return value;
        }

        private string ReadIdentifier()
        {
            int start = m_pos;
            while (m_pos < m_text.Length && (char.IsLetterOrDigit(m_text[m_pos]) || m_text[m_pos] == '_'))
            {
                m_pos++;
            }
            return m_text.Substring(start, m_pos - start);
        }

        private void SkipBlanks()
        {
            while (m_pos < m_text.Length && char.IsWhiteSpace(m_text[m_pos]))
            {
                m_pos++;
            }
        }

        private bool PeekSymbol(string symbol)
        {
            SkipBlanks();
            return string.CompareOrdinal(m_text, m_pos, symbol, 0, symbol.Length) == 0;
        }

        private bool TakeSymbol(string symbol)
        {
            if (!PeekSymbol(symbol))
            {
                return false;
            }
            m_pos += symbol.Length;
            return true;
        }

        private bool TakeWord(string word)
        {
            SkipBlanks();
            int end = m_pos + word.Length;
            if (end > m_text.Length || string.Compare(m_text, m_pos, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) != 0)
            {
                return false;
            }
            if (end < m_text.Length && (char.IsLetterOrDigit(m_text[end]) || m_text[end] == '_'))
            {
                return false;
            }
            m_pos = end;
            return true;
        }

        private void Expect(bool found, string what)
        {
            if (!found)
            {
                throw Error(what + " expected");
            }
        }

        private CriteriaParserException Error(string message)
        {
            return new CriteriaParserException("Criteria '" + m_text + "' at " + m_pos + ": " + message);
        }
    }
}
