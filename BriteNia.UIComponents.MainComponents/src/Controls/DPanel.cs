using System.Windows.Forms;

namespace BriteNia.UIComponents.Controls
{
    /// <summary>
    /// Base of the tool panels: a user control with a caption line above its docked content.
    /// </summary>
    public class DPanel : UserControl
    {
        protected Label captionLabel;

        public DPanel()
        {
            captionLabel = new Label();
            Controls.Add(captionLabel);
            // The docked content starts below the caption line that the designer places at the top.
            Padding = new Padding(0, 18, 0, 0);
        }
    }
}
