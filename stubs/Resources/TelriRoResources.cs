// Stand-in for the missing TelriRo library: its icon and bitmap resources. The original art is not
// available, so each name yields a blank (fully transparent) image of the size the name states.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;
using TelriRo.Drawing;

namespace TelriRo.Resources
{
    public static class TelriRoResources
    {
        private static readonly Dictionary<string, Icon> s_icons = new Dictionary<string, Icon>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, Bitmap> s_bitmaps = new Dictionary<string, Bitmap>(StringComparer.OrdinalIgnoreCase);
        private static readonly Regex s_sizePattern = new Regex(@"_(16|32|48)(?!\d)");
        private static readonly object s_lock = new object();

        // The icon of that name ("_16" in the name: 16x16, "_32": 32x32, "_48": 48x48, else 32x32).
        // The same Icon is returned for the same name.
        public static Icon GetIcon(string name)
        {
            string key = name ?? "";
            lock (s_lock)
            {
                Icon icon;
                if (!s_icons.TryGetValue(key, out icon))
                {
                    icon = IconUtils.CreateBlankIcon(SizeFromName(key));
                    s_icons.Add(key, icon);
                }
                return icon;
            }
        }

        // A new 32-bit ARGB copy of the bitmap of that name (sized as for GetIcon); callers may change it.
        public static Bitmap GetBitmap(string name)
        {
            string key = name ?? "";
            lock (s_lock)
            {
                Bitmap bitmap;
                if (!s_bitmaps.TryGetValue(key, out bitmap))
                {
                    int size = SizeFromName(key);
                    bitmap = new Bitmap(size, size, PixelFormat.Format32bppArgb);
                    s_bitmaps.Add(key, bitmap);
                }
                Bitmap copy = new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format32bppArgb);
                BitmapUtils.CopyBitmapData(bitmap, copy);
                return copy;
            }
        }

        private static int SizeFromName(string name)
        {
            Match match = s_sizePattern.Match(name);
            return match.Success ? Int32.Parse(match.Groups[1].Value) : 32;
        }
    }
}
