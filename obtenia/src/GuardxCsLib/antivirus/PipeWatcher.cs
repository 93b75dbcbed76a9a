using System;
using System.Threading;
using System.Windows.Forms;
using GuardxCsLib;
using mguardxlib;

namespace antivirus
{
    /// <summary>
    /// Fetches the service's events for one window over its own connection and hands each event
    /// id to the callback on that window's thread. Event 7 says that it listens.
    /// </summary>
    public class PipeWatcher
    {
        private const int LISTENING = 7;

        private IntPtr hwnd;
        private PipeCommands eventPipe;
        private DelegatePipeWatcherThread callback;
        private volatile bool running;

        public PipeWatcher(IntPtr hwnd, PipeCommands pipe, DelegatePipeWatcherThread callback)
        {
            this.hwnd = hwnd;
            this.callback = callback;
            eventPipe = new PipeCommands(pipe.ApplicationType);
        }

        public void Start()
        {
            running = true;
            new Thread(Watch) { IsBackground = true, Name = "PipeWatcher" }.Start();
        }

        public void Stop()
        {
            running = false;
        }

        private void Watch()
        {
            // The window's thread waits for this one while it loads, so it is called from here.
            callback(LISTENING, string.Empty);
            while (running)
            {
                try
                {
                    foreach (int id in eventPipe.WaitForEvents(hwnd))
                    {
                        Control window = Control.FromHandle(hwnd);
                        if (window == null)
                        {
                            callback(id, string.Empty);
                        }
                        else if (running)
                        {
                            window.BeginInvoke(callback, id, string.Empty);
                        }
                    }
                }
                catch (System.IO.IOException)
                {
                    // The service is down; ask again a little later.
                    Thread.Sleep(1000);
                }
            }
        }
    }
}
