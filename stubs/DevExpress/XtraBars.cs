// Stand-in for DevExpress.XtraBars, which no package registry serves: only the members that the Icons panel
// calls. Each bar is laid out as a WinForms ToolStrip in the top dock control, one button per link, showing the
// item's current Caption and Glyph; a click on a button raises the item's ItemClick.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle
    {
        Top
    }

    public enum BarLinkUserDefines
    {
        PaintStyle
    }

    public enum BarItemPaintStyle
    {
        CaptionGlyph
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>
    /// Empty here, whereas DevExpress's ItemClickEventArgs carries the clicked Item and Link, so
    /// handlers can only reach the item through sender.
    /// </summary>
    public class ItemClickEventArgs : EventArgs
    {
    }

    public class BarItem : Component
    {
        internal readonly ToolStripButton Button = new ToolStripButton { DisplayStyle = ToolStripItemDisplayStyle.ImageAndText };

        public BarItem()
        {
            Button.Click += delegate { if (ItemClick != null) ItemClick(this, new ItemClickEventArgs()); };
        }

        public event ItemClickEventHandler ItemClick;

        public string Caption
        {
            get { return Button.Text; }
            set { Button.Text = value; }
        }

        public Image Glyph
        {
            get { return Button.Image; }
            set { Button.Image = value; }
        }

        public int Id { get; set; }

        public string Name { get; set; }
    }

    public class BarButtonItem : BarItem
    {
    }

    public class LinkPersistInfo
    {
        /// <summary>
        /// Only the item is kept, whereas DevExpress applies the caption, group start, visibility,
        /// width, glyph and paint style given here to the link.
        /// </summary>
        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, string caption, bool beginGroup, bool visible, bool mostRecentlyUsed, int width, Image glyph, BarItemPaintStyle paintStyle)
        {
            Item = item;
        }

        public BarItem Item { get; private set; }
    }

    public class BarOptions
    {
        public bool MultiLine { get; set; }

        public bool UseWholeRow { get; set; }
    }

    public class Bar
    {
        internal readonly ToolStrip Strip = new ToolStrip { Dock = System.Windows.Forms.DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };

        public Bar()
        {
            LinksPersistInfo = new List<LinkPersistInfo>();
            OptionsBar = new BarOptions();
        }

        public string BarName { get; set; }

        public int DockCol { get; set; }

        public int DockRow { get; set; }

        public BarDockStyle DockStyle { get; set; }

        public List<LinkPersistInfo> LinksPersistInfo { get; private set; }

        public BarOptions OptionsBar { get; private set; }

        public string Text
        {
            get { return Strip.Text; }
            set { Strip.Text = value; }
        }
    }

    public class BarDockControl : Control
    {
    }

    public class BarLookAndFeel
    {
        public string SkinName { get; set; }

        public bool UseDefaultLookAndFeel { get; set; }
    }

    public class BarProperties
    {
        public bool AllowLinkLighting { get; set; }
    }

    public class BarAndDockingController : Component, ISupportInitialize
    {
        public BarAndDockingController(IContainer container)
        {
            container.Add(this);
            LookAndFeel = new BarLookAndFeel();
            PropertiesBar = new BarProperties();
        }

        /// <summary>
        /// The skin named here is ignored, whereas DevExpress paints the bars with that skin.
        /// </summary>
        public BarLookAndFeel LookAndFeel { get; private set; }

        public BarProperties PropertiesBar { get; private set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class BarManager : Component, ISupportInitialize
    {
        public BarManager(IContainer container)
        {
            container.Add(this);
            Bars = new List<Bar>();
            DockControls = new List<BarDockControl>();
            Items = new List<BarItem>();
        }

        public bool AllowCustomization { get; set; }

        public bool AllowQuickCustomization { get; set; }

        public List<Bar> Bars { get; private set; }

        public BarAndDockingController Controller { get; set; }

        /// <summary>
        /// Top, bottom, left and right, in the order that the designer adds them.
        /// </summary>
        public List<BarDockControl> DockControls { get; private set; }

        public Control Form { get; set; }

        public List<BarItem> Items { get; private set; }

        public Bar MainMenu { get; set; }

        public int MaxItemId { get; set; }

        public bool ShowFullMenus { get; set; }

        public void BeginInit()
        {
        }

        /// <summary>
        /// Docks the dock controls to their sides and fills the top one with the bars, the lowest DockRow uppermost.
        /// </summary>
        public void EndInit()
        {
            var sides = new[] { DockStyle.Top, DockStyle.Bottom, DockStyle.Left, DockStyle.Right };
            for (int i = 0; i < DockControls.Count && i < sides.Length; i++)
            {
                DockControls[i].Dock = sides[i];
                DockControls[i].Size = Size.Empty;
            }
            var top = DockControls[0];
            // Every bar goes into the top dock control, one bar per row, whatever its DockStyle or
            // DockCol, whereas DevExpress places bars by those settings.
            var bars = new List<Bar>(Bars);
            bars.Sort((a, b) => b.DockRow.CompareTo(a.DockRow));
            foreach (var bar in bars)
            {
                foreach (var link in bar.LinksPersistInfo)
                {
                    bar.Strip.Items.Add(link.Item.Button);
                }
                top.Controls.Add(bar.Strip);
                top.Height += bar.Strip.Height;
            }
        }
    }
}
