/*
 * Describes one node of a filter tree: either a rule comparing a message field with a value under
 * a condition, or an And/Or group marker. Field, Condition and Value hold the raw data that
 * CustomFilterForm edits. FieldText, ConditionText, ValueText and NodeText turn that data into
 * localized display text. For a group, NodeText gives only the group label.
 */
using System;

namespace EventSystem.Configuration
{
    public class FilterItem
    {
        private string _field;
        private FilterCondition _condition;
        private string _value;
        private FilterGroupType _groupType;

        /// <summary>
        /// The default rule is Severity not-equal "All", marked as a rule rather than a group.
        /// </summary>
        public FilterItem()
        {
            _field = "Severity";
            _condition = FilterCondition.NotEquals;
            _value = "All";
            _groupType = FilterGroupType.None;
        }

        /// <summary>
        /// Only the group type is set. Field and Value stay null, and Condition stays Equals, the
        /// enum's zero member.
        /// </summary>
        public FilterItem(FilterGroupType type)
        {
            _groupType = type;
        }

        public string Field
        {
            get
            {
                return _field;
            }
            
            set
            {
                _field = value;
            }
        }

        public FilterCondition Condition
        {
            get
            {
                return _condition;
            }


            set
            {
                _condition = value;
            }
        }

        public string Value
        {
            get
            {
                return _value;
            }


            set
            {
                _value = value;
            }
        }

        public string FieldText
        {
            get
            {
                // Falls back to the raw field when no display name exists, so a user-typed
                // attribute shows exactly as typed.
                string variableName = MessageVariables.VariableToName(_field);
                if (string.IsNullOrEmpty(variableName))
                {
                    variableName = _field;
                }

                return variableName;
            }
        }

        public string ConditionText
        {
            get
            {
                // A condition outside the five enum members yields an empty string.
                string conditionName = "";

                switch (Condition)
                {
                    case FilterCondition.Equals:
                        conditionName = Properties.Resources.filterConditionIsEqual;
                        break;
                    case FilterCondition.NotEquals:
                        conditionName = Properties.Resources.filterConditionIsNotEqual;
                        break;
                    case FilterCondition.Contains:
                        conditionName = Properties.Resources.filterConditionContains;
                        break;
                    case FilterCondition.NotContains:
                        conditionName = Properties.Resources.filterConditionDoesNotContain;
                        break;
                    case FilterCondition.Regex:
                        conditionName = Properties.Resources.filterConditionRegex;
                        break;
                }
                return conditionName;
            }
        }


        public string ValueText
        {
            get
            {
                // Only Severity values are translated. Each comma part is trimmed, and
                // Information, Warning and Error are swapped for resource text, while other parts
                // pass through. E.g. "Error,All" gives the localized error text followed by ",
                // All". Other fields return Value unchanged and untrimmed.
                if (_field == "Severity")
                {
                    string valueText = "";
                    string[] valueComponents;
                    string val;

                    valueComponents = _value.Split(',');
                    foreach (string value in valueComponents)
                    {
                        if(!string.IsNullOrEmpty(valueText))
                        {
                            valueText += ", ";
                        }

                        val = value.Trim();
                        if (val == "Information")
                        {
                            valueText += Properties.Resources.information;
                        }
                        else if (val == "Warning")
                        {
                            valueText += Properties.Resources.warning;
                        }
                        else if (val == "Error")
                        {
                            valueText += Properties.Resources.error; 
                        }
                        else
                        {
                            valueText += val;
                        }
                    }

                    return valueText;
                }
                else
                {
                    return _value;
                }
            }
        }

        public string NodeText
        {
            get
            {
                if(_groupType == FilterGroupType.AndGroup)
                {
                    return Properties.Resources.filterGroupAnd;
                }

                if(_groupType == FilterGroupType.OrGroup)
                {
                    return Properties.Resources.filterGroupOr;
                }

                // E.g. the default rule shows the Severity display name, then the not-equal text
                // inside «», then "All".
                return FieldText + " «" + ConditionText + "» " + ValueText;
            }
        }

        public FilterGroupType GroupType
        {
            get
            {
                return _groupType;
            }

            set
            {
                _groupType = value;
            }
        }


        /// <summary>
        /// The member order matches the condition combo indexes 0 to 4 in CustomFilterForm.
        /// </summary>
        public enum FilterCondition
        {
            Equals,
            NotEquals,
            Contains,
            NotContains,
            Regex
        }

        /// <summary>
        /// None marks a rule; AndGroup and OrGroup mark group nodes.
        /// </summary>
        public enum FilterGroupType
        {
            None = 0,
            AndGroup,
            OrGroup
        }
    }
}
