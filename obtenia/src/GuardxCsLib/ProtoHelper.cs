/*
 * Wraps every request to the service in a communication.Request carrying the current auth token,
 * sends it through the PipeCommands given at construction, and turns the responses into plain
 * values. SendCommand is the one way out: it retries once after the user's admin password is
 * accepted, and it turns a service error or a pipe IOException into a ProtoException. The settings
 * and command helpers sit on top of it and catch that exception, handing back false, empty lists
 * or protobuf default answers instead. The three delegates belong to the caller and are called on
 * every send, so token, password prompt and counter stay in the caller's hands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Google.Protobuf.WellKnownTypes;
using GuardxCsLib.settings;

namespace GuardxCsLib
{
    /// <summary>
    /// Builds the protocol requests to the service. Only SendCommand throws; every other call
    /// returns a default when the service cannot be reached or refuses.
    /// </summary>
    public class ProtoHelper
    {
        /// <summary>The admin-password token for the next protected request, empty if none.</summary>
        public delegate string GetAuthToken();
        /// <summary>Asks the user for the admin password; true once it was accepted.</summary>
        public delegate bool CheckAuth();
        /// <summary>Called after a non-empty token was sent.</summary>
        public delegate void IncreaseNC();

        /// <summary>
        /// All four are set once in the constructor. The delegates are called on each send rather
        /// than cached, so a token the caller changes takes effect on the next request.
        /// </summary>
        private readonly PipeCommands pipe;
        private readonly GetAuthToken getAuthToken;
        private readonly CheckAuth checkAuth;
        private readonly IncreaseNC increaseNc;

        public ProtoHelper(PipeCommands pipe, GetAuthToken getAuthToken, CheckAuth checkAuth, IncreaseNC increaseNc)
        {
            this.pipe = pipe;
            this.getAuthToken = getAuthToken;
            this.checkAuth = checkAuth;
            this.increaseNc = increaseNc;
        }

        /// <summary>
        /// When the service asks for the admin password, CheckAuth asks the user and the request is
        /// sent once more. Throws ProtoException with the service's text on any failure.
        /// </summary>
        public communication.Response SendCommand(common.CoreActions coreActions)
        {
            // At most two sends happen. The retry runs only when the service asked for
            // authorization and checkAuth reports that the password was accepted; otherwise the
            // first response is checked as it is.
            communication.Response response = Send(coreActions);
            if (response.AuthorizationRequired && checkAuth())
            {
                response = Send(coreActions);
            }
            // The error check runs on whichever response came last, so a failed retry throws with
            // the second response's text.
            if (response.ErrorMessage.Length > 0)
            {
                throw new ProtoException(response.ErrorMessage);
            }
            return response;
        }

        private communication.Response Send(common.CoreActions coreActions)
        {
            // Protobuf string fields reject null, so a null token from the delegate is sent as
            // empty, which means no authorization.
            string token = getAuthToken() ?? string.Empty;
            try
            {
                // Only IOException from the pipe is translated here; any other exception type
                // passes through SendCommand unchanged.
                return pipe.Transact(new communication.Request { Core = coreActions, AuthToken = token });
            }
            catch (IOException ex)
            {
                throw new ProtoException(ex.Message);
            }
            finally
            {
                // This runs in finally, so increaseNc is called for every non-empty token, whether
                // Transact answered or threw. With the retry in SendCommand it can be called twice
                // for one command.
                if (token.Length > 0)
                {
                    increaseNc();
                }
            }
        }

        public common.CoreActions CreateSettingsCore(action.SettingsAction settingsAction, common.ActionType actionType)
        {
            // Writes the action type into the caller's SettingsAction, so the object passed in is
            // changed as well as wrapped.
            settingsAction.ActionType = actionType;
            return new common.CoreActions { Settings = settingsAction };
        }

        public bool SetSettings(action.SettingsAction settingsAction)
        {
            try
            {
                // The response is discarded. Only whether SendCommand threw decides the result, so
                // a refused password or a pipe failure gives false.
                SendCommand(CreateSettingsCore(settingsAction, common.ActionType.Write));
                return true;
            }
            catch (ProtoException)
            {
                return false;
            }
        }

        public bool SetSettings(core.Settings setting)
        {
            action.SettingsAction settingsAction = new action.SettingsAction();
            // Wraps one setting in a fresh action, so a single write goes through the same path as
            // a batch.
            settingsAction.Settings.Add(setting);
            return SetSettings(settingsAction);
        }

        /// <summary>
        /// A read without entries asks for every setting. The lists are never null.
        /// </summary>
        public SettingsList ReadAllSettings()
        {
            // Pre-filled so that the lists and the password are never null, even when the read
            // fails or the answer lacks those entries.
            SettingsList list = new SettingsList { FileExclusions = new List<string>(), ProcessExclusions = new List<string>(), AdminPassword = string.Empty };
            try
            {
                // An empty SettingsAction marked Read. The answer carries one core.Settings per
                // value, each with one field of its oneof set.
                communication.Response response = SendCommand(CreateSettingsCore(new action.SettingsAction(), common.ActionType.Read));
                // Entries are applied in order, so when the same field comes twice the later one
                // wins; cases not listed here are skipped.
                foreach (core.Settings setting in response.Core.Settings.Settings)
                {
                    switch (setting.SettingCase)
                    {
                        case core.Settings.SettingOneofCase.Scan: ReadScan(setting.Scan, list); break;
                        case core.Settings.SettingOneofCase.Log: ReadLog(setting.Log, list); break;
                        case core.Settings.SettingOneofCase.Update: ReadUpdate(setting.Update, list); break;
                        case core.Settings.SettingOneofCase.Extras: list.AdminPassword = setting.Extras.AdminPasswd; break;
                        // ToList copies the repeated field, so the list handed out does not share
                        // storage with the response.
                        case core.Settings.SettingOneofCase.FileExclusion: list.FileExclusions = setting.FileExclusion.Files.ToList(); break;
                        case core.Settings.SettingOneofCase.ProcessExclusion: list.ProcessExclusions = setting.ProcessExclusion.Processes.ToList(); break;
                    }
                }
            }
            catch (ProtoException)
            {
            }
            // A failed read ends here too, returning the defaults set above.
            return list;
        }

        private static void ReadScan(core.settings.Scan scan, SettingsList list)
        {
            // Each Scan message sets one field, picked by ScanCase; a case not listed leaves the
            // list unchanged. ReadLog and ReadUpdate work the same way.
            switch (scan.ScanCase)
            {
                case core.settings.Scan.ScanOneofCase.OnAccess: list.OnAccess = scan.OnAccess; break;
                case core.settings.Scan.ScanOneofCase.OnAccessPua: list.OnAccessPua = scan.OnAccessPua; break;
                case core.settings.Scan.ScanOneofCase.LivescanOnStartup: list.LiveScanOnStartup = scan.LivescanOnStartup; break;
                case core.settings.Scan.ScanOneofCase.UseDefaultFilesize: list.UseDefaultFileSize = scan.UseDefaultFilesize; break;
                case core.settings.Scan.ScanOneofCase.Filesize: list.FileSize = scan.Filesize; break;
                case core.settings.Scan.ScanOneofCase.SigQaEnabled: list.SigQaEnabled = scan.SigQaEnabled; break;
                case core.settings.Scan.ScanOneofCase.AutoStartUsbScan: list.AutoStartUsbScan = scan.AutoStartUsbScan; break;
                case core.settings.Scan.ScanOneofCase.WscStatus: list.WscStatus = scan.WscStatus; break;
            }
        }

        private static void ReadLog(core.settings.Log log, SettingsList list)
        {
            switch (log.LogCase)
            {
                case core.settings.Log.LogOneofCase.LogLivescan: list.LogLiveScan = log.LogLivescan; break;
                case core.settings.Log.LogOneofCase.ScanLog: list.ScanLog = log.ScanLog; break;
                case core.settings.Log.LogOneofCase.ScanLogAll: list.ScanLogAll = log.ScanLogAll; break;
                case core.settings.Log.LogOneofCase.ScanLogOverride: list.ScanLogOverride = log.ScanLogOverride; break;
            }
        }

        private static void ReadUpdate(core.settings.Update update, SettingsList list)
        {
            switch (update.UpdateCase)
            {
                case core.settings.Update.UpdateOneofCase.AutoUpdate: list.AutoUpdate = update.AutoUpdate; break;
                case core.settings.Update.UpdateOneofCase.UseProxy: list.UseProxy = update.UseProxy; break;
                case core.settings.Update.UpdateOneofCase.UseDefaultProxy: list.UseDefaultProxy = update.UseDefaultProxy; break;
                case core.settings.Update.UpdateOneofCase.ProxyServer: list.ProxyServer = update.ProxyServer; break;
                case core.settings.Update.UpdateOneofCase.ProxyPort: list.ProxyPort = update.ProxyPort; break;
                case core.settings.Update.UpdateOneofCase.ProxyUser: list.ProxyUser = update.ProxyUser; break;
                case core.settings.Update.UpdateOneofCase.ProxyPassword: list.ProxyPassword = update.ProxyPassword; break;
                case core.settings.Update.UpdateOneofCase.UpdateServer: list.UpdateServer = update.UpdateServer; break;
            }
        }

        public IEnumerable<string> PathListToProtoFileExclusions(List<string> paths)
        {
            return paths;
        }

        public core.settings.ProcessExclusions ProcessNameListToProtoProcessExclusions(List<string> processNames)
        {
            core.settings.ProcessExclusions processExclusions = new core.settings.ProcessExclusions();
            // Copies the names, in their order, into a new ProcessExclusions message.
            processExclusions.Processes.AddRange(processNames);
            return processExclusions;
        }

        /// <summary>
        /// Sends a service command; an empty answer stands in when the request fails.
        /// </summary>
        private command.ServiceCommand Command(command.ServiceCommand.Types.Type type, command.ServiceCommand serviceCommand = null)
        {
            // When the caller passes a ServiceCommand, its Type is overwritten in place.
            serviceCommand = serviceCommand ?? new command.ServiceCommand();
            serviceCommand.Type = type;
            try
            {
                // Only the Command part of the answer's Core is kept.
                return SendCommand(new common.CoreActions { Command = serviceCommand }).Core.Command;
            }
            catch (ProtoException)
            {
                // A fresh ServiceCommand has protobuf defaults: Success false, Text empty, numbers
                // zero and message fields null. The public helpers below turn these into their
                // failure results.
                return new command.ServiceCommand();
            }
        }

        internal static DateTime ToServiceDateTime(Timestamp timestamp)
        {
            // A missing Timestamp maps to Globals.MinServiceDateTime. Otherwise ToDateTime yields
            // UTC and ToLocalTime shifts it into the machine's zone; for example, 10:00 UTC
            // becomes 12:00 on a machine at UTC+2.
            return timestamp == null ? Globals.MinServiceDateTime : timestamp.ToDateTime().ToLocalTime();
        }

        public void ResetConfig()
        {
            // The result is ignored, so a failed reset is not reported.
            Command(command.ServiceCommand.Types.Type.ResetConfig);
        }

        public void WriteToServiceLog(common.LogLevel logLevel, string message)
        {
            // The level and the text travel in the same ServiceCommand as the type; failures are
            // dropped.
            Command(command.ServiceCommand.Types.Type.WriteLog, new command.ServiceCommand { LogLevel = logLevel, Text = message });
        }

        /// <summary>
        /// The service sends event 11 when the update has finished.
        /// </summary>
        public bool StartUpdate()
        {
            return Command(command.ServiceCommand.Types.Type.StartUpdate).Success;
        }

        /// <summary>
        /// nextUpdate is MinServiceDateTime while automatic updates are off.
        /// </summary>
        public void GetUpdateTimes(out DateTime lastUpdate, out DateTime nextUpdate, out bool updateFailed)
        {
            // On failure the empty answer gives MinServiceDateTime for both times and false for
            // updateFailed.
            command.ServiceCommand answer = Command(command.ServiceCommand.Types.Type.GetUpdateTimes);
            lastUpdate = ToServiceDateTime(answer.LastUpdate);
            nextUpdate = ToServiceDateTime(answer.NextUpdate);
            updateFailed = answer.UpdateFailed;
        }

        public void GetSystemState(out Globals.WatchState watchState, out Globals.StatSysscan statSysscan)
        {
            command.ServiceCommand answer = Command(command.ServiceCommand.Types.Type.GetSystemState);
            // Both values are cast by number, so the Globals enums must keep the protocol's
            // numbering. A failed call gives 0 for each.
            watchState = (Globals.WatchState)answer.WatchState;
            statSysscan = (Globals.StatSysscan)answer.SystemScanState;
        }

        /// <summary>
        /// Never null, and neither is its License with its EndDate.
        /// </summary>
        public command.BestLicense GetLicense()
        {
            // Each level is filled in when missing, so callers can read License.EndDate without
            // null checks, even after a failed call.
            command.BestLicense bestLicense = Command(command.ServiceCommand.Types.Type.GetLicense).BestLicense ?? new command.BestLicense();
            bestLicense.License = bestLicense.License ?? new command.LicenseInfo();
            // Timestamp.FromDateTime accepts only DateTimeKind.Utc, so MinServiceDateTime is
            // relabelled as UTC without shifting its value.
            bestLicense.License.EndDate = bestLicense.License.EndDate ?? Timestamp.FromDateTime(DateTime.SpecifyKind(Globals.MinServiceDateTime, DateTimeKind.Utc));
            return bestLicense;
        }

        public void GetDorleriaLicense(out int daysLeft, out command.DORLERIALicenseInfo.Types.LicenseType licenseType, out string product)
        {
            // A missing DorleriaLicense is replaced by an empty one, giving 0 days, the default
            // license type and an empty product.
            command.DORLERIALicenseInfo info = Command(command.ServiceCommand.Types.Type.GetDorleriaLicense).DorleriaLicense ?? new command.DORLERIALicenseInfo();
            daysLeft = info.DaysLeft;
            licenseType = info.LicenseType;
            product = info.Product;
        }

        public Globals.AddLicenseResult AddLicense(string licenseKey)
        {
            // The key travels in Text. The result is cast by number to Globals.AddLicenseResult,
            // so a failed call gives the value 0.
            return (Globals.AddLicenseResult)Command(command.ServiceCommand.Types.Type.AddLicense, new command.ServiceCommand { Text = licenseKey }).AddLicenseResult;
        }

        public void GetDeviceInfos(out uint sid)
        {
            // 0 when the call fails.
            sid = Command(command.ServiceCommand.Types.Type.GetDeviceInfos).DeviceSid;
        }

        public void GetProductInfo(out string appUserModelId, out bool isCloudProduct)
        {
            command.ServiceCommand answer = Command(command.ServiceCommand.Types.Type.GetProductInfo);
            // The id comes back in the Text field; a failed call gives an empty id and false.
            appUserModelId = answer.Text;
            isCloudProduct = answer.CloudProduct;
        }

        public command.ContactInfo GetContactInfos()
        {
            // Never null: an empty ContactInfo is returned when the service sends none or the call
            // fails.
            return Command(command.ServiceCommand.Types.Type.GetContactInfos).ContactInfo ?? new command.ContactInfo();
        }

        /// <summary>
        /// The service writes a zip of its logs to path.
        /// </summary>
        public bool SaveSupportfile(string path)
        {
            // The path goes in Text and is used by the service, not by this process, so it must be
            // one the service can write to.
            return Command(command.ServiceCommand.Types.Type.SaveSupportfile, new command.ServiceCommand { Text = path }).Success;
        }

        /// <summary>
        /// The service writes a zip of the chosen quarantined files to path.
        /// </summary>
        public bool SaveInfections(List<uint> infectionIds, string path)
        {
            command.ServiceCommand serviceCommand = new command.ServiceCommand { Text = path };
            // The ids are copied into the message in their order.
            serviceCommand.InfectionIds.AddRange(infectionIds);
            return Command(command.ServiceCommand.Types.Type.SaveInfections, serviceCommand).Success;
        }

        public List<string> GetProcesses()
        {
            // Copies the names into a new list; the list is empty when the call fails.
            return Command(command.ServiceCommand.Types.Type.GetProcesses).Names.ToList();
        }

        /// <summary>
        /// name is "update", "CleanSystem" or a scan profile's id; empty when there is no such log.
        /// </summary>
        public string GetLogfile(string name)
        {
            // The answer's Text is returned as is, so a failed call also gives an empty string,
            // the same as a missing log.
            return Command(command.ServiceCommand.Types.Type.GetLogfile, new command.ServiceCommand { Text = name }).Text;
        }

        public void LanguageChanged()
        {
            // Only notifies the service; nothing is read from the answer.
            Command(command.ServiceCommand.Types.Type.LanguageChanged);
        }
    }
}
