// Stand-in for the missing TelriRo library: thrown when a script control of a given type cannot be created.
using System;

namespace TelriRo.Scripting
{
    public class InvalidControlException : Exception
    {
        public InvalidControlException(string controlType, Exception innerException)
            : base("Invalid script control type \"" + controlType + "\".", innerException)
        {
        }
    }
}
