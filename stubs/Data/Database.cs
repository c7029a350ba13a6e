// Stand-in for the missing TelriRo library: a Hashtable saved as a "key=value" text file, one entry
// a line, that reads back to the same keys and values.
// Strings, bools, numbers, DateTime, Color and string[] come back with their type; any other value
// is saved as its ToString() text and comes back as a string, null as "". A value that needs it
// carries a type tag, e.g. "<Boolean>True", "<Color>Red", "<String[]>a;b;" (each item ends with ';'),
// "<String>" plus a quoted, \-escaped text (for text with line breaks, outer spaces or a leading '<').
// Plain values are trimmed; blank lines and lines starting with '#' are skipped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;

namespace TelriRo.Database
{
    public static class HashtableReader
    {
        // Keys are strings. strict: a line that is not key=value, an empty or repeated key, or a
        // malformed tagged value throws FormatException (naming the line); otherwise such lines are
        // skipped, a repeated key keeps its last value and a malformed tagged value stays text.
        public static Hashtable FromTextFile(string path, bool strict)
        {
            Hashtable table = new Hashtable();
            string[] lines = File.ReadAllLines(path, Encoding.UTF8);
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].Trim();
                if (line.Length == 0 || line[0] == '#')
                {
                    continue;
                }
                int equals = line.IndexOf('=');
                string key = equals > 0 ? line.Substring(0, equals).Trim() : "";
                if (key.Length == 0 || (strict && table.ContainsKey(key)))
                {
                    if (strict)
                    {
                        throw new FormatException(string.Format("{0}, line {1}: {2}", path, i + 1,
                            key.Length == 0 ? "expected key=value" : "the key '" + key + "' is repeated"));
                    }
                    continue;
                }
                string text = line.Substring(equals + 1).Trim();
                try
                {
                    table[key] = HashtableText.Parse(text);
                }
                catch (Exception exception) when (exception is FormatException || exception is OverflowException)
                {
                    if (strict)
                    {
                        throw new FormatException(string.Format("{0}, line {1}: {2}", path, i + 1, exception.Message), exception);
                    }
                    table[key] = text;
                }
            }
            return table;
        }
    }

    public static class HashtableWriter
    {
        // Writes the entries sorted by key (UTF-8), replacing the file. A key that would not read back
        // (empty, outer spaces, '=', line break, leading '#') throws ArgumentException.
        public static void WriteToTextFile(string path, Hashtable table)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }
            SortedDictionary<string, string> lines = new SortedDictionary<string, string>(StringComparer.Ordinal);
            foreach (DictionaryEntry entry in table)
            {
                string key = entry.Key.ToString();
                if (key.Length == 0 || key != key.Trim() || key.IndexOfAny(new char[] { '=', '\r', '\n' }) >= 0 || key[0] == '#')
                {
                    throw new ArgumentException("The key '" + key + "' cannot be written to a key=value file.", "table");
                }
                lines[key] = key + "=" + HashtableText.Format(entry.Value);
            }
            File.WriteAllLines(path, new List<string>(lines.Values).ToArray(), new UTF8Encoding(false));
        }
    }

    internal static class HashtableText
    {
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        public static string Format(object value)
        {
            if (value == null)
            {
                return "";
            }
            string text = value as string;
            if (text != null)
            {
                bool plain = text == text.Trim() && text.IndexOfAny(new char[] { '\r', '\n' }) < 0 && !text.StartsWith("<");
                return plain ? text : "<String>\"" + Escape(text, false) + "\"";
            }
            if (value is bool)
            {
                return "<Boolean>" + value;
            }
            if (value is int || value is long || value is decimal)
            {
                return "<" + value.GetType().Name + ">" + ((IFormattable)value).ToString(null, Invariant);
            }
            if (value is double || value is float)
            {
                return "<" + value.GetType().Name + ">" + ((IFormattable)value).ToString("R", Invariant);
            }
            if (value is DateTime)
            {
                return "<DateTime>" + ((DateTime)value).ToString("o", Invariant);
            }
            if (value is Color)
            {
                Color color = (Color)value;
                string name = color.IsEmpty ? "" : color.IsNamedColor ? color.Name : "#" + color.ToArgb().ToString("X8");
                return "<Color>" + name;
            }
            string[] items = value as string[];
            if (items != null)
            {
                StringBuilder builder = new StringBuilder("<String[]>");
                foreach (string item in items)
                {
                    builder.Append(Escape(item ?? "", true)).Append(';');
                }
                return builder.ToString();
            }
            return Format(value.ToString());
        }

        // Text without a known tag is returned as it is.
        public static object Parse(string text)
        {
            int close = text.StartsWith("<") ? text.IndexOf('>') : -1;
            string tag = close > 0 ? text.Substring(1, close - 1) : "";
            string rest = close > 0 ? text.Substring(close + 1) : "";
            switch (tag)
            {
                case "String":
                    if (rest.Length < 2 || rest[0] != '"' || rest[rest.Length - 1] != '"')
                    {
                        throw new FormatException("a <String> value must be quoted");
                    }
                    return Unescape(rest.Substring(1, rest.Length - 2));
                case "Boolean":
                    return bool.Parse(rest);
                case "Int32":
                    return int.Parse(rest, NumberStyles.Integer, Invariant);
                case "Int64":
                    return long.Parse(rest, NumberStyles.Integer, Invariant);
                case "Decimal":
                    return decimal.Parse(rest, NumberStyles.Number, Invariant);
                case "Double":
                    return double.Parse(rest, NumberStyles.Float, Invariant);
                case "Single":
                    return float.Parse(rest, NumberStyles.Float, Invariant);
                case "DateTime":
                    return DateTime.Parse(rest, Invariant, DateTimeStyles.RoundtripKind);
                case "Color":
                    if (rest.Length == 0)
                    {
                        return Color.Empty;
                    }
                    if (rest[0] == '#')
                    {
                        return Color.FromArgb(int.Parse(rest.Substring(1), NumberStyles.HexNumber, Invariant));
                    }
                    return Color.FromName(rest);
                case "String[]":
                    return SplitItems(rest);
                default:
                    return text;
            }
        }

        private static string Escape(string text, bool escapeSemicolon)
        {
            StringBuilder builder = new StringBuilder();
            foreach (char c in text)
            {
                switch (c)
                {
                    case '\\': builder.Append("\\\\"); break;
                    case '\r': builder.Append("\\r"); break;
                    case '\n': builder.Append("\\n"); break;
                    case ';': builder.Append(escapeSemicolon ? "\\;" : ";"); break;
                    default: builder.Append(c); break;
                }
            }
            return builder.ToString();
        }

        private static string Unescape(string text)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\\' && i + 1 < text.Length)
                {
                    c = text[++i];
                    builder.Append(c == 'r' ? '\r' : c == 'n' ? '\n' : c);
                }
                else
                {
                    builder.Append(c);
                }
            }
            return builder.ToString();
        }

        // Each item is terminated by an unescaped ';'.
        private static string[] SplitItems(string text)
        {
            List<string> items = new List<string>();
            int start = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\\')
                {
                    i++;
                }
                else if (text[i] == ';')
                {
                    items.Add(Unescape(text.Substring(start, i - start)));
                    start = i + 1;
                }
            }
            if (start != text.Length)
            {
                throw new FormatException("each <String[]> item must end with ';'");
            }
            return items.ToArray();
        }
    }
}
