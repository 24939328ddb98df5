/*
 * Tests the context-menu manager against the live registry. Each test writes keys, has a Get*
 * method fill the tree and compares each node's four columns: caption, command or file, hive and
 * key path. Add, restore and toggle tests read back the keys the manager wrote. Most written keys
 * are not removed, so later tests may see them.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Microsoft.Win32;
using Xunit;
using Manager = BriteNia.UIComponents.MainComponents.Tools.ContextMenu.ContextMenu.ContextMenuManager;

namespace Tests
{
    public class ContextMenuTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test starts with an empty tree and
        /// image list.
        /// </summary>
        private readonly Manager manager = new Manager();
        private readonly TreeList tree = new TreeList();
        private readonly ImageList images = new ImageList();
        private static readonly RegistryKey Root = Registry.ClassesRoot;

        /// <summary>
        /// CreateSubKey opens an existing key or creates the missing levels, so several calls can
        /// add values to one key.
        /// </summary>
        private static void Write(string key, string name, string value)
        {
            Root.CreateSubKey(key).SetValue(name, value);
        }

        /// <summary>
        /// The column values of each child of the only root node, the root first.
        /// </summary>
        private string[][] Nodes()
        {
            // Single throws unless there is exactly one root, which is why the tree is cleared
            // before a second Get* call.
            var root = (TreeListNode)tree.Nodes.Cast<TreeNode>().Single();
            return new[] { root }.Concat(root.Nodes.Cast<TreeListNode>())
                .Select(n => Enumerable.Range(0, 4).Select(i => Convert.ToString(n.GetValue(i))).ToArray()).ToArray();
        }

        [Fact]
        public void GetContextMenu_ListsVerbsAndHandlers()
        {
            Write(@"cmfile\shell\open", "", "Open it");
            Write(@"cmfile\shell\open\command", "", "notepad.exe %1");
            Write(@"cmfile\shellex\ContextMenuHandlers\label", "", "{CM-B}");
            Write(@"CLSID\{CM-B}\InprocServer32", "", "b.dll");
            // The arguments are the tree, the hive shown in the third column, the class key, the
            // root caption, the filter list and an image index that the children are expected to
            // carry.
            manager.GetContextMenu(tree, "HKCR", "cmfile", "Files", new[] { "system.dll" }, 2);
            // The handler keeps its key name "label" because CLSID\{CM-B} has no default, but its
            // file comes from that CLSID's InprocServer32.
            Assert.Equal(new[]
            {
                new[] { "Files", "", "", "" },
                new[] { "Open it", "notepad.exe %1", "HKCR", @"cmfile\shell\open" },
                new[] { "label", "b.dll", "HKCR", @"cmfile\shellex\ContextMenuHandlers\label" },
            }, Nodes());
            Assert.Equal(2, tree.Nodes[0].Nodes[0].ImageIndex);
        }

        [Fact]
        public void GetContextMenu_FiltersSystemItems_AndNamesHandlersByTheirClsid()
        {
            // With an empty default, the verb is listed under its key name.
            Write(@"sysfile\shell\print", "", "");
            Write(@"sysfile\shell\print\command", "", @"%SystemRoot%\System32\Shell32.dll,Print");
            Write(@"sysfile\shellex\ContextMenuHandlers\{cm-a}", "", "");
            Write(@"CLSID\{cm-a}", "", "Handler A");
            Write(@"CLSID\{cm-a}\InprocServer32", "", "a.dll");
            Write(@"sysfile\shellex\ContextMenuHandlers\{cm-c}", "", "");
            // "sharing" points at {SYS-X} and "blocked menu" has "blocked" in its name; both are
            // expected to be dropped by lower-case filter entries.
            Write(@"sysfile\shellex\ContextMenuHandlers\sharing", "", "{SYS-X}");
            Write(@"sysfile\shellex\ContextMenuHandlers\blocked menu", "", "{CM-D}");
            // This fixes what %SystemRoot% expands to, so the print command starts with the first
            // filter entry, ignoring case. Print is still expected, but with an empty command
            // column.
            Environment.SetEnvironmentVariable("SystemRoot", @"C:\Windows");
            manager.GetContextMenu(tree, "HKCR", "sysfile", "System", new[] { @"c:\windows\system32\shell32.dll", "{sys-x}", "blocked" }, 0);
            // {cm-a} is named by its CLSID's default, "Handler A". {cm-c} has no CLSID key, so it
            // keeps its key name and an empty file. Rows are sorted by key path so the check does
            // not depend on listing order.
            Assert.Equal(new[]
            {
                new[] { "System", "", "", "" },
                new[] { "print", "", "HKCR", @"sysfile\shell\print" },
                new[] { "Handler A", "a.dll", "HKCR", @"sysfile\shellex\ContextMenuHandlers\{cm-a}" },
                new[] { "{cm-c}", "", "HKCR", @"sysfile\shellex\ContextMenuHandlers\{cm-c}" },
            }, Nodes().OrderBy(n => n[3]).ToArray());

            tree.Nodes.Clear();
            manager.GetContextMenu(tree, "HKCR", "noshellfile", "None", new string[0], 0);
            Assert.Equal(new[] { new[] { "None", "", "", "" } }, Nodes());
        }

        [Fact]
        public void GetFileSendTo_ListsTheRootOnlyHere_AndDelFileSendToDeletesAFile()
        {
            // Only the root is expected here, so no Send To entries are checked.
            manager.GetFileSendTo(tree, "Send To", 1, images);
            Assert.Equal(new[] { new[] { "Send To", "", "", "" } }, Nodes());
            string file = Path.GetTempFileName();
            manager.DelFileSendTo(file);
            Assert.False(File.Exists(file));
            // Deleting a file that is already gone must not throw, or the test fails.
            manager.DelFileSendTo(file);
        }

        [Fact]
        public void GetIEMR_ListsTheBrowserMenuExtensions()
        {
            // Browser menu extensions are read from HKCU. The key name is the caption and the
            // default value fills the second column.
            Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Internet Explorer\MenuExt\add to notes").SetValue("", "res://notes.dll/add.htm");
            manager.GetIEMR(tree, "HKCU", "Browser", 0);
            Assert.Equal(new[]
            {
                new[] { "Browser", "", "", "" },
                new[] { "add to notes", "res://notes.dll/add.htm", "HKCU", @"Software\Microsoft\Internet Explorer\MenuExt\add to notes" },
            }, Nodes());
        }

        [Fact]
        public void GetShellNew_ListsACommandEntryWithItsTypesIconAndName()
        {
            Write(".sn1", "", "sn1file");
            Write(@".sn1\ShellNew", "Command", "new1.exe");
            Write("sn1file", "", "Sn1 Document");
            // The expected caption is the type's default value, not this FriendlyTypeName, and the
            // second column is the ShellNew Command.
            Write("sn1file", "FriendlyTypeName", "@sn1.dll,-12");
            Write(@"sn1file\DefaultIcon", "", "sn1.dll,1");
            manager.GetShellNew(tree, "HKCR", "New", 0, images);
            // The entry is picked by key path because other types on the machine add their own New
            // entries.
            var entry = Nodes().Single(n => n[3] == @".sn1\ShellNew");
            Assert.Equal(new[] { "Sn1 Document", "new1.exe", "HKCR", @".sn1\ShellNew" }, entry);
            Assert.True(images.Images.Count > 0);
        }

        [Fact]
        public void GetShellNew_ListsEachValueKind_AndLeavesOutTypesWithoutAnIcon()
        {
            // NullFile takes its second column from the type's Shell\Open\Command, FileName shows
            // the template name and Data shows nothing. With no default on a type key, the caption
            // is the type name.
            Write(".sn2", "", "sn2file");
            Write(@".sn2\ShellNew", "NullFile", "");
            Write(@"sn2file\Shell\Open\Command", "", "open2.exe %1");
            Write(@"sn2file\DefaultIcon", "", "sn2.dll,2");
            Write(".sn3", "", "sn3file");
            Write(@".sn3\ShellNew", "FileName", "template.sn3");
            Write(@"sn3file\DefaultIcon", "", "sn3.dll,3");
            Write(".sn4", "", "CompressedFolder");
            Write(@".sn4\ShellNew", "Data", "PK");
            Write(@"CompressedFolder\DefaultIcon", "", "zip.dll,4");
            // .sn5 has no DefaultIcon and .sn6 has no open command; neither is in the expected
            // list.
            Write(".sn5", "", "sn5file");
            Write(@".sn5\ShellNew", "Command", "new5.exe");
            Write(".sn6", "", "sn6file");
            Write(@".sn6\ShellNew", "NullFile", "");
            Write(@"sn6file\DefaultIcon", "", "sn6.dll,6");
            manager.GetShellNew(tree, "HKCR", "New", 0, images);
            // .sn1 may be left over from the other ShellNew test, so it is excluded here.
            var entries = Nodes().Where(n => n[3].StartsWith(".sn") && n[3] != @".sn1\ShellNew").OrderBy(n => n[3]);
            Assert.Equal(new[]
            {
                new[] { "sn2file", "open2.exe %1", "HKCR", @".sn2\ShellNew" },
                new[] { "sn3file", "template.sn3", "HKCR", @".sn3\ShellNew" },
                new[] { "CompressedFolder", "", "HKCR", @".sn4\ShellNew" },
            }, entries);
        }

        [Fact]
        public void AddRegShellCM_AddsAVerb_AndDelKeyDeletesItsTree()
        {
            // The caption becomes the default of Shell\hello, and the command the default of its
            // Command subkey.
            Assert.True(manager.AddRegShellCM("verbfile", "Say hello", "hello", "hello.exe %1"));
            Assert.Equal("Say hello", Root.OpenSubKey(@"verbfile\Shell\hello").GetValue(""));
            Assert.Equal("hello.exe %1", Root.OpenSubKey(@"verbfile\Shell\hello\Command").GetValue(""));
            manager.delKey(Root, @"verbfile\Shell\hello");
            Assert.Null(Root.OpenSubKey(@"verbfile\Shell\hello"));
            manager.delKey(Root, @"verbfile\Shell\hello");
        }

        [Fact]
        public void AddMoveCopyTo_AddsTheHandlers_FoundByTheirExactClsid()
        {
            // Lookup is expected to be case-exact. The lower-case CLSID is not found, nor is
            // MoveTo's CLSID while only CopyTo is added.
            Assert.False(manager.blnMoveCopyToExist("{C2FBB630-2971-11D1-A18C-00C04FD75D13}"));
            Assert.True(manager.AddMoveCopyTo("CopyTo"));
            Assert.True(manager.blnMoveCopyToExist("{C2FBB630-2971-11D1-A18C-00C04FD75D13}"));
            Assert.False(manager.blnMoveCopyToExist("{c2fbb630-2971-11d1-a18c-00c04fd75d13}"));
            Assert.False(manager.blnMoveCopyToExist("{C2FBB631-2971-11D1-A18C-00C04FD75D13}"));
            Assert.True(manager.AddMoveCopyTo("MoveTo"));
            Assert.True(manager.blnMoveCopyToExist("{C2FBB631-2971-11D1-A18C-00C04FD75D13}"));
        }

        [Fact]
        public void AddRegEmptyRecycleBin_AddsTheHandler()
        {
            Assert.False(manager.blnEmptyRecycleBinExist());
            Assert.True(manager.AddRegEmptyRecycleBin());
            Assert.True(manager.blnEmptyRecycleBinExist());
        }

        [Fact]
        public void Restore_WritesTheDefaultKeysBack()
        {
            // Each restore call rewrites the default keys of its area, and a few values from each
            // area are read back.
            manager.restoreDirectoryCM();
            manager.restoreDriveCM();
            manager.restoreFolderCM();
            manager.restoreSendToCM();
            manager.restoreShellNewCM();
            manager.restoreSysFileCM();
            Assert.Equal("cmd.exe /s /k pushd \"%V\"", Root.OpenSubKey(@"Directory\shell\cmd\command").GetValue(""));
            // EditFlags is stored as binary, so the expected value is a byte array.
            Assert.Equal(new byte[] { 210, 1, 0, 0 }, Root.OpenSubKey("Drive").GetValue("EditFlags"));
            Assert.Equal("Document", Root.OpenSubKey(@"Folder\shell\open").GetValue("MultiSelectModel"));
            Assert.Equal("{7BA4C740-9E81-11CF-99D3-00AA004AE837}", Root.OpenSubKey(@"AllFilesystemObjects\shellex\ContextMenuHandlers\Send To").GetValue(""));
            Assert.Equal("journal.jnt", Root.OpenSubKey(@".jnt\jntfile\ShellNew").GetValue("FileName"));
            Assert.Equal("", Root.OpenSubKey(@".txt\ShellNew").GetValue("NullFile"));
            Assert.NotNull(Root.OpenSubKey(@"*\OpenWithList\Notepad.exe"));
        }

        [Fact]
        public void RegistryDllAndOcx_ToggleTheRegisterVerbs_AndOffDeletesTheWholeShellKey()
        {
            // An unrelated verb is written first to show that turning RegistryDll off removes all
            // of dllfile\shell, not only the verbs it added.
            Write(@"dllfile\shell\other", "", "Other");
            Assert.False(manager.RegistryDll);
            manager.RegistryDll = true;
            Assert.True(manager.RegistryDll);
            Assert.Equal("regsvr32 /u \"%1\"", Root.OpenSubKey(@"dllfile\shell\UnReg\Command").GetValue(""));
            manager.RegistryDll = false;
            Assert.False(manager.RegistryDll);
            Assert.Null(Root.OpenSubKey(@"dllfile\shell"));

            manager.RegistryOcx = true;
            Assert.Equal("Register OCX", Root.OpenSubKey(@"ocxfile\shell\Reg").GetValue(""));
            Assert.Equal("regsvr32 \"%1\"", Root.OpenSubKey(@"ocxfile\shell\Reg\Command").GetValue(""));
            manager.RegistryOcx = false;
            Assert.False(manager.RegistryOcx);
        }
    }
}
