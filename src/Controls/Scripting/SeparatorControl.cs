/*
 * Shows a single bold, underlined label that fills the control, and lets the scripting layer
 * handle it as one of its IScriptControl inputs. The label's text is the control's value: TheValue
 * reads it directly and writes it through ToString. The range, item and filter members keep no
 * state, so their getters return fixed defaults and their setters drop what they are given. The
 * layout members pass straight through to the underlying Control.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using LanneRia.CustomControls;

namespace LanneRia.Controls.Scripting
{
	public class SeparatorControl : CustomUserControl, TelriRo.Scripting.IScriptControl
	{
		private   System.ComponentModel.IContainer components;
		private   CustomLabel                      m_textLabel;

		#region Events
		  /// <summary>
		  /// Holds the handlers added through the ValueModified event accessors; it starts empty.
		  /// </summary>
		  private TelriRo.Scripting.ValueModifiedDelegate     m_valueModified                  = null;
		#endregion


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
		  if( disposing && components != null )
		  {
			components.Dispose();
		  }
		  base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		  this.m_textLabel = new LanneRia.CustomControls.CustomLabel();
		  this.SuspendLayout();
		  // 
		  // m_textLabel
		  // 
		  this.m_textLabel.Dock = System.Windows.Forms.DockStyle.Fill;
		  this.m_textLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		  this.m_textLabel.Location = new System.Drawing.Point(0, 0);
		  this.m_textLabel.Name = "m_textLabel";
		  this.m_textLabel.Size = new System.Drawing.Size(200, 16);
		  this.m_textLabel.TabIndex = 0;
		  this.m_textLabel.Text = "label";
		  // 
		  // SeparatorControl
		  // 
		  this.Controls.Add(this.m_textLabel);
		  this.Name = "SeparatorControl";
		  this.Size = new System.Drawing.Size(200, 16);
		  this.ResumeLayout(false);

		}
		#endregion

    public SeparatorControl()
		{
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
		}

		public void SetTooltip( string tooltip )
		{
    }

    #region Direct Members
    public event TelriRo.Scripting.ValueModifiedDelegate ValueModified
    {
        // Handlers are combined under a lock on this instance, so concurrent add and remove calls
        // do not lose subscriptions.
        add { lock ( this ) { m_valueModified       += value; } }
        remove { lock ( this ) { m_valueModified       -= value; } }
    }
    
    /// <summary>
    /// A null value throws a NullReferenceException from ToString; any other object shows as its
    /// string form, e.g. 12.5m becomes "12.5".
    /// </summary>
    public  object              TheValue                              { get { return m_textLabel.Text; } set { m_textLabel.Text = value.ToString(); } }
    public  string[]            TheItems                              { get { return null; } set { } }
    public  string              TheFilter                             { get { return ""; } set { } }
    public  decimal             Minimum                               { get { return 0; } set { } }
    public  decimal             Maximum                               { get { return 0; } set { } }
    public  int                 DecimalPlaces                         { get { return 0; } set { } }
    public  decimal             Increment                             { get { return 0; } set { } }
    public  bool                LabelRequired                         { get { return false; } }

    public  bool                AllowResize                           { get { return true; } }

    /// <summary>
    /// These explicit interface members forward to the Control properties of the same name, so
    /// size, position and tab order set through IScriptControl apply to this control itself.
    /// </summary>
    System.Drawing.Size TelriRo.Scripting.IScriptControl.Size        { get { return Size; } set { Size = value; } }
    System.Drawing.Point TelriRo.Scripting.IScriptControl.Location   { get { return Location; } set { Location = value; } }
    int TelriRo.Scripting.IScriptControl.TabIndex                    { get { return TabIndex; } set { TabIndex = value; } }
    string TelriRo.Scripting.IScriptControl.Name                     { get { return Name; } set { Name = value; } }
    bool TelriRo.Scripting.IScriptControl.Enabled                    { get { return Enabled; } set { Enabled = value; } }

    #endregion
	}
}
