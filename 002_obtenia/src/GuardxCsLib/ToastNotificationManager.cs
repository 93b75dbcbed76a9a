using System.Drawing;
using System.Windows.Forms;

namespace GuardxCsLib
{
    /// <summary>
    /// The threat-found notice, shown as a balloon of a notification-area icon.
    /// </summary>
    public static class ToastNotificationManager
    {
        private const int SHOW_MS = 10000;

        private static NotifyIcon notifyIcon;

        /// <summary>
        /// appUserModelId names the program the notice comes from. False when it cannot be shown.
        /// </summary>
        public static bool ShowThreatFoundNotification(string appUserModelId)
        {
            try
            {
                notifyIcon = new NotifyIcon();
                notifyIcon.Icon = SystemIcons.Warning;
                notifyIcon.Text = appUserModelId;
                notifyIcon.Visible = true;
                notifyIcon.BalloonTipClosed += delegate { notifyIcon.Visible = false; };
                notifyIcon.ShowBalloonTip(SHOW_MS, Lang.Get("WINTEXT_VIRUS_GEFUNDEN"), Lang.Get("ToastThreatFound"), ToolTipIcon.Warning);
                return true;
            }
            catch (System.ComponentModel.Win32Exception)
            {
                return false;
            }
        }
    }
}
