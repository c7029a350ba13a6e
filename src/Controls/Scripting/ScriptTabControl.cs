using System;
using System.Windows.Forms;

using TelriRo;
using TelriRo.Scripting;

using LanneRia.CustomControls;

namespace LanneRia.Controls.Scripting
{
  /// <summary>
  /// Type that wraps a custom tab control for use with the TelriRoScripting library.
  /// </summary>
  public class ScriptTabControl : CustomTabControl, IScriptControl
  {
    ValueModifiedDelegate m_valueModifiedDelegate;

    /// <summary>
    /// Sets the tooltip for the control.
    /// </summary>
    /// <param name="tooltip">The tooltip.</param>
    public void SetTooltip(string tooltip)
    {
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
        return null;
      }
      set
      {
        if (m_valueModifiedDelegate != null)
        {
          m_valueModifiedDelegate(this);
        }
      }
    }

    /// <summary>
    /// Gets or sets the items in the control if is is a list of some kind.
    /// </summary>
    public string[] TheItems
    {
      get 
      {
        return null;
      }
      set
      {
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
        return false;
      }
    }
    #endregion
  }
}
