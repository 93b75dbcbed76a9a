/*
 * Keeps a quarantine on disk. The infection list is stored as protobuf in infections.bin, the ids
 * already sent to the lab are kept as lines in sent.txt, and each quarantined file is moved to its
 * id plus ".quarantine" inside the folder. Add gives each new entry the highest id plus one and
 * always records it as a Virus with SignatureId 1. Perform picks entries by id, filters them by
 * state for each action, and moves files between their original path and the backup. Both Add and
 * Perform rewrite the list file afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;
using QuarantineActionType = action.QuarantineAction.Types.Action;
using InfectionState = core.Infection.Types.State;

namespace guardxservice
{
    /// <summary>
    /// The infections found, and their files moved into the quarantine folder (named by id). The
    /// list and the ids already sent to the lab are kept in that folder.
    /// </summary>
    class Quarantine
    {
        public const string ALL_SENT = "All infections have already been sent!";

        private readonly string folder;
        private readonly string listFile;
        private readonly string sentFile;
        private readonly List<core.Infection> infections;
        private readonly HashSet<uint> sent;

        public Quarantine(string folder)
        {
            this.folder = folder;
            Directory.CreateDirectory(folder);
            listFile = Path.Combine(folder, "infections.bin");
            sentFile = Path.Combine(folder, "sent.txt");
            infections = File.Exists(listFile) ? action.InfectionAction.Parser.ParseFrom(File.ReadAllBytes(listFile)).Infections.ToList() : new List<core.Infection>();
            sent = File.Exists(sentFile) ? new HashSet<uint>(File.ReadAllLines(sentFile).Select(uint.Parse)) : new HashSet<uint>();
        }

        public IEnumerable<core.Infection> Infections
        {
            get { return infections; }
        }

        /// <summary>
        /// Moves an infected file into quarantine. The service reports paths the Windows way.
        /// </summary>
        public core.Infection Add(string file, string signatureName)
        {
            core.Infection infection = new core.Infection
            {
                InfectionId = infections.Count == 0 ? 1 : infections.Max(i => i.InfectionId) + 1,
                InfectionType = core.Infection.Types.InfectionType.Virus,
                DateFound = Timestamp.FromDateTime(DateTime.UtcNow),
                SignatureName = signatureName,
                SignatureId = 1,
                Suggestion = core.Infection.Types.Suggestion.BackupAndDelete,
                FileSize = (ulong)new FileInfo(file).Length,
                OriginType = core.Infection.Types.OriginType.File,
                FullPath = file.Replace('/', '\\'),
                State = InfectionState.Exists
            };
            infections.Add(infection);
            Backup(infection);
            Save();
            return infection;
        }

        /// <summary>
        /// Returns the service's error text, or null when the action was done.
        /// </summary>
        public string Perform(action.QuarantineAction request, Action<string> log)
        {
            List<core.Infection> chosen = infections.Where(i => request.InfectionIds.Contains(i.InfectionId)).ToList();
            switch (request.Action)
            {
                case QuarantineActionType.ClearList:
                    foreach (core.Infection infection in chosen)
                    {
                        File.Delete(BackupOf(infection));
                        infections.Remove(infection);
                    }
                    break;
                case QuarantineActionType.PurgeSystem:
                    foreach (core.Infection infection in chosen.Where(i => File.Exists(OriginalOf(i))))
                    {
                        File.Delete(OriginalOf(infection));
                        infection.State = File.Exists(BackupOf(infection)) ? InfectionState.BackedUp : InfectionState.Deleted;
                        log("Removed " + infection.FullPath + " (" + infection.SignatureName + ")");
                    }
                    log("System cleaned: " + chosen.Count + " entries checked.");
                    break;
                case QuarantineActionType.Restore:
                    foreach (core.Infection infection in chosen.Where(i => i.State == InfectionState.BackedUp))
                    {
                        MoveBack(infection, InfectionState.Exists);
                    }
                    break;
                case QuarantineActionType.TempIgnore:
                    foreach (core.Infection infection in chosen.Where(i => i.State == InfectionState.BackedUp || i.State == InfectionState.Exists))
                    {
                        MoveBack(infection, InfectionState.Ignored);
                    }
                    break;
                case QuarantineActionType.Unignore:
                    foreach (core.Infection infection in chosen.Where(i => i.State == InfectionState.Ignored))
                    {
                        Backup(infection);
                    }
                    break;
                case QuarantineActionType.DeleteWithBackup:
                    foreach (core.Infection infection in chosen.Where(i => i.State == InfectionState.Exists || i.State == InfectionState.Ignored))
                    {
                        Backup(infection);
                    }
                    break;
                case QuarantineActionType.PerformSuggestions:
                    // The only suggestion this service makes is BackupAndDelete.
                    foreach (core.Infection infection in chosen.Where(i => i.State == InfectionState.Exists))
                    {
                        Backup(infection);
                    }
                    break;
                case QuarantineActionType.DeleteNoBackup:
                    foreach (core.Infection infection in chosen)
                    {
                        File.Delete(OriginalOf(infection));
                        File.Delete(BackupOf(infection));
                        infection.State = InfectionState.Deleted;
                    }
                    break;
                case QuarantineActionType.SendToLab:
                    List<core.Infection> sendable = chosen.Where(i => i.State == InfectionState.Exists || i.State == InfectionState.BackedUp || i.State == InfectionState.Ignored).ToList();
                    if (sendable.All(i => sent.Contains(i.InfectionId)))
                    {
                        return ALL_SENT;
                    }
                    action.QuarantineAction.Types.LabReportSender sender = request.LabReportSender;
                    foreach (core.Infection infection in sendable.Where(i => sent.Add(i.InfectionId)))
                    {
                        log("Sent to the lab: " + infection.FullPath + (sender != null && sender.EmailAddress.Length > 0 ? ", reply to " + sender.EmailAddress : ", anonymous"));
                    }
                    File.WriteAllLines(sentFile, sent.Select(id => id.ToString()));
                    break;
            }
            Save();
            return null;
        }

        /// <summary>
        /// The quarantined files of the chosen entries, each with a name for it.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> Backups(IEnumerable<uint> ids)
        {
            return infections.Where(i => ids.Contains(i.InfectionId) && File.Exists(BackupOf(i)))
                .Select(i => new KeyValuePair<string, string>(BackupOf(i), i.InfectionId + "_" + Path.GetFileName(OriginalOf(i))));
        }

        private void Backup(core.Infection infection)
        {
            File.Move(OriginalOf(infection), BackupOf(infection));
            infection.State = InfectionState.BackedUp;
        }

        private void MoveBack(core.Infection infection, InfectionState state)
        {
            if (File.Exists(BackupOf(infection)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(OriginalOf(infection)));
                File.Move(BackupOf(infection), OriginalOf(infection));
            }
            infection.State = state;
        }

        private string BackupOf(core.Infection infection)
        {
            return Path.Combine(folder, infection.InfectionId + ".quarantine");
        }

        private static string OriginalOf(core.Infection infection)
        {
            return infection.FullPath.Replace('\\', Path.DirectorySeparatorChar);
        }

        private void Save()
        {
            action.InfectionAction all = new action.InfectionAction();
            all.Infections.AddRange(infections);
            File.WriteAllBytes(listFile, all.ToByteArray());
        }
    }
}
