/*
 * Keeps a static stack so callers can change Cursor.Current and later restore it. Push saves the
 * current cursor before it sets the new one, and Pop restores the cursor saved most recently, so
 * each Push needs a matching Pop.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LanneRia.Utils
{
	public class CursorUtils
	{
		public static void Push(Cursor cursor)
		{
			if(cursor == null)
			{
				throw new ArgumentNullException("cursor");
			}
			s_cursors.Push(Cursor.Current);
			Cursor.Current = cursor;
		}
		public static void Pop()
		{
			if(s_cursors.Count == 0)
			{
				throw new InvalidOperationException("cursor count is 0, cannot call Cursor2.Pop()");
			}
			Cursor.Current = s_cursors.Pop();
		}

		private static Stack<Cursor> s_cursors = new Stack<Cursor>();
		
	}
}
