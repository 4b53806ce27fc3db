// Stand-in for DevExpress XPO's metadata (see README.md): how a persistent class maps onto its table.
// A class maps onto the table its [Persistent("Table")] names (else its own name); each public property
// with a setter and without [NonPersistent] onto the column its [Persistent("Column")] names (else its
// own name); [Key] marks the key. A property whose type is persistent holds a reference: its column
// keeps the other row's key. [ValueConverter(typeof(C))] turns values to and from the stored form.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace DevExpress.Xpo
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public sealed class PersistentAttribute : Attribute
    {
        public PersistentAttribute()
        {
        }

        public PersistentAttribute(string mapTo)
        {
            MapTo = mapTo;
        }

        public string MapTo { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class NonPersistentAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class KeyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ValueConverterAttribute : Attribute
    {
        public ValueConverterAttribute(Type converterType)
        {
            Converter = (Metadata.ValueConverter)Activator.CreateInstance(converterType);
        }

        public Metadata.ValueConverter Converter { get; private set; }
    }
}

namespace DevExpress.Xpo.Metadata
{
    /// <summary>Turns a property's value into the form its column stores, and back.</summary>
    public abstract class ValueConverter
    {
        public abstract Type StorageType { get; }
        public abstract object ConvertToStorageType(object value);
        public abstract object ConvertFromStorageType(object value);
    }

    public interface IXPDictionaryProvider
    {
        XPDictionary Dictionary { get; }
    }

    /// <summary>The class infos of the persistent classes, made once per type.</summary>
    public class XPDictionary
    {
        /// <summary>
        /// Class infos sit in one static table shared by every dictionary in this stub, so each
        /// type gets a single info tied to whichever dictionary asked first; in XPO, each
        /// dictionary keeps its own class infos.
        /// </summary>
        private static readonly Dictionary<Type, XPClassInfo> s_classes = new Dictionary<Type, XPClassInfo>();

        public XPClassInfo GetClassInfo(Type classType)
        {
            lock (s_classes)
            {
                XPClassInfo info;
                if (!s_classes.TryGetValue(classType, out info))
                {
                    info = new XPClassInfo(this, classType);
                    s_classes[classType] = info;
                }
                return info;
            }
        }

        public static bool IsPersistentType(Type type)
        {
            return typeof(XPBaseObject).IsAssignableFrom(type);
        }
    }

    public class XPClassInfo
    {
        private readonly XPDictionary m_dictionary;
        private List<XPMemberInfo> m_members;

        internal XPClassInfo(XPDictionary dictionary, Type classType)
        {
            m_dictionary = dictionary;
            ClassType = classType;
            PersistentAttribute table = (PersistentAttribute)Attribute.GetCustomAttribute(classType, typeof(PersistentAttribute), true);
            TableName = table != null && table.MapTo != null ? table.MapTo : classType.Name;
        }

        public Type ClassType { get; private set; }
        public string TableName { get; private set; }
        public XPDictionary Dictionary { get { return m_dictionary; } }

        public IList<XPMemberInfo> PersistentProperties
        {
            get
            {
                lock (this)
                {
                    if (m_members == null)
                    {
                        m_members = ClassType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                            .Where(p => p.CanRead && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0
                                        && !Attribute.IsDefined(p, typeof(NonPersistentAttribute)))
                            .Select(p => new XPMemberInfo(this, p)).ToList();
                    }
                    return m_members;
                }
            }
        }

        public XPMemberInfo KeyProperty
        {
            get
            {
                XPMemberInfo key = PersistentProperties.FirstOrDefault(m => m.IsKey);
                if (key == null)
                {
                    throw new InvalidOperationException(ClassType.Name + " has no [Key] property");
                }
                return key;
            }
        }

        /// <summary>The persistent property of that name (any case), or null.</summary>
        public XPMemberInfo FindMember(string name)
        {
            return PersistentProperties.FirstOrDefault(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public XPMemberInfo GetMember(string name)
        {
            XPMemberInfo member = FindMember(name);
            if (member == null)
            {
                throw new InvalidOperationException(ClassType.Name + " has no persistent property '" + name + "'");
            }
            return member;
        }

        internal object CreateObject(Session session)
        {
            // This stub builds the object through its parameterless constructor (private ones too)
            // and sets the session afterwards, where XPO loads objects through the constructor
            // that takes a Session.
            XPBaseObject obj = (XPBaseObject)Activator.CreateInstance(ClassType, true);
            obj.SetSession(session);
            return obj;
        }
    }

    public class XPMemberInfo
    {
        private readonly PropertyInfo m_property;

        internal XPMemberInfo(XPClassInfo owner, PropertyInfo property)
        {
            Owner = owner;
            m_property = property;
            PersistentAttribute column = (PersistentAttribute)Attribute.GetCustomAttribute(property, typeof(PersistentAttribute));
            MappingField = column != null && column.MapTo != null ? column.MapTo : property.Name;
            IsKey = Attribute.IsDefined(property, typeof(KeyAttribute));
            ValueConverterAttribute converter = (ValueConverterAttribute)Attribute.GetCustomAttribute(property, typeof(ValueConverterAttribute));
            Converter = converter != null ? converter.Converter : null;
        }

        public XPClassInfo Owner { get; private set; }
        public string Name { get { return m_property.Name; } }
        public string MappingField { get; private set; }
        public Type MemberType { get { return m_property.PropertyType; } }
        public bool IsKey { get; private set; }
        public ValueConverter Converter { get; private set; }

        /// <summary>The class of the row this property refers to, or null when it holds a plain value.</summary>
        public XPClassInfo ReferenceType
        {
            get { return XPDictionary.IsPersistentType(MemberType) ? Owner.Dictionary.GetClassInfo(MemberType) : null; }
        }

        public object GetValue(object obj)
        {
            return m_property.GetValue(obj, null);
        }

        public void SetValue(object obj, object value)
        {
            m_property.SetValue(obj, value, null);
        }

        /// <summary>A value as its column stores it: a referred row as its key, through the converter, else as it is.</summary>
        public object ToStorage(object value)
        {
            XPClassInfo reference = ReferenceType;
            if (reference != null)
            {
                return value is XPBaseObject ? reference.KeyProperty.ToStorage(reference.KeyProperty.GetValue(value)) : value;
            }
            if (Converter != null && value != null && MemberType.IsInstanceOfType(value))
            {
                return Converter.ConvertToStorageType(value);
            }
            return value is Enum ? Convert.ToInt32(value, CultureInfo.InvariantCulture) : value;
        }

        /// <summary>A column's value as this plain property takes it.</summary>
        public object FromStorage(object value)
        {
            if (value == null || value is DBNull)
            {
                value = null;
            }
            if (Converter != null)
            {
                return Converter.ConvertFromStorageType(value);
            }
            Type type = Nullable.GetUnderlyingType(MemberType) ?? MemberType;
            if (value == null)
            {
                return type.IsValueType && type == MemberType ? Activator.CreateInstance(type) : null;
            }
            if (type.IsInstanceOfType(value))
            {
                return value;
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
            if (type == typeof(Guid))
            {
                return new Guid(value.ToString());
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}

namespace DevExpress.Xpo.Metadata.Helpers
{
    /// <summary>Reads a property path ("A.B") of an object through its references; null on a null link.</summary>
    public static class MemberPath
    {
        public static object GetValue(object obj, string path)
        {
            foreach (string name in path.Split('.'))
            {
                if (obj == null)
                {
                    return null;
                }
                PropertyInfo property = obj.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property == null)
                {
                    throw new InvalidOperationException(obj.GetType().Name + " has no property '" + name + "'");
                }
                obj = property.GetValue(obj, null);
            }
            return obj;
        }
    }
}
