/*
 * Paints tool strips, menus and status strips with flat colours from a CustomControlOptions set,
 * replacing the system renderer's look for item text, backgrounds, borders, arrows, separators,
 * grips and check marks. Each override picks its options the same way: the instance's override if
 * one is set, otherwise the options currently held by the CustomControlManager singleton, read
 * again on every paint. Buttons, drop-down buttons, split buttons and overflow buttons share one
 * highlight path: a ToolBarState is chosen from the item's checked, pressed, enabled and selected
 * flags, and RenderSmall3DBorderInternal fills a rounded shape only for hot, pressed or checked
 * states. Strip, grip, separator and menu-item backgrounds go through FillGradientBackground,
 * which fades from a lightened copy of the menu colour to the menu colour itself.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace LanneRia.CustomControls
{
    /// <summary>
    /// Custom ToolStripRenderer to allow for flat button borders, and custom
    /// text colours.
    /// </summary>
    public class CustomToolStripRenderer : ToolStripSystemRenderer
    {
        /// <summary>
        /// Shared instance handed out by GetCustomToolStripRenderer; instances made with the public
        /// constructor are separate and keep their own override.
        /// </summary>
        private static CustomToolStripRenderer s_customToolStripRenderer;
        /// <summary>
        /// When null, every render method falls back to the manager singleton's options; when set,
        /// it replaces them for this renderer only.
        /// </summary>
        private CustomControlOptions m_controlOptionsOverride;

        /// <summary>
        /// Returns the <see cref="CustomToolStripRenderer"/> singleton.
        /// </summary>
        /// <returns>The <see cref="CustomToolStripRenderer"/> singleton.</returns>
        public static CustomToolStripRenderer GetCustomToolStripRenderer()
        {
            // Created lazily on the first call; later calls return the same object, so an override
            // set on it applies to every strip that uses this shared renderer.
            if (s_customToolStripRenderer == null)
            {
                s_customToolStripRenderer = new CustomToolStripRenderer();
            }
            return s_customToolStripRenderer;
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public CustomToolStripRenderer()
            : base()
        {
        }

        /// <summary>
        /// Renders the ToolStripItem text.
        /// </summary>
        /// <param name="e">The <see cref="ToolStripItemTextRenderEventArgs"/> instance containing the event data.</param>
        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            // The same override-or-manager choice is repeated in each render method below, so
            // options swapped on the manager show up on the next repaint without rebuilding the
            // renderer.
            CustomControlOptions controlOptions = (m_controlOptionsOverride != null)
                                                      ? m_controlOptionsOverride
                                                      : CustomControlManager.GetInstance().CustomControlOptions;
            Color textColor = controlOptions.MenuTextColor;
            // Disabled items ignore the configured menu text colour and always use the system gray
            // text colour.
            textColor = (e.Item.Enabled) ? textColor : SystemColors.GrayText;

            TextRenderer.DrawText(e.Graphics, e.Text, e.TextFont, e.TextRectangle, textColor,
                                  e.TextFormat);
        }

        /// <summary>
        /// Renders the ToolStripBackground for the specified ToolStripButton.
        /// </summary>
        /// <param name="e">A ToolStripItemRenderEventArgs that contains the event data.</param>
        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            // Plain buttons get no system background; only the custom highlight drawn for hot,
            // pressed or checked states.
            RenderItemInternal(e);
        }

        /// <summary>
        /// Renders the ToolStripBackground for the specified ToolStripDropDownButton.
        /// </summary>
        /// <param name="e">A ToolStripItemRenderEventArgs that contains the event data.</param>
        protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e)
        {
            // Drop-down buttons share the plain-button highlight logic, so they look the same as
            // buttons when hovered or pressed.
            RenderItemInternal(e);
        }

        /// <summary>
        /// Renders the ToolStrip grip or move handle.
        /// </summary>
        /// <param name="e">A ToolStripGripRenderEventArgs that contains the event data.</param>
        protected override void OnRenderGrip(ToolStripGripRenderEventArgs e)
        {
            // A hidden grip paints nothing, leaving the strip background in place.
            if (e.GripStyle == ToolStripGripStyle.Hidden)
            {
                return;
            }
            Graphics g = e.Graphics;
            // The fill rectangle starts at the origin and takes only the grip's size, not its
            // position.
            Rectangle r = new Rectangle(Point.Empty, e.GripBounds.Size);
            CustomControlManager manager = CustomControlManager.GetInstance();
            CustomControlOptions controlOptions = (m_controlOptionsOverride != null)
                                                      ? m_controlOptionsOverride
                                                      : manager.CustomControlOptions;
            // Passing false makes the gradient run top to bottom, from the lightened colour at the
            // top to the menu colour at the bottom.
            FillGradientBackground(g, r, controlOptions.MenuColor, controlOptions.Gradient, false);
        }

        /// <summary>
        /// Renders the ToolStripLabel background for the specified ToolStripLabel.
        /// </summary>
        /// <param name="e">A ToolStripItemRenderEventArgs that contains the event data.</param>
        protected override void OnRenderLabelBackground(ToolStripItemRenderEventArgs e)
        {
            //// Base rendering code changes the background color.  This is not desired.
        }

        /// <summary>
        /// Renders the ToolStripMenuItem background for the specified ToolStripMenuItem.
        /// </summary>
        /// <param name="e">A ToolStripItemRenderEventArgs that contains the event data.</param>
        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            CustomControlManager manager = CustomControlManager.GetInstance();
            CustomControlOptions controlOptions = (m_controlOptionsOverride != null)
                                                      ? m_controlOptionsOverride
                                                      : manager.CustomControlOptions;

            // Items that are not ToolStripMenuItem fall through and get no background at all.
            ToolStripMenuItem item = e.Item as ToolStripMenuItem;
            if (item != null)
            {
                Rectangle bounds = new Rectangle(Point.Empty, item.Size);

                // Selected or pressed items get a solid fill rather than a gradient, so the
                // highlight stands out against the gradient background.
                if (item.Selected || item.Pressed)
                {
                    // Use highlight color instead of shadow when enabled.
                    Color backColor = controlOptions.MenuColor;
                    // A negative MenuLightness darkens by its absolute value and any other value
                    // lightens; for example -0.2 gives Dark(MenuColor, 0.2) and 0.3 gives
                    // Light(MenuColor, 0.3).
                    if (controlOptions.MenuLightness < 0)
                    {
                        backColor = ControlPaint.Dark(backColor, Math.Abs(controlOptions.MenuLightness));
                    }
                    else
                    {
                        backColor = ControlPaint.Light(backColor, controlOptions.MenuLightness);
                    }

                    FillBackground(e.Graphics, bounds, backColor);
                }
                else
                {
                    // Unselected top-level items on a MenuStrip are left unpainted so the strip's
                    // own gradient shows through; inside this branch the last argument below is
                    // always true, so drop-down items get a left-to-right gradient.
                    if (!(item.Owner is MenuStrip))
                    {
                        // Fix HorizontalStackWithOverflow 
                        // RenderMenuItemBackgroundInternal paints the overflow button correctly 
                        // but disabled top level parent menu items incorrectly, fill the whole background 
                        FillGradientBackground(e.Graphics, bounds, controlOptions.MenuColor, controlOptions.Gradient, !(item.Owner is MenuStrip));
                    }
                }
            }
        }

        /// <summary>
        /// Renders the ToolStrip overflow button background.
        /// </summary>
        /// <param name="e">A ToolStripItemRenderEventArgs that contains the event data.</param>
        protected override void OnRenderOverflowButtonBackground(ToolStripItemRenderEventArgs e)
        {
            CustomControlManager manager = CustomControlManager.GetInstance();
            CustomControlOptions controlOptions = (m_controlOptionsOverride != null)
                                                      ? m_controlOptionsOverride
                                                      : manager.CustomControlOptions;
            ToolStripItem item = e.Item;
            Graphics g = e.Graphics;
            // The button's highlight border is drawn first so the arrow lands on top of it.
            RenderItemInternal(e);
            Color arrowColor = controlOptions.MenuColor;
            // DrawArrow routes to the OnRenderArrow override below, which paints with
            // MenuTextColor and does not read the colour passed here.
            DrawArrow(new ToolStripArrowRenderEventArgs(g, item, new Rectangle(Point.Empty, item.Size),
                                                        arrowColor, ArrowDirection.Down));
        }

        /// <summary>
        /// Renders the ToolStripSeparator.
        /// </summary>
        /// <param name="e">A ToolStripSeparatorRenderEventArgs that contains the event data.</param>
        protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
        {
            CustomControlManager manager = CustomControlManager.GetInstance();
            CustomControlOptions controlOptions = (m_controlOptionsOverride != null)
                                                      ? m_controlOptionsOverride
                                                      : manager.CustomControlOptions;

            // Two copies of the item's bounds are needed: one stays whole for the background fill,
            // while the other is shrunk to fit the line.
            Rectangle separatorLineRect = new Rectangle(Point.Empty, e.Item.Size);
            Rectangle rect = new Rectangle(Point.Empty, e.Item.Size);
            // The background gradient runs across a horizontal separator and down a vertical one,
            // matching the strip it sits in.
            FillGradientBackground(e.Graphics, rect, controlOptions.MenuColor, controlOptions.Gradient, !e.Vertical);

            using (Pen foreColorPen = new Pen(controlOptions.ControlTextColor))
            {
                // Each orientation draws two adjacent one-pixel lines in the control text colour
                // to make a two-pixel rule.
                if (e.Vertical)
                {
                    // |
                    if (separatorLineRect.Height >= 4)
                    {
                        // we're  going to draw a line that's two pixels wide
                        separatorLineRect.Inflate(0, -2);
                    }

                    // For a 6x20 separator, the height is trimmed to run from y=2 to y=18, and
                    // lines are drawn at x=3 and x=4.
                    int x = separatorLineRect.Width / 2;
                    e.Graphics.DrawLine(foreColorPen, x, separatorLineRect.Top, x, separatorLineRect.Bottom);
                    e.Graphics.DrawLine(foreColorPen, x + 1, separatorLineRect.Top, x + 1, separatorLineRect.Bottom);
                }
                else
                {
                    // --
                    if (separatorLineRect.Width >= 4)
                    {
                        // Separators narrower than 4 pixels keep their full width; otherwise 2
                        // pixels are cut from each end.
                        separatorLineRect.Inflate(-2, 0);
                    }

                    // For a 100x6 separator, the lines run from x=2 to x=98 at y=3 and y=4.
                    int y = separatorLineRect.Height / 2;
                    e.Graphics.DrawLine(foreColorPen, separatorLineRect.Left, y, separatorLineRect.Right, y);
                    e.Graphics.DrawLine(foreColorPen, separatorLineRect.Left, y + 1, separatorLineRect.Right, y + 1);
                }
            }
        }

        /// <summary>
        /// Renders the ToolStrip split button's background.
        /// </summary>
        /// <param name="e">A ToolStripItemRenderEventArgs that contains the event data.</param>
        protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e)
        {
            CustomControlManager manager = CustomControlManager.GetInstance();
            CustomControlOptions controlOptions = (m_controlOptionsOverride != null)
                                                      ? m_controlOptionsOverride
                                                      : manager.CustomControlOptions;

            ToolStripSplitButton item = e.Item as ToolStripSplitButton;
            Graphics g = e.Graphics;
            // The right-to-left flag is passed on to the border painter along with each state.
            bool rightToLeft = (item.RightToLeft == RightToLeft.Yes);
            Color arrowColor = controlOptions.MenuColor;
            ToolBarState state;
            // The main part's state looks only at its own pressed and selected flags.
            state = GetSplitButtonToolBarState(item, false);
            RenderSmall3DBorderInternal(g, item.ButtonBounds, state, rightToLeft);
            Rectangle dropDownButtonBounds = item.DropDownButtonBounds;
            // The drop-down part counts as pressed or hot when either part is, so hovering the
            // main button also highlights the arrow section.
            state = GetSplitButtonToolBarState(item, true);
            // The drop-down part gets a border only when it is hot or pressed; in normal and
            // disabled states only its arrow is drawn.
            switch (state)
            {
                case ToolBarState.Hot:
                case ToolBarState.Pressed:
                    RenderSmall3DBorderInternal(g, dropDownButtonBounds, state, rightToLeft);
                    break;
            }

            DrawArrow(new ToolStripArrowRenderEventArgs(g, item, dropDownButtonBounds, arrowColor,
                                                        ArrowDirection.Down));
        }

        /// <summary>
        /// Renders the ToolStrip background.
        /// </summary>
        /// <param name="e">A ToolStripRenderEventArgs that contains the event data.</param>
        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            CustomControlManager manager = CustomControlManager.GetInstance();
            CustomControlOptions controlOptions = (m_controlOptionsOverride != null)
                                                      ? m_controlOptionsOverride
                                                      : manager.CustomControlOptions;

            // Drop-downs and drop-down menus fade left to right; every other strip fades top to
            // bottom over the area being repainted.
            FillGradientBackground(e.Graphics, e.AffectedBounds, controlOptions.MenuColor,
                                   controlOptions.Gradient,
                                   (e.ToolStrip is ToolStripDropDown || e.ToolStrip is ToolStripDropDownMenu));
        }

        /// <summary>
        /// Renders the ToolStrip border.
        /// </summary>
        /// <param name="e">A ToolStripRenderEventArgs that contains the event data.</param>
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            //// Don't render a border.
        }

        /// <summary>
        /// Renders the ToolStripStatusLabel background for the specified ToolStripStatusLabel.
        /// </summary>
        /// <param name="e">A ToolStripItemRenderEventArgs that contains the event data.</param>
        protected override void OnRenderToolStripStatusLabelBackground(ToolStripItemRenderEventArgs e)
        {
            ToolStripStatusLabel item = e.Item as ToolStripStatusLabel;
            // Only a 3D border is drawn, using the label's own border style and sides; subtracting
            // one from the width and height keeps the right and bottom edges inside the item.
            ControlPaint.DrawBorder3D(e.Graphics, new Rectangle(0, 0, item.Width - 1, item.Height - 1), item.BorderStyle,
                                      (Border3DSide) item.BorderSides);
            //// Rest of base rendering changes the background color. This is not desired.
        }

        /// <summary>
        /// Renders the ToolStrip arrow glyph.
        /// </summary>
        /// <param name="e">A ToolStripArrowRenderEventArgs that contains the event data.</param>
        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
        {
            CustomControlManager manager = CustomControlManager.GetInstance();
            CustomControlOptions controlOptions = (m_controlOptionsOverride != null)
                                                      ? m_controlOptionsOverride
                                                      : manager.CustomControlOptions;
            Graphics g = e.Graphics;
            Rectangle r = e.ArrowRectangle;
            using (Brush arrowBrush = new SolidBrush(controlOptions.MenuTextColor))
            {
                // Each arrow is a small filled triangle placed around the centre of the arrow
                // rectangle.
                Point p = new Point(r.Left + r.Width/2, r.Top + r.Height/2);
                Point[] arrowPointsList = null;
                switch (e.Direction)
                {
                    // Left and right arrows are 8 pixels tall and 4 wide; up and down arrows are
                    // smaller, about 5 wide and 3 tall.
                    case ArrowDirection.Left:
                        arrowPointsList = new[] {new Point(p.X + 2, p.Y - 4), new Point(p.X + 2, p.Y + 4), new Point(p.X - 2, p.Y)};
                        break;
                    case ArrowDirection.Up:
                        arrowPointsList = new[] {new Point(p.X - 2, p.Y + 1), new Point(p.X + 3, p.Y + 1), new Point(p.X, p.Y - 2)};
                        break;
                    case ArrowDirection.Right:
                        arrowPointsList = new[] {new Point(p.X - 2, p.Y - 4), new Point(p.X - 2, p.Y + 4), new Point(p.X + 2, p.Y)};
                        break;
                    // Any direction other than left, up or right is drawn pointing down; for a
                    // 10x10 rectangle at the origin the centre is (5,5) and the points are (3,4),
                    // (8,4) and (5,7).
                    default:
                        //// down so the default case is down
                        arrowPointsList = new[] {new Point(p.X - 2, p.Y - 1), new Point(p.X + 3, p.Y - 1), new Point(p.X, p.Y + 2)};
                        break;
                }
                g.FillPolygon(arrowBrush, arrowPointsList);
            }
        }

        /// <summary>
        /// Renders the check background for the specified ToolStripItem.
        /// </summary>
        /// <param name="e">A ToolStripItemImageRenderEventArgs that contains the event data.</param>
        protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
        {
            CustomControlManager manager = CustomControlManager.GetInstance();
            CustomControlOptions controlOptions = (m_controlOptionsOverride != null)
                                                      ? m_controlOptionsOverride
                                                      : manager.CustomControlOptions;

            // use image results
            if (e.Item.Image != null)
            {
                // The highlight box extends 2 pixels past each side of the image and covers the
                // item's height minus a 1-pixel margin at the top and bottom.
                Rectangle r = new Rectangle(e.ImageRectangle.Left - 2, 1, e.ImageRectangle.Width + 4, e.Item.Height - 2);

                GraphicsPath path = CustomControlUtils.CreateRoundRectangle(r, -1, -1);
                // The fill is skipped for a zero-sized box, but the outline below is still drawn.
                if (r.Width != 0 && r.Height != 0)
                {
                    // Use highlight color instead of shadow when enabled.
                    Color backColor = controlOptions.MenuColor;
                    if (controlOptions.MenuLightness < 0)
                    {
                        backColor = ControlPaint.Dark(backColor, Math.Abs(controlOptions.MenuLightness));
                    }
                    else
                    {
                        backColor = ControlPaint.Light(backColor, controlOptions.MenuLightness);
                    }

                    using (Brush shadowBrush = new SolidBrush(backColor))
                    {
                        e.Graphics.FillPath(shadowBrush, path);
                    }
                }

                // The outline uses the plain menu colour while the fill uses the
                // lightness-adjusted one, giving the box a visible edge.
                using (Pen borderPen = new Pen(controlOptions.MenuColor))
                {
                    e.Graphics.DrawPath(borderPen, path);
                }

                path.Dispose();
            }
            else
            {
                // Items without an image get a six-point check-mark polygon drawn within the image
                // rectangle, spanning offsets 3 to 12 across and 4 to 12 down.
                Point[] arrowPoints = new[] {
                                                new Point(e.ImageRectangle.X + 3, e.ImageRectangle.Y + 7), 
                                                new Point(e.ImageRectangle.X + 6, e.ImageRectangle.Y + 10),
                                                new Point(e.ImageRectangle.X + 12, e.ImageRectangle.Y + 4), 
                                                new Point(e.ImageRectangle.X + 12, e.ImageRectangle.Y + 6),
                                                new Point(e.ImageRectangle.X + 6, e.ImageRectangle.Y + 12), 
                                                new Point(e.ImageRectangle.X + 3, e.ImageRectangle.Y + 9)
                                            };

                using (Brush paintBrush = new SolidBrush(controlOptions.MenuTextColor))
                {
                    e.Graphics.FillPolygon(paintBrush, arrowPoints);
                }
            }
        }

        #region Internal Methods

        /// <summary>
        /// A null button reports Normal. A disabled button reports Disabled before any other check,
        /// and pressed is checked before hot.
        /// </summary>
        private static ToolBarState GetSplitButtonToolBarState(ToolStripSplitButton button, bool dropDownButton)
        {
            ToolBarState state = ToolBarState.Normal;
            if (button != null)
            {
                if (!button.Enabled)
                {
                    return ToolBarState.Disabled;
                }
                if (dropDownButton)
                {
                    // For the drop-down part, pressing or hovering either half counts.
                    if (button.DropDownButtonPressed || button.ButtonPressed)
                    {
                        return ToolBarState.Pressed;
                    }
                    if (button.DropDownButtonSelected || button.ButtonSelected)
                    {
                        return ToolBarState.Hot;
                    }
                }
                else
                {
                    // For the main part, only the main button's own flags count.
                    if (button.ButtonPressed)
                    {
                        return ToolBarState.Pressed;
                    }
                    if (button.ButtonSelected)
                    {
                        state = ToolBarState.Hot;
                    }
                }
            }
            return state;
        }

        /// <summary>
        /// The gradient runs from the origin to the width or the height of the bounds, not from the
        /// bounds' location; with horizontal true and a width of 100, the lightened colour is at
        /// x=0 and backColor is at x=100.
        /// </summary>
        private static void FillGradientBackground(Graphics g, Rectangle bounds, Color backColor, float gradient,
                                                   bool horizontal)
        {
            Point endOfGradient = (horizontal) ? new Point(bounds.Width, 0) : new Point(0, bounds.Height);

            using (LinearGradientBrush gradientBrush = new LinearGradientBrush(new Point(0, 0), endOfGradient,
                                                                               ControlPaint.Light(backColor, gradient), backColor))
            {
                g.FillRectangle(gradientBrush, bounds);
            }
        }

        /// <summary>
        /// Solid fill used for selected or pressed menu items.
        /// </summary>
        private static void FillBackground(Graphics g, Rectangle bounds, Color backColor)
        {
            using (Brush backgroundBrush = new SolidBrush(backColor))
            {
                g.FillRectangle(backgroundBrush, bounds);
            }
        }

        /// <summary>
        /// Picks one state for buttons, drop-down buttons and overflow buttons, and paints the
        /// highlight across the item's whole area.
        /// </summary>
        private void RenderItemInternal(ToolStripItemRenderEventArgs e)
        {
            ToolStripItem item = e.Item;
            ToolBarState state = ToolBarState.Normal;

            // Checked takes priority, but only ToolStripButton items can be checked; other item
            // types skip straight to pressed.
            if ((item is ToolStripButton) && ((ToolStripButton) item).Checked)
            {
                state = ToolBarState.Checked;
            }
            else if (item.Pressed)
            {
                state = ToolBarState.Pressed;
            }
            else
            {
                // Selected is tested after enabled, so a disabled item under the mouse still ends
                // up Hot.
                if (!item.Enabled)
                {
                    state = ToolBarState.Disabled;
                }
                if (item.Selected)
                {
                    state = ToolBarState.Hot;
                }
            }
            RenderSmall3DBorderInternal(e.Graphics, new Rectangle(Point.Empty, item.Size), state,
                                        item.RightToLeft == RightToLeft.Yes);
        }

        /// <summary>
        /// Paints a filled, outlined rounded shape for Hot, Pressed and Checked states; Normal and
        /// Disabled leave the background untouched.
        /// </summary>
        private void RenderSmall3DBorderInternal(Graphics g, Rectangle bounds, ToolBarState state, bool rightToLeft)
        {
            if (state == ToolBarState.Hot || state == ToolBarState.Pressed || state == ToolBarState.Checked)
            {
                CustomControlManager manager = CustomControlManager.GetInstance();
                CustomControlOptions controlOptions = (m_controlOptionsOverride != null)
                                                          ? m_controlOptionsOverride
                                                          : manager.CustomControlOptions;

                // The rounded path is built from the full bounds and is disposed once it has been
                // filled and outlined.
                GraphicsPath painPath = CustomControlUtils.CreateRoundRectangle(bounds, -2, -2);

                // Use highlight color instead of shadow when enabled.
                Color backColor = controlOptions.MenuColor;
                // The same sign rule as for menu items chooses whether MenuLightness darkens or
                // lightens the fill.
                if (controlOptions.MenuLightness < 0)
                {
                    backColor = ControlPaint.Dark(backColor, Math.Abs(controlOptions.MenuLightness));
                }
                else
                {
                    backColor = ControlPaint.Light(backColor, controlOptions.MenuLightness);
                }

                using (Brush shadowBrush = new SolidBrush(backColor))
                {
                    g.FillPath(shadowBrush, painPath);
                }

                using (Pen borderPen = new Pen(controlOptions.MenuColor))
                {
                    g.DrawPath(borderPen, painPath);
                }

                painPath.Dispose();
            }
        }

        #endregion

        /// <summary>
        /// Gets or sets the control options override.
        /// </summary>
        /// <value>The control options override.</value>
        public CustomControlOptions ControlOptionsOverride
        {
            // Returns null when no override is set, in which case the manager's options are used.
            get { return m_controlOptionsOverride; }
            // Setting null restores the fallback to the manager's options; the new value takes
            // effect the next time a strip is painted.
            set { m_controlOptionsOverride = value; }
        }
    }
}
