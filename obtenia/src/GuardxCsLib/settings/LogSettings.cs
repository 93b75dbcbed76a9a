
/*
 * Log options become settings messages here. Each setter makes a new Log message, sets one boolean
 * from its argument and wraps it in a core.Settings for the caller to send. No call reaches the
 * service here, and the setters share no state, so they can be called in any order and more than
 * once.
 */
namespace GuardxCsLib.settings
{
    /// <summary>
    /// Each setter returns a core.Settings holding only one Log field, so several log changes are
    /// sent as separate entries.
    /// </summary>
    public class LogSettings
    {
        private ProtoHelper protoHelper;

        public LogSettings(ProtoHelper protoHelper)
        {
            this.protoHelper = protoHelper;
        }

        public core.Settings SetLogLiveScan(bool value)
        {
            // A new Log message per call means nothing from an earlier call carries over. Only
            // LogLivescan is assigned, so the other fields keep their message defaults.
            core.settings.Log newSetting = new core.settings.Log();
            newSetting.LogLivescan = value;
            core.Settings wrappedNewSetting = new core.Settings();
            wrappedNewSetting.Log = newSetting;

            return wrappedNewSetting;
        }

        public core.Settings SetScanLog(bool value)
        {
            core.settings.Log newSetting = new core.settings.Log();
            newSetting.ScanLog = value;
            core.Settings wrappedNewSetting = new core.Settings();
            wrappedNewSetting.Log = newSetting;

            return wrappedNewSetting;
        }

        public core.Settings SetScanLogAll(bool value)
        {
            core.settings.Log newSetting = new core.settings.Log();
            newSetting.ScanLogAll = value;
            core.Settings wrappedNewSetting = new core.Settings();
            wrappedNewSetting.Log = newSetting;

            return wrappedNewSetting;
        }

        public core.Settings SetScanLogOverride(bool value)
        {
            core.settings.Log newSetting = new core.settings.Log();
            // This follows the same pattern as the setters above, and ScanLogOverride is the only
            // field it sets.
            newSetting.ScanLogOverride = value;
            core.Settings wrappedNewSetting = new core.Settings();
            wrappedNewSetting.Log = newSetting;

            return wrappedNewSetting;
        }
    }
}
