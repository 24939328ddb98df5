using System.Windows.Forms;
using BriteNia.Base;

namespace BriteNia.UIComponents.Controls
{
    public static class MessageForm
    {
        /// <summary>
        /// Asks a Yes/No question and returns the answer.
        /// </summary>
        public static DialogResult Question(string text)
        {
            return MessageBox.Show(text, Constants.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
    }
}
