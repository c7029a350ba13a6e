// Stand-in for the missing TelriRo library: bitmap helpers. Copies bitmaps (with alpha, resampled
// when sizes differ) and makes disabled, greyed, contrasted and colour-replaced versions in place.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace TelriRo.Drawing
{
    public static class BitmapUtils
    {
        // A 16x16 32-bit ARGB bitmap of the icon's small image.
        public static Bitmap PreprocessSmallIcon(Icon icon)
        {
            using (Icon small = IconUtils.PreprocessSmallIcon(icon))
            using (Bitmap source = small.ToBitmap())
            {
                Bitmap result = new Bitmap(16, 16, PixelFormat.Format32bppArgb);
                CopyBitmapData(source, result);
                return result;
            }
        }

        // Copies the pixels of source, alpha included, into destination, replacing what was there.
        // When the sizes differ the source is scaled to fill the destination.
        public static void CopyBitmapData(Bitmap source, Bitmap destination)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (destination == null)
            {
                throw new ArgumentNullException("destination");
            }
            int width = destination.Width;
            int height = destination.Height;
            if (source.Width == width && source.Height == height)
            {
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        destination.SetPixel(x, y, source.GetPixel(x, y));
                    }
                }
                return;
            }
            using (Graphics g = Graphics.FromImage(destination))
            {
                g.CompositingMode = CompositingMode.SourceCopy;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.Clear(Color.Transparent);
                using (ImageAttributes attributes = new ImageAttributes())
                {
                    attributes.SetWrapMode(WrapMode.TileFlipXY); // no dark fringe at the edges
                    g.DrawImage(source, new Rectangle(0, 0, width, height), 0, 0, source.Width, source.Height,
                        GraphicsUnit.Pixel, attributes);
                }
            }
        }

        // Disabled look: each pixel's brightness is lifted by amount (0-255) and then mapped onto the
        // range from darkColor (black) to lightColor (white). Alpha is kept.
        public static void CreateDisabledBitmap(Bitmap bitmap, float amount, Color darkColor, Color lightColor)
        {
            float lift = Clamp01(amount / 255f);
            MapVisiblePixels(bitmap, c =>
            {
                float l = Luminance(c) / 255f;
                l = l + (1f - l) * lift;
                return Color.FromArgb(c.A, Lerp(darkColor.R, lightColor.R, l), Lerp(darkColor.G, lightColor.G, l), Lerp(darkColor.B, lightColor.B, l));
            });
        }

        // Scales each colour channel's distance from mid-grey by contrast (1 = unchanged, below 1 = softer).
        public static void CreateContrastedBitmap(Bitmap bitmap, float contrast)
        {
            MapVisiblePixels(bitmap, c => Color.FromArgb(c.A,
                ClampByte(128f + (c.R - 128f) * contrast),
                ClampByte(128f + (c.G - 128f) * contrast),
                ClampByte(128f + (c.B - 128f) * contrast)));
        }

        // Turns each pixel grey and lightens it towards white by amount (0-255). Alpha is kept.
        public static void CreateGreyedOutBitmap(Bitmap bitmap, int amount)
        {
            float lift = Clamp01(amount / 255f);
            MapVisiblePixels(bitmap, c =>
            {
                float l = Luminance(c);
                int grey = ClampByte(l + (255f - l) * lift);
                return Color.FromArgb(c.A, grey, grey, grey);
            });
        }

        // Replaces each pixel that is not fully transparent with map(pixel).
        private static void MapVisiblePixels(Bitmap bitmap, Func<Color, Color> map)
        {
            for (int y = 0; y < bitmap.Height; y++)
            {
                for (int x = 0; x < bitmap.Width; x++)
                {
                    Color c = bitmap.GetPixel(x, y);
                    if (c.A != 0)
                    {
                        bitmap.SetPixel(x, y, map(c));
                    }
                }
            }
        }

        // Replaces every pixel whose ARGB value equals oldColor with newColor.
        public static void ReplaceColor(Bitmap bitmap, Color oldColor, Color newColor)
        {
            int oldArgb = oldColor.ToArgb();
            Color replacement = Color.FromArgb(newColor.ToArgb());
            for (int y = 0; y < bitmap.Height; y++)
            {
                for (int x = 0; x < bitmap.Width; x++)
                {
                    if (bitmap.GetPixel(x, y).ToArgb() == oldArgb)
                    {
                        bitmap.SetPixel(x, y, replacement);
                    }
                }
            }
        }

        private static float Luminance(Color c)
        {
            return 0.299f * c.R + 0.587f * c.G + 0.114f * c.B;
        }

        private static int Lerp(int from, int to, float t)
        {
            return ClampByte(from + (to - from) * t);
        }

        private static float Clamp01(float value)
        {
            return value < 0f ? 0f : (value > 1f ? 1f : value);
        }

        private static int ClampByte(float value)
        {
            int v = (int)Math.Round(value);
            return v < 0 ? 0 : (v > 255 ? 255 : v);
        }
    }
}
