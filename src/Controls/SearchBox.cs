/*
 * Builds a search field from three docked panels: a search icon on the left, a borderless text box
 * filling the middle and a clear icon on the right. Each text change shows the clear icon only
 * while text is present and raises SearchTextModified. Pressing Enter, or releasing the mouse on
 * the clear icon, raises SearchTextFinalized. The clear icon swaps among three bitmaps derived
 * from one icon as the pointer enters, presses, moves and leaves, and Dispose releases those
 * bitmaps together with the search icon's image.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;


using TelriRo.Drawing;
using TelriRo.Resources;
using LanneRia.CustomControls;


namespace LanneRia.Controls
{

	/// <summary>
	/// A textbox specialized for searching with stylish icon for clearing.
	/// </summary>
  public class SearchBox : CustomUserControl
	{
    private System.ComponentModel.IContainer components;

  #region Events
    private SearchTextModifiedDelegate          m_searchTextModified                = null;

    public event   SearchTextModifiedDelegate          SearchTextFinalized                 = null;
  #endregion // Events

  #region Private variables
    private Bitmap					m_clearImage					= null;

    private Bitmap          m_clearImageDisabled  = null;
    private Bitmap					m_clearImageContrast	= null;
  #endregion

  #region Control variables
    private CustomTextBox   m_searchTextBox     = null;
    private CustomPictureBox m_searchIcon       = null;
    private CustomPictureBox m_clearIcon        = null;
    private CustomPanel m_searchIconPanel;
    private CustomPanel m_clearIconPanel;
    private CustomPanel m_searchTextBoxPanel;
  #endregion

    public SearchBox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

      // The plain clear image is shown while the mouse button is pressed; the two variants below
      // are built from it.
      m_clearImage  = BitmapUtils.PreprocessSmallIcon(TelriRoResources.GetIcon("close_16.ico"));

      // Each variant gets its own 16x16 ARGB bitmap filled from m_clearImage, and only that copy
      // goes to the contrast or grey call. The three clear bitmaps therefore stay separate
      // objects, which Dispose frees one by one.
      m_clearImageContrast  = new Bitmap(16, 16, PixelFormat.Format32bppArgb);
      BitmapUtils.CopyBitmapData(m_clearImage, m_clearImageContrast);
      BitmapUtils.CreateContrastedBitmap(m_clearImageContrast, 0.75f);

      m_clearImageDisabled  = new Bitmap(16, 16, PixelFormat.Format32bppArgb);
      BitmapUtils.CopyBitmapData(m_clearImage, m_clearImageDisabled);
      BitmapUtils.CreateGreyedOutBitmap(m_clearImageDisabled, 64);

     
      m_searchIcon.Image        = BitmapUtils.PreprocessSmallIcon(TelriRoResources.GetIcon("srch_16.ico"));
      // The clear icon starts greyed and hidden; the TextChanged handler makes it visible once
      // text is typed.
      m_clearIcon.Image         = m_clearImageDisabled;
      m_clearIcon.Visible       = false;


      m_searchTextBox.TextChanged     += new EventHandler(m_searchTextBox_TextChanged);
      m_searchTextBox.KeyDown         += new KeyEventHandler(m_searchTextBox_KeyDown);
      m_clearIcon.MouseEnter          += new EventHandler(m_clearIcon_MouseEnter);
      m_clearIcon.MouseLeave          += new EventHandler(m_clearIcon_MouseLeave);
      m_clearIcon.MouseMove           += new MouseEventHandler(m_clearIcon_MouseMove);
      m_clearIcon.MouseUp             += new MouseEventHandler(m_clearIcon_MouseUp);
      m_clearIcon.MouseDown           += new MouseEventHandler(m_clearIcon_MouseDown);
    }

  #region Public members
    /// <summary>
    /// Reads and writes the inner text box, so setting Text takes the same TextChanged path as
    /// typing, including the SearchTextModified event.
    /// </summary>
    public override string Text
    {
      get
      {
        return m_searchTextBox.Text;
      }

      set
      {
        m_searchTextBox.Text = value;
      }
    }
  #endregion

    #region Events
      public event   SearchTextModifiedDelegate SearchTextModified
      {
          add { lock ( this )  { m_searchTextModified 			+= value; } }
          remove { lock ( this ) { m_searchTextModified 			-= value; } }
      }
    #endregion

    #region Component Designer generated code
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing && components != null )
      {
        components.Dispose();
      }
      if( disposing )
      {
        // Images are detached from the picture boxes before they are disposed, so neither box
        // keeps a disposed bitmap. The clear icon's image is always one of the three owned clear
        // bitmaps, so here it is only set to null.
        Image searchImage = m_searchIcon.Image;
        m_searchIcon.Image = null;
        m_clearIcon.Image = null;
        if ( searchImage != null ) searchImage.Dispose();
        if ( m_clearImage != null ) m_clearImage.Dispose();
        if ( m_clearImageContrast != null ) m_clearImageContrast.Dispose();
        if ( m_clearImageDisabled != null ) m_clearImageDisabled.Dispose();
      }
      base.Dispose( disposing );
    }
    private void InitializeComponent()
    {
        this.m_searchTextBox = new LanneRia.CustomControls.CustomTextBox();
        this.m_searchIcon = new LanneRia.CustomControls.CustomPictureBox();
        this.m_clearIcon = new LanneRia.CustomControls.CustomPictureBox();
        this.m_searchIconPanel = new LanneRia.CustomControls.CustomPanel();
        this.m_clearIconPanel = new LanneRia.CustomControls.CustomPanel();
        this.m_searchTextBoxPanel = new LanneRia.CustomControls.CustomPanel();
        ((System.ComponentModel.ISupportInitialize)(this.m_searchIcon)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.m_clearIcon)).BeginInit();
        this.m_searchIconPanel.SuspendLayout();
        this.m_clearIconPanel.SuspendLayout();
        this.m_searchTextBoxPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // m_searchTextBox
        // 
        this.m_searchTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.m_searchTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.m_searchTextBox.DrawBorder = false;
        this.m_searchTextBox.Location = new System.Drawing.Point(2, 2);
        this.m_searchTextBox.Name = "m_searchTextBox";
        this.m_searchTextBox.Size = new System.Drawing.Size(139, 13);
        this.m_searchTextBox.TabIndex = 0;
        // 
        // m_searchIcon
        // 
        this.m_searchIcon.Location = new System.Drawing.Point(1, 1);
        this.m_searchIcon.Name = "m_searchIcon";
        this.m_searchIcon.Size = new System.Drawing.Size(18, 18);
        this.m_searchIcon.TabIndex = 1;
        this.m_searchIcon.TabStop = false;
        // 
        // m_clearIcon
        // 
        this.m_clearIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.m_clearIcon.Location = new System.Drawing.Point(1, 1);
        this.m_clearIcon.Name = "m_clearIcon";
        this.m_clearIcon.Size = new System.Drawing.Size(18, 18);
        this.m_clearIcon.TabIndex = 2;
        this.m_clearIcon.TabStop = false;
        // 
        // m_searchIconPanel
        // 
        this.m_searchIconPanel.Controls.Add(this.m_searchIcon);
        this.m_searchIconPanel.Dock = System.Windows.Forms.DockStyle.Left;
        this.m_searchIconPanel.Location = new System.Drawing.Point(0, 0);
        this.m_searchIconPanel.Name = "m_searchIconPanel";
        this.m_searchIconPanel.Size = new System.Drawing.Size(20, 19);
        this.m_searchIconPanel.TabIndex = 3;
        this.m_searchIconPanel.UseWindowBackColor = true;
        // 
        // m_clearIconPanel
        // 
        this.m_clearIconPanel.Controls.Add(this.m_clearIcon);
        this.m_clearIconPanel.Dock = System.Windows.Forms.DockStyle.Right;
        this.m_clearIconPanel.Location = new System.Drawing.Point(161, 0);
        this.m_clearIconPanel.Name = "m_clearIconPanel";
        this.m_clearIconPanel.Size = new System.Drawing.Size(20, 19);
        this.m_clearIconPanel.TabIndex = 4;
        this.m_clearIconPanel.UseWindowBackColor = true;
        // 
        // m_searchTextBoxPanel
        // 
        this.m_searchTextBoxPanel.Controls.Add(this.m_searchTextBox);
        this.m_searchTextBoxPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.m_searchTextBoxPanel.Location = new System.Drawing.Point(20, 0);
        this.m_searchTextBoxPanel.Name = "m_searchTextBoxPanel";
        this.m_searchTextBoxPanel.Size = new System.Drawing.Size(141, 19);
        this.m_searchTextBoxPanel.TabIndex = 5;
        this.m_searchTextBoxPanel.UseWindowBackColor = true;
        // 
        // SearchBox
        // 
        this.Controls.Add(this.m_searchTextBoxPanel);
        this.Controls.Add(this.m_clearIconPanel);
        this.Controls.Add(this.m_searchIconPanel);
        this.Name = "SearchBox";
        this.Size = new System.Drawing.Size(181, 19);
        ((System.ComponentModel.ISupportInitialize)(this.m_searchIcon)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.m_clearIcon)).EndInit();
        this.m_searchIconPanel.ResumeLayout(false);
        this.m_clearIconPanel.ResumeLayout(false);
        this.m_searchTextBoxPanel.ResumeLayout(false);
        this.m_searchTextBoxPanel.PerformLayout();
        this.ResumeLayout(false);

    }
    #endregion

    private void    m_searchTextBox_TextChanged( object sender, EventArgs e )
    {
      m_clearIcon.Visible = m_searchTextBox.Text.Length > 0;

      if ( m_searchTextModified != null ) m_searchTextModified(m_searchTextBox.Text);
    }

    private void	m_searchTextBox_KeyDown( object sender, KeyEventArgs e )
		{
      if ( e.Control && e.KeyCode == Keys.A )
      {
        m_searchTextBox.SelectAll();
		  }
      else if ( e.KeyCode == Keys.Return && SearchTextFinalized != null )
      {
        SearchTextFinalized(m_searchTextBox.Text);
      }
    }

    private void	m_clearIcon_MouseDown( object sender, MouseEventArgs e )
		{
      m_clearIcon.Image = m_clearImage;
    }

    private void	m_clearIcon_MouseUp( object sender, MouseEventArgs e )
		{
      // When text was present, clearing it raises TextChanged first. That hides the icon and
      // raises SearchTextModified with an empty string, and SearchTextFinalized then follows with
      // the same empty text.
      m_searchTextBox.Text = "";
	  m_clearIcon.Image = m_clearImageContrast;

      if ( SearchTextFinalized != null ) SearchTextFinalized(m_searchTextBox.Text);
    }

    private void	m_clearIcon_MouseMove( object sender, MouseEventArgs e )
		{
      // After a press swaps in the plain image, moving the pointer brings back the contrasted one.
      // The check avoids reassigning the image on every move.
      if( m_clearIcon.Image != m_clearImageContrast )
      {
        m_clearIcon.Image = m_clearImageContrast;
      }
    }

    private void	m_clearIcon_MouseLeave( object sender, EventArgs e )
		{
      m_clearIcon.Image = m_clearImageDisabled;
    }

		private void	m_clearIcon_MouseEnter( object sender, EventArgs e )
		{
      m_clearIcon.Image = m_clearImageContrast;
    }
  }
}
