/*
 * Starts guardxservice.exe under mono with a fresh data folder, waits up to about ten seconds for
 * its pipe on 16386 to open, and hands out ProtoHelpers for that pipe with an empty token and
 * no-op callbacks. Dispose kills the process and deletes the folder. Test parallelization is off
 * for the whole assembly, since every fixture uses that one pipe number.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using GuardxCsLib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace velletec.Tests
{
    /// <summary>
    /// Runs the service stand-in with its own empty data folder for one test class.
    /// </summary>
    public class ServiceFixture : IDisposable
    {
        private readonly Process service;

        public string DataDir { get; private set; }

        public ServiceFixture() : this("MSAV")
        {
        }

        protected ServiceFixture(string product)
        {
            DataDir = Path.Combine(Path.GetTempPath(), "guardxservice-test-" + Guid.NewGuid().ToString("N"));
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(Folders.GetBinDir(), "guardxservice.exe") + "\" --product " + product + " --data \"" + DataDir + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            service = Process.Start(start);
            // The wait gives up after 100 tries of 100 ms without throwing.
            for (int i = 0; i < 100 && !new PipeCommands(16386).IsOpen(); i++)
            {
                Thread.Sleep(100);
            }
        }

        public ProtoHelper NewHelper()
        {
            return new ProtoHelper(new PipeCommands(16386), () => string.Empty, () => false, () => { });
        }

        public void Dispose()
        {
            service.Kill();
            service.WaitForExit();
            // Deleted recursively, together with the logs and exclusion folders that tests create
            // inside it.
            Directory.Delete(DataDir, true);
        }
    }
}
