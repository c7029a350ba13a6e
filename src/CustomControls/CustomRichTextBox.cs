/*
 * A borderless RichTextBox with a built-in find feature and a context menu of Find, Copy and
 * Select All actions, whose colors follow the shared CustomControlManager options for read-only
 * and editable states. The constructor builds that menu in one of two forms depending on a
 * platform flag. Ctrl+F, F3 and Escape drive a modeless FindForm that NewSearch creates on demand.
 * Each FindNext request from that form reaches m_findForm_FindNext, which searches relative to the
 * position where the search began, wraps once around the text and selects the match. Colors are
 * rechecked on every paint message.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using TelriRo.Applications.Commands;
using TelriRo.Resources;

using LanneRia.Controls;
using LanneRia.Forms;
using LanneRia.Utils;

namespace LanneRia.CustomControls
{
	/// <summary>
	/// CustomRichtextBox.  (richtextbox using the name custom to make differentiation easier.
	/// </summary>
	public class CustomRichTextBox : RichTextBox, IRichTextBox
	{
		#region Nested Classes

		/// <summary>
		/// Menu action that opens or refocuses the find window by calling NewSearch.
		/// </summary>
		public class CustomRichTextBoxFind : TelriRo.Applications.Commands.Action
		{
			protected CustomRichTextBox	m_richTextBox;

			public CustomRichTextBoxFind(CustomRichTextBox richTextBox)
			{
				m_richTextBox	= richTextBox;
				this.Text		= "Find";
			}

			protected override void InnerExecute()
			{
				m_richTextBox.NewSearch();
			}
		}

		public class CustomRichTextBoxCopy : TelriRo.Applications.Commands.Action
		{
			protected CustomRichTextBox	m_richTextBox;

			public CustomRichTextBoxCopy(CustomRichTextBox richTextBox)
			{
				m_richTextBox	= richTextBox;
				this.Text		= "Copy";
			}

			protected override void InnerExecute()
			{
				m_richTextBox.Copy();
			}

			/// <summary>
			/// Copy is shown and enabled only while at least one character is selected.
			/// </summary>
			protected override void InnerUpdate()
			{
				bool hasSelectedText = m_richTextBox.SelectionLength > 0;
				this.Enabled = hasSelectedText;
				this.Visible = hasSelectedText;
			}
		}

		public class CustomRichTextBoxSelectAll : TelriRo.Applications.Commands.Action
		{
			protected CustomRichTextBox	m_richTextBox;

			public CustomRichTextBoxSelectAll(CustomRichTextBox richTextBox)
			{
				m_richTextBox	= richTextBox;
				this.Text		= "Select All";
			}

			protected override void InnerExecute()
			{
				m_richTextBox.SelectAll();
			}

			/// <summary>
			/// Hidden when the box is empty or everything is already selected; e.g. text "abc" with
			/// all three characters selected gives 3 &lt; 3, false, so the item is hidden.
			/// </summary>
			protected override void InnerUpdate()
			{
				bool hasText = (m_richTextBox.Text.Length > 0) &&
							   (m_richTextBox.SelectedText.Length < m_richTextBox.Text.Length);
				this.Enabled = hasText;
				this.Visible = hasText;
			}
		}

		#endregion

		#region Variables

		/// <summary>
		/// True only while m_findForm_FindNext moves the selection itself, so OnSelectionChanged
		/// does not treat that move as the user starting a new search.
		/// </summary>
		private bool			m_findingText;
		private FindForm		m_findForm;
		/// <summary>
		/// Anchor where the current search began; searches wrap around it, and coming back to it
		/// ends the cycle. Stays -1 until the first search.
		/// </summary>
		private int				m_originalSelectionStart = -1;
		
		#endregion

		#region Constructor

		public CustomRichTextBox()
		{
			// Set on the base here because the BorderStyle and HideSelection properties declared
			// below ignore assignments.
			base.BorderStyle = BorderStyle.None;
			base.HideSelection = false;

			//	Setup the context menu to provide access to functions that are disabled.
			bool useActionContextMenu = TelriRo.Environment2.MonoMacForceX11;
			IActionMenuItem	actionContextMenu;
			// ActionContextMenu is used when the X11 flag is set, otherwise
			// ActionContextMenuStrip; both are filled through IActionMenuItem and cast back below
			// to the matching property.
			if (useActionContextMenu)
			{
				actionContextMenu = new ActionContextMenu();
			}
			else
			{
				actionContextMenu = new ActionContextMenuStrip();
			}

			// Ctrl+F, Ctrl+C and Ctrl+A are attached as the items' shortcuts; ProcessCmdKey passes
			// Ctrl+F and Ctrl+C on to the strip's items.
			actionContextMenu.AddActionMenuItem(new CustomRichTextBoxFind(this), TelriRoResources.GetIcon("srch_16.ico").ToBitmap(), Keys.F | Keys.Control);
			actionContextMenu.AddSeparator();
			actionContextMenu.AddActionMenuItem(new CustomRichTextBoxCopy(this), TelriRoResources.GetIcon("copy_16.ico").ToBitmap(), Keys.C | Keys.Control);
			actionContextMenu.AddActionMenuItem(new CustomRichTextBoxSelectAll(this), Keys.A | Keys.Control);

			if (useActionContextMenu)
			{
				this.ContextMenu = (ActionContextMenu) actionContextMenu;
			}
			else
			{
				this.ContextMenuStrip = (ActionContextMenuStrip) actionContextMenu;
			}

			//	Determine if we're on windows 7 or Earlier.
			if (TelriRo.Environment2.IsWindows7OrLater)
			{
				this.Font = SystemFonts.DialogFont;
			}
			else
			{
				this.Font = SystemFonts.IconTitleFont;
			}
		}
		#endregion

		#region Properties

		/// <summary>
		/// Hidden from the designer and not serialized, so the system font picked by the
		/// constructor is not written into designer code.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
			}
		}

		/// <summary>
		/// Always reports None and discards assignments, so the border cannot be switched back on
		/// through this type.
		/// </summary>
		public new BorderStyle BorderStyle
		{
			get
			{
				return System.Windows.Forms.BorderStyle.None;
			}
			set
			{
				//	do nothing
			}
		}

		/// <summary>
		/// Always false, so the selection, including a match found by the find window, stays
		/// highlighted while focus is in that window.
		/// </summary>
		public new bool HideSelection
		{
			get
			{
				return false;
			}
			set
			{
				//	do nothing
			}
		}

		#endregion

		#region Public Functions

		/// <summary>
		/// Uses the control colors when read-only and the window colors when editable. It recolors
		/// by selecting everything, so the previous selection is lost and nothing is selected
		/// afterward.
		/// </summary>
		public void UpdateTextColor()
		{
			CustomControlManager ccm = CustomControlManager.GetInstance();

			Color backColor = this.ReadOnly ? ccm.CustomControlOptions.ControlColor : ccm.CustomControlOptions.WindowColor;
			Color textColor = this.ReadOnly ? ccm.CustomControlOptions.ControlTextColor : ccm.CustomControlOptions.WindowTextColor;

			SelectAll();

			SelectionBackColor = backColor;
			SelectionColor = textColor;

			this.DeselectAll();
		}

		/// <summary>
		/// Collapses the selection to the start of the text; an empty box is left alone.
		/// </summary>
		public void ScrollToTop()
		{
			if (Text.Length > 0)
			{
				this.Select(0, 0);
			}
		}

		public void NewSearch()
		{
			// Closing a modeless form disposes it, so a fresh form is built and its FindNext
			// handler wired whenever none exists or the old one was closed.
			if (m_findForm == null || m_findForm.IsDisposed)
			{
				m_findForm = new FindForm();
				m_findForm.FindNext += new FindForm.FindNextDelegate(m_findForm_FindNext);
			}

			//	Default the find text to the selected text if it doesn't contain any multiple lines.
			string findText = "";
			if (this.SelectedText.Length > 0 && !this.SelectedText.Contains("\n"))
			{
				findText = this.SelectedText;
			}

			// An empty or multi-line selection leaves the text the form already held.
			if (!String.IsNullOrEmpty(findText))
			{
				m_findForm.FindText = findText;
			}

			if (!m_findForm.Visible)
			{
				// this.FindForm() here is the Control method returning the containing form, used
				// as owner, not the FindForm type.
				m_findForm.Show(this.FindForm());
			}
			else
			{
				m_findForm.Focus();
			}
		}
		#endregion

		#region Control Overrides

		protected override void OnSelectionChanged(EventArgs e)
		{
			// A selection change made by the user rather than by the search makes the next Find
			// Next start over from the new position.
			if (!m_findingText && m_findForm != null && !m_findForm.IsDisposed)
			{
				m_findForm.NewSearch = true;
			}

			base.OnSelectionChanged(e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Ctrl+F opens the find window; F3 repeats the search through the form's button and is
			// swallowed even when no form exists; Escape closes the form only while it is visible.
			if (e.KeyCode == Keys.F && e.Modifiers == Keys.Control)
			{
				NewSearch();
				e.SuppressKeyPress = true;
			}
			else if (e.KeyCode == Keys.F3 && e.Modifiers == Keys.None)
			{
				//	Find the next item in the finding
				if (m_findForm != null && !m_findForm.IsDisposed)
				{
					m_findForm.PressFindButton();
				}
				e.SuppressKeyPress = true;
			}
			else if (e.KeyCode == Keys.Escape && e.Modifiers == Keys.None && m_findForm != null && m_findForm.Visible)
			{
				m_findForm.Close();
				e.SuppressKeyPress = true;
			}

			base.OnKeyDown(e);
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// When the menu is a ContextMenu, the strip property stays null and these keys go to
			// the base handling and on to OnKeyDown.
			if (keyData == (Keys.Control | Keys.F) || keyData == (Keys.Control | Keys.C))
			{
				ContextMenuStrip contextMenuStrip = this.ContextMenuStrip;
				if (contextMenuStrip != null)
				{
					bool processed = ShortcutUtils.ExecuteShortcut(contextMenuStrip.Items, keyData);
					if (processed)
					{
						return true;
					}
				}
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			//	Catch the WM_PAINT messages and establish the correct colors that way.
			if (m.Msg == 0xF)
			{
				CustomControlManager ccm = CustomControlManager.GetInstance();

				Color backColor = this.ReadOnly ? ccm.CustomControlOptions.ControlColor : ccm.CustomControlOptions.WindowColor;
				Color textColor = this.ReadOnly ? ccm.CustomControlOptions.ControlTextColor : ccm.CustomControlOptions.WindowTextColor;

				if (this.BackColor != backColor)
				{
					this.BackColor = backColor;
				}
				if (this.ForeColor != textColor)
				{
					this.ForeColor = textColor;
				}
			}

			base.WndProc(ref m);
		}
		#endregion

		#region Private Functions

		/// <summary>
		/// Chooses a range selectionStart..selectionEnd relative to the anchor and searches it; if
		/// that fails, it tries the wrapped part on the other side of the anchor. Example going
		/// down through 100 characters with the anchor at 14: the first range is 14..100; after a
		/// match at 60 of length 3 the range is 63..100; at the end of the text it becomes 0..14;
		/// when the next start equals 14 the range is empty and the search fails.
		/// </summary>
		private void m_findForm_FindNext(FindEventArgs e)
		{
			int selectionStart;
			int selectionEnd;

			if (e.NewSearch)
			{
				// With no selection the anchor is the end of the word under the caret, so a
				// downward search does not first match that word.
				if (this.SelectedText.Length == 0)
				{
					m_originalSelectionStart = GetWordEnd();
				}
				else
				{
					m_originalSelectionStart = this.SelectionStart;
				}
					
				if (e.SearchUp)
				{
					selectionEnd = m_originalSelectionStart;
					selectionStart = 0;

					// An anchor at 0 leaves nothing above it, so the first upward search covers
					// the whole text instead.
					if (selectionEnd == selectionStart && selectionEnd == m_originalSelectionStart)
					{
						selectionEnd = this.Text.Length;
						selectionStart = m_originalSelectionStart;
					}
				}
				else
				{
					selectionStart = m_originalSelectionStart;
					selectionEnd = this.Text.Length;

					// An anchor at the end of the text leaves nothing below it, so the first
					// search covers 0..anchor, the whole text.
					if (selectionStart == selectionEnd && selectionStart == m_originalSelectionStart)
					{
						selectionStart = 0;
						selectionEnd = m_originalSelectionStart;
					}
				}
			}
			else
			{
				if (e.SearchUp)
				{
					// An upward continuation ends at the current match. It starts at 0 while
					// matches lie before the anchor, and at the anchor once the search has wrapped
					// past it.
					selectionEnd = this.SelectionStart;
					if (m_originalSelectionStart <= selectionEnd)
					{
						selectionStart = m_originalSelectionStart;
					}
					else
					{
						selectionStart = 0;
					}

					// Reaching position 0 wraps to anchor..end; reaching the anchor itself leaves
					// an empty range and ends the cycle.
					if (selectionEnd == selectionStart && selectionEnd != m_originalSelectionStart)
					{
						selectionEnd = this.Text.Length;
						selectionStart = m_originalSelectionStart;
					}
				}
				else
				{
					// A downward continuation starts just after the current match and runs to the
					// end before the wrap, or to the anchor after it.
					selectionStart = this.SelectionStart + this.SelectionLength;
					if (m_originalSelectionStart >= selectionStart)
					{
						selectionEnd = m_originalSelectionStart;
					}
					else
					{
						selectionEnd = this.Text.Length;
					}

					// Reaching the end of the text wraps to 0..anchor; reaching the anchor leaves
					// an empty range.
					if (selectionStart == selectionEnd && selectionStart != m_originalSelectionStart)
					{
						selectionStart = 0;
						selectionEnd = m_originalSelectionStart;
					}
				}
			}

			RichTextBoxFinds findArgs = RichTextBoxFinds.None;
			if (e.MatchCase)
			{
				findArgs = findArgs | RichTextBoxFinds.MatchCase;
			}
			if (e.MatchWord)
			{
				findArgs = findArgs | RichTextBoxFinds.WholeWord;
			}
			if (e.SearchUp)
			{
				findArgs = findArgs | RichTextBoxFinds.Reverse;
			}

			m_findingText = true;
			int indexOfFind = -1;

			// An empty range skips searching, so indexOfFind stays -1 and the form is told the
			// search failed.
			if (selectionStart != selectionEnd)
			{
				indexOfFind = Find(e.FindText, selectionStart, selectionEnd, findArgs);

				if (indexOfFind < 0)
				{
					//	No more combos exist to find within the text.  If we have text to the side of the originally stored text then
					//	attempt to fail the search by checking that location
					if (e.SearchUp)
					{
						// Only a range that ended at 0 (up) or at the end of the text (down) still
						// has an unsearched wrapped part to try.
						if (selectionStart == 0)
						{
							indexOfFind = Find(e.FindText, m_originalSelectionStart, Text.Length, findArgs);
						}
					}
					else
					{
						if (selectionEnd == Text.Length)
						{
							indexOfFind = Find(e.FindText, 0, m_originalSelectionStart, findArgs);
						}
					}
				}
			}

			if (indexOfFind >= 0)
			{
				//	Mono's Find returns the match without selecting it.
				Select(indexOfFind, e.FindText.Length);
			}

			m_findingText = false;

			// This flag is how the form learns whether a match was selected.
			e.Successful = (indexOfFind >= 0);
		}

		/// <summary>
		/// Returns the index just past the run of word characters starting at the caret, finding
		/// the caret's line by counting '\n' before it. E.g. with the caret at 5 in the line "foo
		/// bar" starting at 0, it steps over "ar" and returns 7. A caret not on a word character is
		/// returned unchanged.
		/// </summary>
		private int GetWordEnd()
		{
			//	Get the current line and find the rest of the word
			int selectionStart = this.SelectionStart;
			//	Lines[] holds the text's own lines, not the wrapped display lines GetLineFromCharIndex counts.
			string textBefore = this.Text.Substring(0, selectionStart);
			int lineIndex = textBefore.Split('\n').Length - 1;

			// If the counted line does not exist in Lines, the caret is returned as is.
			if (lineIndex < 0 || lineIndex >= this.Lines.Length)
			{
				return selectionStart;
			}

			string thisLine = this.Lines[lineIndex];
			// Start of the caret's line, so selectionStart - charIndex is the column within
			// thisLine.
			int charIndex = textBefore.LastIndexOf('\n') + 1;

			while ( (selectionStart - charIndex) < thisLine.Length && IsWordChar(thisLine[selectionStart - charIndex]))
			{
				++selectionStart;
			}

			return selectionStart;
		}

		/// <summary>
		/// Only ASCII letters, digits and underscore count, so accented letters and all other
		/// characters end a word.
		/// </summary>
		private bool IsWordChar(char c)
		{
			if (c >= 'a' && c <= 'z')
			{
				return true;
			}
			else if (c >= 'A' && c <= 'Z')
			{
				return true;
			}
			else if (c >= '0' && c <= '9')
			{
				return true;
			}
			else if (c == '_')
			{
				return true;
			}
			return false;
		}
		#endregion

		#region IRichTextBox Members

		/// <summary>
		/// These explicit IRichTextBox members forward straight to the control's own properties and
		/// methods.
		/// </summary>
		Point IRichTextBox.Location
		{
			get
			{
				return this.Location;
			}
			set
			{
				this.Location = value;
			}
		}

		string IRichTextBox.Name
		{
			get
			{
				return this.Name;
			}
			set
			{
				this.Name = value;
			}
		}

		bool IRichTextBox.ReadOnly
		{
			get
			{
				return this.ReadOnly;
			}
			set
			{
				this.ReadOnly = value;
			}
		}

		Size IRichTextBox.Size
		{
			get
			{
				return this.Size;
			}
			set
			{
				this.Size = value;
			}
		}

		int IRichTextBox.TabIndex
		{
			get
			{
				return this.TabIndex;
			}
			set
			{
				this.TabIndex = value;
			}
		}

		string IRichTextBox.Rtf
		{
			get
			{
				return this.Rtf;
			}
			set
			{
				this.Rtf = value;
			}
		}

		void IRichTextBox.SelectAll()
		{
			this.SelectAll();
		}

		Color IRichTextBox.SelectionBackColor
		{
			get
			{
				return this.SelectionBackColor;
			}
			set
			{
				this.SelectionBackColor = value;
			}
		}

		Color IRichTextBox.SelectionColor
		{
			get
			{
				return this.SelectionColor;
			}
			set
			{
				this.SelectionColor = value;
			}
		}

		void IRichTextBox.DeselectAll()
		{
			this.DeselectAll();
		}
		#endregion
	}
}
