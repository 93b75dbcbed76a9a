// Stand-in for the background protection service, which this machine lacks. It serves the pipe
// that GuardxCsLib.PipeCommands connects to and does the work itself (see Service.cs).
//   mono guardxservice.exe [--product DORLERIA|MSAV] [--data <folder>]
// With --import-license <file> it imports a licence key instead, as obtenia asks when the pipe is
// down: it refuses every key, logs that and exits with 1.
//   mono guardxservice.exe --import-license <file> [--data <folder>]
using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using GuardxCsLib;

namespace guardxservice
{
    static class Program
    {
        static int Main(string[] args)
        {
            string product = "DORLERIA";
            string dataDir = Path.Combine(Folders.GetBinDir(), "service-data");
            string licenseFile = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--product": product = args[i + 1].ToUpperInvariant(); break;
                    case "--data": dataDir = args[i + 1]; break;
                    case "--import-license": licenseFile = args[i + 1]; break;
                }
            }

            if (licenseFile != null)
            {
                Service.WriteLog(Path.Combine(dataDir, "logs"), "service", common.LogLevel.Alert, "Licence key from " + licenseFile + " refused.");
                return 1;
            }

            Service service = new Service(product, dataDir);
            Console.WriteLine("guardxservice: " + product + ", data in " + dataDir);
            while (true)
            {
                NamedPipeServerStream connection = new NamedPipeServerStream(PipeCommands.PIPE_NAME, PipeDirection.InOut,
                    NamedPipeServerStream.MaxAllowedServerInstances);
                connection.WaitForConnection();
                new Thread(() => service.Serve(connection)) { IsBackground = true }.Start();
            }
        }
    }
}
