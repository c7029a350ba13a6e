/*
 * Toolbar button that mirrors an Action's text, checked, visible and enabled state, copying it at
 * construction and again on each Update call. A click puts the action on the shared ActionQueue
 * only if the action itself is visible and enabled. Hovering shows the action's description
 * through the shared StatusManager, and leaving clears the status text.
 */
using TelriRo.Applications.Commands;
using TelriRo.Applications.Status;
using System;
using System.Drawing;
using System.Windows.Forms;
using Action = TelriRo.Applications.Commands.Action;


namespace LanneRia.Controls
{
    public class ActionToolStripButton : ToolStripButton
    {
        private Action m_action;

        public ActionToolStripButton(Action action)
        {
            this.Text = action.Text;
            this.Checked = action.Checked;
            this.Visible = action.Visible;
            this.Enabled = action.Enabled;

            m_action = action;
        }

        public ActionToolStripButton(Action action, Image image) : this(action)
        {
            this.Image = image;
        }

        /// <summary>
        /// The action's own Update runs first, so the values copied afterwards are the ones it
        /// leaves behind.
        /// </summary>
        public void Update()
        {
            m_action.Update();

            this.Text = m_action.Text;
            this.Checked = m_action.Checked;
            this.Visible = m_action.Visible;
            this.Enabled = m_action.Enabled;
        }

        protected override void OnClick(EventArgs e)
        {
            // The action's state is checked, not the button's, so a button that has not been
            // updated still will not enqueue a hidden or disabled action.
            if (m_action.Visible && m_action.Enabled)
            {
                ActionQueue.GetInstance().Enqueue(m_action);
            }

            base.OnClick(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            StatusManager.GetInstance().UpdateStatus(m_action.Description);
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            StatusManager.GetInstance().UpdateStatus("");
            base.OnMouseLeave(e);
        }
    }
}
