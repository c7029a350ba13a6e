// Stand-in for the missing TelriRo library: helpers for values that come from Python scripts.
using System;
using System.Collections;
using System.Collections.Generic;

namespace TelriRo.Scripting
{
    public static class PythonScriptUtils
    {
        // A tuple, list or other sequence becomes an object[] of its items; null becomes an empty
        // array; a single value (a string included) becomes a one-item array.
        public static object[] TupleAsObjectToArray(object value)
        {
            if (value == null)
            {
                return new object[0];
            }
            object[] array = value as object[];
            if (array != null)
            {
                return array;
            }
            IEnumerable sequence = value as IEnumerable;
            if (sequence == null || value is string)
            {
                return new object[] { value };
            }
            List<object> items = new List<object>();
            foreach (object item in sequence)
            {
                items.Add(item);
            }
            return items.ToArray();
        }
    }
}
