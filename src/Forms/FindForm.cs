/*
 * A find dialog that packs its text box and three check boxes into a FindEventArgs and raises
 * FindNext whenever Find Next is clicked. That click can come from Enter through the accept
 * button, from a bare F3 in the form or its controls, or from PressFindButton. A flag records
 * whether the next request starts a new search: editing the text or toggling any option sets it,
 * and a successful find clears it. When the handler reports no match, that flag chooses between
 * the not-found and wrap-around messages. The window's last closing location is kept in a static
 * field shared by all instances.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;
using TelriRo;
using LanneRia.CustomControls;

namespace LanneRia.Forms
{
    public class FindForm : CustomForm
    {
        /// <summary>
        /// Delegate FindNextDelegate
        /// </summary>
        public delegate void FindNextDelegate(FindEventArgs e);
        /// <summary>
        /// Event FindNext
        /// </summary>
        public event FindNextDelegate FindNext;

        /// <summary>
        /// Shared by every FindForm, so a newly opened find dialog reappears where the last one
        /// closed; Point.Empty means none has closed yet and the form centres on its parent.
        /// </summary>
        private static Point s_startLocation = Point.Empty;
        /// <summary>
        /// True until a find succeeds; it is passed to handlers as NewSearch and decides which
        /// not-found message is shown.
        /// </summary>
        private bool m_newSearch = true;

        private CustomLabel m_findLabel;
        private CustomTextBox m_findTextBox;
        private CustomButton m_findButton;
        private CustomCheckBox m_matchCaseBox;
        private CustomCheckBox m_matchWordBox;
        private CustomCheckBox m_searchUpBox;

        private IContainer components;




        /// <summary>
        /// Constructor
        /// </summary>
        public FindForm()
        {
            InitializeComponent();
            // Making Find Next the accept button lets Enter trigger a find from the text box.
            this.AcceptButton = m_findButton;

            // set some control events
            m_findTextBox.TextChanged += new EventHandler(m_findTextBox_TextChanged);
            m_matchCaseBox.CheckedChanged += new EventHandler(m_matchCaseBox_CheckedChanged);
            m_matchWordBox.CheckedChanged += new EventHandler(m_matchWordBox_CheckedChanged);
            m_searchUpBox.CheckedChanged += new EventHandler(m_searchUpBox_CheckedChanged);

            m_findButton.KeyDown += new KeyEventHandler(m_findButton_KeyDown);
            m_findTextBox.KeyDown += new KeyEventHandler(m_findTextBox_KeyDown);
            m_matchCaseBox.KeyDown += new KeyEventHandler(m_matchCaseBox_KeyDown);
            m_matchWordBox.KeyDown += new KeyEventHandler(m_matchWordBox_KeyDown);
            m_searchUpBox.KeyDown += new KeyEventHandler(m_searchUpBox_KeyDown);
        }

        
        /// <summary>
        /// The text to search for
        /// </summary>
        public string FindText
        {
            get
            {
                return this.m_findTextBox.Text;
            }
            set
            {
                this.m_findTextBox.Text = value;
            }
        }
        /// <summary>
        /// Match the case on a search
        /// </summary>
        public bool MatchCase
        {
            get
            {
                return this.m_matchCaseBox.Checked;
            }
            set
            {
                this.m_matchCaseBox.Checked = value;
            }
        }
        /// <summary>
        /// Match the whole word on a search
        /// </summary>
        public bool MatchWord
        {
            get
            {
                return this.m_matchWordBox.Checked;
            }
            set
            {
                this.m_matchWordBox.Checked = value;
            }
        }
        /// <summary>
        /// Search up on a search
        /// </summary>
        public bool SearchUp
        {
            get
            {
                return this.m_searchUpBox.Checked;
            }
            set
            {
                this.m_searchUpBox.Checked = value;
            }
        }

        /// <summary>
        /// Exposes the flag so the owner can reset it; when it is true, a failed find shows the
        /// not-found message instead of the wrap-around message.
        /// </summary>
        public bool NewSearch
        {
            get
            {
                return this.m_newSearch;
            }
            set
            {
                this.m_newSearch = value;
            }
        }

        /// <summary>
        /// Press the 'Find Next' button
        /// </summary>
        public void PressFindButton()
        {
            m_findButton.PerformClick();
        }

        /// <summary>
        /// Event OnLoad
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Determine at what location this form opened
            // last time
            if (s_startLocation != Point.Empty)
            {
                this.StartPosition = FormStartPosition.Manual;
                this.Location = s_startLocation;
            }
            else
            {
                // No previous position was stored, center the window in the parent
                this.StartPosition = FormStartPosition.CenterParent;
            }

            // The TextChanged handler only runs after an edit, so the button state is set here for
            // text that was preset through FindText.
            m_findButton.Enabled = !string.IsNullOrEmpty(m_findTextBox.Text);

            // Selecting the existing text lets typing replace the previous search term at once.
            m_findTextBox.SelectAll();
            base.OnLoad(e);
        }

        /// <summary>
        /// Event OnFormClosing
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Stored before the base call so the next instance of the dialog opens at this spot.
            s_startLocation = this.Location;
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Event OnKeyDown
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            HandleF3Pressed(e);
            base.OnKeyDown(e);
        }
        /// <summary>
        /// Dispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if ((disposing && (this.components != null)))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void m_findTextBox_TextChanged(object sender, EventArgs e)
        {
            // Any change to the text makes the next find a fresh search rather than a
            // continuation.
            m_newSearch = true;
            m_findButton.Enabled = !string.IsNullOrEmpty(m_findTextBox.Text);
        }
        private void m_searchUpBox_CheckedChanged(object sender, EventArgs e)
        {
            m_newSearch = true;
        }
        private void m_matchWordBox_CheckedChanged(object sender, EventArgs e)
        {
            m_newSearch = true;
        }
        private void m_matchCaseBox_CheckedChanged(object sender, EventArgs e)
        {
            m_newSearch = true;
        }

        private void m_findButton_KeyDown(object sender, KeyEventArgs e)
        {
            HandleF3Pressed(e);
        }
        private void m_searchUpBox_KeyDown(object sender, KeyEventArgs e)
        {
            HandleF3Pressed(e);
        }
        private void m_matchWordBox_KeyDown(object sender, KeyEventArgs e)
        {
            HandleF3Pressed(e);
        }
        private void m_matchCaseBox_KeyDown(object sender, KeyEventArgs e)
        {
            HandleF3Pressed(e);
        }
        private void m_findTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            HandleF3Pressed(e);
        }

        private void m_findButton_Click(object sender, EventArgs e)
        { 
            // Without a subscriber the click does nothing, not even the not-found message.
            if(FindNext != null)
            {
                FindEventArgs fe = new FindEventArgs(this.FindText, this.MatchCase,this.MatchWord, this.SearchUp, m_newSearch);
                FindNext(fe);

                // Example: a first click that matches gives Successful true while m_newSearch is
                // true, so the flag turns false. A later click with no match then shows the
                // starting-point message and sets the flag again, so the next click counts as a
                // new search.
                if (!fe.Successful)
                {
                    // A new search that finds nothing means the text was not found anywhere.
                    if (m_newSearch)
                    {
                        CustomMessageForm.Show(this,"The specified text was not found.","Find",MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        CustomMessageForm.Show(this,"Reached the starting point of search.","Find",MessageBoxButtons.OK, MessageBoxIcon.Information);
                        m_newSearch = true;
                    }
                }
                else
                {
                    if (m_newSearch)
                    {
                        m_newSearch = false;
                    }
                }
            }
            
        }

        private void HandleF3Pressed(KeyEventArgs e)
        { 
            // Only F3 with no modifier counts; Shift+F3 and other combinations pass through
            // untouched.
            if(e.KeyCode == Keys.F3 && e.Modifiers == Keys.None )
            {
                m_findButton.PerformClick();
                // Suppressing the key press stops the F3 from being processed any further by the
                // control.
                e.SuppressKeyPress = true;
            }
        }

        private void InitializeComponent()
        {
            this.m_findLabel = new LanneRia.CustomControls.CustomLabel();
            this.m_findTextBox = new LanneRia.CustomControls.CustomTextBox();
            this.m_findButton = new LanneRia.CustomControls.CustomButton();
            this.m_matchCaseBox = new LanneRia.CustomControls.CustomCheckBox();
            this.m_matchWordBox = new LanneRia.CustomControls.CustomCheckBox();
            this.m_searchUpBox = new LanneRia.CustomControls.CustomCheckBox();
            this.SuspendLayout();
            // 
            // m_findLabel
            // 
            this.m_findLabel.ControlOptionsOverride = null;
            this.m_findLabel.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_findLabel.Location = new System.Drawing.Point(12, 12);
            this.m_findLabel.Name = "m_findLabel";
            this.m_findLabel.Size = new System.Drawing.Size(64, 20);
            this.m_findLabel.TabIndex = 0;
            this.m_findLabel.Text = "Find what:";
            this.m_findLabel.UseWindowBackColor = false;
            // 
            // m_findTextBox
            // 
            this.m_findTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_findTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
            this.m_findTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_findTextBox.ControlOptionsOverride = null;
            this.m_findTextBox.DrawBorder = true;
            this.m_findTextBox.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_findTextBox.Location = new System.Drawing.Point(82, 9);
            this.m_findTextBox.Name = "m_findTextBox";
            this.m_findTextBox.Size = new System.Drawing.Size(316, 20);
            this.m_findTextBox.TabIndex = 1;
            // 
            // m_findButton
            // 
            this.m_findButton.ControlOptionsOverride = null;
            this.m_findButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_findButton.Image = null;
            this.m_findButton.Location = new System.Drawing.Point(323, 44);
            this.m_findButton.Name = "m_findButton";
            this.m_findButton.Size = new System.Drawing.Size(75, 21);
            this.m_findButton.TabIndex = 5;
            this.m_findButton.Text = "Find Next";
            this.m_findButton.UseVisualStyleBackColor = false;
            this.m_findButton.Click += new System.EventHandler(this.m_findButton_Click);
            // 
            // m_matchCaseBox
            // 
            this.m_matchCaseBox.AutoSize = true;
            this.m_matchCaseBox.ControlOptionsOverride = null;
            this.m_matchCaseBox.Location = new System.Drawing.Point(15, 44);
            this.m_matchCaseBox.Name = "m_matchCaseBox";
            this.m_matchCaseBox.Size = new System.Drawing.Size(82, 17);
            this.m_matchCaseBox.TabIndex = 2;
            this.m_matchCaseBox.Text = "Match case";
            this.m_matchCaseBox.UseVisualStyleBackColor = true;
            // 
            // m_matchWordBox
            // 
            this.m_matchWordBox.AutoSize = true;
            this.m_matchWordBox.ControlOptionsOverride = null;
            this.m_matchWordBox.Location = new System.Drawing.Point(103, 44);
            this.m_matchWordBox.Name = "m_matchWordBox";
            this.m_matchWordBox.Size = new System.Drawing.Size(113, 17);
            this.m_matchWordBox.TabIndex = 3;
            this.m_matchWordBox.Text = "Match whole word";
            this.m_matchWordBox.UseVisualStyleBackColor = true;
            // 
            // m_searchUpBox
            // 
            this.m_searchUpBox.AutoSize = true;
            this.m_searchUpBox.ControlOptionsOverride = null;
            this.m_searchUpBox.Location = new System.Drawing.Point(222, 44);
            this.m_searchUpBox.Name = "m_searchUpBox";
            this.m_searchUpBox.Size = new System.Drawing.Size(75, 17);
            this.m_searchUpBox.TabIndex = 4;
            this.m_searchUpBox.Text = "Search up";
            this.m_searchUpBox.UseVisualStyleBackColor = true;
            // 
            // FindForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(410, 80);
            this.Controls.Add(this.m_searchUpBox);
            this.Controls.Add(this.m_matchWordBox);
            this.Controls.Add(this.m_matchCaseBox);
            this.Controls.Add(this.m_findButton);
            this.Controls.Add(this.m_findTextBox);
            this.Controls.Add(this.m_findLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Find";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
