/*
 * Tests that drive the Icons panel through the Desktop helpers and check row columns and the
 * registry. Each test seeds registry values before first touching Window, because the panel reads
 * them when it loads. It then selects a row, sets PICKICON_ANSWER or arms a dialog answer, and
 * clicks a toolbar button or menu entry. Columns 0 to 4 hold the name, CLSID, Shell Icons index,
 * icon file and icon index. Column 8 is "true" for a row with changes to save. Apply and Save
 * writes or deletes the stored values, clears every mark, and on a Yes answer requests a log-off
 * that the tests read from standard error.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BriteNia.Base;
using BriteNia.UIComponents.MainComponents.Tools.Icon;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    public class IconPanelTests : Desktop
    {
        /// <summary>
        /// The expected order of the toolbar buttons, which the context menu also repeats.
        /// </summary>
        private static readonly string[] Entries = { "Change", "Rename", "Default", "Default All", "Apply and Save" };

        [Fact]
        public void Start_OpensTheMainWindowWithTheIconsPanelLoaded()
        {
            Assert.Equal(Constants.ProgramFullName, Window.Text);
            Assert.Equal(DockStyle.Fill, Panel.Dock);
            Assert.True(Panel.IsInitialized);
            // A fresh load shows 39 rows, each with an image.
            Assert.Equal(39, List.Items.Count);
            Assert.All(List.Items.Cast<ListViewItem>(), item => Assert.True(item.ImageIndex >= 0));
            Assert.Equal(Entries, Toolbar.Select(b => b.Text));
            Assert.All(Toolbar, b => Assert.NotNull(b.Image));
            Assert.Equal(Entries, List.ContextMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));
            // No WaitForm may remain open once loading has finished.
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is BriteNia.UIComponents.Controls.WaitForm);
        }

        [Fact]
        public void Load_ShowsStoredNamesAndIconsAndTheRecycleBinStates()
        {
            Registry.CurrentUser.CreateSubKey(CUCLSID + "\\" + Computer).SetValue("", "My PC");
            // An empty stored name does not replace the default, so row 2 still reads "Internet
            // Explorer".
            Registry.CurrentUser.CreateSubKey(CUCLSID + "\\{871C5380-42A0-1069-A2EA-08002B30309D}").SetValue("", "");
            // A "Full" value under DefaultIcon shows only on the full-bin row; the empty-bin row
            // keeps blank icon columns.
            Registry.CurrentUser.CreateSubKey(CUCLSID + "\\" + RecycleBin + "\\DefaultIcon").SetValue("Full", @"C:\icons\bin.dll,-2");
            Registry.LocalMachine.CreateSubKey(ShellIcons).SetValue("3", @"C:\icons\folder,1.dll,4");

            Assert.Equal(new[] { "My PC", Computer, "", "", "" }, Columns(ComputerRow).Take(5));
            Assert.Equal("Internet Explorer", Row(2).Text);
            Assert.Equal(new[] { "Recycle Bin(Empty)", RecycleBin, "", "", "" }, Columns(EmptyBinRow).Take(5));
            Assert.Equal(new[] { "Recycle Bin(Full)", RecycleBin, "", @"C:\icons\bin.dll", "-2" }, Columns(FullBinRow).Take(5));
            // The stored string is split at its last comma: "C:\icons\folder,1.dll,4" gives the
            // file "C:\icons\folder,1.dll" and the index "4", and the value name "3" becomes
            // column 2.
            Assert.Equal(new[] { "Folder(Closed)", "", "3", @"C:\icons\folder,1.dll", "4" }, Columns(FolderClosedRow).Take(5));
            Assert.True(Row(0).Selected);
            // Loading marks no row.
            Assert.All(List.Items.Cast<ListViewItem>(), item => Assert.Equal("false", item.SubItems[8].Text));
        }

        [Fact]
        public void Change_ShowsThePickedIconAndMarksTheRow()
        {
            Select(FolderClosedRow);
            int image = Row(FolderClosedRow).ImageIndex;
            // The icon picker takes its result from this variable as "file,index"; the row shows
            // those two parts and gets a new image.
            Environment.SetEnvironmentVariable("PICKICON_ANSWER", @"C:\icons\new.dll,7");
            ClickToolbar("Change");
            Assert.Equal(new[] { @"C:\icons\new.dll", "7" }, Columns(FolderClosedRow).Skip(3).Take(2));
            Assert.Equal("true", Columns(FolderClosedRow)[8]);
            Assert.NotEqual(image, Row(FolderClosedRow).ImageIndex);
        }

        [Fact]
        public void Change_CancelledOrBackToTheDefaults_LeavesTheRowUnmarked()
        {
            Select(ComputerRow);
            string[] before = Columns(ComputerRow);
            // No answer is set, so the picker acts as cancelled and the row must be identical
            // before and after.
            ClickMenu("Change");
            Assert.Equal(before, Columns(ComputerRow));

            Environment.SetEnvironmentVariable("PICKICON_ANSWER", @"C:\icons\new.dll,7");
            ClickMenu("Change");
            Assert.Equal("true", Columns(ComputerRow)[8]);
            // Picking this value for the Computer row clears the mark again, so the panel treats
            // it as that row's default icon.
            Environment.SetEnvironmentVariable("PICKICON_ANSWER", @"%SystemRoot%\System32\imageres.dll,-109");
            ClickMenu("Change");
            Assert.Equal(new[] { @"%SystemRoot%\System32\imageres.dll", "-109" }, Columns(ComputerRow).Skip(3).Take(2));
            Assert.Equal("false", Columns(ComputerRow)[8]);
        }

        [Fact]
        public void Change_BackToTheDefaults_KeepsTheMarkWhileANameOrAStoredIconIsLeftToSave()
        {
            Registry.LocalMachine.CreateSubKey(ShellIcons).SetValue("3", @"C:\icons\folder.dll,4");
            Select(ComputerRow);
            // The pending rename keeps the Computer row marked after its icon goes back to the
            // default, because the name still has to be saved.
            AnswerRename("My PC");
            ClickMenu("Rename");
            Environment.SetEnvironmentVariable("PICKICON_ANSWER", @"%SystemRoot%\System32\imageres.dll,-109");
            ClickMenu("Change");
            Assert.Equal("true", Columns(ComputerRow)[8]);

            Select(FolderClosedRow);
            // Folder(Closed) has a stored Shell Icons value, so returning to the default still
            // leaves that value to delete at save time.
            Environment.SetEnvironmentVariable("PICKICON_ANSWER", @"%SystemRoot%\System32\imageres.dll,2");
            ClickMenu("Change");
            Assert.Equal("true", Columns(FolderClosedRow)[8]);
        }

        [Fact]
        public void Rename_AppliesTheNameAnsweredYes()
        {
            Select(ComputerRow);
            AnswerRename("My PC");
            ClickToolbar("Rename");
            Assert.Equal("My PC", Row(ComputerRow).Text);
            Assert.Equal("true", Columns(ComputerRow)[8]);
        }

        [Fact]
        public void Rename_RetitlesBothRecycleBinRows_AndACancelLeavesThem()
        {
            Select(FullBinRow);
            // Renaming either Recycle Bin row retitles both and keeps each row's state suffix.
            AnswerRename("Trash");
            ClickMenu("Rename");
            Assert.Equal("Trash(Empty)", Row(EmptyBinRow).Text);
            Assert.Equal("Trash(Full)", Row(FullBinRow).Text);

            Select(EmptyBinRow);
            Answer(dialog =>
            {
                ((frmChangeName)dialog).txtName.Text = "Bin";
                // After a cancel, both the text and the unmarked state must stay as they were.
                dialog.CancelButton.PerformClick();
            });
            ClickMenu("Rename");
            Assert.Equal("Trash(Empty)", Row(EmptyBinRow).Text);
            Assert.Equal("false", Columns(EmptyBinRow)[8]);
        }

        [Fact]
        public void Default_RestoresOneRowsIconAndNameAndMarksIt()
        {
            Registry.CurrentUser.CreateSubKey(CUCLSID + "\\" + Computer).SetValue("", "My PC");
            Registry.CurrentUser.CreateSubKey(CUCLSID + "\\" + Computer + "\\DefaultIcon").SetValue("", @"C:\icons\pc.dll,3");
            Select(ComputerRow);
            ClickToolbar("Default");
            // Default blanks the stored icon and brings back the default name, marking only the
            // selected row.
            Assert.Equal(new[] { "Computer", Computer, "", "", "" }, Columns(ComputerRow).Take(5));
            Assert.Equal("true", Columns(ComputerRow)[8]);
            Assert.Equal("false", Columns(2)[8]);
        }

        [Fact]
        public void Default_WithNoRowSelected_ChangesNothing()
        {
            // Row 0 is selected on load; clearing that selection leaves no row for Default to act
            // on.
            Row(0).Selected = false;
            ClickToolbar("Default");
            Assert.All(List.Items.Cast<ListViewItem>(), item => Assert.Equal("false", item.SubItems[8].Text));
        }

        [Fact]
        public void Default_RestoresTheRecycleBinPairTogether()
        {
            Registry.CurrentUser.CreateSubKey(CUCLSID + "\\" + RecycleBin).SetValue("", "Trash");
            Select(EmptyBinRow);
            // Selecting either bin row restores the stored name on both.
            ClickMenu("Default");
            Assert.Equal("Recycle Bin(Empty)", Row(EmptyBinRow).Text);
            Assert.Equal("Recycle Bin(Full)", Row(FullBinRow).Text);
        }

        [Fact]
        public void DefaultAll_RestoresAndMarksEveryRow()
        {
            Registry.CurrentUser.CreateSubKey(CUCLSID + "\\" + Computer).SetValue("", "My PC");
            Registry.LocalMachine.CreateSubKey(ShellIcons).SetValue("3", @"C:\icons\folder.dll,4");
            // Default All marks every row, including rows that had nothing stored.
            ClickToolbar("Default All");
            Assert.Equal("Computer", Row(ComputerRow).Text);
            Assert.Equal("", Columns(FolderClosedRow)[3]);
            Assert.All(List.Items.Cast<ListViewItem>(), item => Assert.Equal("true", item.SubItems[8].Text));
        }

        [Fact]
        public void ApplyAndSave_StoresTheChangesAndLogsOffOnYes()
        {
            Select(ComputerRow);
            AnswerRename("My PC");
            ClickToolbar("Rename");
            Select(FolderClosedRow);
            Environment.SetEnvironmentVariable("PICKICON_ANSWER", @"C:\icons\new.dll,7");
            ClickToolbar("Change");

            // The Yes answer must be armed before the click, because Apply and Save asks the
            // question while handling it.
            AnswerQuestion(DialogResult.Yes);
            string error = StandardError(() => ClickToolbar("Apply and Save"));

            // The log-off request appears on native stderr, which is how the test sees it.
            Assert.Contains("ExitWindowsEx stand-in: log off asked (flags 0x0", error);
            Assert.Equal("My PC", Registry.CurrentUser.OpenSubKey(CUCLSID + "\\" + Computer).GetValue(""));
            Assert.Equal(@"C:\icons\new.dll,7", Registry.LocalMachine.OpenSubKey(ShellIcons).GetValue("3"));
            // Saving clears every mark.
            Assert.All(List.Items.Cast<ListViewItem>(), item => Assert.Equal("false", item.SubItems[8].Text));
        }

        [Fact]
        public void ApplyAndSave_AfterDefaultDeletesWhatWasStored_ThenWritesNothingMore_AndNoLogsNobodyOff()
        {
            Registry.CurrentUser.CreateSubKey(CUCLSID + "\\" + RecycleBin).SetValue("", "Trash");
            Registry.CurrentUser.CreateSubKey(CUCLSID + "\\" + RecycleBin + "\\DefaultIcon").SetValue("Empty", @"C:\icons\bin.dll,1");
            Registry.LocalMachine.CreateSubKey(ShellIcons).SetValue("3", @"C:\icons\folder.dll,4");
            Select(EmptyBinRow);
            ClickMenu("Default");
            Select(FolderClosedRow);
            ClickMenu("Default");

            // With No, no log-off request is made, so nothing reaches stderr.
            AnswerQuestion(DialogResult.No);
            Assert.Equal("", StandardError(() => ClickMenu("Apply and Save")));
            // Saving after Default deletes the values that were stored, both under CUCLSID and
            // under Shell Icons.
            Assert.Null(Registry.CurrentUser.OpenSubKey(CUCLSID + "\\" + RecycleBin).GetValue(""));
            Assert.Null(Registry.CurrentUser.OpenSubKey(CUCLSID + "\\" + RecycleBin + "\\DefaultIcon").GetValue("Empty"));
            Assert.Null(Registry.LocalMachine.OpenSubKey(ShellIcons).GetValue("3"));

            // A value written after the save must survive a second save, because no row is marked
            // any more.
            Registry.LocalMachine.CreateSubKey(ShellIcons).SetValue("3", @"C:\icons\other.dll,2");
            AnswerQuestion(DialogResult.No);
            ClickMenu("Apply and Save");
            Assert.Equal(@"C:\icons\other.dll,2", Registry.LocalMachine.OpenSubKey(ShellIcons).GetValue("3"));
        }
    }
}
