using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LanneRia.Controls.ExtendedListView
{
	/// <summary>
	/// A collection of ExtendedListViewItem items.
	/// <see cref="System.Windows.Forms.ListView.ListViewItemCollection"/>
	/// </summary>
	public class ExtendedListViewItemCollection : ListView.ListViewItemCollection, IEnumerable<ExtendedListViewItem>
	{
		#region Item collection enumerator

		private class ExtendedListViewItemEnumerator : IEnumerator<ExtendedListViewItem>
		{
			private ExtendedListViewItemCollection m_collection;
			private int m_position = -1;

			public ExtendedListViewItemEnumerator(ExtendedListViewItemCollection collection)
			{
				m_collection = collection;
			}

			public ExtendedListViewItem Current
			{
				get { return m_collection[m_position]; }
			}

			object System.Collections.IEnumerator.Current
			{
				get { return m_collection[m_position]; }
			}

			public bool MoveNext()
			{
				if (m_position < m_collection.Count - 1)
				{
					m_position++;
					return true;
				}

				return false;
			}

			public void Reset()
			{
				m_position = -1;
			}

			public void Dispose()
			{
			}
		}

		#endregion

		#region Events

		public delegate void ItemAddedDelegate(ExtendedListViewItemCollection sender, ExtendedListViewItem item);
		private volatile ItemAddedDelegate m_itemAdded;

		public delegate void ItemRangeAddedDelegate(ExtendedListViewItemCollection sender, ExtendedListViewItem[] items);
		private volatile ItemRangeAddedDelegate m_itemRangeAdded;

		public delegate void ItemInsertedDelegate(ExtendedListViewItemCollection sender, ExtendedListViewItem item, int index);
		private volatile ItemInsertedDelegate m_itemInserted;

		public delegate void ItemRemovedDelegate(ExtendedListViewItemCollection sender, ExtendedListViewItem item);
		private volatile ItemRemovedDelegate m_itemRemoved;

		public delegate void ItemsClearedDelegate(ExtendedListViewItemCollection sender);
		volatile private ItemsClearedDelegate m_itemsCleared;

		public event ItemAddedDelegate ItemAdded
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_itemAdded += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_itemAdded -= value;
			}
		}

		public event ItemRangeAddedDelegate ItemRangeAdded
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_itemRangeAdded += value;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_itemRangeAdded -= value;
			}
		}

		public event ItemInsertedDelegate ItemInserted
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_itemInserted += value;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_itemInserted -= value;
			}
		}

		public event ItemRemovedDelegate ItemRemoved
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_itemRemoved += value;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_itemRemoved -= value;
			}
		}

		public event ItemsClearedDelegate ItemsCleared
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_itemsCleared += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_itemsCleared -= value;
			}
		}

		#endregion

		private ExtendedListView m_owner;
		private List<ExtendedListViewItem> m_itemCollection = new List<ExtendedListViewItem>();
		private bool m_handleItemVisibilityChanged = true;
		private Dictionary<ExtendedListViewItem, ListViewGroup> m_itemGroups = new Dictionary<ExtendedListViewItem, ListViewGroup>();

		public ExtendedListViewItemCollection(ExtendedListView owner)
			: base(owner)
		{
			m_owner = owner;
		}

		/// <summary>
		/// The item at the specified index.
		/// </summary>
		/// <param name="index">Index of the item to get.</param>
		public new ExtendedListViewItem this[int index]
		{
			get { return (ExtendedListViewItem)base[index]; }
			set { base[index] = value; }
		}

		public List<ExtendedListViewItem> InternalList
		{
			get { return m_itemCollection; }
		}

		/// <summary>
		/// Adds an ExtendedListViewItem to the item collection.
		/// </summary>
		/// <param name="item">The item to add.</param>
		/// <returns>The added item.</returns>
		public ExtendedListViewItem Add(ExtendedListViewItem item)
		{
			item.VisibilityChanged += new ExtendedListViewItem.VisibilityChangedDelegate(item_VisibilityChanged);
			
			m_itemCollection.Add(item);

			if (m_itemAdded != null)
			{
				m_itemAdded(this, item);
			}

			base.Add(item);
			return item;
		}

		/// <summary>
		/// Adds a ListViewItem to the item collection.
		/// </summary>
		/// <param name="item">The ListViewItem to add.</param>
		/// <returns>The added item.</returns>
		public new ExtendedListViewItem Add(ListViewItem item)
		{
			if (item is ExtendedListViewItem)
			{
				return Add(item as ExtendedListViewItem);
			}
			else
			{
				throw new ArgumentException("item must be of type ExtendedListViewItem");
			}
		}

		/// <summary>
		/// Creates an item using the specified text.
		/// </summary>
		/// <param name="text">The text of the item to add.</param>
		/// <returns>The added item.</returns>
		public ExtendedListViewItem Add(string text)
		{
			return Add(new ExtendedListViewItem(text));
		}

		/// <summary>
		/// Creates an item using the specified text and image index.
		/// </summary>
		/// <param name="text">The text of the item to add.</param>
		/// <param name="imageIndex">The image index of the item to add.</param>
		public ExtendedListViewItem Add(string text, int imageIndex)
		{
			return Add(new ExtendedListViewItem(text, imageIndex));
		}

		/// <summary>
		/// Adds an item using the specified text and image key.
		/// </summary>
		/// <param name="text">The text of the item to add.</param>
		/// <param name="imageKey">The image key of the item.</param>
		/// <returns>The added item.</returns>
		public ExtendedListViewItem Add(string text, string imageKey)
		{
			return Add(new ExtendedListViewItem(text, imageKey));
		}

		/// <summary>
		/// Creates an item using the specified key, text, and image index.
		/// </summary>
		/// <param name="key">The key of the item to add.</param>
		/// <param name="text">The text of the item to add.</param>
		/// <param name="imageIndex">The image index of the item to add.</param>
		public ExtendedListViewItem Add(string key, string text, int imageIndex)
		{
			ExtendedListViewItem item = new ExtendedListViewItem(text, imageIndex);
			item.Name = key;
			return Add(item);
		}

		/// <summary>
		/// Creates an item using the specified key, text, and image key.
		/// </summary>
		/// <param name="key">The key of the item to add.</param>
		/// <param name="text">The text of the item to add.</param>
		/// <param name="imageKey">The image key of the item to add.</param>
		public ExtendedListViewItem Add(string key, string text, string imageKey)
		{
			ExtendedListViewItem item = new ExtendedListViewItem(text, imageKey);
			item.Name = key;
			return Add(item);
		}

		/// <summary>
		/// Adds an array of items to the item collection.
		/// </summary>
		/// <param name="items">The items to add.</param>
		public void AddRange(ExtendedListViewItem[] items)
		{
			foreach (ExtendedListViewItem item in items)
			{
				item.VisibilityChanged += new ExtendedListViewItem.VisibilityChangedDelegate(item_VisibilityChanged);
				m_itemCollection.Add(item);
			}

			if (m_itemRangeAdded != null)
			{
				m_itemRangeAdded(this, items);
			}

			base.AddRange(items);
		}

		/// <summary>
		/// Inserts an ExtendedListViewItem at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index location where the item is inserted.</param>
		/// <param name="item">The ListViewItem to insert.</param>
		/// <returns>The added item.</returns>
		public ExtendedListViewItem Insert(int index, ExtendedListViewItem item)
		{
			item.VisibilityChanged += new ExtendedListViewItem.VisibilityChangedDelegate(item_VisibilityChanged);

			// The inner list keeps the shown order: the item goes before the one now shown at index.
			m_itemCollection.Insert(index < Count ? m_itemCollection.IndexOf(this[index]) : m_itemCollection.Count, item);

			if (m_itemInserted != null)
			{
				m_itemInserted(this, item, index);
			}

			base.Insert(index, item);
			return item;
		}

		/// <summary>
		/// Inserts a ListViewItem at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index location where the item is inserted.</param>
		/// <param name="item">The ListViewItem to insert.</param>
		/// <returns>The added item.</returns>
		public new ExtendedListViewItem Insert(int index, ListViewItem item)
		{
			if (item is ExtendedListViewItem)
			{
				return Insert(index, item as ExtendedListViewItem);
			}
			else
			{
				throw new ArgumentException("item must be of type ExtendedListViewItem");
			}
		}

		/// <summary>
		/// Creates an item using the specified text and inserts it in the collection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index location where the item is inserted.</param>
		/// <param name="text">The text of the item to insert.</param>
		/// <returns>The added item.</returns>
		public ExtendedListViewItem Insert(int index, string text)
		{
			return Insert(index, new ExtendedListViewItem(text));
		}

		/// <summary>
		/// Creates an item using the specified text and image index and inserts it in the collection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index location where the item is inserted.</param>
		/// <param name="text">The text of the item to insert.</param>
		/// <param name="imageIndex">The image index of the item to insert.</param>
		/// <returns>The added item.</returns>
		public ExtendedListViewItem Insert(int index, string text, int imageIndex)
		{
			return Insert(index, new ExtendedListViewItem(text, imageIndex));
		}

		/// <summary>
		/// Creates an item using the specified text and image key and inserts it in the collection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index location where the item is inserted.</param>
		/// <param name="text">The text of the item to insert.</param>
		/// <param name="imageKey">The image key of the item to insert.</param>
		/// <returns>The added item.</returns>
		public ExtendedListViewItem Insert(int index, string text, string imageKey)
		{
			return Insert(index, new ExtendedListViewItem(text, imageKey));
		}

		/// <summary>
		/// Creates an item using the specified key, text, and image index and inserts it in the collection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index location where the item is inserted.</param>
		/// <param name="key">The key of the item to insert.</param>
		/// <param name="text">The text of the item to insert.</param>
		/// <param name="imageIndex">The image index of the item to insert.</param>
		/// <returns>The added item.</returns>
		public ExtendedListViewItem Insert(int index, string key, string text, int imageIndex)
		{
			ExtendedListViewItem item = new ExtendedListViewItem(text, imageIndex);
			item.Name = key;
			return Insert(index, item);
		}

		/// <summary>
		/// Creates an item using the specified key, text, and image key and inserts it in the collection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index location where the item is inserted.</param>
		/// <param name="key">The key of the item to insert.</param>
		/// <param name="text">The text of the item to insert.</param>
		/// <param name="imageKey">The image key of the item to insert.</param>
		/// <returns>The added item.</returns>
		public ExtendedListViewItem Insert(int index, string key, string text, string imageKey)
		{
			ExtendedListViewItem item = new ExtendedListViewItem(text, imageKey);
			item.Name = key;
			return Insert(index, item);
		}

		/// <summary>
		/// Replaces the ListViewItem at the specified index with a specifed ExtendedListView item.
		/// </summary>
		/// <param name="index">The index of the item that will be replaced.</param>
		/// <param name="item">The replacement item.</param>
		public void Replace(int index, ExtendedListViewItem item)
		{
			int itemIndex = m_itemCollection[index].Index;

			item.Visible = m_itemCollection[index].Visible;
			item.Selected = m_itemCollection[index].Selected;

			item.VisibilityChanged += new ExtendedListViewItem.VisibilityChangedDelegate(item_VisibilityChanged);

			m_itemCollection[index] = item;
			if (itemIndex != -1)
			{
				base[itemIndex] = m_itemCollection[index];
			}
		}

		/// <summary>
		/// Removes a ListViewItem from the collection.
		/// </summary>
		/// <param name="item">A ListViewItem.</param>
		public new void Remove(ListViewItem item)
		{
			if (item is ExtendedListViewItem)
			{
				Remove(item as ExtendedListViewItem);
			}
			else
			{
				throw new ArgumentException("item must be of type ExtendedListViewItem");
			}
		}

		/// <summary>
		/// Removes an ExtendedListViewItem from the collection.
		/// </summary>
		/// <param name="item">An ExtendedListViewItem.</param>
		public void Remove(ExtendedListViewItem item)
		{
			m_itemCollection.Remove(item);
			if (m_itemRemoved != null)
			{
				m_itemRemoved(this, item);
			}
			base.Remove(item);
		}

		/// <summary>
		/// Removes an ExtendedListViewItem by specifying it's index in the collection.
		/// </summary>
		/// <param name="index">The index of the item to be removed</param>
		public new void RemoveAt(int index)
		{
			ExtendedListViewItem item = m_itemCollection[index];
			Remove(item);
		}

		/// <summary>
		/// Removes all items from the collection.
		/// </summary>
		public new void Clear()
		{
			m_itemCollection.Clear();
			if (m_itemsCleared != null)
			{
				m_itemsCleared(this);
			}
			
			base.Clear();
		}

		public void SetVisibility(bool[] visibile)
		{
			if (visibile.Length != m_itemCollection.Count)
			{
				throw new ArgumentException("visible array must be same size as the item collection");
			}

			m_handleItemVisibilityChanged = false;
			try
			{
				List<ExtendedListViewItem> alteredItems = new List<ExtendedListViewItem>();

				for (int i = m_itemCollection.Count - 1; i >= 0; i--)
				{
					bool visible = visibile[i];
					if (visible)
					{
						ExtendedListViewItem curr = m_itemCollection[i];
						if (!curr.Visible)
						{
							curr.Visible = true;

							if (m_owner.Groups.Count > 0)
							{
								curr.Group = m_itemGroups[curr];
								m_itemGroups.Remove(curr);
							}
							
							alteredItems.Add(curr);
						}
					}
					else
					{
						ExtendedListViewItem curr = m_itemCollection[i];
						if (curr.Visible)
						{
							curr.Visible = false;

							if (m_owner.Groups.Count > 0)
							{
								m_itemGroups.Add(curr, curr.Group);
							}

							base.RemoveAt(curr.Index);
						}
					}
				}
				
				base.AddRange(alteredItems.ToArray());
			}
			finally
			{
				m_handleItemVisibilityChanged = true;
			}
		}

		/// <summary>
		/// Gets the number of total items in the collection.
		/// </summary>
		public int CountTotal
		{
			get { return m_itemCollection.Count; }
		}

		/// <summary>
		/// Gets the number of visible items in the collection.
		/// </summary>
		public int CountVisible
		{
			get { return Count; }
		}

		public new IEnumerator<ExtendedListViewItem> GetEnumerator()
		{
			return new ExtendedListViewItemEnumerator(this);
		}

		void item_VisibilityChanged(ExtendedListViewItem sender)
		{
			if (m_handleItemVisibilityChanged)
			{
				if (sender.Visible)
				{
					if (m_owner.Groups.Count > 0)
					{
						sender.Group = m_itemGroups[sender];
						m_itemGroups.Remove(sender);
					}

					base.Add(sender);
				}
				else
				{
					if (m_owner.Groups.Count > 0)
					{
						m_itemGroups.Add(sender, sender.Group);
					}

					base.RemoveAt(sender.Index);
				}
			}
		}
	}
}
