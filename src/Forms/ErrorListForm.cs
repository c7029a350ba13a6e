/*
 * Shows a modal list of error titles whose details appear in a read-only rich text pane when one
 * is selected. Every ShowMessages and ShowExceptions overload funnels into one full overload per
 * kind, which builds the form, adds a row per item, shows it and disposes it, and shows nothing
 * for an empty collection. Messages use the same text as title and detail and hide the report
 * checkbox. Exceptions use the message as title and the full exception text as detail, and may be
 * recorded through ErrorReporting after the dialog closes.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using System.Windows.Forms;

using TelriRo;
using TelriRo.Reflection;
using TelriRo.Collections;

using TelriRo.Diagnostics.Reporting;
using TelriRo.Diagnostics.Reporting.Remote;

using TelriRo.Resources;
using TelriRo.Utils;

using LanneRia.Forms;

using LanneRia.CustomControls;
using LanneRia.Controls.ExtendedListView;

namespace LanneRia.Forms
{
	public class ErrorListForm : CloseDialogForm
	{
		private CustomCheckBox m_reportAsBugCheckBox;
		private ExtendedListView m_errorListView;
		private ExtendedColumnHeader m_errorColumn;
		private CustomPanel m_errorsPanel;
		private CustomRichTextBox m_contentsTextBox;
		private CustomPanel m_contentsTextBoxPanel;
		private CustomSplitter m_splitter;
		private CustomLabel m_descriptionLabel;

		public ErrorListForm()
		{
			InitializeComponent();
			this.m_errorListView.SelectedIndexChanged += new EventHandler(m_errorListView_SelectedIndexChanged);
		}

		public static void ShowMessages(MessageCollection messages, string title)
		{
			ErrorListForm.ShowMessages(null, messages, title);
		}
		public static void ShowMessages(MessageCollection messages, string title, string description)
		{
			ErrorListForm.ShowMessages(null, messages, title, description);
		}
		public static void ShowMessages(IWin32Window parent, MessageCollection messages, string title)
		{
			ErrorListForm.ShowMessages(parent, messages, title, "The following messages were received:");
		}
		public static void ShowMessages(IWin32Window parent, MessageCollection messages, string title, string description)
		{
			if (title == null)
			{
				throw new ArgumentNullException("title");
			}

			if (messages.Count > 0)
			{
				ErrorListForm errorListForm = new ErrorListForm();
				// A menu caption such as "&Open..." becomes "Open" as the window title.
				errorListForm.Text = title.Replace("...", "").Replace("&", "");
				errorListForm.Description = description;

				errorListForm.ReportAsBugEnabled = false;
				errorListForm.ReportAsBugVisible = false;

				foreach (string message in messages.ToArray())
				{
					errorListForm.AddErrorListItem(message, message);
				}

				// Without an owner the dialog is centered on the screen; with one, the form's own
				// StartPosition applies.
				if (parent == null)
				{
					errorListForm.StartPosition = FormStartPosition.CenterScreen;
				}

				errorListForm.ShowDialog(parent);
				// ShowDialog does not dispose a form when it closes, so it is disposed here.
				errorListForm.Dispose();
			}
		}

		public static void ShowExceptions(ExceptionCollection exceptions, string title)
		{
			ErrorListForm.ShowExceptions(null, exceptions, title);
		}
		public static void ShowExceptions(ExceptionCollection exceptions, string title, bool hideReportAsBug)
		{
			ErrorListForm.ShowExceptions(null, exceptions, title, hideReportAsBug);
		}
		public static void ShowExceptions(ExceptionCollection exceptions, string title, string description)
		{
			ErrorListForm.ShowExceptions(null, exceptions, title, description, false);
		}
		public static void ShowExceptions(ExceptionCollection exceptions, string title, string description, bool hideReportAsBug)
		{
			ErrorListForm.ShowExceptions(null, exceptions, title, description, hideReportAsBug);
		}
		public static void ShowExceptions(IWin32Window parent, ExceptionCollection exceptions, string title)
		{
			ErrorListForm.ShowExceptions(parent, exceptions, title, "The following errors occured:", false);
		}
		public static void ShowExceptions(IWin32Window parent, ExceptionCollection exceptions, string title, bool hideReportAsBug)
		{
			ErrorListForm.ShowExceptions(parent, exceptions, title, "The following errors occured:", hideReportAsBug);
		}
		public static void ShowExceptions(IWin32Window parent, ExceptionCollection exceptions, string title, string description, bool hideReportAsBug)
		{
			if (title == null)
			{
				throw new ArgumentNullException("title");
			}

			if (exceptions.Count > 0)
			{
				ErrorListForm errorListForm = new ErrorListForm();
				errorListForm.Text = title.Replace("...", "").Replace("&", "");
				errorListForm.Description = description;

                // The checkbox is enabled only when the remote reporting policy is Enabled, and
                // hidden when the caller asks for that.
                errorListForm.ReportAsBugEnabled = RemoteErrorReporting.RemoteErrorReportingPolicy == RemoteErrorReportingPolicy.Enabled;
				errorListForm.ReportAsBugVisible = !hideReportAsBug;

				foreach (Exception exception in exceptions.ToArray())
				{
					errorListForm.AddErrorListItem(exception.Message, ExceptionUtils.ToString(exception, true));
				}

				if (parent == null)
				{
					errorListForm.StartPosition = FormStartPosition.CenterScreen;
				}

				errorListForm.ShowDialog(parent);

				// The checkbox starts checked, so closing without touching it reports every
				// exception; the title is set as a watch only for the duration of the recording.
				if ((!hideReportAsBug) && (errorListForm.ReportAsBugEnabled) && (errorListForm.ReportAsBugChecked))
				{
					ErrorReporting.SetWatch("ErrorMessageList_titleText", errorListForm.Text);

					foreach (Exception exception in exceptions.ToArray())
					{
						ErrorReporting.RecordException(exception);
					}

					ErrorReporting.ClearWatch("ErrorMessageList_titleText");
				}

				errorListForm.Dispose();
			}
		}

        public bool ReportAsBugEnabled
        {
            get
            {
                return this.m_reportAsBugCheckBox.Enabled;
            }
            set
            {
                this.m_reportAsBugCheckBox.Enabled = value;

				// The caption is replaced on every set, so a disabled box explains why it cannot
				// be checked.
				if (this.m_reportAsBugCheckBox.Enabled)
				{
					this.m_reportAsBugCheckBox.Text = "Report as Bug  (Recommended)";
				}
				else
				{
					this.m_reportAsBugCheckBox.Text = "Report as Bug  (Remote error reporting must first be enabled)";
				}
            }
        }
        public bool ReportAsBugVisible
        {
            get
            {
                return this.m_reportAsBugCheckBox.Visible;
            }
            set
            {
                this.m_reportAsBugCheckBox.Visible = value;
            }
        }
        public bool ReportAsBugChecked
        {
            get
            {
                return this.m_reportAsBugCheckBox.Checked;
            }
            set
            {
                this.m_reportAsBugCheckBox.Checked = value;
            }
        }
		public string Description
		{
			get
			{
				return this.m_descriptionLabel.Text;
			}
			set
			{
				this.m_descriptionLabel.Text = value;
			}
		}

		public void AddErrorListItem(string title, string contents)
		{
			// BeginUpdate and EndUpdate bracket the add so the list redraws once; the column only
			// widens, to the measured title width plus 10 px, e.g. a 600 px title makes it 610,
			// while shorter titles leave the designer's 527.
			this.m_errorListView.BeginUpdate();

			using (Graphics graphics = this.CreateGraphics())
			{
				ExtendedListViewItem item = new ExtendedListViewItem();
				item.Text = title;
				item.Tag = contents;
				this.m_errorListView.Items.Add(item);
				int width = graphics.MeasureString(title, this.m_errorListView.Font).ToSize().Width + 10;
				if (width > this.m_errorColumn.Width)
				{
					this.m_errorColumn.Width = width;
				}
			}

			this.m_errorListView.EndUpdate();
		}

		private void m_errorListView_SelectedIndexChanged(object sender, EventArgs e)
		{
            System.IO.StringWriter stringWriter = new System.IO.StringWriter();

            // Builds a one-font RTF document by hand. Backslashes are escaped first so the
            // backslashes added before braces are not doubled, and each newline becomes \par so
            // line breaks survive, e.g. "a{b}" then a newline becomes "a\{b\}\par". With nothing
            // selected the pane is reset to an empty document.
            stringWriter.WriteLine("{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fswiss\\fprq2\\fcharset0 Tahoma;}}");

			if (this.m_errorListView.SelectedItems.Count > 0)
			{
                stringWriter.WriteLine(@"\viewkind4\uc1\pard\f0\fs18\ " + this.m_errorListView.SelectedItems[0].Tag.ToString().Replace(@"\", "\\\\").Replace("{", "\\{").Replace("}", "\\}").Replace("\n", "\\par\n") + "\\par");
            }

            stringWriter.WriteLine("}");

            this.m_contentsTextBox.Rtf = stringWriter.ToString();

			// The generated RTF has no color table, so the whole text is recolored with the
			// theme's control colors when read-only or window colors otherwise, then deselected.
			CustomControlManager manager = CustomControlManager.GetInstance();
			Color selectionBackColor = this.m_contentsTextBox.ReadOnly ? manager.CustomControlOptions.ControlColor : manager.CustomControlOptions.WindowColor;
			Color selectionColor = this.m_contentsTextBox.ReadOnly ? manager.CustomControlOptions.ControlTextColor : manager.CustomControlOptions.WindowTextColor;
			this.m_contentsTextBox.SelectAll();
			this.m_contentsTextBox.SelectionBackColor = selectionBackColor;
			this.m_contentsTextBox.SelectionColor = selectionColor;
			this.m_contentsTextBox.DeselectAll();
		}

		/// <summary>
		/// m_buttonPanel and m_mainPanel come from CloseDialogForm; this adds the checkbox to the
		/// first and the list area to the second. The list sorts ascending, so rows may appear in
		/// title order rather than the order they were added.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_errorColumn = new LanneRia.Controls.ExtendedListView.ExtendedColumnHeader();
            this.m_descriptionLabel = new LanneRia.CustomControls.CustomLabel();
            this.m_reportAsBugCheckBox = new LanneRia.CustomControls.CustomCheckBox();
            this.m_errorListView = new LanneRia.Controls.ExtendedListView.ExtendedListView();
            this.m_errorsPanel = new LanneRia.CustomControls.CustomPanel();
            this.m_splitter = new LanneRia.CustomControls.CustomSplitter();
            this.m_contentsTextBox = new LanneRia.CustomControls.CustomRichTextBox();
            this.m_contentsTextBoxPanel = new LanneRia.CustomControls.CustomPanel();
            this.m_contentsTextBoxPanel.SuspendLayout();
            this.m_buttonPanel.SuspendLayout();
            this.m_mainPanel.SuspendLayout();
            this.m_errorsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_errorColumn
            // 
            this.m_errorColumn.Name = "m_errorColumn";
            this.m_errorColumn.Width = 527;
            // 
            // m_buttonPanel
            // 
            this.m_buttonPanel.Controls.Add(this.m_reportAsBugCheckBox);
            // 
            // m_mainPanel
            // 
            this.m_mainPanel.Controls.Add(this.m_errorsPanel);
            this.m_mainPanel.Controls.Add(this.m_descriptionLabel);
            this.m_mainPanel.Size = new System.Drawing.Size(616, 253);
            // 
            // m_descriptionLabel
            // 
            this.m_descriptionLabel.Location = new System.Drawing.Point(8, 0);
            this.m_descriptionLabel.Name = "m_descriptionLabel";
            this.m_descriptionLabel.Size = new System.Drawing.Size(600, 24);
            this.m_descriptionLabel.TabIndex = 0;
            this.m_descriptionLabel.Text = "Errors";
            this.m_descriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_reportAsBugCheckBox
            // 
            this.m_reportAsBugCheckBox.Checked = true;
            this.m_reportAsBugCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_reportAsBugCheckBox.Location = new System.Drawing.Point(8, 8);
            this.m_reportAsBugCheckBox.Name = "m_reportAsBugCheckBox";
            this.m_reportAsBugCheckBox.Size = new System.Drawing.Size(512, 24);
            this.m_reportAsBugCheckBox.TabIndex = 1;
            this.m_reportAsBugCheckBox.Text = "Report As Bug  (Recommended)";
            this.m_reportAsBugCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_errorListView
            // 
            this.m_errorListView.AllowColumnReorder = false;
            this.m_errorListView.AllowedDragDropEffects = System.Windows.Forms.DragDropEffects.Copy;
            this.m_errorListView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.m_errorListView.ExtendedColumns.Add(this.m_errorColumn);
            this.m_errorListView.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_errorListView.DragDropEnabled = true;
            this.m_errorListView.FullRowSelect = true;
            this.m_errorListView.GridLines = false;
            this.m_errorListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.m_errorListView.Location = new System.Drawing.Point(0, 0);
            this.m_errorListView.MaintainSelection = false;
            this.m_errorListView.MultiSelect = false;
            this.m_errorListView.Name = "m_errorListView";
            this.m_errorListView.Size = new System.Drawing.Size(600, 85);
            this.m_errorListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_errorListView.TabIndex = 1;
            // 
            // m_errorsPanel
            // 
            this.m_errorsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_errorsPanel.Controls.Add(this.m_contentsTextBoxPanel);
            this.m_errorsPanel.Controls.Add(this.m_splitter);
            this.m_errorsPanel.Controls.Add(this.m_errorListView);
            this.m_errorsPanel.Location = new System.Drawing.Point(8, 27);
            this.m_errorsPanel.Name = "m_errorsPanel";
            this.m_errorsPanel.Size = new System.Drawing.Size(600, 220);
            this.m_errorsPanel.TabIndex = 2;
            // 
            // m_splitter
            // 
            this.m_splitter.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_splitter.Location = new System.Drawing.Point(0, 85);
            this.m_splitter.Name = "m_splitter";
            this.m_splitter.Size = new System.Drawing.Size(600, 3);
            this.m_splitter.TabIndex = 2;
            this.m_splitter.TabStop = false;
            // 
            // m_contentsTextBox
            // 
            this.m_contentsTextBox.BackColor = System.Drawing.Color.White;
            this.m_contentsTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_contentsTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_contentsTextBox.HideSelection = false;
            this.m_contentsTextBox.Location = new System.Drawing.Point(0, 88);
            this.m_contentsTextBox.Name = "m_contentsTextBox";
            this.m_contentsTextBox.ReadOnly = true;
            this.m_contentsTextBox.Size = new System.Drawing.Size(600, 132);
            this.m_contentsTextBox.TabIndex = 3;
            this.m_contentsTextBox.Text = "";
            // 
            // m_contentsTextBoxPanel
            // 
            this.m_contentsTextBoxPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_contentsTextBoxPanel.ControlOptionsOverride = null;
            this.m_contentsTextBoxPanel.Controls.Add(this.m_contentsTextBox);
            this.m_contentsTextBoxPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_contentsTextBoxPanel.Location = new System.Drawing.Point(0, 88);
            this.m_contentsTextBoxPanel.Name = "m_contentsTextBoxPanel";
            this.m_contentsTextBoxPanel.Size = new System.Drawing.Size(600, 132);
            this.m_contentsTextBoxPanel.TabIndex = 3;
            this.m_contentsTextBoxPanel.UseWindowBackColor = false;
            // 
            // ErrorListForm
            // 
            this.ClientSize = new System.Drawing.Size(616, 293);
            this.ControlBox = true;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Name = "ErrorListForm";
            this.Text = "Error List Form";
            this.m_contentsTextBoxPanel.ResumeLayout(false);
            this.m_buttonPanel.ResumeLayout(false);
            this.m_mainPanel.ResumeLayout(false);
            this.m_errorsPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}
	}
}
