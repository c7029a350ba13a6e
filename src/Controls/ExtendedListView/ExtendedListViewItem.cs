/*
 * A list view item that carries an ID, a visibility flag with a change callback, and three stored
 * color overrides; each constructor swaps its first subitem for an ExtendedListViewSubItem.
 * ExtendedListViewItemCollection subscribes to VisibilityChanged on items it adds and, while its
 * handling is on, removes the row from the shown list or adds it back, keeping the item in its
 * full list either way.
 */
using System.Windows.Forms;
using System.Drawing;

namespace LanneRia.Controls.ExtendedListView
{
	/// <summary>
	/// An extended version of the ListViewItem class that supports customized colors.
	/// <see cref="System.Windows.Forms.ListViewItem"/>
	/// </summary>
	public class ExtendedListViewItem : ListViewItem
	{
		public delegate void VisibilityChangedDelegate(ExtendedListViewItem sender);
		private volatile VisibilityChangedDelegate m_visibilityChanged;

		/// <summary>
		/// Stays -1 until a caller assigns an ID; this class never reads it.
		/// </summary>
		private int m_id = -1;
		private volatile bool m_visible = true;

		/// <summary>
		/// All three overrides start as Color.Empty, and this class only stores them.
		/// </summary>
		Color m_backColorOverride = Color.Empty;
		Color m_backColorAlternateOverride = Color.Empty;
		Color m_foreColorOverride = Color.Empty;

		public ExtendedListViewItem()
			: base()
		{
			this.SubItems[0] = new ExtendedListViewSubItem();
		}

		public ExtendedListViewItem(string text)
			: base(text)
		{
			// Replacing the subitem drops the text the base constructor set, so it is written
			// again.
			this.SubItems[0] = new ExtendedListViewSubItem();
			this.SubItems[0].Text = text;

			// Text constructors pick the dialog font when this check passes, otherwise the icon
			// title font.
			if (TelriRo.Environment2.IsWindows7OrLater)
			{
				this.Font = SystemFonts.DialogFont;
			}
			else
			{
				this.Font = SystemFonts.IconTitleFont;
			}
		}

		public ExtendedListViewItem(string text, int imageIndex)
			: base()
		{
			// The base gets no text here, so text and image index go onto the new subitem.
			this.SubItems[0] = new ExtendedListViewSubItem();
			this.SubItems[0].Text = text;
			((ExtendedListViewSubItem)this.SubItems[0]).ImageIndex = imageIndex;

			if (TelriRo.Environment2.IsWindows7OrLater)
			{
				this.Font = SystemFonts.DialogFont;
			}
			else
			{
				this.Font = SystemFonts.IconTitleFont;
			}
		}

		public ExtendedListViewItem(string text, string imageKey)
			: base(text, imageKey)
		{
			this.SubItems[0] = new ExtendedListViewSubItem();
			this.SubItems[0].Text = text;

			if (TelriRo.Environment2.IsWindows7OrLater)
			{
				this.Font = SystemFonts.DialogFont;
			}
			else
			{
				this.Font = SystemFonts.IconTitleFont;
			}
		}

		public static ExtendedListViewItem SetSubItemsFromTextArray(ExtendedListViewItem item, string[] textArray)
		{
			// An empty array leaves the item untouched; {"a","b","c"} sets subitem 0 to "a" and
			// appends "b" and "c" at indexes 1 and 2.
			if (textArray.Length > 0)
			{
				item.SubItems[0] = new ExtendedListViewSubItem();
				item.SubItems[0].Text = textArray[0];
				
				for (int i = 1; i < textArray.Length; i++)
				{
					item.SubItems.Add(new ExtendedListViewSubItem());
					item.SubItems[i].Text = textArray[i];
				}
			}

			return item;
		}

		public event VisibilityChangedDelegate VisibilityChanged
		{
			// Synchronized locks the instance, so concurrent add and remove calls cannot lose a
			// handler.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_visibilityChanged += value;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_visibilityChanged -= value;
			}
		}

		/// <summary>
		/// Gets or sets the ID of the item.
		/// </summary>
		public int ID
		{
			get { return m_id; }
			set { m_id = value; }
		}

		/// <summary>
		/// Gets of sets whether the item is visible.
		/// </summary>
		public bool Visible
		{
			get { return m_visible; }
			set
			{
				// Fires only on a real change; the field is set first because handlers read
				// sender.Visible to choose between adding and removing the row.
				if (m_visible != value)
				{
					m_visible = value;

					if (m_visibilityChanged != null)
					{
						m_visibilityChanged(this);
					}
				}
			}
		}

		public Color BackColorOverride
		{
			get { return m_backColorOverride; }
			set { m_backColorOverride = value; }
		}

		public Color BackColorAlternateOverride
		{
			get { return m_backColorAlternateOverride; }
			set { m_backColorAlternateOverride = value; }
		}

		public Color ForeColorOverride
		{
			get { return m_foreColorOverride; }
			set { m_foreColorOverride = value; }
		}
	}
}
