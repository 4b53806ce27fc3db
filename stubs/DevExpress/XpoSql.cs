// Stand-in for DevExpress XPO (see README.md): turns criteria into the WHERE text of a SELECT over a
// persistent class's table. Each value becomes a parameter of the command (@p0, @p1, ...), in the form
// its property stores it; a path through a reference ("ComputerId.ServerDescription") becomes a
// sub-select of the referred table.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.Metadata;

namespace DevExpress.Xpo
{
    internal sealed class CriteriaToSql
    {
        private readonly DbCommand m_command;
        private int m_aliases;

        public CriteriaToSql(DbCommand command)
        {
            m_command = command;
        }

        /// <summary>The condition for rows of classInfo (alias N0); "1=1" when there is none.</summary>
        public string Where(XPClassInfo classInfo, CriteriaOperator criteria)
        {
            return ReferenceEquals(criteria, null) ? "1=1" : Condition(classInfo, "N0", criteria);
        }

        private string Condition(XPClassInfo info, string alias, CriteriaOperator criteria)
        {
            GroupOperator group = criteria as GroupOperator;
            if (group != null)
            {
                if (group.Operands.Count == 0)
                {
                    return "1=1";
                }
                string separator = group.OperatorType == GroupOperatorType.And ? " AND " : " OR ";
                return "(" + string.Join(separator, group.Operands.Select(o => Condition(info, alias, o)).ToArray()) + ")";
            }
            BinaryOperator binary = criteria as BinaryOperator;
            if (binary != null)
            {
                return Comparison(info, alias, binary);
            }
            UnaryOperator unary = criteria as UnaryOperator;
            if (unary != null && unary.OperatorType == UnaryOperatorType.Not)
            {
                return "NOT (" + Condition(info, alias, unary.Operand) + ")";
            }
            if (unary != null && unary.OperatorType == UnaryOperatorType.IsNull)
            {
                return Operand(info, alias, unary.Operand, null) + " IS NULL";
            }
            FunctionOperator function = criteria as FunctionOperator;
            if (function != null)
            {
                return Function(info, alias, function);
            }
            InOperator inOperator = criteria as InOperator;
            if (inOperator != null)
            {
                if (inOperator.Operands.Count == 0)
                {
                    return "1=0";
                }
                XPMemberInfo member = Member(info, inOperator.LeftOperand);
                return Operand(info, alias, inOperator.LeftOperand, null) + " IN ("
                       + string.Join(", ", inOperator.Operands.Select(o => Operand(info, alias, o, member)).ToArray()) + ")";
            }
            BetweenOperator between = criteria as BetweenOperator;
            if (between != null)
            {
                return Condition(info, alias, GroupOperator.And(
                    new BinaryOperator(between.TestExpression, between.BeginExpression, BinaryOperatorType.GreaterOrEqual),
                    new BinaryOperator(between.TestExpression, between.EndExpression, BinaryOperatorType.LessOrEqual)));
            }
            OperandProperty property = criteria as OperandProperty;
            if (property != null)
            {
                // A bare property is a condition on a yes/no column.
                return Operand(info, alias, property, null) + " = 1";
            }
            throw new NotSupportedException("Criteria not supported as a condition: " + criteria);
        }

        private string Comparison(XPClassInfo info, string alias, BinaryOperator binary)
        {
            XPMemberInfo member = Member(info, binary.LeftOperand) ?? Member(info, binary.RightOperand);
            if (binary.OperatorType == BinaryOperatorType.Equal || binary.OperatorType == BinaryOperatorType.NotEqual)
            {
                CriteriaOperator other = IsNullValue(binary.RightOperand) ? binary.LeftOperand : IsNullValue(binary.LeftOperand) ? binary.RightOperand : null;
                if (!ReferenceEquals(other, null))
                {
                    return Operand(info, alias, other, null) + (binary.OperatorType == BinaryOperatorType.Equal ? " IS NULL" : " IS NOT NULL");
                }
            }
            string[] symbols = { "=", "<>", ">", "<", "<=", ">=", "LIKE" };
            return Operand(info, alias, binary.LeftOperand, member) + " " + symbols[(int)binary.OperatorType] + " "
                   + Operand(info, alias, binary.RightOperand, member);
        }

