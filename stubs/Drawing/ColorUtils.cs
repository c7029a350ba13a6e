// Stand-in for the missing TelriRo library: colour helpers, including the custom colours that
// the colour dialogs share for the life of the program.
using System;
using System.Drawing;

namespace TelriRo.Drawing
{
    public static class ColorUtils
    {
        // The 16 custom colours of ColorDialog (0x00BBGGRR values); white until the user picks some.
        public static int[] s_customColors = CreateDefaultCustomColors();

        // Like Color.FromArgb, but each component is clamped to 0-255 instead of throwing.
        public static Color FromArgb(int a, int r, int g, int b)
        {
            return Color.FromArgb(Clamp(a), Clamp(r), Clamp(g), Clamp(b));
        }

        private static int Clamp(int value)
        {
            return value < 0 ? 0 : (value > 255 ? 255 : value);
        }

        private static int[] CreateDefaultCustomColors()
        {
            int[] colors = new int[16];
            for (int i = 0; i < colors.Length; i++)
            {
                colors[i] = 0x00FFFFFF;
            }
            return colors;
        }
    }
}
