/*
 * Text control whose text the user cannot edit.
 */
namespace LanneRia.Controls.Scripting
{
	public class ReadOnlyTextControl : TextControl
	{
		public ReadOnlyTextControl()
		{
			ReadOnly = true;
		}
	}
}
