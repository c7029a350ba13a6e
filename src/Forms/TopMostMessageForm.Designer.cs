using System.Windows.Forms;

namespace LanneRia.Forms
{
	partial class TopMostMessageForm
	{
		private string m_selectedButton = null;
		private LanneRia.CustomControls.CustomRichTextBox m_textBox;

		/// <summary>
		/// Displays a custom message box.
		/// </summary>
		/// <param name="message">The custom message.</param>
		/// <param name="title">The title of the message box.</param>
		/// <param name="buttons">The buttons to show.</param>
		/// <returns>The button that was clicked.</returns>
		public static string Show(string message, string title, string[] buttons, bool isTopMost)
		{
			TopMostMessageForm frmMsgBox = new TopMostMessageForm();
			frmMsgBox.MessageText = message;
			frmMsgBox.Text = title;
			frmMsgBox.IsTopMost = isTopMost;
			frmMsgBox.StartPosition = FormStartPosition.CenterScreen;

			frmMsgBox.AddButtons(buttons);

			frmMsgBox.ShowDialog();

			string selectedButton = frmMsgBox.SelectedButton;
			frmMsgBox.Dispose();
			return selectedButton;
		}

		/// <summary>
		/// Displays a message box.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="title">The title of the message box.</param>
		/// <param name="isTopMost">True if the message box is a topmost form, otherwise false.</param>
		/// <returns>Dialog result from a custom message box.</returns>
		public static DialogResult Show(string message, string title, bool isTopMost)
		{
			Show(message, title, new string[] { "OK" }, isTopMost);
			return DialogResult.OK;
		}

		/// <summary>
		/// Displays a message box.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="isTopMost">True if the message box is a topmost form, otherwise false.</param>
		/// <returns>Dialog result from a custom message box.</returns>
		public static DialogResult Show(string message, bool isTopMost)
		{
			return Show(message, Application.ProductName, isTopMost);
		}

		/// <summary>
		/// Displays a custom message box.
		/// </summary>
		/// <param name="message">The custom message.</param>
		/// <param name="title">The title of the message box.</param>
		/// <param name="buttons">The buttons to show.</param>
		/// <returns>The button that was clicked.</returns>
		public static string Show(string message, string title, string[] buttons)
		{
			TopMostMessageForm frmMsgBox = new TopMostMessageForm();
			frmMsgBox.MessageText = message;
			frmMsgBox.Text = title;
			frmMsgBox.StartPosition = FormStartPosition.CenterScreen;
			
			frmMsgBox.AddButtons(buttons);

			frmMsgBox.ShowDialog();

			string selectedButton = frmMsgBox.SelectedButton;
			frmMsgBox.Dispose();
			return selectedButton;
		}

		/// <summary>
		/// Displays a message box.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="title">The title of the message box.</param>
		/// <returns>Dialog result from a custom message box.</returns>
		public static DialogResult Show(string message, string title)
		{
			Show(message, title, new string[] { "OK" });
			return DialogResult.OK;
		}

		/// <summary>
		/// Displays a message box.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <returns>Dialog result from a message box.</returns>
		public static DialogResult Show(string message)
		{
			return Show(message, Application.ProductName);
		}
	}
}
