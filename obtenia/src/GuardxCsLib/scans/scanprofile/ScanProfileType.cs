namespace GuardxCsLib.scans.scanprofile
{
    /// <summary>
    /// Custom, the default, is a profile the user made.
    /// </summary>
    public enum ScanProfileType { Custom, Quick, Standard, Full, Removable, Temporary }
}
