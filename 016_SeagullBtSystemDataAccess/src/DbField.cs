using System;
using System.Collections.Generic;
using System.Globalization;

namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
    /// A typed column value. A field built with a null value (the key's int.MinValue) is null while it
    /// holds that value; any other field is null until a value is assigned. Assigning sets Original
    /// (written by INSERT and UPDATE) and Selected (used as a condition by the next statement).
    /// </summary>
    public class DbField<T> : IDbField
    {
        private readonly string m_columnName;
        private readonly bool m_bHasNullValue;
        private readonly T m_nullValue;
        private T m_val;
        private int m_flags;

        public DbField(string columnName)
        {
            m_columnName = columnName;
        }

        public DbField(string columnName, T nullValue, int flags)
        {
            m_columnName = columnName;
            m_bHasNullValue = true;
            m_nullValue = nullValue;
            m_val = nullValue;
            m_flags = flags;
        }

        public T Val
        {
            get { return m_val; }
            set
            {
                m_val = value;
                m_flags |= (int)DbFieldFlags.Original | DbFlags.Selected;
            }
        }

        public string ColumnName { get { return m_columnName; } }

        public bool IsNull
        {
            get
            {
                if (m_val == null)
                {
                    return true;
                }
                if (m_bHasNullValue)
                {
                    return EqualityComparer<T>.Default.Equals(m_val, m_nullValue);
                }
                return !Test((int)DbFieldFlags.Original);
            }
        }

        public bool IsString
        {
            get { return typeof(T) == typeof(string) || typeof(T) == typeof(Guid) || typeof(T) == typeof(DateTime); }
        }

        public bool IsUnicode { get { return typeof(T) == typeof(string); } }

        public bool Selected { get { return Test(DbFlags.Selected); } }

        public void SetValue(object value)
        {
            if (value == null || value is DBNull)
            {
                Val = m_nullValue;
            }
            else if (value is T)
            {
                Val = (T)value;
            }
            else if (typeof(T) == typeof(Guid))
            {
                byte[] bytes = value as byte[];
                Val = (T)(object)(bytes != null ? new Guid(bytes) : new Guid(value.ToString()));
            }
            else
            {
                Val = (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            }
        }

        public bool Test(int flag)
        {
            return (m_flags & flag) != 0;
        }

        public void Toggle(int flag, bool bOnOff)
        {
            m_flags = bOnOff ? (m_flags | flag) : (m_flags & ~flag);
        }

        public override string ToString()
        {
            IFormattable formattable = m_val as IFormattable;
            if (formattable != null)
            {
                return formattable.ToString(null, CultureInfo.InvariantCulture);
            }
            return m_val == null ? string.Empty : m_val.ToString();
        }
    }

    /// <summary>
    /// A bit column; its literal is 1 or 0.
    /// </summary>
    public class DbBit : DbField<bool>
    {
        public DbBit(string columnName)
            : base(columnName)
        {
        }

        public override string ToString()
        {
            return Val ? "1" : "0";
        }
    }

    /// <summary>
    /// A binary column; its literal is 0x followed by the bytes in hexadecimal.
    /// </summary>
    public class DbBlob : DbField<byte[]>
    {
        public DbBlob(string columnName)
            : base(columnName)
        {
        }

        public override string ToString()
        {
            return "0x" + (Val == null ? string.Empty : BitConverter.ToString(Val).Replace("-", string.Empty));
        }
    }
}
