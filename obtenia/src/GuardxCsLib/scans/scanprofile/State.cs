/*
 * The states a scan can be in.
 */
namespace GuardxCsLib.scans.scanprofile
{
    public enum State { NotRunning, Running, Paused, Finished, Aborted }
}
