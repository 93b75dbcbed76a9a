/*
 * Settings are kept as a list of core.Settings entries, saved whole as one SettingsAction file
 * after each write or reset, with the fixed Defaults list when no file exists. Key joins the outer
 * oneof field number with the inner one: outer 3 with inner 7 gives 307.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using GuardxCsLib.settings;

namespace guardxservice
{
    /// <summary>
    /// The service's settings, one core.Settings per field, kept in a file. Entries are matched by
    /// the setting they name: the outer oneof case and, where there is one, the inner one.
    /// </summary>
    class SettingsStore
    {
        private readonly string file;
        private List<core.Settings> values;

        public SettingsStore(string file)
        {
            this.file = file;
            values = File.Exists(file) ? action.SettingsAction.Parser.ParseFrom(File.ReadAllBytes(file)).Settings.ToList() : Defaults();
        }

        /// <summary>
        /// The stored entries that the request names; all of them for a request without entries.
        /// </summary>
        public IEnumerable<core.Settings> Read(ICollection<core.Settings> wanted)
        {
            return wanted.Count == 0 ? values : values.Where(value => wanted.Any(w => Key(w) == Key(value)));
        }

        public void Write(IEnumerable<core.Settings> changes)
        {
            foreach (core.Settings change in changes)
            {
                values.RemoveAll(value => Key(value) == Key(change));
                values.Add(change.Clone());
            }
            Save();
        }

        public void Reset()
        {
            values = Defaults();
            Save();
        }

        public core.Settings Find(core.Settings wanted)
        {
            return values.FirstOrDefault(value => Key(value) == Key(wanted));
        }

        private void Save()
        {
            action.SettingsAction all = new action.SettingsAction();
            all.Settings.AddRange(values);
            File.WriteAllBytes(file, all.ToByteArray());
        }

        private static int Key(core.Settings setting)
        {
            FieldDescriptor outer = core.Settings.Descriptor.Oneofs[0].Accessor.GetCaseFieldDescriptor(setting);
            IMessage inner = (IMessage)outer.Accessor.GetValue(setting);
            FieldDescriptor innerCase = inner.Descriptor.Oneofs.Count > 0 ? inner.Descriptor.Oneofs[0].Accessor.GetCaseFieldDescriptor(inner) : null;
            return outer.FieldNumber * 100 + (innerCase == null ? 0 : innerCase.FieldNumber);
        }

        private static List<core.Settings> Defaults()
        {
            ScanSettings scan = new ScanSettings(null);
            LogSettings log = new LogSettings(null);
            return new List<core.Settings>
            {
                scan.SetOnAccess(true), scan.SetOnAccessPua(true), scan.SetLiveScanOnStartup(false),
                scan.SetUseDefaultFileSize(true), scan.SetFileSize(128), scan.SetSigQaEnabled(true),
                scan.SetAutoStartUsbScan(false), scan.SetWscStatus(true),
                log.SetLogLiveScan(true), log.SetScanLog(true), log.SetScanLogAll(false), log.SetScanLogOverride(true),
                new ExtrasSettings(null).SetAdminPasswd(string.Empty),
                new core.Settings { FileExclusion = new core.settings.FileExclusions() },
                new core.Settings { ProcessExclusion = new core.settings.ProcessExclusions() },
                new core.Settings { Update = new core.settings.Update { AutoUpdate = true } },
                new core.Settings { Update = new core.settings.Update { UseProxy = false } },
                new core.Settings { Update = new core.settings.Update { UseDefaultProxy = true } },
                new core.Settings { Update = new core.settings.Update { ProxyServer = string.Empty } },
                new core.Settings { Update = new core.settings.Update { ProxyPort = 8080 } },
                new core.Settings { Update = new core.settings.Update { ProxyUser = string.Empty } },
                new core.Settings { Update = new core.settings.Update { ProxyPassword = string.Empty } },
                new core.Settings { Update = new core.settings.Update { UpdateServer = "update.invalid" } },
            };
        }
    }
}
