/*
 * Tests the list controls and list dialogs. It covers copying and selecting through command
 * objects, column toggling and reordering, the ExtendedListView item collection and its sorter,
 * and the subset, order and filter forms. People is the shared data. View builds a ListView2 whose
 * rows Fill rebuilds whenever the columns change, so each cell follows the current column order by
 * header text. Shown puts a control on a new, shown Form so it has a handle and visible state
 * before commands act on it. Copy results are read back from the clipboard with carriage returns
 * removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using TelriRo.Applications;
using TelriRo.Applications.Commands;
using TelriRo.Applications.Forms;
using TelriRo.Applications.Lists;

using LanneRia.Commands;
using LanneRia.Controls;
using LanneRia.Controls.ExtendedListView;
using LanneRia.CustomControls;
using LanneRia.Forms;
using Xunit;

namespace LanneRia.Tests
{
    public class ListTests
    {
        /// <summary>
        /// The second row has an empty city, which shows how empty cells are copied and loaded.
        /// </summary>
        static readonly string[][] People = { new[] { "Alice", "Oslo", "34" }, new[] { "Bob", "", "27" }, new[] { "Carol", "Lima", "41" } };

        /// <summary>
        /// The host form is neither closed nor disposed here, so the control stays shown for the
        /// rest of the Ui.Run body.
        /// </summary>
        static T Shown<T>(T control) where T : Control
        {
            Form form = new Form();
            form.Controls.Add(control);
            form.Show();
            return control;
        }

        static ListView2 View()
        {
            ListView2 view = new ListView2 { Name = "people", View = System.Windows.Forms.View.Details, MultiSelect = true, AllowMultipleSelections = true };
            foreach (string name in new[] { "Name", "City", "Age" })
            {
                view.Columns.Add(name, 80);
            }
            // Refilling on ColumnsChanged keeps each cell under its header after a column is
            // shown, hidden or moved.
            view.ColumnsChanged += () => Fill(view);
            Fill(view);
            return view;
        }

        static void Fill(ListView2 view)
        {
            view.Items.Clear();
            for (int i = 0; i < People.Length; i++)
            {
                // Each cell is looked up by its column's header text, so a header order of Name,
                // Age, City gives each row its name, age and city in that order. Tag keeps the
                // row's index in People.
                view.Items.Add(new ListViewItem(view.Columns.Cast<ColumnHeader>().Select(c => People[i][Array.IndexOf(new[] { "Name", "City", "Age" }, c.Text)]).ToArray()) { Tag = i });
            }
        }

        static ExtendedListView Extended(string[] columns, params string[][] rows)
        {
            ExtendedListView view = new ExtendedListView();
            foreach (string name in columns)
            {
                view.ExtendedColumns.Add(new ExtendedColumnHeader { Text = name });
            }
            foreach (string[] row in rows)
            {
                // SetSubItemsFromTextArray fills a new item's cells from one row of texts.
                view.Items.Add(ExtendedListViewItem.SetSubItemsFromTextArray(new ExtendedListViewItem(), row));
            }
            return view;
        }

        /// <summary>
        /// Runs the copy command and reads the clipboard, removing \r so that expected strings use
        /// \n alone.
        /// </summary>
        static string Copied(IListControl list)
        {
            new ListControlCopy(list).Execute();
            return Clipboard.GetText().Replace("\r", "");
        }

        static T Named<T>(Control root, string name) where T : Control
        {
            return Ui.Find<T>(root, c => c.Name == name);
        }

        [Fact]
        public void ListsJobCopiesSelectsTogglesAndKeepsSelection()
        {
            Ui.Run(() =>
            {
                ListBox2 box = Shown(new ListBox2 { SelectionMode = SelectionMode.MultiExtended });
                box.Items.AddRange(new object[] { "red", "green" });
                new ListControlSelectAll(box).Execute();
                // Select all and then copy puts each item on its own line, with a trailing
                // newline.
                Assert.Equal("red\ngreen\n", Copied(box));

                ListView2 view = Shown(View());
                new ColumnViewToggle("City", true, view).Execute();
                // After the toggle, City no longer appears among the column names.
                Assert.Equal("Name,Age", view.ToColumnNames());
                view.Items[1].Selected = true;
                // PushSelection saves the second row's selection. SelectAll and copy then give a
                // header line of the shown columns plus every row, and PopSelection brings back
                // the single saved selection.
                view.PushSelection();
                view.SelectAll();
                Assert.Equal("Name\tAge\nAlice\t34\nBob\t27\nCarol\t41", Copied(view));
                view.PopSelection();
                Assert.Equal(new[] { "Bob" }, view.SelectedItems.Cast<ListViewItem>().Select(i => i.Text));
                // With only the added item selected, the copy is the header and that item's single
                // cell, because the new item has no age cell.
                view.Items.Add("Dora").Selected = true;
                view.Items[1].Selected = false;
                Assert.Equal("Name\tAge\nDora", Copied(view));

                ExtendedListView ext = Shown(Extended(new[] { "Name", "City" }, People));
                // The hidden third item is left out of select all and copy. The second row's empty
                // city leaves nothing after its name, not even a tab.
                ext.Items[2].Visible = false;
                new ListControlSelectAll(ext).Execute();
                Assert.Equal("Name\tCity\nAlice\tOslo\nBob", Copied(ext));
            });
        }

        [Fact]
        public void CopyTextFollowsTheShownColumns()
        {
            Ui.Run(() =>
            {
                ExtendedListView ext = Shown(Extended(new[] { "Name", "City", "Age" }, People));
                // Hiding City and moving Age to the front changes both the header order and the
                // cell order, so the second row copies as 27 followed by its name.
                new ExtendedColumnHeaderToggle(ext.ExtendedColumns[1]).Execute();
                ext.ExtendedColumns.MoveColumn(ext.ExtendedColumns[2], 0);
                ext.Items[1].Selected = true;
                Assert.Equal("Age\tName\n27\tBob", ext.ToClipboardString(true, true));
                // With both flags false the same row comes out as one comma-separated line without
                // a header.
                Assert.Equal("27,Bob", ext.ToClipboardString(false, false));
            });
        }

        [Theory]
        [InlineData("D,C,B,A", "B,A,C,D")]
        [InlineData("A,B,C,D", "D,B")]
        [InlineData("C", "A,D")]
        public void CustomizeColumnsShowsHidesAndReorders(string first, string second)
        {
            // Each handler sets the SubsetForm's selected items to an order and clicks OK. The
            // shown columns must then match that order exactly, for example "C" alone after one
            // round and "A,D" after the next.
            Func<string, Action<Form>> choose = order => f => { ((SubsetForm)f).SelectedItems = order.Split(','); Ui.Click(f, "OK"); };
            Ui.Run(() =>
            {
                ExtendedListView ext = Shown(Extended(new[] { "A", "B", "C", "D" }, new[] { "a", "b", "c", "d" }));
                ext.Items[0].Selected = true;
                foreach (string order in new[] { first, second })
                {
                    new ExtendedColumnHeaderCustomize(ext).Execute();
                    Assert.Equal(order, ext.ToColumnNames());
                    // The single selected row copies its cells in the same order, as the
                    // lower-case letters that match the column names.
                    Assert.Equal(order.ToLower(), ext.ToClipboardString(false, false));
                }
            }, choose(first), choose(second));
        }

        [Fact]
        public void ItemCollectionKeepsInsertedAndMovedItemsInTheirPlace()
        {
            Ui.Run(() =>
            {
                // Starts with A, B and C. Inserting D at 0 gives D, A, B, C, and removing A and
                // reinserting it at 2 gives D, B, A, C in InternalList.
                ExtendedListView ext = Shown(Extended(new[] { "Name" }, new[] { "A" }, new[] { "B" }, new[] { "C" }));
                ext.Items.Insert(0, "D");
                ExtendedListViewItem a = ext.Items[1];
                ext.Items.Remove(a);
                ext.Items.Insert(2, a);
                Assert.Equal("D,B,A,C", string.Join(",", ext.Items.InternalList.Select(i => i.Text)));
                // With the second item hidden, the Windows Forms item list shows D, A, C, while
                // InternalList still holds all four.
                ext.Items.SetVisibility(new[] { true, false, true, true });
                Assert.Equal("D,A,C", string.Join(",", ext.Items.Cast<ListViewItem>().Select(i => i.Text)));
                // RemoveAt(0) removes D, leaving B, A, C in the internal order.
                ext.Items.RemoveAt(0);
                Assert.Equal("B,A,C", string.Join(",", ext.Items.InternalList.Select(i => i.Text)));
                // Insert and Add with a key both return the new item, whose Name is that key.
                Assert.Equal("k", ext.Items.Insert(0, "k", "E", 0).Name);
                Assert.Equal("k", ext.Items.Add("k", "F", 0).Name);
            });
        }

        [Theory]
        [InlineData(SortOrder.Ascending, "b,c,_,_")]
        [InlineData(SortOrder.Descending, "c,b,_,_")]
        public void SortPutsEmptyKeysLast(SortOrder order, string expected)
        {
            Ui.Run(() =>
            {
                ExtendedListView ext = Shown(Extended(new[] { "Name" }, new[] { "" }, new[] { "c" }, new[] { "" }, new[] { "b" }));
                // Empty texts go last in both directions: b then c ascending and c then b
                // descending, with the two empty items after them.
                ext.SortColumn(0, order);
                Assert.Equal(expected, string.Join(",", ext.Items.Cast<ListViewItem>().Select(i => i.Text == "" ? "_" : i.Text)));
                ExtendedListViewItemSorter sorter = new ExtendedListViewItemSorter(ext) { ColumnID = 0, SortOrder = order };
                // After the sort, items 2 and 3 are both empty, so the sorter rates them equal. An
                // empty item against the non-empty first item gives 1, so empties sort after the
                // others whatever the order.
                Assert.Equal(0, sorter.Compare(ext.Items[2], ext.Items[2]));
                Assert.Equal(0, sorter.Compare(ext.Items[2], ext.Items[3]));
                Assert.Equal(1, sorter.Compare(ext.Items[2], ext.Items[0]));
            });
        }

        [Fact]
        public void SubsetJobMovesItemsByButtonsAndCancels()
        {
            MainForm main = new MainForm();
            new ApplicationManager(main);
            // The items are set on the form before it is shown, and ShowSubsetForm takes the form
            // by ref.
            ISubsetForm form = main.GetSubsetForm();
            form.UnselectedItems = new[] { "size {bytes}", "created" };
            form.SelectedItems = new[] { "name", "path" };
            bool ok = false, cancelled = false;
            string[] selected = null, unselected = null;
            // One UI thread for both: the main window's handle belongs to the thread that made it.
            Ui.Run(() =>
            {
                ok = main.ShowSubsetForm("Subset", ref form);
                selected = form.SelectedItems;
                unselected = form.UnselectedItems;
                // Cancel on the second showing makes ShowSubsetForm return false.
                cancelled = !main.ShowSubsetForm("Subset", ref form);
            }, f =>
            {
                // Adding the first unselected item puts it at the end of the selected list, giving
                // name, path, size. One move up then places it between the two existing items.
                Named<ExtendedListView>(f, "m_unselectedListView").Items[0].Selected = true;
                Named<CustomButton>(f, "m_addButton").PerformClick();
                Named<CustomButton>(f, "m_moveUpButton").PerformClick();
                Ui.Click(f, "OK");
            }, f => Ui.Click(f, "Cancel"));
            Assert.True(ok && cancelled);
            Assert.Equal(new[] { "name", "size {bytes}", "path" }, selected);
            Assert.Equal(new[] { "created" }, unselected);
        }

        [Theory]
        [InlineData("owner, group")]
        [InlineData("size {bytes}")]
        public void SubsetMovesItemsWithSpecialCharacters(string item)
        {
            SubsetForm form = null;
            // SortSelectedItems is on, so the dropped item ends up ahead of "y" in the result.
            Ui.Run(() => (form = new SubsetForm { UnselectedItems = new[] { item, "x" }, SelectedItems = new[] { "y" }, SortSelectedItems = true }).ShowDialog(), f =>
            {
                ExtendedListView unselected = Named<ExtendedListView>(f, "m_unselectedListView");
                unselected.Items[0].Selected = true;
                SubsetControl control = Ui.Find<SubsetControl>(f);
                // The drag payload is built by the control's own non-public GetDataString and
                // handed to OnDragDrop on the selected list, so the drop runs without a mouse. The
                // payload must carry the item's comma or braces intact.
                string data = (string)typeof(SubsetControl).GetMethod("GetDataString", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { unselected });
                typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Named<ExtendedListView>(f, "m_selectedListView"),
                    new object[] { new DragEventArgs(new DataObject(DataFormats.Text, data), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move) });
                Ui.Click(f, "OK");
            });
            Assert.Equal(new[] { item, "y" }, form.SelectedItems);
            Assert.Equal(new[] { "x" }, form.UnselectedItems);

            // Without sorting, the add button has to move the same item text across.
            Ui.Run(() => (form = new SubsetForm { UnselectedItems = new[] { item, "x" } }).ShowDialog(), f => { Named<ExtendedListView>(f, "m_unselectedListView").Items[0].Selected = true; Named<CustomButton>(f, "m_addButton").PerformClick(); Ui.Click(f, "OK"); });
            Assert.Equal(new[] { item }, form.SelectedItems);
            Assert.Equal(new[] { "x" }, form.UnselectedItems);
        }

        [Fact]
        public void OrderJobMovesItemsUpAndDown()
        {
            ListOrderForm form = null;
            Ui.Run(() => (form = new ListOrderForm { Items = new[] { "fetch", "build", "test" } }).ShowDialog(), f =>
            {
                ExtendedListView list = Ui.Find<ExtendedListView>(f);
                // Moving the third item up gives fetch, test, build. Moving the first item down
                // then gives test, fetch, build.
                list.Items[2].Selected = true;
                Named<CustomButton>(f, "m_moveUpButton").PerformClick();
                list.SelectedItems.Clear();
                list.Items[0].Selected = true;
                Named<CustomButton>(f, "m_moveDownButton").PerformClick();
                Ui.Click(f, "OK");
            });
            Assert.Equal(new[] { "test", "fetch", "build" }, form.Items);
        }

        [Fact]
        public void FilterJobReportsTheTickedFilters()
        {
            List<string> changes = new List<string>();
            // Each change is recorded as the ticked filter names joined by commas, with "?"
            // appended when UpdateNeeded is false.
            EventHandler<FilterFormArgs> changed = (s, e) => changes.Add(string.Join(",", e.Filters.Where(p => p.Value).Select(p => p.Key)) + (e.UpdateNeeded ? "" : "?"));
            Dictionary<string, bool> filters = new Dictionary<string, bool> { { "error", true }, { "info", false }, { "debug", false } };
            // Going by the expected changes, ticking row 2 adds info to error, and Invert
            // Selection then leaves debug alone.
            Ui.Run(() => { FilterForm plain = new FilterForm { Filters = filters }; plain.OnFilterChange += changed; plain.ShowDialog(); }, f => { Ui.Find<CustomCheckedListBox>(f).SetItemChecked(2, true); Ui.Click(f, "Invert Selection"); f.Close(); });
            Ui.Run(() =>
            {
                FilterFormWithBorder border = new FilterFormWithBorder { ItemsInUse = new System.Collections.Specialized.StringCollection { "error" }, ShowShowAllBox = true, ShowAll = true };
                border.Filters = filters;
                border.OnFilterChange += changed;
                border.ShowDialog();
            }, f => { Ui.Find<CustomCheckedListBox>(f).SetItemChecked(0, true); f.Close(); });
            Assert.Equal(new[] { "error,info", "debug", "debug,error?" }, changes);
            // Invert Selection on an empty list leaves later ticks reported.
            changes.Clear();
            Ui.Run(() =>
            {
                FilterFormWithBorder border = new FilterFormWithBorder { ItemsInUse = new System.Collections.Specialized.StringCollection(), ShowShowAllBox = true };
                border.Filters = filters;
                border.OnFilterChange += changed;
                border.ShowDialog();
            }, f => { Ui.Click(f, "Invert Selection"); ((FilterFormWithBorder)f).ShowAll = true; Ui.Find<CustomCheckedListBox>(f).SetItemChecked(0, true); f.Close(); });
            // Across the invert, the ShowAll change and the tick, exactly one change is recorded.
            Assert.Single(changes);
        }

        [Fact]
        public void ListViewLayoutRoundTripsThroughOptions()
        {
            Ui.Run(() =>
            {
                ApplicationOptions options = new ApplicationOptions();
                ListView2 view = Shown(View());
                // Toggling City one way and back leaves it as the last column, and that layout is
                // what gets saved into the options.
                view.ToggleColumnVisible("City", true);
                view.ToggleColumnVisible("City", false);
                view.SaveOptions(options);
                ListView2 other = Shown(View());
                // Loading the options into a fresh view applies the saved column order.
                // ColumnsChanged refills the rows, so the second row's empty city ends up last.
                other.LoadOptions(options);
                Assert.Equal("Name,Age,City", other.ToColumnNames());
                Assert.Equal("Bob,27,", string.Join(",", other.Items[1].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)));
            });
        }
    }
}
