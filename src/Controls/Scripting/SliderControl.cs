/*
 * Pairs a numeric up-down box with a track bar so a script dialog can edit one decimal value. The
 * track bar only holds integers, so values are scaled by ten to the power DecimalPlaces between
 * the two controls. Moving the bar sets the box, and every change to the box sets the bar again
 * and raises ValueModified. Minimum, Maximum and Increment write both controls, while TheValue
 * clamps its input into range first. The IScriptControl members forward directly to the
 * UserControl's own properties.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using TelriRo;
using LanneRia.CustomControls;

namespace LanneRia.Controls.Scripting
{
   /// <summary>
   /// Implements a slider/updown UI hybrid
   /// </summary>
   public class SliderControl : CustomUserControl, TelriRo.Scripting.IScriptControl
   {
      #region Control/UI code

      /// <summary>
      /// Initializes a new instance of the <see cref="SliderControl"/> class.
      /// </summary>
      public SliderControl()
      {
         InitializeComponent();
         // The two handlers feed each other. The loop ends because assigning a value equal to the
         // current one raises no ValueChanged on either control.
         m_numericUpDown.ValueChanged += new EventHandler(m_numericUpDown_ValueChanged);
         m_trackBar.ValueChanged += new EventHandler(m_trackBar_ValueChanged);
      }

      public void SetTooltip(string tooltip)
      {
      }

      void m_trackBar_ValueChanged(object sender, EventArgs e)
      {
         // Example: with DecimalPlaces 2, a bar position of 1234 gives 12.34 in the box.
         m_numericUpDown.Value = (decimal)(m_trackBar.Value / Math.Pow(10, DecimalPlaces));
      }

      void m_numericUpDown_ValueChanged(object sender, EventArgs e)
      {
         // Example: 12.34 × 100 gives 1234. The int cast truncates, so 12.345 also maps to 1234.
         // ValueModified is raised only here, so both bar moves and typed values notify through
         // this path.
         m_trackBar.Value = (int)((new decimal(Math.Pow(10, DecimalPlaces))) * m_numericUpDown.Value);
         // Exceptions thrown by subscribers are caught and shown in a message box naming this
         // control, the message and the exception type, so they do not escape this handler.
         try
         {
            if (this.ValueModified != null)
            {
               this.ValueModified(this);
            }
         }
         catch (Exception ex)
         {
            LanneRia.Forms.CustomMessageForm.Show(String2.BuildString(
               "An exception occurred in the event handler for ",
               this.Name, Environment.NewLine,
               ex.Message, " (", ex.GetType().ToString(), ")"),
               "Event Handler Exception",
               MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
      }

#endregion

      /// <summary>
      /// Occurs when [value modified].
      /// </summary>
      public event TelriRo.Scripting.ValueModifiedDelegate ValueModified;

      /// <summary>
      /// Gets or sets the minimum.
      /// </summary>
      /// <value>The minimum.</value>
      public decimal Minimum
      {
         get
         {
            return (m_numericUpDown.Minimum);
         }
         set
         {
            m_numericUpDown.Minimum = value;
            // Scaled by the current DecimalPlaces; setting DecimalPlaces later rescales the limits.
            // Example: DecimalPlaces 1 and Minimum -5 give a bar minimum of -50.
            m_trackBar.Minimum = (int)((new decimal(Math.Pow(10, DecimalPlaces))) * value);
         }
      }

      /// <summary>
      /// Gets or sets the maximum.
      /// </summary>
      /// <value>The maximum.</value>
      public decimal Maximum
      {
         get
         {
            return (m_numericUpDown.Maximum);
         }
         set
         {
            m_numericUpDown.Maximum = value;
            // Scaled the same way as Minimum; with DecimalPlaces 2, a Maximum of 10 gives a bar
            // maximum of 1000.
            m_trackBar.Maximum = (int)((new decimal(Math.Pow(10, DecimalPlaces))) * value);
         }
      }

      public int DecimalPlaces
      {
         get
         {
            return (int)(m_numericUpDown.DecimalPlaces);
         }
         set
         {
            // The bar's limits, step and value are rescaled to the new number of decimals.
            m_numericUpDown.DecimalPlaces = value;
            decimal current = m_numericUpDown.Value;
            this.Minimum = m_numericUpDown.Minimum;
            this.Maximum = m_numericUpDown.Maximum;
            this.Increment = m_numericUpDown.Increment;
            this.TheValue = current;
         }
      }

      public decimal Increment
      {
         get
         {
            return (m_numericUpDown.Increment);
         }
         set
         {
            m_numericUpDown.Increment = value;
            // The increment is scaled like the value. With two decimals an Increment of 1 moves the
            // bar by 100; a step that would scale below 1 moves the bar by 1.
            int step = Math.Max(1, (int)((new decimal(Math.Pow(10, DecimalPlaces))) * value));
            m_trackBar.SmallChange = step;
            m_trackBar.LargeChange = step*5;
         }
      }

      #region IScriptControl implementation

      #region Generic Value knobs

      /// <summary>
      /// Gets/Sets the value of the control.
      /// </summary>
      public object TheValue
      {
         get
         {
            return m_numericUpDown.Value;
         }
         set
         {
            // Any value whose text parses as a decimal in the current culture is accepted.
            // Non-numeric text throws FormatException.
            decimal decVal = Decimal.Parse(value.ToString());
            // Out-of-range input is clamped rather than rejected. Example: with range 0 to 10,
            // "15" becomes 10.
            if (decVal < this.Minimum)
            {
               decVal = this.Minimum;
            }
            else if (decVal > this.Maximum)
            {
               decVal = this.Maximum;
            }

            m_numericUpDown.Value = decVal;
            m_trackBar.Value = (int)((new decimal(Math.Pow(10, DecimalPlaces))) * m_numericUpDown.Value);
         }
      }

      /// <summary>
      /// Gets/Sets the array of strings 
      /// </summary>
      /// <value>The items.</value>
      public string[] TheItems
      {
         get
         {
            // Neither TheItems nor TheFilter applies to a numeric slider: reads return null or an
            // empty string, and writes are ignored.
            return null;
         }
         set
         {
            ;
         }
      }

      /// <summary>
      /// Gets/Sets the file name filter for selection
      /// </summary>
      public string TheFilter
      {
         get
         {
            return ("");
         }
         set
         {
            ;
         }
      }

      #endregion

      /// <summary>
      /// Gets a value indicating whether this instance has a label.
      /// </summary>
      /// <value>
      /// <c>true</c> if this instance has label; otherwise, <c>false</c>.
      /// </value>
      public bool LabelRequired
      {
         get
         {
            // Tells the dialog builder to place a caption next to this control.
            return true;
         }
      }

      /// <summary>
      /// Gets a value indicating whether this instance can be resized.
      /// </summary>
      /// <value>
      /// <c>true</c> if this instance can resize; otherwise, <c>false</c>.
      /// </value>
      public bool AllowResize
      {
         get
         {
            return true;
         }
      }

      #region Generic IScriptControl stuff

      /// <summary>
      /// Explicit interface members forward to the Control properties. Inside them, this.Size
      /// refers to Control.Size, not the interface member, so there is no recursion.
      /// </summary>
      Size TelriRo.Scripting.IScriptControl.Size
      {
         get
         {
            return this.Size;
         }
         set
         {
            this.Size = value;
         }
      }

      Point TelriRo.Scripting.IScriptControl.Location
      {
         set
         {
            this.Location = value;
         }
         get
         {
            return this.Location;
         }
      }

      int TelriRo.Scripting.IScriptControl.TabIndex
      {
         set
         {
            this.TabIndex = value;
         }
         get
         {
            return this.TabIndex;
         }
      }

      string TelriRo.Scripting.IScriptControl.Name
      {
         get
         {
            return this.Name;
         }
         set
         {
            this.Name = value;
         }
      }

      bool TelriRo.Scripting.IScriptControl.Enabled
      {
         set
         {
            this.Enabled = value;
         }
         get
         {
            return this.Enabled;
         }
      }

      #endregion

      #endregion

      #region Component Designer generated code

      /// <summary> 
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      /// <summary> 
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         // Disposes designer components, then lets the base class release the child controls.
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }
      #region Component Designer generated code

      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.m_trackPanel = new LanneRia.CustomControls.CustomPanel();
         this.m_trackBar = new LanneRia.CustomControls.CustomTrackBar();
         this.m_numericUpDown = new LanneRia.CustomControls.CustomNumericUpDown();
         this.m_trackPanel.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDown)).BeginInit();
         this.SuspendLayout();
         // 
         // m_trackPanel
         // 
         this.m_trackPanel.Controls.Add(this.m_trackBar);
         this.m_trackPanel.Dock = System.Windows.Forms.DockStyle.Fill;
         this.m_trackPanel.Location = new System.Drawing.Point(96, 0);
         this.m_trackPanel.Name = "m_trackPanel";
         this.m_trackPanel.Size = new System.Drawing.Size(104, 24);
         this.m_trackPanel.TabIndex = 2;
         // 
         // m_trackBar
         // 
         this.m_trackBar.Dock = System.Windows.Forms.DockStyle.Fill;
         this.m_trackBar.Location = new System.Drawing.Point(0, 0);
         this.m_trackBar.Maximum = 1000000;
         this.m_trackBar.Minimum = -1000000;
         this.m_trackBar.Name = "m_trackBar";
         this.m_trackBar.Size = new System.Drawing.Size(104, 24);
         this.m_trackBar.TabIndex = 1;
         // 
         // m_numericUpDown
         // 
         this.m_numericUpDown.Dock = System.Windows.Forms.DockStyle.Left;
         this.m_numericUpDown.Location = new System.Drawing.Point(0, 0);
         this.m_numericUpDown.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
         this.m_numericUpDown.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
         this.m_numericUpDown.Name = "m_numericUpDown";
         this.m_numericUpDown.Size = new System.Drawing.Size(96, 20);
         this.m_numericUpDown.TabIndex = 0;
         // 
         // SliderControl
         // 
         this.Controls.Add(this.m_trackPanel);
         this.Controls.Add(this.m_numericUpDown);
         this.Name = "SliderControl";
         this.Size = new System.Drawing.Size(200, 24);
         this.m_trackPanel.ResumeLayout(false);
         this.m_trackPanel.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.m_numericUpDown)).EndInit();
         this.ResumeLayout(false);

      }
      #endregion

      /// <summary>
      /// The box is docked left at 96 px, and the bar fills the rest inside this panel. The
      /// designer gives both a range of ±1000000, matching at zero decimals.
      /// </summary>
      private CustomControls.CustomPanel m_trackPanel;
      private CustomControls.CustomTrackBar m_trackBar;
      private CustomControls.CustomNumericUpDown m_numericUpDown;
      #endregion
   }
}
