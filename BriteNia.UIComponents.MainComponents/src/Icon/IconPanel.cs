/*
 * Lists shell icons (desktop items, drive types, folders, network and other system entries) as
 * rows of a ListView and lets the user change, rename, reset and save them. Initialize shows a
 * wait form while loadIcons runs getDesktopIcon, which calls initListView once per entry; each row
 * reads its current name and icon through Module2 and keeps its data in ten sub-items matching the
 * ten columns. Change, Rename and Default edit the selected row and mark it in the Changed column,
 * and Apply and Save passes only marked rows to Module2, then offers a logoff. The toolbar and the
 * context menu share the same handlers, and the image list only grows, with each row pointing at
 * its newest image.
 */
using System;
using System.Windows.Forms;
using BriteNia.UIComponents.Controls;
using BriteNia.UIComponents.Utils;
using Localizator;
using Utils;
using Tweaks.Tools;
using Tweaks;

namespace BriteNia.UIComponents.MainComponents.Tools.Icon
{
    public partial class IconPanel : DPanel, IInitializable
    {
        /// <summary>
        /// Built in loadIcons and attached to livDesktop; null until Initialize has run it.
        /// </summary>
        private ContextMenuStrip contextmenu;

        #region construct
        public IconPanel()
        {
            // Must come first: every control touched below is created by InitializeComponent.
            InitializeComponent();

            barAndDockingController1.LookAndFeel.SkinName = "Office 2010 Silver";

            // Turns off the bar manager's customization UI and full-menu display, so the toolbar
            // keeps the five buttons set up in the designer.
            barManager1.AllowQuickCustomization = false;
            barManager1.AllowCustomization = false;
            barManager1.ShowFullMenus = false;

            // Glyphs come from BitmapManager by resource key; loadIcons uses three of the same
            // keys for the context menu, so toolbar and menu look alike.
            barButtonItem2.Glyph = BitmapManager.GetImage("app.ok-blue.png");
            barButtonItem3.Glyph = BitmapManager.GetImage("app.file-text.png");
            barButtonItem4.Glyph = BitmapManager.GetImage("app.file.png");
            barButtonItem5.Glyph = BitmapManager.GetImage("app.folder-closed-blue.png");
            barButtonItem6.Glyph = BitmapManager.GetImage("app.ok-green.png");

            // Replaces the designer's fixed English captions with the SG.Tr results.
            ApplyLocalzation();
        }

        private bool isInitialized;
        #endregion

        /// <summary>
        /// Called once from the constructor; each caption is looked up with its numeric id, and the
        /// same id is reused where a text appears twice (bar name and bar text).
        /// </summary>
        public void ApplyLocalzation()
        {
            bar1.BarName = SG.Tr("Tools", 1081);
            bar1.Text = SG.Tr("Tools", 1081);

            barButtonItem2.Caption = SG.Tr("Change", 1565);
            barButtonItem3.Caption = SG.Tr("Rename", 1563);
            barButtonItem4.Caption = SG.Tr("Default", 1566);
            barButtonItem5.Caption = SG.Tr("Default All", 1567);
            barButtonItem6.Caption = SG.Tr("Apply and Save", 1568);

            bar2.BarName = SG.Tr("Main menu", 1252);
            bar2.Text = SG.Tr("Main menu", 1252);

            barButtonItem1.Caption = SG.Tr("System Icons", 1607);
        }

        /// <summary>
        /// Until this runs the list is empty, and the toolbar actions on a selected row change
        /// nothing.
        /// </summary>
        public void Initialize()
        {
            // Loading runs through loadIcons while the wait form shows this message.
            WaitForm.StartInMain(SG.Tr("Loading Icons...", 1564), loadIcons);
        }

        /// <summary>
        /// Context-menu handlers forward to the toolbar handlers. The cast yields null for a menu
        /// click's plain EventArgs, and none of the bar handlers read e.
        /// </summary>
        private void applyAndSave_onClick(object sender, EventArgs e)
        {
            barButtonItem6_ItemClick(sender, e as DevExpress.XtraBars.ItemClickEventArgs);
        }

