/*
 * A code-built rename dialog with a name box over OK and Cancel. Callers set and read txtName,
 * show it modally and check for DialogResult.Yes.
 */
using System.Drawing;
using System.Windows.Forms;
using Localizator;

namespace BriteNia.UIComponents.MainComponents.Tools.Icon
{
    /// <summary>
    /// The rename dialog: OK closes it with DialogResult.Yes, Cancel with DialogResult.Cancel.
    /// </summary>
    public class frmChangeName : Form
    {
        public TextBox txtName;

        public frmChangeName()
        {
            txtName = new TextBox { Location = new Point(12, 12), Width = 276 };
            // A button's DialogResult closes a modal form with that result, so a confirmed rename
            // returns Yes, never DialogResult.OK.
            var btnOK = new Button { Text = "OK", DialogResult = DialogResult.Yes, Location = new Point(132, 44) };
            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(213, 44) };
            Controls.AddRange(new Control[] { txtName, btnOK, btnCancel });
            // Enter in the text box confirms and Esc cancels.
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Text = SG.Tr("Rename", 1563);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 78);
        }
    }
}
