/*
 * The main-window jobs: action menus, tool bar and context menu run through the action queue, the
 * splash screen, window calls from a worker thread, the dockable panel and the text tool forms.
 * "menus x11" sets Environment2.MonoMacForceX11 and builds the classic MainMenu/ContextMenu instead.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using TelriRo;
using TelriRo.Applications;
using TelriRo.Applications.Status;

using LanneRia.Controls;
using LanneRia.CustomControls;
using LanneRia.Forms;
using LanneRia.Utils;
using Command = TelriRo.Applications.Commands.Action;

namespace Example
{
    public static partial class Program
    {
        /// <summary>
        /// Adds five jobs that, unlike the dialog jobs, run the main form with Application.Run and
        /// print events as they happen. Menus shares each sample command across a tool bar, a main
        /// menu and a context menu, and uses the classic or the strip menus depending on an x11
        /// argument. Splash drives status and progress through the base ApplicationManager while a
        /// splash screen is up. Threads calls hide, show and close from a worker thread. Dock
        /// prints the panel tree at start and at closing. TextTool chains the text tool forms once
        /// the main form is shown.
        /// </summary>
        static partial void AddWindowJobs(Dictionary<string, Action<MainForm>> jobs)
        {
            jobs.Add("menus", Menus);
            jobs.Add("splash", Splash);
            jobs.Add("threads", Threads);
            jobs.Add("dock", Dock);
            jobs.Add("texttool", TextTool);
        }

        // Prints its name when run; a toggle flips Checked each time.
        class SampleCommand : Command
        {
            /// <summary>
            /// Fixed at construction; only a toggle command ever changes Checked.
            /// </summary>
            readonly bool m_toggle;
            /// <summary>
            /// Form closed after the command runs; only the exit command sets it.
            /// </summary>
            public Form CloseOnRun;

            /// <summary>
            /// Description drops the &amp;, so "&amp;Save" gives "Runs Save.".
            /// </summary>
            public SampleCommand(string text, bool enabled = true, bool visible = true, bool toggle = false)
            {
                Text = text;
                Description = "Runs " + text.Replace("&", "") + ".";
                Enabled = enabled;
                Visible = visible;
                m_toggle = toggle;
            }

            /// <summary>
            /// Checked flips before the print, so the line shows the new state: a toggle that
            /// starts unchecked prints "Toggle checked=True" on its first run.
            /// </summary>
            protected override void InnerExecute()
            {
                if (m_toggle)
                {
                    Checked = !Checked;
                }
                Print("action", Text.Replace("&", "") + (m_toggle ? " checked=" + Checked : ""));
                // Closing comes after the print, so the action line appears before any output from
                // the close.
                if (CloseOnRun != null)
                {
                    CloseOnRun.Close();
                }
            }
        }

        /// <summary>
        /// A label that shows every status text but prints only non-empty ones, so clearing the
        /// status adds no output line.
        /// </summary>
        class StatusLabel : Label, IStatusClient
        {
            public void UpdateStatus(string statusText)
            {
                Text = statusText;
                if (statusText.Length > 0)
                {
                    Print("status", statusText);
                }
            }

            /// <summary>
            /// Progress is printed only; the label text is not changed.
            /// </summary>
            public void UpdateProgress(int progressPercentage)
            {
                Print("progress", progressPercentage);
            }
        }

        /// <summary>
        /// The caller owns the returned bitmap. The Graphics is disposed before returning, and an
        /// empty text draws nothing on the fill.
        /// </summary>
        static Bitmap MakeBitmap(int width, int height, Color color, string text)
        {
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(color);
                g.DrawString(text, SystemFonts.DefaultFont, Brushes.White, 4, 4);
            }
            return bitmap;
        }

        static void Menus(MainForm main)
        {
            // Reads the whole command line rather than the args Main got, so "Example.exe menus
            // x11" picks the classic menus.
            bool x11 = Environment.GetCommandLineArgs().Contains("x11");
            // The flag is set before any menu is created.
            Environment2.MonoMacForceX11 = x11;
            main.AutoCommandExecutionEnabled = true;
            main.Size = new Size(500, 360);
            // disabled and hidden start with Enabled or Visible false. exit closes main after
            // printing its line.
            Command save = new SampleCommand("&Save"), toggle = new SampleCommand("&Toggle", toggle: true),
                disabled = new SampleCommand("&Disabled", enabled: false), hidden = new SampleCommand("&Hidden", visible: false),
                picture = new SampleCommand("&Picture"), exit = new SampleCommand("E&xit") { CloseOnRun = main };
            Bitmap image = MakeBitmap(16, 16, Color.SteelBlue, "");

            StatusLabel status = new StatusLabel { Dock = DockStyle.Bottom, Height = 20 };
            // The label is registered before Application.Run, so status text pushed while the form
            // runs reaches it.
            StatusManager.GetInstance().Clients.Add(status);
            Panel panel = new Panel { Dock = DockStyle.Fill, BackColor = Color.DimGray };
            panel.Controls.Add(new Label { Text = "Right-click here", ForeColor = Color.White, Location = new Point(20, 20), AutoSize = true });
            ActionToolStrip toolStrip = new ActionToolStrip { Dock = DockStyle.Top };
            toolStrip.AddActionToolStripButton(toggle);
            toolStrip.AddActionToolStripButton(picture, image);
            toolStrip.AddActionToolStripButton(disabled);
            toolStrip.AddActionToolStripButton(hidden);
            // UpdateAll runs on every Application.Idle, so the tool strip follows changes to a
            // command's state without an explicit refresh.
            Application.Idle += delegate { toolStrip.UpdateAll(); };
            // The Fill panel is added before the Top and Bottom bars, because Windows Forms docks
            // the last-added controls first and the fill takes what is left.
            main.Controls.Add(panel);
            main.Controls.Add(toolStrip);
            main.Controls.Add(status);

            IMainMenu mainMenu;
            IActionContextMenu context;
            // The classic menus attach through Menu and ContextMenu. The strip menus must also be
            // added to Controls and set as MainMenuStrip.
            if (x11)
            {
                ActionMainMenu menu = new ActionMainMenu();
                main.Menu = menu;
                mainMenu = menu;
                ActionContextMenu contextMenu = new ActionContextMenu();
                panel.ContextMenu = contextMenu;
                context = contextMenu;
            }
            else
            {
                ActionMenuStrip menu = new ActionMenuStrip { Dock = DockStyle.Top };
                main.MainMenuStrip = menu;
                main.Controls.Add(menu);
                mainMenu = menu;
                ActionContextMenuStrip contextMenu = new ActionContextMenuStrip();
                panel.ContextMenuStrip = contextMenu;
                context = contextMenu;
            }
            // Both branches fill the menus through the same interfaces, so the items below are the
            // same either way. Some separators sit next to each other or around the hidden item,
            // so the output shows how the menus handle such separators.
            IActionMenuItem file = mainMenu.AddActionMenuItem("&File");
            // Ctrl+S is given here and again on the context entry for the same save command.
            file.AddActionMenuItem(save, Keys.Control | Keys.S);
            file.AddSeparator();
            file.AddActionMenuItem(toggle);
            file.AddActionMenuItem(disabled);
            file.AddSeparator();
            file.AddActionMenuItem(hidden);
            file.AddSeparator();
            file.AddSeparator();
            IActionMenuItem more = file.AddActionMenuItem("&More");
            more.AddActionMenuItem(picture, image);
            more.AddSeparator();
            more.AddActionMenuItem(hidden);
            more.AddSeparator();
            file.AddActionMenuItem(exit);
            context.AddActionMenuItem(toggle);
            context.AddSeparator();
            context.AddActionMenuItem(hidden);
            context.AddSeparator();
            context.AddActionMenuItem(save, image, Keys.Control | Keys.S);
            context.AddSeparator();
            context.AddSeparator();

            // Printed when the form closes, showing the toggle's final state.
            main.FormClosed += delegate { Print("closed", "toggle checked=" + toggle.Checked); };
            // Blocks until the form closes, including through the exit command.
            Application.Run(main);
        }

        static void Splash(MainForm main)
        {
            // The splash stays up through the sleeps below, which run on the UI thread before
            // Application.Run.
            SplashScreen splash = SplashScreen.ShowAsynch(MakeBitmap(400, 150, Color.DarkSlateBlue, "LanneRia example"));
            splash.FormClosed += delegate { Print("splash", "closed"); };
            Thread.Sleep(1500);
            ApplicationManager manager = ApplicationManager.GetBaseInstance();
            // Progress starts with 4, the number of steps, and advances once per step.
            manager.StartProgress(4);
            string[] steps = { "Loading settings", "Loading plug-ins", "Opening files", "Ready" };
            foreach (string step in steps)
            {
                manager.PushStatus(step);
                manager.AdvanceProgress();
                Print("splash status", step);
                Thread.Sleep(1000);
            }
            // The splash closes only when the main form is first shown. A 3000 ms timer then
            // closes main, and Stop in Tick keeps it from firing twice.
            main.Shown += delegate
            {
                main.CloseSplashScreen();
                // IsDisposed shows whether CloseSplashScreen has already disposed the splash.
                Print("main", "shown, splash disposed=" + splash.IsDisposed);
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 3000 };
                timer.Tick += delegate { timer.Stop(); main.Close(); };
                timer.Start();
            };
            Application.Run(main);
        }

        static void Threads(MainForm main)
        {
            main.VisibleChanged += delegate { Print("visible", main.Visible); };
            // The printed flag tells whether the close ran on the UI thread, even though the
            // worker asked for it.
            main.FormClosed += delegate { Print("closed", "on UI thread=" + !main.InvokeRequired); };
            main.Shown += delegate
            {
                // The worker starts from Shown, so the form already has a handle. IsBackground
                // lets the process end while it is still sleeping.
                new Thread(() =>
                {
                    Thread.Sleep(1000);
                    Print("worker", "HideForm");
                    main.HideForm();
                    Thread.Sleep(1000);
                    Print("worker", "ShowForm");
                    main.ShowForm();
                    Thread.Sleep(1000);
                    Print("worker", "CloseForm");
                    main.CloseForm();
                }) { IsBackground = true }.Start();
            };
            Application.Run(main);
        }

        /// <summary>
        /// Describes a dock tree as text. A plain control gives its Name, and a dock holding a
        /// child panel gives that panel's name. Otherwise the children are joined, then wrapped as
        /// columns(...) or rows(...) for a split and as tabs(...) when there is none. A vertical
        /// split of Alpha and Beta, for example, prints "columns(Alpha, Beta)".
        /// </summary>
        static string Layout(Control control)
        {
            DockablePanel dock = control as DockablePanel;
            if (dock == null)
            {
                return control.Name;
            }
            if (dock.GetChildPanel() != null)
            {
                return dock.GetChildPanel().Name;
            }
            string inner = string.Join(", ", dock.GetChildDockPanels().Select(Layout));
            if (dock.IsUsingSplitterPanels)
            {
                SplitContainer split = dock.MainControls.OfType<SplitContainer>().First();
                return (split.Orientation == Orientation.Vertical ? "columns(" : "rows(") + inner + ")";
            }
            return "tabs(" + inner + ")";
        }

        static void Dock(MainForm main)
        {
            main.Size = new Size(700, 500);
            // The three panels are added with Middle, Right and Bottom locations, and the first
            // layout line shows the tree that results.
            DockablePanel dock = new DockablePanel { Dock = DockStyle.Fill };
            main.Controls.Add(dock);
            foreach (var part in new[] { Tuple.Create("Alpha", DockablePanelLocation.Middle, Color.DarkRed),
                Tuple.Create("Beta", DockablePanelLocation.Right, Color.DarkGreen), Tuple.Create("Gamma", DockablePanelLocation.Bottom, Color.DarkBlue) })
            {
                CustomPanel panel = new CustomPanel { Name = part.Item1, BackColor = part.Item3, UseWindowBackColor = false };
                panel.Controls.Add(new Label { Text = part.Item1, ForeColor = Color.White, Location = new Point(10, 10) });
                dock.AddPanel(panel, part.Item2);
            }
            Print("layout", Layout(dock));
            // The form closes itself after 15 seconds; closing prints the final tree.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 15000 };
            timer.Tick += delegate { timer.Stop(); main.Close(); };
            timer.Start();
            main.FormClosing += delegate
            {
                Print("layout", Layout(dock));
                // ToList copies the open forms before looping, so the loop does not run over the
                // live OpenForms collection. Each open DockableDialog prints its own tree.
                foreach (Form form in Application.OpenForms.OfType<DockableDialog>().ToList())
                {
                    Print("floating", Layout(form.Controls.OfType<DockablePanel>().First()));
                }
            };
            Application.Run(main);
        }

        static void TextTool(MainForm main)
        {
            // options is read after each form to print TextToolFormSize, which shows whatever size
            // is stored there at that point.
            ApplicationOptions options = ApplicationManager.GetBaseInstance().OptionsBase;
            main.Size = new Size(700, 600);
            // The chain runs in Shown, so the main form is already visible; each modal call
            // returns before the next one starts.
            main.Shown += delegate
            {
                main.ShowTextToolForm("This text is read-only.\nSelect it and copy it with Ctrl+C.", "Read only", null);
                Print("read only", "closed, size " + options.TextToolFormSize);
                string text;
                Print("edit", main.ShowTextToolForm("Edit this text.", "Edit", null, out text) ? text : "cancelled");
                Print("size", options.TextToolFormSize);
                string[] lines;
                Print("lines", main.ShowTextToolForm(new[] { "one", "two", "three" }, "Lines", null, out lines) ? string.Join("|", lines) : "cancelled");
                main.ShowModelessTextToolForm("A modeless viewer; the main window stays usable.", "Modeless", null);
                // The viewer just shown is found as the last open TextToolForm, since the modeless
                // call's result is not used.
                Form viewer = Application.OpenForms.OfType<TextToolForm>().Last();
                Print("modeless", "shown " + viewer.Size);
                // Closing the viewer prints the stored size and closes main, which ends
                // Application.Run.
                viewer.FormClosed += delegate { Print("modeless", "closed, size " + options.TextToolFormSize); main.Close(); };
            };
            Application.Run(main);
        }
    }
}
