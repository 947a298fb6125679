using System;
using System.Linq;
using Microsoft.Win32;
using Xunit;

namespace RalviNix.Tests
{
    public class CadProgramTests : IDisposable
    {
        private readonly string release = "R99." + new Random().Next(1000, 9999);

        public void Dispose()
        {
            foreach (string vendor in new[] { @"SOFTWARE\Autodesk\AutoCAD\", @"SOFTWARE\WOW6432Node\Bricsys\BricsCAD\", @"SOFTWARE\ProgeSOFT\progeCAD\" })
            {
                Registry.LocalMachine.DeleteSubKeyTree(vendor + release, false);
            }
        }

        private void Seed(string key, string folderName, string folder, string versionName, string version, string productName)
        {
            using (RegistryKey k = Registry.LocalMachine.CreateSubKey(key))
            {
                if (folder != null) k.SetValue(folderName, folder);
                if (version != null) k.SetValue(versionName, version);
                if (productName != null) k.SetValue("ProductName", productName);
            }
        }

        [Fact]
        public void InstalledProgramsAreListedAsTheInstallReadsThem()
        {
            string acad = @"SOFTWARE\Autodesk\AutoCAD\" + release + @"\ACAD-5101:409";
            string bcad = @"SOFTWARE\WOW6432Node\Bricsys\BricsCAD\" + release + @"\en_US";
            string pcad = @"SOFTWARE\ProgeSOFT\progeCAD\" + release + @"\progeCAD 2018 Professional:SVE";
            Seed(acad, "AcadLocation", @"C:\Program Files\Autodesk\AutoCAD 2022\", "Release", "24.1.51.0", "AutoCAD 2022 - English");
            Seed(bcad, "InstallDir", @"C:\Program Files (x86)\Bricsys\BricsCAD V24 en_US", "FullVersion", "24.1.06", null);
            Seed(pcad, "Location", @"C:\Program Files\progeCAD 2018 Professional SVE", "Version", "18.0.8.13", "progeCAD 2018 Professional SVE");
            string pcadEng = @"SOFTWARE\ProgeSOFT\progeCAD\" + release + @"\progeCAD 2018 Professional:ENG";
            Seed(pcadEng, "Location", @"C:\Program Files\progeCAD 2018 Professional ENG", "Version", null, "progeCAD 2018 Professional ENG");
            Seed(@"SOFTWARE\Autodesk\AutoCAD\" + release + @"\ACAD-5102:409", "AcadLocation", null, "Release", "24.1.51.0", "AutoCAD without folder");

            // Mono gives subkey names in lower case, Windows as written: keys compare without case.
            var found = CadFinder.Find().Cast<string[]>().Where(e => e[2].ToLower().Contains(release.ToLower())).ToList();

            Assert.Equal(4, found.Count);
            Assert.Contains(found, e => e.SequenceEqual(new[] { "AutoCAD 2022 - English", @"C:\Program Files\Autodesk\AutoCAD 2022\", acad, "24.1.51.0" }, StringComparer.OrdinalIgnoreCase));
            Assert.Contains(found, e => e.SequenceEqual(new[] { "BricsCAD " + release + " (en_US)", @"C:\Program Files (x86)\Bricsys\BricsCAD V24 en_US\", bcad, "24.1.06" }, StringComparer.OrdinalIgnoreCase));
            Assert.Contains(found, e => e.SequenceEqual(new[] { "progeCAD 2018 Professional SVE", @"C:\Program Files\progeCAD 2018 Professional SVE\", pcad, "18.0.8.13" }, StringComparer.OrdinalIgnoreCase));
            Assert.Contains(found, e => e.SequenceEqual(new[] { "progeCAD 2018 Professional ENG", @"C:\Program Files\progeCAD 2018 Professional ENG\", pcadEng, null }, StringComparer.OrdinalIgnoreCase));
            Assert.Contains("wow6432node", found.Single(e => e[0].StartsWith("BricsCAD", StringComparison.OrdinalIgnoreCase))[2].ToLower());
        }
    }
}
