using System.Windows.Forms;

namespace velletec
{
    /// <summary>
    /// Tab control with the product's font.
    /// </summary>
    public class DorleriaTabControl : TabControl
    {
        public DorleriaTabControl()
        {
            Font = DORLERIAStyle.ProductFont;
        }
    }
}
