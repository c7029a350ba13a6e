/*
 * Dialog for editing one MappedOSPath: a replace path, Windows, Linux and Mac paths, and
 * case-sensitivity and regular-expression flags. The MappedPath setter copies a value into the
 * boxes and the getter builds a new MappedOSPath from their trimmed text. When the dialog closes
 * with OK, the trimmed replace path is looked up in the list of paths already in use, and a match
 * keeps the dialog open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TelriRo.IO;

using LanneRia.CustomControls;

namespace LanneRia.Forms
{
  /// <summary>
  /// Form for editing the details of a mapped path.
  /// </summary>
  public class MappedPathForm : OkCancelDialogForm
  {
    private CustomTextBox m_macBox;
    private CustomTextBox m_linuxBox;
    private CustomTextBox m_windowsBox;
    private CustomLabel m_macLabel;
    private CustomLabel m_linuxLabel;
    private CustomCheckBox m_caseBox;
    private CustomTextBox m_replaceBox;
    private CustomLabel m_replaceLabel;
    private CustomCheckBox m_regexBox;
    private CustomLabel m_windowsLabel;

    /// <summary>
    /// Starts empty so the parameterless constructor accepts any replace path; the other
    /// constructor replaces it with the caller's list.
    /// </summary>
    List<string> m_pathsInUse = new List<string>();

    /// <summary>
    /// Constructor.
    /// </summary>
    public MappedPathForm()
    {
      InitializeComponent();

      this.FormClosing += new FormClosingEventHandler(MappedPathForm_FormClosing);
    }

    #region Public Interface

    /// <summary>
    /// Constructor that initializes the form with the paths already in use.
    /// </summary>
    /// <param name="pathsInUse">All previously defined paths.</param>
    public MappedPathForm(List<string> pathsInUse)
      : this()
    {
      // The caller's list is kept, not copied, so later changes to it affect the duplicate check.
      m_pathsInUse = pathsInUse;
    }

    /// <summary>
    /// Gets or sets the mapped path.
    /// </summary>
    public MappedOSPath MappedPath
    {
      get
      {
        // Every field is trimmed, matching the trimmed value the closing check compares.
        string replace = m_replaceBox.Text.Trim();
        string windows = m_windowsBox.Text.Trim();
        string linux = m_linuxBox.Text.Trim();
        string mac = m_macBox.Text.Trim();

        bool matchCase = m_caseBox.Checked;
        bool regex = m_regexBox.Checked;

        return new MappedOSPath(replace, windows, linux, mac, matchCase, regex);
      }

      set
      {
        // A null value throws here, since each property is read from it.
        m_replaceBox.Text = value.Path;
        m_windowsBox.Text = value.WindowsPath;
        m_linuxBox.Text = value.LinuxPath;
        m_macBox.Text = value.MacPath;
        m_caseBox.Checked = value.CaseSensitive;
        m_regexBox.Checked = value.RegularExpression;
      }
    }

    #endregion Public Interface

    #region Event Handling

    /// <summary>
    /// Handles form closing events.
    /// We use this to perform validation on the mapped path.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void MappedPathForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
    {
      // Only an OK close is checked; any other result closes without a check.
      if (this.DialogResult == DialogResult.OK)
      {
        string replace = m_replaceBox.Text.Trim();

        // List.Contains uses ordinal string equality, so paths differing only in letter case count
        // as different; setting Cancel leaves the form open for editing.
        if (m_pathsInUse.Contains(replace))
        {
          CustomMessageForm.Show(this, "There is already an entry for the path '" + replace + "'", "Path Already In Use",
            MessageBoxButtons.OK, MessageBoxIcon.Error);
          e.Cancel = true;
        }
      }
    }

    #endregion Event Handling

    #region Forms Designer Code

    /// <summary>
    /// This method is required for Windows Forms designer support.
    /// Do not change the method contents inside the source code editor. The Forms designer might
    /// not be able to load this method if it was changed manually.
    /// </summary>
    private void InitializeComponent()
    {
      this.m_windowsLabel = new LanneRia.CustomControls.CustomLabel();
      this.m_linuxLabel = new LanneRia.CustomControls.CustomLabel();
      this.m_macLabel = new LanneRia.CustomControls.CustomLabel();
      this.m_windowsBox = new LanneRia.CustomControls.CustomTextBox();
      this.m_linuxBox = new LanneRia.CustomControls.CustomTextBox();
      this.m_macBox = new LanneRia.CustomControls.CustomTextBox();
      this.m_replaceBox = new LanneRia.CustomControls.CustomTextBox();
      this.m_replaceLabel = new LanneRia.CustomControls.CustomLabel();
      this.m_caseBox = new LanneRia.CustomControls.CustomCheckBox();
      this.m_regexBox = new LanneRia.CustomControls.CustomCheckBox();
      this.m_mainPanel.SuspendLayout();
      this.SuspendLayout();
      // m_buttonPanel
      this.m_buttonPanel.Location = new System.Drawing.Point(0, 137);
      this.m_buttonPanel.Size = new System.Drawing.Size(398, 52);
      // m_mainPanel
      this.m_mainPanel.Controls.Add(this.m_regexBox);
      this.m_mainPanel.Controls.Add(this.m_replaceBox);
      this.m_mainPanel.Controls.Add(this.m_replaceLabel);
      this.m_mainPanel.Controls.Add(this.m_macBox);
      this.m_mainPanel.Controls.Add(this.m_linuxBox);
      this.m_mainPanel.Controls.Add(this.m_windowsBox);
      this.m_mainPanel.Controls.Add(this.m_macLabel);
      this.m_mainPanel.Controls.Add(this.m_linuxLabel);
      this.m_mainPanel.Controls.Add(this.m_windowsLabel);
      this.m_mainPanel.Controls.Add(this.m_caseBox);
      this.m_mainPanel.Size = new System.Drawing.Size(398, 137);
      // m_windowsLabel
      this.m_windowsLabel.BackColorOverride = System.Drawing.Color.Empty;
      this.m_windowsLabel.ControlOptionsOverride = null;
      this.m_windowsLabel.ForeColor = System.Drawing.Color.Gainsboro;
      this.m_windowsLabel.ForeColorOverride = System.Drawing.Color.Empty;
      this.m_windowsLabel.Location = new System.Drawing.Point(12, 34);
      this.m_windowsLabel.Name = "m_windowsLabel";
      this.m_windowsLabel.Size = new System.Drawing.Size(89, 23);
      this.m_windowsLabel.TabIndex = 1;
      this.m_windowsLabel.Text = "Windows Path";
      this.m_windowsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.m_windowsLabel.UseWindowBackColor = false;
      // m_linuxLabel
      this.m_linuxLabel.BackColorOverride = System.Drawing.Color.Empty;
      this.m_linuxLabel.ControlOptionsOverride = null;
      this.m_linuxLabel.ForeColor = System.Drawing.Color.Gainsboro;
      this.m_linuxLabel.ForeColorOverride = System.Drawing.Color.Empty;
      this.m_linuxLabel.Location = new System.Drawing.Point(12, 60);
      this.m_linuxLabel.Name = "m_linuxLabel";
      this.m_linuxLabel.Size = new System.Drawing.Size(80, 23);
      this.m_linuxLabel.TabIndex = 2;
      this.m_linuxLabel.Text = "Linux Path";
      this.m_linuxLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.m_linuxLabel.UseWindowBackColor = false;
      // m_macLabel
      this.m_macLabel.BackColorOverride = System.Drawing.Color.Empty;
      this.m_macLabel.ControlOptionsOverride = null;
      this.m_macLabel.ForeColor = System.Drawing.Color.Gainsboro;
      this.m_macLabel.ForeColorOverride = System.Drawing.Color.Empty;
      this.m_macLabel.Location = new System.Drawing.Point(12, 86);
      this.m_macLabel.Name = "m_macLabel";
      this.m_macLabel.Size = new System.Drawing.Size(80, 23);
      this.m_macLabel.TabIndex = 3;
      this.m_macLabel.Text = "Mac Path";
      this.m_macLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.m_macLabel.UseWindowBackColor = false;
      // m_windowsBox
      this.m_windowsBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
      this.m_windowsBox.BackColorOverride = System.Drawing.Color.Empty;
      this.m_windowsBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.m_windowsBox.ControlOptionsOverride = null;
      this.m_windowsBox.DrawBorder = true;
      this.m_windowsBox.ForeColor = System.Drawing.Color.Gainsboro;
      this.m_windowsBox.Location = new System.Drawing.Point(98, 34);
      this.m_windowsBox.Name = "m_windowsBox";
      this.m_windowsBox.Size = new System.Drawing.Size(288, 21);
      this.m_windowsBox.TabIndex = 3;
      // m_linuxBox
      this.m_linuxBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
      this.m_linuxBox.BackColorOverride = System.Drawing.Color.Empty;
      this.m_linuxBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.m_linuxBox.ControlOptionsOverride = null;
      this.m_linuxBox.DrawBorder = true;
      this.m_linuxBox.ForeColor = System.Drawing.Color.Gainsboro;
      this.m_linuxBox.Location = new System.Drawing.Point(98, 60);
      this.m_linuxBox.Name = "m_linuxBox";
      this.m_linuxBox.Size = new System.Drawing.Size(288, 21);
      this.m_linuxBox.TabIndex = 4;
      // m_macBox
      this.m_macBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
      this.m_macBox.BackColorOverride = System.Drawing.Color.Empty;
      this.m_macBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.m_macBox.ControlOptionsOverride = null;
      this.m_macBox.DrawBorder = true;
      this.m_macBox.ForeColor = System.Drawing.Color.Gainsboro;
      this.m_macBox.Location = new System.Drawing.Point(98, 86);
      this.m_macBox.Name = "m_macBox";
      this.m_macBox.Size = new System.Drawing.Size(288, 21);
      this.m_macBox.TabIndex = 5;
      // m_replaceBox
      this.m_replaceBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
      this.m_replaceBox.BackColorOverride = System.Drawing.Color.Empty;
      this.m_replaceBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.m_replaceBox.ControlOptionsOverride = null;
      this.m_replaceBox.DrawBorder = true;
      this.m_replaceBox.ForeColor = System.Drawing.Color.Gainsboro;
      this.m_replaceBox.Location = new System.Drawing.Point(98, 8);
      this.m_replaceBox.Name = "m_replaceBox";
      this.m_replaceBox.Size = new System.Drawing.Size(288, 21);
      this.m_replaceBox.TabIndex = 2;
      // m_replaceLabel
      this.m_replaceLabel.BackColorOverride = System.Drawing.Color.Empty;
      this.m_replaceLabel.ControlOptionsOverride = null;
      this.m_replaceLabel.ForeColor = System.Drawing.Color.Gainsboro;
      this.m_replaceLabel.ForeColorOverride = System.Drawing.Color.Empty;
      this.m_replaceLabel.Location = new System.Drawing.Point(12, 8);
      this.m_replaceLabel.Name = "m_replaceLabel";
      this.m_replaceLabel.Size = new System.Drawing.Size(89, 23);
      this.m_replaceLabel.TabIndex = 9;
      this.m_replaceLabel.Text = "Replace Path";
      this.m_replaceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.m_replaceLabel.UseWindowBackColor = false;
      // m_caseBox
      this.m_caseBox.Checked = true;
      this.m_caseBox.CheckState = System.Windows.Forms.CheckState.Checked;
      this.m_caseBox.ControlOptionsOverride = null;
      this.m_caseBox.Font = new System.Drawing.Font("Tahoma", 8F);
      this.m_caseBox.Location = new System.Drawing.Point(98, 112);
      this.m_caseBox.Name = "m_caseBox";
      this.m_caseBox.Size = new System.Drawing.Size(116, 24);
      this.m_caseBox.TabIndex = 6;
      this.m_caseBox.Text = "Case Sensitive";
      this.m_caseBox.UseVisualStyleBackColor = true;
      // m_regexBox
      this.m_regexBox.ControlOptionsOverride = null;
      this.m_regexBox.Font = new System.Drawing.Font("Tahoma", 8F);
      this.m_regexBox.Location = new System.Drawing.Point(220, 112);
      this.m_regexBox.Name = "m_regexBox";
      this.m_regexBox.Size = new System.Drawing.Size(166, 24);
      this.m_regexBox.TabIndex = 10;
      this.m_regexBox.Text = "Use Regular Expressions";
      this.m_regexBox.UseVisualStyleBackColor = true;
      // MappedPathForm
      this.CancelButtonVisible = true;
      this.ClientSize = new System.Drawing.Size(398, 189);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "MappedPathForm";
      this.OKButtonVisible = true;
      this.Text = "Mapped Path";
      this.m_mainPanel.ResumeLayout(false);
      this.m_mainPanel.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion Forms Designer Code
  }
}
