/*
 * Reads the switches the Windows Security Center passes on the command line and acts on them.
 * ParseCommandlineParameters builds an instance whose flags reflect the switches.
 * StartedBySecurityCenter accepts only a mode switch combined with an action switch.
 * DORLERIAStartedBySecurityCenter turns the action flags into settings changes, an update, or
 * opening the renewal page via ProtoHelper and the shell. RunWindowsUpgradeMigrationCode starts
 * the updater process separately.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;

using GuardxCsLib.settings;

namespace GuardxCsLib
{
    /// <summary>
    /// Class to help to handle the commandline parameter triggered by the Windows Security Center
    /// </summary>
    public class WindowsSecurityCenter
    {
        /// <summary>
        /// Walks the public properties through TypeDescriptor and, for each one with a DefaultValue
        /// attribute, sets it to that value. Here that value is false for every flag.
        /// </summary>
        public WindowsSecurityCenter()
        {
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(this))
            {
                DefaultValueAttribute attribute = (DefaultValueAttribute)property.Attributes[typeof(DefaultValueAttribute)];
                if (attribute != null)
                {
                    property.SetValue(this, attribute.Value);
                }
            }
        }

        public bool StartedBySecurityCenter()
        {
            // For example, "/av /update" returns true, while "/update" alone or "/av" alone
            // returns false.
            return IsSecCenterMode && (Enable || Disable || Update || Renew || WindowsUpgrade);
        }

        [DefaultValue(false)]
        public bool IsSecCenterMode { get; private set; }
        [DefaultValue(false)]
        public bool Enable { get; private set; }
        [DefaultValue(false)]
        public bool Disable { get; private set; }
        [DefaultValue(false)]
        public bool Update { get; private set; }
        [DefaultValue(false)]
        public bool Renew { get; private set; }
        [DefaultValue(false)]
        public bool WindowsUpgrade { get; private set; }

        public void RunWindowsUpgradeMigrationCode()
        {
            // GUARDX_FILEUPDATE.EXE startet bei Bedarf die Migrations-Operation
            // Relevanz: nach einem Betriebssystem-Upgrde, muss die jeweils andere Schutz-Komponente re-aktiviert bzw. die EICAR-Testdateien wiederhergestellt werden
            // Dies bedingt ggf. sehr zeitaufkommende innerregistry-Sicherungen, deshalb die Auslagerung in einen gesonderten, vom Hauptprogramm unabhängigen Prozess

            ProcessStartInfo elevatedStartInfo = new ProcessStartInfo();
            elevatedStartInfo.UseShellExecute = true;
            elevatedStartInfo.WorkingDirectory = Folders.GetBinDir();
            elevatedStartInfo.FileName = Files.GetGuardxUpExeFilename();
            elevatedStartInfo.Arguments = "-updatenow -binary";
            elevatedStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            // The "runas" verb asks for elevation and requires UseShellExecute to be true. The
            // process is started hidden.
            elevatedStartInfo.Verb = "runas";

            try
            { Process.Start(elevatedStartInfo); }
            catch
            {
                // If the elevated start throws, for example because the elevation prompt is
                // declined, the same command is started again without runas and with the default
                // window style. An exception from this second start is not caught.
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.WorkingDirectory = Folders.GetBinDir();
                startInfo.FileName = Files.GetGuardxUpExeFilename();
                startInfo.Arguments = "-updatenow -binary";
                Process.Start(startInfo);
            }
        }

        /// <summary>
        /// Matching ignores case through ToLower. Unknown switches are ignored, and repeated
        /// switches just set the same flag again. Both /av and /as select Security Center mode. The
        /// array is only read, despite being passed by ref.
        /// </summary>
        public static WindowsSecurityCenter ParseCommandlineParameters(ref string[] parameters)
        {
            WindowsSecurityCenter sc = new WindowsSecurityCenter();

            foreach (string parameter in parameters)
            {
                switch (parameter.ToLower())
                {
                    case "/av": sc.IsSecCenterMode = true; break;
                    case "/as": sc.IsSecCenterMode = true; break;
                    case "/enable": sc.Enable = true; break;
                    case "/update": sc.Update = true; break;
                    case "/renew": sc.Renew = true; break;
                    case "/disable": sc.Disable = true; break;
                    case "/upgrade": sc.WindowsUpgrade = true; break;
                }
            }
            return sc;
        }

        /// <summary>
        /// Each set flag is handled in turn, so several actions can run in one call. Enable turns
        /// on on-access scanning, the WSC status and the startup live scan together. Disable turns
        /// the same three off only when hasLicense is false; otherwise it just writes an info line
        /// to the service log. Update starts an update, and Renew opens the renewal web page with
        /// the shell's default handler.
        /// </summary>
        public void DORLERIAStartedBySecurityCenter(string[] parameters, ProtoHelper protoHelper, bool hasLicense)
        {
            ScanSettings scanSettings = new ScanSettings(protoHelper);

            if (Enable)
            {
                protoHelper.SetSettings(scanSettings.SetSystemProtection(true, true));
            }
            if (Disable)
            {
                // wenn noch lizenziert, beachten
                if (!hasLicense)
                {
                    protoHelper.SetSettings(scanSettings.SetSystemProtection(false, true));
                }
                else
                {
                    protoHelper.WriteToServiceLog(common.LogLevel.Info, "Disable call received, but license is still valid. Ignoring the call!");
                }
            }
            if (Update)
                protoHelper.StartUpdate();
            if (Renew)
                System.Diagnostics.Process.Start("http://www.shop.example/virenschutz");
        }
    }
}
