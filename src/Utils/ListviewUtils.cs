/*
 * Static list-view helpers. One builds an array of the selected items' Tag values with a given
 * element type. A cached variant rebuilds that array only when no cache is passed. Another
 * recolors every subitem of an item.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanneRia.Utils
{
    public class ListViewUtils
    {
        public static Array UpdateCachedSelection(Array cachedSelection, Type elementType, ListView listView)
        {
            if (cachedSelection == null)
            {
                return UpdateCachedSelection(elementType, listView);
            }

            return cachedSelection;
        }

        public static Array UpdateCachedSelection(Type elementType, ListView listView)
        {
            int count = listView.SelectedIndices.Count;

            if (count > 0)
            {
                Array items = Array.CreateInstance(elementType, count);

                for (int itemCount = 0; itemCount < count; ++itemCount)
                {
                    // Each Tag must be assignable to elementType or SetValue throws; e.g. two
                    // selected items give a two-element array in SelectedItems order.
                    items.SetValue(listView.SelectedItems[itemCount].Tag, itemCount);
                }

                return items;
            }

            // With no selection an empty typed array is returned, never null, so the cached
            // overload keeps it as a valid cache.
            return Array.CreateInstance(elementType, 0);
        }

        public static void SetAllSubItemProperties(ListViewItem item, System.Drawing.Color forecolor, System.Drawing.Color backcolor)
        {
            foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
            {
                // Color.Empty leaves that color unchanged on each subitem.
                if (forecolor != Color.Empty)
                    subItem.ForeColor = forecolor;

                if (backcolor != Color.Empty)
                    subItem.BackColor = backcolor;
            }
        }
    }
}
