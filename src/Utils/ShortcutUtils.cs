/*
 * Finds and fires menu actions by shortcut, and converts keystrokes to and from the WinForms
 * Shortcut enumeration. The two ExecuteShortcut overloads walk a ToolStrip or classic Menu tree
 * depth-first and click the first action item that is visible, enabled and bound to the requested
 * shortcut. The From methods build a Shortcut member name such as "CtrlShiftA" from the modifiers
 * and KeyName, then resolve it against the enumeration. ToString turns a Shortcut back into
 * display text.
 */
using System;
using System.Windows.Forms;

using System.Text;

using LanneRia.Controls;
using LanneRia.CustomControls;

namespace LanneRia.Utils
{
  public class ShortcutUtils
  {
    public static bool ExecuteShortcut(ToolStripItemCollection toolStripItems, Keys shortcut)
    {
			if (toolStripItems == null)
			{
				throw new ArgumentNullException("toolStripItems");
			}

			if (shortcut == Keys.None)
			{
				return (false);
			}

			// A NullReferenceException anywhere in the walk ends the search, and the method
			// reports false as if nothing matched.
			try
			{
				// Items that are not ActionToolStripMenuItem are skipped together with any
				// drop-down beneath them. Each action item is checked before its DropDownItems, so
				// a parent match wins over a child.
				foreach (ToolStripItem item in toolStripItems)
				{
          ActionToolStripMenuItem  menuItem = item as ActionToolStripMenuItem;

					if (menuItem != null)
					{
						// Update runs on each action item before its Action's Visible and Enabled
						// flags are read.
						menuItem.Update();

						if ((menuItem.Action != null) && menuItem.Action.Visible && menuItem.Action.Enabled && (menuItem.ShortcutKeys == shortcut))
						{
							menuItem.PerformClick();
							return (true);
						}

						if (ExecuteShortcut(menuItem.DropDownItems, shortcut))
						{
							return (true);
						}
					}
				}
			}
			catch (NullReferenceException) { }

			return (false);
		}

    public static bool ExecuteShortcut( Menu.MenuItemCollection menuItems, Shortcut shortcut )
    {
      if ( menuItems == null )
      {
        throw new ArgumentNullException( "menuItems" );
      }

      if ( shortcut == Shortcut.None )
      {
        return ( false );
      }

      try
      {
        foreach ( MenuItem item in menuItems )
        {
          ActionMenuItem  menuItem = item as ActionMenuItem;
          if ( menuItem != null )
          {
            menuItem.Update();

            if ( ( menuItem.Action != null) && menuItem.Action.Visible && menuItem.Action.Enabled && ( menuItem.Shortcut == shortcut ) )
            {
              menuItem.PerformClick();
              return ( true );
            }

            if ( ExecuteShortcut( menuItem.MenuItems, shortcut ) )
            {
              return ( true );
            }
          }
        }
      }
      catch ( NullReferenceException ) {}

      return ( false );
    }

    public static Shortcut FromKeyEventArgs( KeyEventArgs keyEventArgs )
    {
      Keys keyCode = keyEventArgs.KeyCode;

      // A bare modifier key maps to Shortcut.None before any name is built.
      if ( ( keyCode == Keys.Alt ) ||
           ( keyCode == Keys.Shift ) ||
           ( keyCode == Keys.Control ) )
      {
        return ( Shortcut.None );
      }

      StringBuilder   sb  = new StringBuilder();
      if ( keyEventArgs.Alt )
        sb.Append( "Alt" );
      if ( keyEventArgs.Control )
        sb.Append( "Ctrl" );
      if ( keyEventArgs.Shift )
        sb.Append( "Shift" );

      // For example, Ctrl+Shift+A builds "CtrlShiftA", which the case-insensitive parse resolves
      // to Shortcut.CtrlShiftA. A name with no matching member makes Parse throw, and the method
      // then returns Shortcut.None.
      sb.Append( KeyName( keyEventArgs.KeyCode ) );

      try
      {
        return ( (Shortcut) Enum.Parse( typeof(Shortcut), sb.ToString(), true ) );
      }
      catch ( Exception )
      {
        return ( Shortcut.None );
      }
    }

