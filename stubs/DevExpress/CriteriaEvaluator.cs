// Stand-in for DevExpress.Data.Filtering.Helpers (see README.md): criteria tested against objects in
// memory, the properties read by name or path ("A.B") through the objects' references. Like takes
// % and _; texts compare without regard to case.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using DevExpress.Xpo.Metadata.Helpers;

namespace DevExpress.Data.Filtering.Helpers
{
    public class ExpressionEvaluator
    {
        private readonly CriteriaOperator m_criteria;

        public ExpressionEvaluator(CriteriaOperator criteria)
        {
            m_criteria = criteria;
        }

        /// <summary>Whether the object fits the criteria; every object fits null criteria.</summary>
        public bool Fit(object obj)
        {
            return ReferenceEquals(m_criteria, null) || IsTrue(Evaluate(m_criteria, obj));
        }

        public object Evaluate(object obj)
        {
            return Evaluate(m_criteria, obj);
        }

        public static bool AreEqual(object a, object b)
        {
            return Compare(a, b) == 0;
        }

        private static object Evaluate(CriteriaOperator criteria, object obj)
        {
            if (ReferenceEquals(criteria, null))
            {
                return null;
            }
            OperandValue value = criteria as OperandValue;
            if (value != null)
            {
                return value.Value;
            }
            OperandProperty property = criteria as OperandProperty;
            if (property != null)
            {
                return MemberPath.GetValue(obj, property.PropertyName);
            }
            GroupOperator group = criteria as GroupOperator;
            if (group != null)
            {
                return group.OperatorType == GroupOperatorType.And
                    ? group.Operands.All(o => IsTrue(Evaluate(o, obj)))
                    : group.Operands.Any(o => IsTrue(Evaluate(o, obj)));
            }
            BinaryOperator binary = criteria as BinaryOperator;
            if (binary != null)
            {
                object left = Evaluate(binary.LeftOperand, obj);
                object right = Evaluate(binary.RightOperand, obj);
                if (binary.OperatorType == BinaryOperatorType.Like)
                {
                    return left != null && right != null && Like(Convert.ToString(left, CultureInfo.InvariantCulture), Convert.ToString(right, CultureInfo.InvariantCulture));
                }
                if (binary.OperatorType == BinaryOperatorType.Equal || binary.OperatorType == BinaryOperatorType.NotEqual)
                {
                    return AreEqual(left, right) == (binary.OperatorType == BinaryOperatorType.Equal);
                }
                if (left == null || right == null)
                {
                    return false;
                }
                int order = Compare(left, right);
                switch (binary.OperatorType)
                {
                    case BinaryOperatorType.Greater: return order > 0;
                    case BinaryOperatorType.Less: return order < 0;
                    case BinaryOperatorType.GreaterOrEqual: return order >= 0;
                    // Every binary operator not matched above lands here as less-or-equal, so in
                    // this stub arithmetic operators such as Plus or Multiply give a comparison
                    // result, whereas the DevExpress evaluator computes the arithmetic value.
                    default: return order <= 0;
                }
            }
            UnaryOperator unary = criteria as UnaryOperator;
            if (unary != null)
            {
                object operand = Evaluate(unary.Operand, obj);
                switch (unary.OperatorType)
                {
                    case UnaryOperatorType.IsNull: return operand == null;
                    case UnaryOperatorType.Minus: return -Convert.ToDecimal(operand, CultureInfo.InvariantCulture);
                    default: return !IsTrue(operand);
                }
            }
            InOperator inOperator = criteria as InOperator;
            if (inOperator != null)
            {
                object left = Evaluate(inOperator.LeftOperand, obj);
                return inOperator.Operands.Any(o => AreEqual(left, Evaluate(o, obj)));
            }
            BetweenOperator between = criteria as BetweenOperator;
            if (between != null)
            {
                object test = Evaluate(between.TestExpression, obj);
                return test != null && Compare(test, Evaluate(between.BeginExpression, obj)) >= 0 && Compare(test, Evaluate(between.EndExpression, obj)) <= 0;
            }
            // Any criteria type not matched above is cast here, so aggregate or join operands
            // throw InvalidCastException in this stub, unlike DevExpress, which evaluates them
            // against collections in memory.
            FunctionOperator function = (FunctionOperator)criteria;
            string text = Convert.ToString(Evaluate(function.Operands[0], obj), CultureInfo.InvariantCulture);
            string argument = function.Operands.Count > 1 ? Convert.ToString(Evaluate(function.Operands[1], obj), CultureInfo.InvariantCulture) : null;
            switch (function.OperatorType)
            {
                case FunctionOperatorType.IsNullOrEmpty: return string.IsNullOrEmpty(text);
                case FunctionOperatorType.Contains: return text != null && text.IndexOf(argument, StringComparison.OrdinalIgnoreCase) >= 0;
                case FunctionOperatorType.StartsWith: return text != null && text.StartsWith(argument, StringComparison.OrdinalIgnoreCase);
                case FunctionOperatorType.EndsWith: return text != null && text.EndsWith(argument, StringComparison.OrdinalIgnoreCase);
                // Only four functions are handled, and any other function throws
                // NotSupportedException here, whereas the DevExpress evaluator supports many more,
                // such as Upper, Len and Iif.
                default: throw new NotSupportedException(function.ToString());
            }
        }

        private static bool IsTrue(object value)
        {
            return value is bool ? (bool)value : value != null && !(value is string) && Convert.ToDecimal(value, CultureInfo.InvariantCulture) != 0;
        }

        /// <summary>Orders two values: numbers by value (enums and bools as numbers), texts without case, others by their own order.</summary>
        private static int Compare(object a, object b)
        {
            a = KeyOf(a);
            b = KeyOf(b);
            if (a == null || b == null)
            {
                return a == null && b == null ? 0 : a == null ? -1 : 1;
            }
            if (IsNumber(a) && IsNumber(b))
            {
                return Convert.ToDecimal(a, CultureInfo.InvariantCulture).CompareTo(Convert.ToDecimal(b, CultureInfo.InvariantCulture));
            }
            if (a is string || b is string)
            {
                return string.Compare(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase);
            }
            if (a.GetType() != b.GetType() && b is IConvertible)
            {
                b = Convert.ChangeType(b, a.GetType(), CultureInfo.InvariantCulture);
            }
            return ((IComparable)a).CompareTo(b);
        }

        /// <summary>A persistent object stands for its key.</summary>
        private static object KeyOf(object value)
        {
            return value is XPBaseObject ? Dictionary.GetClassInfo(value.GetType()).KeyProperty.GetValue(value) : value;
        }

        private static readonly XPDictionary Dictionary = new XPDictionary();

        private static bool IsNumber(object value)
        {
            return value is Enum || value is bool || (value is IConvertible && Type.GetTypeCode(value.GetType()) >= TypeCode.SByte
                                                      && Type.GetTypeCode(value.GetType()) <= TypeCode.Decimal);
        }

        private static bool Like(string text, string pattern)
        {
            string regex = "^" + Regex.Escape(pattern).Replace("%", ".*").Replace("_", ".") + "$";
            return Regex.IsMatch(text, regex, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }
    }
}
