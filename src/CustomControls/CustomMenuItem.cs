/*
 * Owner-draws Windows Forms menu entries with colours from shared theme options, taken from a
 * per-item override when one is set and otherwise from the global CustomControlManager instance.
 * Setting an image builds a full-colour 16 by 16 bitmap and a greyed copy ahead of time, so
 * painting only has to pick one. MeasureItem sizes each entry and stores its height in a static
 * field, which icon placement reads later. OnDrawItem then paints the background, separator, icon
 * or check mark, submenu arrow and text in that order. Top-level entries on the main menu bar are
 * handled differently throughout: they show no shortcut, their label is centred, their gradient
 * runs vertically, and the first one also paints the whole bar.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using LanneRia.Utils;
using TelriRo.Drawing;
using LanneRia.CustomControls;

namespace LanneRia.CustomControls
{
   /// <summary>
   /// Custom menu item that can hold an icon, display a separator bar, and
   /// correctly position the control on the main menu.
   /// </summary>
   public class CustomMenuItem : MenuItem
   {
      // Drawing variables
      static int s_bitmapSize = SystemInformation.SmallIconSize.Width + 5;
      /// <summary>
      /// Gap added after the icon column before the label starts; see DrawMenuText.
      /// </summary>
      static int s_spacer = 2;

      // Instance variables for icons
      private Bitmap m_bitmap;
      /// <summary>
      /// Greyed copy shown while the item is disabled. It is rebuilt together with m_bitmap each
      /// time Image is set, and both are null when Image is null.
      /// </summary>
      private Bitmap m_disabledBitmap;
      /// <summary>
      /// The image as supplied. Whether it is null decides whether OnDrawItem calls DrawImage or
      /// DrawCheckmark.
      /// </summary>
      private Image m_image;

      // Constants that determine bitmap size and stripe size
      static int BITMAP_SIZE = 16;
      /// <summary>
      /// Width of the icon column. Static initializers run in text order, so s_bitmapSize is
      /// already set here. Example: with a small-icon width of 16, s_bitmapSize is 21 and the
      /// stripe is 23.
      /// </summary>
      static int STRIPE_WIDTH = s_bitmapSize + 2;
      /// <summary>
      /// Static, so it holds the height of whichever item of any instance was measured last.
      /// GetIconOrigin uses it for vertical centring, and separators never update it.
      /// </summary>
      static int s_itemHeight; // the height of menu items

      // ControlOptions for this custom menu item
      private CustomControlOptions m_controlOptionsOverride = null;

      #region Constructors

      /// <summary>
      /// Initializes a new instance of the <see cref="CustomMenuItem"/> class.
      /// </summary>
      public CustomMenuItem()
      {
         // Request OwnerDraw and register the MeasureItem event
         this.OwnerDraw = true;
         // An owner-drawn item gets its size only from this handler, and the same handler fills
         // s_itemHeight, which icon placement depends on.
         this.MeasureItem += new MeasureItemEventHandler(this.CustomMenuItem_MeasureItem);
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="CustomMenuItem"/> class. 
      /// </summary>
      /// <param name="text">The label of the menu item.</param>
      public CustomMenuItem(string text)
         : this(text, null, Shortcut.None)
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="CustomMenuItem"/> class. 
      /// </summary>
      /// <param name="text">The label of the menu item.</param>
      /// <param name="shortcut">The shortcut of the menu item.</param>
      public CustomMenuItem(string text, Shortcut shortcut)
         : this(text, null, shortcut)
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="CustomMenuItem"/> class. 
      /// </summary>
      /// <param name="text">The label of the menu item.</param>
      /// <param name="image">The icon of the menu item.</param>
      public CustomMenuItem(string text, Image image)
         : this(text, image, Shortcut.None)
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="CustomMenuItem"/> class. 
      /// </summary>
      /// <param name="text">The label of the menu item.</param>
      /// <param name="image">The icon of the menu item.</param>
      /// <param name="shortcut">The shortcut of the menu item.</param>
      public CustomMenuItem(string text, Image image, Shortcut shortcut)
         : this()
      {
         this.Text = text;
         // Assigns through the property rather than the field so that the normal and disabled
         // bitmaps are built.
         this.Image = image;
         this.Shortcut = shortcut;
      }

      #endregion

      #region Public Properties

      /// <summary>
      /// Gets or sets the icon of this menu item.
      /// </summary>
      /// <value>The icon.</value>
      public Image Image
      {
         get
         {
            return m_image;
         }
         set
         {
            if (m_bitmap != null)
            {
               m_bitmap.Dispose();
            }
            if (m_disabledBitmap != null)
            {
               m_disabledBitmap.Dispose();
            }
            m_image = value;
            if (m_image != null)
            {
               // Note that the clone does not copy the alpha values, so draw bitmap
               // onto a new bitmap
               Bitmap clone = new Bitmap(m_image);
               // Both targets are fixed 16 by 16 ARGB bitmaps, whatever the size of the source
               // image. GetIconOrigin and GetIconBackgroundRect assume this size.
               m_bitmap = new Bitmap(BITMAP_SIZE, BITMAP_SIZE, PixelFormat.Format32bppArgb);
               BitmapUtils.CopyBitmapData(clone, m_bitmap);
               // The disabled copy comes from the same clone and is then passed to
               // CreateDisabledBitmap. m_bitmap is a separate bitmap, so the enabled icon is not
               // affected.
               m_disabledBitmap = new Bitmap(BITMAP_SIZE, BITMAP_SIZE, PixelFormat.Format32bppArgb);
               BitmapUtils.CopyBitmapData(clone, m_disabledBitmap);
               clone.Dispose();
               BitmapUtils.CreateDisabledBitmap(m_disabledBitmap, (float)64, System.Drawing.Color.Black, SystemColors.Control);
            }
            else
            {
               // Clearing both prevents a stale icon from being drawn after the image is removed.
               m_bitmap = null;
               m_disabledBitmap = null;
            }
         }
      }

      #endregion

      #region Event handlers

      /// <summary>
      /// Handles MeasureItem event.  Calculate menu item width and height with spacing.
      /// </summary>
      private void CustomMenuItem_MeasureItem(object sender, MeasureItemEventArgs e)
      {
         // Take up less vertical space if we're just a separator item
         if (Text == "-")
         {
            // A separator is exactly "-". It returns before s_itemHeight is recorded, so the
            // stored height stays that of the last normal item.
            e.ItemHeight = 3;
            e.ItemWidth = 4;
            return;
         }

         // Attach the shortcut if needed.
         string shortcutString = "";
         // Shortcut text counts towards the width only when it is both shown and set.
         if (ShowShortcut && Shortcut != Shortcut.None)
         {
            shortcutString = ShortcutUtils.ToString(Shortcut);
         }

         // The item is a top-level bar entry when its parent menu is the MainMenu itself. Parent
         // must be non-null here, which holds once the item has been added to a menu.
         bool isMainMenu = Parent == Parent.GetMainMenu();
         string shortcut = shortcutString;
         if (isMainMenu)
         {
            // Top-level entries never draw a shortcut, so it is left out of their width.
            shortcut = "";
         }

         // Calculate the menu item size including shortcut or spacers.
         int width = (int)e.Graphics.MeasureString(Text + "  " + shortcut, SystemInformation.MenuFont).Width;
         if (isMainMenu)
         {
            e.ItemHeight = SystemInformation.MenuHeight + 3;
         }
         else
         {
            e.ItemHeight = SystemInformation.MenuHeight + 1;
         }
         if (isMainMenu)
         {
            // Example: text measuring 60 px gives a bar entry 70 px wide. As a drop-down entry
            // with s_bitmapSize 21 it would be 60 + 30 + 21 = 111 px.
            e.ItemWidth = width + 10;
         }
         else
         {
            e.ItemWidth = width + 30 + s_bitmapSize;
         }

         // Record item height so we can draw stripe and image later.
         s_itemHeight = e.ItemHeight;
      }

      /// <summary>
      /// Handles DrawItem event.  Coordinates all drawing commands.
      /// </summary>
      /// <param name="e">Event args.</param>
      protected override void OnDrawItem(DrawItemEventArgs e)
      {
         // The override wins over the global options. Every drawing helper repeats this lookup, so
         // each one can run on its own.
         CustomControlOptions controlOptions = m_controlOptionsOverride != null ?
            m_controlOptionsOverride : CustomControlManager.GetInstance().CustomControlOptions;

         bool isMainMenu = Parent == Parent.GetMainMenu();

         // the first top level item fills the whole menu bar with the gradient background
         if (isMainMenu && e.Index == 0)
         {
            // Only a CustomMainMenu exposes ParentForm. The rectangle spans the form's full client
            // width, so the bar past the last entry is filled too. Index 0 does this once per
            // pass, before the entries paint over it.
            CustomMainMenu customMainMenu = Parent as CustomMainMenu;
            if (customMainMenu != null)
            {
               Rectangle rect = new Rectangle(e.Bounds.X, e.Bounds.Y, customMainMenu.ParentForm.ClientRectangle.Width, e.Bounds.Height);
               // The vertical gradient runs from a lightened menu colour at the top to the plain
               // menu colour at the bottom, with Gradient as the lighten amount.
               using (System.Drawing.Drawing2D.LinearGradientBrush b = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(0, 0), new Point(0, rect.Height),
               ControlPaint.Light(controlOptions.MenuColor, controlOptions.Gradient), controlOptions.MenuColor))
               {
                  e.Graphics.FillRectangle(b, rect);
               }
            }
         }

         // Fill the background if SELECTED, otherwise fill gradient.
         if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
         {
            Color backColor = controlOptions.MenuColor;
            // The sign of MenuLightness chooses darken or lighten, and its magnitude is the
            // amount. Example: -0.2 gives ControlPaint.Dark(MenuColor, 0.2), while 0.3 gives
            // Light(MenuColor, 0.3).
            if (controlOptions.MenuLightness < 0)
            {
               backColor = ControlPaint.Dark(backColor, Math.Abs(controlOptions.MenuLightness));
            }
            else
            {
               backColor = ControlPaint.Light(backColor, controlOptions.MenuLightness);
            }
            FillBackground(e.Graphics, e.Bounds, backColor);
         }
         else
         {
            // The last argument is true for drop-down items, so they get a left-to-right gradient
            // and bar entries a top-to-bottom one.
            FillGradientBackground(e.Graphics, e.Bounds, controlOptions.MenuColor, controlOptions.Gradient, !(Parent == Parent.GetMainMenu()));
         }

         // If this item has the separator Name then draw line.
         if (Text == "-")
         {
            DrawSeparator(e);
         }

         // Draw the Image if it exists, or draw the Checkmark if necessary
         if (m_image != null)
         {
            // An image takes precedence over the plain check mark. A checked item with an image
            // instead gets a highlighted square behind the icon in DrawImage.
            DrawImage(e);
         }
         else if (Checked)
         {
            DrawCheckmark(e);
         }

         // Draw the arrow if this is a submenu
         if (!isMainMenu && IsParent)
         {
            // The arrow is only drawn for drop-down items that have children; bar entries never
            // get one.
            DrawArrow(e);
         }

         // The text is drawn last so it sits above the background, icon and arrow.
         DrawMenuText(e);
      }

      #endregion

      #region Private Drawing Methods

      /// <summary>
      /// Draws the item's Image.  If the Image is checked, then draw the check mark too.
      /// </summary>
      private void DrawImage(DrawItemEventArgs e)
      {
         CustomControlOptions controlOptions = m_controlOptionsOverride != null ?
            m_controlOptionsOverride : CustomControlManager.GetInstance().CustomControlOptions;

         Point iconOrigin = GetIconOrigin(e.Bounds);      

         // Compute colors
         if (Checked)
         {
            // The icon area grown by one pixel on each side: 18 by 18, starting one pixel up and
            // left of the icon.
            Rectangle iconBackground = GetIconBackgroundRect(iconOrigin, ((e.State & DrawItemState.Selected) == DrawItemState.Selected));
            Rectangle fillRect = iconBackground;

            // Draw the background
            using (System.Drawing.Drawing2D.GraphicsPath path = CustomControlUtils.CreateRoundRectangle(fillRect, 0, 0))
            {
               // A zero-sized rectangle skips the fill, but the border is still drawn.
               if (fillRect.Width != 0 && fillRect.Height != 0)
               {
                  // Uses the same lightness rule as the selected background, so a checked icon's
                  // square matches the highlight colour.
                  Color backColor = controlOptions.MenuColor;
                  if (controlOptions.MenuLightness < 0)
                  {
                     backColor = ControlPaint.Dark(backColor, Math.Abs(controlOptions.MenuLightness));
                  }
                  else
                  {
                     backColor = ControlPaint.Light(backColor, controlOptions.MenuLightness);
                  }
                  using (Brush b = new SolidBrush(backColor))
                  {
                     e.Graphics.FillPath(b, path);
                  }
               }            

               // Draw the border
               using (Pen pen = new Pen(controlOptions.MenuColor))
               {
                  e.Graphics.DrawPath(pen, path);
               }
            }
         }

         // Paint image
         if (m_bitmap != null)
         {
            // A disabled item shows the greyed copy built when Image was set.
            e.Graphics.DrawImage(Enabled ? m_bitmap : m_disabledBitmap, iconOrigin);
         }
      }

      /// <summary>
      /// Draws the check mark in the menu.
      /// </summary>
      private void DrawCheckmark(DrawItemEventArgs e)
      {
         CustomControlOptions controlOptions = m_controlOptionsOverride != null ?
            m_controlOptionsOverride : CustomControlManager.GetInstance().CustomControlOptions;

         Point iconOrigin = GetIconOrigin(e.Bounds);

         // Background Rect
         Rectangle borderRect = GetIconBackgroundRect(iconOrigin, ((e.State & DrawItemState.Selected) == DrawItemState.Selected));

         // Draw a simple check mark

         Point[] plus = new Point[6];
         // The six points trace a two-pixel-thick tick. The top edge runs (3,7) to (6,10) to
         // (12,4), and the bottom edge runs back (12,6) to (6,12) to (3,9). All points stay within
         // the square.
         plus[0] = new Point(borderRect.X + 3, borderRect.Y + 7);
         plus[1] = new Point(borderRect.X + 6, borderRect.Y + 10);
         plus[2] = new Point(borderRect.X + 12, borderRect.Y + 4);
         plus[3] = new Point(borderRect.X + 12, borderRect.Y + 6);
         plus[4] = new Point(borderRect.X + 6, borderRect.Y + 12);
         plus[5] = new Point(borderRect.X + 3, borderRect.Y + 9);

         // Drawn in the menu text colour, so the tick matches the label.
         using (Brush b = new SolidBrush(controlOptions.MenuTextColor))
         {
            e.Graphics.FillPolygon(b, plus);
         }
      }

      /// <summary>
      /// Gets the background area of the icon button, including the border
      /// </summary>
      private Rectangle GetIconBackgroundRect(Point iconOrigin, bool selected)
      {
         Rectangle rect = new Rectangle(iconOrigin.X, iconOrigin.Y, BITMAP_SIZE, BITMAP_SIZE);
         // Inflate grows each side by one pixel. Example: an icon at (3,2) gives (2,1) with size
         // 18 by 18.
         rect.Inflate(1, 1);
         return rect;
      }

      /// <summary>
      /// Gets the big rectangle of the border for the icon.
      /// </summary>
      private Rectangle GetIconBorderRect(Point iconOrigin, bool selected)
      {
         // Example: a background of (2,1,18,18) becomes (1,0,19,19), and (1,0,20,20) when
         // selected.
         Rectangle rect = GetIconBackgroundRect(iconOrigin, selected);
         rect.X -= 1;
         rect.Y -= 1;
         rect.Width += 1;
         rect.Height += 1;

         // add fat border
         if (selected)
         {
            rect.Width += 1;
            rect.Height += 1;
         }

         return rect;
      }

      /// <summary>
      /// Gets the border width, which is wider if we're selected.
      /// </summary>
      /// <param name="selected">if set to <c>true</c> [selected].</param>
      /// <returns>The border width of the outer border.</returns>
      private int GetIconBorderWidth(bool selected)
      {
         // A selected item gets a two-pixel border instead of one.
         if (selected)
         {
            return 2;
         }
         else
         {
            return 1;
         }
      }

      /// <summary>
      /// Gets the upper left corner of the icon, based on menu item size.
      /// </summary>
      private Point GetIconOrigin(Rectangle menuItemBounds)
      {
         // Centres the icon in the stripe and in the recorded item height, with integer division
         // rounding down. Example: a stripe of 23 and an item height of 20 put the icon at Left+3,
         // Top+2.
         return new Point(menuItemBounds.Left + (STRIPE_WIDTH - BITMAP_SIZE) / 2,
            menuItemBounds.Top + (s_itemHeight - BITMAP_SIZE) / 2);
      }

      /// <summary>
      /// Draws the larrow for sub-menus if we are a sub-menu.
      /// </summary>
      private void DrawArrow(DrawItemEventArgs e)
      {
         CustomControlOptions controlOptions = m_controlOptionsOverride != null ?
            m_controlOptionsOverride : CustomControlManager.GetInstance().CustomControlOptions;

         // Draw the arrowhead
         using (Brush b = new SolidBrush(controlOptions.MenuTextColor))
         {
            // The arrowhead is a right-pointing triangle 4 px wide and 8 px tall, centred
            // vertically with its point 8 px short of Bounds.Width.
            Point pt = new Point(e.Bounds.Width - 10, e.Bounds.Top + e.Bounds.Height / 2);
            Point[] points = 
            {
               new Point(pt.X - 2, pt.Y - 4),
               new Point(pt.X - 2, pt.Y + 4),
               new Point(pt.X + 2, pt.Y)
            };
            e.Graphics.FillPolygon(b, points);
         }
      }

      /// <summary>
      /// Draws the menu text.
      /// </summary>
      private void DrawMenuText(DrawItemEventArgs e)
      {
         CustomControlOptions controlOptions = m_controlOptionsOverride != null ?
            m_controlOptionsOverride : CustomControlManager.GetInstance().CustomControlOptions;

         // Get label, remove the label mark (&)
         string label = Text;
         bool isMainMenu = Parent == Parent.GetMainMenu();

         // remove the & sign
         int index = label.IndexOf("&");
         if (index != -1)
         {
            label = label.Remove(index, 1);
         }

         SizeF textSizeF = e.Graphics.MeasureString(label, SystemInformation.MenuFont);
         int textWidth = (int)textSizeF.Width;
         // Bar entries centre the label in their bounds. Drop-down labels start after the icon
         // column, spacer and 3 more pixels, for example Left+26 when s_bitmapSize is 21.
         int textLeft = isMainMenu ? e.Bounds.Left + (e.Bounds.Width - textWidth) / 2 : e.Bounds.Left + s_bitmapSize + s_spacer + 3;
         int yOffset = 4;
         if (isMainMenu)
         {
            yOffset = 2;
         }

         int textTop = e.Bounds.Top + yOffset;

         // Use normal text color or Disabled Color
         Color textColor = controlOptions.MenuTextColor;
         // A disabled item always uses the system grey text colour in place of the theme text
         // colour.
         textColor = Enabled ? textColor : SystemColors.GrayText;

         using (Brush b = new SolidBrush(textColor))
         {
            // Create the format based on alignment.
            using (StringFormat format = new StringFormat())
            {
               // Draw the Menu Text and Shortcut String if one exists
               TextRenderer.DrawText(e.Graphics, label, SystemInformation.MenuFont, new Point(textLeft, textTop), textColor, TextFormatFlags.Default);

               // The shortcut is placed by measuring its width and putting its left edge that far
               // plus 10 px in from the right. Bar entries never draw one.
               if (ShowShortcut && !isMainMenu)
               {
                  string shortcut = ShortcutUtils.ToString(Shortcut);

                  int textLength = (int)e.Graphics.MeasureString(shortcut, SystemInformation.MenuFont).Width;
                  format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
                  TextRenderer.DrawText(e.Graphics, shortcut, SystemInformation.MenuFont,
                     new Point(e.Bounds.Width - textLength - 10, e.Bounds.Top + yOffset), textColor, TextFormatFlags.Right);
               }
            }
         }
      }

      /// <summary>
      /// Draws the separator.
      /// </summary>
      private void DrawSeparator(DrawItemEventArgs e)
      {
         CustomControlOptions controlOptions = m_controlOptionsOverride != null ?
            m_controlOptionsOverride : CustomControlManager.GetInstance().CustomControlOptions;
         
         // Two one-pixel lines make a two-pixel bar around the centre, inset 2 px on the left and
         // 3 px on the right. In a 3 px separator item the lines fall on Y+1 and Y+2.
         int centerY = e.Bounds.Y + e.Bounds.Height / 2;
         using (Pen p = new Pen(controlOptions.ControlTextColor))
         {
            e.Graphics.DrawLine(p, e.Bounds.X + 2, centerY, e.Bounds.X + e.Bounds.Width - 3, centerY);
            e.Graphics.DrawLine(p, e.Bounds.X + 2, centerY + 1, e.Bounds.X + e.Bounds.Width - 3, centerY + 1);
         }
      }

   #endregion
   #region Private Background Painting Code

      private static void FillGradientBackground(Graphics g, Rectangle bounds, Color backColor, float gradient, bool horizontal)
      {
         // The brush starts at the graphics origin rather than at the bounds origin.
         // LinearGradientBrush tiles by default, so the pattern repeats outside the span from 0 to
         // the width or height.
         Point end = horizontal ? new Point(bounds.Width, 0) : new Point(0, bounds.Height);
         using (System.Drawing.Drawing2D.LinearGradientBrush b = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(0, 0), end,
            ControlPaint.Light(backColor, gradient), backColor))
         {
            g.FillRectangle(b, bounds);
         }
      }

      private static void FillBackground(Graphics g, Rectangle bounds, Color backColor)
      {
         using (Brush b = new SolidBrush(backColor))
         {
            g.FillRectangle(b, bounds);
         }
      }
      
      #endregion

      /// <summary>
      /// Gets or sets the control options override.  This is mainly a hack that
      /// lets menu items draw with custom control options to facilitate drawing
      /// that is independent of the main form control options.
      /// </summary>
      /// <value>The control options override.</value>
      public CustomControlOptions ControlOptionsOverride
      {
         get
         {
            return m_controlOptionsOverride;
         }

         set
         {
            // Only stores the value. It takes effect at the next paint, and null returns the item
            // to the global options.
            m_controlOptionsOverride = value;
         }
      }
   }
}
