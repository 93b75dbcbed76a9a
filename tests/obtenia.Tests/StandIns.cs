using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using GuardxCsLib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace obtenia.Tests
{
    /// <summary>
    /// Runs the service stand-in (DORLERIA, with its own empty data folder) and the licence-server
    /// stand-in, and initializes obtenia's Program against them.
    /// </summary>
    public class StandIns : IDisposable
    {
        private readonly Process service;
        private readonly Process licenseServer;

        /// <summary>
        /// A new folder named from a GUID for each fixture. It is given to the service with --data
        /// and deleted by Dispose.
        /// </summary>
        public string DataDir { get; private set; }

        public StandIns()
        {
            DataDir = Path.Combine(Path.GetTempPath(), "guardxservice-test-" + Guid.NewGuid().ToString("N"));
            // The folder path is quoted because the temp path may contain spaces.
            service = Start("guardxservice.exe", "--product DORLERIA --data \"" + DataDir + "\"");
            licenseServer = Start("licenseserver.exe", "");
            Uri url = new Uri(Globals.SOAPCLIENT_URL_DORLERIA);
            // Polls up to 100 times at 100 ms, about 10 s, until the pipe is open and the licence
            // server accepts a TCP connection. If time runs out, the loop simply ends and no error
            // is raised here.
            for (int i = 0; i < 100 && !(new PipeCommands(32773).IsOpen() && Listening(url)); i++)
            {
                Thread.Sleep(100);
            }
            // Runs after the wait, so Program is initialized while both processes can already
            // answer.
            Program.Initialize();
        }

        public string ServiceLog()
        {
            // Reads the whole file on each call, so asserts see every line written since the
            // fixture started.
            return File.ReadAllText(Path.Combine(DataDir, "logs", "service.log"));
        }

        /// <summary>
        /// Runs a program of the output folder under mono, as the start commands do.
        /// </summary>
        public static Process Start(string exe, string arguments)
        {
            // UseShellExecute must be false for the environment variable and the redirect to
            // apply. MONO_IOMAP=all makes Mono ignore case in paths and accept backslashes.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(Folders.GetBinDir(), exe) + "\" " + arguments);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(start);
        }

        private static bool Listening(Uri url)
        {
            try
            {
                // Only a successful connection counts; the using closes it at once.
                using (new TcpClient(url.Host, url.Port))
                {
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        public void Dispose()
        {
            // Both processes are stopped and waited for before the data folder is deleted, so no
            // running process still holds files in it.
            licenseServer.Kill();
            licenseServer.WaitForExit();
            service.Kill();
            service.WaitForExit();
            Directory.Delete(DataDir, true);
        }
    }

    [CollectionDefinition("stand-ins")]
    public class StandInsCollection : ICollectionFixture<StandIns>
    {
    }

    public static class Ui
    {
        /// <summary>
        /// Shows the dialog on a thread of its own, runs act once it is on screen and returns how
        /// the dialog ended.
        /// </summary>
        public static DialogResult Show(Func<Form> create, Action<Form> act)
        {
            DialogResult result = DialogResult.None;
            Exception failure = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    using (Form form = create())
                    {
                        // The handler runs act on the dialog thread after the dialog is first
                        // shown. It keeps any exception, then closes a still-visible form so that
                        // ShowDialog returns.
                        form.Shown += delegate
                        {
                            try
                            {
                                act(form);
                            }
                            catch (Exception ex)
                            {
                                failure = ex;
                            }
                            if (form.Visible)
                            {
                                form.Close();
                            }
                        };
                        result = form.ShowDialog();
                    }
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
            });
            // Windows Forms dialogs need an STA thread.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Join has no time limit, so a dialog that never closes keeps the test waiting.
            thread.Join();
            if (failure != null)
            {
                // The failure from the dialog thread becomes the inner exception, so its type and
                // stack trace are kept.
                throw new Exception("The dialog failed.", failure);
            }
            return result;
        }
    }
}