        private void defaultAll_onClick(object sender, EventArgs e)
        {
            barButtonItem5_ItemClick(sender, e as DevExpress.XtraBars.ItemClickEventArgs);
        }

        private void default_onClick(object sender, EventArgs e)
        {
            barButtonItem4_ItemClick(sender, e as DevExpress.XtraBars.ItemClickEventArgs);
        }

        private void rename_onClick(object sender, EventArgs e)
        {
            barButtonItem3_ItemClick(sender, e as DevExpress.XtraBars.ItemClickEventArgs);
        }

        private void change_onClick(object sender, EventArgs e)
        {
            barButtonItem2_ItemClick(sender, e as DevExpress.XtraBars.ItemClickEventArgs);
        }

        //获取桌面图标
        void getDesktopIcon()
        {
            //桌面
            initListView(livDesktop, ilDesktop, SG.Tr("Desktop", 1153), "", "34", @"Shell32.dll", "34", "", "false");

            //我的电脑 (MyComputer)
            initListView(livDesktop, ilDesktop, SG.Tr("Computer", 1569), "{20D04FE0-3AEA-1069-A2D8-08002B30309D}", "", @"%SystemRoot%\System32\imageres.dll", "-109", "", "false");

            //IE
            initListView(livDesktop, ilDesktop, SG.Tr("Internet Explorer", 1115), "{871C5380-42A0-1069-A2EA-08002B30309D}", "", @"%SystemRoot%\System32\ieframe.dll", "-190", "", "false");

            //“个人”文件夹
            initListView(livDesktop, ilDesktop, SG.Tr("User Files", 1570), "{59031a47-3f72-44a7-89c5-5595fe6b30ee}", "", @"%SystemRoot%\System32\imageres.dll", "-123", "", "false");

            //网上邻居 (MyNetWork)
            initListView(livDesktop, ilDesktop, SG.Tr("Network", 1109), "{F02C1A0D-BE21-4350-88B0-7367FC96EF3C}", "", @"%SystemRoot%\System32\NetworkExplorer.dll", "0", "", "false");

            //回收站(空) (RecycleBin)
            initListView(livDesktop, ilDesktop, SG.Tr("Recycle Bin", 1571), "{645FF040-5081-101B-9F08-00AA002F954E}", "", @"%SystemRoot%\System32\imageres.dll", "-55", SG.Tr("Empty", 1602), "false");

            //回收站(满)
            initListView(livDesktop, ilDesktop, SG.Tr("Recycle Bin", 1571), "{645FF040-5081-101B-9F08-00AA002F954E}", "", @"%SystemRoot%\System32\imageres.dll", "-54", SG.Tr("Full", 1604), "false");
            // Pumps pending window messages between batches of rows so the window keeps painting
            // while icons are extracted.
            Application.DoEvents();

            //3.5软驱
            initListView(livDesktop, ilDesktop, SG.Tr("Floppy(3.5 Inch)", 1572), "", "6", @"%SystemRoot%\System32\imageres.dll", "22", "", "false");

            //硬盘
            initListView(livDesktop, ilDesktop, SG.Tr("Hard Disk", 1573), "", "8", @"%SystemRoot%\System32\imageres.dll", "26", "", "false");

            //光驱
            initListView(livDesktop, ilDesktop, SG.Tr("CD/DVD-ROM", 1574), "", "11", @"%SystemRoot%\System32\imageres.dll", "31", "", "false");

            //AudioCD
            initListView(livDesktop, ilDesktop, SG.Tr("Audio CD", 1575), "", "40", @"shell32.dll", "40", "", "false");

            //可移动磁盘
            initListView(livDesktop, ilDesktop, SG.Tr("Removable Disk Drive", 1576), "", "7", @"shell32.dll", "7", "", "false");

            //网络共享
            initListView(livDesktop, ilDesktop, SG.Tr("Network Drive", 1577), "", "9", @"%SystemRoot%\System32\imageres.dll", "27", "", "false");

            //网络共享(脱机状态)
            initListView(livDesktop, ilDesktop, SG.Tr("Network Drive(offline)", 1578), "", "10", @"%SystemRoot%\System32\imageres.dll", "25", "", "false");

            //内存盘
            initListView(livDesktop, ilDesktop, SG.Tr("RAM Drive", 1579), "", "12", @"%SystemRoot%\System32\imageres.dll", "28", "", "false");
            Application.DoEvents();

            //文件夹(关闭)
            initListView(livDesktop, ilDesktop, SG.Tr("Folder(Closed)", 1580), "", "3", @"%SystemRoot%\System32\imageres.dll", "2", "", "false");

            //文件夹(打开)
            initListView(livDesktop, ilDesktop, SG.Tr("Folder(Open)", 1581), "", "4", @"%SystemRoot%\System32\imageres.dll", "3", "", "false");

            //程序组
            initListView(livDesktop, ilDesktop, SG.Tr("Program Group", 1582), "", "36", @"%SystemRoot%\system32\shell32.dll", "36", "", "false");

            //文档
            initListView(livDesktop, ilDesktop, SG.Tr("Documents", 1583), "{450D8FBA-AD25-11D0-98A8-0800361B1103}", "", @"%SystemRoot%\system32\shell32.dll", "-235", "", "false");

            //控制面板
            initListView(livDesktop, ilDesktop, SG.Tr("Control Panel", 1123), "{5399E694-6CE5-4D6C-8FCE-1D8870FDCBA0}", "", @"%SystemRoot%\System32\imageres.dll", "-27", "", "false");

            //管理工具
            initListView(livDesktop, ilDesktop, SG.Tr("Administrative Tools", 1584), "{D20EA4E1-3957-11d2-A40B-0C5020524153}", "", @"%SystemRoot%\System32\imageres.dll", "-144", "", "false");

            //网络和拨号连接
            initListView(livDesktop, ilDesktop, SG.Tr("Network Connections", 1585), "{7007ACC7-3202-11D1-AAD2-00805FC1270E}", "", @"%SystemRoot%\system32\netshell.dll", "0", "", "false");

            //字体
            initListView(livDesktop, ilDesktop, SG.Tr("Fonts", 1586), "{D20EA4E1-3957-11d2-A40B-0C5020524152}", "", @"%SystemRoot%\System32\main.cpl", "9", "", "false");

            //扫描仪和照相机
            initListView(livDesktop, ilDesktop, SG.Tr("Scanner & Cameras", 1587), "{E211B736-43FD-11D1-9EFB-0000F8757FCD}", "", @"%SystemRoot%\System32\wiashext.dll", "0", "", "false");

            //打印机
            initListView(livDesktop, ilDesktop, SG.Tr("Printers", 1588), "{2227A280-3AEA-1069-A2DE-08002B30309D}", "", @"%SystemRoot%\System32\imageres.dll", "-26", "", "false");
            Application.DoEvents();

            //搜索
            initListView(livDesktop, ilDesktop, SG.Tr("Search", 1589), "{2559A1F0-21D7-11D4-BDAF-00C04F60B9F0}", "", @"%SystemRoot%\System32\imageres.dll", "-177", "", "false");

            //帮助和支持
            initListView(livDesktop, ilDesktop, SG.Tr("Help and Support", 1590), "{2559A1F1-21D7-11D4-BDAF-00C04F60B9F0}", "", @"%SystemRoot%\System32\imageres.dll", "-99", "", "false");

            //Windows安全
            initListView(livDesktop, ilDesktop, SG.Tr("Windows Security", 1591), "{2559A1F2-21D7-11D4-BDAF-00C04F60B9F0}", "", @"%SystemRoot%\System32\shell32.dll", "-48", "", "false");

            //运行
            initListView(livDesktop, ilDesktop, SG.Tr("Run...", 1592), "{2559A1F3-21D7-11D4-BDAF-00C04F60B9F0}", "", @"%SystemRoot%\System32\imageres.dll", "-100", "", "false");

            //Internet
            initListView(livDesktop, ilDesktop, SG.Tr("Internet", 1593), "{2559a1f4-21d7-11d4-bdaf-00c04f60b9f0}", "", @"%SystemRoot%\explorer.exe", "-253", "", "false");

            //电子邮件
            initListView(livDesktop, ilDesktop, SG.Tr("Email", 1594), "{2559A1F5-21D7-11D4-BDAF-00C04F60B9F0}", "", @"%SystemRoot%\explorer.exe", "-254", "", "false");

            //设置程序访问和默认值
            initListView(livDesktop, ilDesktop, SG.Tr("Set Program Access and Defaults", 1595), "{2559A1F7-21D7-11D4-BDAF-00C04F60B9F0}", "", @"%SystemRoot%\System32\imageres.dll", "-24", "", "false");
            Application.DoEvents();

            //网上邻居
            initListView(livDesktop, ilDesktop, SG.Tr("Network", 1109), "", "13", @"shell32.dll", "13", "", "false");

            //整个网络
            initListView(livDesktop, ilDesktop, SG.Tr("Network Service", 1596), "", "14", @"shell32.dll", "14", "", "false");

            //工作组
            initListView(livDesktop, ilDesktop, SG.Tr("Workgroup", 1597), "", "18", @"shell32.dll", "18", "", "false");

            //网络中的计算机
            initListView(livDesktop, ilDesktop, SG.Tr("Network Computer", 1598), "", "15", @"%SystemRoot%\System32\imageres.dll", "103", "", "false");

            //默认图标
            initListView(livDesktop, ilDesktop, SG.Tr("Default Icon", 1599), "", "0", @"%SystemRoot%\System32\imageres.dll", "1", "", "false");

            //共享资料
            initListView(livDesktop, ilDesktop, SG.Tr("Shared", 1600), "", "28", @"%SystemRoot%\System32\imageres.dll", "153", "", "false");

            //快捷方式箭头
            initListView(livDesktop, ilDesktop, SG.Tr("Shortcut Arrow", 1601), "", "29", @"%SystemRoot%\System32\imageres.dll", "152", "", "false");
            Application.DoEvents();

            // Selects the first row so the toolbar actions have a target right away; rows always
            // exist here because the calls above add them.
            livDesktop.Items[0].Selected = true;
        }

