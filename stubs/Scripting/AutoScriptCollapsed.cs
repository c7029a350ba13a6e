// Stand-in for the missing TelriRo library: remembers which group boxes of an automatic script
// control are collapsed, by group name.
using System;
using System.Collections.Generic;

namespace TelriRo.Applications.Controls
{
    public class AutoScriptCollapsedItem
    {
        public AutoScriptCollapsedItem(string name, bool collapsed)
        {
            Name = name;
            Collapsed = collapsed;
        }

        public string Name { get; set; }
        public bool Collapsed { get; set; }
    }

    public class AutoScriptCollapsedCollection
    {
        private readonly Dictionary<string, AutoScriptCollapsedItem> m_items = new Dictionary<string, AutoScriptCollapsedItem>();

        public bool Contains(string name)
        {
            return name != null && m_items.ContainsKey(name);
        }

        // Adds the item, replacing any item of the same name.
        public void Add(AutoScriptCollapsedItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            m_items[item.Name] = item;
        }

        // The item of that name; KeyNotFoundException when there is none.
        public AutoScriptCollapsedItem this[string name]
        {
            get { return m_items[name]; }
        }
    }
}
