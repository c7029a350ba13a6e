using System;
using System.Windows.Forms;

using TelriRo;
using TelriRo.Collections.Specialized;
using TelriRo.Scripting;

using LanneRia.CustomControls;
using LanneRia.Forms;

namespace LanneRia.Controls.Scripting
{
  /// <summary>
  /// Type that wraps a custom combo box for use with the TelriRoScripting library.
  /// </summary>
  public class ComboControl : CustomComboBox, IScriptControl
  {
    ValueModifiedDelegate m_valueModifiedDelegate;

    /// <summary>
    /// Constructor.
    /// </summary>
    public ComboControl()
    {
      this.DropDownStyle = ComboBoxStyle.DropDownList;
      this.SelectedIndexChanged += new EventHandler(ComboControl_SelectedIndexChanged);
    }

    /// <summary>
    /// Sets the tooltip for the control.
    /// </summary>
    /// <param name="tooltip">The tooltip.</param>
    public void SetTooltip(string tooltip)
    {
    }

    void ComboControl_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        if (m_valueModifiedDelegate != null)
        {
          m_valueModifiedDelegate(this);
        }
      }
      catch (Exception ex)
      {
        CustomMessageForm.Show("An exception occurred in the event handler for " + Name + Environment.NewLine + ex.Message + " (" + ex.GetType().ToString() + ")", "Event Handler Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    #region IScriptControl Members

    /// <summary>
    /// Occurs when the value of the control is modified.
    /// </summary>
    public event ValueModifiedDelegate ValueModified
    {
      add
      {
        m_valueModifiedDelegate += value;
      }
      remove
      {
        m_valueModifiedDelegate -= value;
      }
    }

    /// <summary>
    /// Gets or sets the value of the control.
    /// </summary>
    public object TheValue
    {
      get
      {
        return (this.SelectedItem == null ? "" : this.SelectedItem);
      }
      set
      {
        this.SelectedItem = value is bool ? value.ToString() : value;
      }
    }

    /// <summary>
    /// Gets or sets the items in the control if is is a list of some kind.
    /// </summary>
    public string[] TheItems
    {
      get
      {
        StringCollection2 list = new StringCollection2();

        foreach (object item in this.Items)
        {
          list.Add(item.ToString());
        }

        return list.ToArray();
      }
      set
      {
        this.Items.Clear();

        if (value != null)
        {
          this.Items.AddRange(value);
        }
      }
    }

    /// <summary>
    /// Gets or sets the filter of the control.
    /// </summary>
    public string TheFilter
    {
      get
      {
        return "";
      }
      set
      {

      }
    }

    /// <summary>
    /// Gets or sets the minimum value of the control if it pertains to a range of values.
    /// </summary>
    public decimal Minimum
    {
      get
      {
        return 0;
      }
      set
      {
      }
    }

    /// <summary>
    /// Gets or sets the maximum value of the control if it pertains to a range of values.
    /// </summary>
    public decimal Maximum
    {
      get
      {
        return 0;
      }
      set
      {
      }
    }

    /// <summary>
    /// Gets or sets the number of decimal places used in the control.
    /// </summary>
    public int DecimalPlaces
    {
      get
      {
        return 0;
      }
      set
      {
      }
    }

    /// <summary>
    /// Gets or sets the increment value for the control.
    /// </summary>
    public decimal Increment
    {
      get
      {
        return 0;
      }
      set
      {
      }
    }

    /// <summary>
    /// Gets whether a textual label is required for the control.
    /// </summary>
    public bool LabelRequired
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Gets whether the control can be resized.
    /// </summary>
    public bool AllowResize
    {
      get
      {
        return true;
      }
    }
    #endregion
  }
}
