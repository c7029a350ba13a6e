// Stand-in for the missing TelriRo library: ExceptionUtils formats an exception with its inner
// exceptions (and optionally the stack traces) as text.
using System;
using System.Text;

namespace TelriRo.Utils
{
    public static class ExceptionUtils
    {
        // Type and message of the exception and of each inner exception, without stack traces.
        public static string ToString(Exception exception)
        {
            return ToString(exception, false);
        }

        // One "Type: message" line per exception in the inner chain, inner ones marked "---> ";
        // with includeStackTrace each is followed by its stack trace.
        public static string ToString(Exception exception, bool includeStackTrace)
        {
            if (exception == null)
            {
                throw new ArgumentNullException("exception");
            }
            StringBuilder builder = new StringBuilder();
            int depth = 0;
            for (Exception current = exception; current != null && depth < 50; current = current.InnerException, depth++)
            {
                if (depth > 0)
                {
                    builder.AppendLine().Append("---> ");
                }
                builder.Append(current.GetType().FullName).Append(": ").Append(current.Message);
                if (includeStackTrace && !string.IsNullOrEmpty(current.StackTrace))
                {
                    builder.AppendLine().Append(current.StackTrace);
                }
            }
            return builder.ToString();
        }
    }
}
