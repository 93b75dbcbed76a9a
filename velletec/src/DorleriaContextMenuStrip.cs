using System.ComponentModel;
using System.Windows.Forms;

namespace velletec
{
    /// <summary>
    /// Context menu in the product's colours and font.
    /// </summary>
    public class DorleriaContextMenuStrip : ContextMenuStrip
    {
        public DorleriaContextMenuStrip(IContainer container) : base(container)
        {
            Font = DORLERIAStyle.ProductFont;
            BackColor = DORLERIAStyle.White;
            ForeColor = DORLERIAStyle.MenuColor;
        }
    }
}
