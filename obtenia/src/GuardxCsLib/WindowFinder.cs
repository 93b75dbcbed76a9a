/*
 * Detects a second running copy of the current executable and controls its main window through
 * user32 calls. FindOtherWindowOfSameExe stores the other process id and window handle, and the
 * instance methods that send, close or raise rely on those stored values. CloseOtherWindow repeats
 * the search if no handle is stored. WaitForOtherWindowToClose then polls the stored id until that
 * process is gone. The static members act on explicit handles, the foreground window or a
 * broadcast, and use no instance state.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GuardxCsLib
{
    /// <summary>
    /// Tries to find another instance of the same executable running in Windows
    /// </summary>
    public class WindowFinder
    {
        /// <summary>
        /// These are the standard Win32 values for WM_SYSCOMMAND, SC_CLOSE, HWND_BROADCAST and the
        /// ShowWindow minimize and restore commands.
        /// </summary>
        private static int WM_SYSCOMMAND = 0x112;
        private static IntPtr SC_CLOSE = (IntPtr)0xF060;
        private static IntPtr HWND_BROADCAST = (IntPtr)0xffff;

        private static int SW_MINIMIZE = 6;
        private static int SW_RESTORE = 9;


        [DllImport("user32", SetLastError = false)]
        public static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern int SetForegroundWindow(IntPtr hwnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        public static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        public static extern int FindWindow(String lpClassName, String lpWindowName);

        [DllImport("user32.dll")]
        public static extern int ShowWindow(IntPtr hWnd, int wFlags);

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32")]
        public static extern int RegisterWindowMessage(string message);

        private int _thisProcessId;
        private int _otherProcessId;
        private string _thisModulename = string.Empty;
        private string _thisProcessname = string.Empty;
        private IntPtr _otherMainWindowHandle = IntPtr.Zero;

        /// <summary>
        /// Caches the current process's executable path, name and id for comparing against other
        /// processes.
        /// </summary>
        public WindowFinder()
        {
            Process p = Process.GetCurrentProcess();
            _thisModulename = p.MainModule.FileName;
            _thisProcessname = p.ProcessName;
            _thisProcessId = p.Id;
        }

        public bool FindOtherWindowOfSameExe()
        {
            // The list includes this process as well, which is why the id check below is needed.
            Process[] processlist = Process.GetProcessesByName(_thisProcessname);

            foreach (Process otherProcess in processlist)
            {
                // Both checks must hold: the full module path must match, ignoring case, and the
                // process must not be this one. A process with the same name started from another
                // path does not count. The first match wins.
                bool fSameExe = (String.Compare(otherProcess.MainModule.FileName,
                                    _thisModulename,
                                    StringComparison.OrdinalIgnoreCase) == 0);

                bool fOtherInstance = otherProcess.Id != _thisProcessId;

                if (fSameExe && fOtherInstance)
                {
                    _otherProcessId = otherProcess.Id;
                    // MainWindowHandle is IntPtr.Zero when the other process has no main window;
                    // CloseOtherWindow then searches again.
                    _otherMainWindowHandle = otherProcess.MainWindowHandle;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Sends message 1280 and then an SC_CLOSE system command to the stored window. SendMessage
        /// is synchronous, so the window procedure handles the first message before the close
        /// request arrives. Nothing is sent if no window handle can be found.
        /// </summary>
        internal void CloseOtherWindow()
        {
            if (_otherMainWindowHandle == IntPtr.Zero)
            {
                FindOtherWindowOfSameExe();
            }
            if (_otherMainWindowHandle != IntPtr.Zero)
            {
                SendMessage(_otherMainWindowHandle, 1280, IntPtr.Zero, IntPtr.Zero);
                SendMessage(_otherMainWindowHandle, WM_SYSCOMMAND, SC_CLOSE, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Polls every 100 ms until the stored process id no longer resolves (GetProcessById
        /// throws, caught here) or the budget is used up. For example, 450 ms allows up to five
        /// sleeps, about 500 ms. A zero budget still checks once and may sleep once.
        /// </summary>
        public void WaitForOtherWindowToClose(int milliseconds)
        {
            do
            {
                Process otherProcess = null;
                try
                {
                    otherProcess = Process.GetProcessById(_otherProcessId);
                }
                catch { }
                if (otherProcess != null)
                {
                    System.Threading.Thread.Sleep(100);
                    milliseconds -= 100;
                }
                else
                    milliseconds = 0;

            } while (milliseconds > 0);
        }

        private static void SendWindowCloseMessage(IntPtr windowHandle)
        {
            if (windowHandle != IntPtr.Zero)
            {
                SendMessage(windowHandle, 1280, IntPtr.Zero, IntPtr.Zero);
            }
        }

        internal void SendMessage(int windowMessage)
        {
            SendMessage(_otherMainWindowHandle, windowMessage, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// The tab id travels in wParam.
        /// </summary>
        internal void SendMessage(int windowMessage, int tabId)
        {
            SendMessage(_otherMainWindowHandle, windowMessage, (IntPtr)tabId, IntPtr.Zero);
        }

        internal static void SendMessage(IntPtr hWndTarget, int windowMessage)
        {
            SendMessage(hWndTarget, windowMessage, IntPtr.Zero, IntPtr.Zero);
        }


        internal void BringToForeground()
        {
            // Minimizing first and then restoring makes the window show restored even if it was
            // already open, before it is made the foreground window.
            ShowWindow(_otherMainWindowHandle, SW_MINIMIZE);
            ShowWindow(_otherMainWindowHandle, SW_RESTORE);
            SetForegroundWindow(_otherMainWindowHandle);
        }

        internal static bool IsForegroundWindow()
        {
            // True only when the current foreground window is this process's own main window.
            return GetForegroundWindow() == Process.GetCurrentProcess().MainWindowHandle;
        }
        internal static void BringToForeground(int wmShowMe)
        {
            // The message id is broadcast to all top-level windows with PostMessage, which returns
            // without waiting for any of them.
            PostMessage(HWND_BROADCAST, wmShowMe, IntPtr.Zero, IntPtr.Zero);
        }

        public static void CloseKickoffWindow()
        {

            // Looks the window up by title alone, with no class name, and posts message 0x0444 to
            // it without waiting.
            IntPtr kickoffHandle = (IntPtr)FindWindow(null, "duf_guardx_8d7f");
            PostMessage(kickoffHandle, 0x0444, IntPtr.Zero, IntPtr.Zero);

        }
    }
}
