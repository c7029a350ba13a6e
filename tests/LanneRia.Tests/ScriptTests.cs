/*
 * Tests the scripting dialogs and property editors with the Ui helper. Each test builds a dialog,
 * form, wizard or AutoScriptControl, often inside Ui.Run, which runs it on an STA thread and feeds
 * the queued answers one at a time to the topmost visible form. The test then asserts on values
 * read back once the run has returned. Sample's attributes (Category, DisplayName, DecimalRange,
 * FileChooser) decide which editor each property gets. ScriptDialog builds one standard dialog
 * that several tests share, and Names lists its value-holding controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using TelriRo;
using TelriRo.Applications;
using TelriRo.Applications.Controls;
using TelriRo.Applications.Forms;
using TelriRo.ComponentModel;
using TelriRo.Scripting;

using LanneRia.Controls;
using LanneRia.Controls.Scripting;
using LanneRia.CustomControls;
using LanneRia.Forms;
using Xunit;

namespace LanneRia.Tests
{
    public class ScriptTests
    {
        /// <summary>
        /// Two named instances, and a private constructor. The properties form's combo is set with
        /// the text "Square", and the test expects the Shape.Square instance back.
        /// </summary>
        public class Shape : Enum2
        {
            public static readonly Shape Circle = new Shape("Circle");
            public static readonly Shape Square = new Shape("Square");
            Shape(string name) : base(name) { }
        }

        /// <summary>
        /// The defaults ("alpha", true, Circle, 10, 2.5) are what the tests compare against to tell
        /// whether an edit was written back. Editors are found by property name, such as "Name",
        /// and never by the DisplayName text.
        /// </summary>
        public class Sample
        {
            [Category("General"), DisplayName("Sample name")]
            public string Name { get; set; } = "alpha";
            [Category("General")]
            public bool Active { get; set; } = true;
            [Category("General")]
            public Shape Form { get; set; } = Shape.Circle;
            /// <summary>
            /// DecimalRangeBoundsTheNumberBox expects this to give the editor Minimum 0, Maximum
            /// 100 and Increment 5; the fourth argument is not checked.
            /// </summary>
            [Category("Numbers"), DecimalRange(0, 100, 5, 0)]
            public int Count { get; set; } = 10;
            [Category("Numbers")]
            public double Weight { get; set; } = 2.5;
            /// <summary>
            /// The properties form shows a FileSaverControl for this property, and the path is
            /// typed into the CustomTextBox inside it.
            /// </summary>
            [Category("Paths"), FileChooser(IsSaver = true)]
            public string Output { get; set; }
        }

        /// <summary>
        /// The ApplicationManager instance is not kept; callers only use the returned form.
        /// </summary>
        static MainForm Main()
        {
            MainForm main = new MainForm();
            new ApplicationManager(main);
            return main;
        }

        /// <summary>
        /// Ui.Find walks the control tree depth-first and returns the first match, throwing
        /// InvalidOperationException when there is none. Duplicate names therefore resolve to
        /// whichever comes first in Controls order.
        /// </summary>
        static T Named<T>(Control root, string name) where T : Control
        {
            return Ui.Find<T>(root, c => c.Name == name);
        }

        /// <summary>
        /// The names here must match Names and the strings used by the tests. radioA and radioB
        /// share the group "radios", and radioA starts checked.
        /// </summary>
        static IScriptDialog ScriptDialog(MainForm main)
        {
            IScriptDialog d = main.GetScriptDialog();
            d.AddControl("text", "TextControl", "hello");
            d.AddRadioControl("radioA", "RadioControl", true, "A", "radios");
            d.AddRadioControl("radioB", "RadioControl", false, "B", "radios");
            d.AddControl("boolean", "BooleanComboControl", false);
            d.AddRangeControl("slider", "SliderControl", 2.5, 0, 10, 1, 0.5m);
            d.AddControl("color", "ColorControl", Color.FromArgb(255, 1, 2, 3));
            d.AddComboControl("list", "ListControl", "two", new[] { "one", "two" });
            d.AddControl("lines", "MultilineTextControl", "a\r\nb");
            IScriptControl apply = d.AddControl("apply", "ButtonControl", "Apply");
            // Apply replaces the list items, selects the new third item and disables the text box.
            // The first test reads all three changes back after the dialog has closed.
            apply.ValueModified += s => { d.SetItems("list", new[] { "one", "two", "three" }); d.SetValue("list", "three"); d.SetEnabled("text", false); };
            // CloseDialog ends the modal ShowDialog(true), which is what lets Ui.Run's show
            // function return.
            d.AddControl("close", "ButtonControl", "Close").ValueModified += s => d.CloseDialog();
            return d;
        }

        /// <summary>
        /// Only the eight value controls are listed; the two buttons are left out. SaveSettings and
        /// LoadSettings take this list.
        /// </summary>
        static readonly string[] Names = { "text", "radioA", "radioB", "boolean", "slider", "color", "list", "lines" };

        [Fact]
        public void ScriptDialogShowsItsControlsAndReturnsTheirValues()
        {
            // ShowDialog(true) blocks until Close is clicked, so the answer runs on the open
            // dialog and the values are read after the STA thread has ended.
            IScriptDialog d = Ui.Run(() => { IScriptDialog shown = ScriptDialog(Main()); shown.ShowDialog(true); return shown; }, f =>
            {
                Ui.Type(Named<TextControl>(f, "text"), "typed");
                // The slider is set to 7, then its TrackBar is moved by one SmallChange; the
                // assert expects 7.5m, a decimal, from GetValue.
                Named<SliderControl>(f, "slider").TheValue = 7;
                TrackBar bar = Ui.Find<TrackBar>(Named<SliderControl>(f, "slider"));
                bar.Value += bar.SmallChange;
                Ui.Click(f, "Apply");
                Ui.Click(f, "Close");
            });
            Assert.Equal("typed", d.GetValue("text"));
            // The boolean combo is expected to report the string "False", while radio controls
            // report bools (see RadioGroupKeepsOneChecked).
            Assert.Equal("False", d.GetValue("boolean"));
            Assert.Equal(7.5m, d.GetValue("slider"));
            Assert.Equal("three", d.GetValue("list"));
            Assert.Equal(new[] { "one", "two", "three" }, d.GetItems("list"));
            Assert.False(d.GetEnabled("text"));
        }

        [Fact]
        public void ScriptDialogShownModelessReturnsAtOnce()
        {
            // A modeless show returns at once, so no answers are queued. Visible is read directly,
            // and CloseDialog runs inside the run so no form is left open.
            Assert.True(Ui.Run(() => { IScriptDialog d = Main().GetScriptDialog(); d.ShowDialog(false); bool shown = ((Form)d).Visible; d.CloseDialog(); return shown; }));
        }

        [Fact]
        public void PropertiesFormWritesOnOkOnly()
        {
            Sample sample = new Sample();
            // The Name box is edited and then Cancel is clicked. ShowPropertiesForm is expected to
            // return false and leave sample.Name at "alpha".
            Assert.False(Ui.Run(() => Main().ShowPropertiesForm("p", sample), f => { Ui.Type(Named<TextControl>(f, "Name"), "beta"); Ui.Click(f, "Cancel"); }));
            Assert.Equal("alpha", sample.Name);
            Assert.True(Ui.Run(() => Main().ShowPropertiesForm("p", sample), f =>
            {
                Ui.Type(Named<TextControl>(f, "Name"), "beta");
                Named<ComboControl>(f, "Form").TheValue = "Square";
                Named<BooleanComboControl>(f, "Active").TheValue = false;
                Ui.Type(Ui.Find<CustomTextBox>(Named<FileSaverControl>(f, "Output")), "/tmp/out.txt");
                Ui.Click(f, "OK");
            }));
            // The four edits are compared in one assert. Form must be the same static Shape.Square
            // instance.
            Assert.Equal(new object[] { "beta", false, Shape.Square, "/tmp/out.txt" }, new object[] { sample.Name, sample.Active, sample.Form, sample.Output });
        }

        [Fact]
        public void PropertiesFormRefusesAnEntryThatDoesNotConvert()
        {
            Sample sample = new Sample();
            string message = null;
            // Three answers in turn: type "abc" into the double property and press OK; press OK on
            // the error box this raises, after collecting its texts; then Cancel the properties
            // form, which is still open. The form returns false and Weight stays 2.5.
            Assert.False(Ui.Run(() => Main().ShowPropertiesForm("p", sample),
                f => { Ui.Type(Named<TextControl>(f, "Weight"), "abc"); Ui.Click(f, "OK"); },
                f => { message = string.Join(" ", Ui.All(f).Select(c => c.Text)); Ui.Click(f, "OK"); },
                f => Ui.Click(f, "Cancel")));
            Assert.Contains("Error Setting \"Weight\"", message);
            Assert.Equal(2.5, sample.Weight);
        }

        [Fact]
        public void OptionsFormWritesEveryPageOnOkAndNothingOnCancel()
        {
            // Cancel runs first, then OK, each with new objects, so the cancel pass cannot affect
            // what the OK pass checks.
            foreach (bool ok in new[] { false, true })
            {
                Sample general = new Sample(), display = new Sample();
                ErrorReportingSetup reporting = null;
                IOptionsForm form = null;
                Assert.Equal(ok, Ui.Run(() =>
                {
                    // reporting and form are captured outside the lambda so the identity checks
                    // after the run can use them.
                    reporting = new ErrorReportingSetup();
                    AutoScriptPropertiesControl advanced = new AutoScriptPropertiesControl();
                    // An options page holding one file-open item. FinalizeLayout is given an empty
                    // collapsed collection before the page is added.
                    advanced.AddAutoScriptControlItem(new AutoScriptControlItem("Log", "", "Log", "", "Files", 0, 0, "a.log", "", null, 0, 0, 0, 0),
                        typeof(string), null, AutoScriptPropertiesControl.EditorType.FileOpen, false);
                    advanced.FinalizeLayout(new AutoScriptCollapsedCollection());
                    MainForm main = Main();
                    form = main.GetOptionsForm();
                    form.AddSmallImage(new Bitmap(16, 16));
                    form.AddObject("General", general, 0);
                    form.AddObject("Display", display, 0);
                    form.AddComponent("Reporting", reporting, 0);
                    form.AddComponent("Advanced", advanced, 0);
                    form.SetSelection("General");
                    // form is passed by ref and is also the captured variable, so the asserts
                    // after the run use whatever form ShowOptionsForm leaves in it.
                    return main.ShowOptionsForm("o", null, ref form);
                }, f =>
                {
                    // Both Sample pages have a "Name" box. The expected "edited shown" depends on
                    // Named finding the selected page's box after each SetSelection.
                    Ui.Type(Named<TextControl>(f, "Name"), "edited");
                    form.SetSelection("Display");
                    Ui.Type(Named<TextControl>(f, "Name"), "shown");
                    Ui.Click(f, ok ? "OK" : "Cancel");
                }));
                Assert.Equal(ok ? "edited shown" : "alpha alpha", general.Name + " " + display.Name);
                // GetObject is expected to return the very instances added, for AddObject and
                // AddComponent alike.
                Assert.Same(general, form.GetObject("General"));
                Assert.Same(reporting, form.GetObject("Reporting"));
            }
        }

        [Fact]
        public void WizardAllowsNextOnceValidAndWritesTheLastPageOnFinish()
        {
            Sample sample = new Sample();
            CustomTextBox box = null;
            bool nextBeforeValid = true;
            // The first answer moves past the welcome page. The second checks that Next is
            // disabled on the empty Name page, types a valid name and moves on. The third edits
            // the properties page and presses Finish, which is expected to write sample.Name.
            Assert.Equal(DialogResult.OK, Ui.Run(() =>
            {
                WizardForm wizard = new WizardForm("w", "Leave?");
                box = new CustomTextBox();
                // Next is allowed on the "Name" page only from three characters, so "Zoe" passes
                // at exactly the limit.
                box.TextChanged += (s, e) => wizard.AllowNextPage(box.Text.Length >= 3, "Name");
                wizard.AddLabelPage("Welcome", "hello");
                wizard.AddCustomPage("Name", box, true);
                wizard.AddPropertiesPage("Settings", sample);
                return wizard.StartWizard();
            },
                f => Ui.Click(f, "Next >"),
                f => { nextBeforeValid = Ui.Find<CustomButton>(f, b => b.Text == "Next >").Enabled; Ui.Type(box, "Zoe"); Ui.Click(f, "Next >"); },
                f => { Ui.Type(Named<TextControl>(f, "Name"), "wizard"); Ui.Click(f, "Finish"); }));
            Assert.False(nextBeforeValid);
            Assert.Equal("wizard", sample.Name);

            string asked = null;
            // Cancel brings up a confirmation that shows the wizard's second constructor argument.
            // Answering Yes makes StartWizard return DialogResult.Cancel.
            Assert.Equal(DialogResult.Cancel, Ui.Run(() =>
            {
                WizardForm cancelled = new WizardForm("w", "Leave?");
                cancelled.AddLabelPage("Welcome", "hello");
                return cancelled.StartWizard();
            },
                f => Ui.Click(f, "Cancel"),
                f => { asked = string.Join(" ", Ui.All(f).Select(c => c.Text)); Ui.Click(f, "Yes"); }));
            Assert.Contains("Leave?", asked);
        }

        // As a wizard's properties page: filled while it has no window, then put on a shown form at the size it already has.
        [Fact]
        public void PropertiesFilledBeforeShowingScrollWhenTheyDoNotFit()
        {
            bool scrolls = Ui.Run(() =>
            {
                // The page is given the form's client size up front, so docking it with Fill keeps
                // the size it was filled at.
                AutoScriptControl page = new AutoScriptControl { Size = new Size(300, 100) };
                page.SetObject(new Sample());
                Form form = new Form { ClientSize = new Size(300, 100) };
                form.Show();
                page.Dock = DockStyle.Fill;
                form.Controls.Add(page);
                bool visible = Ui.Find<FlowLayoutPanel>(page).VerticalScroll.Visible;
                // The form is closed inside the run so it is not left open for the next test.
                form.Close();
                return visible;
            });
            Assert.True(scrolls);
        }

        [Theory]
        [InlineData("TextControl", typeof(TextControl))]
        [InlineData("slidercontrol", typeof(SliderControl))]
        [InlineData("MultiLineMultiFolderBrowserControl", typeof(MultiLineMultiFolderBrowserControl))]
        [InlineData("NoSuchControl", null)]
        public void ControlIsMadeByItsTypeName(string type, Type expected)
        {
            // The dialog is never shown, so no Ui.Run is needed. Type names are matched regardless
            // of case ("slidercontrol"), and an unknown name throws InvalidControlException.
            IScriptDialog d = new ScriptDialog();
            if (expected == null)
            {
                Assert.Throws<InvalidControlException>(() => d.AddControl("x", type, "1"));
            }
            else
            {
                Assert.IsType(expected, d.AddControl("x", type, "1"));
            }
        }

        [Fact]
        public void DuplicateControlNameIsRefused()
        {
            IScriptDialog d = new ScriptDialog();
            d.AddControl("x", "TextControl", "a");
            // A repeated name is refused with ArgumentException, even when the control type
            // differs.
            Assert.Throws<ArgumentException>(() => d.AddControl("x", "LabelControl", "b"));
        }

        [Fact]
        public void RadioGroupKeepsOneChecked()
        {
            // The dialog is never shown here. Checking radioB clears radioA; unchecking radioB
            // leaves it false; checking radioA clears radioB again.
            IScriptDialog d = ScriptDialog(Main());
            d.SetValue("radioB", true);
            Assert.Equal(new object[] { false, true }, new[] { d.GetValue("radioA"), d.GetValue("radioB") });
            d.SetValue("radioB", false);
            Assert.Equal(false, d.GetValue("radioB"));
            d.SetValue("radioA", true);
            Assert.Equal(new object[] { true, false }, new[] { d.GetValue("radioA"), d.GetValue("radioB") });
        }

        [Fact]
        public void SettingsReadBackIntoASecondDialog()
        {
            // The temp file is deleted right after loading, before any assert can throw.
            string file = Path.GetTempFileName();
            IScriptDialog first = ScriptDialog(Main());
            first.SetValue("text", "saved");
            first.SetValue("color", Color.FromArgb(255, 9, 8, 7));
            first.SetValue("slider", 4.5);
            first.SetValue("boolean", true);
            first.SaveSettings(file, Names);
            IScriptDialog second = ScriptDialog(Main());
            // The radios in the second dialog are flipped first, so the final assert proves
            // LoadSettings put radioA back to true.
            second.SetValue("radioA", false);
            second.SetValue("radioB", true);
            second.LoadSettings(file, Names);
            File.Delete(file);
            Assert.Equal(Names.Select(first.GetValue), Names.Select(second.GetValue));
            Assert.Equal(true, second.GetValue("radioA"));
        }

        [Fact]
        public void DecimalRangeBoundsTheNumberBox()
        {
            Sample sample = new Sample();
            AutoScriptControl control = new AutoScriptControl();
            control.SetObject(sample);
            // NameControlPairs maps property names to their editors; the Count editor is expected
            // to be a RangeControl.
            RangeControl count = (RangeControl)control.NameControlPairs["Count"];
            Assert.Equal(new[] { 0m, 100m, 5m }, new[] { count.Minimum, count.Maximum, count.Increment });
            // 150 is above the maximum of 100. CanClose(OK) is expected to accept it and write the
            // clamped value, so Count ends at 100.
            count.TheValue = 150;
            Assert.True(control.CanClose(DialogResult.OK));
            Assert.Equal(100, sample.Count);
        }

        [Fact]
        public void CollapsedCategoriesAreKept()
        {
            AutoScriptControl control = new AutoScriptControl();
            control.SetObject(new Sample());
            // A second SetObject replaces the first, so GetValue("Name") gives "second".
            control.SetObject(new Sample { Name = "second" });
            Assert.Equal("second", control.GetValue("Name"));
            AutoScriptCollapsedCollection collapsed = new AutoScriptCollapsedCollection();
            // Group boxes are named "category_" plus the category. Only General has an entry here,
            // set to collapsed.
            collapsed.Add(new AutoScriptCollapsedItem("category_General", true));
            AutoScriptControl fresh = new AutoScriptControl();
            foreach (string category in new[] { "General", "Numbers" })
            {
                // Each item is placed in its own category, which gives one group box per category.
                fresh.AddAutoScriptControlItem(new AutoScriptControlItem(category + "Item", "TextControl", "", "", category, 0, 0, "v", "", null, 0, 0, 0, 0));
            }
            fresh.FinalizeLayout(collapsed);
            CustomGroupBox general = Named<CustomGroupBox>(fresh, "category_General");
            Assert.True(general.IsCollapsed);
            Assert.False(Named<CustomGroupBox>(fresh, "category_Numbers").IsCollapsed);
            // Invert is expected to flip each group and record the new state in the same
            // collection, adding an entry for Numbers, which had none.
            fresh.Invert();
            Assert.Equal(new[] { false, true }, new[] { collapsed["category_General"].Collapsed, collapsed["category_Numbers"].Collapsed });
            Assert.Same(collapsed, fresh.CollapsedCollection);
        }
    }
}
