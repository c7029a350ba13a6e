/*
 * Exercises the small dialogs, some through MainForm's Show methods and some by building the forms
 * directly, and checks the value each one returns after buttons are clicked or fields typed. The
 * handlers passed after the first argument to Ui.Run act on the dialogs in the order they appear.
 * A refused entry therefore shows up as extra steps: the test clicks OK on the message the form
 * raises, then corrects the entry on the same form. Main pairs each MainForm with an
 * ApplicationManager before it is used. The last tests check FormUtils' conversions between the
 * library's button, position, result and icon enums and the Windows Forms ones.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

using TelriRo.Applications;
using TelriRo.Applications.Forms;
using TelriRo.Applications.MessageBoxes;

using LanneRia.CustomControls;
using LanneRia.Forms;
using LanneRia.Utils;
using Xunit;

namespace LanneRia.Tests
{
    public class DialogTests
    {
        /// <summary>
        /// Each dialog test gets a fresh MainForm with an ApplicationManager built on it. The
        /// manager is not kept in a variable.
        /// </summary>
        static MainForm Main()
        {
            MainForm main = new MainForm();
            new ApplicationManager(main);
            return main;
        }

        static void Ok(Form f)
        {
            Ui.Click(f, "OK");
        }

        [Fact]
        public void MessageBoxesReturnTheButtonClicked()
        {
            // A box returns what was clicked: the enum value for a standard button set, and the
            // caption string when custom captions are given.
            Assert.Equal(MessageResult.No, Ui.Run(() => Main().ShowMessageBox("Save?", "t", MessageButtons.YesNoCancel, MessageTypes.Question, MessageButtonDefaults.Button1), f => Ui.Click(f, "No")));
            Assert.Equal("Green", Ui.Run(() => Main().ShowMessageBox("Pick", "t", new[] { "Red", "Green" }), f => Ui.Click(f, "Green")));
            // The error box only has to close on OK; its result is not checked.
            Ui.Run(() => Main().ShowErrorBox("failed", "t"), Ok);
        }

        [Fact]
        public void TimedMessageBoxClosesItselfWhenItsTimeIsUp()
        {
            Stopwatch watch = Stopwatch.StartNew();
            // With no handler nothing is clicked, so the two-second box must close itself and
            // return None. The window of 1.5 to 2.9 seconds allows for startup and timer delay.
            Assert.Equal(MessageResult.None, Ui.Run(() => Main().ShowTimedMessageBox("m", "t", MessageButtons.OKCancel, 2)));
            Assert.InRange(watch.Elapsed.TotalSeconds, 1.5, 2.9);
            // A timed box with custom captions still returns the clicked caption when it is
            // clicked before its ten seconds run out.
            Assert.Equal("Go", Ui.Run(() => Main().ShowTimedMessageBox("m", "t", new[] { "Stay", "Go" }, 10), f => Ui.Click(f, "Go")));
        }

        [Fact]
        public void TopMostAndAboutFormsClose()
        {
            Assert.Equal("Later", Ui.Run(() => Main().ShowTopMostMessageForm("See http://localhost/", "t", new[] { "OK", "Later" }), f => Ui.Click(f, "Later")));
            Ui.Run(() => Main().ShowAboutForm("about", null, "t"), f => Ui.Click(f, "Close"));
        }

        [Fact]
        public void TextFormReturnsTheTypedTextOrCancel()
        {
            string text = null;
            // When OK returns true, the typed text comes back through the out parameter. Cancel
            // returns false.
            Assert.True(Ui.Run(() => Main().ShowSimpleTextForm("Text:", "t", "", out text), f => { Ui.Type(Ui.Find<CustomTextBox>(f), "hello"); Ok(f); }));
            Assert.Equal("hello", text);
            Assert.False(Ui.Run(() => Main().ShowSimpleTextForm("Text:", "t", "x", out text), f => Ui.Click(f, "Cancel")));
        }

        [Fact]
        public void SimpleTextFormKeepsAnEntryItsCheckRefuses()
        {
            SimpleTextForm form = null;
            // The check accepts only text that starts with a letter. "1abc" is refused and the
            // form stays open for the second handler, which Assert.Same confirms is the same form;
            // "abc" is then accepted.
            DialogResult result = Ui.Run(() => (form = new SimpleTextForm(s => s.Length > 0 && char.IsLetter(s[0]))).ShowDialog(),
                f => { Ui.Type(Ui.Find<CustomTextBox>(f), "1abc"); Ok(f); },
                f => { Assert.Same(form, f); Ui.Type(Ui.Find<CustomTextBox>(f), "abc"); Ok(f); });
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("abc", form.EditableText);
        }

        [Fact]
        public void SelectionFormReturnsTheChosenValue()
        {
            string text = null;
            Assert.True(Ui.Run(() => Main().ShowTextSelectionForm("Pick:", "t", new[] { "apple", "banana", "cherry" }, out text), f => { Ui.Find<CustomComboBox>(f).SelectedIndex = 2; Ok(f); }));
            Assert.Equal("cherry", text);
        }

        [Fact]
        public void KeyValueFormRefusesBlankKeysAndKeysWithEquals()
        {
            KeyValuePairForm form = null;
            var seen = new List<string>();
            // Each refusal shows a message whose label mentions "key". Its text is recorded and OK
            // dismisses it, which returns to the key-value form.
            Action<Form> refused = f => { seen.Add(Ui.Find<Label>(f, l => l.Text.Contains("key")).Text); Ok(f); };
            // The steps are OK with an empty key, the blank-key message, a key containing '=', its
            // message, and finally a valid pair.
            DialogResult result = Ui.Run(() => (form = new KeyValuePairForm()).ShowDialog(),
                Ok, refused,
                f => { Ui.Type(Ui.Get<Control>(f, "m_keyBox"), "a=b"); Ok(f); }, refused,
                f => { Ui.Type(Ui.Get<Control>(f, "m_keyBox"), "colour"); Ui.Type(Ui.Get<Control>(f, "m_valueBox"), "blue"); Ok(f); });
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(new[] { "A key cannot be blank.", "A key cannot contain the '=' character." }, seen);
            Assert.Equal("colour=blue", form.Key + "=" + form.Value);
        }

        [Fact]
        public void BooleanFormReturnsTheRadioChosen()
        {
            bool value = true;
            // Checking the false radio and clicking OK gives false, although true was passed as
            // the starting value.
            Assert.True(Ui.Run(() => Main().ShowBooleanRadioForm("Yes", "No", "t", true, out value), f => { Ui.Get<RadioButton>(f, "m_falseRadioButton").Checked = true; Ok(f); }));
            Assert.False(value);
        }

        [Fact]
        public void PasswordFormStaysOpenUntilThePasswordMatches()
        {
            // Three steps: a wrong password and OK, OK on the refusal message, then the matching
            // password. A true result means the form closed only after the match.
            Assert.True(Ui.Run(() => Main().ShowPasswordForm("t", "secret"),
                f => { Ui.Type(Ui.Get<Control>(f, "m_passwordBox"), "wrong"); Ok(f); }, Ok,
                f => { Ui.Type(Ui.Get<Control>(f, "m_passwordBox"), "secret"); Ok(f); }));
        }

        [Fact]
        public void LoginFormPicksAUserOrCreatesOne()
        {
            UserLoginForm form = null;
            // Choosing an existing user leaves CreateUser false. Checking the create-new option
            // and typing a name sets it true and returns that name.
            Ui.Run(() => (form = new UserLoginForm("t", "alice", new[] { "alice", "bob" })).ShowDialog(), f => { Ui.Get<CustomComboBox>(f, "m_existingComboBox").SelectedItem = "bob"; Ok(f); });
            Assert.Equal("bob", form.SelectedUserName);
            Assert.False(form.CreateUser);
            Ui.Run(() => (form = new UserLoginForm("t", "alice", new[] { "alice" })).ShowDialog(), f => { Ui.Get<RadioButton>(f, "m_radioCreateNewUser").Checked = true; Ui.Type(Ui.Get<Control>(f, "m_newTextBox"), "carol"); Ok(f); });
            Assert.Equal("carol", form.SelectedUserName);
            Assert.True(form.CreateUser);
        }

        [Fact]
        public void LicenseFormTakesAServerAndRefusesAMissingFile()
        {
            LicenseServerForm form = null;
            // A license file path that does not exist is refused with a message. Switching to the
            // server option then returns the server string given to the constructor.
            Ui.Run(() => (form = new LicenseServerForm("27000@licenses")).ShowDialog(),
                f => { Ui.Get<RadioButton>(f, "m_filenameRadioButton").Checked = true; Ui.Type(Ui.Get<Control>(f, "m_filenameTextBox"), "/no/such/file.lic"); Ok(f); }, Ok,
                f => { Ui.Get<RadioButton>(f, "m_serverRadioButton").Checked = true; Ok(f); });
            Assert.Equal("27000@licenses", form.LicenseServer);
        }

        [Fact]
        public void MappedDriveAndPathFormsRefuseEntriesInUse()
        {
            MappedDriveForm drive = null;
            // The drive passed in the in-use list is refused when chosen. Another drive with a
            // share path is accepted and returned as MappedDrive.
            Ui.Run(() => (drive = new MappedDriveForm(new List<string> { "Z:" })).ShowDialog(),
                f => { Ui.Get<CustomComboBox>(f, "m_driveBox").SelectedItem = "Z:"; Ok(f); }, Ok,
                f => { Ui.Get<CustomComboBox>(f, "m_driveBox").SelectedItem = "Y:"; Ui.Type(Ui.Get<Control>(f, "m_folderBox"), @"\\server\share"); Ok(f); });
            Assert.Equal("Y:", drive.MappedDrive.LocalPath);
            Assert.Equal(@"\\server\share", drive.MappedDrive.RemotePath);

            MappedPathForm path = null;
            // Paths follow the same pattern: the in-use path is refused, and a new path together
            // with its Linux counterpart is returned.
            Ui.Run(() => (path = new MappedPathForm(new List<string> { "/data" })).ShowDialog(),
                f => { Ui.Type(Ui.Get<Control>(f, "m_replaceBox"), "/data"); Ok(f); }, Ok,
                f => { Ui.Type(Ui.Get<Control>(f, "m_replaceBox"), "/work"); Ui.Type(Ui.Get<Control>(f, "m_linuxBox"), "/mnt/work"); Ok(f); });
            Assert.Equal("/work", path.MappedPath.Path);
            Assert.Equal("/mnt/work", path.MappedPath.LinuxPath);
        }

        [Fact]
        public void DomainFormReturnsTheDomainsTicked()
        {
            DomainSelectionForm form = null;
            Ui.Run(() => (form = new DomainSelectionForm(new[] { "alpha.example", "beta.example", "gamma.example" })).ShowDialog(),
                f => { var list = Ui.Get<CheckedListBox>(f, "m_domainsListBox"); list.SetItemChecked(0, true); list.SetItemChecked(2, true); Ok(f); });
            // Ticked rows 0 and 2 come back in list order, and each dot-separated part of the
            // lower-case names is capitalised.
            Assert.Equal(new[] { "Alpha.Example", "Gamma.Example" }, form.GetSelectedDomains());
        }

        [Theory]
        [InlineData(MessageButtons.YesNo, MessageBoxButtons.YesNo)]
        [InlineData(MessageButtons.OKCancel, MessageBoxButtons.OKCancel)]
        public void FormUtilsConvertsButtonsBothWays(MessageButtons ours, MessageBoxButtons theirs)
        {
            // For these pairs the conversion holds in both directions.
            Assert.Equal(theirs, FormUtils.FromMessageButtons(ours));
            Assert.Equal(ours, FormUtils.ToMessageButtons(theirs));
        }

        [Fact]
        public void FormUtilsMapsEveryDialogPositionAndRefusesUnknownResults()
        {
            Assert.Equal(FormStartPosition.CenterParent, FormUtils.FromFormPosition(FormPosition.Parent));
            Assert.Equal(FormStartPosition.Manual, FormUtils.FromFormPosition(FormPosition.PreserveLocationAndSize));
            Assert.Equal(MessageResult.Yes, FormUtils.ToMessageResult(DialogResult.Yes));
            // DialogResult.Retry maps to no MessageResult, so the conversion throws
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => FormUtils.ToMessageResult(DialogResult.Retry));
            Assert.Equal(MessageBoxIcon.Error, FormUtils.FromMessageTypes(MessageTypes.Error));
        }
    }
}
