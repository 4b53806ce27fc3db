using System;
using System.Collections.Generic;

namespace Seagull.BtSystem.Support
{
    /// <summary>One option of a command line: its name as configured (without the colon) and its value.</summary>
    public class CommandLineArg
    {
        public CommandLineArg(string configuredName, bool bTakesValue)
        {
            ConfiguredName = configuredName;
            TakesValue = bTakesValue;
        }

        public string ConfiguredName { get; private set; }
        public bool TakesValue { get; private set; }
        public bool IsAssigned { get; set; }
        public string Val { get; set; }
    }

    /// <summary>
    /// Reads options written /Name or -Name, and /Name:value for the names configured with a
    /// trailing colon; names are matched without case. Errors throw ArgumentException (ParamName:
    /// the unknown argument; ignored when permissive) or ArgumentOutOfRangeException (ParamName: the
    /// option; ActualValue: the value it should not have, empty for a missing one).
    /// </summary>
    public class CommandLineParser
    {
        private readonly bool m_bPermissive;
        private readonly Dictionary<string, CommandLineArg> m_args = new Dictionary<string, CommandLineArg>(StringComparer.OrdinalIgnoreCase);

        public CommandLineParser(bool bPermissive, string[] names)
        {
            m_bPermissive = bPermissive;
            foreach (string name in names)
            {
                bool bValue = name.EndsWith(":");
                string plain = bValue ? name.Substring(0, name.Length - 1) : name;
                m_args[plain] = new CommandLineArg(plain, bValue);
            }
        }

        public void Parse(string[] args)
        {
            foreach (string arg in args)
            {
                string text = arg.Trim();
                if (text.Length < 2 || (text[0] != '/' && text[0] != '-'))
                {
                    if (m_bPermissive)
                        continue;
                    throw new ArgumentException(arg, arg);
                }
                int colon = text.IndexOf(':');
                string name = colon < 0 ? text.Substring(1) : text.Substring(1, colon - 1);
                string value = colon < 0 ? null : text.Substring(colon + 1).Trim('"');
                CommandLineArg option;
                if (!m_args.TryGetValue(name, out option))
                {
                    if (m_bPermissive)
                        continue;
                    throw new ArgumentException(arg, arg);
                }
                if (!option.TakesValue && value != null)
                    throw new ArgumentOutOfRangeException(option.ConfiguredName, value, arg);
                option.IsAssigned = true;
                option.Val = value;
            }
        }

        /// <summary>Every option that takes a value and was given has one.</summary>
        public void Validate()
        {
            foreach (CommandLineArg option in m_args.Values)
            {
                if (option.IsAssigned && option.TakesValue && string.IsNullOrEmpty(option.Val))
                    throw new ArgumentOutOfRangeException(option.ConfiguredName, string.Empty, option.ConfiguredName);
            }
        }

        public bool IsAssigned(string name)
        {
            CommandLineArg option = Argument(name);
            return option != null && option.IsAssigned;
        }

        /// <summary>The option's value, or null when it was not given.</summary>
        public string this[string name]
        {
            get
            {
                CommandLineArg option = Argument(name);
                return option == null ? null : option.Val;
            }
        }

        /// <summary>The configured option of that name, or null when there is none.</summary>
        public CommandLineArg Argument(string name)
        {
            CommandLineArg option;
            return m_args.TryGetValue(name, out option) ? option : null;
        }
    }
}