        /// <summary>
        /// Builds one row. Slots 0 to 9 of the sub-item array map to the columns: 0 shown name, 1
        /// class, 2 shell id, 3 and 4 the stored icon file and index (empty when none is stored), 5
        /// and 6 the default file and index, 7 the value name, 8 the changed flag as "true"/"false"
        /// text, 9 the default name.
        /// </summary>
        private static void initListView(ListView ListViewName, ImageList ilName, string defaultName, string className, string ShellID, string DefaultIconfile, string DefaultIconindex, string valueName, string changed)
        {
            System.Drawing.Icon ico;
            string[] strIconx = new string[10];
            string[] strIconInfox = new string[2];

            // A registry name for the class replaces the passed default name. A null result still
            // passes the != "" test, so the check below falls back to defaultName; an empty result
            // takes the else branch.
            if (className != "" && Module2.GetCUCLSIDName(className) != "")
            {
                strIconx[0] = Module2.GetCUCLSIDName(className);
                if (strIconx[0] == null)
                {
                    strIconx[0] = defaultName;
                }
            }
            else
            {
                strIconx[0] = defaultName;
            }

            // valueName tells the two recycle-bin rows apart: getDesktopIcon passes the same SG.Tr
            // results compared here, and the matching suffix is added to the shown name.
            if (valueName == SG.Tr("Empty", 1602))
            {
                strIconx[0] = strIconx[0] + SG.Tr("(Empty)", 1603);
            }
            else if (valueName == SG.Tr("Full", 1604))
            {
                strIconx[0] = strIconx[0] + SG.Tr("(Full)", 1605);
            }

            strIconx[1] = className;
            strIconx[2] = ShellID;
            strIconx[5] = DefaultIconfile;
            strIconx[6] = DefaultIconindex;
            strIconx[7] = valueName;
            strIconx[8] = "false";
            // Keeping the default name lets Rename, Default and saving compare against it later.
            strIconx[9] = defaultName;

            // A shell id wins over a class: for example the hard disk row, with class "" and shell
            // id "8", is read through getShellIconInfo.
            if (ShellID != "")
            {
                // The returned pair is used as [0] icon file and [1] icon index.
                strIconInfox = Module2.getShellIconInfo(ShellID);
            }
            else if (className != "")
            {
                strIconInfox = Module2.getCUCLSIDInfo(valueName, className);
            }

            // Null means nothing is stored for this entry, so columns 3 and 4 stay empty and the
            // row shows its default icon; the later Change and saving steps treat an empty column
            // 3 as "no stored icon".
            if (strIconInfox == null)
            {
                strIconx[3] = "";
                strIconx[4] = "";
            }
            else
            {
                strIconx[3] = strIconInfox[0];
                strIconx[4] = strIconInfox[1];
            }

            var item = new ListViewItem(strIconx);

            // The row shows the stored icon if there is one, else the default. Index text is
            // converted as it stands, so "-55" is passed as -55.
            if (strIconx[3] != "")
            {
                ico = IconHelper.ExtractIcons(strIconx[3],
                                                        Convert.ToInt32(strIconx[4]));
            }
            else
            {
                ico = IconHelper.ExtractIcons(DefaultIconfile,
                                                        Convert.ToInt32(DefaultIconindex));
            }
            // When extraction gives null, no image is added and the row is still listed without an
            // image index.
            if (ico != null)
            {
                ilName.Images.Add(ico);
                // The icon just appended is the last image, so its index is Count - 1.
                item.ImageIndex = ilName.Images.Count - 1;
            }
            ListViewName.Items.Add(item);
        }

