/*
 * Base class for the Icons panel UI tests. The constructor wipes the two registry trees the panel
 * reads and clears PICKICON_ANSWER, so each test starts with nothing stored. Window builds and
 * shows the main form only on first use, so a test can seed the registry before the panel loads
 * it. Panel, List, Row and Columns reach into that form, and ClickToolbar and ClickMenu press
 * entries by caption. Answer must be armed before a click that opens a modal dialog, because the
 * click does not return until that dialog closes. StandardError captures native stderr output.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BriteNia.UIComponents.MainComponents.Tools.Icon;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The main window as the program opens it, with the Icons panel loaded from a registry without stored names or
    /// icons, and the ways a person works it: toolbar buttons, right-click menu entries and dialog answers.
    /// </summary>
    public abstract class Desktop : IDisposable
    {
        protected const string CUCLSID = @"Software\Microsoft\Windows\CurrentVersion\Explorer\CLSID";
        protected const string ShellIcons = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Shell Icons";
        protected const string Computer = "{20D04FE0-3AEA-1069-A2D8-08002B30309D}";
        protected const string RecycleBin = "{645FF040-5081-101B-9F08-00AA002F954E}";
        /// <summary>
        /// Row indices into List as the program loads it: the tests rely on these positions, with
        /// the empty and full Recycle Bin states as two neighbouring rows.
        /// </summary>
        protected const int ComputerRow = 1, EmptyBinRow = 5, FullBinRow = 6, FolderClosedRow = 15;

        private Form window;

        /// <summary>
        /// xUnit builds a new instance for each test, so this cleanup runs before every test;
        /// passing false makes DeleteSubKeyTree skip a key that does not exist instead of throwing.
        /// </summary>
        protected Desktop()
        {
            Registry.CurrentUser.DeleteSubKeyTree(CUCLSID, false);
            Registry.LocalMachine.DeleteSubKeyTree(ShellIcons, false);
            // With the variable cleared, a Change click made without setting an answer leaves the
            // row as it was, which the cancel test relies on.
            Environment.SetEnvironmentVariable("PICKICON_ANSWER", null);
        }

        protected Form Window
        {
            get
            {
                // The form is created lazily so registry values written earlier in a test are what
                // the panel loads; DoEvents drains queued messages so loading finishes before the
                // test inspects it.
                if (window == null)
                {
                    window = BriteNia.Program.CreateMainWindow();
                    window.Show();
                    Application.DoEvents();
                }
                return window;
            }
        }

        protected IconPanel Panel
        {
            // Single throws unless the form has exactly one IconPanel, so a layout change fails
            // loudly here rather than in an assertion.
            get { return Window.Controls.OfType<IconPanel>().Single(); }
        }

        protected ListView List
        {
            get { return Panel.Controls.OfType<ListView>().Single(); }
        }

        protected ListViewItem Row(int index)
        {
            return List.Items[index];
        }

        protected string[] Columns(int index)
        {
            return Row(index).SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
        }

        protected void Select(int index)
        {
            Row(index).Selected = true;
        }

        protected ToolStripItem[] Toolbar
        {
            get
            {
                // The toolbar sits one level below the panel, so this flattens the items of every
                // ToolStrip among the panel's direct children.
                return Panel.Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<ToolStrip>())
                    .SelectMany(s => s.Items.Cast<ToolStripItem>()).ToArray();
            }
        }

        protected void ClickToolbar(string caption)
        {
            // PerformClick runs the handler synchronously, so any dialog it opens must already
            // have an answer armed through Answer.
            Toolbar.Single(b => b.Text == caption).PerformClick();
        }

        protected void ClickMenu(string caption)
        {
            List.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == caption).PerformClick();
        }

        /// <summary>
        /// Answers the next dialog that opens, once it is up.
        /// </summary>
        protected static void Answer(Action<Form> answer)
        {
            // The timer ticks on the UI thread and keeps firing inside a modal dialog's own
            // message loop; each tick does nothing until a visible modal form exists. It then
            // disposes itself before answering, so the answer runs once and only for the last such
            // form.
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (dialog == null)
                    return;
                timer.Dispose();
                answer(dialog);
            };
            timer.Start();
        }

        protected static void AnswerRename(string name)
        {
            Answer(dialog =>
            {
                ((frmChangeName)dialog).txtName.Text = name;
                // Pressing the accept button submits the typed name the way OK would, instead of
                // closing the form directly.
                dialog.AcceptButton.PerformClick();
            });
        }

        protected static void AnswerQuestion(DialogResult result)
        {
            // Assigning DialogResult to a modal form closes it and makes ShowDialog return that
            // value.
            Answer(dialog => dialog.DialogResult = result);
        }

        [DllImport("libc")]
        private static extern int dup(int fd);

        [DllImport("libc")]
        private static extern int dup2(int fd, int fd2);

        [DllImport("libc")]
        private static extern int open(string path, int flags);

        [DllImport("libc")]
        private static extern int close(int fd);

        /// <summary>
        /// What native code writes to standard error while the action runs.
        /// </summary>
        protected static string StandardError(Action action)
        {
            string path = Path.GetTempFileName();
            // saved keeps a copy of the real stderr; flags 1 opens the temp file write-only.
            int saved = dup(2), file = open(path, 1);
            dup2(file, 2);
            // fd 2 now refers to the file, so the extra descriptor from open can be closed.
            close(file);
            try
            {
                action();
            }
            finally
            {
                // The real stderr is restored even if the action throws, and the file is read only
                // after that, once nothing else is writing to it.
                dup2(saved, 2);
                close(saved);
            }
            return File.ReadAllText(path);
        }

        public void Dispose()
        {
            // window is still null when a test never touched Window, so nothing was shown.
            if (window != null)
                window.Dispose();
        }
    }
}
