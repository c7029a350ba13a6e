// Stand-in for the missing TelriRo library: property attributes read by the auto-generated
// script/options controls (numeric range, file/folder chooser).
using System;

namespace TelriRo.ComponentModel
{
    // Range, step and decimals for a numeric property's spin box, e.g. [DecimalRange(0, 1, 0.1, 1)].
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class DecimalRangeAttribute : Attribute
    {
        private readonly decimal m_minValue;
        private readonly decimal m_maxValue;
        private readonly decimal m_increment;
        private readonly int m_decimalPlaces;

        public DecimalRangeAttribute(double minValue, double maxValue, double increment, int decimalPlaces)
        {
            m_minValue = (decimal)minValue;
            m_maxValue = (decimal)maxValue;
            m_increment = (decimal)increment;
            m_decimalPlaces = decimalPlaces;
        }

        public decimal MinValue
        {
            get { return m_minValue; }
        }

        public decimal MaxValue
        {
            get { return m_maxValue; }
        }

        public decimal Increment
        {
            get { return m_increment; }
        }

        public int DecimalPlaces
        {
            get { return m_decimalPlaces; }
        }
    }

    // Marks a string property as a path: [FileChooser(Filter = "Text (*.txt)|*.txt", IsSaver = true)].
    // Defaults: no filter, file (not folder), single selection, open (not save).
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class FileChooserAttribute : Attribute
    {
        private string m_filter = "";
        private bool m_isFolderChooser;
        private bool m_multiSelection;
        private bool m_isSaver;

        public FileChooserAttribute()
        {
        }

        public string Filter
        {
            get { return m_filter; }
            set { m_filter = value; }
        }

        public bool IsFolderChooser
        {
            get { return m_isFolderChooser; }
            set { m_isFolderChooser = value; }
        }

        public bool MultiSelection
        {
            get { return m_multiSelection; }
            set { m_multiSelection = value; }
        }

        public bool IsSaver
        {
            get { return m_isSaver; }
            set { m_isSaver = value; }
        }
    }
}