        /// <summary>
        /// Change: opens the icon picker seeded with the row's current pair and, on a confirmed
        /// pick, stores the new pair and image. With no row selected, SelectedItems[0] throws and
        /// the empty catch ends the action with nothing changed; a non-numeric index text ends it
        /// the same way.
        /// </summary>
        private void barButtonItem2_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                ListView liv = GetCurrentLIV;
                ImageList imageList = GetCurrentImageList;
                // Columns 3 and 4 hold the stored pair; when they are empty the defaults in
                // columns 5 and 6 seed the picker.
                string iconFile = liv.SelectedItems[0].SubItems[3].Text;
                if (iconFile == "")
                {
                    iconFile = liv.SelectedItems[0].SubItems[5].Text;
                }
                string strIconIndex = liv.SelectedItems[0].SubItems[4].Text;
                if (strIconIndex == "")
                {
                    strIconIndex = liv.SelectedItems[0].SubItems[6].Text;
                }
                int iconIndex = System.Convert.ToInt32(strIconIndex);
                // The builder starts with the current path and has room for 500 characters, the
                // size passed to the picker, which writes the chosen path back into it.
                System.Text.StringBuilder iconPath = new System.Text.StringBuilder(iconFile, 500);
                int picked = IconHelper.PickIconDlg(Handle, iconPath, iconPath.Capacity,
                                               ref iconIndex);
                iconFile = iconPath.ToString();