        private string Function(XPClassInfo info, string alias, FunctionOperator function)
        {
            switch (function.OperatorType)
            {
                case FunctionOperatorType.IsNullOrEmpty:
                    string operand = Operand(info, alias, function.Operands[0], null);
                    return "(" + operand + " IS NULL OR " + operand + " = '')";
                case FunctionOperatorType.Count:
                    return "COUNT(*)";
            }
            OperandValue value = function.Operands.Count == 2 ? function.Operands[1] as OperandValue : null;
            if (value == null)
            {
                throw new NotSupportedException(function.OperatorType + " takes a property and a value: " + function);
            }
            string text = Convert.ToString(value.Value) ?? string.Empty;
            string pattern = function.OperatorType == FunctionOperatorType.StartsWith ? text + "%"
                             : function.OperatorType == FunctionOperatorType.EndsWith ? "%" + text : "%" + text + "%";
            return Operand(info, alias, function.Operands[0], null) + " LIKE " + Parameter(pattern);
        }

        /// <summary>The SQL of an operand; a value is stored as member stores it.</summary>
        private string Operand(XPClassInfo info, string alias, CriteriaOperator operand, XPMemberInfo member)
        {
            OperandProperty property = operand as OperandProperty;
            if (property != null)
            {
                return Path(info, alias, property.PropertyName.Split('.'), 0);
            }
            OperandValue value = operand as OperandValue;
            if (value != null)
            {
                return Parameter(member != null ? member.ToStorage(value.Value) : value.Value is Enum ? (object)Convert.ToInt32(value.Value) : value.Value);
            }
            UnaryOperator unary = operand as UnaryOperator;
            if (unary != null && unary.OperatorType == UnaryOperatorType.Minus)
            {
                return "-" + Operand(info, alias, unary.Operand, member);
            }
            return "(CASE WHEN " + Condition(info, alias, operand) + " THEN 1 ELSE 0 END)";
        }

        private string Path(XPClassInfo info, string alias, string[] names, int index)
        {
            XPMemberInfo member = info.GetMember(names[index]);
            string column = alias + ".[" + member.MappingField + "]";
            if (index == names.Length - 1)
            {
                return column;
            }
            XPClassInfo reference = member.ReferenceType;
            if (reference == null)
            {
                throw new InvalidOperationException(info.ClassType.Name + "." + member.Name + " is not a reference");
            }
            string inner = "N" + (++m_aliases);
            return "(SELECT " + Path(reference, inner, names, index + 1) + " FROM [" + reference.TableName + "] " + inner
                   + " WHERE " + inner + ".[" + reference.KeyProperty.MappingField + "] = " + column + ")";
        }

        /// <summary>The last member of a property operand's path, or null for another operand.</summary>
        private static XPMemberInfo Member(XPClassInfo info, CriteriaOperator operand)
        {
            OperandProperty property = operand as OperandProperty;
            if (property == null)
            {
                return null;
            }
            XPMemberInfo member = null;
            foreach (string name in property.PropertyName.Split('.'))
            {
                member = info.GetMember(name);
                info = member.ReferenceType;
                if (info == null)
                {
                    break;
                }
            }
            return member;
        }

        private static bool IsNullValue(CriteriaOperator operand)
        {
            OperandValue value = operand as OperandValue;
            return value != null && value.Value == null;
        }

        private string Parameter(object value)
        {
            DbParameter parameter = m_command.CreateParameter();
            parameter.ParameterName = "@p" + m_command.Parameters.Count;
            parameter.Value = value ?? DBNull.Value;
            m_command.Parameters.Add(parameter);
            return parameter.ParameterName;
        }
    }
}
