// Stand-in for the missing TelriRo library: string helpers (concatenation, emptiness, delimited
// lists, zero padding, boolean parsing, title case).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace TelriRo
{
    public static class String2
    {
        // Concatenates the parts; null parts count as empty.
        public static string BuildString(params string[] parts)
        {
            if (parts == null)
            {
                return "";
            }
            return string.Concat(parts);
        }

        // True for null or "" (whitespace is not empty).
        public static bool IsEmpty(string text)
        {
            return string.IsNullOrEmpty(text);
        }

        // Joins the values with ';', e.g. {"a","b"} -> "a;b" ("a;b;" with trailingSeparator).
        public static string ToSemicolonSeparatedString(string[] values, bool trailingSeparator)
        {
            return ToDelimeterSeparatedString(values, ';', trailingSeparator);
        }

        // Splits on ';', trims each entry and drops empty entries.
        public static string[] FromSemicolonSeparatedString(string text)
        {
            return FromSemicolonSeparatedString(text, false);
        }

        // Splits on ';' and trims each entry; empty entries are kept only when keepEmpty is true.
        public static string[] FromSemicolonSeparatedString(string text, bool keepEmpty)
        {
            List<string> result = new List<string>();
            if (text == null)
            {
                return result.ToArray();
            }
            foreach (string part in text.Split(';'))
            {
                string item = part.Trim();
                if (keepEmpty || item.Length > 0)
                {
                    result.Add(item);
                }
            }
            return result.ToArray();
        }

        // Joins the values with the delimiter; null values count as empty.
        public static string ToDelimeterSeparatedString(string[] values, char delimiter, bool trailingDelimiter)
        {
            if (values == null || values.Length == 0)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < values.Length; i++)
            {
                if (i > 0)
                {
                    sb.Append(delimiter);
                }
                sb.Append(values[i]);
            }
            if (trailingDelimiter)
            {
                sb.Append(delimiter);
            }
            return sb.ToString();
        }

        // Splits text at any of the separators, dropping empty pieces; null gives an empty array.
        public static string[] ToArray(string text, char[] separators)
        {
            if (text == null)
            {
                return new string[0];
            }
            return text.Split(separators, StringSplitOptions.RemoveEmptyEntries);
        }

        // Writes value with at least 'length' digits, e.g. (7, 2) -> "07", (-7, 3) -> "-007".
        // With truncate, longer numbers keep only their last 'length' digits: (123, 2) -> "23".
        public static string ToZeroPaddedString(int value, int length, bool truncate)
        {
            string digits = Math.Abs((long)value).ToString(CultureInfo.InvariantCulture);
            if (digits.Length < length)
            {
                digits = digits.PadLeft(length, '0');
            }
            else if (truncate && length > 0 && digits.Length > length)
            {
                digits = digits.Substring(digits.Length - length);
            }
            return value < 0 ? "-" + digits : digits;
        }

        // Accepts true/false, yes/no, y/n, on/off, checked/unchecked (any case) and numbers
        // (non-zero is true). Null, empty or anything else gives false.
        public static bool ParseBoolean(string text)
        {
            if (text == null)
            {
                return false;
            }
            string value = text.Trim().ToLowerInvariant();
            switch (value)
            {
                case "true":
                case "yes":
                case "y":
                case "on":
                case "checked":
                    return true;
                case "false":
                case "no":
                case "n":
                case "off":
                case "unchecked":
                case "":
                    return false;
            }
            double number;
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return number != 0;
            }
            return false;
        }

        // Capitalises the first letter of each word and lowers the rest: "MY-DOMAIN corp" -> "My-Domain Corp".
        public static string ToTitleCase(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            TextInfo info = CultureInfo.CurrentCulture.TextInfo;
            return info.ToTitleCase(info.ToLower(text));
        }
    }
}
