using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IxdeRoTELEUI;
using Microsoft.Win32;
using Xunit;

namespace RalviNix.Tests
{
    public class InstallTests : IDisposable
    {
        private readonly string root = @"Software\RalviNixTests\" + Guid.NewGuid().ToString("N");
        private readonly string folder = Path.Combine(Path.GetTempPath(), "RalviNixTests" + Guid.NewGuid().ToString("N"));
        private readonly string savedBase = Vars.HKEY_CURRENT_USER_SETTINGS_BASE;
        private readonly string savedSettings = Vars.HKEY_CURRENT_USER_SETTINGS;

        public InstallTests()
        {
            Directory.CreateDirectory(folder);
            Vars.IxdeRopath = folder;
            Vars.HKEY_CURRENT_USER_SETTINGS_BASE = root + @"\Settings";
            Vars.HKEY_CURRENT_USER_SETTINGS = Vars.HKEY_CURRENT_USER_SETTINGS_BASE + @"\" + Vars.SetupVersion;
            Vars.PrintStyleFolder = new List<string>();
            Vars.PrintConfigFiles = new List<string>();
        }

        public void Dispose()
        {
            Vars.HKEY_CURRENT_USER_SETTINGS_BASE = savedBase;
            Vars.HKEY_CURRENT_USER_SETTINGS = savedSettings;
            Vars.IsRepairMode = InstallMode.Install;
            Registry.CurrentUser.DeleteSubKeyTree(root, false);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void AddOnFolderJoinsEachProfileSearchPathOnce()
        {
            string general = root + @"\Autodesk\AutoCAD\R24.1\ACAD-5101:409\Profiles\<<Unnamed Profile>>\General";
            RFunct.WriteValue(Registry.CurrentUser, general, "ACAD", @"C:\Support;");
            RFunct.WriteValue(Registry.CurrentUser, general, "PrinterStyleSheetDir", @"C:\Plot Styles");
            RFunct.WriteValue(Registry.CurrentUser, general, "PrinterConfigDir", @"C:\Plotters");
            RFunct.WriteValue(Registry.CurrentUser, general, "PrinterDescDir", @"C:\Plotters\PMP Files");
            string installKey = root.Replace(@"Software\", @"Software\WOW6432Node\") + @"\Autodesk\AutoCAD\R24.1\ACAD-5101:409";

            new Regfun().doInstall(@"C:\Program Files\AutoCAD", installKey);
            new Regfun().doInstall(@"C:\Program Files\AutoCAD", installKey);

            Assert.Equal(@"C:\Support;" + folder + ";", RFunct.ReadValue(Registry.CurrentUser, general, "ACAD"));
            Assert.Equal(new[] { @"C:\Plot Styles\SB20-2.ctb" }, Vars.PrintStyleFolder);
            Assert.Equal(new[] { @"C:\Plotters\IxdeRoTELE DWG To PDF.pc3", @"C:\Plotters\IxdeRo DWG To MEGA PDF ACAD.pc3", @"C:\Plotters\PMP Files\IxdeRo DWG To MEGA PDF ACAD.pmp" }, Vars.PrintConfigFiles);
        }

        private void SeedEarlierVersion(string serialKey)
        {
            string earlier = Vars.HKEY_CURRENT_USER_SETTINGS_BASE + @"\3.00.00";
            RFunct.WriteValue(Registry.CurrentUser, earlier, "SerialKey", serialKey);
            RFunct.WriteValue(Registry.CurrentUser, earlier, "Registered", "true");
            RFunct.WriteValue(Registry.CurrentUser, earlier, "CompanyName", "Elfirma AB");
            RFunct.WriteValue(Registry.CurrentUser, earlier, "Install", Vars.Encrypt("01-02-2026"));
        }

        [Fact]
        public void EarlierVersionsLicenceIsCarriedOver()
        {
            SeedEarlierVersion("TELE-4100-0001");

            Assert.True(Copyfile.CopyValueFromRegistryAfterCleanup3xy());

            Assert.Equal("TELE-4100-0001", RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "SerialKey"));
            Assert.Equal("3.00.00", RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "CopiedFrom"));
            Assert.Equal("true", RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Registered"));
            Assert.Equal("TELE-4100-0001", GblVal.CADdirektReg.SerialKey);
            Assert.Equal("Elfirma AB", GblVal.CADdirektReg.CompanyName);
        }

        [Fact]
        public void OldKeyThatTheLicenceServerRefusesIsNotCarried()
        {
            SeedEarlierVersion("TELE-3100-0001");

            Assert.False(Copyfile.CopyValueFromRegistryAfterCleanup3xy());
            Assert.Null(RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "SerialKey"));
        }

