using System;
using System.Drawing;
using System.Windows.Forms;

namespace BriteNia.UIComponents.Controls
{
    /// <summary>
    /// A small window that shows a message while a piece of work runs.
    /// </summary>
    public class WaitForm : Form
    {
        private WaitForm(string message)
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(260, 60);
            Controls.Add(new Label { Text = message, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }

        /// <summary>
        /// Shows the message, runs the action on the calling (UI) thread, then closes the window.
        /// </summary>
        public static void StartInMain(string message, Action action)
        {
            using (var form = new WaitForm(message))
            {
                form.Show();
                form.Refresh();
                action();
            }
        }
    }
}
