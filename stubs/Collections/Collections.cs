// Stand-in for the missing TelriRo library: typed lists of exceptions and messages, and a
// StringCollection with case-aware search, array export and duplicate removal.
using System;
using System.Collections.Generic;

namespace TelriRo.Collections
{
    public class ExceptionCollection : List<Exception>
    {
    }

    public class MessageCollection : List<string>
    {
    }
}

namespace TelriRo.Collections.Specialized
{
    public class StringCollection2 : System.Collections.Specialized.StringCollection
    {
        public StringCollection2()
        {
        }

        // Null gives an empty collection.
        public StringCollection2(string[] values)
        {
            if (values != null)
            {
                AddRange(values);
            }
        }

        // Index of the first item equal to value (optionally ignoring case), or -1.
        public int IndexOf(string value, bool ignoreCase)
        {
            StringComparison comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            for (int i = 0; i < Count; i++)
            {
                if (string.Equals(this[i], value, comparison))
                {
                    return i;
                }
            }
            return -1;
        }

        public string[] ToArray()
        {
            string[] result = new string[Count];
            CopyTo(result, 0);
            return result;
        }

        // Keeps only the first occurrence of each (case-sensitive) value, in order.
        public void RemoveDuplicates()
        {
            HashSet<string> seen = new HashSet<string>(StringComparer.Ordinal);
            List<string> unique = new List<string>();
            bool nullSeen = false;
            foreach (string item in this)
            {
                if (item == null)
                {
                    if (!nullSeen)
                    {
                        nullSeen = true;
                        unique.Add(item);
                    }
                }
                else if (seen.Add(item))
                {
                    unique.Add(item);
                }
            }
            if (unique.Count != Count)
            {
                Clear();
                AddRange(unique.ToArray());
            }
        }
    }
}
