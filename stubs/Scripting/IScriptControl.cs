// Stand-in for the missing TelriRo library: the contract of a control placed on a script dialog,
// and the delegate a control raises with itself as argument when the user changes its value.
using System;
using System.Drawing;

namespace TelriRo.Scripting
{
    public delegate void ValueModifiedDelegate(object sender);

    public interface IScriptControl
    {
        Size Size { get; set; }
        Point Location { get; set; }
        int TabIndex { get; set; }
        string Name { get; set; }
        bool Enabled { get; set; }

        object TheValue { get; set; }
        string[] TheItems { get; set; }
        string TheFilter { get; set; }
        decimal Minimum { get; set; }
        decimal Maximum { get; set; }
        int DecimalPlaces { get; set; }
        decimal Increment { get; set; }

        // True when the dialog must put a separate label beside the control.
        bool LabelRequired { get; }

        void SetTooltip(string tooltip);

        event ValueModifiedDelegate ValueModified;
    }
}
