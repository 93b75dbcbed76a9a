/*
 * Checks how ScanInfo reads the words after SCAN. A first word that is not a path is the profile
 * name, and the paths follow it; with a path alone, the profile name is empty. An empty path, a
 * path under a missing folder, or two words that are both not paths throw
 * InvalidOperationException.
 */
using System;
using System.IO;
using GuardxCsLib;
using Xunit;

namespace velletec.Tests
{
    public class ScanInfoTests
    {
        [Fact]
        public void TheScanSwitchNamesAProfileOrPaths()
        {
            string folder = Path.GetTempPath();
            ScanInfo both = new ScanInfo(new[] { "SCAN", "quick", folder });
            Assert.Equal("quick", both.ProfileName);
            Assert.Equal(new[] { folder }, both.PathList);
            Assert.Equal(string.Empty, new ScanInfo(new[] { "SCAN", folder }).ProfileName);

            Assert.Throws<InvalidOperationException>(() => new ScanInfo(new[] { "SCAN", "" }));
            Assert.Throws<InvalidOperationException>(() => new ScanInfo(new[] { "SCAN", Path.Combine(folder, "no-such-folder", "x") }));
            Assert.Throws<InvalidOperationException>(() => new ScanInfo(new[] { "SCAN", "quick", "full" }));
        }
    }
}
