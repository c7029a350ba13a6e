/*
 * Owner-drawn button that tracks hot, pressed and Space-held state from mouse, key and focus
 * events, and repaints on each change. OnPaint picks a gradient from that state and from the
 * colour options, which are either this instance's override or the options from
 * CustomControlManager.GetInstance(). It fills and outlines a rounded path, then shrinks the
 * client rectangle until it fits inside the path and stores the result in m_contentRect. DrawText
 * and DrawFocus read m_contentRect, so they rely on OnPaint having set it first. Mouse clicks,
 * Space and mnemonics all converge on PerformClick, which copies DialogResult to the form and
 * raises Click.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LanneRia.CustomControls
{
	/// <summary>
	/// Represents a Windows button control.
	/// </summary>
	/// <filterpriority>1</filterpriority> 
	[DefaultProperty("Text"), DefaultBindingProperty("Text"), DesignerCategory("code")]
	public class CustomButton : Control, IButtonControl, ICustomControl
	{
		#region Members

		/// <summary>
		/// Copied to the containing form's DialogResult by PerformClick.
		/// </summary>
		private DialogResult m_dialogResult;
		/// <summary>
		/// Set by NotifyDefault, which is called with true on focus gain. While set, DrawText draws
		/// the caption in bold.
		/// </summary>
		private bool m_isDefault;
		/// <summary>
		/// Mouse-over state. When not pressed, it paints both gradient ends in the lightened
		/// colour, giving a flat light face.
		/// </summary>
		private bool m_hot;
		/// <summary>
		/// Set by a left mouse press or by Space, and cleared on mouse up or Space up. It flattens
		/// the gradient, shifts the image and text by one pixel, and OnClick, OnDoubleClick and
		/// OnKeyUp all require it.
		/// </summary>
		private bool m_pressed;
		private Image m_image;
		private StringFormat m_textFormat;
		/// <summary>
		/// True while Space is held. During that time, mouse enter, leave and move leave m_hot
		/// unchanged.
		/// </summary>
		private bool m_keyPressed;
		/// <summary>
		/// Written at the end of each OnPaint and read afterwards by DrawText and DrawFocus.
		/// </summary>
		private Rectangle m_contentRect;
		/// <summary>
		/// When non-null, replaces the shared CustomControlManager options in every drawing method.
		/// </summary>
		private CustomControlOptions m_controlOptionsOverride;

		#endregion

		public CustomButton()
		{
			// UserPaint and AllPaintingInWmPaint put all drawing in OnPaintBackground and OnPaint,
			// and double buffering avoids flicker on the frequent Invalidate calls.
			this.SetStyle(ControlStyles.Selectable, true);
			this.SetStyle(ControlStyles.StandardClick, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

			this.Font = SystemFonts.DialogFont;
			// NoWrap plus centring on both axes keeps the caption on one line in the middle of
			// m_contentRect. HotkeyPrefix is chosen anew on each paint in DrawText.
			m_textFormat = new StringFormat(StringFormatFlags.NoWrap | StringFormatFlags.NoClip);
			m_textFormat.Alignment = StringAlignment.Center;
			m_textFormat.LineAlignment = StringAlignment.Center;
		}

		#region Properties

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
			}
		}

		[Category("Behavior"), Description("The dialog result produced in a modal form by clicking the button."), DefaultValue(DialogResult.None)]
		public DialogResult DialogResult
		{
			get
			{
				return m_dialogResult;
			}
			set
			{
				// Values outside the DialogResult enum, such as (DialogResult)99, are ignored and
				// the previous value stays.
				if (Enum.IsDefined(typeof(DialogResult), value))
				{
					m_dialogResult = value;
				}
			}
		}

		public void NotifyDefault(bool value)
		{
			if (m_isDefault != value)
			{
				m_isDefault = value;
			}
			// Invalidates on every call, so the bold or normal caption is redrawn even when the
			// flag did not change.
			Invalidate();
		}

		public void PerformClick()
		{
			// CanSelect is false when the button is hidden or disabled, so nothing happens then.
			if (this.CanSelect)
			{
				Form form = FindForm();
				if (form != null)
				{
					// On a modal form, setting a DialogResult other than None closes that form.
					form.DialogResult = m_dialogResult;
				}
				AccessibilityNotifyClients(AccessibleEvents.StateChange, -1);
				AccessibilityNotifyClients(AccessibleEvents.NameChange, -1);
				// Calls Control.OnClick directly, so Click is raised without this class's own
				// OnClick check on m_pressed.
				base.OnClick(EventArgs.Empty);
			}
		}

		#endregion

		#region Protected

		//preferred size
		protected override Size DefaultSize
		{
			get
			{
				// Size a new button gets before any size is assigned: 75 by 21 pixels.
				return new Size(75, 21);
			}
		}

		#endregion

		#region Implements IButtonControl

		[Browsable(false)]
		public bool IsDefault
		{
			get
			{
				return m_isDefault;
			}
		}

		#endregion

		#region New Properties

		[Browsable(false)]
		public bool UseVisualStyleBackColor
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		[Browsable(false)]
		public FlatStyle FlatStyle
		{
			get
			{
				return FlatStyle.Standard;
			}
			set
			{
			}
		}

		[Browsable(false)]
		public Image Image
		{
			get
			{
				return m_image;
			}
			set
			{
				m_image = value;
			}
		}

		#endregion

		#region public

		public CustomControlOptions ControlOptionsOverride
		{
			get
			{
				return m_controlOptionsOverride;
			}
			set
			{
				m_controlOptionsOverride = value;
			}
		}

		#endregion

		#region Overrides to handle mouse and keyboard events

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.KeyCode == Keys.Space)
			{
				m_keyPressed = true;
				// Space marks the button pressed. OnKeyUp clicks only if it is still pressed, so a
				// mouse release while Space is held clears m_pressed and cancels the keyboard
				// click.
				m_pressed = true;
			}
			this.Invalidate();
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			if (e.KeyCode == Keys.Space)
			{
				if (Enabled && m_pressed)
				{
					PerformClick();
				}
				m_keyPressed = false;
				m_pressed = false;
			}
			this.Invalidate();
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			if (!m_keyPressed)
			{
				m_hot = true;
			}
			this.Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			if (!m_keyPressed)
			{
				m_hot = false;
			}
			this.Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left)
			{
				// Taking focus on press makes this the default button, so its caption turns bold
				// before the release.
				this.Focus();
				m_pressed = true;
			}
			this.Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			// Any mouse button release clears the pressed look.
			m_pressed = false;
			this.Invalidate();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			Rectangle clientRect = new Rectangle(Point.Empty, this.Size);
			// Dragging with the left button held inside the client area shows the button pressed.
			// Any other move marks it hot, unless Space is held, in which case the method returns
			// without repainting.
			if (clientRect.Contains(e.X, e.Y) && e.Button == MouseButtons.Left)
			{
				m_pressed = true;
			}
			else if (m_keyPressed)
			{
				return;
			}
			else
			{
				m_hot = true;
			}
			this.Invalidate();
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			this.Invalidate();
			// Gaining focus marks this as the default button.
			this.NotifyDefault(true);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			this.Invalidate();
			Form form = FindForm();
			// The default flag is cleared only when the form itself holds focus after this control
			// loses it. Otherwise it stays set.
			if (form != null && form.Focused)
			{
				this.NotifyDefault(false);
			}
		}

		/// <summary>
		/// Does not call base.OnClick. Click is raised only through PerformClick, and only when the
		/// button is enabled and a press was registered.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			//must override on click to prevent double clicks from bypassing the pressed check
			if (Enabled && m_pressed)
			{
				this.Focus();
				PerformClick();
			}
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			// A double click is treated as one more click, under the same enabled and pressed
			// condition.
			if (Enabled && m_pressed)
			{
				this.Focus();
				PerformClick();
			}
		}

		protected override bool ProcessMnemonic(char charCode)
		{
			// Control.IsMnemonic matches the character after '&' in Text; for example, "&Save"
			// responds to S. This path clicks without requiring m_pressed.
			if (Control.IsMnemonic(charCode, this.Text))
			{
				PerformClick();
				return true;
			}
			return base.ProcessMnemonic(charCode);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			this.Invalidate();
		}

		#endregion

		#region Paint

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			CustomControlUtils.PaintTransparentBackground(this, pevent.Graphics, pevent.ClipRectangle);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			CustomControlManager ctrlMgr = CustomControlManager.GetInstance();
			// The per-instance override takes precedence over the shared options.
			CustomControlOptions opts = (m_controlOptionsOverride != null ? m_controlOptionsOverride : ctrlMgr.CustomControlOptions);

			Color c1;
			Color c2;
			// Precedence is disabled, then pressed, then hot, then normal. The gradient runs from
			// c2 at the top to c1 at the bottom, so normal and disabled buttons are lighter at the
			// top, and pressed and hot buttons are flat.
			if (!Enabled)
			{
				c1 = opts.ControlColor;
				c2 = ControlPaint.Light(opts.ControlColor, opts.Gradient);
			}
			else if (m_pressed)
			{
				c1 = opts.ControlColor;
				c2 = opts.ControlColor;
			}
			else if (m_hot)
			{
				c1 = ControlPaint.Light(opts.ControlColor, opts.Gradient);
				c2 = ControlPaint.Light(opts.ControlColor, opts.Gradient);
			}
			else
			{
				c1 = opts.ControlColor;
				c2 = ControlPaint.Light(opts.ControlColor, opts.Gradient);
			}

			Rectangle rect = this.ClientRectangle;
			System.Drawing.Drawing2D.GraphicsPath gp = CustomControlUtils.CreateRoundRectangle(rect, -1, -1);

			using (System.Drawing.Drawing2D.LinearGradientBrush lgb = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(0, 0), new Point(0, this.Height), c2, c1))
			{
				e.Graphics.FillPath(lgb, gp);
			}

			using (Pen p = new Pen(Color.Black))
			{
				e.Graphics.DrawPath(p, gp);
			}

			bool found = false;
			// Each pass tests the four corners and then shrinks by one pixel per side. The stored
			// rectangle therefore ends one pixel inside the first one that fit; if the fit was at
			// inset 2, m_contentRect is at inset 3. The loop also stops once width or height drops
			// below 1.
			while (!found && rect.Width >= 1 && rect.Height >= 1)
			{
				found = 
					gp.IsVisible(rect.Left, rect.Top) &&
					gp.IsVisible(rect.Right, rect.Top) &&
					gp.IsVisible(rect.Left, rect.Bottom) &&
					gp.IsVisible(rect.Right, rect.Bottom);
				rect.Inflate(-1, -1);
			}
			m_contentRect = rect;
			// The path is disposed only after the corner tests, which still need it.
			gp.Dispose();

			DrawImage(e.Graphics);
			DrawText(e.Graphics);
			DrawFocus(e.Graphics);
			
			// Called last, so Paint handlers draw on top of the custom face.
			base.OnPaint(e);
		}

		protected override void OnParentBackColorChanged(EventArgs e)
		{
			base.OnParentBackColorChanged(e);
			// Repaint so the transparent background is redrawn against the parent's new colour.
			this.Invalidate();
		}

		protected override void OnParentBackgroundImageChanged(EventArgs e)
		{
			base.OnParentBackgroundImageChanged(e);
			this.Invalidate();
		}

		#endregion

		#region Drawing helper methods

		private void DrawImage(System.Drawing.Graphics g)
		{
			if (Image == null)
			{
				return;
			}

			CustomControlManager ctrlMgr = CustomControlManager.GetInstance();
			CustomControlOptions opts = (m_controlOptionsOverride != null ? m_controlOptionsOverride : ctrlMgr.CustomControlOptions);

			// Centred on the whole control, not on m_contentRect. A 16x16 image on a 75x21 button
			// lands at (29,2), and at (30,3) while pressed.
			Point p = new Point((Size.Width - Image.Width) / 2, (Size.Height - Image.Height) / 2);
			if (m_pressed) p.Offset(1, 1);

			if (Enabled)
			{
				g.DrawImage(Image, p);
			}
			else
			{
				ControlPaint.DrawImageDisabled(g, Image, p.X, p.Y, opts.ControlColor);
			}
		}

		private void DrawText(System.Drawing.Graphics g)
		{
			CustomControlManager ctrlMgr = CustomControlManager.GetInstance();
			CustomControlOptions opts = (m_controlOptionsOverride != null ? m_controlOptionsOverride : ctrlMgr.CustomControlOptions);

			// Shows or hides the '&' underline according to the system's keyboard-cue state.
			if (this.ShowKeyboardCues)
			{
				m_textFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			}
			else
			{
				m_textFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Hide;
			}

			RectangleF rect = m_contentRect;
			if (Enabled)
			{
				if (m_pressed)
				{
					// Only the enabled caption shifts when pressed. The disabled caption below
					// always uses the unshifted rectangle.
					rect.Offset(1, 1);
				}
				using (SolidBrush b = new SolidBrush(opts.ControlTextColor))
				{
					if (m_isDefault)
					{
						// The bold font is created per paint and disposed right after drawing.
						using (Font f = new Font(this.Font, FontStyle.Bold))
						{
							g.DrawString(this.Text, f, b, rect, m_textFormat);
						}
					}
					else
					{
						g.DrawString(this.Text, this.Font, b, rect, m_textFormat);
					}
				}
			}
			else
			{
				ControlPaint.DrawStringDisabled(g, this.Text, this.Font, opts.ControlColor, rect, m_textFormat);
			}
		}

		private void DrawFocus(System.Drawing.Graphics g)
		{
			CustomControlManager ctrlMgr = CustomControlManager.GetInstance();
			CustomControlOptions opts = (m_controlOptionsOverride != null ? m_controlOptionsOverride : ctrlMgr.CustomControlOptions);

			Rectangle rect = m_contentRect;
			// Growing by one pixel undoes the final shrink in OnPaint, so the focus rectangle
			// traces the first rectangle that fit inside the rounded path.
			rect.Inflate(1, 1);
			// All three must hold: the button has focus, focus cues are shown, and it is a tab
			// stop.
			if (Focused && ShowFocusCues && TabStop)
			{
				ControlPaint.DrawFocusRectangle(g, rect, opts.ControlTextColor, opts.ControlColor);
			}
		}

		#endregion

		#region ICustomControl Members

		public void PaintSelf(Control c, PaintEventArgs e)
		{
			// Control.InvokePaint raises the Paint event on control c with the given arguments.
			InvokePaint(c, e);
		}

		public void PaintSelfBackground(Control c, PaintEventArgs e)
		{
			InvokePaintBackground(c, e);
		}

		Control ICustomControl.Parent
		{
			get
			{
				return this.Parent;
			}
			set
			{
				this.Parent = value;
			}
		}

		Point ICustomControl.Location
		{
			get
			{
				return this.Location;
			}
			set
			{
				this.Location = value;
			}
		}

		#endregion
	}
}
