/*
 * Tests window-level parts through Ui.Run: action menus and tool strips, the splash screen with
 * status reporting, show, hide and close calls made from a worker thread, dockable panels, the
 * text tool form, and shortcut conversion. Counted is an action that counts its executions, and
 * Recorder logs every status and progress call in order. ThreePanels builds a fixed dock layout;
 * the dock tests reshape it, and Layout renders it as a string to compare. Pump keeps messages
 * flowing inside a run so that queued work finishes before the form is closed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LanneRia.Controls;
using LanneRia.CustomControls;
using LanneRia.Forms;
using LanneRia.Utils;
using TelriRo.Applications;
using TelriRo.Applications.Status;
using Xunit;
using Command = TelriRo.Applications.Commands.Action;

namespace LanneRia.Tests
{
    public class WindowTests
    {
        /// <summary>
        /// Runs counts InnerExecute calls. The constructor flags let the menu tests build disabled
        /// and hidden items.
        /// </summary>
        class Counted : Command
        {
            public int Runs;
            public Counted(string text, bool enabled = true, bool visible = true) { Text = text; Description = "Runs " + text; Enabled = enabled; Visible = visible; }
            protected override void InnerExecute() { Runs++; }
        }

        /// <summary>
        /// Progress is logged as "N%" in the same list as status text, so the order of the two
        /// kinds of call is kept, for example "0%", "Loading", "50%".
        /// </summary>
        class Recorder : IStatusClient
        {
            public readonly List<string> Seen = new List<string>();
            public void UpdateStatus(string statusText) { Seen.Add(statusText); }
            public void UpdateProgress(int progressPercentage) { Seen.Add(progressPercentage + "%"); }
        }

        // Runs the form's message loop until done() or 10 s, then closes it.
        static void Pump(Form form, Func<bool> done)
        {
            // The 10 s limit ends the loop even if done never turns true; the caller's asserts
            // then fail instead of the test hanging.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                // The short sleep keeps the loop from spinning at full speed between DoEvents
                // calls.
                Thread.Sleep(20);
            }
        }

        [Fact]
        public void Menus_ClickAndShortcutQueueTheActionWhichRunsOnceOnIdle()
        {
            var save = new Counted("Save");
            var toggle = new Counted("Toggle");
            Ui.Run(() =>
            {
                // With automatic execution on, clicks and shortcuts are expected to queue the
                // action, which runs later on idle.
                var main = new MainForm { AutoCommandExecutionEnabled = true };
                new ApplicationManager(main);
                var menu = new ActionMenuStrip();
                main.MainMenuStrip = menu;
                main.Controls.Add(menu);
                IActionMenuItem file = menu.AddActionMenuItem("File");
                var saveItem = (ActionToolStripMenuItem)file.AddActionMenuItem(save, Keys.Control | Keys.S);
                var bar = new ActionToolStrip();
                main.Controls.Add(bar);
                ToolStripButton button = bar.AddActionToolStripButton(toggle);
                // All three triggers fire from Shown, and a one-second timer then closes the form.
                // This gives queued actions idle time to run, so Save is expected to run twice
                // (click and shortcut) and Toggle once.
                main.Shown += delegate
                {
                    saveItem.PerformClick();
                    // ExecuteShortcut is expected to find Ctrl+S among the menu items and report
                    // true.
                    Assert.True(ShortcutUtils.ExecuteShortcut(menu.Items, Keys.Control | Keys.S));
                    button.PerformClick();
                    var timer = new System.Windows.Forms.Timer { Interval = 1000 };
                    timer.Tick += delegate { timer.Stop(); main.Close(); };
                    timer.Start();
                };
                Application.Run(main);
            });
            Assert.Equal(2, save.Runs);
            Assert.Equal(1, toggle.Runs);
        }

        [Fact]
        public void Splash_ShowsStatusAndProgressAndClosesFromTheMainForm()
        {
            var recorder = new Recorder();
            bool closed = false;
            Ui.Run(() =>
            {
                var main = new MainForm();
                var manager = new ApplicationManager(main);
                SplashScreen splash = SplashScreen.ShowAsynch(new Bitmap(200, 80));
                splash.FormClosed += delegate { closed = true; };
                // StatusManager.GetInstance() is shared, so the recorder is removed at the end to
                // keep later tests from feeding it.
                StatusManager.GetInstance().Clients.Add(recorder);
                Thread.Sleep(500);
                // Progress over two steps: StartProgress reports 0%, and one AdvanceProgress
                // reports 50%, with "Loading" between the two.
                manager.StartProgress(2);
                manager.PushStatus("Loading");
                manager.AdvanceProgress();
                // The splash itself is expected to be among the status clients by this point.
                Assert.Contains(splash, StatusManager.GetInstance().Clients);
                main.CloseSplashScreen();
                // Pump returns once FormClosed has set closed, or after 10 s, in which case
                // Assert.True(closed) fails.
                Pump(main, () => closed);
                StatusManager.GetInstance().Clients.Remove(recorder);
            });
            Assert.True(closed);
            Assert.Equal(new[] { "0%", "Loading", "50%" }, recorder.Seen);
        }

        [Fact]
        public void Threads_ShowHideCloseFromAWorkerReachTheForm()
        {
            var states = new List<string>();
            Ui.Run(() =>
            {
                var main = new MainForm();
                main.VisibleChanged += delegate { states.Add("visible " + main.Visible); };
                main.FormClosed += delegate { states.Add("closed"); };
                main.Shown += delegate
                {
                    // A background worker calls HideForm, ShowForm and CloseForm; the test expects
                    // each to reach the form on its own thread. IsBackground keeps the worker from
                    // holding the process open.
                    new Thread(() => { main.HideForm(); main.ShowForm(); main.CloseForm(); }) { IsBackground = true }.Start();
                };
                Application.Run(main);
            });
            // Back-to-back repeats are dropped before comparing. For example, "visible True",
            // "visible True", "visible False" becomes "visible True", "visible False".
            Assert.Equal(new[] { "visible True", "visible False", "visible True", "closed" }, states.Where((s, i) => i == 0 || s != states[i - 1]));
        }

        static CustomPanel Part(string name)
        {
            // Panels are told apart only by Name, in the asserts and in Layout.
            return new CustomPanel { Name = name };
        }

        [Fact]
        public void Dock_ThreePanelsSplitThenCloseAndFloat()
        {
            Ui.Run(() =>
            {
                MainForm main;
                DockablePanel dock = ThreePanels(out main);
                // After the three adds the root is split, and its first child holds Alpha and
                // Beta, whose parent links point back to it.
                Assert.True(dock.IsUsingSplitterPanels);
                DockablePanel top = dock.GetChildDockPanels()[0];
                Assert.Equal(new[] { "Alpha", "Beta" }, top.GetChildDockPanels().Select(p => p.GetChildPanel().Name));
                Assert.Same(top, top.GetChildDockPanels()[1].ParentDockablePanel);
                // close Beta with its x: Alpha is left on top and keeps a header
                top.GetChildDockPanels()[1].Remove();
                Assert.Equal("Alpha", top.GetChildPanel().Name);
                Assert.True(top.HeaderVisible);
                // float Alpha with its -: it moves into a DockableDialog
                ((IButtonControl)Ui.Find<Control>(top, b => b is IButtonControl && b.Text == "-")).PerformClick();
                // DoEvents lets the float take effect before OpenForms is searched; Single
                // requires exactly one DockableDialog.
                Application.DoEvents();
                DockableDialog dialog = Application.OpenForms.OfType<DockableDialog>().Single();
                Assert.Equal("Alpha", dialog.DockPanel.GetChildPanel().Name);
                Assert.Equal("Gamma", dock.GetChildPanel().Name);
                dialog.Close();
                main.Close();
            });
        }

        /// <summary>
        /// Recursive: a panel holding a child panel gives that panel's name, and otherwise its
        /// children in brackets. For example, a split root whose first child splits Alpha and Beta,
        /// with Gamma second, gives "split(split(Alpha, Beta), Gamma)".
        /// </summary>
        static string Layout(DockablePanel dock)
        {
            if (dock.GetChildPanel() != null)
            {
                return dock.GetChildPanel().Name;
            }
            string inner = string.Join(", ", dock.GetChildDockPanels().Select(Layout));
            return (dock.IsUsingSplitterPanels ? "split(" : "tabs(") + inner + ")";
        }

        // rows(columns(Alpha, Beta), Gamma) on a shown form.
        static DockablePanel ThreePanels(out MainForm main)
        {
            // The form is shown and its messages handled before returning, so the layout is built
            // on a live window.
            main = new MainForm { Size = new Size(600, 400) };
            var dock = new DockablePanel { Dock = DockStyle.Fill };
            main.Controls.Add(dock);
            dock.AddPanel(Part("Alpha"), DockablePanelLocation.Middle);
            dock.AddPanel(Part("Beta"), DockablePanelLocation.Right);
            dock.AddPanel(Part("Gamma"), DockablePanelLocation.Bottom);
            main.Show();
            Application.DoEvents();
            return dock;
        }

        // Gamma's header is dropped on target(top), where top holds columns(Alpha, Beta).
        static string DropGamma(Func<DockablePanel, Control> target)
        {
            MainForm main;
            DockablePanel dock = ThreePanels(out main);
            // Gamma is the root's second child, next to the Alpha and Beta columns.
            DockablePanel gamma = dock.GetChildDockPanels()[1];
            // OnDragDrop is called by reflection on the target, with a DataObject holding Gamma's
            // panel and Move effects, in place of a real mouse drag.
            typeof(Control).GetMethod("OnDragDrop", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(
                target(dock.GetChildDockPanels()[0]), new object[] { new DragEventArgs(new DataObject(gamma), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move) });
            // The layout is read before pumping and closing. None of the expected strings has "
            // with header", so the root header is expected to be hidden.
            string layout = Layout(dock) + (dock.HeaderVisible ? " with header" : "");
            // The moved windows' events are taken here, not by the next test's thread.
            DateTime until = DateTime.Now.AddMilliseconds(300);
            Pump(main, () => DateTime.Now > until);
            main.Close();
            return layout;
        }

        [Fact]
        public void Dock_DropOnAHeaderMakesTabsAndOnAnEdgeSplits()
        {
            // Each drop runs in its own Ui.Run on a new layout. Ui.Get reads the private target
            // fields, walking up base types until it finds one.
            Assert.Equal("split(tabs(Alpha, Gamma), Beta)", Ui.Run(() => DropGamma(top => Ui.Get<Control>(top.GetChildDockPanels()[0], "m_header"))));
            Assert.Equal("split(Alpha, split(Beta, Gamma))", Ui.Run(() => DropGamma(top => Ui.Get<Control>(top.GetChildDockPanels()[1], "m_rightDockPanel"))));
            // the edge of the columns that Gamma leaves: they take the whole panel, and Gamma goes beside them
            Assert.Equal("split(split(Alpha, Beta), Gamma)", Ui.Run(() => DropGamma(top => Ui.Get<Control>(top, "m_rightDockPanel"))));
        }

        [Fact]
        public void TextTool_EditedTextComesBackAndTheSizeIsKept()
        {
            string text = null;
            string[] lines = null;
            var main = new MainForm();
            var manager = new ApplicationManager(main);
            // The preset size is what the first text tool is expected to open at. The resize to
            // 450x350 in the first answer is expected to be stored back here.
            manager.OptionsBase.TextToolFormSize = new Size(400, 300);
            Size opened = Size.Empty;
            bool ok = false, linesOk = false;
            // One UI thread for all three: the main window's handle belongs to the thread that made it.
            Ui.Run(() =>
            {
                // The three calls each block until answered, and the answers apply in order. The
                // second is typed as "a\nb\nc" and expected back as three lines. The read-only
                // view closes with its Close button.
                ok = main.ShowTextToolForm("old", "Edit", null, out text);
                linesOk = main.ShowTextToolForm(new[] { "a", "b" }, "Lines", null, out lines);
                main.ShowTextToolForm("read only", "View", null);
            },
                f => { opened = f.Size; Ui.Type(Ui.Find<RichTextBox>(f), "new text"); f.Size = new Size(450, 350); Ui.Click(f, "OK"); },
                f => { Ui.Type(Ui.Find<RichTextBox>(f), "a\nb\nc"); Ui.Click(f, "OK"); },
                f => Ui.Click(f, "Close"));
            Assert.True(ok && linesOk);
            Assert.Equal("new text", text);
            Assert.Equal(new[] { "a", "b", "c" }, lines);
            Assert.Equal(new Size(400, 300), opened);
            Assert.Equal(new Size(450, 350), manager.OptionsBase.TextToolFormSize);
        }

        [Fact]
        public void Menu_DisabledAndHiddenActionsAndSpareSeparators()
        {
            var disabled = new Counted("Disabled", enabled: false);
            Ui.Run(() =>
            {
                // Four separators surround one visible, one disabled and two hidden actions. After
                // showing, only "A|-|Disabled" is expected to be visible.
                var menu = new ActionContextMenuStrip();
                menu.AddActionMenuItem(new Counted("A"));
                menu.AddSeparator();
                menu.AddActionMenuItem(new Counted("Hidden", visible: false));
                menu.AddSeparator();
                var item = (ActionToolStripMenuItem)menu.AddActionMenuItem(disabled);
                menu.AddSeparator();
                menu.AddActionMenuItem(new Counted("Hidden", visible: false));
                menu.AddSeparator();
                // The menu is shown before Visible is read, so the items report the visibility of
                // a displayed menu.
                menu.Show(new Point(100, 100));
                Application.DoEvents();
                Assert.Equal("A|-|Disabled", string.Join("|", menu.Items.Cast<ToolStripItem>().Where(i => i.Visible).Select(i => i is ToolStripSeparator ? "-" : i.Text)));
                Assert.False(item.Enabled);
                // Clicking the disabled item must not run it; disabled.Runs is checked after the
                // run.
                item.PerformClick();
                menu.Close();
            });
            // A submenu holding only a hidden action and a separator is expected to hide itself
            // after Update. No window is involved, so it runs outside Ui.Run.
            ActionMenuItem sub = new ActionMenuItem("Sub");
            sub.AddActionMenuItem(new Counted("Hidden", visible: false));
            sub.AddSeparator();
            sub.Update();
            Assert.False(sub.Visible);
            Assert.Equal(0, disabled.Runs);
        }

        [Fact]
        public void MainMenu_WithoutParentFormDrawsItsBar()
        {
            Ui.Run(() =>
            {
                var main = new MainForm();
                var menu = new ActionMainMenu();
                main.Menu = menu;
                menu.AddActionMenuItem("File").AddActionMenuItem(new Counted("Save"), Keys.Control | Keys.S);
                // Assigning the menu to Form.Menu is expected to set its ParentForm. The test then
                // only needs show and draw to complete without an exception.
                Assert.Same(main, menu.ParentForm);
                main.Show();
                Application.DoEvents();
                main.Close();
            });
        }

        [Theory]
        [InlineData(Keys.Control | Keys.S, Shortcut.CtrlS, "Ctrl+S")]
        [InlineData(Keys.Control | Keys.D1, Shortcut.Ctrl1, "Ctrl+1")]
        [InlineData(Keys.Alt | Keys.D2, Shortcut.Alt2, "Alt+2")]
        [InlineData(Keys.Insert, Shortcut.Ins, "Ins")]
        [InlineData(Keys.Control | Keys.Delete, Shortcut.CtrlDel, "Ctrl+Del")]
        [InlineData(Keys.Alt | Keys.Back, Shortcut.AltBksp, null)]
        [InlineData(Keys.Alt | Keys.Left, Shortcut.AltLeftArrow, null)]
        [InlineData(Keys.Shift | Keys.F3, Shortcut.ShiftF3, "Shift+F3")]
        public void Shortcut_FromKeysAndText(Keys keys, Shortcut shortcut, string text)
        {
            // Keys and a KeyEventArgs built from them must give the same Shortcut. Text is checked
            // only on rows that supply it.
            Assert.Equal(shortcut, ShortcutUtils.FromKeys(keys));
            Assert.Equal(shortcut, ShortcutUtils.FromKeyEventArgs(new KeyEventArgs(keys)));
            if (text != null)
            {
                Assert.Equal(text, ShortcutUtils.ToString(shortcut));
            }
        }
    }
}
