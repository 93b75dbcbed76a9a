/*
 * Each pipe connection is served on its own thread. The first request there is only acknowledged;
 * each later request is handled under the sync lock shared with the Scanner, so Handle and the
 * finishing update thread never run at once. Raise queues an event and pulses that lock, which
 * wakes a WaitForEvent caller sleeping in TakeEvents.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.IO.Pipes;
using System.Linq;
using System.Threading;
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;
using GuardxCsLib;
using GuardxCsLib.settings;
using CommandType = command.ServiceCommand.Types.Type;

namespace guardxservice
{
    /// <summary>
    /// Answers the requests of the programs. Settings and logs live in the data folder; contact,
    /// device and product details come from the App.config. It never holds a licence. Events wait
    /// per window, from SetEventHwnd on, until a PipeWatcher fetches them.
    /// </summary>
    class Service
    {
        private const int EVENT_WAIT_MS = 500;
        private const int UPDATE_DURATION_MS = 2000;
        private static readonly TimeSpan UPDATE_INTERVAL = TimeSpan.FromHours(1);

        private readonly object sync = new object();
        private readonly string product;
        private readonly string dataDir;
        private readonly string logDir;
        private readonly SettingsStore settings;
        private readonly Quarantine quarantine;
        private readonly Scanner scanner;
        private readonly Dictionary<long, List<int>> events = new Dictionary<long, List<int>>();
        private ulong lastNc;
        private bool updating;

        public Service(string product, string dataDir)
        {
            this.product = product;
            this.dataDir = dataDir;
            logDir = Path.Combine(dataDir, "logs");
            Directory.CreateDirectory(logDir);
            settings = new SettingsStore(Path.Combine(dataDir, "settings.bin"));
            quarantine = new Quarantine(Path.Combine(dataDir, "quarantine"));
            scanner = new Scanner(sync, Path.Combine(dataDir, "profiles.bin"), quarantine, this);
        }

        /// <summary>
        /// One connection: the first request names the application, then each request gets its
        /// answer until the client goes away.
        /// </summary>
        public void Serve(NamedPipeServerStream connection)
        {
            using (connection)
            {
                try
                {
                    uint applicationType = communication.Request.Parser.ParseDelimitedFrom(connection).ApplicationType;
                    new communication.Response().WriteDelimitedTo(connection);
                    connection.Flush();
                    while (true)
                    {
                        communication.Request request = communication.Request.Parser.ParseDelimitedFrom(connection);
                        communication.Response response;
                        lock (sync)
                        {
                            response = Handle(request);
                        }
                        response.WriteDelimitedTo(connection);
                        connection.Flush();
                    }
                }
                catch (Exception ex) when (ex is IOException || ex is InvalidProtocolBufferException)
                {
                }
            }
        }

        private communication.Response Handle(communication.Request request)
        {
            common.CoreActions core = request.Core ?? new common.CoreActions();
            communication.Response response = new communication.Response { Core = new common.CoreActions() };
            if (IsProtected(core) && !Authorized(request.AuthToken))
            {
                response.AuthorizationRequired = true;
                response.ErrorMessage = "The admin password is required.";
                return response;
            }
            if (core.Settings != null)
            {
                response.Core.Settings = HandleSettings(core.Settings);
            }
            else if (core.Command != null)
            {
                response.Core.Command = HandleCommand(core.Command);
            }
            else if (core.Infection != null)
            {
                response.Core.Infection = new action.InfectionAction { ActionType = core.Infection.ActionType, Infections = { quarantine.Infections } };
            }
            else if (core.Quarantine != null)
            {
                response.ErrorMessage = quarantine.Perform(core.Quarantine, line => WriteLog("CleanSystem", common.LogLevel.Info, line)) ?? string.Empty;
                Raise(2);
            }
            else if (core.ScanProfile != null)
            {
                response.Core.ScanProfile = scanner.HandleProfiles(core.ScanProfile);
            }
            else if (core.ScanProgress != null)
            {
                response.Core.ScanProgress = scanner.HandleProgress(core.ScanProgress, FileExclusions());
            }
            return response;
        }

        private static bool IsProtected(common.CoreActions core)
        {
            return (core.Settings != null && core.Settings.ActionType != common.ActionType.Read)
                || (core.Command != null && core.Command.Type == CommandType.ResetConfig);
        }

        /// <summary>
        /// With an admin password set, a token must be made from it with a nonce counter above
        /// the last one taken (antivirus.AdminPassword).
        /// </summary>
        private bool Authorized(string token)
        {
            string hash = settings.Find(new ExtrasSettings(null).SetAdminPasswd(string.Empty)).Extras.AdminPasswd;
            if (hash.Length == 0)
            {
                return true;
            }
            ulong nc;
            if (!ulong.TryParse(token.Split(':')[0], out nc) || nc <= lastNc || antivirus.AdminPassword.MakeToken(hash, nc) != token)
            {
                Log(common.LogLevel.Warn, "A protected request was refused: no valid admin password token.");
                return false;
            }
            lastNc = nc;
            return true;
        }

        private action.SettingsAction HandleSettings(action.SettingsAction request)
        {
            action.SettingsAction answer = new action.SettingsAction { ActionType = request.ActionType };
            if (request.ActionType == common.ActionType.Read)
            {
                answer.Settings.AddRange(settings.Read(request.Settings));
            }
            else
            {
                settings.Write(request.Settings);
                Log(common.LogLevel.Info, request.Settings.Count + " setting(s) changed.");
                Raise(1);
            }
            return answer;
        }

        private command.ServiceCommand HandleCommand(command.ServiceCommand request)
        {
            command.ServiceCommand answer = new command.ServiceCommand { Type = request.Type };
            switch (request.Type)
            {
                case CommandType.SetEventHwnd:
                    if (!events.ContainsKey(request.WindowHandle))
                    {
                        events[request.WindowHandle] = new List<int>();
                    }
                    break;
                case CommandType.WaitForEvent:
                    answer.Events.AddRange(TakeEvents(request.WindowHandle));
                    break;
                case CommandType.WriteLog:
                    Log(request.LogLevel, request.Text);
                    break;
                case CommandType.StartUpdate:
                    answer.Success = StartUpdate();
                    break;
                case CommandType.GetUpdateTimes:
                    DateTime? lastUpdate = LastUpdate();
                    answer.LastUpdate = lastUpdate.HasValue ? Timestamp.FromDateTime(lastUpdate.Value) : null;
                    answer.NextUpdate = settings.Find(new core.Settings { Update = new core.settings.Update { AutoUpdate = true } }).Update.AutoUpdate
                        ? Timestamp.FromDateTime((lastUpdate ?? DateTime.UtcNow) + UPDATE_INTERVAL) : null;
                    break;
                case CommandType.GetSystemState:
                    answer.WatchState = (uint)WatchState();
                    answer.SystemScanState = (uint)scanner.SystemScanState();
                    break;
                case CommandType.GetLicense:
                    // No licence is reported: the best licence always carries an otherwise empty
                    // info whose end date is a default Timestamp.
                    answer.BestLicense = new command.BestLicense { License = new command.LicenseInfo { EndDate = new Timestamp() } };
                    break;
                case CommandType.GetDorleriaLicense:
                    answer.DorleriaLicense = new command.DORLERIALicenseInfo { Product = product };
                    break;
                case CommandType.AddLicense:
                    // Every key is refused with INVALID_LICENSE and logged as an alert, whatever
                    // the request holds, and nothing is stored.
                    Log(common.LogLevel.Alert, "Licence key refused.");
                    answer.AddLicenseResult = (uint)Globals.AddLicenseResult.INVALID_LICENSE;
                    break;
                case CommandType.GetDeviceInfos:
                    answer.DeviceSid = uint.Parse(Config("DeviceSid"));
                    break;
                case CommandType.GetProductInfo:
                    answer.Text = Config("AppUserModelId");
                    answer.CloudProduct = bool.Parse(Config("CloudProduct"));
                    break;
                case CommandType.GetContactInfos:
                    answer.ContactInfo = new command.ContactInfo
                    {
                        AnalysisLab = Config("AnalysisLab"), ProductName = Config("ProductName"), ProductType = Config("ProductType"),
                        ContactName = Config("ContactName"), Phone = Config("Phone"), Office = Config("Office"),
                        Webshop = Config("Webshop"), Address = Config("Address")
                    };
                    break;
                case CommandType.SaveSupportfile:
                    answer.Success = Zip(Directory.GetFiles(logDir).Select(f => new KeyValuePair<string, string>(f, Path.GetFileName(f))), request.Text);
                    break;
                case CommandType.SaveInfections:
                    answer.Success = Zip(quarantine.Backups(request.InfectionIds), request.Text);
                    break;
                case CommandType.GetProcesses:
                    answer.Names.AddRange(Process.GetProcesses().Select(p => p.ProcessName).Distinct());
                    break;
                case CommandType.GetLogfile:
                    string logFile = Path.Combine(logDir, request.Text + ".log");
                    answer.Text = File.Exists(logFile) ? File.ReadAllText(logFile) : string.Empty;
                    break;
                case CommandType.LanguageChanged:
                    Log(common.LogLevel.Info, "The user interface language changed.");
                    break;
                case CommandType.ResetConfig:
                    settings.Reset();
                    Log(common.LogLevel.Info, "Settings reset to their defaults.");
                    Raise(1);
                    break;
            }
            return answer;
        }

        private Globals.WatchState WatchState()
        {
            ScanSettings scan = new ScanSettings(null);
            bool onAccess = settings.Find(scan.SetOnAccess(false)).Scan.OnAccess;
            bool pua = settings.Find(scan.SetOnAccessPua(false)).Scan.OnAccessPua;
            return !onAccess ? Globals.WatchState.INACTIVE : pua ? Globals.WatchState.ACTIVE : Globals.WatchState.PARTIAL;
        }

        /// <summary>
        /// The update takes a moment, then records its time, writes the update log and sends
        /// event 11.
        /// </summary>
        private bool StartUpdate()
        {
            // Nothing is downloaded here. A second call while the thread still runs starts nothing
            // and still answers true.
            if (!updating)
            {
                updating = true;
                Log(common.LogLevel.Info, "Update started.");
                new Thread(() =>
                {
                    Thread.Sleep(UPDATE_DURATION_MS);
                    lock (sync)
                    {
                        File.WriteAllText(Path.Combine(dataDir, "lastupdate"), DateTime.UtcNow.ToString("o"));
                        WriteLog("update", common.LogLevel.Info, "Update finished: the signatures are up to date.");
                        updating = false;
                        Raise(11);
                    }
                }) { IsBackground = true }.Start();
            }
            return true;
        }

        private DateTime? LastUpdate()
        {
            string file = Path.Combine(dataDir, "lastupdate");
            return File.Exists(file) ? DateTime.Parse(File.ReadAllText(file), null, System.Globalization.DateTimeStyles.RoundtripKind) : (DateTime?)null;
        }

        /// <summary>
        /// Queues an event for every window; the caller holds the lock.
        /// </summary>
        public void Raise(int eventId)
        {
            foreach (List<int> queue in events.Values)
            {
                queue.Add(eventId);
            }
            Monitor.PulseAll(sync);
        }

        private int[] TakeEvents(long hwnd)
        {
            List<int> queue;
            if (!events.TryGetValue(hwnd, out queue) || queue.Count == 0)
            {
                Monitor.Wait(sync, EVENT_WAIT_MS);
            }
            if (queue == null && !events.TryGetValue(hwnd, out queue))
            {
                return new int[0];
            }
            int[] taken = queue.ToArray();
            queue.Clear();
            return taken;
        }

        /// <summary>
        /// Writes the files (path, name in the zip) into a new zip at target.
        /// </summary>
        private bool Zip(IEnumerable<KeyValuePair<string, string>> files, string target)
        {
            try
            {
                File.Delete(target);
                using (ZipArchive zip = ZipFile.Open(target, ZipArchiveMode.Create))
                {
                    foreach (KeyValuePair<string, string> file in files)
                    {
                        zip.CreateEntryFromFile(file.Key, file.Value);
                    }
                }
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
            {
                Log(common.LogLevel.Warn, "Could not write " + target + ": " + ex.Message);
                return false;
            }
        }

        public void Log(common.LogLevel level, string text)
        {
            WriteLog("service", level, text);
        }

        private void WriteLog(string name, common.LogLevel level, string text)
        {
            WriteLog(logDir, name, level, text);
        }

        public static void WriteLog(string logDir, string name, common.LogLevel level, string text)
        {
            Directory.CreateDirectory(logDir);
            File.AppendAllText(Path.Combine(logDir, name + ".log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + level + "] " + text + Environment.NewLine);
        }

        public core.Settings Setting(core.Settings wanted)
        {
            return settings.Find(wanted);
        }

        public IList<string> FileExclusions()
        {
            return settings.Find(new core.Settings { FileExclusion = new core.settings.FileExclusions() }).FileExclusion.Files;
        }

        /// <summary>
        /// The scan log of a profile, if the log settings ask for one: appended to, or replaced
        /// when ScanLogOverride is set.
        /// </summary>
        public void WriteScanLog(string profileId, string text)
        {
            LogSettings log = new LogSettings(null);
            if (settings.Find(log.SetScanLog(false)).Log.ScanLog)
            {
                string file = Path.Combine(logDir, profileId + ".log");
                if (settings.Find(log.SetScanLogOverride(false)).Log.ScanLogOverride)
                {
                    File.WriteAllText(file, text);
                }
                else
                {
                    File.AppendAllText(file, text);
                }
            }
        }

        private static string Config(string key)
        {
            return ConfigurationManager.AppSettings[key] ?? string.Empty;
        }
    }
}
