/*
 * Enumerates the states an infection list entry can have.
 */
namespace GuardxCsLib.Viruslist
{
    public enum State { UnknownState, Exists, Deleted, BackedUp, Ignored, Missing }
}
