/*
 * Fetches a license key from the SOAP service and installs it, with a shared base that picks the
 * step and two product variants. Connect always identifies the user first. It then either stops
 * for a connectivity check or reads key and type from the SOAP client and hands them to Setup or
 * SetLicense. Successful installs go through Program.SetLicenseByPipe. The MSAV variant may first
 * open the Email dialog to collect a missing address, and only the DORLERIA variant uploads a
 * support archive.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Security.Principal;
using System.Windows.Forms;
using GuardxCsLib;
using command;
using mguardxlib;

namespace obtenia
{
    public abstract class LicenseController
    {
        /// <summary>
        /// Each controller gets its own SOAP client, so identification in Connect and the later
        /// key, type and status reads all go through the same instance.
        /// </summary>
        protected SoapclientInterface _soapclient;
        /// <summary>
        /// The variants show messages through this delegate, while the SOAP client built below
        /// receives Program.MutableMessageBox directly.
        /// </summary>
        protected MessageBoxDelegate MutableMessageBox;
        protected PipeCommands _pipeClient;

        public abstract int IdentifyUser(bool forceUserCreation = false);
        public abstract int SendSupportInfo();
        public abstract int Setup(string licenseKey, string licenseType);
        public abstract int SetLicense(string licenseKey, string licenseType);
        public abstract bool SetEmailAddress(string emailAddress);

        public LicenseController(PipeCommands pipeClient, MessageBoxDelegate fnMessagebox)
        {
            MutableMessageBox = fnMessagebox;
            _soapclient = new SoapclientInterface(Program.MutableMessageBox);
            _pipeClient = pipeClient;
        }

        public int Connect(bool CheckConnectionParam, bool NoPipeParam = false, bool SetupParam = false,
            bool ForceUserCreation = false, bool NoParams = false)
        {
            // Identification runs before every branch, so even a connectivity check contacts the
            // server. ForceUserCreation is passed on, but the MSAV override always sends false.
            int answer = IdentifyUser(ForceUserCreation);

            // A connectivity check returns the raw identification code (0 on success) and never
            // reads or installs a license.
            if (CheckConnectionParam)
            {
                if (answer == 0)
                {
                    Program.Log("Connectivity check successful");
                    return 0;
                }

                Program.Log("Connectivity check failed");
                return answer;
            }

            string licenseKey = _soapclient.GetLicenseKey();
            string licenseType = _soapclient.GetLicenseType();

            // Setup and no-pipe runs take precedence: with SetupParam true, Setup is called even
            // in silent mode. Combinations reaching neither branch return -23.
            if (SetupParam || NoPipeParam)
            {
                return Setup(licenseKey, licenseType);
            }
            else if (NoParams || Program.IsSilent())
            {
                // IsPipeConnected already logs and shows the failure, so -21 is returned without
                // another message.
                if (!Program.IsPipeConnected())
                {
                    return -21;
                }

                return SetLicense(licenseKey, licenseType);
            }
            else
            {
                Program.Log("invalid parameter");
                return -23;
            }
        }


        

    }

    /// <summary>
    /// Identifies as the DORLERIA product, reads the device id and license serial once at
    /// construction, and can upload a support archive.
    /// </summary>
    public class LicenseControllerDORLERIA : LicenseController
    {
        /// <summary>
        /// sid and serial are filled only in the constructor and read only by SendSupportInfo.
        /// serial stays null when no license is found.
        /// </summary>
        private uint sid;
        private string serial;
        public LicenseControllerDORLERIA(PipeCommands pipeClient, MessageBoxDelegate fnMessagebox) : base(pipeClient, fnMessagebox)
        {
            Program.protoHelper.GetDeviceInfos(out sid);
            BestLicense lb = Program.protoHelper.GetLicense();
            if (lb != null)
            {
                serial = lb.License.SerialNumber;
            }
        }

        /// <summary>
        /// Identify user
        /// </summary>
        /// <param name="forceUserCreation">if set, a new user with identification data will be created</param>
        /// <returns>0 if operation was successful</returns>
        public override int IdentifyUser(bool forceUserCreation)
        {
            return this._soapclient.IdentifyUser(SoapclientInterface.ProductType.DORLERIA, forceUserCreation);
        }

        /// <summary>
        /// A "NONE" type returns -25 with only a log entry. SetLicense below does the same check
        /// but also informs the user.
        /// </summary>
        public override int Setup(string licenseKey, string licenseType)
        {
            if (licenseType == "NONE")
            {
                Program.Log("License not available.");
                return -25;
            }
            Program.Log("Adding license.");

            return Program.SetLicenseByPipe(licenseKey);
        }

        public override int SetLicense(string licenseKey, string licenseType)
        {
            if (licenseType == "NONE")
            {
                Program.Log("No valid license, please order", common.LogLevel.Alert);
                MutableMessageBox(Lang.Get("SoapclientInvalidLicense"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                if (!Program.IsSilent())
                {
                    Process.Start("http://www.contoso.example/antivirus");
                }

                return -25;
            }

            return Program.SetLicenseByPipe(licenseKey);
        }

        /// <summary>
        /// Saves a support archive to the temp folder and uploads it with serial, device id, host
        /// name and OS version. Returns 0 on success, -23 when the upload throws, -30 when the
        /// answer is not "OK", and -31 when the archive could not be saved.
        /// </summary>
        public override int SendSupportInfo()
        {
            string path = Path.GetTempPath() + "support.zip";
            // This helper gets an empty auth token, an always-true authorization check and a no-op
            // counter, the same callbacks Program uses.
            ProtoHelper ph = new ProtoHelper(_pipeClient, () => string.Empty, () => true, () => { });

            if (ph.SaveSupportfile(path))
            {
                byte[] file;

                try
                {
                    file = File.ReadAllBytes(path);
                }
                catch (Exception exception)
                {
                    Program.Log("Failed to read support file (" + path + "): " + exception);
                    // An unreadable archive is still reported, with an empty byte array as
                    // payload, so the server call goes ahead.
                    file = new byte[] { };
                }

                IPHostEntry ipHostInfo = Dns.GetHostEntry(Environment.MachineName);
                string answer = "";

                try
                {
                    answer = _soapclient.setStatusReport(
                        serial,
                        sid,
                        ipHostInfo.HostName,
                        Environment.OSVersion.VersionString,
                        file
                    );
                }
                catch (System.Exception ex)
                {
                    Program.Log("Internal Error (Supportinfo upload): " +  ex.ToString(), common.LogLevel.Alert);
                    Program.Log("Error details: serial: " + serial + "; crccsid: " + sid + "; hostname: " + ipHostInfo.HostName
                        + "; windowsversion: " + Environment.OSVersion.VersionString
                        + "; filebytes: " + (file == null ? null : file.ToString()));
                    MutableMessageBox(Lang.Get("SoapclientInternalError") + " (Supportinfo upload):\n" + ex.Message, 
                           MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return -23;
                }

                if (answer != "OK")
                {
                    Program.Log("Support information could not be transfered. No DORLERIA License - Error: "
                      + answer, common.LogLevel.Alert);
                    MutableMessageBox(Lang.Get("SoapclientSupportInfoTransmissionFailed"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return -30;
                }
            }
            else
            {
                Program.Log("Support information could not be saved", common.LogLevel.Alert);
                MutableMessageBox(Lang.Get("SoapclientSupportInfoSaveFailed"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -31;
            }

            // The temporary archive is deleted only on full success; every error return leaves it
            // in the temp folder.
            File.Delete(path);
            Program.Log("Support information transfered");
            MutableMessageBox(Lang.Get("SoapclientSupportInfoSent"),
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return 0;
        }

        /// <summary>
        /// This variant has no e-mail update and always reports false.
        /// </summary>
        public override bool SetEmailAddress(string emailAddress)
        {
            return false;
        }
    }

    /// <summary>
    /// Variant for the MSAV product. It never forces user creation, refuses support uploads with
    /// -23, and checks the user status before installing, asking for an e-mail address when none is
    /// stored.
    /// </summary>
    public class LicenseControllerMSAV : LicenseController
    {
        public LicenseControllerMSAV(PipeCommands pipeClient, MessageBoxDelegate fnMessagebox) : base(pipeClient, fnMessagebox)
        {}

        public override int IdentifyUser(bool forceUserCreation = false)
        {
            return _soapclient.IdentifyUser(SoapclientInterface.ProductType.MSAV, false);
        }

        public override int SendSupportInfo()
        {
            Program.Log("invalid license type, sending support info is not supported", common.LogLevel.Alert);
            return -23;
        }

        /// <summary>
        /// Any identity whose name contains "SYSTEM" counts as a system account, and no dialog is
        /// shown for it.
        /// </summary>
        private static bool IsSystemUser()
        {
            using (var identity = WindowsIdentity.GetCurrent())
            {
                return identity.Name.Contains("SYSTEM");
            }
        }

        /// <summary>
        /// Returns -33 without a dialog under a system account. Otherwise it returns the Email
        /// form's result after it closes: 0, -26 or -33.
        /// </summary>
        private int ShowEmailWindow(string licenseKey)
        {
            if (IsSystemUser())
            {
                return -33;
            }

            Program.Log("Showing e-mail dialog.");
            Email email = new Email(licenseKey, _soapclient);
            // This one-shot timer fires about 100 ms after ShowDialog starts its message loop,
            // raises and focuses the dialog once it is actually shown, then stops itself.
            Timer t = new Timer();
            t.Interval = 100;
            t.Tick += delegate
            {
                email.WindowState = FormWindowState.Normal;
                email.BringToFront();
                email.TopMost = true;
                email.Focus();
                email.Activate();
                t.Stop();
            };
            t.Start();
            email.ShowDialog();
            return email.result;
        }

        public override int Setup(string licenseKey, string licenseType)
        {
            // NONE, SUSPENDED and UNDEF return -23. Any other status installs directly when an
            // e-mail is stored, or otherwise goes through the e-mail dialog, which saves the
            // address and then installs.
            string userStatus = _soapclient.GetUserStatus();
            Program.Log("User status = " + userStatus);

            if (userStatus != "NONE" && userStatus != "SUSPENDED" && userStatus != "UNDEF")
            {
                if (!string.IsNullOrEmpty(_soapclient.GetEmail()))
                {
                    Program.Log("Adding license by service.");
                    return Program.SetLicenseByPipe(licenseKey);
                }
                else
                {
                    return ShowEmailWindow(licenseKey);
                }
            }

            Program.Log("Unknown user status: Showing Tarif window.");
            return -23;
        }

        public override int SetLicense(string licenseKey, string licenseType)
        {
            // Unlike Setup, only NONE blocks here, so SUSPENDED or UNDEF still go on to install.
            // The licenseType argument is not used.
            string userStatus = _soapclient.GetUserStatus();
            if (userStatus == "NONE")
            {
                Program.Log("License Error: license not available.");   
                return -25;
            }

            return Program.SetLicenseByPipe(licenseKey);
        }

        /// <summary>
        /// Command-line counterpart of the dialog's save: same format check and server call, with
        /// results also written to the console. Returns true only when the server answers "OK".
        /// </summary>
        public override bool SetEmailAddress(string emailAddress)
        {
            if (!StringHelper.IsMail(emailAddress))
            {
                Program.Log("Email format error: " + emailAddress);
                Console.WriteLine("Email format error: " + emailAddress);
                return false;
            }
            else
            {
                string response = _soapclient.setEmail(emailAddress);
                if (response == "OK")
                {
                    Program.Log("User data updated.");
                    Console.WriteLine("User data updated. email address updated: " + emailAddress);
                    return true;
                }
                else
                {
                    Program.Log("Could not update user data.");
                    Console.WriteLine("Could not update user data. ErrorCode = " + response);
                    return false;
                }
            }
        }
    }
}
