/*
 * Runs the license tool. Main sets networking and UI defaults and calls Initialize to create the
 * pipe client, ProtoHelper and fallback file log. It then refuses a second running instance,
 * parses switches into static flags, and runs setup, a connection selector or a support upload.
 * The controllers read these static flags and pipeClient through Program, so Initialize and
 * GetParameters must run before any controller is built. Log, MutableMessageBox, IsPipeConnected
 * and SetLicenseByPipe are the helpers the controllers and the Email dialog call back into.
 * Results are integer codes, with 0 for success, and Main returns them as the exit code.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using command;
using mguardxlib;
using GuardxCsLib;

using System.Windows.Forms;

namespace obtenia
{
    internal class Program
    {
        private static PipeCommands pipeClient;
        private static CMMyFileLog soapclientLog;
        /// <summary>
        /// Set to true in Initialize and again in Main and assigned nowhere else, so IsSilent
        /// returns true and MutableMessageBox shows nothing. The -silent switch only sets
        /// SilentParam.
        /// </summary>
        private static bool _silentMode;

        public static ProtoHelper protoHelper;
        /// <summary>
        /// Filled by GetParameters. Program.Connect forwards NoPipeParam, SetupParam,
        /// ForceUserCreation and NoParams to the controllers.
        /// </summary>
        public static bool SilentParam, CheckConnectionParam, NoPipeParam,
            SupportInfoParam, SetupParam, ForceUserCreation, NoParams;

        [DllImport("User32.dll", SetLastError = true)]
        public static extern int SetForegroundWindow(IntPtr hwnd);

        [DllImport("user32.dll")]
        public static extern int ShowWindow(IntPtr hWnd, int wFlags);

        public static void Log(string msg, common.LogLevel logType = common.LogLevel.Info)
        {
            msg = "[obtenia] " + msg;

            // Writes to the service log when the pipe is open, otherwise to soapclient.log in the
            // temp folder. Both objects come from Initialize, which Main calls before its first
            // Log.
            if (pipeClient.IsOpen())
            {
                protoHelper.WriteToServiceLog(logType, msg);
            }
            else
            {
                soapclientLog.Write((uint)logType, msg);
            }
        }

        public static bool IsSilent()
        {
            return _silentMode;
        }

        public static void Initialize()
        {
            _silentMode = true;
            // The pipe client, helper and file log must exist before Log, IsPipeConnected or any
            // controller is used.
            pipeClient = new PipeCommands(32773u);
            protoHelper = new ProtoHelper(pipeClient, GetAuthToken, CheckAuthorization, IncreaseNc);
            soapclientLog = new CMMyFileLog(Path.Combine(Path.GetTempPath(), "soapclient.log"));
            Lang.Initialize("dorleria");
        }

        [STAThread]
        static int Main(string[] parameters)
        {
            try
            {
                // No default proxy is used, so web requests that rely on it go out directly.
                WebRequest.DefaultWebProxy = null;

                // With ThrowException, UI-thread exceptions reach the catch in Main, are written
                // to the event log and end the run with -1.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // Relative paths resolve against the executable's folder from here on.
                Directory.SetCurrentDirectory(Application.StartupPath);
                // Request bodies are sent without first waiting for a 100-Continue reply.
                ServicePointManager.Expect100Continue = false;

                Initialize();

                string exeName = Path.GetFileNameWithoutExtension(Application.ExecutablePath);
                // The process list includes this process, so more than one match means another
                // copy is running, and this run ends with -28.
                if (Process.GetProcessesByName(exeName).Length > 1)
                {
                    Log(exeName + " already running.");
                    return -28;
                }
                else
                {
                    Log(exeName + " started.");
                    Log("Params: " + String.Join(",", parameters));
                    GetParameters(parameters);

                    // Silent mode is forced again after parsing, whatever switches were given.
                    _silentMode = true;
        
                    // Setup finds the first product that passes a connectivity check and runs that
                    // product's Connect. If neither answers, CheckConnection returns -22, and
                    // Connect also returns -22 for a value that is neither type.
                    if (SetupParam)
                    {
                        int licenseType = CheckConnection();
                        return Connect(licenseType);
                    }
                    else if (!HasLicense())
                    {
                        var connectionSelector = new ConnectionSelector(pipeClient);
                        DialogResult dialogResult = connectionSelector.ShowDialog();

                        if (dialogResult == DialogResult.Abort)
                        {
                            return -23;
                        }
                    }

                    if (SupportInfoParam)
                    {
                        // The controller is built before the pipe check, so its constructor's
                        // device and license reads happen even when -21 is returned.
                        LicenseControllerDORLERIA lc_dorleria = new LicenseControllerDORLERIA(pipeClient, MutableMessageBox);

                        if (!IsPipeConnected())
                        {
                            return -21;
                        }

                        return lc_dorleria.SendSupportInfo();
                    }
                }
            }
            catch (Exception exception)
            {
                try
                {
                    string sourceName = "Contoso Antivirus";
                    string logName = "Application";

                    // Creating an event source needs administrative rights. Any failure here is
                    // swallowed; the exit code is -1 either way.
                    if (!EventLog.SourceExists(sourceName))
                    {
                        EventLog.CreateEventSource(sourceName, logName);
                    }

                    EventLog.WriteEntry(sourceName, exception.ToString(), EventLogEntryType.Error, 999);
                }
                catch (Exception)
                {

                }
                // The caller must not take a failed run for success.
                return -1;
            }

            // Every other path that falls through reports 0.
            return 0;
        }

        /// <summary>
        /// A license counts only when present, with a non-empty serial, and not expired.
        /// </summary>
        static bool HasLicense()
        {
            ProtoHelper ph = protoHelper;
            BestLicense lb = ph.GetLicense();
            return (lb != null) && !String.IsNullOrEmpty(lb.License.SerialNumber) && !lb.HasExpired;
        }

        /// <summary>
        /// In silent mode nothing is shown and None is returned, so callers must not rely on a user
        /// answer.
        /// </summary>
        public static DialogResult MutableMessageBox(string text, MessageBoxButtons button, MessageBoxIcon icon)
        {
            if (!IsSilent())
            {
                return MessageBox.Show(text, "Contoso Antivirus", button, icon);
            }

            return DialogResult.None;
        }

        static void GetParameters(string[] args)
        {
            //set default
            SilentParam = false;
            // Flags are reset first, so the result depends only on args.
            CheckConnectionParam = false;
            NoPipeParam = false;
            SupportInfoParam = false;
            SetupParam = false;
            ForceUserCreation = false;
            NoParams = false;

            if (args.Length == 0)
            {
                Log("No parameters");
                // NoParams is set only for an empty list; any argument, even an unsupported one,
                // leaves it false.
                NoParams = true;
                return;
            }

            foreach (string l_param in args)
            {
                // A bare word stops parsing. In "-silent foo -setup", -setup is never seen.
                if (!l_param.StartsWith("-") && !l_param.StartsWith("/"))
                {
                    Log("unsupported argument: " + l_param);
                    break;
                }

                // Matching is case-insensitive but only for the "-" form. "/setup" passes the
                // prefix check, matches no case and is just logged.
                switch (l_param.ToUpper())
                {
                    case "-SILENT":
                        SilentParam = true;
                        break;

                    case "-SETUP":
                        // -setup implies silent, and -nopipe below implies forced user creation.
                        SilentParam = true;
                        SetupParam = true;
                        break;

                    case "-CHECKCONNECTION":
                        CheckConnectionParam = true;
                        break;

                    case "-NOPIPE":
                        ForceUserCreation = true;
                        NoPipeParam = true;
                        break;

                    case "-SUPPORTINFO":
                        SupportInfoParam = true;
                        break;

                    default:
                        Log("unsupported argument: " + l_param);
                        break;
                }
            }
        }

        /// <summary>
        /// Installs a key in one of two ways. Without a pipe it writes the key to a temp file and
        /// runs the service executable's import, returning its exit code, or -25 on an exception.
        /// With a pipe it asks the service and maps the answer to 0, -9 (license exists), -21
        /// (error) or -24 (anything else).
        /// </summary>
        public static int SetLicenseByPipe(string licenseKey)
        {
            // IsPipeConnected also logs and shows the no-connection message before the file-based
            // install starts.
            if (!IsPipeConnected())
            {
                try
                {
                    // The temp file holds only the key line and is not deleted here.
                    string downwardServiceLicenseFile = Path.GetTempFileName();
                    string GuardxserviceExePath = Files.GetGuardxserviceExePath();
  
                    using (StreamWriter outputFile = new StreamWriter(downwardServiceLicenseFile))
                    {
                            outputFile.WriteLine(licenseKey);
                            outputFile.Close();
                    }

                    Log("Adding license by service. Service: " + GuardxserviceExePath + "; License " + downwardServiceLicenseFile);
                    int res = StaticFunctions.CallGuardxserviceImportLicense(downwardServiceLicenseFile, GuardxserviceExePath);
                                        Log("Service exit code: " + res);

                    return res;
                }
                catch (Exception ex)
                {
                    MutableMessageBox("Lizenz konnte nicht hinzugefügt werden.\nAdding license failed.\n\n " + ex.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return -25;
                }
            }
            else
            {
                Globals.AddLicenseResult l_result = protoHelper.AddLicense(licenseKey);

                if (l_result == Globals.AddLicenseResult.ERROR)
                {
                    Log("No connection to service.", common.LogLevel.Alert);
                    MutableMessageBox(Lang.Get("ProgrammKeineVerbindungService"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return -21;
                }
                else if (l_result == Globals.AddLicenseResult.LICENSE_EXISTS)
                {
                    Log("Has full license already");
                    MutableMessageBox(Lang.Get("MsavlicVollversionVorhanden"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return -9;
                }
                else if (l_result == Globals.AddLicenseResult.OK)
                {
                    Log("Setting License: OK");
                    MutableMessageBox(Lang.Get("MsavlicVollversionWurdeLizensiert"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return 0;
                }
                else
                {
                    Log("No valid license found", common.LogLevel.Alert);
                    MutableMessageBox(Lang.Get("SoapclientInvalidLicense"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return -24;
                }
            }
        }

        public static bool IsPipeConnected()
        {
            // A no-op command probes the pipe. Only CM_ERR and CM_DISCONNECT count as down; every
            // other value is treated as connected.
            CMStdReturnValue nopResult = pipeClient.NopCommand();
            if (nopResult == CMStdReturnValue.CM_ERR ||
                nopResult == CMStdReturnValue.CM_DISCONNECT)
            {
                Log("No connection to service.", common.LogLevel.Alert);
                MutableMessageBox(Lang.Get("ProgrammKeineVerbindungService"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
       
            return true;
        }

        /// <summary>
        /// Tries DORLERIA first and MSAV second. The first product whose identification returns 0 is
        /// stored in the registry and returned; -22 means neither product answered.
        /// </summary>
        public static int CheckConnection()
        {
            Log("Looking for connection...");

            LicenseControllerDORLERIA lc_dorleria = new LicenseControllerDORLERIA(pipeClient, MutableMessageBox);
            int res = 0;
            // In check mode Connect returns before reading any key, so this only identifies.
            // ForceUserCreation is left at its default false here.
            if ((res = lc_dorleria.Connect(CheckConnectionParam: true, NoPipeParam: false)) == 0)
            {
                RegistryHelper.WriteLicenseTypeToRegistry((int)Globals.LicenseType.DORLERIA, Log);
                Log("DORLERIA connection found");
                return (int)Globals.LicenseType.DORLERIA;
            }

            LicenseControllerMSAV lc_msav = new LicenseControllerMSAV(pipeClient, MutableMessageBox);
            if ((res = lc_msav.Connect(CheckConnectionParam: true, NoPipeParam: false)) == 0)
            {
                RegistryHelper.WriteLicenseTypeToRegistry((int)Globals.LicenseType.MSAV, Log);
                Log("MSAV connection found");
                return (int)Globals.LicenseType.MSAV;
            }

            return -22;
        }

        /// <summary>
        /// Forwards the parsed flags with the connectivity check off. For a setup run SetupParam is
        /// true, so the controller takes its Setup branch.
        /// </summary>
        public static int Connect(int licenseType)
        {
            if (licenseType == (int)Globals.LicenseType.DORLERIA)
            {
                LicenseControllerDORLERIA lc = new LicenseControllerDORLERIA(pipeClient, MutableMessageBox);
                return lc.Connect(false, NoPipeParam, SetupParam, ForceUserCreation, NoParams);
            }
            else if (licenseType == (int)Globals.LicenseType.MSAV)
            {
                LicenseControllerMSAV lc = new LicenseControllerMSAV(pipeClient, MutableMessageBox);
                return lc.Connect(false, NoPipeParam, SetupParam, ForceUserCreation, NoParams);
            }
            
            return -22;
        }

        /// <summary>
        /// Stub callbacks given to ProtoHelper: no token, authorization always granted, and no
        /// counter.
        /// </summary>
        public static string GetAuthToken()
        {
            return string.Empty;
        }

        public static bool CheckAuthorization()
        {
            return true;
        }

        public static void IncreaseNc()
        {
            //do nothing
        }
    }
}
