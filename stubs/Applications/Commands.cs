// Stand-in for the missing TelriRo library: user commands (Action), the queue that runs them one at
// a time, and the ready-made copy/select-all/clear-selection commands for list controls.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TelriRo.Applications.Lists;

namespace TelriRo.Applications.Commands
{
    // A command shown by menus and tool bars. Update() refreshes its state (InnerUpdate);
    // Execute() runs it (InnerExecute) when Enabled.
    public abstract class Action
    {
        private string m_text = "";
        private string m_description = "";
        private bool m_checked;
        private bool m_visible = true;
        private bool m_enabled = true;

        public string Text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        public bool Checked
        {
            get { return m_checked; }
            set { m_checked = value; }
        }

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; }
        }

        public bool Enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }

        public void Update()
        {
            InnerUpdate();
        }

        public void Execute()
        {
            if (m_enabled)
            {
                InnerExecute();
            }
        }

        protected abstract void InnerExecute();

        // Sets Text/Checked/Visible/Enabled from the current state; does nothing by default.
        protected virtual void InnerUpdate()
        {
        }
    }

    // Process-wide FIFO of actions. Enqueue from any thread; ExecuteNextAction (called on the UI
    // thread, e.g. from Application.Idle) runs at most one.
    public class ActionQueue
    {
        private static readonly ActionQueue s_instance = new ActionQueue();
        private readonly Queue<Action> m_queue = new Queue<Action>();

        private ActionQueue()
        {
        }

        public static ActionQueue GetInstance()
        {
            return s_instance;
        }

        public void Enqueue(Action action)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }
            lock (m_queue)
            {
                m_queue.Enqueue(action);
            }
        }

        public void ExecuteNextAction()
        {
            Action action = null;
            lock (m_queue)
            {
                if (m_queue.Count > 0)
                {
                    action = m_queue.Dequeue();
                }
            }
            if (action != null)
            {
                action.Execute();
            }
        }
    }

    // "Copy": puts the list's selection (IListControl.GetSelectionDataObject) on the clipboard.
    // Enabled when something is selected.
    public abstract class BaseListControlCopy : Action
    {
        private readonly IListControl m_listControl;

        protected BaseListControlCopy(IListControl listControl)
        {
            if (listControl == null)
            {
                throw new ArgumentNullException("listControl");
            }
            m_listControl = listControl;
            Text = "Copy";
            Description = "Copy the selected items to the clipboard.";
        }

        protected IListControl ListControl
        {
            get { return m_listControl; }
        }

        protected override void InnerExecute()
        {
            if (m_listControl.GetSelectedItemCount() > 0)
            {
                CopyToClipboard(m_listControl.GetSelectionDataObject(false));
            }
        }

        protected override void InnerUpdate()
        {
            Enabled = m_listControl.GetSelectedItemCount() > 0;
        }

        // Places the data object on the clipboard, kept after exit; null is ignored.
        protected virtual void CopyToClipboard(object selectionDataObject)
        {
            if (selectionDataObject != null)
            {
                Clipboard.SetDataObject(selectionDataObject, true);
            }
        }
    }

    // "Select All": enabled when the list has items that are not all selected.
    public class ListControlSelectAll : Action
    {
        private readonly IListControl m_listControl;

        public ListControlSelectAll(IListControl listControl)
        {
            if (listControl == null)
            {
                throw new ArgumentNullException("listControl");
            }
            m_listControl = listControl;
            Text = "Select All";
            Description = "Select all items in the list.";
        }

        protected override void InnerExecute()
        {
            m_listControl.SelectAll();
        }

        protected override void InnerUpdate()
        {
            int count = m_listControl.GetItemCount();
            Enabled = count > 0 && m_listControl.GetSelectedItemCount() < count;
        }
    }

    // "Clear Selection": enabled when something is selected.
    public class ListControlClearSelection : Action
    {
        private readonly IListControl m_listControl;

        public ListControlClearSelection(IListControl listControl)
        {
            if (listControl == null)
            {
                throw new ArgumentNullException("listControl");
            }
            m_listControl = listControl;
            Text = "Clear Selection";
            Description = "Deselect all items in the list.";
        }

        protected override void InnerExecute()
        {
            m_listControl.ClearSelection();
        }

        protected override void InnerUpdate()
        {
            Enabled = m_listControl.GetSelectedItemCount() > 0;
        }
    }
}
