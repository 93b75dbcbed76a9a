/*
 * Sends scan profile and scan progress requests through ProtoHelper.SendCommand and maps the
 * answers into library types. Listing profiles lets the ProtoException through, so the caller can
 * tell a failed list from an empty one. Add, update, delete and the scan controls swallow that
 * exception, and Progress hands back an empty ScanProgressAction whose zero values become the
 * failure results. Starting, stopping, pausing, resuming and querying all go through Progress,
 * which wraps each ScanProgressAction in its own CoreActions.
 */
using System;
using System.Collections.Generic;
using Google.Protobuf.Collections;
using GuardxCsLib.scans.scanprofile;
using ProfileAction = action.ScanProfileAction.Types.Action;
using ProgressAction = action.ScanProgressAction.Types.Action;

namespace GuardxCsLib.scans
{
    /// <summary>
    /// Scan profiles and scans at the service. Only GetScanProfiles throws; the other calls give
    /// their defaults when the service fails.
    /// </summary>
    public class ProtoScanProfiles
    {
        private ProtoHelper protoHelper;

        public ProtoScanProfiles(ProtoHelper protoHelper)
        {
            this.protoHelper = protoHelper;
        }

        /// <summary>
        /// The system scan times are those of the full scan profile; MinServiceDateTime for never.
        /// </summary>
        public RepeatedField<core.ScanProfile> GetScanProfiles(out DateTime lastSystemScan, out DateTime nextSystemScan)
        {
            action.ScanProfileAction answer = protoHelper.SendCommand(new common.CoreActions
            {
                ScanProfile = new action.ScanProfileAction { Action = ProfileAction.List }
            }).Core.ScanProfile;
            lastSystemScan = ProtoHelper.ToServiceDateTime(answer.LastSystemScan);
            nextSystemScan = ProtoHelper.ToServiceDateTime(answer.NextSystemScan);
            // The protobuf repeated field from the answer is returned itself, not a copy.
            return answer.Profiles;
        }

        public void AddScanProfile(core.ScanProfile scanProfile)
        {
            // The collection initializer adds the profile to the action's repeated field; the
            // service's answer is not read.
            ChangeProfiles(new action.ScanProfileAction { Action = ProfileAction.Add, Profiles = { scanProfile } });
        }

        public void UpdateScanProfile(core.ScanProfile scanProfile)
        {
            ChangeProfiles(new action.ScanProfileAction { Action = ProfileAction.Update, Profiles = { scanProfile } });
        }

        public void DeleteProfile(string profileId)
        {
            // Delete goes by id alone; no profile is sent.
            ChangeProfiles(new action.ScanProfileAction { Action = ProfileAction.Delete, ScanProfileId = profileId });
        }

        /// <summary>
        /// Failures are dropped, so the caller learns of a refused change only by listing the
        /// profiles again.
        /// </summary>
        private void ChangeProfiles(action.ScanProfileAction profileAction)
        {
            try
            {
                protoHelper.SendCommand(new common.CoreActions { ScanProfile = profileAction });
            }
            catch (ProtoException)
            {
            }
        }

        public Globals.ScanStartResult StartScan(string profileId, action.ScanProgressAction.Types.ExclusionHandling exclusionHandling)
        {
            return Start(new action.ScanProgressAction { ScanProfileId = profileId, ExclusionHandling = exclusionHandling });
        }

        /// <summary>
        /// Scans the paths under the service's temporary profile.
        /// </summary>
        public Globals.ScanStartResult StartScan(List<string> paths, action.ScanProgressAction.Types.ExclusionHandling exclusionHandling)
        {
            // Paths = { paths } adds every entry of the list; no profile id is set.
            return Start(new action.ScanProgressAction { Paths = { paths }, ExclusionHandling = exclusionHandling });
        }

        private Globals.ScanStartResult Start(action.ScanProgressAction start)
        {
            // Action is set here, after the caller's fields, so both StartScan overloads always
            // send Start.
            start.Action = ProgressAction.Start;
            // Cast by number to Globals.ScanStartResult, so a failed request gives the value 0.
            return (Globals.ScanStartResult)Progress(start).StartResult;
        }

        public void StopScan(string profileId)
        {
            // The answer is ignored, so a failed stop goes unreported; pause and resume behave the
            // same way.
            Progress(new action.ScanProgressAction { Action = ProgressAction.Stop, ScanProfileId = profileId });
        }

        public void PauseScan(string profileId)
        {
            Progress(new action.ScanProgressAction { Action = ProgressAction.Pause, ScanProfileId = profileId });
        }

        public void ResumeScan(string profileId)
        {
            Progress(new action.ScanProgressAction { Action = ProgressAction.Resume, ScanProfileId = profileId });
        }

        public ScanDetails QueryScanProgress(string profileId)
        {
            // On failure the empty answer yields zero counts, an empty current path and
            // MinServiceDateTime for both times.
            action.ScanProgressAction progress = Progress(new action.ScanProgressAction { Action = ProgressAction.Query, ScanProfileId = profileId });
            return new ScanDetails
            {
                state = ScanprofileHelper.ProtoStateToState(progress.State),
                filesScanned = progress.FilesScanned,
                filesTotal = progress.FilesTotal,
                infectionsFound = progress.InfectionsFound,
                countInProgress = progress.CountInProgress,
                currentPath = progress.CurrentPath,
                duration = progress.Duration,
                started = ProtoHelper.ToServiceDateTime(progress.Started),
                finished = ProtoHelper.ToServiceDateTime(progress.Finished)
            };
        }

        /// <summary>
        /// An empty answer stands in when the request fails.
        /// </summary>
        private action.ScanProgressAction Progress(action.ScanProgressAction progressAction)
        {
            try
            {
                // Only the ScanProgress part of the answer's Core is kept.
                return protoHelper.SendCommand(new common.CoreActions { ScanProgress = progressAction }).Core.ScanProgress;
            }
            catch (ProtoException)
            {
                return new action.ScanProgressAction();
            }
        }
    }
}
