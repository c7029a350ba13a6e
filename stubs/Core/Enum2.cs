// Stand-in for the missing TelriRo library: base class for enum-like classes. A subclass declares
// its values as public static readonly fields of its own type, each constructed with a name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace TelriRo
{
    public class Enum2
    {
        private readonly string m_name;

        protected Enum2(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            m_name = name;
        }

        public string Name
        {
            get { return m_name; }
        }

        public override string ToString()
        {
            return m_name;
        }

        // The names of the values declared by type (and its bases), in declaration order.
        public static string[] GetNames(Type type)
        {
            List<string> names = new List<string>();
            foreach (Enum2 value in GetValues(type))
            {
                names.Add(value.Name);
            }
            return names.ToArray();
        }

        // The value of type whose name matches (ignoring case); ArgumentException if none does.
        public static Enum2 Parse(Type type, string name)
        {
            foreach (Enum2 value in GetValues(type))
            {
                if (string.Equals(value.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return value;
                }
            }
            throw new ArgumentException("'" + name + "' is not a value of " + type.Name, "name");
        }

        private static List<Enum2> GetValues(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            List<Enum2> values = new List<Enum2>();
            FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            foreach (FieldInfo field in fields)
            {
                if (typeof(Enum2).IsAssignableFrom(field.FieldType))
                {
                    Enum2 value = field.GetValue(null) as Enum2;
                    if (value != null && type.IsInstanceOfType(value) && !values.Contains(value))
                    {
                        values.Add(value);
                    }
                }
            }
            return values;
        }
    }
}
