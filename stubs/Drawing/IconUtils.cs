// Stand-in for the missing TelriRo library: icon helpers. Builds real System.Drawing.Icon objects
// at run time (a 32-bit .ico written to memory), shrinks icons to 16x16 and loads icons from files.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace TelriRo.Drawing
{
    public static class IconUtils
    {
        private const int c_smallSize = 16;

        // Returns a 16x16 version of the icon: its own 16x16 image when it has one, else a resampled copy.
        public static Icon PreprocessSmallIcon(Icon icon)
        {
            if (icon == null)
            {
                throw new ArgumentNullException("icon");
            }
            Icon sized = new Icon(icon, c_smallSize, c_smallSize);
            if (sized.Width == c_smallSize && sized.Height == c_smallSize)
            {
                return sized;
            }
            using (Bitmap source = sized.ToBitmap())
            using (Bitmap small = new Bitmap(c_smallSize, c_smallSize, PixelFormat.Format32bppArgb))
            {
                BitmapUtils.CopyBitmapData(source, small);
                return CreateIcon(small);
            }
        }

        // The 16x16 icon of a file; a blank 16x16 icon when the file does not exist or has none.
        public static Icon GetSmallIcon(string file)
        {
            Icon icon = File.Exists(file) ? GetIconFromFile(file) : null;
            if (icon == null)
            {
                return CreateBlankIcon(c_smallSize);
            }
            return PreprocessSmallIcon(icon);
        }

        // Loads an icon from a file: an .ico file directly, an image file converted to an icon,
        // otherwise the icon the system associates with the file. Null when none can be had.
        public static Icon GetIconFromFile(string file)
        {
            if (String.IsNullOrEmpty(file) || !File.Exists(file))
            {
                return null;
            }
            try
            {
                byte[] data = File.ReadAllBytes(file);
                return new Icon(new MemoryStream(data));
            }
            catch (Exception)
            {
            }
            try
            {
                using (Bitmap image = new Bitmap(file))
                using (Bitmap bitmap = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb))
                {
                    BitmapUtils.CopyBitmapData(image, bitmap);
                    return CreateIcon(bitmap);
                }
            }
            catch (Exception)
            {
            }
            try
            {
                return Icon.ExtractAssociatedIcon(file);
            }
            catch (Exception)
            {
                return null;
            }
        }

        // A fully transparent square icon of the given size.
        internal static Icon CreateBlankIcon(int size)
        {
            using (Bitmap bitmap = new Bitmap(size, size, PixelFormat.Format32bppArgb))
            {
                return CreateIcon(bitmap);
            }
        }

        // Writes the bitmap as a one-image 32-bit .ico into memory and loads it as an Icon.
        internal static Icon CreateIcon(Bitmap bitmap)
        {
            int width = bitmap.Width;
            int height = bitmap.Height;
            int maskStride = ((width + 31) / 32) * 4;
            int pixelBytes = width * height * 4;
            int maskBytes = maskStride * height;
            byte[] pixels = new byte[pixelBytes];
            byte[] mask = new byte[maskBytes];
            for (int y = 0; y < height; y++)
            {
                int row = height - 1 - y; // DIB rows are stored bottom-up
                for (int x = 0; x < width; x++)
                {
                    Color c = bitmap.GetPixel(x, y);
                    int p = (row * width + x) * 4;
                    pixels[p] = c.B;
                    pixels[p + 1] = c.G;
                    pixels[p + 2] = c.R;
                    pixels[p + 3] = c.A;
                    if (c.A == 0)
                    {
                        mask[row * maskStride + x / 8] |= (byte)(0x80 >> (x % 8));
                    }
                }
            }

            MemoryStream stream = new MemoryStream();
            BinaryWriter w = new BinaryWriter(stream);
            // ICONDIR
            w.Write((short)0);
            w.Write((short)1);
            w.Write((short)1);
            // ICONDIRENTRY
            w.Write((byte)(width >= 256 ? 0 : width));
            w.Write((byte)(height >= 256 ? 0 : height));
            w.Write((byte)0);
            w.Write((byte)0);
            w.Write((short)1);
            w.Write((short)32);
            w.Write(40 + pixelBytes + maskBytes);
            w.Write(22);
            // BITMAPINFOHEADER (height counts the XOR image and the AND mask)
            w.Write(40);
            w.Write(width);
            w.Write(height * 2);
            w.Write((short)1);
            w.Write((short)32);
            w.Write(0);
            w.Write(pixelBytes + maskBytes);
            w.Write(0);
            w.Write(0);
            w.Write(0);
            w.Write(0);
            w.Write(pixels);
            w.Write(mask);
            w.Flush();
            stream.Position = 0;
            return new Icon(stream);
        }
    }
}
