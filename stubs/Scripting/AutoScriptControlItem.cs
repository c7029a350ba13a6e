// Stand-in for the missing TelriRo library: the description of one property shown on an automatic
// script control (a struct: callers copy it, change the copy and store it back).
using System;

namespace TelriRo.Scripting
{
    public struct AutoScriptControlItem : IComparable<AutoScriptControlItem>
    {
        private readonly string m_name;
        private readonly string m_controlType;
        private readonly string m_label;
        private readonly string m_description;
        private readonly string m_category;
        private readonly int m_displayOrder;
        private readonly int m_categoryOrder;
        private object m_value;
        private readonly string m_filter;
        private readonly string[] m_items;
        private readonly decimal m_minimum;
        private readonly decimal m_maximum;
        private readonly int m_decimalPlaces;
        private readonly decimal m_increment;
        private bool m_valueModified;

        // An empty displayName makes the label the property name; null items become an empty array.
        public AutoScriptControlItem(string name, string controlType, string displayName, string description,
            string category, int displayOrder, int categoryOrder, object initialValue, string filter,
            string[] items, decimal minValue, decimal maxValue, int decimalPlaces, decimal increment)
        {
            m_name = name;
            m_controlType = controlType;
            m_label = String.IsNullOrEmpty(displayName) ? name : displayName;
            m_description = description;
            m_category = category;
            m_displayOrder = displayOrder;
            m_categoryOrder = categoryOrder;
            m_value = initialValue;
            m_filter = filter;
            m_items = items ?? new string[0];
            m_minimum = minValue;
            m_maximum = maxValue;
            m_decimalPlaces = decimalPlaces;
            m_increment = increment;
            m_valueModified = false;
        }

        public string Name { get { return m_name; } }
        public string ControlType { get { return m_controlType; } }
        public string Label { get { return m_label; } }
        public string Description { get { return m_description; } }
        public string Category { get { return m_category; } }
        public int CategoryOrder { get { return m_categoryOrder; } }
        public object Value { get { return m_value; } }
        public string Filter { get { return m_filter; } }
        public string[] Items { get { return m_items; } }
        public decimal Minimum { get { return m_minimum; } }
        public decimal Maximum { get { return m_maximum; } }
        public int DecimalPlaces { get { return m_decimalPlaces; } }
        public decimal Increment { get { return m_increment; } }

        // True once the user has changed the value.
        public bool ValueModified { get { return m_valueModified; } }

        public void SetValueModified()
        {
            m_valueModified = true;
        }

        public void UpdateValue(object value)
        {
            m_value = value;
        }

        // Orders by display order, then by label, then by name.
        public int CompareTo(AutoScriptControlItem other)
        {
            int result = m_displayOrder.CompareTo(other.m_displayOrder);
            if (result == 0)
            {
                result = String.Compare(m_label, other.m_label, StringComparison.CurrentCulture);
            }
            if (result == 0)
            {
                result = String.CompareOrdinal(m_name, other.m_name);
            }
            return result;
        }
    }
}
