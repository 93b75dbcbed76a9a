
/*
 * Reads the two on-access scan flags from the core service and builds single-field scan settings
 * messages. Scan is a oneof, so each Set method wraps exactly one field in its own core.Settings.
 * SetSystemProtection collects several of these into one SettingsAction. Only ReadOnAccess
 * communicates with the service through ProtoHelper; the other methods just build messages.
 */
namespace GuardxCsLib.settings
{
    public class ScanSettings
    {
        private ProtoHelper protoHelper;

        public ScanSettings(ProtoHelper protoHelper)
        {
            this.protoHelper = protoHelper;
        }

        /// <summary>
        /// Both outputs stay false if the request fails with a ProtoException or the reply lacks a
        /// matching entry.
        /// </summary>
        public void ReadOnAccess(out bool onAccess, out bool onAccessPua)
        {
            onAccess = false;
            onAccessPua = false;

            core.Settings onAccessQuery = new core.Settings();
            onAccessQuery.Scan = new core.settings.Scan();
            // Assigning the field selects its case in the Scan oneof, which tells the service
            // which value is being asked for. A separate query is built for each flag because one
            // Scan message holds only one case.
            onAccessQuery.Scan.OnAccess = false;
            core.Settings onAccessPuaQuery = new core.Settings();
            onAccessPuaQuery.Scan = new core.settings.Scan();
            onAccessPuaQuery.Scan.OnAccessPua = false;
            action.SettingsAction settingsAction = new action.SettingsAction();
            settingsAction.ActionType = common.ActionType.Read;
            settingsAction.Settings.Add(onAccessQuery);
            settingsAction.Settings.Add(onAccessPuaQuery);

            try
            {
                communication.Response response = protoHelper.SendCommand(protoHelper.CreateSettingsCore(settingsAction, common.ActionType.Read));
                // Entries other than Scan, and other Scan cases, are ignored. If a case appears
                // twice, the last entry wins.
                foreach (core.Settings setting in response.Core.Settings.Settings)
                {
                    if (setting.SettingCase == core.Settings.SettingOneofCase.Scan)
                    {
                        switch (setting.Scan.ScanCase)
                        {
                            case core.settings.Scan.ScanOneofCase.OnAccess:
                                onAccess = setting.Scan.OnAccess;
                                break;
                            case core.settings.Scan.ScanOneofCase.OnAccessPua:
                                onAccessPua = setting.Scan.OnAccessPua;
                                break;
                        }
                    }
                }
            }
            catch (ProtoException) { }
        }

        /// <summary>
        /// Like every Set method below, this returns a new wrapper holding a single Scan field. Two
        /// values can therefore never be combined in one Scan message and must be added as separate
        /// entries.
        /// </summary>
        public core.Settings SetOnAccess(bool value)
        {
            core.settings.Scan newSetting = new core.settings.Scan();
            newSetting.OnAccess = value;
            core.Settings wrappedNewSetting = new core.Settings();
            wrappedNewSetting.Scan = newSetting;

            return wrappedNewSetting;
        }

        public core.Settings SetOnAccessPua(bool value)
        {
            core.settings.Scan newSetting = new core.settings.Scan();
            newSetting.OnAccessPua = value;
            core.Settings wrappedNewSetting = new core.Settings();
            wrappedNewSetting.Scan = newSetting;

            return wrappedNewSetting;
        }

        public core.Settings SetLiveScanOnStartup(bool value)
        {
            core.settings.Scan newSetting = new core.settings.Scan();
            newSetting.LivescanOnStartup = value;
            core.Settings wrappedNewSetting = new core.Settings();
            wrappedNewSetting.Scan = newSetting;

            return wrappedNewSetting;
        }

        public core.Settings SetUseDefaultFileSize(bool value)
        {
            core.settings.Scan newSetting = new core.settings.Scan();
            newSetting.UseDefaultFilesize = value;
            core.Settings wrappedNewSetting = new core.Settings();
            wrappedNewSetting.Scan = newSetting;

            return wrappedNewSetting;
        }

        public core.Settings SetFileSize(int value)
        {
            core.settings.Scan newSetting = new core.settings.Scan();
            // The int is passed through unchanged, with no range check here.
            newSetting.Filesize = value;
            core.Settings wrappedNewSetting = new core.Settings();
            wrappedNewSetting.Scan = newSetting;

            return wrappedNewSetting;
        }

        public core.Settings SetSigQaEnabled(bool value)
        {
            core.settings.Scan newSetting = new core.settings.Scan();
            newSetting.SigQaEnabled = value;
            core.Settings wrappedNewSetting = new core.Settings();
            wrappedNewSetting.Scan = newSetting;

            return wrappedNewSetting;
        }

        public core.Settings SetAutoStartUsbScan(bool value)
        {
            core.settings.Scan newSetting = new core.settings.Scan();
            newSetting.AutoStartUsbScan = value;
            core.Settings wrappedNewSetting = new core.Settings();
            wrappedNewSetting.Scan = newSetting;

            return wrappedNewSetting;
        }

        public core.Settings SetWscStatus(bool value)
        {
            core.settings.Scan newSetting = new core.settings.Scan();
            newSetting.WscStatus = value;
            core.Settings wrappedNewSetting = new core.Settings();
            wrappedNewSetting.Scan = newSetting;

            return wrappedNewSetting;
        }

        // High-Level API calls

        public action.SettingsAction SetSystemProtection(bool fEnable, bool fWscParam = false)
        {
            // With fWscParam false, the action holds only the on-access entry. With true, it also
            // holds WSC status and startup live scan set to the same value, so
            // SetSystemProtection(false, true) yields three entries, all false.
            action.SettingsAction settingsAction = new action.SettingsAction();

            settingsAction.Settings.Add(SetOnAccess(fEnable));
            if (fWscParam)
            {
                settingsAction.Settings.Add(SetWscStatus(fEnable));
                settingsAction.Settings.Add(SetLiveScanOnStartup(fEnable));
            }

            return settingsAction;
        }

    }
}
