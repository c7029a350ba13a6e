/*
 * Dialog that holds a single month calendar, colored from the shared custom control options, whose
 * selected date is read and written through one value property.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using LanneRia.CustomControls;

namespace LanneRia.Forms {
    /// <summary>
    /// A simple monthly calendar form that is used by the ScriptControl version of the date control.
    /// </summary>
    public class CalendarForm : OkCancelDialogForm {
        MonthCalendar m_monthCalendar;

        /// <summary>
        /// CalendarForm constructor.
        /// </summary>
        public CalendarForm() {
            // Must run first so that the calendar exists before it is colored.
            InitializeComponent();

            CustomControlManager controlManager = CustomControlManager.GetInstance();

            m_monthCalendar.ForeColor = controlManager.CustomControlOptions.WindowTextColor;
            m_monthCalendar.BackColor = controlManager.CustomControlOptions.WindowColor;
            m_monthCalendar.TitleBackColor = controlManager.CustomControlOptions.WindowTextColor;
            m_monthCalendar.TitleForeColor = controlManager.CustomControlOptions.WindowColor;
            // Limiting the selection to one day makes SelectionStart the whole selection.
            m_monthCalendar.MaxSelectionCount = 1;
        }

        /// <summary>
        /// The currently selected value.
        /// </summary>
        public DateTime Value {
            // Setting SelectionStart moves the single-day selection to that date.
            get { return m_monthCalendar.SelectionStart; }
            set { m_monthCalendar.SelectionStart = value; }
        }

        private void InitializeComponent() {
            this.m_monthCalendar = new System.Windows.Forms.MonthCalendar();
            this.m_mainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_buttonPanel
            // 
            this.m_buttonPanel.Location = new System.Drawing.Point(0, 166);
            this.m_buttonPanel.Size = new System.Drawing.Size(195, 52);
            // 
            // m_mainPanel
            // 
            this.m_mainPanel.Controls.Add(this.m_monthCalendar);
            this.m_mainPanel.Size = new System.Drawing.Size(195, 166);
            // 
            // m_monthCalendar
            // 
            this.m_monthCalendar.Location = new System.Drawing.Point(9, 9);
            this.m_monthCalendar.Name = "m_monthCalendar";
            this.m_monthCalendar.TabIndex = 0;
            // 
            // CalendarForm
            // 
            this.CancelButtonVisible = true;
            this.ClientSize = new System.Drawing.Size(195, 218);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "CalendarForm";
            this.OKButtonVisible = true;
            this.ShowIcon = false;
            this.Text = "Select A Date";
            this.m_mainPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
