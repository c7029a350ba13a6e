/*
 * Main menu that can hold an explicit parent form; without one, ParentForm falls back to the form
 * the menu is attached to.
 */
using System.Windows.Forms;

namespace LanneRia.CustomControls {
	public class CustomMainMenu : MainMenu {
        private Form m_parentForm;

        public CustomMainMenu() {
        }

        public CustomMainMenu(Form parentForm) : this() {
            m_parentForm = parentForm;
        }

        public Form ParentForm {
            get { return m_parentForm ?? GetForm(); }
            set { m_parentForm = value; }
        }
	}
}
