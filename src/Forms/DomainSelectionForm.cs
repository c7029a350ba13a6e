/*
 * Lets the user tick domains from a supplied list, choose between a thorough and a
 * domain-independent search, and optionally type an IP address pattern; callers read these choices
 * back through the getters and IpAddressRange. Domains are shown, and later returned, in title
 * case. The ItemCheck handler keeps a running count of ticked domains. That count sets the caption
 * of the search-mode checkbox: the thorough caption while any domain is ticked, the
 * domain-independent caption when none is.
 */
namespace LanneRia.Forms {
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class DomainSelectionForm : OkCancelDialogForm {
        /// <summary>
        /// Number of ticked domains, kept up to date only by m_domainsListBox_ItemCheck, since
        /// CheckedListBox raises ItemCheck before the item's state changes.
        /// </summary>
        private int m_checkCount;
        private LanneRia.CustomControls.CustomCheckBox m_thoroughSearchBox;
        private LanneRia.CustomControls.CustomCheckedListBox m_domainsListBox;
        private LanneRia.CustomControls.CustomTextBox m_ipRegexBox;
        private LanneRia.CustomControls.CustomCheckBox m_ipAddressCheckBox;
        private LanneRia.CustomControls.CustomLabel m_domainsLabel;

        public DomainSelectionForm(String[] domains) {
            InitializeComponent();

            // BeginUpdate/EndUpdate stop the list from redrawing once for every added domain.
            m_domainsListBox.BeginUpdate();
            foreach (String domain in domains) {
                m_domainsListBox.Items.Add(TelriRo.String2.ToTitleCase(domain));
            }
            m_domainsListBox.EndUpdate();

            // The handlers are attached before the first item is ticked, so that tick goes through
            // ItemCheck and m_checkCount starts at 1 rather than 0.
            m_domainsListBox.ItemCheck += new ItemCheckEventHandler(m_domainsListBox_ItemCheck);
            m_thoroughSearchBox.CheckedChanged += new EventHandler(m_thoroughSearchBox_CheckedChanged);

            if (domains.Length > 0) {
                m_domainsListBox.SetItemChecked(0, true);
            }
            else {
                UpdateCheckboxText();
            }
        }

        public String[] GetSelectedDomains() {
            TelriRo.Collections.Specialized.StringCollection2 l_checkedDomains = new TelriRo.Collections.Specialized.StringCollection2();
            // Items were stored as title-cased strings, so the cast holds and the returned names
            // are title-cased, not as passed to the constructor.
            foreach (object o in m_domainsListBox.CheckedItems) {
                l_checkedDomains.Add((String)o);
            }
            return l_checkedDomains.ToArray();
        }

        public bool GetPerformThoroughSearch() {
            return m_thoroughSearchBox.Checked;
        }

        public bool GetRestrictToIpAddressRange() {
            return m_ipAddressCheckBox.Checked;
        }

        public string IpAddressRange {
            get {
                // Returned trimmed and not validated; it is empty when nothing was typed.
                return m_ipRegexBox.Text.Trim();
            }
        }

        private void m_thoroughSearchBox_CheckedChanged(object sender, EventArgs e) {
            UpdateCheckboxText();
        }

        private void m_ipAddressCheckBox_CheckedChanged(object sender, EventArgs e) {
            // The pattern box is disabled in InitializeComponent and becomes editable only while
            // this checkbox is ticked.
            m_ipRegexBox.Enabled = m_ipAddressCheckBox.Checked;
        }

        private void m_domainsListBox_ItemCheck(object sender, ItemCheckEventArgs e) {
            // Only changes between Checked and Unchecked are counted; an Indeterminate state on
            // either side leaves the count unchanged.
            if (e.CurrentValue == CheckState.Checked && e.NewValue == CheckState.Unchecked) {
                --m_checkCount;
            }

            else if (e.CurrentValue == CheckState.Unchecked && e.NewValue == CheckState.Checked) {
                ++m_checkCount;
            }
            UpdateCheckboxText();
        }

        private void UpdateCheckboxText() {
            if (m_checkCount > 0) {
                m_thoroughSearchBox.Text = "Perform Thorough Search";
            }
            else {
                m_thoroughSearchBox.Text = "Perform Domain Independent Search";
            }
        }
        
        private void InitializeComponent()
        {
            this.m_domainsLabel = new LanneRia.CustomControls.CustomLabel();
            this.m_domainsListBox = new LanneRia.CustomControls.CustomCheckedListBox();
            this.m_thoroughSearchBox = new LanneRia.CustomControls.CustomCheckBox();
            this.m_ipAddressCheckBox = new LanneRia.CustomControls.CustomCheckBox();
            this.m_ipRegexBox = new LanneRia.CustomControls.CustomTextBox();
            this.m_mainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_buttonPanel
            // 
            this.m_buttonPanel.Location = new System.Drawing.Point(0, 268);
            // 
            // m_mainPanel
            // 
            this.m_mainPanel.Controls.Add(this.m_ipRegexBox);
            this.m_mainPanel.Controls.Add(this.m_ipAddressCheckBox);
            this.m_mainPanel.Controls.Add(this.m_thoroughSearchBox);
            this.m_mainPanel.Controls.Add(this.m_domainsListBox);
            this.m_mainPanel.Controls.Add(this.m_domainsLabel);
            this.m_mainPanel.Size = new System.Drawing.Size(345, 268);
            // 
            // m_domainsLabel
            // 
            this.m_domainsLabel.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_domainsLabel.Location = new System.Drawing.Point(8, 8);
            this.m_domainsLabel.Name = "m_domainsLabel";
            this.m_domainsLabel.Size = new System.Drawing.Size(328, 23);
            this.m_domainsLabel.TabIndex = 0;
            this.m_domainsLabel.Text = "Select Domains To Search";
            this.m_domainsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_domainsLabel.UseWindowBackColor = false;
            // 
            // m_domainsListBox
            // 
            this.m_domainsListBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
            this.m_domainsListBox.CheckOnClick = true;
            this.m_domainsListBox.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_domainsListBox.FormattingEnabled = true;
            this.m_domainsListBox.Location = new System.Drawing.Point(8, 32);
            this.m_domainsListBox.Name = "m_domainsListBox";
            this.m_domainsListBox.Size = new System.Drawing.Size(328, 154);
            this.m_domainsListBox.TabIndex = 1;
            // 
            // m_thoroughSearchBox
            // 
            this.m_thoroughSearchBox.Location = new System.Drawing.Point(8, 192);
            this.m_thoroughSearchBox.Name = "m_thoroughSearchBox";
            this.m_thoroughSearchBox.Size = new System.Drawing.Size(320, 24);
            this.m_thoroughSearchBox.TabIndex = 2;
            this.m_thoroughSearchBox.Text = "Perform Thorough Search";
            this.m_thoroughSearchBox.UseVisualStyleBackColor = true;
            // 
            // m_ipAddressCheckBox
            // 
            this.m_ipAddressCheckBox.Location = new System.Drawing.Point(8, 216);
            this.m_ipAddressCheckBox.Name = "m_ipAddressCheckBox";
            this.m_ipAddressCheckBox.Size = new System.Drawing.Size(320, 24);
            this.m_ipAddressCheckBox.TabIndex = 3;
            this.m_ipAddressCheckBox.Text = "Restrict Search To IP Address Range (ie: 192.168.0.*)";
            this.m_ipAddressCheckBox.UseVisualStyleBackColor = true;
            this.m_ipAddressCheckBox.CheckedChanged += new System.EventHandler(this.m_ipAddressCheckBox_CheckedChanged);
            // 
            // m_ipRegexBox
            // 
            this.m_ipRegexBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.m_ipRegexBox.DrawBorder = true;
            this.m_ipRegexBox.Enabled = false;
            this.m_ipRegexBox.Lines = new string[0];
            this.m_ipRegexBox.Location = new System.Drawing.Point(8, 246);
            this.m_ipRegexBox.MaxLength = 32767;
            this.m_ipRegexBox.Modified = false;
            this.m_ipRegexBox.Multiline = false;
            this.m_ipRegexBox.Name = "m_ipRegexBox";
            this.m_ipRegexBox.PasswordChar = '\0';
            this.m_ipRegexBox.ReadOnly = false;
            this.m_ipRegexBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.m_ipRegexBox.SelectedText = "";
            this.m_ipRegexBox.Size = new System.Drawing.Size(328, 20);
            this.m_ipRegexBox.TabIndex = 4;
            this.m_ipRegexBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_ipRegexBox.WordWrap = true;
            // 
            // DomainSelectionForm
            // 
            this.CancelButtonVisible = true;
            this.ClientSize = new System.Drawing.Size(345, 320);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "DomainSelectionForm";
            this.OKButtonVisible = true;
            this.Text = "Domain Selection";
            this.m_mainPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