                // A nonzero result is taken as a confirmed pick; otherwise the row stays as it
                // was.
                if (picked != 0)
                {
                    var icon = IconHelper.ExtractIcons(iconFile,
                        iconIndex);

                    // The pick is compared with the pair the row currently shows: the defaults
                    // when no icon is stored, else the stored pair. Example: defaults
                    // "imageres.dll", "-55" and a pick of index 3 differ, so the row is marked.
                    if (liv.SelectedItems[0].SubItems[3].Text == "")
                    {
                        if ((liv.SelectedItems[0].SubItems[5].Text != iconFile) |
                            (liv.SelectedItems[0].SubItems[6].Text != Convert.ToString(iconIndex)))
                        {
                            liv.SelectedItems[0].SubItems[8].Text = "true";
                        }
                    }
                    else
                    {
                        if ((liv.SelectedItems[0].SubItems[3].Text != iconFile) |
                            (liv.SelectedItems[0].SubItems[4].Text != Convert.ToString(iconIndex)))
                        {
                            liv.SelectedItems[0].SubItems[8].Text = "true";
                        }
                    }
                    // Also true when an earlier Rename set the flag, in which case the picked pair
                    // is written even if it matches.
                    if (liv.SelectedItems[0].SubItems[8].Text == "true")
                    {
                        liv.SelectedItems[0].SubItems[3].Text = iconFile;
                        liv.SelectedItems[0].SubItems[4].Text = Convert.ToString(iconIndex);
                        imageList.Images.Add(icon);
                        System.Windows.Forms.Application.DoEvents();
                        // The index is cleared and set again with messages pumped in between, so
                        // the row is drawn again with the new image.
                        liv.SelectedItems[0].ImageIndex = -1;
                        System.Windows.Forms.Application.DoEvents();
                        liv.SelectedItems[0].ImageIndex = imageList.Images.Count - 1;
                    }
                    // When the picked pair equals the defaults, the name is the default one (read as
                    // saveListView reads it) and no icon is stored, the flag is cleared and saving
                    // skips this row.
                    if ((liv.SelectedItems[0].SubItems[3].Text == liv.SelectedItems[0].SubItems[5].Text) &
                        (liv.SelectedItems[0].SubItems[4].Text == liv.SelectedItems[0].SubItems[6].Text) &
                        ((liv.SelectedItems[0].SubItems[7].Text == "" ? liv.SelectedItems[0].Text : liv.SelectedItems[0].Text.Split('(')[0]) == liv.SelectedItems[0].SubItems[9].Text) &&
                        ((liv.SelectedItems[0].SubItems[2].Text != "" ? Module2.getShellIconInfo(liv.SelectedItems[0].SubItems[2].Text) : Module2.getCUCLSIDInfo(liv.SelectedItems[0].SubItems[7].Text, liv.SelectedItems[0].SubItems[1].Text)) == null))
                    {
                        liv.SelectedItems[0].SubItems[8].Text = "false";
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// For each marked row, exactly one of save or delete runs for the icon and exactly one for
        /// the name, then the mark is cleared. Unmarked rows are skipped.
        /// </summary>
        private static void saveListView(ListView listViewName)
        {
            foreach (ListViewItem item in listViewName.Items)
            {
                if (item.SubItems[8].Text == "true")
                {
                    string strIconName;
                    // Rows with a value name carry a suffix, so only the text before the first '('
                    // is the name; for example "Trash(Full)" gives "Trash".
                    if (item.SubItems[7].Text != "")
                    {
                        strIconName = item.Text.Split('(')[0];
                    }
                    else
                    {
                        strIconName = item.Text;
                    }
                    // A stored icon file is written with its class, shell id, value name and
                    // index; an empty one (after Default) is deleted by the matching branch below.
                    if (item.SubItems[3].Text != "")
                    {
                        Module2.saveSystemIcon(strIconName, item.SubItems[1].Text, item.SubItems[2].Text, item.SubItems[7].Text, item.SubItems[3].Text, item.SubItems[4].Text);
                    }
                    // A name other than the default is saved by class; a name equal to the default
                    // has its entry deleted below.
                    if (strIconName != item.SubItems[9].Text)
                    {
                        Module2.SaveSystemIconName(item.SubItems[1].Text, strIconName);
                    }
                    if (item.SubItems[3].Text == "")
                    {
                        Module2.delSystemIcon(item.SubItems[1].Text, item.SubItems[2].Text, item.SubItems[7].Text);
                    }
                    if (strIconName == item.SubItems[9].Text)
                    {
                        Module2.DelSystemIconName(item.SubItems[1].Text);
                    }
                    // Clearing the flag means a second Apply and Save writes nothing for this row
                    // unless it is edited again.
                    item.SubItems[8].Text = "false";
                }
            }
        }

        /// <summary>
        /// Only stores the value in isInitialized.
        /// </summary>
        public bool IsInitialized
        {
            get
            {
                return isInitialized;
            }
            set
            {
                isInitialized = value;
            }
        }

        /// <summary>
        /// Both accessors always return the single list and image list; the handlers read them
        /// through these properties.
        /// </summary>
        private ListView GetCurrentLIV
        {
            get
            {
                return livDesktop;
            }
        }

        private ImageList GetCurrentImageList
        {
            get
            {
                return ilDesktop;
            }
        }

        /// <summary>
        /// Rename: edits the base name without any suffix in frmChangeName and applies it only when
        /// the dialog returns Yes. With no row selected, the empty catch ends it.
        /// </summary>
        private void barButtonItem3_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string strIconName;
            ListView liv = GetCurrentLIV;
            try
            {
                if (liv.SelectedItems[0].SubItems[7].Text == "")
                {
                    strIconName = liv.SelectedItems[0].Text;
                }
                else
                {
                    strIconName = liv.SelectedItems[0].Text.Split('(')[0];
                }
                frmChangeName frm = new frmChangeName();
                frm.txtName.Text = strIconName;
                if (frm.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
                {
                    if (liv.SelectedItems[0].SubItems[7].Text == "")
                    {
                        liv.SelectedItems[0].Text = frm.txtName.Text;
                    }
                    else
                    {
                        if (liv.SelectedItems[0].SubItems[7].Text == SG.Tr("Empty", 1602))
                        {
                            liv.SelectedItems[0].Text = frm.txtName.Text + SG.Tr("(Empty)", 1603);
                            // Rows 5 and 6 are the empty and full recycle-bin rows, added sixth
                            // and seventh in getDesktopIcon, so renaming either also renames its
                            // partner with the partner's own suffix. Both rows carry the same
                            // class string, the key SaveSystemIconName is given.
                            livDesktop.Items[6].Text = frm.txtName.Text + SG.Tr("(Full)", 1605);
                        }
                        else if (liv.SelectedItems[0].SubItems[7].Text == SG.Tr("Full", 1604))
                        {
                            liv.SelectedItems[0].Text = frm.txtName.Text + SG.Tr("(Full)", 1605);
                            livDesktop.Items[5].Text = frm.txtName.Text + SG.Tr("(Empty)", 1603);
                        }
                    }
                    // Only the selected row is marked; saving writes its name under the shared
                    // class.
                    liv.SelectedItems[0].SubItems[8].Text = "true";
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Acts on the selected row only; with none selected it does nothing.
        /// </summary>
        private void barButtonItem4_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Acts on the selected item; with none selected it does nothing.
            if (livDesktop.SelectedItems.Count > 0)
                RestoreDefaultIcon(livDesktop.SelectedItems[0], GetCurrentImageList);
        }

        /// <summary>
        /// Shows the default icon, clears the stored pair so saving deletes it, resets the name to
        /// the default name (column 9) and marks the row. Recycle-bin rows also reset their partner
        /// row, as Rename does. The mark is set even when the row already matched its defaults.
        /// </summary>
        private void RestoreDefaultIcon(ListViewItem mListViewItem, ImageList mImageList)
        {
            var ico = IconHelper.ExtractIcons(mListViewItem.SubItems[5].Text,
                Convert.ToInt32(mListViewItem.SubItems[6].Text));
            mImageList.Images.Add(ico);
            // The same clear-and-reset with message pumping as in Change, so the row is drawn
            // again.
            Application.DoEvents();
            mListViewItem.ImageIndex = -1;
            Application.DoEvents();
            mListViewItem.ImageIndex = mImageList.Images.Count - 1;
            mListViewItem.SubItems[3].Text = "";
            mListViewItem.SubItems[4].Text = "";
            if (mListViewItem.SubItems[7].Text == SG.Tr("Empty", 1602))
            {
                mListViewItem.Text = mListViewItem.SubItems[9].Text + SG.Tr("(Empty)", 1603);
                livDesktop.Items[6].Text = mListViewItem.SubItems[9].Text + SG.Tr("(Full)", 1605);
            }
            else if (mListViewItem.SubItems[7].Text == SG.Tr("Full", 1604))
            {
                mListViewItem.Text = mListViewItem.SubItems[9].Text + SG.Tr("(Full)", 1605);
                livDesktop.Items[5].Text = mListViewItem.SubItems[9].Text + SG.Tr("(Empty)", 1603);
            }
            else
            {
                mListViewItem.Text = mListViewItem.SubItems[9].Text;
            }
            mListViewItem.SubItems[8].Text = "true";
        }

        /// <summary>
        /// Default All: resets every row through RestoreDefaultIcon, so every row is marked and the
        /// next Apply and Save deletes every stored icon and name entry.
        /// </summary>
        private void barButtonItem5_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ListView liv = GetCurrentLIV;
            foreach (ListViewItem item in liv.Items)
            {
                RestoreDefaultIcon(item, GetCurrentImageList);
            }
        }

        /// <summary>
        /// Writes the marked rows first, then asks whether to log off; any answer other than Yes
        /// leaves the session running with the values already saved.
        /// </summary>
        private void barButtonItem6_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            saveListView(livDesktop);
            if (MessageForm.Question(SG.Tr(
                            "Do you want to logoff?\r\nIn order to be applied these changes require a logoff and logon.", 1606)) ==
                        System.Windows.Forms.DialogResult.Yes)
            {
                ExitWindows.Shutdown(ExitWindows.ShutdownMethod.LogOff);
            }
        }

        /// <summary>
        /// Runs getDesktopIcon again, which appends a second set of rows and images after the
        /// existing ones.
        /// </summary>
        private void barButtonItem7_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            getDesktopIcon();
        }

        /// <summary>
        /// Defers the file-type load to the timer's Tick.
        /// </summary>
        private void barButtonItem8_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Timer1.Enabled = true;
        }