    /// <summary>
    /// Attempts to convert the Keys into a Shortcut.
    /// If it's invalid, returns Shortcut.None
    /// </summary>
    /// <param name="keys">The key combination to convert.</param>
    public static Shortcut FromKeys( Keys keys )
    {
      Keys keyCode = keys;

      if ( ( keyCode == Keys.Alt ) ||
          ( keyCode == Keys.Shift ) ||
          ( keyCode == Keys.Control ) )
      {
        return ( Shortcut.None );
      }

      StringBuilder sb = new StringBuilder();
      // Modifiers are tested as bit flags in the combined value, and Keys.KeyCode masks them off
      // to leave only the key part.
      if ( ( keys & Keys.Alt ) == Keys.Alt )
        sb.Append( "Alt" );
      if ( ( keys & Keys.Control ) == Keys.Control )
        sb.Append( "Ctrl" );
      if ( ( keys & Keys.Shift ) == Keys.Shift )
        sb.Append( "Shift" );

      sb.Append( KeyName( keys & Keys.KeyCode ) );

      string keyString = sb.ToString();
      // The name is checked against every Shortcut member name first, so an unmatched combination
      // returns None without relying on an exception.
      foreach ( string shortcut in Enum.GetNames( typeof( Shortcut ) ) )
      {
        if ( shortcut.Equals( keyString, StringComparison.OrdinalIgnoreCase ) )
        {
          return ( (Shortcut) Enum.Parse( typeof(Shortcut), sb.ToString() ) );
        }
      }

      return ( Shortcut.None );
    }

    // The key's part of a Shortcut name: "Del", "Ins", "Bksp", "1" for D1, "LeftArrow" for Left.
    private static string KeyName( Keys keyCode )
    {
      switch ( keyCode )
      {
        case Keys.Delete: return ( "Del" );
        case Keys.Insert: return ( "Ins" );
        case Keys.Back:   return ( "Bksp" );
        case Keys.Left: case Keys.Right: case Keys.Up: case Keys.Down:
          return ( keyCode.ToString() + "Arrow" );
      }
      // This relies on D0 through D9 being consecutive codes: D7 minus D0 is 7.
      if ( ( Keys.D0 <= keyCode ) && ( keyCode <= Keys.D9 ) )
        return ( ( keyCode - Keys.D0 ).ToString() );
      return ( keyCode.ToString() );
    }

    /// <summary>
    /// Converts a Shortcut into a string, for display.
    /// </summary>
    /// <param name="shortcut">The shortcut to convert.</param>
    public static string ToString( Shortcut shortcut )
    {
      if ( shortcut == Shortcut.None )
      {
        return ( "" );
      }

      StringBuilder   sb    = new StringBuilder();

      int   shortcutNum   = (int) shortcut;
      // The low byte holds the key code, and the Control, Shift and Alt bits sit above it.
      // Modifiers are printed in the order Ctrl, Shift, Alt.
      int   keyValue      = shortcutNum & 0xff;

      if ( ( shortcutNum & (int) Keys.Control ) != 0 )
      {
        sb.Append( "Ctrl+" );
      }
      if ( ( shortcutNum & (int) Keys.Shift ) != 0 )
      {
        sb.Append( "Shift+" );
      }
      if ( ( shortcutNum & (int) Keys.Alt ) != 0 )
      {
        sb.Append( "Alt+" );
      }

      // Key codes 0x70 through 0x7B are F1 through F12, so 0x74 becomes "F5" and CtrlF5 displays
      // as "Ctrl+F5".
      if ( ( 0x70 <= keyValue ) && ( keyValue <= 0x7b ) )
      {
        sb.Append( "F" );
        sb.Append( ( keyValue - 0x70 ) + 1 );
      }
      else
      {
        if ( keyValue == (int) Keys.Delete )
        {
          sb.Append( "Del" );
        }
        else if ( keyValue == (int) Keys.Insert )
        {
          sb.Append( "Ins" );
        }
        else
        {
          // Other keys print as the character with that code, which for letters and digits is the
          // key itself: CtrlS gives "Ctrl+S".
          sb.Append( (char) keyValue );
        }
      }

      return ( sb.ToString() );
    }
  }
}
