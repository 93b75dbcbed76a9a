/*
 * Holds one quarantine list entry and turns its state into localized status text through
 * GuardxCsLib.Lang.Get. GetStatusText chooses by EntryState; only for entries that still exist
 * does it call GetSuggestionText, which maps the suggested action to its own text key.
 */
using System;
using System.ComponentModel;

namespace velletec
{
    public class QuarantineItem
    {
        /// <summary>
        /// Column name constants for the item's columns; Selected is "selected" in lower case to
        /// match the property of that name.
        /// </summary>
        public struct ColumnNames
        {
            public const string Selected = "selected";
            public const string Type = "Type";
            public const string FoundDate = "FoundDate";
            public const string Name = "Name";
            public const string Path = "Path";
            public const string SigName = "SigName";
            public const string Suggestion = "Suggestion";
            public const string Send = "Send";
        }

        /// <summary>
        /// Properties marked Browsable(false) are hidden from property browsing, which leaves
        /// FoundDate, Name, Path, SigName and Suggestion visible.
        /// </summary>
        [Browsable(false)]
        public bool selected { get; set; }
        [Browsable(false)]
        public uint ID { get; set; }
        [Browsable(false)]
        public GuardxCsLib.Viruslist.InfectionType Type { get; set; }
        public DateTime FoundDate { get; set; }
        public String Name { get; set; }
        public String Path { get; set; }
        public String SigName { get; set; }
        [Browsable(false)]
        public uint SigID { get; set; }
        [Browsable(false)]
        public double FileSize { get; set; }
        public GuardxCsLib.Viruslist.InfectionSuggestion Suggestion { get; set; }
        [Browsable(false)]
        public GuardxCsLib.Viruslist.State EntryState { get; set; }
        [Browsable(false)]
        public bool Send { get; set; }

        [Browsable(false)]
        public bool FalsePositive { get; set; }

        public string GetStatusText()
        {
            switch (EntryState)
            {
                case GuardxCsLib.Viruslist.State.Exists:
                    return GetSuggestionText(Suggestion);
                case GuardxCsLib.Viruslist.State.BackedUp:
                    return GuardxCsLib.Lang.Get("MainViruslistSavedDeleted");
                case GuardxCsLib.Viruslist.State.Ignored:
                    return GuardxCsLib.Lang.Get("MainViruslistIgnored");
                // Every other state gets the deleted text, including any value not declared in the
                // enum.
                default:
                    return GuardxCsLib.Lang.Get("MainViruslistDeleted");
            }
        }

        private string  GetSuggestionText(GuardxCsLib.Viruslist.InfectionSuggestion suggestion)
        {
            switch (suggestion)
            {
                case GuardxCsLib.Viruslist.InfectionSuggestion.Delete:
                    return GuardxCsLib.Lang.Get("MainViruslistLoeschen");
                case GuardxCsLib.Viruslist.InfectionSuggestion.Backup:
                    return GuardxCsLib.Lang.Get("MainViruslistSichernLoeschen");
                case GuardxCsLib.Viruslist.InfectionSuggestion.Restore:
                    return GuardxCsLib.Lang.Get("MainViruslistSuggestionRestore");
                // Every suggestion other than Delete, Backup and Restore uses this one fallback
                // key.
                default:
                    return GuardxCsLib.Lang.Get("MainViruslistAnRaltanoWenden");
            }
        }
    }
}
