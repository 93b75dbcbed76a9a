/*
 * Enumerates the suggestions that can be attached to an infection entry.
 */
namespace GuardxCsLib.Viruslist
{
    public enum InfectionSuggestion { None, Delete, Backup, Restore, SendToLab }
}
