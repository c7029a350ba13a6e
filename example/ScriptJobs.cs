/*
 * The script jobs: a dialog built as a script host builds it (through IScriptDialog), the properties
 * and options dialogs on sample objects, and a wizard. Settings and tooltips files live in the temp
 * folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using TelriRo;
using TelriRo.Applications.Controls;
using TelriRo.Applications.Forms;
using TelriRo.ComponentModel;
using TelriRo.Scripting;

using LanneRia.Controls;
using LanneRia.Controls.Scripting;
using LanneRia.CustomControls;
using LanneRia.Forms;

namespace Example
{
    /// <summary>
    /// Defines a sample object whose attributed properties feed the properties form, the options
    /// pages and a wizard page. It also adds four jobs that use it, plus a dialog assembled call by
    /// call through IScriptDialog. The script job builds that dialog twice. The first copy is
    /// shown, its values are printed and then saved to a settings file in the temp folder. The
    /// second copy loads that file before it is shown, so its printed values follow what the first
    /// was left with. The options job keeps its settings in a dictionary that lasts through two
    /// rounds of the form.
    /// </summary>
    public class ScriptShape : Enum2
    {
        public static readonly ScriptShape Circle = new ScriptShape("Circle");
        public static readonly ScriptShape Square = new ScriptShape("Square");

        /// <summary>
        /// The constructor has no access modifier, so it is private, and Circle and Square are the
        /// only instances other classes can get through ordinary code.
        /// </summary>
        ScriptShape(string name) : base(name) { }
    }

    /// <summary>
    /// The Category, DisplayName and Description attributes group and label the properties where
    /// the sample is edited. The initial values here are what a fresh sample starts with.
    /// </summary>
    public class ScriptSample
    {
        [Category("General"), DisplayName("Sample name"), Description("What the sample is called.")]
        public string Name { get; set; } = "alpha";
        [Category("General"), Description("Whether the sample is used.")]
        public bool Active { get; set; } = true;
        [Category("General"), Description("The day it runs.")]
        public DayOfWeek Day { get; set; } = DayOfWeek.Monday;
        [Category("General"), Description("Its shape.")]
        public ScriptShape Shape { get; set; } = ScriptShape.Circle;
        /// <summary>
        /// The first two DecimalRange arguments match the bounds in each description: 0 to 100 here
        /// and 0 to 1 for Ratio. The last two are passed on as given.
        /// </summary>
        [Category("Numbers"), DecimalRange(0, 100, 5, 0), Description("How many, 0 to 100.")]
        public int Count { get; set; } = 10;
        [Category("Numbers"), DecimalRange(0, 1, 0.05, 2), Description("A ratio, 0 to 1.")]
        public float Ratio { get; set; } = 0.5f;
        [Category("Numbers"), Description("A weight, typed as text.")]
        public double Weight { get; set; } = 2.5;
        [Category("Look"), Description("Its colour.")]
        public Color Colour { get; set; } = Color.Red;
        /// <summary>
        /// Each Paths property carries a FileChooser attribute with a different setting: a filter
        /// string, IsFolderChooser or IsSaver.
        /// </summary>
        [Category("Paths"), FileChooser(Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*"), Description("The file to read.")]
        public string Input { get; set; } = "";
        [Category("Paths"), FileChooser(IsFolderChooser = true), Description("The folder to work in.")]
        public string Folder { get; set; } = "";
        /// <summary>
        /// Output has no initializer, so it starts null. string.Join turns a null element after the
        /// first into an empty string, so ToString ends in " | " with nothing after it.
        /// </summary>
        [Category("Paths"), FileChooser(IsSaver = true), Description("The file to write.")]
        public string Output { get; set; }

        /// <summary>
        /// Puts every property on one line, so each Print of the sample shows the whole state. The
        /// colour prints by Color.Name, for example Red for the default.
        /// </summary>
        public override string ToString()
        {
            return string.Join(" | ", Name, Active, Day, Shape, Count, Ratio, Weight, Colour.Name, Input, Folder, Output);
        }
    }

    public static partial class Program
    {
        /// <summary>
        /// These names go in with Add, so they must not clash with any other job name.
        /// </summary>
        static partial void AddScriptJobs(Dictionary<string, Action<MainForm>> jobs)
        {
            jobs.Add("script", Script);
            jobs.Add("properties", Properties);
            jobs.Add("options", Options);
            jobs.Add("wizard", Wizard);
        }

        /// <summary>
        /// Names of the controls whose values are printed, saved and loaded. The labels and the
        /// tabs, group and close controls are not listed, so they are neither saved nor printed.
        /// </summary>
        static readonly string[] ScriptNames = {
            "text", "multiline", "readonly", "check", "radioA", "radioB", "combo", "boolean", "range", "slider",
            "color", "progress", "separator", "list", "file", "multifile", "multilinefiles", "saver", "folder",
            "multilinefolders", "label", "apply" };

        static void Script(MainForm main)
        {
            // Both files have fixed names in the temp folder. WriteAllLines rewrites the tooltips
            // file on every run.
            string tooltips = Path.Combine(Path.GetTempPath(), "script-tooltips.txt");
            string settings = Path.Combine(Path.GetTempPath(), "script-settings.txt");
            // Each tooltip line pairs a control name with its text; only text and range get one.
            File.WriteAllLines(tooltips, new[] { "text=Type any text", "range=A number from 0 to 10" });

            IScriptDialog dialog = BuildScriptDialog(main, "Script dialog", tooltips);
            // The values are read after ShowDialog returns, whichever button closed the dialog.
            dialog.ShowDialog(true);
            PrintScriptValues("", dialog);
            // Saving comes after printing, so the file holds the values the first dialog was left
            // with, limited to the names in ScriptNames.
            dialog.SaveSettings(settings, ScriptNames);
            Print("settings", settings);

            // The second dialog is built with the same control names, because loading goes by the
            // same ScriptNames. Loading before ShowDialog makes it open with the saved values
            // instead of the defaults.
            IScriptDialog second = BuildScriptDialog(main, "Script dialog (loaded)", tooltips);
            second.LoadSettings(settings, ScriptNames);
            second.ShowDialog(true);
            PrintScriptValues("loaded ", second);
        }

        static IScriptDialog BuildScriptDialog(MainForm main, string title, string tooltips)
        {
            // Each call below adds to d in order. AddRow/EndRow, AddTabPage/EndTabPage,
            // AddTabControl/EndTabControl and AddGroupBox/EndGroupBox open and close in nested
            // order, and the controls added between a pair go inside it.
            IScriptDialog d = main.GetScriptDialog();
            d.SetTitle(title);
            d.SetSize(640, 760);
            // The text row comes before AddTabControl, so it sits above the tabs rather than on a
            // page.
            ScriptRow(d, "Text:", () => d.AddControl("text", "TextControl", "hello"));
            d.AddTabControl("tabs", 620, 470);
            d.AddTabPage("Values");
            ScriptRow(d, "Lines:", () => d.AddControl("multiline", "MultilineTextControl", "one\r\ntwo", 400, 50));
            ScriptRow(d, "Read only:", () => d.AddControl("readonly", "ReadOnlyTextControl", "fixed"));
            // The check box gets no label row; it is added on its own between two rows.
            d.AddControl("check", "CheckBoxControl", true);
            d.AddRow();
            // Both radios pass the same group name "radios"; radioA starts checked.
            d.AddRadioControl("radioA", "RadioControl", true, "Radio A", "radios", 120, 20);
            d.AddRadioControl("radioB", "RadioControl", false, "Radio B", "radios", 120, 20);
            d.EndRow();
            ScriptRow(d, "Combo:", () => d.AddComboControl("combo", "ComboControl", "green", new[] { "red", "green", "blue" }));
            ScriptRow(d, "Boolean:", () => d.AddControl("boolean", "BooleanComboControl", false));
            ScriptRow(d, "Range:", () => d.AddRangeControl("range", "RangeControl", 3, 0, 10, 0, 1));
            ScriptRow(d, "Slider:", () => d.AddRangeControl("slider", "SliderControl", 2.5, 0, 10, 1, 0.5m, 300, 24));
            ScriptRow(d, "Colour:", () => d.AddControl("color", "ColorControl", Color.FromArgb(255, 10, 20, 30)));
            ScriptRow(d, "Progress:", () => d.AddRangeControl("progress", "ProgressBarControl", 40, 0, 100, 0, 1));
            d.AddControl("separator", "SeparatorControl", "Lists", 400, 20);
            ScriptRow(d, "List:", () => d.AddComboControl("list", "ListControl", "two", new[] { "one", "two", "three" }, 200, 60));
            d.EndTabPage();
            d.AddTabPage("Files");
            ScriptRow(d, "File:", () => d.AddSelectionControl("file", "FileBrowserControl", "", "Text files (*.txt)|*.txt|All files (*.*)|*.*", 400, 21));
            ScriptRow(d, "Files:", () => d.AddSelectionControl("multifile", "MultiFileBrowserControl", "", "All files (*.*)|*.*", 400, 21));
            ScriptRow(d, "File lines:", () => d.AddSelectionControl("multilinefiles", "MultiLineMultiFileBrowserControl", "", "All files (*.*)|*.*", 400, 80));
            ScriptRow(d, "Save as:", () => d.AddSelectionControl("saver", "FileSaverControl", "", "Text files (*.txt)|*.txt", 400, 21));
            ScriptRow(d, "Folder:", () => d.AddSelectionControl("folder", "FolderBrowserControl", "", "", 400, 21));
            ScriptRow(d, "Folder lines:", () => d.AddSelectionControl("multilinefolders", "MultiLineMultiFolderBrowserControl", "", "", 400, 80));
            d.EndTabPage();
            d.EndTabControl();
            d.AddGroupBox("group", "Actions", true);
            d.AddRow();
            d.AddControl("label", "LabelControl", "Apply changes the combo and the text:", 240, 23);
            // apply and close keep their IScriptControl, so their handlers can be attached once
            // the layout is done.
            IScriptControl apply = d.AddControl("apply", "ButtonControl", "Apply", 80, 23);
            d.EndRow();
            d.EndGroupBox(false);
            d.ShowGroupBoxMenu();
            IScriptControl close = d.AddControl("close", "ButtonControl", "Close", 80, 23);
            // When apply reports ValueModified, the combo gets a list that includes violet, violet
            // is selected, and the text control's enabled state flips, so two presses leave text
            // enabled again. SetItems runs first so violet is among the items when SetValue picks
            // it.
            apply.ValueModified += sender =>
            {
                d.SetItems("combo", new[] { "red", "green", "blue", "violet" });
                d.SetValue("combo", "violet");
                d.SetEnabled("text", !d.GetEnabled("text"));
            };
            // The close button ends the dialog through CloseDialog.
            close.ValueModified += sender => d.CloseDialog();
            // Tooltips are loaded last, after every named control has been added.
            d.LoadTooltips(tooltips);
            return d;
        }

        /// <summary>
        /// Lays out one row: a label 90 wide, then the control that add creates. The label is named
        /// "label_" plus its caption, for example "label_Text:", so captions must differ to keep
        /// the names distinct.
        /// </summary>
        static void ScriptRow(IScriptDialog d, string label, Func<IScriptControl> add)
        {
            d.AddRow();
            d.AddControl("label_" + label, "LabelControl", label, 90, 21);
            add();
            d.EndRow();
        }

        static void PrintScriptValues(string prefix, IScriptDialog dialog)
        {
            foreach (string name in ScriptNames)
            {
                object value = dialog.GetValue(name);
                // String arrays from multi-selection controls are joined with ";". Other values go
                // through Convert.ToString, which gives "" for null, with CRLF shown as \n, so the
                // default "one\r\ntwo" prints on one line as one\ntwo.
                Print(prefix + name, value is string[] ? string.Join(";", (string[])value) : Convert.ToString(value).Replace("\r\n", "\\n"));
            }
            // These two lines show the effect of Apply, which the values alone do not.
            Print(prefix + "text enabled", dialog.GetEnabled("text"));
            Print(prefix + "combo items", string.Join(";", dialog.GetItems("combo")));
        }

        static void Properties(MainForm main)
        {
            ScriptSample sample = new ScriptSample();
            // The properties form is shown again after each OK and the sample is printed every
            // round. The loop ends after the first non-OK result, which is still followed by one
            // more print of the sample.
            while (true)
            {
                bool ok = main.ShowPropertiesForm("Sample properties", sample);
                Print("properties", ok);
                Print("sample", sample);
                if (!ok)
                {
                    break;
                }
            }
        }

        static void Options(MainForm main)
        {
            // general and display are separate samples; display differs in Name and Colour, so the
            // two pages can be told apart in the output.
            ScriptSample general = new ScriptSample();
            ScriptSample display = new ScriptSample { Name = "beta", Colour = Color.Blue };
            // settings lasts through both rounds: values written back after an OK in round 1 seed
            // the form built in round 2.
            Dictionary<string, object> settings = new Dictionary<string, object> {
                { "Server", "localhost" }, { "Sender", "reports@localhost" }, { "Log", "app.log" }, { "Cache", Path.GetTempPath() }, { "Level", "Medium" } };
            for (int round = 1; round <= 2; round++)
            {
                // A new options form and new components are built each round; only settings,
                // general and display carry over.
                IOptionsForm form = main.GetOptionsForm();
                foreach (Color colour in new[] { Color.Red, Color.Green, Color.Blue, Color.Gray })
                {
                    // Four solid 16x16 images are added in order, and the four entries below pass
                    // 0 to 3 as their last argument.
                    Bitmap image = new Bitmap(16, 16);
                    using (Graphics g = Graphics.FromImage(image))
                    {
                        g.Clear(colour);
                    }
                    form.AddSmallImage(image);
                }
                // Only the relay server and sender account come from settings and are copied back.
                // Policy, port and SSL are printed but not kept, so each round starts them afresh.
                ErrorReportingSetup reporting = new ErrorReportingSetup();
                reporting.SmtpRelayServer = (string)settings["Server"];
                reporting.SenderAccount = (string)settings["Sender"];
                AutoScriptPropertiesControl advanced = new AutoScriptPropertiesControl();
                // levels is passed as the converter for the Level item only, with Low, Medium and
                // High as its entries; the other two items get null.
                AutoScriptPropertiesControl.EnumList levels = new AutoScriptPropertiesControl.EnumList();
                levels.Add("Low");
                levels.Add("Medium");
                levels.Add("High");
                AddAdvanced(advanced, "Log", "Log file", "Files", settings, null, AutoScriptPropertiesControl.EditorType.FileOpen);
                AddAdvanced(advanced, "Cache", "Cache folder", "Files", settings, null, AutoScriptPropertiesControl.EditorType.Folder);
                AddAdvanced(advanced, "Level", "Level", "Logging", settings, levels, AutoScriptPropertiesControl.EditorType.None);
                // The layout is finalized after all three items are added and before the control
                // goes into the form.
                advanced.FinalizeLayout(new AutoScriptCollapsedCollection());
                form.AddObject("General", general, 0);
                form.AddObject("Display", display, 1);
                form.AddComponent("Error reporting", reporting, 2);
                form.AddComponent("Advanced", advanced, 3);
                form.SetSelection("General");
                // form is passed by ref, so the call may replace it, and GetObject below reads
                // from whatever form holds afterwards.
                bool ok = main.ShowOptionsForm("Options", null, ref form);
                if (ok)
                {
                    settings["Server"] = reporting.SmtpRelayServer;
                    settings["Sender"] = reporting.SenderAccount;
                    // Each advanced item's Value is written back under its name. This works
                    // because AddAdvanced names every item after its settings key.
                    foreach (KeyValuePair<string, AutoScriptControlItem> item in advanced.NameControlItemPairs)
                    {
                        settings[item.Key] = item.Value.Value;
                    }
                }
                Print("options", ok);
                Print("general", form.GetObject("General"));
                Print("display", form.GetObject("Display"));
                Print("reporting", reporting.ReportingPolicy + " " + reporting.Port + " " + reporting.UseSSL);
                // Prints every setting, whether changed or not.
                foreach (KeyValuePair<string, object> setting in settings)
                {
                    Print("setting " + setting.Key, setting.Value);
                }
            }
        }

        /// <summary>
        /// Adds one string-typed item named after its settings key, with the label lowercased into
        /// its description: "Log file" gives "The log file.". settings[name] seeds the value, so
        /// the key must exist or the indexer throws KeyNotFoundException.
        /// </summary>
        static void AddAdvanced(AutoScriptPropertiesControl advanced, string name, string label, string category, Dictionary<string, object> settings,
            TypeConverter converter, AutoScriptPropertiesControl.EditorType editor)
        {
            advanced.AddAutoScriptControlItem(new AutoScriptControlItem(name, "", label, "The " + label.ToLower() + ".", category, 0, 0, settings[name], "", null, 0, 0, 0, 0),
                typeof(string), converter, editor, false);
        }

        static void Wizard(MainForm main)
        {
            ScriptSample sample = new ScriptSample();
            WizardForm wizard = new WizardForm("Sample wizard", "Leave the wizard? Nothing will be kept.");
            wizard.Text = "Wizard";
            // nameBox is a local outside the page, so both the TextChanged handler and the final
            // print can reach it.
            CustomTextBox nameBox = new CustomTextBox { Location = new Point(8, 30), Width = 300 };
            CustomPanel namePage = new CustomPanel();
            namePage.Controls.Add(new CustomLabel { Text = "A name of at least three letters:", Location = new Point(8, 8), AutoSize = true });
            namePage.Controls.Add(nameBox);
            // Every change re-checks the trimmed length: "ab " keeps Next off and "abc" turns it
            // on. The title passed is the same one given to AddCustomPage below.
            nameBox.TextChanged += (s, e) => wizard.AllowNextPage(nameBox.Text.Trim().Length >= 3, "Your name");
            wizard.AddLabelPage("Welcome", "This wizard sets up a sample. Press Next to go on.");
            wizard.AddCustomPage("Your name", namePage, true);
            wizard.AddPropertiesPage("Sample settings", sample);
            // Prints what StartWizard returns; nameBox and sample are printed afterwards whatever
            // that result is.
            Print("wizard", wizard.StartWizard());
            Print("name", nameBox.Text);
            Print("sample", sample);
        }
    }
}
