// Stand-in for the missing TelriRo library: small maths helpers.
using System;

namespace TelriRo
{
    public static class Math2
    {
        // Limits value to [min, max]; if max < min, min wins.
        public static int Clamp(int value, int min, int max)
        {
            return Math.Max(min, Math.Min(max, value));
        }
    }
}
