/*
 * Login dialog where two radio buttons choose between picking an existing user from a drop-down
 * and typing a new name. The list-taking constructor fills and preselects the drop-down and
 * decides which option is usable. Closing with OK runs ValidNewUsername, which cancels the close
 * when a new name is empty, contains forbidden characters or already exists.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using TelriRo;

using LanneRia.CustomControls;

namespace LanneRia.Forms
{
  /// <summary>
  /// A form for logging in to a program that is designed to be used by multiple users.
  /// </summary>
  public class UserLoginForm : OkCancelDialogForm
  {
    private CustomRadioButton m_radioCreateNewUser;
    private CustomTextBox m_newTextBox;
    private CustomComboBox m_existingComboBox;
    private CustomRadioButton m_radioExistingUser;

    #region Public Interface

    /// <summary>
    /// Constructor.
    /// </summary>
    public UserLoginForm()
    {
      this.InitializeComponent();

      m_existingComboBox.Visible = true;

      // The title gains the product name only when one is set; otherwise the designer title stays.
      if (System.Windows.Forms.Application.ProductName != null && System.Windows.Forms.Application.ProductName.Length > 0)
      {
        this.Text = System.Windows.Forms.Application.ProductName + " User Login";
      }

      // Both radios share one handler, since either change flips which input is enabled.
      m_radioCreateNewUser.CheckedChanged += new EventHandler(m_radio_CheckedChanged);
      m_radioExistingUser.CheckedChanged += new EventHandler(m_radio_CheckedChanged);

      FormClosing += new FormClosingEventHandler(UserLoginForm_FormClosing);
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="defaultUser"></param>
    /// <param name="userNames"></param>
    public UserLoginForm(string defaultUser, string[] userNames) : this()
    {
      // A null userNames array throws here.
      foreach (string userName in userNames)
      {
        m_existingComboBox.ComboItems.Add(userName);
      }

      if (m_existingComboBox.ComboItems.Count > 0)
      {
        // A default that is not in the list falls back to the first name.
        if (UserExists(defaultUser))
        {
          m_existingComboBox.SelectedItem = defaultUser;
        }
        else
        {
          m_existingComboBox.SelectedIndex = 0;
        }

        m_radioExistingUser.Checked = true;
        m_newTextBox.Enabled = false;
      }
      else
      {
        // With no names there is nothing to select, so only the new-user option is left usable.
        m_radioExistingUser.Enabled = false;
        m_radioCreateNewUser.Checked = true;
        m_existingComboBox.Enabled = false;
      }
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="title"></param>
    /// <param name="defaultUser"></param>
    /// <param name="userNames"></param>
    public UserLoginForm(string title, string defaultUser, string[] userNames)
      : this(defaultUser, userNames)
    {
      // Runs after the chained constructors, so this title replaces the one built from the product
      // name.
      this.Text = title;
    }

    /// <summary>
    /// Gets whether a new user was created.
    /// </summary>
    public bool CreateUser
    {
      get 
      { 
        return m_radioCreateNewUser.Checked; 
      }
    }

    /// <summary>
    /// Gets the selected user name.
    /// </summary>
    public string SelectedUserName
    {
      get
      {
        if (m_radioCreateNewUser.Checked)
        {
          return m_newTextBox.Text.Trim();
        }
        else
        {
          return m_existingComboBox.SelectedItem.ToString();
        }
      }
    }

    #endregion Public Interface

    /// <summary>
    /// Checks if a user already exists.
    /// </summary>
    /// <param name="userName"></param>
    /// <returns></returns>
    protected virtual bool UserExists(string userName)
    {
      // Virtual, so a subclass can replace this lookup against the drop-down's items.
      return m_existingComboBox.ComboItems.Contains(userName);
    }

    /// <summary>
    /// Gets whether a new user name is valid, showing a message describing the problem
    /// when it is not.
    /// </summary>
    /// <returns></returns>
    protected virtual bool ValidNewUsername()
    {
      bool valid = true;

      // Logging in as an existing user needs no check and always counts as valid.
      if (m_radioCreateNewUser.Checked)
      {
        string userName = m_newTextBox.Text.Trim();

        // Default message....
        string errorMessage = "Unknown error.";

        // Check length first to use handy user name checking functionality later.
        if (userName.Length == 0)
        {
          valid = false;
          errorMessage = "Please enter a user name.";
        }

        StringBuilder illegalChars = new StringBuilder();

        // The spaces between symbols are themselves forbidden, so any space inside the name is
        // caught; leading and trailing spaces were already trimmed away.
        String notAllowed = "* ? | :  \" < > / \\ % £";

        foreach (char c in userName)
        {
          // Each forbidden character is collected once per occurrence, so 'a**b' reports '**'.
          if (notAllowed.Contains(c.ToString()))
          {
            illegalChars.Append(c);
          }
        }

        if (illegalChars.Length > 0)
        {
          valid = false;
          // A space takes precedence: for 'a* b' only the space message is shown, not the '*'.
          if (illegalChars.ToString().Contains(" "))
          {
            errorMessage = "User name must not contain any spaces!";
          }
          else
          {
            errorMessage = "User name contains the following invalid character(s): " + illegalChars.ToString() + Environment.NewLine 
              + "The following are considered invalid characters: " + notAllowed;
          }
        }

        // Skipped once a check has failed, so an empty or illegal name keeps its own message.
        if (valid && UserExists(userName))
        {
          valid = false;
          errorMessage = "User name '" + userName + "' already exists." + Environment.NewLine + "Please enter a different user name.";
        }

        // Any failure is shown here, once, with the last message chosen.
        if (valid == false)
        {
          CustomMessageForm.Show(this, errorMessage, "Invalid User Name", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
      }

      return valid;
    }

    #region Forms Designer Code

    void InitializeComponent()
    {
      this.m_radioExistingUser = new LanneRia.CustomControls.CustomRadioButton();
      this.m_radioCreateNewUser = new LanneRia.CustomControls.CustomRadioButton();
      this.m_existingComboBox = new LanneRia.CustomControls.CustomComboBox();
      this.m_newTextBox = new LanneRia.CustomControls.CustomTextBox();
      this.m_mainPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // m_buttonPanel
      // 
      this.m_buttonPanel.Location = new System.Drawing.Point(0, 78);
      this.m_buttonPanel.Size = new System.Drawing.Size(347, 52);
      // 
      // m_mainPanel
      // 
      this.m_mainPanel.Controls.Add(this.m_newTextBox);
      this.m_mainPanel.Controls.Add(this.m_existingComboBox);
      this.m_mainPanel.Controls.Add(this.m_radioCreateNewUser);
      this.m_mainPanel.Controls.Add(this.m_radioExistingUser);
      this.m_mainPanel.Size = new System.Drawing.Size(347, 78);
      // 
      // m_radioExistingUser
      // 
      this.m_radioExistingUser.Location = new System.Drawing.Point(16, 16);
      this.m_radioExistingUser.Name = "m_radioExistingUser";
      this.m_radioExistingUser.Size = new System.Drawing.Size(144, 24);
      this.m_radioExistingUser.TabIndex = 0;
      this.m_radioExistingUser.TabStop = true;
      this.m_radioExistingUser.Text = "Log in as Existing User";
      this.m_radioExistingUser.UseVisualStyleBackColor = true;
      // 
      // m_radioCreateNewUser
      // 
      this.m_radioCreateNewUser.Location = new System.Drawing.Point(16, 48);
      this.m_radioCreateNewUser.Name = "m_radioCreateNewUser";
      this.m_radioCreateNewUser.Size = new System.Drawing.Size(138, 24);
      this.m_radioCreateNewUser.TabIndex = 1;
      this.m_radioCreateNewUser.TabStop = true;
      this.m_radioCreateNewUser.Text = "Create New User";
      this.m_radioCreateNewUser.UseVisualStyleBackColor = true;
      // 
      // m_existingComboBox
      // 
      this.m_existingComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.m_existingComboBox.DropDownHeight = 200;
      this.m_existingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_existingComboBox.FormattingEnabled = true;
      this.m_existingComboBox.IsDroppedDown = false;
      this.m_existingComboBox.Location = new System.Drawing.Point(160, 16);
      this.m_existingComboBox.MaxDropDownItems = 8;
      this.m_existingComboBox.Name = "m_existingComboBox";
      this.m_existingComboBox.SelectedIndex = -1;
      this.m_existingComboBox.SelectedItem = null;
      this.m_existingComboBox.SelectedText = "";
      this.m_existingComboBox.Size = new System.Drawing.Size(176, 21);
      this.m_existingComboBox.Sorted = false;
      this.m_existingComboBox.TabIndex = 4;
      // 
      // m_newTextBox
      // 
      this.m_newTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
      this.m_newTextBox.DrawBorder = true;
      this.m_newTextBox.ForeColor = System.Drawing.Color.Gainsboro;
      this.m_newTextBox.Lines = new string[0];
      this.m_newTextBox.Location = new System.Drawing.Point(160, 48);
      this.m_newTextBox.MaxLength = 32767;
      this.m_newTextBox.Modified = false;
      this.m_newTextBox.Multiline = false;
      this.m_newTextBox.Name = "m_newTextBox";
      this.m_newTextBox.PasswordChar = '\0';
      this.m_newTextBox.ReadOnly = false;
      this.m_newTextBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
      this.m_newTextBox.SelectedText = "";
      this.m_newTextBox.Size = new System.Drawing.Size(176, 24);
      this.m_newTextBox.TabIndex = 5;
      this.m_newTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
      this.m_newTextBox.WordWrap = true;
      // 
      // UserLoginForm
      // 
      this.CancelButtonVisible = true;
      this.ClientSize = new System.Drawing.Size(347, 130);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "UserLoginForm";
      this.OKButtonVisible = true;
      this.Text = "User Login";
      this.m_mainPanel.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion Forms Designer Code

    /// <summary>
    /// Keeps enabled only the input for the checked radio.
    /// </summary>
    void m_radio_CheckedChanged(object sender, EventArgs e)
    {
      m_existingComboBox.Enabled = m_radioExistingUser.Checked;
      m_newTextBox.Enabled = m_radioCreateNewUser.Checked;
    }

    void UserLoginForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (this.DialogResult == DialogResult.OK)
      {
        // A failed check cancels the close, leaving the dialog open so the name can be corrected.
        if (ValidNewUsername() == false)
        {
          e.Cancel = true;
        }
      }
    }
  }
}
