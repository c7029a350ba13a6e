/*
 * Shows an about box: an image docked along the top, with read-only, word-wrapped text and a
 * vertical scroll bar filling the space below. Callers set both through AboutText and AboutImage.
 */
using System.Drawing;
using System.Windows.Forms;
using TelriRo.Drawing;
using LanneRia.CustomControls;

namespace LanneRia.Forms
{
    /// <summary>
    /// Simple form to display information about the app.
    /// </summary>
    public class AboutForm : CloseDialogForm
    {
        #region Data Members

        CustomPictureBox m_pictureBox = null;
        CustomTextBox m_textLabel = null;

        #endregion // Data Members

        #region Constructor

        public AboutForm()
        {
            InitializeComponent();

            // The window icon is loaded by name once the controls are built.
            Icon = IconUtils.GetSmallIcon("about_16.ico");
        }

        #endregion // Constructor

        #region Properties

        /// <summary>
        /// The text to display in the box at the bottom of the form
        /// </summary>
        public string AboutText
        {
            // Reads and writes the read-only text box directly, so callers can set text that the
            // user cannot edit.
            get { return m_textLabel.Text; }
            set { m_textLabel.Text = value; }
        }

        /// <summary>
        /// The image to display at the top of the form
        /// </summary>
        public Image AboutImage
        {
            get { return m_pictureBox.Image; }
            set { m_pictureBox.Image = value; }
        }

        #endregion // Properties

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_textLabel = new LanneRia.CustomControls.CustomTextBox();
            this.m_pictureBox = new LanneRia.CustomControls.CustomPictureBox();
            this.m_mainPanel.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.m_pictureBox ) ).BeginInit();
            this.SuspendLayout();
            // 
            // m_buttonPanel
            // 
            this.m_buttonPanel.Location = new System.Drawing.Point( 0, 311 );
            this.m_buttonPanel.Size = new System.Drawing.Size( 539, 52 );
            // 
            // m_mainPanel
            // 
            this.m_mainPanel.Controls.Add( this.m_textLabel );
            this.m_mainPanel.Controls.Add( this.m_pictureBox );
            this.m_mainPanel.Size = new System.Drawing.Size( 539, 311 );
            // 
            // m_textLabel
            // 
            this.m_textLabel.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 64 ) ) ) ), ( (int)( ( (byte)( 64 ) ) ) ), ( (int)( ( (byte)( 64 ) ) ) ) );
            this.m_textLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_textLabel.DrawBorder = true;
            this.m_textLabel.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_textLabel.Lines = new string[0];
            this.m_textLabel.Location = new System.Drawing.Point( 0, 177 );
            this.m_textLabel.MaxLength = 32767;
            this.m_textLabel.Modified = false;
            this.m_textLabel.Multiline = true;
            this.m_textLabel.Name = "m_textLabel";
            this.m_textLabel.PasswordChar = '\0';
            this.m_textLabel.ReadOnly = true;
            this.m_textLabel.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.m_textLabel.SelectedText = "";
            this.m_textLabel.Size = new System.Drawing.Size( 539, 134 );
            this.m_textLabel.TabIndex = 1;
            this.m_textLabel.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_textLabel.WordWrap = true;
            // 
            // m_pictureBox
            // 
            this.m_pictureBox.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 54 ) ) ) ), ( (int)( ( (byte)( 54 ) ) ) ), ( (int)( ( (byte)( 54 ) ) ) ) );
            this.m_pictureBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_pictureBox.Location = new System.Drawing.Point( 0, 0 );
            this.m_pictureBox.Name = "m_pictureBox";
            this.m_pictureBox.Size = new System.Drawing.Size( 539, 177 );
            this.m_pictureBox.TabIndex = 2;
            this.m_pictureBox.TabStop = false;
            this.m_pictureBox.UseWindowBackColor = true;
            // 
            // AboutForm
            // 
            this.ClientSize = new System.Drawing.Size( 539, 363 );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "AboutForm";
            this.Text = "About Form";
            this.m_mainPanel.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.m_pictureBox ) ).EndInit();
            this.ResumeLayout( false );
        }
        #endregion // Component Designer generated code
    }
}
