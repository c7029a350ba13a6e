/*
 * Jobs of the lists area: a list box, a list view and an extended list view on one form, the
 * subset dialog, the list order dialog and the two filter dialogs. Each job prints what comes back.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using TelriRo.Applications;
using TelriRo.Applications.Forms;

using LanneRia.Commands;
using LanneRia.Controls;
using LanneRia.Controls.ExtendedListView;
using LanneRia.Forms;

namespace Example
{
    public static partial class Program
    {
        /// <summary>
        /// Gives four list jobs one shared table, whose rows hold a name, city and age as text,
        /// with some cells empty. Lists puts a list box, a ListView2 and an ExtendedListView on the
        /// main form, with buttons that push and pop selections, save and load the ListView2 column
        /// layout in an ApplicationOptions object, and change row visibility; clipboard and column
        /// state print when it closes. FillPeople picks cells by header text, so ListView2 rows
        /// match whatever columns the view has. Subset, Order and Filter each show one dialog and
        /// print the result.
        /// </summary>
        static readonly string[][] s_people =
        {
            new[] { "Alice", "Oslo", "34" }, new[] { "Bob", "", "27" }, new[] { "Carol", "Lima", "41" },
            new[] { "Dave", "Kyiv", "19" }, new[] { "Erin", "", "" }, new[] { "Frank", "Bern", "52" },
        };

        static partial void AddListJobs(Dictionary<string, Action<MainForm>> jobs)
        {
            jobs.Add("lists", Lists);
            jobs.Add("subset", Subset);
            jobs.Add("order", Order);
            jobs.Add("filter", Filter);
        }

        // ListView2 rows follow its current columns, so they are refilled whenever these change.
        static void FillPeople(ListView2 view)
        {
            // names maps a header text to its cell index, so a header "Age" reads cell 2 wherever
            // the column sits; any other header text gives -1, and indexing with it throws.
            string[] names = { "Name", "City", "Age" };
            view.Items.Clear();
            for (int i = 0; i < s_people.Length; i++)
            {
                // The lambda captures the for variable i, but ToArray runs the query within the
                // same iteration, so each row reads its own person.
                string[] cells = view.Columns.Cast<ColumnHeader>().Select(c => s_people[i][Array.IndexOf(names, c.Text)]).ToArray();
                // Tag keeps the row's index into s_people.
                view.Items.Add(new ListViewItem(cells) { Tag = i });
            }
        }

        static void Lists(MainForm main)
        {
            main.AutoCommandExecutionEnabled = true;
            TextBox drop = new TextBox { Dock = DockStyle.Top, AllowDrop = true, Text = "drop here" };
            // Only text drags are accepted; any other data shows no drop effect.
            drop.DragEnter += (s, e) => e.Effect = e.Data.GetDataPresent(DataFormats.Text) ? DragDropEffects.Copy : DragDropEffects.None;
            // Carriage returns are removed and line feeds become " | ", so "a\r\nb" shows as "a |
            // b".
            drop.DragDrop += (s, e) => { drop.Text = ((string)e.Data.GetData(DataFormats.Text)).Replace("\r", "").Replace("\n", " | "); Print("dropped", drop.Text); };

            ListBox2 box = new ListBox2 { Dock = DockStyle.Left, Width = 150, SelectionMode = SelectionMode.MultiExtended };
            box.Items.AddRange(new object[] { "red", "green", "blue", "cyan", "magenta" });

            ListView2 view = new ListView2 { Name = "people", Dock = DockStyle.Left, Width = 330, View = View.Details, FullRowSelect = true, MultiSelect = true, DragDropEnabled = true, AllowMultipleSelections = true };
            view.Columns.Add("Name", 100);
            view.Columns.Add("City", 100);
            view.Columns.Add("Age", 60);
            // Refilling on each reported column change keeps every cell under the header it
            // belongs to.
            view.ColumnsChanged += () => FillPeople(view);
            FillPeople(view);

            ExtendedListView ext = new ExtendedListView { Dock = DockStyle.Fill, FullRowSelect = true, MultiSelect = true, DragDropEnabled = true };
            foreach (string name in new[] { "Name", "City", "Age" })
            {
                ext.ExtendedColumns.Add(new ExtendedColumnHeader { Text = name, Width = 90 });
            }
            foreach (string[] person in s_people)
            {
                ExtendedListViewItem item = ExtendedListViewItem.SetSubItemsFromTextArray(new ExtendedListViewItem(), person);
                ext.Items.Add(item);
                // Visible is set after Add, so Dave's row starts hidden and five of six rows show
                // until Show rows.
                item.Visible = person[0] != "Dave";
            }
            ActionContextMenuStrip menu = new ActionContextMenuStrip();
            menu.AddActionMenuItem(new ListControlCopy(ext), Keys.Control | Keys.C);
            menu.AddActionMenuItem(new TelriRo.Applications.Commands.ListControlSelectAll(ext), Keys.Control | Keys.A);
            menu.AddActionMenuItem(new ExtendedColumnHeaderCustomize(ext));
            // Adds one toggle item for each column index below CountTotal.
            for (int id = 0; id < ext.ExtendedColumns.CountTotal; id++)
            {
                menu.AddActionMenuItem(new ExtendedColumnHeaderToggle(ext.ExtendedColumns[id]));
            }
            ext.SetContextMenu(menu);

            ApplicationOptions options = new ApplicationOptions();
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32 };
            // Helper that adds an auto-sized button running the given action to the bottom panel;
            // buttons appear in the order they are created.
            Action<string, Action> button = (text, click) =>
            {
                Button b = new Button { Text = text, AutoSize = true };
                b.Click += (s, e) => click();
                buttons.Controls.Add(b);
            };
            button("Paste", () => Print("pasted", Clipboard.GetText().Replace("\r", "").Replace("\n", " | ")));
            button("Push", () => { view.PushSelection(); Print("pushed", view.SelectedItems.Count); });
            button("Pop", () => { view.PopSelection(); Print("popped", string.Join(",", view.SelectedItems.Cast<ListViewItem>().Select(i => i.Text))); });
            // Saving writes the column layout into options, which Load layout reads back; loading
            // before any save reads a fresh ApplicationOptions.
            button("Save layout", () => { view.SaveOptions(options); Print("saved", string.Join(",", view.Options.ColumnDefinitions.Select(d => d.Text + ":" + d.Index))); });
            button("Load layout", () => { view.LoadOptions(options); Print("loaded", view.ToColumnNames()); });
            // Passes true for every row, so every row is made visible.
            button("Show rows", () => { ext.Items.SetVisibility(Enumerable.Repeat(true, ext.Items.CountTotal).ToArray()); Print("rows", ext.Items.CountVisible + " of " + ext.Items.CountTotal); });
            // Finds Bob's row by its first cell text in the internal list and hides it.
            button("Hide Bob", () => { ext.Items.InternalList.First(i => i.Text == "Bob").Visible = false; Print("rows", ext.Items.CountVisible + " of " + ext.Items.CountTotal); });

            main.FormClosed += delegate
            {
                Print("clipboard", Clipboard.GetText().Replace("\r", "").Replace("\n", " | "));
                Print("list view columns", view.ToColumnNames());
                Print("extended columns", ext.ToColumnNames());
                Print("extended rows", string.Join(",", ext.Items.Cast<ListViewItem>().Select(i => i.Text)));
            };
            main.KeyPreview = true;
            main.KeyDown += (s, e) => { if (e.KeyData == (Keys.Control | Keys.Q)) main.Close(); };
            main.StartPosition = FormStartPosition.Manual;
            main.Location = Point.Empty;
            main.ClientSize = new Size(1000, 400);
            // In this order drop is last, so it docks at the top first, then buttons at the
            // bottom, box and view on the left, and ext fills the rest.
            main.Controls.AddRange(new Control[] { ext, view, box, buttons, drop });
            Application.Run(main);
        }

        static void Subset(MainForm main)
        {
            ISubsetForm form = main.GetSubsetForm();
            form.Instructions = "Pick the fields to export.";
            form.UnselectedItems = new[] { "size {bytes}", "owner, group", "modified", "created" };
            form.SelectedItems = new[] { "name", "path" };
            form.UnselectedItemsText = "Available";
            form.SelectedItemsText = "Export";
            form.SortUnselectedItems = true;
            // The form is passed by ref, so the lists printed below are read from whatever form
            // the call leaves in it.
            bool ok = main.ShowSubsetForm("Subset", ref form);
            Print("subset", ok);
            Print("selected", string.Join(" | ", form.SelectedItems));
            Print("unselected", string.Join(" | ", form.UnselectedItems));
        }

        static void Order(MainForm main)
        {
            ListOrderForm form = new ListOrderForm { Text = "Order", Instructions = "Order the steps.", Items = new[] { "fetch", "build", "test", "ship" } };
            // Items is read only when the dialog returns OK.
            Print("order", form.ShowDialog() == DialogResult.OK ? string.Join(", ", form.Items) : "cancelled");
        }

        static void Filter(MainForm main)
        {
            // error and warning start on, info and debug off; the in-use list names error and
            // info.
            Dictionary<string, bool> filters = new Dictionary<string, bool> { { "error", true }, { "warning", true }, { "info", false }, { "debug", false } };
            StringCollection inUse = new StringCollection { "error", "info" };
            // One handler serves both dialogs, told apart by the sender's type name; only filters
            // set to true print, for example "error,warning", with " (no update)" when no update
            // is needed.
            EventHandler<FilterFormArgs> changed = (s, e) => Print(s.GetType().Name, string.Join(",", e.Filters.Where(f => f.Value).Select(f => f.Key)) + (e.UpdateNeeded ? "" : " (no update)"));

            FilterForm form = new FilterForm { Label = "Levels", ItemsInUse = inUse, StartPosition = FormStartPosition.Manual, Location = new Point(100, 100) };
            form.Filters = filters;
            form.OnFilterChange += changed;
            form.ShowDialog();

            // The second dialog gets the same filters dictionary and in-use list as the first.
            FilterFormWithBorder border = new FilterFormWithBorder { Text = "Levels", ItemsInUse = inUse, ShowShowAllBox = true, StartPosition = FormStartPosition.Manual, Location = new Point(100, 100) };
            border.Filters = filters;
            border.OnFilterChange += changed;
            border.ShowDialog();
        }
    }
}
