/*
 * Builds settings messages for file and process exclusions, with the list conversion done by
 * ProtoHelper. The returned core.Settings objects are not sent here; the caller passes them on.
 */
using System.Collections.Generic;

namespace GuardxCsLib.settings
{
    public class ExclusionSettings
    {
        private ProtoHelper protoHelper;

        public ExclusionSettings(ProtoHelper protoHelper)
        {
            this.protoHelper = protoHelper;
        }

        /// <summary>
        /// Each path in the list becomes a file-exclusion entry, and the set is wrapped in a single
        /// core.Settings.
        /// </summary>
        public core.Settings SetFileExclusions(List<string> fileExclusions)
        {
            core.settings.FileExclusions newSetting = new core.settings.FileExclusions();
            newSetting.Files.AddRange(protoHelper.PathListToProtoFileExclusions(fileExclusions));
            core.Settings wrappedNewSetting = new core.Settings();
            wrappedNewSetting.FileExclusion = newSetting;

            return wrappedNewSetting;
        }

        /// <summary>
        /// The process-name list is converted in one call, and the resulting message is wrapped the
        /// same way.
        /// </summary>
        public core.Settings SetProcessExclusions(List<string> processExclusions)
        {
            core.settings.ProcessExclusions newSetting = protoHelper.ProcessNameListToProtoProcessExclusions(processExclusions);
            core.Settings wrappedNewSetting = new core.Settings();
            wrappedNewSetting.ProcessExclusion = newSetting;

            return wrappedNewSetting;
        }
    }
}
