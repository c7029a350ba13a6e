using System.ComponentModel;
using System.Windows.Forms;

namespace LanneRia.Controls
{
	/// <summary>
	/// A ToolTip that always appears immediately as a balloon and stays for 30 seconds.
	/// </summary>
  public class BalloonToolTip : System.Windows.Forms.ToolTip
	{
    public BalloonToolTip() : base()
    {
      Initialize();
    }

    public BalloonToolTip(IContainer cont) : base(cont)
    {
      Initialize();
    }

    /// <summary>
    /// Gets or sets the length of time that the ToolTip will be displayed while
    /// the pointer is on a control.
    /// </summary>
    public new int AutoPopDelay
    {
      get
      {
        return base.AutoPopDelay;
      }
      set
      {
        // Do nothing.
      }
    }

    /// <summary>
    /// Gets or sets the length of time it takes for subsequent ToolTip windows
    /// to appear as the pointer moves from one control that requires a ToolTip to another.
    /// </summary>
    public new int ReshowDelay
    {
      get
      {
        return base.ReshowDelay;
      }
      set
      {
        // Do nothing.
      }
    }

    /// <summary>
    /// Gets or sets the time (in milliseconds) that passes before the ToolTip appears.
    /// </summary>
    public new int InitialDelay
    {
      get
      {
        return base.InitialDelay;
      }
      set
      {
        // Do nothing.
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the ToolTip has the classic
    /// square appearance or the newer balloon appearance, which can have rounded
    /// corners and a stem that points to the associated text.
    /// </summary>
    public new bool IsBalloon
    {
      get
      {
        return base.IsBalloon;
      }
      set
      {
        // Do nothing.
      }
    }

    /// <summary>
    /// Initialize the values taking effect on construction.
    /// </summary>
    private void Initialize()
    {
      base.ReshowDelay  = 0;
      base.InitialDelay = 0;
      base.AutoPopDelay = 30 * 1000;
      base.IsBalloon    = true;
    }
  }
}
