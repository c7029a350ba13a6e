/*
 * Maps each of the suite's own message box and window enums (results, buttons, icon types, default
 * button, start position, window state) to its Windows Forms counterpart and back, with one static
 * switch per direction. The methods hold no state and do not call one another, so they can be used
 * in any order. A value with no counterpart is never coerced: every switch throws
 * ArgumentException naming the enum and the value, so callers must either stay within the shared
 * members or catch it. A round trip returns the original value except where two Windows Forms
 * values fold onto one suite value.
 */
using System;
using System.Windows.Forms;
using TelriRo;
using TelriRo.Applications.Forms;
using TelriRo.Applications.MessageBoxes;

namespace LanneRia.Utils
{
	/// <summary>
	/// Holds only static methods; nothing here is instantiated or shared between calls.
	/// </summary>
	public class FormUtils
	{
		///<summary>
		///Converts a Applications.MessageBoxes.MessageResult to a System.Windows.Forms.DialogResult.
		///</summary>
		/// <param name="messageResult">A value of Applications.MessageBoxes.MessageResult.</param>
		/// <returns>The corresponding value of System.Windows.Forms.DialogResult.</returns>
		public static DialogResult FromMessageResult(MessageResult messageResult)
		{
			// Only five results are mapped; any other MessageResult member, or an undefined number
			// cast to the enum, reaches the default and throws, with ToString printing the member
			// name or, for an undefined value, its number.
			switch(messageResult)
			{
				case MessageResult.Cancel:
					return DialogResult.Cancel;
				case MessageResult.No:
					return DialogResult.No;
				case MessageResult.None:
					return DialogResult.None;
				case MessageResult.OK:
					return DialogResult.OK;
				case MessageResult.Yes:
					return DialogResult.Yes;
				default:
					throw new System.ArgumentException("MessageResult."+messageResult.ToString()+" is not supported");
			}
		}
		///<remarks>
		///	Converts a System.Windows.Forms.DialogResult to a Applications.MessageBoxes.MessageResult.
		///</remarks>
		/// <param name="dialogResult">A value of System.Windows.Forms.DialogResult</param>
		/// <returns>The corresponding value of Applications.MessageBoxes.MessageResult.</returns>
		public static MessageResult ToMessageResult(DialogResult dialogResult)
		{
			// DialogResult.Abort, Retry and Ignore have no suite value and throw here, so results
			// from a Windows Forms box shown with AbortRetryIgnore or RetryCancel buttons are
			// rejected.
			switch(dialogResult)
			{
				case DialogResult.Cancel:
					return MessageResult.Cancel;
				case DialogResult.No:
					return MessageResult.No;
				case DialogResult.None:
					return MessageResult.None;
				case DialogResult.OK:
					return MessageResult.OK;
				case DialogResult.Yes:
					return MessageResult.Yes;
				default:
					throw new System.ArgumentException("DialogResult."+dialogResult.ToString()+" is not supported");
			}
		}
		///<summary>
		///Converts a Applications.MessageBoxes.MessageButtons to a System.Windows.Forms.MessageBoxButtons.
		///</summary>
		/// <param name="buttons">A value of Applications.MessageBoxes.MessageButtons.</param>
		/// <returns>The corresponding value of System.Windows.Forms.MessageBoxButtons.</returns>
		public static MessageBoxButtons FromMessageButtons(MessageButtons buttons)
		{
			// Only the four button sets the suite defines are mapped, each to the Windows Forms
			// member of the same name.
			switch(buttons)
			{
				case MessageButtons.OK:
					return MessageBoxButtons.OK;
				case MessageButtons.OKCancel:
					return MessageBoxButtons.OKCancel;
				case MessageButtons.YesNo:
					return MessageBoxButtons.YesNo;
				case MessageButtons.YesNoCancel:
					return MessageBoxButtons.YesNoCancel;
				default:
					throw new System.ArgumentException("MessageButtons."+buttons.ToString()+" is not supported");
			}
		}
		///<remarks>
		///	Converts a System.Windows.Forms.MessageBoxButtons to a Applications.MessageBoxes.MessageButtons.
		///</remarks>
		/// <param name="buttons">A value of System.Windows.Forms.MessageBoxButtons.</param>
		/// <returns>The corresponding value of Applications.MessageBoxes.MessageButtons.</returns>
		public static MessageButtons ToMessageButtons(MessageBoxButtons buttons)
		{
			// MessageBoxButtons.AbortRetryIgnore and RetryCancel are not listed, so passing either
			// throws; FromMessageButtons never produces them, so its results always convert back.
			switch(buttons)
			{
				case MessageBoxButtons.OK:
					return MessageButtons.OK;
				case MessageBoxButtons.OKCancel:
					return MessageButtons.OKCancel;
				case MessageBoxButtons.YesNo:
					return MessageButtons.YesNo;
				case MessageBoxButtons.YesNoCancel:
					return MessageButtons.YesNoCancel;
				default:
					throw new System.ArgumentException("MessageBoxButtons."+buttons.ToString()+" is not supported");
			}
		}
		///<summary>
		///Converts a Applications.MessageBoxes.MessageTypes to a System.Windows.Forms.MessageBoxIcon.
		///</summary>
		/// <param name="type">A value of Applications.MessageBoxes.MessageTypes.</param>
		/// <returns>The corresponding value of System.Windows.Forms.MessageBoxIcon.</returns>
		public static MessageBoxIcon FromMessageTypes(MessageTypes type)
		{
			// The suite types map to the Windows Forms names Hand, Asterisk and Exclamation;
			// Windows Forms gives Error and Stop the same value as Hand, Information the same as
			// Asterisk and Warning the same as Exclamation, so those aliases compare equal to the
			// returned values.
			switch(type)
			{
				case MessageTypes.Error:
					return MessageBoxIcon.Hand;
				case MessageTypes.Info:
					return MessageBoxIcon.Asterisk;
				case MessageTypes.None:
					return MessageBoxIcon.None;
				case MessageTypes.Question:
					return MessageBoxIcon.Question;
				case MessageTypes.Warning:
					return MessageBoxIcon.Exclamation;
				default:
					throw new System.ArgumentException("MessageTypes."+type.ToString()+" is not supported");
			}
		}
		///<remarks>
		///	Converts a System.Windows.Forms.MessageBoxIcon to a Applications.MessageBoxes.MessageTypes.
		///</remarks>
		/// <param name="type">A value of System.Windows.Forms.MessageBoxIcon.</param>
		/// <returns>The corresponding value of Applications.MessageBoxes.MessageTypes.</returns>
		public static MessageTypes ToMessageTypes(MessageBoxIcon type)
		{
			// Because the aliases share values, MessageBoxIcon.Error or Stop matches the Hand case
			// and returns MessageTypes.Error, and MessageBoxIcon.Warning matches Exclamation and
			// returns MessageTypes.Warning; only a value equal to none of the five listed, such as
			// an undefined cast number, throws.
			switch(type)
			{
				case MessageBoxIcon.Hand:
					return MessageTypes.Error;
				case MessageBoxIcon.Asterisk:
					return MessageTypes.Info;
				case MessageBoxIcon.None:
					return MessageTypes.None;
				case MessageBoxIcon.Question:
					return MessageTypes.Question;
				case MessageBoxIcon.Exclamation:
					return MessageTypes.Warning;
				default:
					throw new System.ArgumentException("MessageBoxIcon."+type.ToString()+" is not supported");
			}
		}
		///<summary>
		///Converts a Applications.MessageBoxes.MessageButtonDefaults to a System.Windows.Forms.MessageBoxDefaultButton.
		///</summary>
		/// <param name="button">A value of Applications.MessageBoxes.MessageButtonDefaults.</param>
		/// <returns>The corresponding value of System.Windows.Forms.MessageBoxDefaultButton.</returns>
		public static MessageBoxDefaultButton FromMessageButtonDefaults(MessageButtonDefaults button)
		{
			// Each default maps to the Windows Forms member of the same position name; any other
			// value throws.
			switch(button)
			{
				case MessageButtonDefaults.Button1:
					return MessageBoxDefaultButton.Button1;
				case MessageButtonDefaults.Button2:
					return MessageBoxDefaultButton.Button2;
				case MessageButtonDefaults.Button3:
					return MessageBoxDefaultButton.Button3;
				default:
					throw new System.ArgumentException("MessageButtonDefaults."+button.ToString()+" is not supported");
			}
		}
		///<remarks>
		///	Converts a System.Windows.Forms.MessageBoxDefaultButton to a Applications.MessageBoxes.MessageButtonDefaults.
		///</remarks>
		/// <param name="button">A value of System.Windows.Forms.MessageBoxDefaultButton.</param>
		/// <returns>The corresponding value of Applications.MessageBoxes.MessageButtonDefaults.</returns>
		public static MessageButtonDefaults ToMessageButtonDefaults(MessageBoxDefaultButton button)
		{
			// The same-name mapping in reverse, so a default button converts there and back
			// unchanged.
			switch(button)
			{
				case MessageBoxDefaultButton.Button1:
					return MessageButtonDefaults.Button1;
				case MessageBoxDefaultButton.Button2:
					return MessageButtonDefaults.Button2;
				case MessageBoxDefaultButton.Button3:
					return MessageButtonDefaults.Button3;
				default:
					throw new System.ArgumentException("MessageBoxDefaultButton."+button.ToString()+" is not supported");
			}
		}
		///<summary>
		///Converts a Applications.Forms.FormPosition to a System.Windows.Forms.FormStartPosition.
		///</summary>
		/// <param name="formPosition">A value of Applications.Forms.FormPosition.</param>
		/// <returns>The corresponding value of System.Windows.Forms.FormStartPosition.</returns>
		public static FormStartPosition FromFormPosition(FormPosition formPosition)
		{
			// No suite value produces FormStartPosition.WindowsDefaultBounds, so a position set
			// through this method never lets Windows choose the form's size as well as its
			// location.
			switch(formPosition)
			{
				case FormPosition.CenterParent:
					return FormStartPosition.CenterParent;
				case FormPosition.CenterScreen:
					return FormStartPosition.CenterScreen;
				case FormPosition.Manual:
					return FormStartPosition.Manual;
				case FormPosition.WindowsDefaultLocation:
					return FormStartPosition.WindowsDefaultLocation;
				default:
					throw new System.ArgumentException("FormPosition."+formPosition.ToString()+" is not supported");
			}
		}
		///<remarks>
		///	Converts a System.Windows.Forms.FormStartPosition to a Applications.Forms.FormPosition.
		///</remarks>
		/// <param name="formPosition">A value of System.Windows.Forms.FormStartPosition.</param>
		/// <returns>The corresponding value of Applications.Forms.FormPosition.</returns>
		public static FormPosition ToFormPosition(FormStartPosition formPosition)
		{
			// WindowsDefaultBounds is folded into FormPosition.WindowsDefaultLocation, so this
			// direction loses information: converting it here and back through FromFormPosition
			// yields WindowsDefaultLocation.
			switch(formPosition)
			{
				case FormStartPosition.CenterParent:
					return FormPosition.CenterParent;
				case FormStartPosition.CenterScreen:
					return FormPosition.CenterScreen;
				case FormStartPosition.Manual:
					return FormPosition.Manual;
				case FormStartPosition.WindowsDefaultBounds:
					return FormPosition.WindowsDefaultLocation;
				case FormStartPosition.WindowsDefaultLocation:
					return FormPosition.WindowsDefaultLocation;
				default:
					throw new System.ArgumentException("FormStartPosition."+formPosition.ToString()+" is not supported");
			}
		}
		///<summary>
		///Converts a Applications.Forms.FormState to a System.Windows.Forms.FormWindowState.
		///</summary>
		/// <param name="formState">A value of Applications.Forms.FormState.</param>
		/// <returns>The corresponding value of System.Windows.Forms.FormWindowState.</returns>
		public static FormWindowState FromFormState(FormState formState)
		{
			// All three suite states map one to one, so the default branch is reached only by a
			// value outside the enum's members.
			switch(formState)
			{
				case FormState.Maximized:
					return FormWindowState.Maximized;
				case FormState.Minimized:
					return FormWindowState.Minimized;
				case FormState.Normal:
					return FormWindowState.Normal;
				default:
					throw new System.ArgumentException("FormState."+formState.ToString()+" is not supported");
			}
		}
		///<remarks>
		///	Converts a FormWindowState to a Applications.Forms.FormState.
		///</remarks>
		/// <param name="formState">A value of FormWindowState.</param>
		/// <returns>The corresponding value of Applications.Forms.FormState.</returns>
		public static FormState ToFormState(FormWindowState formState)
		{
			// FormWindowState has exactly these three members, so the default throws only for an
			// undefined number cast to the enum.
			switch(formState)
			{
				case FormWindowState.Maximized:
					return FormState.Maximized;
				case FormWindowState.Minimized:
					return FormState.Minimized;
				case FormWindowState.Normal:
					return FormState.Normal;
				default:
					throw new System.ArgumentException("FormWindowState."+formState.ToString()+" is not supported");
			}
		}
	}
}