        private void Timer1_Tick(object sender, EventArgs e)
        {
            // Disposing the timer on its first tick stops further ticks, so the work below runs
            // once.
            Timer1.Dispose();
            // The wait cursor is shown while Module5.GetFileType fills the same list and image
            // list.
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            Module5.GetFileType(livDesktop, ilDesktop);
            this.Cursor = System.Windows.Forms.Cursors.Default;

        }

        /// <summary>
        /// Runs inside the wait form from Initialize: rows are built first, then the context menu
        /// is attached to the list.
        /// </summary>
        private void loadIcons()
        {
            getDesktopIcon();

            contextmenu = new ContextMenuStrip();
            // Menu images are scaled to 24x24; Rename and Default All have no image.
            contextmenu.ImageScalingSize = new System.Drawing.Size(24, 24);
            // The five entries mirror the toolbar buttons, with the same SG.Tr ids, and forward to
            // the same handlers.
            contextmenu.Items.Add(SG.Tr("Change", 1565), BitmapManager.GetImage("app.ok-blue.png"), change_onClick);
            contextmenu.Items.Add(SG.Tr("Rename", 1563), null, rename_onClick);
            contextmenu.Items.Add(SG.Tr("Default", 1566), BitmapManager.GetImage("app.file.png"), default_onClick);
            contextmenu.Items.Add(SG.Tr("Default All", 1567), null, defaultAll_onClick);
            contextmenu.Items.Add(SG.Tr("Apply and Save", 1568), BitmapManager.GetImage("app.ok-green.png"), applyAndSave_onClick);
            livDesktop.ContextMenuStrip = contextmenu;
        }
    }
}
