/*
 * Lists, adds, removes and restores Windows shell context-menu entries in the registry, mostly
 * under HKEY_CLASSES_ROOT. The Get methods fill a DevExpress TreeList: each appends one top-level
 * node captioned with locationName, then one child per entry found. Each child has four columns:
 * caption, command or handler file, the caller's mainKeyName, and the entry's registry path. The
 * path in the fourth column is in the relative form that delKey takes. The add, restore and
 * property-setter members write keys, and the bln methods and property getters test for them. Most
 * registry calls sit in try/catch blocks that swallow the exception and report failure by
 * returning false or by skipping the entry.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Win32;
using BriteNia.UIComponents.MainComponents.Tools.Icon;
using Tweaks;
namespace BriteNia.UIComponents.MainComponents.Tools.ContextMenu
{
    /// <summary>
    /// Acts only as an outer scope: its one member is the nested ContextMenuManager, reached as
    /// ContextMenu.ContextMenuManager.
    /// </summary>
    sealed class ContextMenu
    {
        /// <summary>
        /// Declares no fields, so no state is shared between calls; each method opens the registry
        /// keys it needs and can be called in any order.
        /// </summary>
        public class ContextMenuManager
        {
            /// <summary>
            /// Any argument other than exactly "CopyTo" (ordinal, case-sensitive) registers the
            /// Move To handler instead, so "copyto", "MoveTo" and null all take the else branch.
            /// Returns false when creating or writing the key throws, for example without write
            /// access to the classes root.
            /// </summary>
            public bool AddMoveCopyTo(string CopyOrMove)
            {
                try
                {
                    if (CopyOrMove == "CopyTo")
                    {
                        // CreateSubKey opens the key if it already exists, so a repeat call just
                        // rewrites the same default value. That default value holds the handler
                        // CLSID, and blnMoveCopyToExist searches for it.
                        Registry.ClassesRoot.CreateSubKey("AllFilesystemObjects\\shellex\\ContextMenuHandlers\\Copy To").SetValue("", "{C2FBB630-2971-11D1-A18C-00C04FD75D13}");
                    }
                    else
                    {
                        Registry.ClassesRoot.CreateSubKey("AllFilesystemObjects\\shellex\\ContextMenuHandlers\\Move To").SetValue("", "{C2FBB631-2971-11D1-A18C-00C04FD75D13}");
                    }
                }
                catch
                {
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Registers by key name alone: the created subkey under the all-files handler list is
            /// named by a CLSID and is given no value. blnEmptyRecycleBinExist checks this same
            /// path.
            /// </summary>
            public bool AddRegEmptyRecycleBin()
            {
                try
                {
                    Registry.ClassesRoot.CreateSubKey("*\\shellex\\ContextMenuHandlers\\{645FF040-5081-101B-9F08-00AA002F954E}");
                    return true;
                }
                catch (Exception ex)
                {
                }
                return false;
            }

            /// <summary>
            /// Writes a verb in two keys: SubKey\Shell\ENGname with CHNname as its default (the
            /// caption shown), and a Command child holding strCommand. For example, SubKey
            /// "Directory" and ENGname "Here" produce Directory\Shell\Here and
            /// Directory\Shell\Here\Command.
            /// </summary>
            public bool AddRegShellCM(string SubKey, string CHNname, string ENGname, string strCommand)
            {
                try
                {
                    Registry.ClassesRoot.CreateSubKey(SubKey + "\\Shell\\" + ENGname).SetValue("", CHNname);
                    // Lets pending window messages run between the two writes. If the first write
                    // succeeds and the second throws, the verb key stays without a Command child
                    // and the method returns false.
                    System.Windows.Forms.Application.DoEvents();
                    Registry.ClassesRoot.CreateSubKey(SubKey + "\\Shell\\" + ENGname + "\\Command").SetValue("", strCommand);
                    return true;
                }
                catch (Exception ex)
                {
                }
                return false;
            }

            /// <summary>
            /// Returns true only when the handler key opens. A missing key returns null and gives
            /// false, and an exception while opening also gives false.
            /// </summary>
            public bool blnEmptyRecycleBinExist()
            {
                try
                {
                    if (Registry.ClassesRoot.OpenSubKey("*\\shellex\\ContextMenuHandlers\\{645FF040-5081-101B-9F08-00AA002F954E}") is null)
                        return false;
                }
                catch
                {
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Compares each handler subkey's default value to ClSID with ordinary string equality,
            /// which is exact and case-sensitive. A CLSID stored in different letter case does not
            /// match.
            /// </summary>
            public bool blnMoveCopyToExist(string ClSID)
            {
                try
                {
                    // If the ContextMenuHandlers key is missing, OpenSubKey returns null and
                    // GetSubKeyNames throws. The catch turns that into false.
                    var Keys = Registry.ClassesRoot.OpenSubKey("AllFilesystemObjects\\shellex\\ContextMenuHandlers").GetSubKeyNames();
                    foreach (string Key in Keys)
                    {
                        // GetValue returns "" when the subkey has no default value. A non-string
                        // default value makes the cast throw, and the catch then returns false for
                        // the whole search, not just for that entry.
                        if (((string)Registry.ClassesRoot.OpenSubKey("AllFilesystemObjects\\shellex\\ContextMenuHandlers\\" + Key).GetValue("", "")) == ClSID)
                        {
                            return true;
                        }
                    }
                }
                catch
                {
                    return false;
                }
                return false;
            }

            /// <summary>
            /// Deletes one file, normally a Send To shortcut taken from the second column that
            /// GetFileSendTo fills. File.Delete does not throw for a file that is already gone, and
            /// other failures are ignored, so the caller gets no signal whether the file was
            /// removed.
            /// </summary>
            public void DelFileSendTo(string FileFullName)
            {
                try
                {
                    File.Delete(FileFullName);
                }
                catch
                {
                }
                Application.DoEvents();
            }

            /// <summary>
            /// Removes keyName together with every key beneath it. The fourth tree column produced
            /// by the Get methods holds a path in this relative form. DeleteSubKeyTree throws when
            /// the key does not exist, and that exception is swallowed like any other.
            /// </summary>
            public void delKey(RegistryKey mainKey, string keyName)
            {
                try
                {
                    mainKey.DeleteSubKeyTree(keyName);
                }
                catch
                {
                }
            }

            /// <summary>
            /// Resolves a braced CLSID to the file that implements it by reading the default value
            /// of CLSID\{id}\InprocServer32. Returns an empty string when that key is missing or
            /// the read fails.
            /// </summary>
            private string getCLSFile(string CLSID)
            {
                try
                {
                    RegistryKey CLSIDKey = Registry.ClassesRoot.OpenSubKey("CLSID\\" + CLSID + "\\InprocServer32");
                    if (CLSIDKey != null)
                    {
                        return Conversions.ToString(CLSIDKey.GetValue("", ""));
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                catch (Exception ex)
                {
                }
                return "";
            }

            /// <summary>
            /// Returns the default value of the CLSID key, which GetContextMenu uses as a caption.
            /// When the key is missing, OpenSubKey gives null and the following GetValue throws, so
            /// the method returns "".
            /// </summary>
            private string getCLSName(string CLSID)
            {
                try
                {
                    return Conversions.ToString(Registry.ClassesRoot.OpenSubKey("CLSID\\" + CLSID).GetValue("", ""));
                }
                catch (Exception ex)
                {
                }
                return "";
            }

            /// <summary>
            /// Builds one branch in two passes over keyName: shell verbs first, then shellex
            /// context-menu handlers. systemItem is a list of substrings matched by valueInArr. A
            /// matching handler is left out of the tree entirely, but a matching verb is still
            /// listed, only with its command column left blank.
            /// </summary>
            public void GetContextMenu(TreeList TreeListName, string mainKeyName, string keyName, string locationName, string[] systemItem, byte imageIndex)
            {
                // A parent id of -1 makes this a top-level node. imageIndex is passed for the
                // normal, selected and state images, so every row of the branch shares one
                // picture.
                var node = TreeListName.AppendNode(new[] { locationName, "", "", "" }, -1, imageIndex, imageIndex, imageIndex);
                try
                {
                    var Key = Registry.ClassesRoot.OpenSubKey(keyName + "\\shell");
                    if (Key != null)
                    {
                        string value;
                        foreach (var shellName in Key.GetSubKeyNames())
                        {
                            try
                            {
                                // Falls back to the subkey name when the verb has no default
                                // caption. A caption that is a resource reference such as
                                // "@file.dll,-123" is shown as raw text here, because this method
                                // does no resource lookup, unlike getFileTypeName.
                                value = Conversions.ToString(Registry.ClassesRoot.OpenSubKey(keyName + "\\shell\\" + shellName).GetValue("", ""));
                                if (value == "")
                                {
                                    value = shellName;
                                }
                                string Command = "";
                                string location = keyName + "\\shell\\" + shellName;
                                var subKey = Registry.ClassesRoot.OpenSubKey(keyName + "\\shell\\" + shellName + "\\command");
                                // A verb without a command subkey, or whose command matches
                                // systemItem, keeps Command as "" but still gets a node below.
                                if (subKey != null && !valueInArr(systemItem, Conversions.ToString(subKey.GetValue(""))))
                                {
                                    Command = Conversions.ToString(subKey.GetValue("", ""));
                                }
                                // The fourth column is the verb key path, for example
                                // "Directory\shell\cmd", so deleting that path removes just this
                                // verb.
                                node.TreeList.AppendNode(new[] { value, Command, mainKeyName, location }, node.Id, imageIndex, imageIndex, imageIndex);
                            }
                            catch (Exception ex1)
                            {
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                }
                // Runs as a separate try so that a failure in the verb pass does not stop the
                // handler pass, and the reverse.
                try
                {
                    var Key1 = Registry.ClassesRoot.OpenSubKey(keyName + "\\shellex\\ContextMenuHandlers");
                    if (Key1 != null)
                    {
                        string handlerFile;
                        string handlerTitle;
                        foreach (var handlerName in Key1.GetSubKeyNames())
                        {
                            try
                            {
                                // Filters twice: first by the handler's key name, then by its
                                // default value, which is usually a CLSID. If the key cannot be
                                // opened, GetValue on null throws and only this handler is
                                // skipped.
                                if (valueInArr(systemItem, handlerName))
                                    continue;
                                var subKey = Registry.ClassesRoot.OpenSubKey(keyName + "\\shellex\\ContextMenuHandlers\\" + handlerName);
                                if (valueInArr(systemItem, Conversions.ToString(subKey.GetValue(""))))
                                    continue;
                                // A braced name such as "{645FF040-…}" is itself the CLSID, so the
                                // file and caption come from it. A plain name such as "Sharing" is
                                // used as the caption, and the CLSID in its default value locates
                                // the file.
                                if ( handlerName.StartsWith("{") && handlerName.EndsWith("}") )
                                {
                                    handlerFile = getCLSFile(handlerName);
                                    handlerTitle = getCLSName(handlerName);
                                    if (handlerTitle == "")
                                    {
                                        handlerTitle = handlerName;
                                    }
                                }
                                else
                                {
                                    handlerTitle = handlerName;
                                    handlerFile = getCLSFile(Conversions.ToString(subKey.GetValue("")));
                                }
                                // The fourth column points at the handler key, so deleting it
                                // removes only this handler.
                                node.TreeList.AppendNode(new[] { handlerTitle, handlerFile, mainKeyName, keyName + "\\shellex\\ContextMenuHandlers\\" + handlerName }, node.Id, imageIndex, imageIndex, imageIndex);
                            }
                            catch (Exception ex2)
                            {
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                }
            }

            /// <summary>
            /// Lists the files at the top level of the current user's Send To folder, skipping
            /// hidden ones. For each file it appends the file's icon to ImageListName and adds a
            /// child node that uses that icon's index. If the folder cannot be read, the catch
            /// leaves the root node with no children.
            /// </summary>
            public void GetFileSendTo(TreeList TreeListName, string locationName, byte MainImageIndex, ImageList ImageListName)
            {
                var MainNode = TreeListName.AppendNode(new[] { locationName, "", "", "" }, -1, MainImageIndex, MainImageIndex, MainImageIndex);
                try
                {
                    // Directory.GetFiles returns files only; subfolders and their contents are not
                    // listed.
                    string[] FileList = Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.SendTo));
                    foreach (var FileFullName in FileList)
                    {
                        try
                        {
                            // The hidden test below works on Attributes.ToString(), which joins
                            // flag names such as "Hidden, Archive". A text-mode InStr matches
                            // "hidden" without regard to case and returns 0 when it is absent.
                            var FileInfo = new FileInfo(FileFullName);

                            // -no hidden
                            if (Strings.InStr(FileInfo.Attributes.ToString(), "hidden", Microsoft.VisualBasic.CompareMethod.Text) == 0)
                            {
                                // If getting the icon throws, the catch skips this file before a
                                // node is added, so no row is left pointing at a missing image.
                                ImageListName.Images.Add(IconHelper.GetDefaultIcon(FileFullName, IconHelper.IconSize.ICON_LARGE, ""));
                                ImageListName.ImageSize = new Size(16, 16) ;
                                // Count - 1 is the index of the icon added just above, so each
                                // file row shows its own icon. The columns hold the name without
                                // extension and the full path, which is what DelFileSendTo takes.
                                MainNode.TreeList.AppendNode(new[] { Path.GetFileNameWithoutExtension(FileFullName), FileFullName, "", "" }, MainNode.Id, ImageListName.Images.Count - 1, ImageListName.Images.Count - 1, ImageListName.Images.Count - 1);
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                        // Runs once per file, hidden and failed ones included, so the window keeps
                        // handling messages during a long listing.
                        Application.DoEvents();
                    }
                }
                catch (Exception ex)
                {
                }
            }

            /// <summary>
            /// Expects a DefaultIcon value of the form "path,index". For example
            /// "%SystemRoot%\System32\shell32.dll,3" splits into that path and the integer 3.
            /// Nothing here catches errors: a missing DefaultIcon key (OpenSubKey null) or a value
            /// without a comma throws into GetShellNew's per-key catch.
            /// </summary>
            private System.Drawing.Icon getFileTypeIcon(string FileType)
            {
                var value = Conversions.ToString(Registry.ClassesRoot.OpenSubKey(FileType + "\\DefaultIcon").GetValue("", "")) ;
                if (value != "")
                {
                    var icon = IconHelper.ExtractIcons(value.Split(',')[0], Conversions.ToInteger(value.Split(',')[1]));
                    if (icon != null)
                    {
                        return icon;
                    }
                }
                return null;
            }

            /// <summary>
            /// Finds a display name in three steps: FriendlyTypeName, then the key's default value,
            /// then the FileType string itself. Like getFileTypeIcon it catches nothing, so a
            /// missing FileType key throws to the caller.
            /// </summary>
            private string getFileTypeName(string FileType)
            {
                var value =  Conversions.ToString(Registry.ClassesRoot.OpenSubKey(FileType).GetValue("FriendlyTypeName", "")) ;
                if (value != "")
                {
                    // A plain caption is the name itself.
                    if (!value.StartsWith("@"))
                        return value;
                    // Strips the leading "@" from a resource reference such as
                    // "@example.dll,-123", leaving "example.dll,-123".
                    value = value.Remove(0, 1);
                    // Splits on the comma: the file part is "example.dll", and Math.Abs turns -123
                    // into the positive id 123 before the lookup. A reference without a comma
                    // throws here.
                    value = GetResourceStringFromFile.GetResourceStringFromF(value.Split(',')[0], Math.Abs(Conversions.ToInteger(value.Split(',')[1])));
                    if (value != "")
                        return value;
                }
                // Reached when FriendlyTypeName is empty or its resource lookup returned "".
                value = Conversions.ToString(Registry.ClassesRoot.OpenSubKey(FileType).GetValue("", ""));
                if (value == "")
                    return FileType;
                return value;
            }

            /// <summary>
            /// Lists the subkeys of the MenuExt key under the current user's software hive, each
            /// captioned with its key name. The second column holds that subkey's default value.
            /// The fourth-column path is relative to HKEY_CURRENT_USER rather than the classes
            /// root, so mainKeyName is what tells the hives apart. A missing MenuExt key throws on
            /// OpenSubKey(...).GetSubKeyNames and leaves only the root node.
            /// </summary>
            public void GetIEMR(TreeList TreeListName, string mainKeyName, string locationName, byte imageIndex)
            {
                TreeListNode MainNode = TreeListName.AppendNode(new[] { locationName, "", "", "" }, -1, imageIndex, imageIndex, imageIndex);
                try
                {
                    foreach (var Key in Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Internet Explorer\\MenuExt").GetSubKeyNames())
                    {
                        try
                        {
                            MainNode.TreeList.AppendNode(new[] { Key, Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Internet Explorer\\MenuExt\\" + Key).GetValue("", ""), mainKeyName, "Software\\Microsoft\\Internet Explorer\\MenuExt\\" + Key }, MainNode.Id, imageIndex, imageIndex, imageIndex);
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
                catch (Exception ex)
                {
                }
            }

            /// <summary>
            /// Scans every top-level key in the classes root for a ShellNew subkey, so the run time
            /// grows with the number of registered types. For each recognised value under ShellNew
            /// it picks a command text and then adds a row captioned by the type's name with the
            /// type's icon. Types whose icon cannot be found are not listed.
            /// </summary>
            public void GetShellNew(TreeList TreeListName, string mainKeyName, string locationName, byte MainImageIndex, ImageList ImageListName)
            {
                var MainNode = TreeListName.AppendNode(new[] { locationName, "", "", "" }, -1, MainImageIndex, MainImageIndex, MainImageIndex);
                // blnExist and Command live outside both loops. blnExist is cleared after each
                // value name and in the catch, and Command is set in every branch that sets
                // blnExist. As a result, a row's command always comes from the value that produced
                // it.
                var blnExist = false;
                string Command = "";
                string[] subKeyList = Registry.ClassesRoot.GetSubKeyNames();
                foreach (string subKeyName in subKeyList)
                {
                    try
                    {
                        var Key = Registry.ClassesRoot.OpenSubKey(subKeyName + "\\ShellNew");
                        if (Key != null)
                        {
                            string[] valueList = Key.GetValueNames();
                            string FileType;
                            foreach (var ValueName in valueList)
                            {
                                // FileType is the extension key's default value, its program id
                                // (".txt" might hold "txtfile"). The icon, the type name and the
                                // NullFile open command are all looked up under that id, not under
                                // subKeyName.
                                FileType = Conversions.ToString(Registry.ClassesRoot.OpenSubKey(subKeyName).GetValue("", ""));
                                // Registry value names are not case-sensitive, so
                                // GetValue("Command") finds a value stored as "command". That
                                // matches the lowercase comparison of ValueName.
                                if (ValueName.ToLower() == "command" && Conversions.ToString(Key.GetValue("Command")) != "")
                                {
                                    Command = Conversions.ToString(Key.GetValue("Command"));
                                    blnExist = true;
                                }
                                else if (ValueName.ToLower() == "nullfile" && Conversions.ToString(Key.GetValue("NullFile")) == "")
                                {
                                    // An empty NullFile creates an empty file, which has no
                                    // command of its own. The type's open command is shown
                                    // instead, and if the type has none, the entry is not listed.
                                    var oldKey = Registry.ClassesRoot.OpenSubKey(FileType + "\\Shell\\Open\\Command");
                                    if (oldKey != null && Conversions.ToString(oldKey.GetValue("", "")) != "")
                                    {
                                        Command = Conversions.ToString(oldKey.GetValue("", ""));
                                        blnExist = true;
                                    }
                                }
                                else if (ValueName.ToLower() == "filename" && Conversions.ToString(Key.GetValue("FileName")) != "")
                                {
                                    // For a template-based entry, the second column shows the
                                    // template file name rather than a command.
                                    Command = Conversions.ToString(Key.GetValue("FileName"));
                                    blnExist = true;
                                }
                                else if (ValueName.ToLower() == "data" && FileType.ToLower() == "compressedfolder")
                                {
                                    // A Data value is accepted only for the compressedfolder type,
                                    // listed with an empty command. Data values on other types
                                    // produce no row.
                                    Command = "";
                                    blnExist = true;
                                }
                                // Each recognised value yields its own row, so a ShellNew key
                                // holding both Command and FileName produces two rows with the
                                // same caption.
                                if (blnExist == true)
                                {
                                    // The icon is checked before the name is read. A null icon
                                    // skips the row and adds nothing to the image list, so row
                                    // image indexes stay aligned with the list.
                                    var typeIcon = getFileTypeIcon(FileType);
                                    if (typeIcon != null)
                                    {
                                        ImageListName.Images.Add(typeIcon);
                                        string typeName = getFileTypeName(FileType);
                                        // The fourth column is the ShellNew key, for example
                                        // ".txt\ShellNew". Deleting it removes that type's entry
                                        // and any others under the same key.
                                        MainNode.TreeList.AppendNode(new[] { typeName, Command, mainKeyName, subKeyName + "\\ShellNew" }, MainNode.Id, ImageListName.Images.Count - 1, ImageListName.Images.Count - 1, ImageListName.Images.Count - 1);
                                    }
                                }
                                // Resets the flag so that the next value name under the same key
                                // is judged on its own.
                                blnExist = false;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A type with no readable DefaultIcon throws before that reset.
                        blnExist = false;
                    }
                }
            }

            /// <summary>
            /// Rewrites the Directory class's keys and values. CreateSubKey opens existing keys, so
            /// listed values are overwritten, while unlisted values and extra subkeys stay as they
            /// are. Everything sits in one try: the first failing write stops the rest, and earlier
            /// writes are not undone.
            /// </summary>
            public void restoreDirectoryCM()
            {
                // +File_Directory
                try
                {
                    var directoryKey = Registry.ClassesRoot.CreateSubKey("Directory");
                    directoryKey.SetValue("", "File Folder");
                    directoryKey.SetValue("AlwaysShowExt", "");
                    var value = new byte[4] { 210, 1, 0, 0 };
                    // RegistryValueKind.Binary stores the array as four raw bytes rather than as a
                    // DWORD.
                    directoryKey.SetValue("EditFlags", value, RegistryValueKind.Binary);
                    directoryKey.SetValue("FriendlyTypeName", "@shell32.dll,-10152");
                    directoryKey.SetValue("FullDetails", "prop:System.PropGroup.Description;System.DateCreated;System.FileCount;System.TotalFileSize");
                    directoryKey.SetValue("InfoTip", "prop:System.Comment;System.DateCreated");
                    directoryKey.SetValue("PreviewDetails", "prop:System.DateModified;*System.SharedWith;*System.OfflineAvailability;*System.OfflineStatus");
                    directoryKey.SetValue("PreviewTitle", "prop:System.ItemNameDisplay;System.ItemType");
                    // Extended and NoWorkingDirectory are written as empty strings; it is their
                    // presence, not their data, that the shell reads.
                    Registry.ClassesRoot.CreateSubKey("Directory\\Background\\shell\\cmd").SetValue("", "@shell32.dll,-8506");
                    Registry.ClassesRoot.CreateSubKey("Directory\\Background\\shell\\cmd").SetValue("Extended", "");
                    Registry.ClassesRoot.CreateSubKey("Directory\\Background\\shell\\cmd").SetValue("NoWorkingDirectory", "");
                    // %V is replaced by the shell with the folder path. The quotes keep a path
                    // with spaces as one argument to pushd, and /k keeps the window open
                    // afterwards.
                    Registry.ClassesRoot.CreateSubKey("Directory\\Background\\shell\\cmd\\command").SetValue("", "cmd.exe /s /k pushd \"%V\"");
                    Registry.ClassesRoot.CreateSubKey("Directory\\Background\\shellex\\ContextMenuHandlers\\New").SetValue("", "{D969A300-E7FF-11d0-A93B-00A0C90F2719}");
                    // ExpandString keeps %SystemRoot% unexpanded in the stored value, so it is
                    // resolved each time the value is read.
                    Registry.ClassesRoot.CreateSubKey("Directory\\DefaultIcon").SetValue("", "%SystemRoot%\\System32\\shell32.dll,3", RegistryValueKind.ExpandString);
                    Registry.ClassesRoot.CreateSubKey("Directory\\shell").SetValue("", "none");
                    Registry.ClassesRoot.CreateSubKey("Directory\\shell\\cmd").SetValue("", "@shell32.dll,-8506");
                    Registry.ClassesRoot.CreateSubKey("Directory\\shell\\cmd").SetValue("Extended", "");
                    Registry.ClassesRoot.CreateSubKey("Directory\\shell\\cmd").SetValue("NoWorkingDirectory", "");
                    Registry.ClassesRoot.CreateSubKey("Directory\\shell\\cmd\\command").SetValue("", "cmd.exe /s /k pushd \"%V\"");
                    // An int passed without a kind is stored as a DWORD.
                    Registry.ClassesRoot.CreateSubKey("Directory\\shell\\find").SetValue("SuppressionPolicy", 128);
                    Registry.ClassesRoot.CreateSubKey("Directory\\shell\\find\\command").SetValue("", "%SystemRoot%\\Explorer.exe", RegistryValueKind.ExpandString);
                    Registry.ClassesRoot.CreateSubKey("Directory\\shell\\find\\ddeexec").SetValue("", "[FindFolder(\"%l\", %I)]");
                    Registry.ClassesRoot.CreateSubKey("Directory\\shell\\find\\ddeexec").SetValue("NoActivateHandler", "");
                    Registry.ClassesRoot.CreateSubKey("Directory\\shell\\find\\ddeexec\\application").SetValue("", "Folders");
                    Registry.ClassesRoot.CreateSubKey("Directory\\shell\\find\\ddeexec\\topic").SetValue("", "AppProperties");
                    // Handler keys with no value call are registered by their CLSID key name
                    // alone.
                    Registry.ClassesRoot.CreateSubKey("Directory\\shellex\\ContextMenuHandlers\\{596AB062-B4D2-4215-9F74-E9109B0A8153}");
                    Registry.ClassesRoot.CreateSubKey("Directory\\shellex\\ContextMenuHandlers\\EncryptionMenu").SetValue("", "{A470F8CF-A1E8-4f65-8335-227475AA5C46}");
                    Registry.ClassesRoot.CreateSubKey("Directory\\shellex\\ContextMenuHandlers\\Offline Files").SetValue("", "{474C98EE-CF3D-41f5-80E3-4AAB0AB04301}");
                    Registry.ClassesRoot.CreateSubKey("Directory\\shellex\\ContextMenuHandlers\\Sharing").SetValue("", "{f81e9010-6ea4-11ce-a7ff-00aa003ca9f6}");
                    Registry.ClassesRoot.CreateSubKey("Directory\\shellex\\CopyHookHandlers\\FileSystem").SetValue("", "{217FC9C0-3AEA-1069-A2DB-08002B30309D}");
                    Registry.ClassesRoot.CreateSubKey("Directory\\shellex\\CopyHookHandlers\\Sharing").SetValue("", "{40dd6e20-7c17-11ce-a804-00aa003ca9f6}");
                    Registry.ClassesRoot.CreateSubKey("Directory\\shellex\\PropertySheetHandlers\\{1F2E5C40-9550-11CE-99D2-00AA006E086C}");
                    Registry.ClassesRoot.CreateSubKey("Directory\\shellex\\PropertySheetHandlers\\{4a7ded0a-ad25-11d0-98a8-0800361b1103}");
                    Registry.ClassesRoot.CreateSubKey("Directory\\shellex\\PropertySheetHandlers\\{596AB062-B4D2-4215-9F74-E9109B0A8153}");
                    Registry.ClassesRoot.CreateSubKey("Directory\\shellex\\PropertySheetHandlers\\{ECCDF543-45CC-11CE-B9BF-0080C87CDBA6}");
                    Registry.ClassesRoot.CreateSubKey("Directory\\shellex\\PropertySheetHandlers\\{ef43ecfe-2ab9-4632-bf21-58909dd177f0}");
                    Registry.ClassesRoot.CreateSubKey("Directory\\shellex\\PropertySheetHandlers\\Offline Files").SetValue("", "{7EFA68C6-086B-43e1-A2D2-55A113531240}");
                    Registry.ClassesRoot.CreateSubKey("Directory\\shellex\\PropertySheetHandlers\\Sharing").SetValue("", "{f81e9010-6ea4-11ce-a7ff-00aa003ca9f6}");
                }
                catch (Exception ex)
                {
                }
            }
            /// <summary>
            /// Rewrites the Drive class the same way restoreDirectoryCM handles Directory: one try,
            /// values overwritten, unlisted entries left in place. Each CreateSubKey("Drive")
            /// reopens the same key rather than creating a new one.
            /// </summary>
            public void restoreDriveCM()
            {
                // +File_Drive
                try
                {
                    Registry.ClassesRoot.CreateSubKey("Drive").SetValue("", "Drive");
                    var value = new byte[4] { 210, 1, 0, 0 };
                    Registry.ClassesRoot.CreateSubKey("Drive").SetValue("EditFlags", value, RegistryValueKind.Binary);
                    Registry.ClassesRoot.CreateSubKey("Drive").SetValue("InfoTip", "prop:System.FreeSpace;System.Capacity");
                    Registry.ClassesRoot.CreateSubKey("Drive").SetValue("PreviewDetails", "prop:*System.PercentFull;System.FreeSpace;System.Capacity;System.Volume.FileSystem");
                    Registry.ClassesRoot.CreateSubKey("Drive").SetValue("PreviewTitle", "prop:System.ItemNameDisplay;System.ItemType");
                    Registry.ClassesRoot.CreateSubKey("Drive").SetValue("TileInfo", "prop:*System.PercentFull;System.Computer.DecoratedFreeSpace;System.Volume.FileSystem");
                    Registry.ClassesRoot.CreateSubKey("Drive\\DefaultIcon").SetValue("", "%SystemRoot%\\System32\\shell32.dll,8", RegistryValueKind.ExpandString);
                    Registry.ClassesRoot.CreateSubKey("Drive\\shell").SetValue("", "none");
                    Registry.ClassesRoot.CreateSubKey("Drive\\shell\\cmd").SetValue("", "@shell32.dll,-8506");
                    Registry.ClassesRoot.CreateSubKey("Drive\\shell\\cmd").SetValue("Extended", "");
                    Registry.ClassesRoot.CreateSubKey("Drive\\shell\\cmd").SetValue("NoWorkingDirectory", "");
                    Registry.ClassesRoot.CreateSubKey("Drive\\shell\\cmd\\command").SetValue("", "cmd.exe /s /k pushd \"%V\"");
                    Registry.ClassesRoot.CreateSubKey("Drive\\shell\\find").SetValue("SuppressionPolicy", 128);
                    Registry.ClassesRoot.CreateSubKey("Drive\\shell\\find\\command").SetValue("", "%SystemRoot%\\Explorer.exe", RegistryValueKind.ExpandString);
                    Registry.ClassesRoot.CreateSubKey("Drive\\shell\\find\\ddeexec").SetValue("", "[FindFolder(\"%l\", %I)]");
                    Registry.ClassesRoot.CreateSubKey("Drive\\shell\\find\\ddeexec").SetValue("NoActivateHandler", "");
                    Registry.ClassesRoot.CreateSubKey("Drive\\shell\\find\\ddeexec\\application").SetValue("", "Folders");
                    Registry.ClassesRoot.CreateSubKey("Drive\\shell\\find\\ddeexec\\topic").SetValue("", "AppProperties");
                    Registry.ClassesRoot.CreateSubKey("Drive\\shellex\\ContextMenuHandlers\\{59099400-57FF-11CE-BD94-0020AF85B590}");
                    Registry.ClassesRoot.CreateSubKey("Drive\\shellex\\ContextMenuHandlers\\{596AB062-B4D2-4215-9F74-E9109B0A8153}");
                    Registry.ClassesRoot.CreateSubKey("Drive\\shellex\\ContextMenuHandlers\\{D6791A63-E7E2-4fee-BF52-5DED8E86E9B8}").SetValue("{D6791A63-E7E2-4fee-BF52-5DED8E86E9B8}", "Portable Devices Menu");
                    Registry.ClassesRoot.CreateSubKey("Drive\\shellex\\ContextMenuHandlers\\{fbeb8a05-beee-4442-804e-409d6c4515e9}");
                    Registry.ClassesRoot.CreateSubKey("Drive\\shellex\\ContextMenuHandlers\\Sharing").SetValue("", "{f81e9010-6ea4-11ce-a7ff-00aa003ca9f6}");
                    // The int 32 is stored as a DWORD named DriveMask on the FolderExtensions key.
                    Registry.ClassesRoot.CreateSubKey("Drive\\shellex\\FolderExtensions\\{fbeb8a05-beee-4442-804e-409d6c4515e9}").SetValue("DriveMask", 32);
                    Registry.ClassesRoot.CreateSubKey("Drive\\shellex\\PropertySheetHandlers\\{1F2E5C40-9550-11CE-99D2-00AA006E086C}");
                    Registry.ClassesRoot.CreateSubKey("Drive\\shellex\\PropertySheetHandlers\\{4a7ded0a-ad25-11d0-98a8-0800361b1103}");
                    Registry.ClassesRoot.CreateSubKey("Drive\\shellex\\PropertySheetHandlers\\{596AB062-B4D2-4215-9F74-E9109B0A8153}");
                    Registry.ClassesRoot.CreateSubKey("Drive\\shellex\\PropertySheetHandlers\\{7988B573-EC89-11cf-9C00-00AA00A14F56}");
                    Registry.ClassesRoot.CreateSubKey("Drive\\shellex\\PropertySheetHandlers\\{BB6B2374-3D79-41DB-87F4-896C91846510}");
                    Registry.ClassesRoot.CreateSubKey("Drive\\shellex\\PropertySheetHandlers\\{ECCDF543-45CC-11CE-B9BF-0080C87CDBA6}");
                    Registry.ClassesRoot.CreateSubKey("Drive\\shellex\\PropertySheetHandlers\\{ef43ecfe-2ab9-4632-bf21-58909dd177f0}");
                    Registry.ClassesRoot.CreateSubKey("Drive\\shellex\\PropertySheetHandlers\\{fbeb8a05-beee-4442-804e-409d6c4515e9}");
                    Registry.ClassesRoot.CreateSubKey("Drive\\shellex\\PropertySheetHandlers\\Sharing").SetValue("", "{f81e9010-6ea4-11ce-a7ff-00aa003ca9f6}");
                }
                catch (Exception ex)
                {
                }
            }
            /// <summary>
            /// Rewrites the Folder class's keys, including its explore and open verbs. Its ShellNew
            /// block writes the same values as the first block of restoreShellNewCM, so either
            /// method restores those Folder entries.
            /// </summary>
            public void restoreFolderCM()
            {
                // +File_Folder
                try
                {
                    Registry.ClassesRoot.CreateSubKey("Folder").SetValue("", "Folder");
                    var value = new byte[4] { 210, 3, 0, 0 };
                    Registry.ClassesRoot.CreateSubKey("Folder").SetValue("EditFlags", value, RegistryValueKind.Binary);
                    Registry.ClassesRoot.CreateSubKey("Folder").SetValue("FullDetails", "prop:System.PropGroup.Description;System.ItemNameDisplay;System.ItemType;System.Size");
                    // With RegistryValueKind.DWord the string "0" is converted to the number 0, so
                    // the value is stored as a DWORD, not as text.
                    Registry.ClassesRoot.CreateSubKey("Folder").SetValue("ThumbnailCutoff", "0", RegistryValueKind.DWord);
                    Registry.ClassesRoot.CreateSubKey("Folder").SetValue("TileInfo", "prop:System.Title;System.PropGroup.Description;System.ItemType");
                    Registry.ClassesRoot.CreateSubKey("Folder\\DefaultIcon").SetValue("", "%SystemRoot%\\System32\\shell32.dll,3", RegistryValueKind.ExpandString);
                    Registry.ClassesRoot.CreateSubKey("Folder\\shell\\explore").SetValue("BrowserFlags", 34, RegistryValueKind.DWord);
                    Registry.ClassesRoot.CreateSubKey("Folder\\shell\\explore").SetValue("ExplorerFlags", 33, RegistryValueKind.DWord);
                    Registry.ClassesRoot.CreateSubKey("Folder\\shell\\explore").SetValue("MultiSelectModel", "Document");
                    Registry.ClassesRoot.CreateSubKey("Folder\\shell\\explore\\command").SetValue("", "%SystemRoot%\\Explorer.exe /separate,/e,/idlist,%I,%L", RegistryValueKind.ExpandString);
                    // Each verb gets both a command line and a DelegateExecute CLSID, written to
                    // the same command key.
                    Registry.ClassesRoot.CreateSubKey("Folder\\shell\\explore\\command").SetValue("DelegateExecute", "{11dbb47c-a525-400b-9e80-a54615a090c0}");
                    Registry.ClassesRoot.CreateSubKey("Folder\\shell\\open").SetValue("BrowserFlags", 16, RegistryValueKind.DWord);
                    Registry.ClassesRoot.CreateSubKey("Folder\\shell\\open").SetValue("ExplorerFlags", 18, RegistryValueKind.DWord);
                    Registry.ClassesRoot.CreateSubKey("Folder\\shell\\open").SetValue("MultiSelectModel", "Document");
                    Registry.ClassesRoot.CreateSubKey("Folder\\shell\\open\\command").SetValue("", "%SystemRoot%\\Explorer.exe /separate,/idlist,%I,%L", RegistryValueKind.ExpandString);
                    Registry.ClassesRoot.CreateSubKey("Folder\\shell\\open\\command").SetValue("DelegateExecute", "{11dbb47c-a525-400b-9e80-a54615a090c0}");
                    Registry.ClassesRoot.CreateSubKey("Folder\\shellex\\ContextMenuHandlers\\BriefcaseMenu").SetValue("", "{85BBD920-42A0-1069-A2E4-08002B30309D}");
                    Registry.ClassesRoot.CreateSubKey("Folder\\shellex\\ContextMenuHandlers\\Offline Files").SetValue("", "{474C98EE-CF3D-41f5-80E3-4AAB0AB04301}");
                    Registry.ClassesRoot.CreateSubKey("Folder\\shellex\\DragDropHandlers\\{BD472F60-27FA-11cf-B8B4-444553540000}");
                    Registry.ClassesRoot.CreateSubKey("Folder\\shellex\\PropertySheetHandlers\\BriefcasePage").SetValue("", "{85BBD920-42A0-1069-A2E4-08002B30309D}");
                    Registry.ClassesRoot.CreateSubKey("Folder\\shellex\\PropertySheetHandlers\\Offline Files").SetValue("", "{7EFA68C6-086B-43e1-A2D2-55A113531240}");
                    Registry.ClassesRoot.CreateSubKey("Folder\\ShellNew").SetValue("Directory", "");
                    Registry.ClassesRoot.CreateSubKey("Folder\\ShellNew").SetValue("IconPath", "%SystemRoot%\\system32\\shell32.dll,3", RegistryValueKind.ExpandString);
                    Registry.ClassesRoot.CreateSubKey("Folder\\ShellNew").SetValue("ItemName", "@shell32.dll,-30396");
                    Registry.ClassesRoot.CreateSubKey("Folder\\ShellNew").SetValue("MenuText", "@shell32.dll,-30317");
                    Registry.ClassesRoot.CreateSubKey("Folder\\ShellNew").SetValue("NonLFNFileSpec", "@shell32.dll,-30319");
                    Registry.ClassesRoot.CreateSubKey("Folder\\ShellNew\\Config").SetValue("AllDrives", "");
                    Registry.ClassesRoot.CreateSubKey("Folder\\ShellNew\\Config").SetValue("IsFolder", "");
                    Registry.ClassesRoot.CreateSubKey("Folder\\ShellNew\\Config").SetValue("NoExtension", "");
                }
                catch (Exception ex)
                {
                }
            }

            /// <summary>
            /// Re-adds the Send To handler under the all-objects class, then starts regsvr32
            /// silently (/s) with /i against the named DLL. Process.Start returns without waiting,
            /// so a registration failure happens in the other process and is not seen here. It
            /// throws only if regsvr32 itself cannot be started.
            /// </summary>
            public void restoreSendToCM()
            {
                // +File_SendTo
                try
                {
                    Registry.ClassesRoot.CreateSubKey("AllFilesystemObjects\\shellex\\ContextMenuHandlers\\Send To").SetValue("", "{7BA4C740-9E81-11CF-99D3-00AA004AE837}");
                    Process.Start("regsvr32", "/s /i shdoc401.dll");
                }
                catch (Exception ex)
                {
                }
            }

            /// <summary>
            /// Restores New-menu entries for several types, each in its own try, so a failure on
            /// one type does not stop the rest. The empty NullFile values written for .lnk, .bmp
            /// and .txt are what GetShellNew's NullFile branch recognises.
            /// </summary>
            public void restoreShellNewCM()
            {
                // +File_ShellNew
                try
                {
                    Registry.ClassesRoot.CreateSubKey("Folder\\ShellNew").SetValue("Directory", "");
                    Registry.ClassesRoot.CreateSubKey("Folder\\ShellNew").SetValue("IconPath", "%SystemRoot%\\system32\\shell32.dll,3", RegistryValueKind.ExpandString);
                    Registry.ClassesRoot.CreateSubKey("Folder\\ShellNew").SetValue("ItemName", "@shell32.dll,-30396");
                    Registry.ClassesRoot.CreateSubKey("Folder\\ShellNew").SetValue("MenuText", "@shell32.dll,-30317");
                    Registry.ClassesRoot.CreateSubKey("Folder\\ShellNew").SetValue("NonLFNFileSpec", "@shell32.dll,-30319");
                    Registry.ClassesRoot.CreateSubKey("Folder\\ShellNew\\Config").SetValue("AllDrives", "");
                    Registry.ClassesRoot.CreateSubKey("Folder\\ShellNew\\Config").SetValue("IsFolder", "");
                    Registry.ClassesRoot.CreateSubKey("Folder\\ShellNew\\Config").SetValue("NoExtension", "");
                }
                catch (Exception ex)
                {
                }

                try
                {
                    Registry.ClassesRoot.CreateSubKey(".lnk\\ShellNew").SetValue("Handler", "{ceefea1b-3e29-4ef1-b34c-fec79c4f70af}");
                    Registry.ClassesRoot.CreateSubKey(".lnk\\ShellNew").SetValue("IconPath", "%SystemRoot%\\system32\\shell32.dll,-16769", RegistryValueKind.ExpandString);
                    Registry.ClassesRoot.CreateSubKey(".lnk\\ShellNew").SetValue("ItemName", "@shell32.dll,-30397");
                    Registry.ClassesRoot.CreateSubKey(".lnk\\ShellNew").SetValue("MenuText", "@shell32.dll,-30318");
                    Registry.ClassesRoot.CreateSubKey(".lnk\\ShellNew").SetValue("NullFile", "");
                    Registry.ClassesRoot.CreateSubKey(".lnk\\ShellNew\\Config").SetValue("DontRename", "");
                }
                catch (Exception ex)
                {
                }

                try
                {
                    // The verbatim strings keep the embedded quotes, so the stored command reads
                    // "<path>\Wab.exe"/CreateContact "%1". GetShellNew matches the lowercase value
                    // name "command" without regard to case.
                    Registry.ClassesRoot.CreateSubKey(".contact\\ShellNew").SetValue("command", @"""%programFiles%\Windows Mail\Wab.exe""/CreateContact ""%1""", RegistryValueKind.ExpandString);
                    Registry.ClassesRoot.CreateSubKey(".contact\\ShellNew").SetValue("iconpath", "%ProgramFiles%\\Windows Mail\\wab.exe,1", RegistryValueKind.ExpandString) ;
                    Registry.ClassesRoot.CreateSubKey(".contact\\ShellNew").SetValue("MenuText", @"@%CommonProgramFiles%\system\wab32res.dll,-10203", RegistryValueKind.ExpandString) ;
                }
                catch (Exception ex)
                {
                }

                try
                {
                    // This key is nested one level deeper, under .jnt\jntfile, rather than
                    // directly under the extension key as the other types are.
                    Registry.ClassesRoot.CreateSubKey(".jnt\\jntfile\\ShellNew").SetValue("Command", @"""%ProgramFiles%\Windows Journal\Journal.exe"" /n 0", RegistryValueKind.ExpandString) ;
                    Registry.ClassesRoot.CreateSubKey(".jnt\\jntfile\\ShellNew").SetValue("FileName", "journal.jnt");
                    Registry.ClassesRoot.CreateSubKey(".jnt\\jntfile\\ShellNew").SetValue("ItemName", @"@""%ProgramFiles%\Windows Journal\Journal.exe"",-3079", RegistryValueKind.ExpandString) ;
                }
                catch (Exception ex)
                {
                }

                try
                {
                    // The empty Directory value and the Config flags are written the same way as
                    // for Folder\ShellNew above.
                    Registry.ClassesRoot.CreateSubKey("Briefcase\\ShellNew").SetValue("Directory", "");
                    Registry.ClassesRoot.CreateSubKey("Briefcase\\ShellNew").SetValue("Handler", "{85BBD920-42A0-1069-A2E4-08002B30309D}");
                    Registry.ClassesRoot.CreateSubKey("Briefcase\\ShellNew").SetValue("IconPath", "%SystemRoot%\\system32\\syncui.dll,0", RegistryValueKind.ExpandString);
                    Registry.ClassesRoot.CreateSubKey("Briefcase\\ShellNew").SetValue("ItemName", @"@%SystemRoot%\system32\shell32.dll,-6493", RegistryValueKind.ExpandString) ;
                    Registry.ClassesRoot.CreateSubKey("Briefcase\\ShellNew\\Config").SetValue("IsFolder", "");
                    Registry.ClassesRoot.CreateSubKey("Briefcase\\ShellNew\\Config").SetValue("NoExtension", "");
                }
                catch (Exception ex)
                {
                }

                try
                {
                    Registry.ClassesRoot.CreateSubKey(".bmp\\ShellNew").SetValue("ItemName", "@%systemroot%\\system32\\mspaint.exe,-59414");
                    Registry.ClassesRoot.CreateSubKey(".bmp\\ShellNew").SetValue("NullFile", "");
                }
                catch (Exception ex)
                {
                }

                try
                {
                    Registry.ClassesRoot.CreateSubKey(".txt\\ShellNew").SetValue("ItemName", "@%SystemRoot%\\system32\\notepad.exe,-470");
                    Registry.ClassesRoot.CreateSubKey(".txt\\ShellNew").SetValue("NullFile", "");
                }
                catch (Exception ex)
                {
                }
            }

            /// <summary>
            /// Restores entries on the "*" class, which applies to all files. The OpenWithList
            /// subkeys are created empty, because their names are the list entries. A single try
            /// means the first failing write stops the rest.
            /// </summary>
            public void restoreSysFileCM()
            {
                // +File_SystemFileAssociations
                try
                {
                    Registry.ClassesRoot.CreateSubKey("*\\OpenWithList\\Excel.exe");
                    Registry.ClassesRoot.CreateSubKey("*\\OpenWithList\\IExplore.exe");
                    Registry.ClassesRoot.CreateSubKey("*\\OpenWithList\\MSPaint.exe");
                    Registry.ClassesRoot.CreateSubKey("*\\OpenWithList\\Notepad.exe");
                    Registry.ClassesRoot.CreateSubKey("*\\OpenWithList\\Winword.exe");
                    Registry.ClassesRoot.CreateSubKey("*\\OpenWithList\\WordPad.exe");
                    Registry.ClassesRoot.CreateSubKey("*\\shell\\removeproperties").SetValue("ProgrammaticAccessOnly", "Apartment");
                    Registry.ClassesRoot.CreateSubKey("*\\shell\\removeproperties\\DropTarget").SetValue("CLSID", "{09a28848-0e97-4cef-b950-cea037161155}");
                    Registry.ClassesRoot.CreateSubKey("*\\shellex\\ContextMenuHandlers\\{a2a9545d-a0c2-42b4-9708-a0b2badd77c8}").SetValue("", "Start Menu Pin");
                    Registry.ClassesRoot.CreateSubKey("*\\shellex\\ContextMenuHandlers\\BriefcaseMenu").SetValue("", "{85BBD920-42A0-1069-A2E4-08002B30309D}");
                    Registry.ClassesRoot.CreateSubKey("*\\shellex\\ContextMenuHandlers\\Open With").SetValue("", "{09799AFB-AD67-11d1-ABCD-00C04FC30936}");
                    Registry.ClassesRoot.CreateSubKey("*\\shellex\\ContextMenuHandlers\\Open With EncryptionMenu").SetValue("", "{A470F8CF-A1E8-4f65-8335-227475AA5C46}");
                    Registry.ClassesRoot.CreateSubKey("*\\shellex\\PropertySheetHandlers\\{1F2E5C40-9550-11CE-99D2-00AA006E086C}");
                    Registry.ClassesRoot.CreateSubKey("*\\shellex\\PropertySheetHandlers\\{3EA48300-8CF6-101B-84FB-666CCB9BCD32}").SetValue("", "OLE DocFile Property Page");
                    Registry.ClassesRoot.CreateSubKey("*\\shellex\\PropertySheetHandlers\\{883373C3-BF89-11D1-BE35-080036B11A03}").SetValue("", "Summary Properties Page");
                    Registry.ClassesRoot.CreateSubKey("*\\shellex\\PropertySheetHandlers\\BriefcasePage").SetValue("", "{85BBD920-42A0-1069-A2E4-08002B30309D}");
                    Registry.ClassesRoot.CreateSubKey("*\\shellex\\PropertySheetHandlers\\CryptoSignMenu").SetValue("", "{7444C719-39BF-11D1-8CD9-00C04FC29D45}");
                }
                catch (Exception ex)
                {
                }
            }

            /// <summary>
            /// Tests whether any entry of arrName occurs inside value, ignoring case. Environment
            /// variables in value are expanded first, but not those in the entries. For example,
            /// "%SystemRoot%\System32\x.dll" expands to a full path containing "x.dll", so an entry
            /// "X.DLL" matches. A null or empty value returns false, and a null arrName throws into
            /// the caller's catch.
            /// </summary>
            private bool valueInArr(string[] arrName, string value)
            {
                if (string.IsNullOrEmpty(value))
                    return false;
                value = Environment.ExpandEnvironmentVariables(value);
                var lastIndex = arrName.Length - 1;
                var index = 0;
                while (index <= lastIndex)
                {
                    // Both sides are lowercased before the binary compare, which makes the match
                    // case-insensitive. InStr returns the 1-based position, or 0 when the entry is
                    // not found.
                    if (Strings.InStr(value.ToLower(), arrName[index].ToLower(), Microsoft.VisualBasic.CompareMethod.Binary) > 0)
                        return true;
                    index = index + 1;
                }
                return false;
            }

            /// <summary>
            /// The getter reports only the Reg verb, not UnReg. It returns false when
            /// dllfile\shell\Reg is missing, and true when the key exists and also when opening it
            /// throws, because the catch falls through to return true.
            /// </summary>
            public bool RegistryDll
            {
                get
                {
                    try
                    {
                        if (Registry.ClassesRoot.OpenSubKey("dllfile\\shell\\Reg") == null)
                            return false;
                    }
                    catch (Exception ex)
                    {
                    }
                    return true;
                }

                set
                {
                    // Adds both Register and UnRegister verbs. %1 is the selected file passed to
                    // regsvr32, quoted so that a path with spaces stays one argument.
                    if (value)
                    {
                        try
                        {
                            Registry.ClassesRoot.CreateSubKey("dllfile\\shell\\Reg").SetValue("", "Register DLL");
                            Registry.ClassesRoot.CreateSubKey("dllfile\\shell\\Reg\\Command").SetValue("", "regsvr32 \"%1\"");
                            Registry.ClassesRoot.CreateSubKey("dllfile\\shell\\UnReg").SetValue("", "UnRegister DLL ");
                            Registry.ClassesRoot.CreateSubKey("dllfile\\shell\\UnReg\\Command").SetValue("", "regsvr32 /u \"%1\"");
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    else
                    {
                        try
                        {
                            // Disabling deletes all of dllfile\shell, so any other verbs
                            // registered for DLL files are removed along with Reg and UnReg.
                            // Errors, including a missing key, are ignored.
                            Registry.ClassesRoot.DeleteSubKeyTree("dllfile\\shell");
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }

            /// <summary>
            /// Mirrors RegistryDll for the ocxfile class. The getter gives true when the Reg verb
            /// exists or when opening it throws, and false only when the key is missing.
            /// </summary>
            public bool RegistryOcx
            {
                get
                {
                    try
                    {
                        if (Registry.ClassesRoot.OpenSubKey("ocxfile\\shell\\Reg") == null)
                            return false;
                    }
                    catch (Exception ex)
                    {
                    }
                    return true;
                }

                set
                {
                    if (value)
                    {
                        try
                        {
                            // Adds both Register and UnRegister verbs. The quoted %1 passes the
                            // selected file to regsvr32 as one argument.
                            Registry.ClassesRoot.CreateSubKey("ocxfile\\shell\\Reg").SetValue("", "Register OCX");
                            Registry.ClassesRoot.CreateSubKey("ocxfile\\shell\\Reg\\Command").SetValue("", "regsvr32 \"%1\"");
                            Registry.ClassesRoot.CreateSubKey("ocxfile\\shell\\UnReg").SetValue("", "UnRegister OCX");
                            Registry.ClassesRoot.CreateSubKey("ocxfile\\shell\\UnReg\\Command").SetValue("", "regsvr32 /u \"%1\"");
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    else
                    {
                        try
                        {
                            // Removes the whole ocxfile\shell key, including any other verbs under
                            // it. A missing key throws, and the exception is ignored.
                            Registry.ClassesRoot.DeleteSubKeyTree("ocxfile\\shell");
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }
        }
    }
}
