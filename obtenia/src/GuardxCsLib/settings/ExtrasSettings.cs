
/*
 * Wraps an admin password value in an Extras settings message inside a core.Settings for the
 * caller to send. Nothing is sent by this class.
 */
namespace GuardxCsLib.settings
{
    public class ExtrasSettings
    {
        private ProtoHelper protoHelper;

        public ExtrasSettings(ProtoHelper protoHelper)
        {
            this.protoHelper = protoHelper;
        }
        
        public core.Settings SetAdminPasswd(string value)
        {
            core.settings.Extras newSetting = new core.settings.Extras();
            newSetting.AdminPasswd = value;
            core.Settings wrappedNewSetting = new core.Settings();
            wrappedNewSetting.Extras = newSetting;

            return wrappedNewSetting;
        }
    }
}
