namespace mguardxlib
{
    /// <summary>
    /// Receives a service event id (see antivirus.PipeWatcher).
    /// </summary>
    public delegate void DelegatePipeWatcherThread(int messageId, string text);
}
