using System.Windows.Forms;

namespace velletec
{
    /// <summary>
    /// A table layout panel that paints without flicker.
    /// </summary>
    public class DorleriaTableLayoutPanel : TableLayoutPanel
    {
        public DorleriaTableLayoutPanel()
        {
            DoubleBuffered = true;
        }
    }
}
