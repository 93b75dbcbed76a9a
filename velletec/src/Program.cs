/*
 * Entry point and shared static state of the GUI. Main sets up WinForms, opens a PipeCommands
 * client and a ProtoHelper whose callbacks go to the AuthorizationDialog, then loads the license
 * and the contact and product infos into static fields. Later steps read these fields, so the
 * order of calls matters. After that, Main either hands control to WindowsSecurityCenter, or
 * parses one command-line switch into argv, defers to an already running instance, handles the
 * first-update and virus-found switches, starts the external license client when unlicensed, and
 * runs MainForm. Other members hold the session requests and the layout and day-count helpers.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using GuardxCsLib;
using common;
using command;
namespace velletec
{
	static class Program
	{

		[DllImport("shell32.dll")]
		public static extern IntPtr ShellExecuteA(IntPtr hWnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd);
		[DllImport("USER32.DLL")]
		public static extern bool SetForegroundWindow(IntPtr hWnd);

		/// <summary>
		/// Main creates this before Application.Run, and CheckAuthorization creates it on demand.
		/// IncreaseNc and SetPassword use it without a null check.
		/// </summary>
		public static AuthorizationDialog authorizationDialog = null;
		public static Icon MainIcon = Properties.Resources.main_icon_dorleria;
		public static string update_elapsedtime_button = "";
		public static string update_elapsedtime_txt = "";
		public static string sysscan_elapsedtime_button = "";
		public static string sysscan_elapsedtime_txt = "";

		public static string ProductName;
		public static string ProductType;
		public static string AppUserModelId;

		public static string AnalyselabCompanyName;
		public static string ContactName;
		public static string ContactPhone;
		public static string ContactOffice;
		public static string ContactWebshop;
		public static string ContactAddress;
		public static bool HasLicense;
		public static string Serialnumber;
		public static string DealerName;
		public static string DealerUrl;
		public static int DaysLeft;

		public static UInt32 APPLICATION_TYPE = 16386;

		public static GuardxCsLib.settings.SettingsList allSettings;


		public static GuardxCsLib.PipeCommands pipeClient = null;
		public static GuardxCsLib.ProtoHelper protoHelper = null;

		public static dorleriaLicenseServiceHandlerService soapClient = null;
		public static DorleriaSession session = null;
		public static Thread sessionThread = null;
		public static bool sessionByUserPass = false;
		public static bool firstOpen = true;
		public static MainScanDetails ScanDetailsWindow = null;
		public static bool closeWithoutAsking = false;
		public static bool fShowLicense = false;
		public static MainForm mainForm = null;
		public static License license = null;
		public static bool IsCloudProduct = false;
		/// <summary>
		/// Filled by InitializeProductInfos and sent to createSession.
		/// </summary>
		public static UInt32 Sid = 0;


		[STAThread]
		static void Main(string[] parameters)
		{
			try
			{
				// With ThrowException, unhandled UI-thread exceptions leave Application.Run
				// instead of going to Application.ThreadException, so the catch below logs them.
				Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);

				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);
				// Sets the working directory to the executable's folder, so relative paths resolve
				// there.
				Directory.SetCurrentDirectory(Application.StartupPath);

				pipeClient = new PipeCommands(APPLICATION_TYPE);
				// Until authorizationDialog exists, GetAuthToken returns an empty string and
				// CheckAuthorization creates the dialog itself.
				protoHelper = new ProtoHelper(pipeClient,
					new ProtoHelper.GetAuthToken(GetAuthToken),
					new ProtoHelper.CheckAuth(CheckAuthorization),
					new ProtoHelper.IncreaseNC(IncreaseNc));
				Lang.Initialize("dorleria");

				if (!pipeClient.IsOpen())
				{
					MessageBox.Show(Lang.Get("ProgrammKeineVerbindungService"), ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					Application.Exit();
					return;
				}

				// These two must run before anything that reads HasLicense, ProductName or Sid.
				LoadLicense();
				InitializeProductInfos();


				allSettings = protoHelper.ReadAllSettings();
				license = new License(protoHelper);


				// The array is passed by ref, so this call can replace what ParseParameters sees
				// next.
				WindowsSecurityCenter wsc = WindowsSecurityCenter.ParseCommandlineParameters(ref parameters);
				if (wsc.StartedBySecurityCenter())
				{
					string txt = "WSC started AV and requested: " + string.Join(" ", parameters);
					protoHelper.WriteToServiceLog(LogLevel.Info, txt);

					// Each early return still passes through the finally block, which calls
					// Application.Exit.
					if (wsc.WindowsUpgrade)
					{
						wsc.RunWindowsUpgradeMigrationCode();
						return;
					}

					wsc.DORLERIAStartedBySecurityCenter(parameters, protoHelper, HasLicense);
					return;
				}



				// Command line parameters
				string[] argv = { "", ""};
				// argv starts as two empty strings, so the checks on argv[0] and argv[1] below
				// still work when no known switch is given.
				ParseParameters(parameters, ref argv);

				
				// bring other DORLERIA GUI to the front
				ScanInfo scanInfo = null;
				// Ends the process with exit code 1 whenever another instance's window exists. The
				// one exception is a confirmed SCAN, which returns and lets this instance go on.
				BringRunningGuiToForeground(argv, ref scanInfo);

				
				


				if (argv[0] == "FIRSTUPDATE")
				{
					protoHelper.StartUpdate();
					protoHelper.WriteToServiceLog(LogLevel.Info, "Run with -firstupdate");
					return;
				}

				if (argv[0] == "VIRUSFOUND" || argv[0] == "VIRUSFOUND_TOASTONLY")
				{
					// make toast notification
					if (argv.Length == 2)
					{
						if (!ToastNotificationManager.ShowThreatFoundNotification(AppUserModelId))
						{
							return;
						}
					}
				}

				// if there is no license, open the soapclient window
				bool bLicence = HasLicense;
				if (!bLicence) 
				{
					protoHelper.WriteToServiceLog(LogLevel.Info, "License missing. Call obtenia.");
					// The license client is started without waiting, and the main form still opens
					// afterwards.
					CallObteNia();
				}



				// Main application starts now
				mainForm = new MainForm(argv, scanInfo);
				authorizationDialog = new AuthorizationDialog();
				
				if (license.IsDORLERIA())
				{
					InizializeDORLERIA();
				}

				Application.Run(mainForm);

			}
			catch (Exception ex)
			{
				// Product infos may not be loaded yet; the event source then takes the program's name.
				string sSource = ProductName ?? Application.ProductName;
				string sLog = "Application";
				// The event source is registered under the Application log the first time. The
				// entry is written with event id 999, and then the exception is thrown again.
				if (!EventLog.SourceExists(sSource))
				{
					EventLog.CreateEventSource(sSource, sLog);
				}
				string sEvent = ex.ToString();

				EventLog.WriteEntry(sSource, sEvent, EventLogEntryType.Error, 999);
				throw ex;
			}
			finally
			{
				Application.Exit();
			}
		}

		/// <summary>
		/// The first parameter starting with '-' or '/' whose rest, uppercased, is a known switch
		/// wins. That switch and every parameter after it are copied into argv, and unknown
		/// switches are skipped. Example: {"x","/scan","C:\a","b"} gives {"SCAN","C:\a","b"}, while
		/// {"-scan"} gives {"SCAN",""}.
		/// </summary>
		private static void ParseParameters(string[] parameters, ref string[] argv)
		{
			for (int i = 0; i < parameters.Length; i++)
			{
				if (parameters[i].StartsWith("-") || parameters[i].StartsWith("/"))
				{
					string s = parameters[i].Substring(1).ToUpperInvariant();
					if (s == "SCAN" || s == "SHOWVIRUSSCAN" || s == "SHOWSYSTEMSTATUS" || s == "VIRUSFOUND" ||
						s == "SHOWAUTOUPDATE" || s == "SHOWLICENSE" || s == "SHOWLICENSEANDQUIT" || s == "INFECTED" || s == "FIRSTUPDATE" || s == "VIRUSFOUND_TOASTONLY")
					{
						if ((parameters.Length - i) < 2)
						{
							argv = new string[2];
						}
						else
						{
							argv = new string[parameters.Length - i];
						}
						argv[0] = s;
						// argv[1] is set to an empty string so it is never null when no parameter
						// follows the switch; the loop overwrites it if one does.
						argv[1] = "";
						for (int j = 1; (j + i) < parameters.Length; j++)
						{
							argv[j] = parameters[j + i];
						}
						break;
					}
				}
			}
		}
		private static void CallObteNia()
		{
			Process obteniaProcess = new Process();
			obteniaProcess.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
			obteniaProcess.StartInfo.CreateNoWindow = false;
			obteniaProcess.StartInfo.UseShellExecute = false;
			obteniaProcess.StartInfo.FileName = Files.GetSoapclientExePath();
			obteniaProcess.StartInfo.Arguments = "";
			obteniaProcess.EnableRaisingEvents = true;
			obteniaProcess.Start();


			// Runs in the background: it waits 1.5 s, then until the started process is idle for
			// input, and then brings its main window to the front.
			Task task = new Task(() =>
			{
				Thread.Sleep(1500);
				if (obteniaProcess != null)
				{
					obteniaProcess.WaitForInputIdle();
					IntPtr handle = obteniaProcess.MainWindowHandle;
					SetForegroundWindow(handle);
				}
			});
			task.Start();
		}

		public static bool IsAdminPasswordSet()
		{
			// Reads the settings loaded in Main.
			return !string.IsNullOrEmpty(allSettings.AdminPassword);
		}


		private static void InitializeProductInfos()
		{
			ContactInfo info = protoHelper.GetContactInfos();

			AnalyselabCompanyName = info.AnalysisLab;
			ProductName = info.ProductName;
			ProductType = info.ProductType;
			ContactName = info.ContactName;
			ContactPhone = info.Phone;
			ContactOffice = info.Office;
			ContactWebshop = info.Webshop;
			ContactAddress = info.Address;


			protoHelper.GetDeviceInfos(out Sid);
			protoHelper.GetProductInfo(out AppUserModelId, out IsCloudProduct);
		}


		public static void LoadLicense()
		{
			BestLicense lic = protoHelper.GetLicense();
			// HasLicense needs both a non-empty serial number and a license that has not expired.
			HasLicense = !string.IsNullOrEmpty(lic.License.SerialNumber) && !lic.HasExpired;
			Serialnumber = lic.License.SerialNumber;
			DealerName = lic.License.Dealer;
			DealerUrl = lic.License.DealerUrl;
			// Whole days from today to the end date, negative after expiry. Example: an end date
			// ten days ahead gives 10.
			DaysLeft = (lic.License.EndDate.ToDateTime() - DateTime.Today).Days;
		}




		public static void BringRunningGuiToForeground(string[] argv, ref ScanInfo scanInfo)
		{
			WindowFinder windowFinder = new WindowFinder();
			// With no other window of the same executable, nothing happens and scanInfo stays
			// null.
			if (windowFinder.FindOtherWindowOfSameExe())
			{
				if (argv[0] == "SCAN")
				{
					try
					{
						scanInfo = new ScanInfo(argv);
					}
					catch (InvalidOperationException ex)
					{
						protoHelper.WriteToServiceLog(LogLevel.Info, ex.Message);
						Messagebox error = new Messagebox(Lang.Get("Scan"), Lang.Get("Error"), Lang.Get("MainScanNichtGestartet"), Messagebox.MessageType.Error);
						error.StartPosition = FormStartPosition.CenterScreen;
						error.ShowDialog();
						error.Activate();
						error.BringToFront();
						Environment.Exit(1);
					}

					DialogResult dlgResult = MessageBox.Show(Lang.Get("ExitProgramAndScan").Replace("%pn", ProductName),
						ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (dlgResult == DialogResult.Yes)
					{
						windowFinder.CloseOtherWindow();
						// The 2000 is passed as the wait limit. After that, the method returns and
						// Main runs the scan in this instance.
						windowFinder.WaitForOtherWindowToClose(2000);
					}
					else { 
						windowFinder.BringToForeground();
						Environment.Exit(1);
					}
				}
				else if (argv[0] == "SHOWAUTOUPDATE" && argv[1].ToUpperInvariant() == "UPDATENOW")
				{
					// Update-now only signals the other instance and does not raise its window.
					windowFinder.SendMessage(MainForm.WM_INFOPIPE_UPDATE_NOW);
					Environment.Exit(1);
				}
				else
				{
					if (argv[0] == "VIRUSFOUND" || argv[0] == "VIRUSFOUND_TOASTONLY")
					{
						windowFinder.SendMessage(MainForm.WM_INFOPIPE_CONTEXTMENU_CLICK, 2);
					}
					windowFinder.BringToForeground();
					Environment.Exit(1);
				}
			}
		}



		public static void InizializeDORLERIA()
		{
			// Sets the protocol mask process-wide for later ServicePointManager connections, then
			// starts CreateSession on a thread that is never joined.
			System.Net.ServicePointManager.SecurityProtocol =
				System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
			soapClient = new dorleriaLicenseServiceHandlerService();
			soapClient.Url = Globals.SOAPCLIENT_URL_DORLERIA;
			ThreadStart startSessionThread = new ThreadStart(CreateSession);
			sessionThread = new Thread(startSessionThread);
			sessionThread.Start();
		}

		public static void ShowLicenseDialog(bool quit)
		{
			LicenseDialog lDlg = new LicenseDialog();
			lDlg.ShowDialog();
			// Only a cancelled dialog combined with quit ends the application.
			if (lDlg.DialogResult == DialogResult.OK)
			{
				fShowLicense = true;
			}
			else
			{
				if (quit)
				{
					Application.Exit();
				}
			}
		}



		public static bool CheckAuthorization()
		{
			if (authorizationDialog == null)
			{
				authorizationDialog = new AuthorizationDialog();
			}
			return authorizationDialog.CheckAuthorization();
		}
		public static string GetAuthToken()
		{
			if (authorizationDialog != null)
			{
				return authorizationDialog.GetAuthToken();
			}

			return string.Empty;
		}
		public static void IncreaseNc()
		{
			authorizationDialog.IncreaseNc();
		}
		public static bool IsProtectionActive()
		{
			if (authorizationDialog != null)
			{
				return authorizationDialog.IsProtectionActive();
			}
			return false;
		}
		public static bool DisableProtection()
		{
			if (authorizationDialog != null)
			{
				return authorizationDialog.DisableProtection();
			}
			return false;
		}
		public static core.Settings SetPassword(string newPassword)
		{
			return authorizationDialog.SetPassword(newPassword);
		}

		/// <summary>
		/// When the request fails, session becomes an empty object rather than null, so callers
		/// test errorCode as well as null. A session obtained stays when only the Invoke fails.
		/// </summary>
		public static void CreateSession()
		{
			try
			{
				if (soapClient == null)
				{
					return;
				}
				// Cleared before the request, so the catch can tell whether createSession
				// returned.
				session = null;
				session = soapClient.createSession(Serialnumber, Sid, "", "");
				// Invoke runs the delegate on the UI thread and blocks this thread until it
				// finishes.
				mainForm.Invoke(mainForm.m_DelegatePipeWatcherThread, 0, "");
			}
			catch
			{
				if (session == null)
				{
					session = new DorleriaSession();
				}
			}
		}

		public static bool GetDorleriaStatus(ref System.Collections.Hashtable dorleriaStatus)
		{
			if (session == null)
			{
				return false;
			}
			try
			{
				// Requests are made only for a session whose errorCode is "OK".
				if ((session.errorCode != null) && (session.errorCode == "OK"))
				{
					string sLine = "";
					using (var webClient = new System.Net.WebClient())
					{
						String sURL = Globals.DorleriaWebSettingsLink + session.sessionID.ToString() + "&module=get_data";
						// The reader and its stream are closed also when a line throws.
						using (Stream stream = webClient.OpenRead(sURL))
						using (StreamReader reader = new StreamReader(stream, System.Text.Encoding.Default))
						{
							while ((sLine = reader.ReadLine()) != null)
							{
								string[] keyAndValue = sLine.Split(' ');
								// Each line is split on spaces, and its first two tokens become
								// the key and the value. Example: "a b c" adds "a" -> "b". A line
								// with no space or a repeated key throws, which leads to false,
								// but entries added before that stay in the table.
								dorleriaStatus.Add(keyAndValue[0], keyAndValue[1]);
							}
							reader.Close();
						}
					}
					return true;
				}
				else
				{
					return false;
				}
			}
			catch
			{
				return false;
			}
		}
		public static bool SetDorleriaStatus(String module)
		{
			// Sets the same protocol mask as InizializeDORLERIA before the request.
			System.Net.ServicePointManager.SecurityProtocol =
				System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;

			if (session == null)
			{
				return false;
			}
			try
			{
				if ((session.errorCode != null) && (session.errorCode == "OK"))
				{
					String sLine;
					using (var webClient = new System.Net.WebClient())
					{
						String sURL = Globals.DorleriaWebSettingsLink + session.sessionID.ToString() + "&module=" + module;

						Stream stream = webClient.OpenRead(sURL);
						StreamReader reader = new StreamReader(stream, System.Text.Encoding.Default);
						// The response is read to the end and thrown away; true only means the
						// request went through.
						while ((sLine = reader.ReadLine()) != null)
						{
						}
						reader.Close();
					}
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
				return false;
			}
		}
		public static void GetDaysLeftMultiLang(UInt32 uLicenseDays, ref string strShort, ref string strLong)
		{
			strLong = "";
			try
			{
				// Example: 5 days gives 7200 minutes, which is the number 5 followed by the
				// Lang.Get("Tage") text. 1 day gives 1440 minutes, so strShort is "1 Tag" and
				// strLong falls back to it. 0 days matches no branch, so strShort keeps the
				// caller's value.
				uint minutes = uLicenseDays * 24 * 60;

				if (minutes >= 4320)
				{
					strShort = Convert.ToString((minutes / 1440)) + " " + Lang.Get("Tage");
					strLong = Convert.ToString((minutes / 1440)) + " " + Lang.Get("Tage");
				}
				else if (minutes >= 2880)
				{
					strShort = Convert.ToString((minutes / 1440)) + " " + Lang.Get("Tage");
					strLong = Convert.ToString((minutes / 1440)) + " " + Lang.Get("Tage");
				}
				else if (minutes >= 1440)
				{
					strShort = "1 Tag";
					if (minutes >= 1620) //(27 * 60)=1620=1440 +180
					{
						strLong = strShort + " " + Convert.ToString(((minutes - 1440) / 60)) + " " + Lang.Get("Stunden");
					}
					else if (minutes >= 1560) //(26*60)=1560)=1440+120
					{
						strLong = strShort + " " + Convert.ToString(((minutes - 1440) / 60)) + " " + Lang.Get("Stunden");
					}
				}
			}
			catch
			{
				strShort = "?";
			}
			if (strLong == "")
			{
				strLong = strShort;
			}
		}

		public static Point Calculate_LeftEdgeTopEdge(ContentAlignment Alignment, Rectangle rect, int nWidth, int nHeight, Padding padding)
		{
			// The default outer margin used when callers pass only Padding.
			int generalPadding = 5;
			return Calculate_LeftEdgeTopEdge(Alignment, rect, nWidth, nHeight, padding, generalPadding);
		}
		public static Point Calculate_LeftEdgeTopEdge(ContentAlignment Alignment, Rectangle rect, int nWidth, int nHeight, Padding padding, int generalPadding)
		{
			// Any alignment not listed stays at (0,0) before the offset by rect.
			Point point = new Point(0, 0);

			switch (Alignment)
			{
				case ContentAlignment.BottomCenter:
					// In centred columns, equal left and right padding cancel each other out.
					// Integer division truncates, and a box wider than rect gives a negative X,
					// for example (100-150)/2 = -25.
					point.X = ((rect.Width - nWidth) / 2) + padding.Left - padding.Right;
					point.Y = rect.Height - nHeight - generalPadding - padding.Bottom;
					break;
				case ContentAlignment.BottomLeft:
					point.X = generalPadding + padding.Left;
					point.Y = rect.Height - nHeight - generalPadding - padding.Bottom;
					break;
				case ContentAlignment.BottomRight:
					point.X = rect.Width - nWidth - generalPadding - padding.Right;
					point.Y = rect.Height - nHeight - generalPadding - padding.Bottom;
					break;
				case ContentAlignment.MiddleCenter:
					point.X = ((rect.Width - nWidth) / 2) + padding.Left - padding.Right;
					// The middle rows ignore both paddings vertically.
					point.Y = (rect.Height - nHeight) / 2;
					break;
				case ContentAlignment.MiddleLeft:
					point.X = generalPadding + padding.Left;
					point.Y = (rect.Height - nHeight) / 2;
					break;
				case ContentAlignment.MiddleRight:
					point.X = rect.Width - nWidth - generalPadding - padding.Right;
					point.Y = (rect.Height - nHeight) / 2;
					break;
				case ContentAlignment.TopCenter:
					point.X = ((rect.Width - nWidth) / 2) + padding.Left - padding.Right;
					point.Y = generalPadding + padding.Top;
					break;
				case ContentAlignment.TopLeft:
					point.X = generalPadding + padding.Left;
					point.Y = generalPadding + padding.Top;
					break;
				case ContentAlignment.TopRight:
					// Example: a rect 200 wide, a box 50 wide and right padding 10 give X = 200 -
					// 50 - 5 - 10 = 135.
					point.X = rect.Width - nWidth - generalPadding - padding.Right;
					point.Y = generalPadding + padding.Top;
					break;
			}
			// The offset by rect.Left and rect.Top turns the position into the coordinates rect
			// itself uses.
			point.X += rect.Left;
			point.Y += rect.Top;

			return point;
		}
	}
}
