/*
 * Holds Drive, whose helpers work the program's controls, handlers and dialogs by reflection and
 * on its UI thread. It also holds ScanPageTests, which drive the Scan page, its add, edit and
 * delete dialogs and the scan details window. The tests create profiles and files through
 * ProtoScanProfiles, start the program and select a row. They then act through handlers or buttons
 * and poll the service with WaitFor until a scan reaches the expected state. The Drive helpers
 * wait until a dialog can be clicked and until it has closed, so every step sees the effect of the
 * one before.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GuardxCsLib;
using GuardxCsLib.scans;
using GuardxCsLib.scans.scanprofile;
using Xunit;

namespace velletec.Tests
{
    /// <summary>
    /// Drives the program's own controls and handlers from a test, on its UI thread.
    /// </summary>
    static partial class Drive
    {
        /// <summary>
        /// The standard EICAR antivirus test string; files holding it are flagged as infected.
        /// </summary>
        public const string EICAR = @"X5O!P%@AP[4\PZX54(P^)7CC)7}$EICAR-STANDARD-ANTIVIRUS-TEST-FILE!$H+H*";
        /// <summary>
        /// Ready-made single-click arguments for handlers that take MouseEventArgs.
        /// </summary>
        public static readonly MouseEventArgs Left = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
        public static readonly MouseEventArgs Right = new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0);

        /// <summary>
        /// Walks from the runtime type up its base types, one level at a time. At each level it
        /// takes the first declared instance method, public or not, whose name and parameter count
        /// match. Parameter types are not compared, so among overloads with the same count the
        /// first one found wins. If no level matches, the walk passes object, and GetMethods on a
        /// null type throws a NullReferenceException.
        /// </summary>
        public static object Call(object target, string method, params object[] args)
        {
            Type type = target.GetType();
            MethodInfo info = null;
            for (; info == null; type = type.BaseType)
            {
                info = type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
            }
            // MethodInfo.Invoke wraps exceptions thrown by the handler in a
            // TargetInvocationException and returns null for void methods.
            return info.Invoke(target, args);
        }

        /// <summary>Clicks the button once it can be clicked (a closing child dialog may still block it).</summary>
        public static void Click(RunningVelletec v, Control owner, string button)
        {
            Button control = RunningVelletec.Field<Button>(owner, button);
            // CanSelect becomes true only once a closing child dialog no longer blocks the button.
            // The click is then queued with Later.
            Assert.True(v.WaitUntil(() => control.CanSelect), button + " cannot be clicked");
            v.Later(() => control.PerformClick());
        }

        /// <summary>Answers the open question (DorleriaYesNoDialog) with Yes or No.</summary>
        public static void Answer(RunningVelletec v, bool yes)
        {
            // bOK means yes and bNo means no. The wait ends only when no yes/no dialog is open, so
            // the caller sees the answer's effect.
            Click(v, Shown<DorleriaYesNoDialog>(v), yes ? "bOK" : "bNo");
            Assert.True(v.WaitUntil(() => !Application.OpenForms.OfType<DorleriaYesNoDialog>().Any()));
        }

        /// <summary>Closes the open message box after checking it shows text.</summary>
        public static void Confirm(RunningVelletec v, string text)
        {
            Messagebox box = Shown<Messagebox>(v);
            Assert.True(v.Ui(() => Texts(box).Any(t => t.Contains(text))), "message box lacks: " + text);
            Click(v, box, "bOK");
            Assert.True(v.WaitUntil(() => !Application.OpenForms.OfType<Messagebox>().Any()));
        }

        public static IEnumerable<string> Texts(Control control)
        {
            // Collects the control's text and then, depth first, the texts of all its descendants.
            return new[] { control.Text }.Concat(control.Controls.Cast<Control>().SelectMany(Texts));
        }

        /// <summary>Escape as WinForms handles it: the dialog keys first, then the form's KeyDown.</summary>
        public static void PressEscape(RunningVelletec v, Form form)
        {
            v.Later(() =>
            {
                // ProcessDialogKey returns true when it handled Escape. Only when it did not does
                // the form's KeyDown get the key.
                if (!(bool)Call(form, "ProcessDialogKey", Keys.Escape))
                {
                    Call(form, "OnKeyDown", new KeyEventArgs(Keys.Escape));
                }
            });
        }

        /// <summary>
        /// Marks the folder in the open DorleriaBrowser's tree, as a click on its box does, and adds it.
        /// </summary>
        public static void Pick(RunningVelletec v, string path)
        {
            DorleriaBrowser browser = Shown<DorleriaBrowser>(v);
            v.Ui(() =>
            {
                // The tree's first root holds a "/" node. Each part of the path is then found
                // beneath the node before it, which is expanded first so its children exist. For
                // /tmp/x the walk goes "/", "tmp", "x".
                TreeView tree = RunningVelletec.Field<TreeView>(browser, "DorleriaTreeView");
                TreeNode node = tree.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == "/");
                foreach (string part in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    node.Expand();
                    node = node.Nodes.Cast<TreeNode>().First(n => n.Text == part);
                }
                tree.SelectedNode = node;
                // Space on the selected node marks it, as a click on its box does; then bAdd adds
                // it and the browser must close.
                return Call(tree, "OnKeyDown", new KeyEventArgs(Keys.Space));
            });
            Click(v, browser, "bAdd");
            Closed(v, browser);
        }

        public static string NewFolder(string name)
        {
            // The "N" format gives 32 hex digits without hyphens, so the folder name is unique for
            // each call.
            string folder = Path.Combine(Path.GetTempPath(), name + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }

    /// <summary>
    /// The Scan page, its dialogs and the details window, against the service stand-in.
    /// </summary>
    public class ScanPageTests : IClassFixture<ServiceFixture>, IDisposable
    {
        private readonly ProtoHelper helper;
        private readonly ProtoScanProfiles scans;
        private readonly string folder;

        public ScanPageTests(ServiceFixture service)
        {
            helper = service.NewHelper();
            scans = new ProtoScanProfiles(helper);
            folder = Drive.NewFolder("scanpage");
        }

        public void Dispose()
        {
            // Mono's finalizers free GDI+ objects of the closed windows; libgdiplus crashes when
            // that overlaps the painting of the next test's windows.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Directory.Delete(folder, true);
        }

        private static MainScan Page
        {
            // mainScan is a public field of the main form and needs no reflection.
            get { return Program.mainForm.mainScan; }
        }

        private static DataGridView Grid
        {
            get { return RunningVelletec.Field<DataGridView>(Page, "dgScans"); }
        }

        private static RunningVelletec Start(params string[] args)
        {
            // Without arguments, -showvirusscan opens the scan page; tests may pass other switches
            // instead.
            RunningVelletec velletec = new RunningVelletec(args.Length > 0 ? args : new[] { "-showvirusscan" });
            Assert.True(velletec.WaitUntil(() => Page.Parent != null));
            return velletec;
        }

        private core.ScanProfile Profile(params string[] paths)
        {
            // A custom profile with a new id, a name of "P" and six hex digits, and no schedule.
            // It scans the test folder unless paths are given, and is stored in the service at
            // once.
            core.ScanProfile profile = new core.ScanProfile { Id = Guid.NewGuid().ToString(), ProfileName = "P" + Guid.NewGuid().ToString("N").Substring(0, 6), ScheduledScan = common.OptionalBool.OptFalse };
            profile.Detail = new core.ScanProfile.Types.Detail { Type = core.ScanProfile.Types.ProfileType.Custom };
            profile.Paths.AddRange(paths.Length > 0 ? paths : new[] { folder });
            scans.AddScanProfile(profile);
            return profile;
        }

        private core.ScanProfile Listed(string id)
        {
            DateTime last, next;
            // FirstOrDefault gives null once the profile is deleted, which the delete test relies
            // on.
            return scans.GetScanProfiles(out last, out next).FirstOrDefault(p => p.Id == id);
        }

        private void Files(int count, int infected = 0)
        {
            for (int i = 0; i < count; i++)
            {
                // Worked through: Files(4, 2) writes 0.com and 1.com with EICAR content and 2.txt
                // and 3.txt with clean text.
                File.WriteAllText(Path.Combine(folder, i + (i < infected ? ".com" : ".txt")), i < infected ? Drive.EICAR : "clean");
            }
        }

        /// <summary>Makes the profile's row the current one, as a click on it does, and returns its index.</summary>
        private static int Select(RunningVelletec v, string id)
        {
            // Waits until the page has loaded the profile, then sets the current cell and the
            // private lastSelectedProfile field to the row index, as a click does.
            Assert.True(v.WaitUntil(() => Page.GetScanprofileFromId(id) != null));
            return v.Ui(() =>
            {
                DataGridViewRow row = Grid.Rows.Cast<DataGridViewRow>().First(r => ((ScanProfile)r.DataBoundItem).ID == id);
                Grid.CurrentCell = row.Cells[0];
                typeof(MainScan).GetField("lastSelectedProfile", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(Page, row.Index);
                return row.Index;
            });
        }

        private void WaitFor(string id, State state)
        {
            // Polls every 100 ms, at most 300 times, about thirty seconds. The final Assert
            // reports the actual state when the wait runs out.
            for (int i = 0; i < 300 && scans.QueryScanProgress(id).state != state; i++)
            {
                Thread.Sleep(100);
            }
            Assert.Equal(state, scans.QueryScanProgress(id).state);
        }

        private static void ScanNow(RunningVelletec v)
        {
            // The click is raised through the button's protected OnMouseClick and queued with
            // Later.
            v.Later(() => Drive.Call(RunningVelletec.Field<Button>(Page, "bScanNow"), "OnMouseClick", Drive.Left));
        }

        private static MainScanDetails Details(RunningVelletec v)
        {
            // Program.ScanDetailsWindow is static; the wait lasts until it exists and is visible.
            Assert.True(v.WaitUntil(() => Program.ScanDetailsWindow != null && Program.ScanDetailsWindow.Visible));
            return v.Ui(() => Program.ScanDetailsWindow);
        }

        private static string Text(RunningVelletec v, Control owner, string field)
        {
            return v.Ui(() => RunningVelletec.Field<Control>(owner, field).Text);
        }

        [Fact]
        public void AProfileIsAddedWithFoldersFromTheBrowserAndAWeeklySchedule()
        {
            using (RunningVelletec velletec = Start())
            {
                Drive.Click(velletec, Page, "bScanAdd");
                AddScan add = Drive.Shown<AddScan>(velletec);
                // The first save has neither a name nor a path and gets the choose-area message,
                // so paths are checked before the name. The second save has a path but no name and
                // gets the no-name message.
                velletec.Ui(() => RunningVelletec.Field<Control>(add, "tbProfileName").Text = "");
                Drive.Click(velletec, add, "bSave");
                Drive.Confirm(velletec, Lang.Get("MainScanAddWaehlenScannendenBereich"));

                Drive.Click(velletec, add, "bBrowse");
                Drive.Pick(velletec, folder);
                Assert.True(velletec.WaitUntil(() => RunningVelletec.Field<ListBox>(add, "lbPaths").Items.Count == 1));
                Drive.Click(velletec, add, "bSave");
                Drive.Confirm(velletec, Lang.Get("MainScanAddKeinScanName"));

                velletec.Ui(() =>
                {
                    RunningVelletec.Field<Control>(add, "tbProfileName").Text = "Wochenprofil";
                    RunningVelletec.Field<CheckBox>(add, "cbScanAuto").Checked = true;
                    // Interval index 1 with weekday index 2 is stored as a weekly schedule on
                    // Tuesday, as the assertion below expects.
                    RunningVelletec.Field<ComboBox>(add, "cbInterval").SelectedIndex = 1;
                    RunningVelletec.Field<ComboBox>(add, "cbWeekdays").SelectedIndex = 2;
                    RunningVelletec.Field<Control>(add, "dtpTime").Text = "14:30";
                    RunningVelletec.Field<CheckBox>(add, "cbShutdown").Checked = true;
                    return RunningVelletec.Field<CheckBox>(add, "cbMissedScan").Checked = true;
                });
                Drive.Click(velletec, add, "bSave");
                Assert.True(velletec.WaitUntil(() => !add.Visible));

                DateTime last, next;
                core.ScanProfile stored = scans.GetScanProfiles(out last, out next).Single(p => p.ProfileName == "Wochenprofil");
                // The stored path uses backslashes and is compared after turning them into
                // slashes.
                Assert.Equal(folder, stored.Paths.Single().Replace('\\', '/'));
                Assert.Equal(new core.ScanProfile.Types.Schedule
                {
                    DayOfWeek = ScanprofileHelper.DayOfWeekToProtoDayOfWeek(DayOfWeek.Tuesday),
                    TimeOfDay = new core.ScanProfile.Types.Schedule.Types.DayTime { Hours = 14, Minutes = 30 },
                    ShutdownOnComplete = true,
                    ScanIfMissed = true
                }, stored.Schedule);
                int row = Select(velletec, stored.Id);
                string schedule = velletec.Ui(() => (string)Grid.Rows[row].Cells["ScheduleData"].FormattedValue);
                // %s1 becomes the weekday's name and %s2 the time with a trailing space.
                // StartsWith is used because the next-scan line follows, as the schedule-text
                // theory shows.
                Assert.StartsWith(Lang.Get("MainScanWoechentlich").Replace("%s1", ScanprofileHelper.GetWeekdaysName(DayOfWeek.Tuesday)).Replace("%s2", "14:30 "), schedule);
            }
        }

        [Fact]
        public void AProfileIsEditedByItsIconAndDeletedAfterConfirmation()
        {
            core.ScanProfile profile = Profile();
            using (RunningVelletec velletec = Start())
            {
                int row = Select(velletec, profile.Id);
                // The cell-click handler gets the Edit column's index, as a click on the edit icon
                // would. Interval index 2 makes the schedule monthly.
                velletec.Later(() => Drive.Call(Page, "dgScans_CellClick", Grid, new DataGridViewCellEventArgs(Grid.Columns["Edit"].Index, row)));
                AddScan edit = Drive.Shown<AddScan>(velletec);
                Assert.Equal(profile.ProfileName, Text(velletec, edit, "tbProfileName"));
                velletec.Ui(() =>
                {
                    RunningVelletec.Field<CheckBox>(edit, "cbScanAuto").Checked = true;
                    RunningVelletec.Field<ComboBox>(edit, "cbInterval").SelectedIndex = 2;
                    return RunningVelletec.Field<Control>(edit, "tbProfileName").Text = "Umbenannt";
                });
                Drive.Click(velletec, edit, "bSave");
                Assert.True(velletec.WaitUntil(() => Page.GetScanprofileFromId(profile.Id).Title == "Umbenannt"));
                Assert.Equal("Umbenannt", Listed(profile.Id).ProfileName);
                // Monthly without a day picked is the first of the month.
                Assert.Equal(1, Listed(profile.Id).Schedule.DayOfMonth);

                // Cancel must keep the profile on the page and in the service; delete must remove
                // it from both. The wait covers the dialog closing and the page catching up.
                foreach (string button in new[] { "bCancel", "bDelete" })
                {
                    row = Select(velletec, profile.Id);
                    velletec.Later(() => Drive.Call(Page, "dgScans_CellClick", Grid, new DataGridViewCellEventArgs(Grid.Columns["Delete"].Index, row)));
                    Drive.Click(velletec, Drive.Shown<DeleteScan>(velletec), button);
                    Assert.True(velletec.WaitUntil(() => !Application.OpenForms.OfType<DeleteScan>().Any() && (Page.GetScanprofileFromId(profile.Id) != null) == (button == "bCancel")));
                    Assert.Equal(button == "bCancel", Listed(profile.Id) != null);
                }
            }
        }

        [Fact]
        public void ScanNowShowsProgressAndTheWindowPausesResumesAndAborts()
        {
            // Ten thousand clean files make the scan last long enough to be paused.
            Files(10000);
            core.ScanProfile profile = Profile();
            using (RunningVelletec velletec = Start())
            {
                Select(velletec, profile.Id);
                ScanNow(velletec);
                MainScanDetails details = Details(velletec);
                Drive.Click(velletec, details, "bPause");
                WaitFor(profile.Id, State.Paused);
                // Waits, for at most ten seconds, while the file count is still in progress, so
                // the total reads 10000. UpdateControls then refreshes the labels at once.
                for (int i = 0; i < 100 && scans.QueryScanProgress(profile.Id).countInProgress; i++)
                {
                    Thread.Sleep(100);
                }
                velletec.Ui(() => { details.UpdateControls(); return 0; });
                Assert.Equal(Lang.Get("MainScanDetailsScanPause"), velletec.Ui(() => RunningVelletec.Field<DorleriaLabel>(details, "lScanningTitle").Text));
                // %d1 is the number of files checked, 0 while paused, and %d2 the total.
                Assert.Equal(Lang.Get("MainScanDetailsDateienVonDateienGeprueft").Replace("%d1", "0").Replace("%d2", "10000"), Text(velletec, details, "lFilesScanned"));
                Assert.StartsWith(Lang.Get("MainScanDetailsDauer"), Text(velletec, details, "lTime"));

                // Resume and abort at once: the stand-in scans these files in a moment.
                Assert.Equal(State.Running, velletec.Ui(() =>
                {
                    RunningVelletec.Field<Button>(details, "bPause").PerformClick();
                    // Read between the two clicks, so it shows the state just after the resume.
                    State resumed = scans.QueryScanProgress(profile.Id).state;
                    RunningVelletec.Field<Button>(details, "bAbort").PerformClick();
                    return resumed;
                }));
                WaitFor(profile.Id, State.Aborted);
                Assert.True(velletec.WaitUntil(() => RunningVelletec.Field<DorleriaLabel>(details, "lScanningTitle").Text == Lang.Get("MainScanDetailsPruefungAbgebrochen")));
                Drive.Click(velletec, details, "bClose");
                // Closing the window sets Program.ScanDetailsWindow back to null.
                Assert.True(velletec.WaitUntil(() => Program.ScanDetailsWindow == null));
            }
        }

        [Fact]
        public void TheContextMenuStartsPausesResumesAndStopsAndReopensTheSameDetailsWindow()
        {
            Files(10000);
            core.ScanProfile profile = Profile();
            using (RunningVelletec velletec = Start())
            {
                Select(velletec, profile.Id);
                // The context menu's MouseDown handlers are called directly, with a left click,
                // and each is queued with Later.
                velletec.Later(() => Drive.Call(Page, "startToolStripMenuItem_MouseDown", null, Drive.Left));
                MainScanDetails details = Details(velletec);
                Select(velletec, profile.Id);
                velletec.Later(() => Drive.Call(Page, "pauseToolStripMenuItem_MouseDown", null, Drive.Left));
                WaitFor(profile.Id, State.Paused);
                Assert.True(velletec.WaitUntil(() => Page.GetScanprofileFromId(profile.Id).ScanState == State.Paused));

                // The details item shows the window that is open for this scan, not an error.
                velletec.Later(() => Drive.Call(Page, "detailsToolStripMenuItem_MouseDown", null, Drive.Left));
                // The fixed half-second pause gives an error box the chance to appear before the
                // check that none did and that the same window is still open.
                Thread.Sleep(500);
                Assert.False(velletec.Ui(() => Application.OpenForms.OfType<Messagebox>().Any()));
                Assert.Same(details, velletec.Ui(() => Program.ScanDetailsWindow));

                // Resume and stop at once: the stand-in scans these files in a moment.
                Select(velletec, profile.Id);
                Assert.Equal(State.Running, velletec.Ui(() =>
                {
                    Drive.Call(Page, "pauseToolStripMenuItem_MouseDown", null, Drive.Left);
                    State resumed = scans.QueryScanProgress(profile.Id).state;
                    Drive.Call(Page, "stopToolStripMenuItem_MouseDown", null, Drive.Left);
                    return resumed;
                }));
                WaitFor(profile.Id, State.Aborted);
                velletec.Later(() => details.Close());
            }
        }

        [Fact]
        public void FoundThreatsLeadOnToTheQuarantinePage()
        {
            // Two of the four files are infected. The close button then changes to the continue
            // text, and lVirusFound reports 2. Clicking it must bring up the quarantine page and
            // drop the details window.
            Files(4, 2);
            core.ScanProfile profile = Profile();
            using (RunningVelletec velletec = Start())
            {
                Select(velletec, profile.Id);
                ScanNow(velletec);
                MainScanDetails details = Details(velletec);
                Assert.True(velletec.WaitUntil(() => RunningVelletec.Field<Control>(details, "bClose").Text == Lang.Get("MainScanDetailsWeiter")));
                Assert.Equal(Lang.Get("MainScanDetailsThreats").Replace("%d", "2"), Text(velletec, details, "lVirusFound"));
                Drive.Click(velletec, details, "bClose");
                Assert.True(velletec.WaitUntil(() => RunningVelletec.Field<CMainViruslist>(Program.mainForm, "mainQuarantine").Parent != null && Program.ScanDetailsWindow == null));
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AScanOverAnExclusionAsksAndFollowsTheAnswer(bool scanExclusions)
        {
            string excluded = Path.Combine(folder, "privat");
            Directory.CreateDirectory(excluded);
            string infected = Path.Combine(excluded, "eicar.com");
            File.WriteAllText(infected, Drive.EICAR);
            helper.SetSettings(new GuardxCsLib.settings.ExclusionSettings(helper).SetFileExclusions(new List<string> { excluded + "/*" }));
            core.ScanProfile profile = Profile();
            using (RunningVelletec velletec = Start())
            {
                Select(velletec, profile.Id);
                ScanNow(velletec);
                Drive.Answer(velletec, scanExclusions);
                WaitFor(profile.Id, State.Finished);
                Assert.Equal(scanExclusions, !File.Exists(infected));
                velletec.Later(() => Details(velletec).Close());
            }
            // Clears the exclusions again, so later scans are not asked about this folder.
            helper.SetSettings(new GuardxCsLib.settings.ExclusionSettings(helper).SetFileExclusions(new List<string>()));
        }

        [Fact]
        public void ClosingAPathScansWindowStopsTheScan()
        {
            Files(10000);
            // Path scans started with -scan run under this fixed id, the same one the quarantine
            // tests poll.
            const string PATH_SCAN_ID = "A39A5454-A251-4CFD-9C9C-CE1B7BEB2872";
            using (RunningVelletec velletec = Start("-scan", folder))
            {
                MainScanDetails details = Details(velletec);
                Assert.True(velletec.WaitUntil(() => Page.GetScanprofileFromId(PATH_SCAN_ID) != null));
                // Closing a running path scan asks first, and a yes aborts the scan.
                velletec.Later(() => details.Close());
                Drive.Answer(velletec, true);
                WaitFor(PATH_SCAN_ID, State.Aborted);
            }
        }

        [Fact]
        public void TheStatusBoxShowsTheTimeSinceTheLastSystemScan()
        {
            using (RunningVelletec velletec = Start())
            {
                Label status = RunningVelletec.Field<Label>(Page, "lStatus");
                // Only when the full profile has never run must the status report that no scan was
                // done.
                string full = velletec.Ui(() => Page.FindScanProfile("full").ID);
                if (Listed(full).Detail.LastScan == null)
                {
                    Assert.Equal(Lang.Get("MainScanKeinScanDurchgefuehrt"), velletec.Ui(() => status.Text));
                }
                Select(velletec, full);
                ScanNow(velletec);
                Drive.Click(velletec, Details(velletec), "bAbort");
                WaitFor(full, State.Aborted);
                velletec.Later(() => Program.ScanDetailsWindow.Close());
                // loadScreen refreshes the page. The status then shows the timespan text, with %s
                // replaced by Program.sysscan_elapsedtime_button.
                velletec.Ui(() => { Page.loadScreen(); return 0; });
                Assert.Equal(Lang.Get("MainScanLastScanTimespan").Replace("%s", Program.sysscan_elapsedtime_button), velletec.Ui(() => status.Text));
            }
        }

        [Fact]
        public void AScheduledProfileIsScannedWhenDueAndShowsItsLastScan()
        {
            Files(2);
            core.ScanProfile profile = Profile();
            // Due one minute ahead, as a daily schedule at that hour and minute.
            DateTime due = DateTime.Now.AddMinutes(1);
            profile.ScheduledScan = common.OptionalBool.OptTrue;
            profile.Schedule = new core.ScanProfile.Types.Schedule { Daily = true, TimeOfDay = new core.ScanProfile.Types.Schedule.Types.DayTime { Hours = (uint)due.Hour, Minutes = (uint)due.Minute } };
            scans.UpdateScanProfile(profile);
            using (RunningVelletec velletec = Start())
            {
                string none = Lang.Get("MainScanKeinScanDurchgefuehrt");
                Assert.Equal(none, velletec.Ui(() => Page.GetScanprofileFromId(profile.Id).GetLastScanString()));
                // Repeats WaitUntil up to ten times, each with its own timeout, until the
                // last-scan text changes; the loop body is empty on purpose.
                for (int i = 0; i < 10 && !velletec.WaitUntil(() => Page.GetScanprofileFromId(profile.Id).GetLastScanString() != none); i++)
                {
                }
                Assert.NotEqual(none, velletec.Ui(() => Page.GetScanprofileFromId(profile.Id).GetLastScanString()));
            }
        }

        [Fact]
        public void TheRemovableProfileKeepsTheUsbAutoScanSetting()
        {
            using (RunningVelletec velletec = Start())
            {
                foreach (bool value in new[] { true, false })
                {
                    // The profile is looked up by the program's own key "removeable", and a
                    // double-click opens its editor.
                    int row = Select(velletec, velletec.Ui(() => Page.FindScanProfile("removeable").ID));
                    velletec.Later(() => Drive.Call(Page, "dgScans_CellMouseDoubleClick", Grid, new DataGridViewCellMouseEventArgs(0, row, 0, 0, Drive.Left)));
                    AddScan edit = Drive.Shown<AddScan>(velletec);
                    CheckBox usb = RunningVelletec.Field<CheckBox>(edit, "cbScanRemovable");
                    // The first pass expects the box unchecked. The second expects it checked, as
                    // the first save left it. Each save must write AutoStartUsbScan.
                    Assert.Equal(!value, velletec.Ui(() => usb.Checked));
                    velletec.Ui(() => usb.Checked = value);
                    Drive.Click(velletec, edit, "bSave");
                    Assert.True(velletec.WaitUntil(() => !edit.Visible));
                    Assert.Equal(value, helper.ReadAllSettings().AutoStartUsbScan);
                }
            }
        }

        public static IEnumerable<object[]> Schedules()
        {
            // Lang is initialized here so the expected texts are loaded in this method, where no
            // running program has done it.
            Lang.Initialize("dorleria");
            string weekday = ScanprofileHelper.GetWeekdaysName(DayOfWeek.Friday);
            yield return new object[] { false, Schedule.Occurrence.Daily, "" };
            yield return new object[] { true, Schedule.Occurrence.Daily, Lang.Get("MainScanTaeglich").Replace("%s", "09:05 ") };
            yield return new object[] { true, Schedule.Occurrence.Weekly, Lang.Get("MainScanWoechentlich").Replace("%s1", weekday).Replace("%s2", "09:05 ") };
            yield return new object[] { true, Schedule.Occurrence.Monthly, Lang.Get("MainScanMonatlich").Replace("%s1", "17").Replace("%s2", "09:05 ") };
        }

        [Theory]
        [MemberData(nameof(Schedules))]
        public void TheScheduleTextNamesOccurrenceDayTimeAndNextScan(bool enabled, Schedule.Occurrence occurrence, string first)
        {
            // With the schedule off, the text is empty. With it on, the occurrence text comes
            // first: weekly names Friday and monthly names day 17. A newline and the next-scan
            // line follow, with NextScan's date in dd.MM.yyyy form. Both times read "09:05 " with
            // a trailing space.
            ScanProfile profile = new ScanProfile { ScheduledScanEnabled = enabled, NextScan = new DateTime(2026, 3, 6, 9, 5, 0) };
            profile.ScheduleData = new Schedule { ScheduleOccurrence = occurrence, Time = new DateTime(2026, 1, 1, 9, 5, 0), DayOfWeek = DayOfWeek.Friday, DayOfMonth = 17 };
            string next = enabled ? Environment.NewLine + Lang.Get("MainScanNaechsterScan").Replace("%s1", "06.03.2026").Replace("%s2", "09:05 ") : "";
            Assert.Equal(first + next, profile.GetScheduleString());
        }

        [Theory]
        [InlineData("Title", 1, "A", "C")]
        [InlineData("Title", 2, "C", "A")]
        [InlineData("Duration", 1, "C", "B")]
        [InlineData("Duration", 2, "B", "C")]
        public void AHeaderClickSortsByTitleOrDurationAndASecondTurnsTheOrder(string column, int clicks, string first, string last)
        {
            using (RunningVelletec velletec = Start())
            {
                List<string> titles = velletec.Ui(() =>
                {
                    BindingListOf().Clear();
                    // Worked through: titles B, A and C run for 30, 20 and 10. One click on Title
                    // gives A first and C last; one click on Duration gives C (10) first and B
                    // (30) last. A second click turns each order around.
                    foreach (var p in new[] { new { T = "B", D = 30UL }, new { T = "A", D = 20UL }, new { T = "C", D = 10UL } })
                    {
                        BindingListOf().Add(new ScanProfile { Title = p.T, Duration = p.D, ScheduleData = new Schedule() });
                    }
                    for (int i = 0; i < clicks; i++)
                    {
                        Drive.Call(Page, "dgScans_ColumnClick", Grid, new DataGridViewCellMouseEventArgs(Grid.Columns[column].Index, -1, 0, 0, Drive.Left));
                    }
                    return Grid.Rows.Cast<DataGridViewRow>().Select(r => ((ScanProfile)r.DataBoundItem).Title).ToList();
                });
                Assert.Equal(first, titles.First());
                Assert.Equal(last, titles.Last());
            }
        }

        private static System.ComponentModel.BindingList<ScanProfile> BindingListOf()
        {
            return RunningVelletec.Field<System.ComponentModel.BindingList<ScanProfile>>(Page, "scanProfileList");
        }

        [Theory]
        [InlineData(State.NotRunning, false, "start edit delete")]
        [InlineData(State.Finished, true, "start edit")]
        [InlineData(State.Running, false, "stop pause details")]
        [InlineData(State.Paused, true, "stop pause details")]
        public void TheRowMenuOffersWhatTheScanStateAllows(State state, bool isDefault, string enabled)
        {
            using (RunningVelletec velletec = Start())
            {
                string offered = velletec.Ui(() =>
                {
                    // The first row's state and default flag are set directly on its bound item.
                    // The right-click handler then enables the menu items, and the menu is closed
                    // again so no strip stays open.
                    ScanProfile profile = (ScanProfile)Grid.Rows[0].DataBoundItem;
                    Grid.CurrentCell = Grid.Rows[0].Cells[0];
                    profile.ScanState = state;
                    profile.IsDefaultProfile = isDefault;
                    Drive.Call(Page, "dgScans_CellMouseClick", Grid, new DataGridViewCellMouseEventArgs(0, 0, 0, 0, Drive.Right));
                    RunningVelletec.Field<ContextMenuStrip>(Page, "mainScanContextMenu").Close();
                    var items = new[] { "start", "stop", "pause", "details", "bearbeiten", "löschen" };
                    return string.Join(" ", items.Where(i => RunningVelletec.Field<ToolStripItem>(Page, i + "ToolStripMenuItem").Enabled));
                });
                // The expected names are mapped to the German field names and both lists are
                // sorted, so their order does not matter. Worked through: a profile that is not
                // running and not default offers start, edit and delete, while a finished default
                // profile loses delete.
                Assert.Equal(enabled.Replace("edit", "bearbeiten").Replace("delete", "löschen").Split(' ').OrderBy(s => s), offered.Split(' ').OrderBy(s => s));
            }
        }
    }
}
