// Stand-in for the missing TelriRo library: formats a quantity with the largest unit that keeps
// the number at or above 1, e.g. 1536 bytes as "1.5 KB".
using System;
using System.Globalization;

namespace TelriRo.Units
{
    public class UnitFormatter
    {
        private readonly double m_step;
        private readonly string m_singular;
        private readonly string[] m_units;

        // units[0] is the base unit (plural), each next one is step times bigger.
        internal UnitFormatter(double step, string singular, params string[] units)
        {
            m_step = step;
            m_singular = singular;
            m_units = units;
        }

        // Whole numbers in the base unit ("0 bytes", "1 byte", "900 bytes"), otherwise one decimal
        // at most ("1 KB", "1.5 KB", "2.3 MB"), in the current culture.
        public string ToString(long value)
        {
            if (value > -m_step && value < m_step)
                return value.ToString(CultureInfo.CurrentCulture) + " " + (value == 1 || value == -1 ? m_singular : m_units[0]);

            double amount = Math.Abs((double)value);
            int unit = 0;
            while (unit < m_units.Length - 1 && Math.Round(amount, 1) >= m_step)
            {
                amount /= m_step;
                unit++;
            }

            if (value < 0)
                amount = -amount;
            return amount.ToString("0.#", CultureInfo.CurrentCulture) + " " + m_units[unit];
        }
    }
}
