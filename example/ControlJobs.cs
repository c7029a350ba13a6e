/*
 * Jobs of the controls and theme area: date and time pickers, search boxes, find in text, graphs
 * and histograms, and every Custom* control in the dark theme. Each job fills the MainForm, runs
 * it and prints what the controls give back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using TelriRo.Applications;

using LanneRia.Controls;
using LanneRia.CustomControls;
using LanneRia.Forms;

namespace Example
{
    public static partial class Program
    {
        /// <summary>
        /// Sets up five control jobs; each builds its controls and hands them to RunMain, which
        /// sizes and places the main form, adds the controls and blocks in Application.Run until
        /// the form is closed. Values come back in two ways: event handlers print while the user
        /// works, and FormClosed handlers print the final state of the controls. Theme also writes
        /// a colour scheme to a temp file, which its Load button reads back and assigns to the
        /// shared CustomControlManager instance before repainting the whole form.
        /// </summary>
        static partial void AddControlJobs(Dictionary<string, Action<MainForm>> jobs)
        {
            jobs.Add("datetime", DateAndTime);
            jobs.Add("search", Search);
            jobs.Add("find", Find);
            jobs.Add("graph", Graph);
            jobs.Add("theme", Theme);
        }

        // Docks the controls in the order given (a Fill control last) and runs the form at the top
        // left, running menu actions when idle; Ctrl+Q closes it.
        static void RunMain(MainForm main, int width, int height, params Control[] controls)
        {
            main.AutoCommandExecutionEnabled = true;
            main.KeyPreview = true;
            // BeginInvoke posts Close to the message queue, so the form closes after this KeyDown
            // handler has returned; KeyPreview lets the form see the key even when a child control
            // has focus.
            main.KeyDown += (sender, e) => { if (e.KeyData == (Keys.Control | Keys.Q)) main.BeginInvoke(new MethodInvoker(main.Close)); };
            main.StartPosition = FormStartPosition.Manual;
            main.Location = Point.Empty;
            main.ClientSize = new Size(width, height);
            // Adding from the end makes controls[0] the last child in Controls, and WinForms docks
            // children from the last to the first, so the first control given takes its edge first
            // and the Fill control, added first, gets what is left. With (strip, date, time), time
            // goes in at index 0 and strip at 2, so strip docks at the very top, date below it,
            // then time.
            for (int i = controls.Length - 1; i >= 0; i--)
            {
                main.Controls.Add(controls[i]);
            }
            Application.Run(main);
        }

        static void DateAndTime(MainForm main)
        {
            DatePicker date = new DatePicker { Dock = DockStyle.Top, Value = new DateTime(2024, 3, 15) };
            TimePicker time = new TimePicker { Dock = DockStyle.Top, Time = new DateTime(2000, 1, 1, 23, 58, 0) };
            ToolStripDateTimePicker stripDate = new ToolStripDateTimePicker();
            // The tool strip item exposes its inner picker through DateTimePickerControl, so the
            // value goes on that control while Width sizes the item.
            stripDate.DateTimePickerControl.Value = new DateTime(2024, 1, 31);
            stripDate.Width = 240;
            CustomToolStrip strip = new CustomToolStrip();
            strip.Items.Add(new ToolStripLabel("Due:"));
            strip.Items.Add(stripDate);
            // Reads all three pickers when the form closes, dates as year-month-day and the time
            // as hours and minutes, with time.Value printed beside it.
            main.FormClosed += delegate
            {
                Print("date", date.Value.ToString("yyyy-MM-dd"));
                Print("time", time.Time.ToString("HH:mm") + " (" + time.Value + " minutes)");
                Print("toolstrip date", stripDate.DateTimePickerControl.Value.ToString("yyyy-MM-dd"));
            };
            RunMain(main, 320, 260, strip, date, time);
        }

        static void Search(MainForm main)
        {
            SearchBox box = new SearchBox { Dock = DockStyle.Top };
            // Both events of each box are printed, so the order in which Modified and Finalized
            // arrive can be seen; the tool strip version exposes the same events through
            // SearchBoxControl.
            box.SearchTextModified += text => Print("search modified", text);
            box.SearchTextFinalized += text => Print("search finalized", text);
            ToolStripSearchBox stripBox = new ToolStripSearchBox();
            // Sets the hosted control's minimum size to 200 by 19 pixels, so the strip item is
            // given at least that much room.
            stripBox.Control.MinimumSize = new Size(200, 19);
            stripBox.SearchBoxControl.SearchTextModified += text => Print("toolstrip search modified", text);
            stripBox.SearchBoxControl.SearchTextFinalized += text => Print("toolstrip search finalized", text);
            CustomToolStrip strip = new CustomToolStrip();
            strip.Items.Add(stripBox);
            // box is given after strip, so the strip docks at the top and the search box sits
            // below it.
            RunMain(main, 320, 80, strip, box);
        }

        static void Find(MainForm main)
        {
            CustomRichTextBox text = new CustomRichTextBox { Dock = DockStyle.Top, Height = 110 };
            // The sample repeats "cat", "dog", "mat" and "the" across three lines, so a search for
            // one of them has several matches, some after a line break.
            text.Text = "The cat sat on the mat while the dog slept by the door and the bird sang to the cat.\nA cat is not a dog, but the cat\nlikes the dog and the mat.";
            PrintSelections("selected", text);
            LineNumberRichTextBox numbered = new LineNumberRichTextBox { Dock = DockStyle.Fill };
            // Builds twelve lines, "line number 1" through "line number 12", joined by line feeds.
            numbered.Text = string.Join("\n", Enumerable.Range(1, 12).Select(i => "line number " + i));
            // The watched control is the inner TextBox, because PrintSelections takes a
            // RichTextBox.
            PrintSelections("line selected", numbered.TextBox);
            // Line feeds are escaped, so a copied multi-line selection prints on one output line.
            main.FormClosed += delegate { Print("clipboard", Clipboard.GetText().Replace("\n", "\\n")); };
            RunMain(main, 480, 300, text, numbered);
        }

        // Prints each new selection once it has settled (Mono raises the event before the length is set).
        static void PrintSelections(string name, RichTextBox box)
        {
            // The handler captures shown, which holds the last printed selection; it starts empty,
            // so the first non-empty selection always prints.
            string shown = "";
            box.SelectionChanged += delegate
            {
                // BeginInvoke defers the read until messages queued ahead of it are handled, which
                // is when the selection has settled.
                box.BeginInvoke(new MethodInvoker(delegate
                {
                    string selection = box.SelectionStart + " " + box.SelectedText.Replace("\n", "\\n");
                    // Start and text together identify a selection, so the same word selected at
                    // another place prints again, while a zero-length selection such as a caret
                    // move prints nothing.
                    if (box.SelectionLength > 0 && selection != shown)
                    {
                        Print(name, shown = selection);
                    }
                }));
            };
        }

        static void Graph(MainForm main)
        {
            GraphControl graph = new GraphControl { Dock = DockStyle.Fill };
            // Pass p = 0 builds the "Sine" pane from sin(x/3) and p = 1 the "Squares" pane from x
            // squared, each over the 21 integers 0 to 20; at x = 20 they give about 0.37 and 400.
            for (int p = 0; p < 2; p++)
            {
                ZedGraph.GraphPane pane = graph.AddGraphPane(p == 0 ? "Sine" : "Squares", "x", "y");
                ZedGraph.PointPairList points = new ZedGraph.PointPairList();
                for (int x = 0; x <= 20; x++)
                {
                    points.Add(x, p == 0 ? Math.Sin(x / 3.0) : x * x);
                }
                pane.AddCurve(p == 0 ? "sin" : "square", points, p == 0 ? Color.Orange : Color.DeepSkyBlue);
                // AxisChange rescales this pane's axes to the points just added; the FormClosed
                // print later reads the resulting Min and Max.
                pane.AxisChange();
            }
            // SingleRow places the two panes side by side.
            graph.SetLayout(ZedGraph.PaneLayout.SingleRow);
            graph.AxisChange();

            Histogram histogram = new Histogram { Dock = DockStyle.Bottom, Height = 80, DisplayColor = Color.ForestGreen };
            histogram.MouseMoveValue += value => Print("histogram value", value);
            HistogramPlus plus = new HistogramPlus { Dock = DockStyle.Bottom, Height = 110, HistrogramColor = Color.Orange };
            CustomFlowLayoutPanel buttons = new CustomFlowLayoutPanel { Dock = DockStyle.Bottom, Height = 30 };
            // Each data row pairs with the HistogramType at the same index: Bars gets six values
            // from 10 to 90, Filled five from 1000 to 5000, and Lines seven from 3 to 7 with
            // repeats.
            long[][] data = { new long[] { 10, 40, 25, 90, 60, 30 }, new long[] { 1000, 5000, 3000, 2000, 4000 }, new long[] { 3, 7, 5, 4, 6, 7, 3 } };
            HistogramType[] types = { HistogramType.Bars, HistogramType.Filled, HistogramType.Lines };
            for (int i = 0; i < types.Length; i++)
            {
                // n copies the loop counter so each Click handler keeps its own index; capturing i
                // would give every handler the final value 3, which is past the end of types.
                int n = i;
                CustomButton button = new CustomButton { Text = types[n].ToString() };
                button.Click += delegate
                {
                    histogram.DisplayType = types[n];
                    histogram.SetValues(data[n]);
                    // The formatter appends " units", so a value of 90 becomes "90 units".
                    plus.SetValues(data[n], value => value + " units", types[n]);
                    Print("histogram range", histogram.SmallestValue + ".." + histogram.LargestValue);
                    // The labels are read from the second child of HistogramPlus by position, so
                    // this print depends on that control's child order.
                    Print("histogram labels", string.Join(" / ", plus.Controls[1].Controls.Cast<Control>().Select(c => c.Text)));
                };
                buttons.Controls.Add(button);
            }
            main.FormClosed += delegate
            {
                // Prints each pane's axis ranges as they stand when the form closes.
                foreach (ZedGraph.GraphPane pane in graph.MasterPane.PaneList)
                {
                    Print("pane " + pane.Title.Text, "x " + pane.XAxis.Scale.Min + ".." + pane.XAxis.Scale.Max + ", y " + pane.YAxis.Scale.Min + ".." + pane.YAxis.Scale.Max);
                }
            };
            // histogram comes first, so it docks at the very bottom, plus above it and the buttons
            // above that, and the Fill graph takes the rest.
            RunMain(main, 640, 520, histogram, plus, buttons, graph);
        }

        // Repaints a control and everything in it (Mono's Refresh repaints only the first level).
        static void Repaint(Control control)
        {
            // Invalidates this level, then recurses into each child, so every nested control is
            // marked for repainting; recursion stops at controls with no children.
            control.Invalidate();
            foreach (Control child in control.Controls)
            {
                Repaint(child);
            }
        }

        static void Theme(MainForm main)
        {
            // The options make a round trip through this fixed temp file: written here, read back
            // by the Load button.
            string file = Path.Combine(Path.GetTempPath(), "lanneria-theme.xml");
            CustomControlOptions saved = new CustomControlOptions();
            saved.ControlColor = Color.FromArgb(40, 48, 72);
            saved.WindowColor = Color.FromArgb(24, 28, 44);
            saved.WindowTextColor = Color.LightSkyBlue;
            saved.ProgressBarColor = Color.DarkOrange;
            // The same type is passed to LoadCustomControlOptions in the Load handler, pairing the
            // save with the load.
            CustomControlManager.SaveCustomControlOptions(file, saved, typeof(CustomControlOptions));

            CustomMenuStrip menu = new CustomMenuStrip();
            ToolStripMenuItem fileMenu = new ToolStripMenuItem("&File");
            fileMenu.DropDownItems.Add("E&xit", null, delegate { main.Close(); });
            menu.Items.Add(fileMenu);

            CustomToolStripProgressBar stripProgress = new CustomToolStripProgressBar();
            CustomToolStripComboBox stripCombo = new CustomToolStripComboBox();
            stripCombo.Items.AddRange(new object[] { "small", "medium", "large" });
            // Index 1 starts the strip combo on "medium", whose text is printed on close.
            stripCombo.SelectedIndex = 1;
            CustomToolStrip tools = new CustomToolStrip();
            tools.Items.Add(stripProgress);
            tools.Items.Add(stripCombo);

            CustomStatusStrip status = new CustomStatusStrip();
            status.Items.Add(new ToolStripStatusLabel("Ready"));

            CustomButton load = new CustomButton { Text = "&Load colours", Width = 100 };
            CustomCheckBox check = new CustomCheckBox { Text = "Check me", AutoSize = true };
            CustomRadioButton radio1 = new CustomRadioButton { Text = "One", AutoSize = true, Checked = true };
            CustomRadioButton radio2 = new CustomRadioButton { Text = "Two", AutoSize = true };
            CustomComboBox dropDown = new CustomComboBox { DropDownStyle = ComboBoxStyle.DropDown, Width = 120 };
            dropDown.Items.AddRange(new object[] { "apple", "apricot", "banana", "cherry" });
            // The editable combo completes from its own four words with SuggestAppend, so typing
            // "ap" offers apple and apricot.
            dropDown.AutoCompleteCustomSource.AddRange(new[] { "apple", "apricot", "banana", "cherry" });
            dropDown.AutoCompleteSource = AutoCompleteSource.CustomSource;
            dropDown.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            CustomComboBox dropDownList = new CustomComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 120 };
            dropDownList.Items.AddRange(new object[] { "red", "green", "blue" });
            dropDownList.SelectedIndex = 0;
            CustomTextBox textBox = new CustomTextBox { Text = "text box", Width = 120 };
            CustomNumericUpDown number = new CustomNumericUpDown { Value = 5, Width = 60 };
            CustomTrackBar track = new CustomTrackBar { Maximum = 10, Value = 3, Width = 120 };
            // Each Step click adds 30 from the starting 50, giving 80, 110 and 140 before the
            // value reaches the maximum of 150.
            CustomProgressBar progress = new CustomProgressBar { Minimum = 50, Maximum = 150, Value = 50, Step = 30, Width = 120 };
            CustomButton step = new CustomButton { Text = "Step", Width = 60 };
            step.Click += delegate
            {
                progress.PerformStep();
                // The strip's progress bar steps in the same click but keeps its default range and
                // step.
                stripProgress.CustomProgressBar.PerformStep();
                Print("progress", progress.Value + " of " + progress.Minimum + ".." + progress.Maximum);
            };
            CustomLinkLabel link = new CustomLinkLabel { Text = "a link", AutoSize = true };
            link.LinkClicked += delegate { Print("link", "clicked"); };
            GrowLabel grow = new GrowLabel { MaxWidth = 120, Text = "A grow label that wraps its words to fit." };
            PictureBox2 picture = new PictureBox2 { Size = new Size(32, 32), Image = SystemIcons.Information.ToBitmap() };
            BalloonToolTip tip = new BalloonToolTip();
            tip.SetToolTip(load, "Reads the saved colours back.");

            CustomGroupBox group = new CustomGroupBox { Text = "Group", Collapsible = true, Size = new Size(300, 110) };
            CustomListBox list = new CustomListBox { Location = new Point(8, 22), Size = new Size(130, 80) };
            list.Items.AddRange(new object[] { "first", "second", "third" });
            CustomCheckedListBox checkedList = new CustomCheckedListBox { Location = new Point(150, 22), Size = new Size(140, 80) };
            checkedList.Items.AddRange(new object[] { "north", "south", "east" });
            group.Controls.Add(list);
            group.Controls.Add(checkedList);
            CustomRichTextBox rich = new CustomRichTextBox { Text = "A rich text box.", Size = new Size(200, 50) };

            CustomFlowLayoutPanel inputs = new CustomFlowLayoutPanel { Dock = DockStyle.Fill };
            // The flow panel lays these out left to right in this order, wrapping at the panel's
            // width.
            inputs.Controls.AddRange(new Control[] { load, check, radio1, radio2, dropDown, dropDownList, textBox, number, track, progress, step, link, grow, picture, group, rich });
            CustomTabPage inputsPage = new CustomTabPage("Inputs");
            inputsPage.Controls.Add(inputs);

            CustomTreeView tree = new CustomTreeView { Dock = DockStyle.Left, Width = 150 };
            tree.Nodes.Add("root").Nodes.AddRange(new[] { new TreeNode("leaf one"), new TreeNode("leaf two") });
            tree.ExpandAll();
            CustomSplitter splitter = new CustomSplitter { Dock = DockStyle.Left };
            CustomListView listView = new CustomListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            listView.Columns.Add("Name", 120);
            listView.Columns.Add("Size", 80);
            listView.Items.Add(new ListViewItem(new[] { "alpha.txt", "12 KB" }));
            listView.Items.Add(new ListViewItem(new[] { "beta.txt", "3 KB" }));
            // The grid edits the options object that has already been saved, so changes made in it
            // do not reach the file the Load button reads.
            CustomPropertyGrid grid = new CustomPropertyGrid { Dock = DockStyle.Bottom, Height = 150, SelectedObject = saved };
            CustomTabPage viewsPage = new CustomTabPage("Views");
            // Added as listView, splitter, tree, grid: grid is last, so it docks at the bottom
            // first, then the tree on the left, the splitter beside it, and the Fill list view
            // takes the rest.
            viewsPage.Controls.Add(listView);
            viewsPage.Controls.Add(splitter);
            viewsPage.Controls.Add(tree);
            viewsPage.Controls.Add(grid);
            CustomTabControl tabs = new CustomTabControl { Dock = DockStyle.Fill };
            tabs.TabPages.Add(inputsPage);
            tabs.TabPages.Add(viewsPage);

            load.Click += delegate
            {
                CustomControlOptions options = CustomControlManager.LoadCustomControlOptions(file, typeof(CustomControlOptions));
                // Assigns the loaded options to the shared manager instance; Repaint below then
                // invalidates every control in the form so each one redraws.
                CustomControlManager.GetInstance().CustomControlOptions = options;
                // ToArgb formatted with X8 prints each colour as eight hex digits, alpha first.
                Print("colours read back", "control " + options.ControlColor.ToArgb().ToString("X8") + ", window " + options.WindowColor.ToArgb().ToString("X8")
                    + ", window text " + options.WindowTextColor.ToArgb().ToString("X8") + ", progress " + options.ProgressBarColor.ToArgb().ToString("X8"));
                Repaint(main);
            };
            // Enter triggers Load whenever no other control takes the key.
            main.AcceptButton = load;
            main.MainMenuStrip = menu;
            main.FormClosed += delegate
            {
                Print("check box", check.Checked);
                // radio1 starts checked, so "none" prints only if neither radio is checked at
                // close.
                Print("radio", radio1.Checked ? radio1.Text : radio2.Checked ? radio2.Text : "none");
                Print("combo boxes", dropDown.Text + " / " + dropDownList.Text + " / " + stripCombo.CustomComboBox.Text);
                Print("text box", textBox.Text);
                Print("numeric, track", number.Value + ", " + track.Value);
                // A null SelectedItem concatenates as empty, and a missing tree selection is
                // guarded, so this line prints even when nothing is selected.
                Print("lists", list.SelectedItem + " / " + string.Join(",", checkedList.CheckedItems.Cast<object>()) + " / " + (tree.SelectedNode == null ? "" : tree.SelectedNode.Text)
                    + " / " + string.Join(",", listView.SelectedItems.Cast<ListViewItem>().Select(item => item.Text)));
                Print("group collapsed", group.IsCollapsed + " (height " + group.Height + ")");
            };
            // menu, tools and status come before tabs, so they dock first and the Fill tab control
            // takes the space left.
            RunMain(main, 640, 560, menu, tools, status, tabs);
        }
    }
}
