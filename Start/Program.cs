/*
 * Entry point that runs a window filled by the Icons panel as the main form and loads the panel's
 * content when the window first appears.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BriteNia.Base;
using BriteNia.UIComponents.MainComponents.Tools.Icon;

namespace BriteNia
{
    public static class Program
    {
        /// <summary>
        /// WinForms dialogs and the clipboard need a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(CreateMainWindow());
        }

        /// <summary>
        /// The main window: the Icons panel fills it and is initialized once, when the window is shown.
        /// </summary>
        public static Form CreateMainWindow()
        {
            var window = new Form { Text = Constants.ProgramFullName, ClientSize = new Size(818, 460) };
            var panel = new IconPanel { Dock = DockStyle.Fill };
            window.Controls.Add(panel);
            window.Shown += delegate
            {
                // The flag is set only after Initialize returns, so a throwing Initialize leaves
                // the panel marked uninitialized.
                if (!panel.IsInitialized)
                {
                    panel.Initialize();
                    panel.IsInitialized = true;
                }
            };
            return window;
        }
    }
}
