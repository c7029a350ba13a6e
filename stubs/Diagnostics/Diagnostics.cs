// Stand-in for the missing TelriRo library: Trace2 writes each trace line to
// System.Diagnostics.Trace and to every subscribed Trace2Listener.
using System;
using System.Collections;
using TelriRo.Diagnostics.Tracing;
using TelriRo.Utils;

namespace TelriRo.Diagnostics
{
    public static class Trace2
    {
        // Receives every line; a listener that throws is skipped for that line.
        public static event Trace2Listener Listener;

        public static void WriteLine(string text)
        {
            Write(TraceRouting.Trace, text);
        }

        // Writes "name = value" (strings quoted, collections as {a, b}, null as null).
        public static void WriteVar(string name, object value)
        {
            Write(TraceRouting.Trace, name + " = " + FormatValue(value));
        }

        // Writes the exception with its stack trace and inner exceptions.
        public static void WriteException(Exception exception)
        {
            Write(TraceRouting.Error, exception == null ? "null exception" : ExceptionUtils.ToString(exception, true));
        }

        private static void Write(TraceRouting routing, string text)
        {
            text = text ?? "";
            System.Diagnostics.Trace.WriteLine(text);
            Trace2Listener listeners = Listener;
            if (listeners == null)
            {
                return;
            }
            foreach (Trace2Listener listener in listeners.GetInvocationList())
            {
                try
                {
                    listener(routing, text);
                }
                catch (Exception exception)
                {
                    System.Diagnostics.Trace.WriteLine("Trace2 listener failed: " + exception.Message);
                }
            }
        }

        private static string FormatValue(object value)
        {
            if (value == null)
            {
                return "null";
            }
            if (value is string)
            {
                return "\"" + value + "\"";
            }
            IEnumerable items = value as IEnumerable;
            if (items == null)
            {
                return value.ToString();
            }
            System.Text.StringBuilder builder = new System.Text.StringBuilder("{");
            foreach (object item in items)
            {
                builder.Append(builder.Length > 1 ? ", " : "").Append(FormatValue(item));
            }
            return builder.Append("}").ToString();
        }
    }
}
