using System.Windows.Forms;

namespace velletec
{
    /// <summary>
    /// A panel that paints without flicker.
    /// </summary>
    public class DorleriaPanel : Panel
    {
        public DorleriaPanel()
        {
            DoubleBuffered = true;
        }
    }
}