        [Fact]
        public void NothingToCarryGivesFalse()
        {
            Assert.False(Copyfile.CopyValueFromRegistryAfterCleanup3xy());
        }

        [Fact]
        public void SecondRunKeepsThisVersionsStoredTrial()
        {
            string sys = Path.Combine(folder, Vars.eldirektfilename + ".sys");
            Assert.False(Copyfile.CopyValueFromRegistry());
            Assert.False(File.Exists(sys));

            string install = Vars.Encrypt(DateTime.Now.AddDays(-40).ToString("dd-MM-yyyy"));
            RFunct.WriteValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Install", install);
            RFunct.WriteValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Registered", "false");
            RFunct.WriteValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "TotalTrialDays", "30");

            Assert.True(Copyfile.CopyValueFromRegistry());
            new RegisterBL().DeSerialise(sys);
            Assert.Equal(install, GblVal.CADdirektReg.Install);
            Assert.Equal("false", GblVal.CADdirektReg.Registered);
        }

        [Fact]
        public void DeleteKeyRemovesPresentValuesOnly()
        {
            RFunct.WriteValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Black", "True");
            RepairCopyfile repair = new RepairCopyfile();

            Assert.True(repair.DeleteKey("Black"));
            Assert.Null(RFunct.ReadValue(Registry.CurrentUser, Vars.HKEY_CURRENT_USER_SETTINGS, "Black"));
            Assert.False(repair.DeleteKey("Black"));

            RFunct.WriteValueUsers(Vars.HKEY_CURRENT_USER_SETTINGS, "Black", "True");
            Assert.True(repair.DeleteKeyUsers("Black"));
            Assert.True(repair.DeleteKeyUsers("Black"));
            foreach (string profile in Registry.Users.GetSubKeyNames())
            {
                Assert.Null(RFunct.ReadValue(Registry.Users, profile + @"\" + Vars.HKEY_CURRENT_USER_SETTINGS, "Black"));
                Registry.Users.DeleteSubKeyTree(profile + @"\" + root, false);
            }
        }

        [Fact]
        public void SetupStartedFromAnInstallRepairsIt()
        {
            Vars.acadList = new System.Collections.ArrayList { new[] { "AutoCAD 2022", @"C:\AutoCAD", @"SOFTWARE\Autodesk\AutoCAD\R24.1\ACAD-5101:409", "24.1.51.0" } };
            File.WriteAllLines(Path.Combine(folder, Vars.vvsfilename + ".in"), new[] { @"C:\AutoCAD$AutoCAD 2022$SOFTWARE\Autodesk\AutoCAD\R24.1\ACAD-5101:409" });

            SetupStart.ReadRepair(folder);

            Assert.Equal(InstallMode.Repair, Vars.IsRepairMode);
            Assert.Equal("AutoCAD 2022", Vars.ProductToRepair);
            Assert.Equal(new[] { "AutoCAD 2022", @"C:\AutoCAD", @"SOFTWARE\Autodesk\AutoCAD\R24.1\ACAD-5101:409", "24.1.51.0" }, (string[])Vars.acadList[0]);
        }
    }
}
