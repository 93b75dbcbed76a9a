using System.Drawing;
using System.Windows.Forms;

namespace GuardxCsLib
{
    /// <summary>
    /// The threat-found notice: a small window at the bottom right of the screen that closes by
    /// itself after a while, or when clicked.
    /// </summary>
    public static class ToastNotificationManager
    {
        private const int SHOW_MS = 10000;

        /// <summary>
        /// appUserModelId names the program the notice comes from. False when it cannot be shown.
        /// </summary>
        public static bool ShowThreatFoundNotification(string appUserModelId)
        {
            Form toast = new Form();
            toast.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            toast.Text = appUserModelId;
            toast.BackColor = Color.White;
            toast.ClientSize = new Size(340, 80);
            toast.ShowInTaskbar = false;
            toast.TopMost = true;
            toast.StartPosition = FormStartPosition.Manual;
            Rectangle screen = Screen.PrimaryScreen.WorkingArea;
            toast.Location = new Point(screen.Right - toast.Width - 10, screen.Bottom - toast.Height - 10);

            Label text = new Label { Text = Lang.Get("WINTEXT_VIRUS_GEFUNDEN") + "\n\n" + Lang.Get("ToastThreatFound"), Location = new Point(10, 8), Size = new Size(320, 64) };
            toast.Controls.Add(text);
            toast.Click += delegate { toast.Close(); };
            text.Click += delegate { toast.Close(); };
            Timer timer = new Timer { Interval = SHOW_MS };
            timer.Tick += delegate { timer.Dispose(); toast.Close(); };
            try
            {
                toast.Show();
                timer.Start();
                return true;
            }
            catch (System.ComponentModel.Win32Exception)
            {
                return false;
            }
        }
    }
}
