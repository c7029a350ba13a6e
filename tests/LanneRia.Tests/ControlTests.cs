/*
 * Exercises the LanneRia custom controls end to end on real, shown WinForms forms. Each test
 * passes a body to Ui.Run that builds its controls, and OnForm hosts them on a 600×400 form and
 * closes it afterwards. Further delegates given to Ui.Run act on the forms the body opens, such as
 * the calendar, message boxes and the save browser. Input is simulated by pushing standard Win32
 * keyboard and mouse messages straight into a control's window target. Pump lets layout and
 * painting run before pixels or geometry are read. Results are collected inside the run and
 * returned, so the assertions run after it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using TelriRo.Applications;
using Xunit;

using LanneRia.Controls;
using LanneRia.CustomControls;
using LanneRia.Forms;

namespace LanneRia.Tests
{
    public class ControlTests
    {
        // Keys and characters reach a control as window messages, the way the system delivers them.
        static void Send(Control control, int msg, int wParam, int lParam = 0)
        {
            // Reading control.Handle creates the window if it does not exist yet, so the message
            // always has a real target.
            Message m = Message.Create(control.Handle, msg, (IntPtr)wParam, (IntPtr)lParam);
            // Handing the message to WindowTarget skips the message queue, so the control has
            // handled it by the time Send returns and the test can read the result on the next
            // line.
            control.WindowTarget.OnMessage(ref m);
        }

        /// <summary>
        /// Sends WM_KEYDOWN (0x100) and then WM_KEYUP (0x101) with no WM_CHAR, so Return, the
        /// arrows, F3 and Esc arrive as keys rather than as typed characters.
        /// </summary>
        static void Key(Control control, Keys key)
        {
            Send(control, 0x100, (int)key);
            Send(control, 0x101, (int)key);
        }

        /// <summary>
        /// Sends each character as a single WM_CHAR (0x102) with no key-down or key-up, so the text
        /// reaches the control one character at a time, as it would from typing.
        /// </summary>
        static void Type(Control control, string text)
        {
            foreach (char c in text)
            {
                Send(control, 0x102, c);
            }
        }

        // Lets the form lay out and paint for about ms milliseconds.
        static void Pump(int ms)
        {
            // Runs ms / 25 rounds using integer division: Pump(150) runs 6 rounds, Pump(130) runs
            // 5, about 125 ms, and anything under 25 does no pumping at all.
            for (int i = 0; i < ms / 25; i++)
            {
                System.Threading.Thread.Sleep(25);
                // DoEvents handles the queued layout and paint messages that the direct Send calls
                // bypass.
                Application.DoEvents();
            }
        }

        // Runs body with the controls on a shown form, then closes it.
        static T OnForm<T>(Func<Form, T> body, params Control[] controls)
        {
            // The controls are added before Show, so their handles are created with the form and
            // they are laid out against this fixed client size.
            Form form = new Form { ClientSize = new Size(600, 400) };
            form.Controls.AddRange(controls);
            form.Show();
            try
            {
                return body(form);
            }
            finally
            {
                // Close runs in finally, so a failing body still takes its form down and does not
                // leave it open for later tests.
                form.Close();
            }
        }

        [Fact]
        public void DatePickerTakesTheDateChosenInTheCalendar()
        {
            // The first delegate clicks the "..." button and reads the picker's value. The second
            // delegate is given the calendar form: it sets the date to the 27th and confirms with
            // OK.
            DateTime value = Ui.Run(() =>
            {
                DatePicker picker = new DatePicker { Value = new DateTime(2024, 3, 15) };
                return OnForm(form =>
                {
                    Ui.Click(form, "...");
                    return picker.Value;
                }, picker);
            }, calendar =>
            {
                Ui.Find<MonthCalendar>(calendar).SetDate(new DateTime(2024, 3, 27));
                Ui.Click(calendar, "OK");
            });
            // Only the date is compared, so any time of day the picker keeps does not matter.
            Assert.Equal(new DateTime(2024, 3, 27), value.Date);
        }

        /// <summary>
        /// Worked cases: 23:59 Up gives 00:00 and 00:00 Down gives 23:59, so the time wraps. "7:5x"
        /// is read as 07:05, with the stray character dropped. "0:90" carries 90 minutes into
        /// 01:30. "24:00" is refused, so 10:15 stays.
        /// </summary>
        [Theory]
        [InlineData(23, 59, "Up", "00:00")]
        [InlineData(0, 0, "Down", "23:59")]
        [InlineData(10, 15, "Up", "10:16")]
        [InlineData(10, 15, "7:5x", "07:05")]
        [InlineData(10, 15, "0:90", "01:30")]
        [InlineData(10, 15, "24:00", "10:15")]
        public void TimePickerWrapsAtMidnightAndChecksTypedText(int hour, int minute, string input, string expected)
        {
            string text = Ui.Run(() =>
            {
                TimePicker picker = new TimePicker { Time = new DateTime(2000, 1, 1, hour, minute, 0) };
                return OnForm(form =>
                {
                    TextBox box = Ui.Find<TextBox>(picker);
                    // Up and Down go to the inner text box as keys. Any other input replaces the
                    // whole selected text, and Return commits it.
                    if (input == "Up" || input == "Down")
                    {
                        Key(box, input == "Up" ? Keys.Up : Keys.Down);
                    }
                    else
                    {
                        box.SelectAll();
                        Type(box, input);
                        Key(box, Keys.Return);
                    }
                    // Both the displayed text and the Time property go into the result, so a case
                    // only passes when the two agree.
                    return picker.Text + " " + picker.Time.ToString("HH:mm");
                }, picker);
            });
            Assert.Equal(expected + " " + expected, text);
        }

        [Fact]
        public void ToolStripDateTimePickerShowsItsNewValue()
        {
            // Its window procedure goes through the User32 stand-in; a swallowed non-client paint
            // would leave the old date on the screen.
            bool changed = Ui.Run(() =>
            {
                // The value is set before the item joins a strip and before the form is shown, so
                // the first paint already shows 31 January.
                ToolStripDateTimePicker item = new ToolStripDateTimePicker();
                item.DateTimePickerControl.Value = new DateTime(2024, 1, 31);
                ToolStrip strip = new CustomToolStrip();
                strip.Items.Add(item);
                return OnForm(form =>
                {
                    // The pause lets the strip lay out and paint before the screen is read.
                    Pump(500);
                    // Converting to screen coordinates is needed because CopyFromScreen copies
                    // from the desktop, so the form must be shown and not covered.
                    Rectangle area = item.DateTimePickerControl.RectangleToScreen(item.DateTimePickerControl.ClientRectangle);
                    Func<string> shot = () =>
                    {
                        using (Bitmap bitmap = new Bitmap(area.Width, area.Height))
                        {
                            using (Graphics g = Graphics.FromImage(bitmap))
                            {
                                g.CopyFromScreen(area.Location, Point.Empty, area.Size);
                            }
                            // Only the middle pixel row is sampled, each pixel as an ARGB integer
                            // joined with commas, which is enough to tell two renderings apart.
                            return string.Join(",", Enumerable.Range(0, area.Width).Select(x => bitmap.GetPixel(x, area.Height / 2).ToArgb()));
                        }
                    };
                    string before = shot();
                    item.DateTimePickerControl.Value = new DateTime(2024, 1, 16);
                    Pump(500);
                    // The result is true only if the pixels on screen changed after the value
                    // moved to the 16th and painting had time to run.
                    return shot() != before;
                }, strip);
            });
            Assert.True(changed);
        }

        [Fact]
        public void SearchBoxesRaiseModifiedWhileTypingAndFinalizedOnEnterOrClear()
        {
            List<string> events = Ui.Run(() =>
            {
                List<string> raised = new List<string>();
                SearchBox box = new SearchBox();
                ToolStripSearchBox stripBox = new ToolStripSearchBox();
                // Both search boxes, the plain one and the one hosted in a tool strip, get the
                // same handlers, each tagged with its own name, so one event list shows which box
                // raised what.
                CustomToolStrip strip = new CustomToolStrip();
                strip.Items.Add(stripBox);
                foreach (SearchBox b in new[] { box, stripBox.SearchBoxControl })
                {
                    string name = b == box ? "box" : "strip";
                    b.SearchTextModified += t => raised.Add(name + " modified " + t);
                    b.SearchTextFinalized += t => raised.Add(name + " finalized " + t);
                }
                return OnForm(form =>
                {
                    TextBox text = Ui.Find<TextBox>(box);
                    // Typing "ca" raises Modified once for each character ("c", then "ca"), and
                    // Return raises Finalized with the whole text.
                    Type(text, "ca");
                    Key(text, Keys.Return);
                    // The clear button is taken to be the child PictureBox anchored to the right
                    // edge.
                    PictureBox clear = Ui.All(box).OfType<PictureBox>().First(i => (i.Anchor & AnchorStyles.Right) != 0);
                    // A left-button down (wParam 1) and up, both at x 5, y 5 inside the picture
                    // box, make one click. lParam carries y in the high word and x in the low
                    // word. Clearing raises both events with empty text, which is why those
                    // entries end in a space.
                    Send(clear, 0x201, 1, 0x00050005);
                    Send(clear, 0x202, 0, 0x00050005);
                    // The strip box's own text box is typed into separately, so its events follow
                    // all of the plain box's events in the list.
                    TextBox stripText = Ui.Find<TextBox>(stripBox.SearchBoxControl);
                    Type(stripText, "d");
                    Key(stripText, Keys.Return);
                    return raised;
                }, strip, box);
            });
            Assert.Equal(new[]
            {
                "box modified c", "box modified ca", "box finalized ca", "box modified ", "box finalized ",
                "strip modified d", "strip finalized d",
            }, events);
        }

        // Opens Find on a rich text box with the caret at caret, looks for word with Find
        // Next and then F3, recording each selection and message box, then closes it with Esc.
        static List<string> FindInText(string text, int caret, string word, int presses, bool wordWrap = true)
        {
            List<string> found = new List<string>();
            // Adds "message" to the same list as the selections, so the assertions check when a
            // message box showed up between presses. OK closes it so the press can finish.
            Action<Form> answer = message =>
            {
                found.Add("message");
                Ui.Click(message, "OK");
            };
            Ui.Run(() =>
            {
                CustomRichTextBox box = new CustomRichTextBox { Size = new Size(300, 200), WordWrap = wordWrap, Text = text };
                return OnForm(form =>
                {
                    // A zero-length selection only places the caret, and that caret is where
                    // NewSearch begins.
                    box.Select(caret, 0);
                    box.NewSearch();
                    // Single fails the test unless exactly one find form is open.
                    FindForm find = Application.OpenForms.OfType<FindForm>().Single();
                    find.FindText = word;
                    for (int i = 0; i < presses; i++)
                    {
                        // The first press uses the form's Find button and later presses use F3 on
                        // the text box, so both ways of searching are covered.
                        if (i == 0) find.PressFindButton(); else Key(box, Keys.F3);
                        found.Add(box.SelectionStart + ":" + box.SelectedText);
                    }
                    Key(box, Keys.Escape);
                    // The Esc key must hide the find form, which is recorded as "closed True".
                    found.Add("closed " + !find.Visible);
                    return 0;
                }, box);
            }, answer, answer);
            return found;
        }

        [Fact]
        public void FindNextSelectsEachMatchThenReportsTheStartAndEscCloses()
        {
            // The two cats in "a cat, a cat, a dog" start at 2 and 9. The third press finds
            // nothing after 9, shows a message, and the selection stays on 9:cat, so "message"
            // comes before the last "9:cat".
            Assert.Equal(new[] { "2:cat", "9:cat", "message", "9:cat", "closed True" }, FindInText("a cat, a cat, a dog", 0, "cat", 3));
        }

        [Fact]
        public void FindReportsAMissingWord()
        {
            // When the word is missing, a message is shown first, and the selection is left as the
            // empty caret at 2.
            Assert.Equal(new[] { "message", "2:", "closed True" }, FindInText("a cat", 2, "zebra", 1));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void FindStartsAfterTheWordAtTheCaretOnWrappedLines(bool wordWrap)
        {
            // The first line wraps in a 300-pixel box; the caret is at the start of "A cat".
            string first = "The cat sat on the mat while the dog slept by the door and the bird sang.";
            // first.Length + 1 is right after the newline, on "A". The word at the caret is "A",
            // so the search starts after it and must find "cat" at first.Length + 3 rather than
            // the later "cat". The check is run with and without word wrap.
            List<string> found = FindInText(first + "\nA cat is here, the cat", first.Length + 1, "cat", 1, wordWrap);
            Assert.Equal((first.Length + 3) + ":cat", found[0]);
        }

        [Fact]
        public void RichTextBoxMenuCopiesAndSelectsAll()
        {
            string[] result = Ui.Run(() =>
            {
                CustomRichTextBox box = new CustomRichTextBox { Text = "copy me please" };
                return OnForm(form =>
                {
                    // Selects the two characters from index 5 of "copy me please", which is "me".
                    box.Select(5, 2);
                    ToolStripItem[] items = box.ContextMenuStrip.Items.Cast<ToolStripItem>().ToArray();
                    // Runs every menu item with the text "Copy", not just the first, then reads
                    // the result from the system clipboard.
                    foreach (ToolStripItem item in items.Where(i => i.Text == "Copy"))
                    {
                        ((ActionToolStripMenuItem)item).Action.Execute();
                    }
                    string copied = Clipboard.GetText();
                    ((ActionToolStripMenuItem)items.First(i => i.Text == "Select All")).Action.Execute();
                    return new[] { copied, box.SelectedText };
                }, box);
            });
            Assert.Equal(new[] { "me", "copy me please" }, result);
        }

        [Fact]
        public void LineNumberBoxNumbersLinesAndSelectsALineFromTheGutter()
        {
            string[] result = Ui.Run(() =>
            {
                LineNumberRichTextBox box = new LineNumberRichTextBox { Dock = DockStyle.Fill };
                // Lines are joined with "\n" alone, so character indexes count one per line break.
                box.Text = string.Join("\n", Enumerable.Range(1, 5).Select(i => "line " + i));
                return OnForm(form =>
                {
                    Pump(300);
                    Label gutter = Ui.Find<Label>(box);
                    // y is the pixel row of the third line (line index 2), 3 pixels into it,
                    // measured from the gutter's top so it is in the gutter's own coordinates.
                    int y = box.TextBox.GetPositionFromCharIndex(box.TextBox.GetFirstCharIndexFromLine(2)).Y + 3 - gutter.Top;
                    Send(gutter, 0x201, 1, y << 16 | 5);
                    Send(gutter, 0x202, 0, y << 16 | 5);
                    string[] picked = { gutter.Text.Trim(), box.TextBox.SelectedText };
                    // Words pasted onto the first line wrap it onto a second row, still five lines.
                    box.TextBox.Select(6, 0);
                    box.TextBox.SelectedText = string.Concat(Enumerable.Repeat("word ", 20));
                    Pump(300);
                    // Only the start of the gutter text is checked: "1\n\n2" shows that the
                    // wrapped row gets a blank gutter entry instead of a new number.
                    return new[] { picked[0], picked[1], gutter.Text.Substring(0, 4) };
                }, box);
            });
            Assert.Equal(new[] { "1\n2\n3\n4\n5", "line 3", "1\n\n2" }, result);
        }

        static GraphControl NewGraph()
        {
            // Builds two panes, each holding the curve y = x² over x 0..3. AxisChange is called on
            // each pane so its scale fits the data before any zooming.
            GraphControl graph = new GraphControl { Dock = DockStyle.Fill };
            foreach (string title in new[] { "one", "two" })
            {
                ZedGraph.GraphPane pane = graph.AddGraphPane(title, "x", "y");
                pane.AddCurve(title, new double[] { 0, 1, 2, 3 }, new double[] { 0, 1, 4, 9 }, Color.Orange);
                pane.AxisChange();
            }
            return graph;
        }

        [Fact]
        public void GraphMenuUndoesAZoomAndRestoresTheDefaultScale()
        {
            double[] maxima = Ui.Run(() =>
            {
                GraphControl graph = NewGraph();
                return OnForm(form =>
                {
                    Pump(300);
                    graph.SetLayout(ZedGraph.PaneLayout.SingleRow);
                    graph.AxisChange();
                    ZedGraph.GraphPane pane = graph.MasterPane.PaneList[0];
                    // The midpoint of the first pane's chart rectangle is the point the zoom is
                    // centred on.
                    PointF centre = new PointF(pane.Chart.Rect.X + pane.Chart.Rect.Width / 2, pane.Chart.Rect.Y + pane.Chart.Rect.Height / 2);
                    // The pointer is also placed there, in screen coordinates, and Pump lets the
                    // control see it before zooming.
                    Cursor.Position = graph.PointToScreen(Point.Round(centre));
                    Pump(100);
                    double before = pane.XAxis.Scale.Max;
                    // The state pushed before the zoom is the one that GraphUnzoom goes back to.
                    pane.ZoomStack.Push(pane, ZedGraph.ZoomState.StateType.WheelZoom);
                    // A factor of 0.5 about the centre shrinks the visible range, so the X maximum
                    // must drop below its starting value.
                    graph.ZoomPane(pane, 0.5, centre, true);
                    double zoomed = pane.XAxis.Scale.Max;
                    new GraphControl.GraphUnzoom(graph).Execute();
                    double undone = pane.XAxis.Scale.Max;
                    // The second zoom pushes no state of its own, and GraphDefaultScale must still
                    // bring the maximum back to its starting value.
                    graph.ZoomPane(pane, 0.5, centre, true);
                    new GraphControl.GraphDefaultScale(graph).Execute();
                    return new[] { before, zoomed, undone, pane.XAxis.Scale.Max };
                }, graph);
            });
            Assert.True(maxima[1] < maxima[0]);
            Assert.Equal(maxima[0], maxima[2]);
            Assert.Equal(maxima[0], maxima[3]);
        }

        /// <summary>
        /// The hex strings are the standard leading signature bytes of PNG, GIF, JPEG,
        /// little-endian TIFF and BMP files, one for each filter index in the save browser.
        /// </summary>
        [Theory]
        [InlineData(0, "89504E47")]
        [InlineData(1, "47494638")]
        [InlineData(2, "FFD8FF")]
        [InlineData(3, "49492A00")]
        [InlineData(4, "424D")]
        public void GraphSaveAsWritesTheChosenType(int filter, string header)
        {
            // The neutral ".img" extension means only the bytes written can show which type was
            // chosen.
            string path = Path.Combine(Path.GetTempPath(), "lanneria-graph-" + filter + ".img");
            // Deleting the file first ensures a file left by an earlier run cannot make the test
            // pass.
            File.Delete(path);
            Ui.Run(() =>
            {
                GraphControl graph = NewGraph();
                return OnForm(form =>
                {
                    new GraphControl.GraphSaveImage(graph).Execute();
                    return 0;
                }, graph);
            }, browser =>
            {
                // The browser's controls are found by their Name, the filter index is chosen, the
                // path is typed in and Save is clicked.
                Ui.Find<CustomComboBox>(browser, c => c.Name == "m_filterComboBox").SelectedIndex = filter;
                Ui.Find<TextBox>(browser, t => t.Name == "m_pathTextBox").Text = path;
                Ui.Click(browser, "Save");
            });
            byte[] bytes = File.ReadAllBytes(path);
            // BitConverter gives "89-50-4E-47" style text, so the dashes are removed. StartsWith
            // lets the three-byte JPEG and two-byte BMP signatures match the four bytes that were
            // read.
            Assert.StartsWith(header, BitConverter.ToString(bytes, 0, 4).Replace("-", ""));
        }

        [Fact]
        public void HistogramsScaleToNewDataAndReportTheValueUnderThePointer()
        {
            string[] result = Ui.Run(() =>
            {
                Histogram histogram = new Histogram { Size = new Size(100, 100) };
                HistogramPlus plus = new HistogramPlus { Location = new Point(0, 120) };
                List<long> moved = new List<long>();
                histogram.MouseMoveValue += moved.Add;
                return OnForm(form =>
                {
                    histogram.SetValues(new long[] { 1000, 5000 });
                    // The second SetValues replaces the first, so the range must become 2..6 and
                    // not still reflect 1000 and 5000.
                    histogram.SetValues(new long[] { 2, 4, 6 });
                    plus.SetValues(new long[] { 1000, 5000 }, v => v + "u", HistogramType.Bars);
                    // Likewise the second call, with int values and Lines, must replace the labels
                    // with its own formatted values, "3u 7u".
                    plus.SetValues(new[] { 3, 7 }, v => v + "u", HistogramType.Lines);
                    // WM_MOUSEMOVE (0x200) at x 10, halfway down the client area. The value
                    // reported, 4, is midway between the smallest value 2 and the largest value 6.
                    Send(histogram, 0x200, 0, (histogram.ClientSize.Height / 2) << 16 | 10);
                    // The labels are sorted so the check does not depend on the order of child
                    // controls.
                    string labels = string.Join(" ", Ui.All(plus).OfType<Label>().Select(l => l.Text).OrderBy(t => t));
                    return new[] { histogram.SmallestValue + ".." + histogram.LargestValue, labels, string.Join(",", moved) };
                }, histogram, plus);
            });
            Assert.Equal("2..6", result[0]);
            Assert.Equal("3u 7u", result[1]);
            Assert.Equal("4", result[2]);
        }

        [Fact]
        public void ThemeOptionsRoundTripAndRecolourTheControls()
        {
            string file = Path.Combine(Path.GetTempPath(), "lanneria-theme-test.xml");
            CustomControlOptions saved = new CustomControlOptions { ControlColor = Color.FromArgb(40, 48, 72), WindowColor = Color.FromArgb(24, 28, 44), WindowTextColor = Color.LightSkyBlue, ProgressBarColor = Color.DarkOrange };
            CustomControlManager.SaveCustomControlOptions(file, saved, typeof(CustomControlOptions));
            CustomControlOptions read = CustomControlManager.LoadCustomControlOptions(file, typeof(CustomControlOptions));
            // The colours are compared as ARGB integers because Color equality also compares
            // names, and a named colour such as LightSkyBlue read back from the file may not be
            // equal to the original by name.
            Assert.Equal(new[] { saved.ControlColor.ToArgb(), saved.WindowColor.ToArgb(), saved.WindowTextColor.ToArgb(), saved.ProgressBarColor.ToArgb() },
                new[] { read.ControlColor.ToArgb(), read.WindowColor.ToArgb(), read.WindowTextColor.ToArgb(), read.ProgressBarColor.ToArgb() });

            // The manager is one shared instance, so the options are put back in finally and later
            // tests, such as the progress bar check, see the original colours.
            CustomControlManager manager = CustomControlManager.GetInstance();
            CustomControlOptions original = manager.CustomControlOptions;
            try
            {
                Color[] colours = Ui.Run(() =>
                {
                    Control[] controls = { new CustomTextBox(), new CustomListBox(), new CustomRichTextBox(), new CustomTreeView(), new CustomListView(), new CustomCheckedListBox(), new CustomNumericUpDown() };
                    for (int i = 0; i < controls.Length; i++)
                    {
                        controls[i].Location = new Point(0, i * 50);
                    }
                    return OnForm(form =>
                    {
                        Pump(300);
                        // Each change of options shows at the next repaint, the second as well as the first.
                        foreach (CustomControlOptions options in new[] { read, original })
                        {
                            manager.CustomControlOptions = options;
                            // Each switch gets three rounds of invalidate plus a 150 ms pump to
                            // give repainting time to run.
                            for (int round = 0; round < 3; round++)
                            {
                                foreach (Control c in controls)
                                {
                                    c.Invalidate();
                                }
                                Pump(150);
                            }
                        }
                        return controls.Select(c => c.BackColor).ToArray();
                    }, controls);
                });
                // After switching back, every control's background must equal the original
                // WindowColor.
                Assert.All(colours, c => Assert.Equal(original.WindowColor.ToArgb(), c.ToArgb()));
            }
            finally
            {
                manager.CustomControlOptions = original;
            }
        }

        [Fact]
        public void CollapsibleGroupBoxTogglesFromItsDrawnBox()
        {
            int[] heights = Ui.Run(() =>
            {
                CustomGroupBox group = new CustomGroupBox { Text = "Group", Collapsible = true, Size = new Size(200, 100) };
                return OnForm(form =>
                {
                    Pump(200);
                    // Only a left-button up (0x202) is sent, with y 6 in the high word and x in
                    // the low word. A release at x 19 collapses the box to 20 pixels high.
                    Send(group, 0x202, 0, 6 << 16 | 19);
                    int collapsed = group.Height;
                    // A release at x 13 on the same row expands the box back to its full 100
                    // pixels.
                    Send(group, 0x202, 0, 6 << 16 | 13);
                    return new[] { collapsed, group.Height };
                }, group);
            });
            Assert.Equal(new[] { 20, 100 }, heights);
        }

        /// <summary>
        /// Worked cases: value 100 in 50..150 is 50%. Four steps of 30 from 50 would reach 170 and
        /// stop at 150, which is 100%. Four steps back from 150 would reach 30 and stop at 50,
        /// which is 0%, so the fill starts from Minimum and not from zero.
        /// </summary>
        [Theory]
        [InlineData(0, 100, 0, 10, 0, 0)]
        [InlineData(50, 150, 50, 30, 0, 0)]
        [InlineData(50, 150, 100, 30, 0, 50)]
        [InlineData(50, 150, 50, 30, 4, 100)]
        [InlineData(50, 150, 150, 30, -4, 0)]
        public void ProgressBarFillsFromMinimumAndStepsWithinTheRange(int minimum, int maximum, int value, int step, int steps, int percent)
        {
            int[] result = Ui.Run(() =>
            {
                // A width of 101 leaves 99 inner columns between the two edge pixels, so the count
                // of filled columns is close to the percentage.
                CustomProgressBar bar = new CustomProgressBar { Width = 101, Minimum = minimum, Maximum = maximum, Value = value, Step = step };
                return OnForm(form =>
                {
                    for (int i = 0; i < Math.Abs(steps); i++)
                    {
                        if (steps > 0) bar.PerformStep(); else bar.PerformStepBack();
                    }
                    using (Bitmap bitmap = new Bitmap(bar.Width, bar.Height))
                    {
                        bar.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
                        Color window = CustomControlManager.GetInstance().CustomControlOptions.WindowColor;
                        // Counts columns 1 to Width − 2 on the middle row whose colour differs
                        // from the theme's WindowColor, treating those as filled.
                        int filled = Enumerable.Range(1, bitmap.Width - 2).Count(x => bitmap.GetPixel(x, bitmap.Height / 2).ToArgb() != window.ToArgb());
                        return new[] { bar.Value, filled };
                    }
                }, bar);
            });
            // The expected value clamps value + steps × step into the range Minimum..Maximum.
            Assert.Equal(Math.Max(minimum, Math.Min(maximum, value + steps * step)), result[0]);
            // ±2 columns allows for edge pixels and rounding of the fill.
            Assert.InRange(result[1], percent - 2, percent + 2);
        }

        [Fact]
        public void ComboBoxSelectionAndTextStayInStep()
        {
            string[] result = Ui.Run(() =>
            {
                CustomComboBox combo = new CustomComboBox { DropDownStyle = ComboBoxStyle.DropDown };
                combo.Items.AddRange(new object[] { "red", "green", "blue" });
                return OnForm(form =>
                {
                    int changes = 0;
                    combo.TextChanged += delegate { changes++; };
                    // Setting the text directly must raise TextChanged exactly once.
                    combo.Text = "hello";
                    string raised = changes.ToString();
                    // Selecting index 1 must make both Text and SelectedItem "green".
                    combo.SelectedIndex = 1;
                    string picked = combo.Text + " " + combo.SelectedItem;
                    // Clearing the selection must also clear the text.
                    combo.SelectedIndex = -1;
                    string cleared = "'" + combo.Text + "' " + combo.SelectedIndex;
                    combo.SelectedIndex = 2;
                    // Clearing the items while index 2 is selected must reset SelectedIndex to -1.
                    combo.Items.Clear();
                    return new[] { raised, picked, cleared, combo.SelectedIndex.ToString() };
                }, combo);
            });
            Assert.Equal(new[] { "1", "green green", "'' -1", "-1" }, result);
        }

        [Fact]
        public void ComboBoxDropDownShowsEveryRowAtTheBoxWidth()
        {
            Rectangle[] result = Ui.Run(() =>
            {
                CustomComboBox combo = new CustomComboBox { Width = 300 };
                // 26 items, "A:" to "Z:", so the list is long enough to test whether every row
                // fits.
                for (char letter = 'A'; letter <= 'Z'; letter++)
                {
                    combo.Items.Add(letter + ":");
                }
                return OnForm(form =>
                {
                    // The popup and list are fetched by their names from the combo box. Opening it
                    // with IsDroppedDown lays out the list so its bounds can be read.
                    ToolStripDropDown dropDown = Ui.Get<ToolStripDropDown>(combo, "m_popupControl");
                    combo.IsDroppedDown = true;
                    Rectangle list = Ui.Get<CustomListBox>(combo, "m_listBox").Bounds;
                    // The popup rectangle is placed at the origin, the same frame as the list's
                    // Bounds, so Contains checks that the whole list fits inside the popup.
                    Rectangle popup = new Rectangle(Point.Empty, dropDown.Size);
                    combo.IsDroppedDown = false;
                    // The combo box keeps its drop-down out of the form; it goes with this thread.
                    dropDown.Dispose();
                    return new[] { list, popup };
                }, combo);
            });
            Assert.True(result[1].Contains(result[0]), result[0] + " outside " + result[1]);
            // The list must be exactly as wide as the 300-pixel combo box.
            Assert.Equal(300, result[0].Width);
        }
    }
}
