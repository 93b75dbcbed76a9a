/*
 * Base control that turns on user painting with optimized double buffering and offers loadScreen
 * as an empty hook to override.
 */
using System.Windows.Forms;

namespace velletec
{
    public class UserControl : System.Windows.Forms.UserControl
    {
        public UserControl() : base()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            UpdateStyles();
        }

        public virtual void loadScreen()
        {
            
        }


    }
}
