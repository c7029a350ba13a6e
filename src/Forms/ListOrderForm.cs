using LanneRia.Controls;
using LanneRia.CustomControls;

namespace LanneRia.Forms
{
    /// <summary>
    /// A dialog box for allowing the user to specify the order of a list of items.  <see cref="SubsetForm"/>
    /// for the ability to change the contents of each list.
    /// </summary>
    /// <remarks>Specify the items list in the constructor of call and it change the items procedurally by
    /// changing the list of items via property.</remarks>
    public class ListOrderForm : OkCancelDialogForm
    {
        /// <summary>
        /// The control holding the items to order.
        /// </summary>
        private LanneRia.Controls.ListOrderControl m_listOrderControl;

        private LanneRia.CustomControls.CustomLabel m_instructions;

        /// <summary>
        /// Constructor
        /// </summary>
        public ListOrderForm()
        {
            InitializeComponent();
        }

        #region Properties

        /// <summary>
        /// The instructions text.
        /// </summary>
        public string Instructions
        {
            get { return m_instructions.Text; }
            set { m_instructions.Text = value; }
        }

        /// <summary>
        /// Gets or sets list of items
        /// </summary>
        public string[] Items
        {
            get { return m_listOrderControl.Items; }
            set { m_listOrderControl.Items = value;}
        }
        #endregion Properties

        #region Component Designer Code

        private void InitializeComponent()
        {
            this.m_instructions = new CustomLabel();
            this.m_listOrderControl = new ListOrderControl();
            this.m_mainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_buttonPanel
            // 
            this.m_buttonPanel.Location = new System.Drawing.Point(0, 277);
            this.m_buttonPanel.Size = new System.Drawing.Size(226, 52);
            // 
            // m_mainPanel
            // 
            this.m_mainPanel.Controls.Add(this.m_listOrderControl);
            this.m_mainPanel.Controls.Add(this.m_instructions);
            this.m_mainPanel.Size = new System.Drawing.Size(226, 277);
            // 
            // m_instructions
            // 
            this.m_instructions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.m_instructions.BackColorOverride = System.Drawing.Color.Empty;
            this.m_instructions.ControlOptionsOverride = null;
            this.m_instructions.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_instructions.ForeColorOverride = System.Drawing.Color.Empty;
            this.m_instructions.Location = new System.Drawing.Point(8, 8);
            this.m_instructions.Name = "m_instructions";
            this.m_instructions.Size = new System.Drawing.Size(212, 32);
            this.m_instructions.TabIndex = 3;
            this.m_instructions.Text = "Instructions";
            this.m_instructions.UseWindowBackColor = false;
            // 
            // m_listOrderControl
            // 
            this.m_listOrderControl.Items = new string[0];
            this.m_listOrderControl.Location = new System.Drawing.Point(3, 43);
            this.m_listOrderControl.Name = "m_listOrderControl";
            this.m_listOrderControl.Size = new System.Drawing.Size(220, 231);
            this.m_listOrderControl.TabIndex = 4;
            this.m_listOrderControl.UseWindowBackColor = false;
            // 
            // ListOrderForm
            // 
            this.CancelButtonVisible = true;
            this.ClientSize = new System.Drawing.Size(226, 329);
            this.MinimumSize = new System.Drawing.Size(150, 363);
            this.Name = "ListOrderForm";
            this.OKButtonVisible = true;
            this.m_mainPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Component Designer Code
    }
}
