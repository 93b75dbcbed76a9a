/*
 * Drives the quarantine page of a running program instance and checks each result against the
 * service through ViruslistHelper. A test first scans EICAR files from its own temporary folder
 * into quarantine. It then starts the program with -infected and waits until the page is placed on
 * the main form. Rows are picked through Select, and buttons, menus and dialogs are worked through
 * Drive. Shown waits until the grid shows the state the service reports, so steps do not race the
 * page's refresh. Page and Grid are read by reflection on every access, so they are valid only
 * while a program instance runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GuardxCsLib;
using GuardxCsLib.scans;
using GuardxCsLib.Viruslist;
using State = GuardxCsLib.Viruslist.State;
using Xunit;
using QuarantineActionType = action.QuarantineAction.Types.Action;

namespace velletec.Tests
{
    /// <summary>
    /// The Quarantine page and its dialogs, against the service stand-in.
    /// </summary>
    public class QuarantinePageTests : IClassFixture<ServiceFixture>, IDisposable
    {
        /// <summary>
        /// xUnit creates the class anew for every test, so each test gets its own helper, viruslist
        /// and folder.
        /// </summary>
        private readonly ProtoHelper helper;
        private readonly ViruslistHelper viruslist;
        private readonly string folder;

        public QuarantinePageTests(ServiceFixture service)
        {
            helper = service.NewHelper();
            viruslist = new ViruslistHelper(helper);
            // Unique per test, so the files and zips of different tests never meet.
            folder = Drive.NewFolder("quarantine");
        }

        public void Dispose()
        {
            // Mono's finalizers free GDI+ objects of the closed windows; libgdiplus crashes when
            // that overlaps the painting of the next test's windows.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // Deletes recursively, which also removes the files scanned and the zips written.
            Directory.Delete(folder, true);
        }

        private static CMainViruslist Page
        {
            // Reads the private mainQuarantine field of Program.mainForm, which must already
            // exist.
            get { return RunningVelletec.Field<CMainViruslist>(Program.mainForm, "mainQuarantine"); }
        }

        private static DataGridView Grid
        {
            get { return RunningVelletec.Field<DataGridView>(Page, "dgQuarantine"); }
        }

        /// <summary>Scans that many EICAR files into quarantine; returns their files and ids.</summary>
        private Dictionary<string, uint> Quarantined(int count)
        {
            // Files are named eicar0.com, eicar1.com and so on, and hold the EICAR test string, so
            // the scan flags every one of them.
            List<string> files = Enumerable.Range(0, count).Select(i => Path.Combine(folder, "eicar" + i + ".com")).ToList();
            files.ForEach(f => File.WriteAllText(f, Drive.EICAR));
            ProtoScanProfiles scans = new ProtoScanProfiles(helper);
            // Undecided leaves the handling of excluded paths undecided.
            scans.StartScan(files, action.ScanProgressAction.Types.ExclusionHandling.Undecided);
            // Polls the scan with the fixed id that path scans run under, every 100 ms and at most
            // 100 times, about ten seconds. The loop does not fail on a timeout; the caller's
            // later assertions would.
            for (int i = 0; i < 100 && scans.QueryScanProgress("A39A5454-A251-4CFD-9C9C-CE1B7BEB2872").state != GuardxCsLib.scans.scanprofile.State.Finished; i++)
            {
                Thread.Sleep(100);
            }
            // The service reports paths with backslashes. They are turned into forward slashes to
            // match the paths built with Path.Combine, and only this call's files are kept, so
            // entries left by earlier tests are ignored. The result maps each full path to its
            // infection id.
            return viruslist.GetViruslist().Where(i => files.Contains(i.FullPath.Replace('\\', '/'))).ToDictionary(i => i.FullPath.Replace('\\', '/'), i => i.InfectionId);
        }

        private GuardxCsLib.Viruslist.State StateOf(uint id)
        {
            // Single throws if the id is not in the list.
            return viruslist.GetState(viruslist.GetViruslist().Single(i => i.InfectionId == id).State);
        }

        private static RunningVelletec Start()
        {
            // -infected starts the program on the quarantine page; the page counts as shown once
            // it has a parent.
            RunningVelletec velletec = new RunningVelletec("-infected");
            Assert.True(velletec.WaitUntil(() => Page.Parent != null));
            return velletec;
        }

        /// <summary>Selects the rows of these ids, as clicks on them would.</summary>
        private static void Select(RunningVelletec v, params uint[] ids)
        {
            Assert.True(v.WaitUntil(() =>
            {
                // Retried by WaitUntil until exactly as many rows are selected as ids were given,
                // because the grid may not hold the rows yet. The current cell is set first, then
                // every matching row is selected, so the current row is one of the selected.
                List<DataGridViewRow> rows = Grid.Rows.Cast<DataGridViewRow>().Where(r => ids.Contains(((QuarantineItem)r.DataBoundItem).ID)).ToList();
                if (rows.Count > 0)
                {
                    Grid.CurrentCell = rows[0].Cells[1];
                    rows.ForEach(r => r.Selected = true);
                }
                return Grid.SelectedRows.Count == ids.Length;
            }));
        }

        private static QuarantineItem Item(RunningVelletec v, uint id)
        {
            // Runs on the UI thread and returns null while no row has that id.
            return v.Ui(() => Grid.Rows.Cast<DataGridViewRow>().Select(r => (QuarantineItem)r.DataBoundItem).FirstOrDefault(i => i.ID == id));
        }

        /// <summary>Opens the expert settings, which hold the buttons for single entries.</summary>
        private static void Expert(RunningVelletec v)
        {
            DorleriaExpander expander = RunningVelletec.Field<DorleriaExpander>(Page, "pExpertSettings");
            // Toggles only when collapsed, because toggling an open expander would close it. Ui
            // needs a value back, hence the 0.
            v.Ui(() => { if (!expander.isExpanded()) expander.ToggleCollapsed(); return 0; });
        }

        private static void Click(RunningVelletec v, string button)
        {
            Drive.Click(v, Page, button);
        }

        /// <summary>Sends from the open lab dialog, anonymously or with an address, and confirms the answer.</summary>
        private static void Send(RunningVelletec v, bool anonymous, string answer)
        {
            SendRaltano send = Drive.Shown<SendRaltano>(v);
            v.Ui(() =>
            {
                // The address box is filled even for an anonymous send, so only the radio button
                // decides what the log records.
                RunningVelletec.Field<RadioButton>(send, anonymous ? "rbAnonym" : "rbMail").Checked = true;
                return RunningVelletec.Field<Control>(send, "tbEmail").Text = "kunde@example.org";
            });
            Drive.Click(v, send, "bSend");
            // The message box must contain the localized text of the given key.
            Drive.Confirm(v, Lang.Get(answer));
        }

        /// <summary>Waits for the page to show the state the service now has.</summary>
        private void Shown(RunningVelletec v, uint id)
        {
            // The state is read from the service once, then the wait lasts until the grid item
            // shows that same state.
            GuardxCsLib.Viruslist.State state = StateOf(id);
            Assert.True(v.WaitUntil(() => Item(v, id) != null && Item(v, id).EntryState == state));
        }

        [Fact]
        public void TheListShowsEachInfectionAndTheStatusCountsThem()
        {
            KeyValuePair<string, uint> entry = Quarantined(2).First();
            using (RunningVelletec velletec = Start())
            {
                int count = viruslist.GetViruslist().Count;
                // The grid shows every entry the service lists, not only this test's two.
                Assert.Equal(count, velletec.Ui(() => Grid.Rows.Count));
                DataGridViewRow row = velletec.Ui(() => Grid.Rows.Cast<DataGridViewRow>().First(r => ((QuarantineItem)r.DataBoundItem).ID == entry.Value));
                string[] cells = velletec.Ui(() => new[] { "FoundDate", "Name", "Path", "SigName", "Suggestion" }.Select(c => row.Cells[c].FormattedValue.ToString()).ToArray());
                // The FoundDate cell begins with today's date in dd.MM.yyyy form.
                Assert.Equal(DateTime.Now.ToString("dd.MM.yyyy"), cells[0].Substring(0, 10));
                // The path cell shows the folder with backslashes and a trailing backslash. The
                // status is the saved-deleted text, which a BackedUp entry with a delete
                // suggestion gets, as the status-column theory maps it.
                Assert.Equal(new[] { Path.GetFileName(entry.Key), folder.Replace('/', '\\') + "\\", "EICAR-Test-File", Lang.Get("MainViruslistSavedDeleted") }, cells.Skip(1));
                // %d in the status text is replaced by the number of entries.
                Assert.Equal(Lang.Get("MainScanDetailsInfizierteDateienGefunden").Replace("%d", count.ToString()), velletec.Ui(() => RunningVelletec.Field<Label>(Page, "lStatus").Text));
                Assert.True(velletec.Ui(() => RunningVelletec.Field<DorleriaNaviButton>(Program.mainForm, "nbQuarantine").Warning));
            }
        }

        [Theory]
        [InlineData("bCleanList", null)]
        [InlineData("bAdviceSystem", GuardxCsLib.Viruslist.State.BackedUp)]
        [InlineData("bPurgeSystem", GuardxCsLib.Viruslist.State.Deleted)]
        public void TheListActionsAskFirstAndThenAct(string button, GuardxCsLib.Viruslist.State? after)
        {
            // For the advice and purge buttons, the entry is first restored so its file exists
            // again. A yes must then remove the file and give BackedUp or Deleted. For bCleanList,
            // a yes must drop the entry from the list.
            KeyValuePair<string, uint> entry = Quarantined(1).Single();
            if (after != null)
            {
                viruslist.performQuarantineAction(QuarantineActionType.Restore, new List<uint> { entry.Value });
            }
            Func<bool> acted = () => after == null ? viruslist.GetViruslist().All(i => i.InfectionId != entry.Value) : !File.Exists(entry.Key) && StateOf(entry.Value) == after;
            using (RunningVelletec velletec = Start())
            {
                Shown(velletec, entry.Value);
                Expert(velletec);
                // No comes first and must change nothing; yes must act. After a yes to purge, a
                // ShowLog window opens and is closed with bCancel. The 300 ms pause gives the
                // service time before the check.
                foreach (bool yes in new[] { false, true })
                {
                    Click(velletec, button);
                    Drive.Answer(velletec, yes);
                    if (button == "bPurgeSystem" && yes)
                    {
                        Drive.Click(velletec, Drive.Shown<ShowLog>(velletec), "bCancel");
                    }
                    Thread.Sleep(300);
                    Assert.Equal(yes, acted());
                }
            }
        }

        [Fact]
        public void RestoreReleaseWithItsLabSendAndUnignoreActOnTheSelectedRow()
        {
            KeyValuePair<string, uint> entry = Quarantined(2).First();
            using (RunningVelletec velletec = Start())
            {
                Expert(velletec);
                // Expanded after the collapse it starts with, it has its designed height again.
                Assert.Equal(53, velletec.Ui(() => RunningVelletec.Field<DorleriaExpander>(Page, "pExpertSettings").Height));
                Shown(velletec, entry.Value);
                Select(velletec, entry.Value);
                // Restore writes the file back into its folder; the wait lasts until it exists.
                Click(velletec, "bRestore");
                Assert.True(velletec.WaitUntil(() => File.Exists(entry.Key)));
                Shown(velletec, entry.Value);

                Select(velletec, entry.Value);
                // After the confirmation, the release opens the lab dialog, and an anonymous send
                // logs the path with ", anonymous". The entry ends as Ignored.
                Click(velletec, "bFileFree");
                Drive.Answer(velletec, true);
                // The release offers the lab the file, which is back in its folder.
                Send(velletec, true, "MainViruslistNachrichtGesendet");
                Assert.Contains(entry.Key.Replace('/', '\\') + ", anonymous", helper.GetLogfile("CleanSystem"));
                Assert.Equal(State.Ignored, StateOf(entry.Value));
                Shown(velletec, entry.Value);

                Select(velletec, entry.Value);
                // For an ignored entry, the same button carries the unignore text. Pressing it
                // moves the file out again and gives BackedUp.
                Assert.Equal(Lang.Get("MainViruslistUnignore"), velletec.Ui(() => RunningVelletec.Field<Button>(Page, "bFileFree").Text));
                Click(velletec, "bFileFree");
                Drive.Answer(velletec, true);
                Assert.True(velletec.WaitUntil(() => !File.Exists(entry.Key)));
                Assert.Equal(State.BackedUp, StateOf(entry.Value));

                // A second send of the entry is refused.
                Shown(velletec, entry.Value);
                Select(velletec, entry.Value);
                // The menu handler is queued with Later, not run with Ui, because the dialog it
                // opens is then driven by Send.
                velletec.Later(() => Drive.Call(Page, "sendRaltanoToolStripMenuItem_Click", null, EventArgs.Empty));
                Send(velletec, true, "MainViruslistAllItemsSent");
            }
        }

        [Fact]
        public void DeleteAsksWhetherToKeepABackupAndEscapeDeletesNothing()
        {
            // Both entries are restored, so their files exist and deleting them means something.
            uint[] ids = Quarantined(2).Values.ToArray();
            viruslist.performQuarantineAction(QuarantineActionType.Restore, ids.ToList());
            using (RunningVelletec velletec = Start())
            {
                Expert(velletec);
                foreach (string answer in new[] { "Escape", "bSaveAndDelete", "bDelete" })
                {
                    // Escape leaves ids[0] as Exists, so that entry can still take bSaveAndDelete
                    // and become BackedUp. bDelete goes to ids[1] and gives Deleted.
                    uint id = answer == "bDelete" ? ids[1] : ids[0];
                    Shown(velletec, id);
                    Select(velletec, id);
                    Click(velletec, "bDeleteVirus");
                    DeleteFile dialog = Drive.Shown<DeleteFile>(velletec);
                    if (answer == "Escape")
                    {
                        Drive.PressEscape(velletec, dialog);
                    }
                    else
                    {
                        Drive.Click(velletec, dialog, answer);
                    }
                    Assert.True(velletec.WaitUntil(() => !dialog.Visible));
                    // Gives the service time to apply the choice after the dialog has closed.
                    Thread.Sleep(300);
                    Assert.Equal(answer == "Escape" ? State.Exists : answer == "bDelete" ? State.Deleted : State.BackedUp, StateOf(id));
                }
            }
        }

        [Fact]
        public void SendToLabAnonymouslyOrWithAnAddressAndASecondSendIsRefused()
        {
            uint[] ids = Quarantined(2).Values.ToArray();
            using (RunningVelletec velletec = Start())
            {
                for (int i = 0; i < 3; i++)
                {
                    // Worked through: the first pass sends ids[0] with the address, the second
                    // sends ids[1] anonymously, and the third sends ids[0] again, which is refused
                    // with the all-items-sent text.
                    uint id = ids[i % 2];
                    Shown(velletec, id);
                    Select(velletec, id);
                    velletec.Later(() => Drive.Call(Page, "sendRaltanoToolStripMenuItem_Click", null, EventArgs.Empty));
                    Send(velletec, id != ids[0], i < 2 ? "MainViruslistNachrichtGesendet" : "MainViruslistAllItemsSent");
                }
                string log = helper.GetLogfile("CleanSystem");
                string origin = folder.Replace('/', '\\') + "\\";
                // The log records the origin path with backslashes, followed by either the reply
                // address or "anonymous".
                Assert.Contains(origin + "eicar0.com, reply to kunde@example.org", log);
                Assert.Contains(origin + "eicar1.com, anonymous", log);
            }
        }

        [Fact]
        public void TheDetailsDialogShowsTheEntrySavesItsFileAndCopiesIt()
        {
            uint id = Quarantined(1).Values.Single();
            string zip = Path.Combine(folder, "one.zip");
            using (RunningVelletec velletec = Start())
            {
                Shown(velletec, id);
                Select(velletec, id);
                velletec.Later(() => Drive.Call(Page, "detailsToolStripMenuItem_Click", null, EventArgs.Empty));
                VirusInfo info = Drive.Shown<VirusInfo>(velletec);
                Assert.Equal(Lang.Get("MainViruslistInfoDateiname") + " eicar0.com", velletec.Ui(() => RunningVelletec.Field<Label>(info, "lName").Text));
                velletec.Ui(() =>
                {
                    // The file name is set on the private SaveFileDialog and its FileOk handler is
                    // called directly, so no file dialog is shown. The clipboard button is clicked
                    // through its protected OnClick.
                    RunningVelletec.Field<SaveFileDialog>(info, "saveBadFile").FileName = zip;
                    Drive.Call(info, "saveBadFile_FileOk", null, new System.ComponentModel.CancelEventArgs());
                    return Drive.Call(RunningVelletec.Field<Button>(info, "bClipboard"), "OnClick", EventArgs.Empty);
                });
                // The copied text holds the origin path label, followed by the folder with
                // backslashes and a trailing backslash.
                Assert.Contains(Lang.Get("MainViruslistInfoUrsprungspfad") + " " + folder.Replace('/', '\\') + "\\", velletec.Ui(() => Clipboard.GetText()));
                Drive.PressEscape(velletec, info);
                Assert.True(velletec.WaitUntil(() => !info.Visible));

                // An entry without a folder opens too.
                velletec.Ui(() => new VirusInfo(new QuarantineItem { ID = id, Name = "x" }));
            }
            // The entry names stand in the zip as plain text.
            Assert.Contains(id + "_eicar0.com", File.ReadAllText(zip));
        }

        [Fact]
        public void TheMenuSavesTheSelectedEntriesAndOpensTheEncyclopedia()
        {
            // Of three entries, the first and the third are selected; the saved zip must name
            // those two, by id and file name, and not the second.
            uint[] ids = Quarantined(3).Values.ToArray();
            string zip = Path.Combine(folder, "two.zip");
            using (RunningVelletec velletec = Start())
            {
                Shown(velletec, ids[2]);
                Select(velletec, ids[0], ids[2]);
                velletec.Ui(() =>
                {
                    RunningVelletec.Field<SaveFileDialog>(Page, "saveBadFile").FileName = zip;
                    Drive.Call(Page, "saveBadFile_FileOk", null, new System.ComponentModel.CancelEventArgs());
                    // ShellExecuteA is the Windows-DLL stand-in; the program goes on.
                    return Drive.Call(Page, "virenlexikonToolStripMenuItem_MouseUp", null, Drive.Left);
                });
                // The main form must still be visible after the encyclopedia item is used.
                Assert.True(velletec.Ui(() => Program.mainForm.Visible));
            }
            string names = File.ReadAllText(zip);
            Assert.Contains(ids[0] + "_eicar0.com", names);
            Assert.Contains(ids[2] + "_eicar2.com", names);
            Assert.DoesNotContain(ids[1] + "_eicar1.com", names);
        }

        [Theory]
        [InlineData(1, State.BackedUp, false, "viruslexikon details saveFile sendRaltano")]
        [InlineData(1, State.BackedUp, true, "viruslexikon details saveFile")]
        [InlineData(1, State.Deleted, false, "viruslexikon details")]
        [InlineData(2, State.Exists, false, "saveFile")]
        [InlineData(2, State.Deleted, false, "")]
        public void TheRowMenuOffersWhatTheSelectionAllows(int rows, State state, bool falsePositive, string enabled)
        {
            // The state and the false-positive flag are set directly on the bound items, not in
            // the service. The Opening handler then enables the menu items from them. As the table
            // shows, one BackedUp row offers all four items, and a false positive loses
            // sendRaltano. A Deleted row keeps only the encyclopedia and the details. Two rows
            // offer saveFile when they exist and nothing when deleted.
            uint[] ids = Quarantined(2).Values.ToArray();
            using (RunningVelletec velletec = Start())
            {
                Shown(velletec, ids[1]);
                Select(velletec, ids.Take(rows).ToArray());
                string offered = velletec.Ui(() =>
                {
                    foreach (DataGridViewRow row in Grid.SelectedRows)
                    {
                        ((QuarantineItem)row.DataBoundItem).EntryState = state;
                        ((QuarantineItem)row.DataBoundItem).FalsePositive = falsePositive;
                    }
                    Drive.Call(Page, "contextMenueViruslist_Opening", null, new System.ComponentModel.CancelEventArgs());
                    var items = new[] { "viruslexikon", "details", "saveFile", "sendRaltano" };
                    // These menu fields end in "ToolStripMenueItem".
                    return string.Join(" ", items.Where(i => RunningVelletec.Field<ToolStripItem>(Page, i + "ToolStripMenueItem").Enabled));
                });
                Assert.Equal(enabled, offered);
            }
        }

        [Theory]
        [InlineData("Name", 1)]
        [InlineData("Name", 2)]
        [InlineData("Path", 1)]
        [InlineData("SigName", 2)]
        [InlineData("Suggestion", 1)]
        public void AHeaderClickSortsTheListAndASecondTurnsTheOrder(string column, int clicks)
        {
            Quarantined(2);
            using (RunningVelletec velletec = Start())
            {
                List<QuarantineItem> shown = velletec.Ui(() =>
                {
                    // Inside one UI call, the page's own list is replaced by three known items,
                    // and the header handler is called once or twice.
                    BindingListOf().Clear();
                    BindingListOf().Add(new QuarantineItem { ID = 1, Name = "b", Path = "C:\\a\\", SigName = "Z", Suggestion = InfectionSuggestion.Restore });
                    BindingListOf().Add(new QuarantineItem { ID = 2, Name = "a", Path = "C:\\c\\", SigName = "X", Suggestion = InfectionSuggestion.Delete });
                    BindingListOf().Add(new QuarantineItem { ID = 3, Name = "c", Path = "C:\\b\\", SigName = "Y", Suggestion = InfectionSuggestion.SendToLab });
                    for (int i = 0; i < clicks; i++)
                    {
                        Drive.Call(Page, "dgQuarantine_ColumnClick", Grid, new DataGridViewCellMouseEventArgs(Grid.Columns[column].Index, -1, 0, 0, Drive.Left));
                    }
                    return Grid.Rows.Cast<DataGridViewRow>().Select(r => (QuarantineItem)r.DataBoundItem).ToList();
                });
                // The expected order comes from sorting the grid's own rows by the same property,
                // read by reflection: ascending after one click, descending after two. For Name,
                // one click gives the ids 2, 1, 3.
                Func<QuarantineItem, object> key = i => typeof(QuarantineItem).GetProperty(column).GetValue(i);
                List<QuarantineItem> expected = clicks == 1 ? shown.OrderBy(key).ToList() : shown.OrderByDescending(key).ToList();
                Assert.Equal(expected.Select(i => i.ID), shown.Select(i => i.ID));
                // The items are chosen so that no sorted order, in either direction, leaves them
                // as 1, 2, 3. This proves the grid was really reordered.
                Assert.NotEqual(new uint[] { 1, 2, 3 }, shown.Select(i => i.ID));
            }
        }

        private static System.ComponentModel.BindingList<QuarantineItem> BindingListOf()
        {
            return RunningVelletec.Field<System.ComponentModel.BindingList<QuarantineItem>>(Page, "_allItemsQuarantine");
        }

        [Theory]
        [InlineData(core.Infection.Types.State.Exists, core.Infection.Types.Suggestion.DeleteFile, "MainViruslistLoeschen")]
        [InlineData(core.Infection.Types.State.Exists, core.Infection.Types.Suggestion.BackupAndDelete, "MainViruslistSichernLoeschen")]
        [InlineData(core.Infection.Types.State.Exists, core.Infection.Types.Suggestion.Restore, "MainViruslistSuggestionRestore")]
        [InlineData(core.Infection.Types.State.Exists, core.Infection.Types.Suggestion.None, "MainViruslistAnRaltanoWenden")]
        [InlineData(core.Infection.Types.State.BackedUp, core.Infection.Types.Suggestion.DeleteFile, "MainViruslistSavedDeleted")]
        [InlineData(core.Infection.Types.State.Ignored, core.Infection.Types.Suggestion.DeleteFile, "MainViruslistIgnored")]
        [InlineData(core.Infection.Types.State.Deleted, core.Infection.Types.Suggestion.DeleteFile, "MainViruslistDeleted")]
        [InlineData(core.Infection.Types.State.Missing, core.Infection.Types.Suggestion.DeleteFile, "MainViruslistDeleted")]
        public void TheStatusColumnFollowsStateThenSuggestion(core.Infection.Types.State state, core.Infection.Types.Suggestion suggestion, string key)
        {
            // No program instance is needed. The state comes first: only Exists shows a text that
            // depends on the suggestion. Every other state has a fixed text, and Missing shows the
            // same text as Deleted.
            QuarantineItem item = new QuarantineItem { EntryState = viruslist.GetState(state), Suggestion = viruslist.GetSuggestion(suggestion) };
            Assert.Equal(Lang.Get(key), item.GetStatusText());
        }
    }
}
