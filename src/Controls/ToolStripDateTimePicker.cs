/*
 * Tool strip item hosting a CustomDateTimePicker; DateTimePickerControl returns the hosted control
 * as a DateTimePicker, or null if it is not one.
 */
using System.Windows.Forms;
using System.Drawing.Design; // toolboxbitmap
using System.ComponentModel; // designerserializationvisibility
using System.ComponentModel.Design.Serialization; // rootdesignerserializer
using LanneRia.CustomControls;

namespace LanneRia.Controls
{
	public class ToolStripDateTimePicker : ToolStripControlHost
	{
		public ToolStripDateTimePicker()
			: base( new CustomDateTimePicker() )
		{
		}

		public DateTimePicker DateTimePickerControl
		{
			get
			{
				return Control as DateTimePicker;
			}
		}
	}
}
