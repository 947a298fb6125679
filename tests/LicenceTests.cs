using System;
using System.IO;
using IxdeRoTELEUI;
using Microsoft.Win32;
using Xunit;

namespace RalviNix.Tests
{
    public class LicenceTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "RalviNixTests" + Guid.NewGuid().ToString("N"));
        private readonly string key = @"Software\RalviNixTests\" + Guid.NewGuid().ToString("N");

        public LicenceTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
            Registry.CurrentUser.DeleteSubKeyTree(key, false);
        }

        [Fact]
        public void SysFileReadsBackIntoTheSharedRecord()
        {
            string sys = Path.Combine(folder, "IxdeRoTELE.sys");
            GblVal.CADProductNameToInstall = "AutoCAD 2022";
            new RegisterBL().Serialise(sys, Vars.Encrypt("01-12-2026"));
            GblVal.CADdirektReg = null;
            new RegisterBL().DeSerialise1(sys);
            Assert.Equal("01-12-2026", Vars.Dycrypt(GblVal.CADdirektReg.Install));
            Assert.Equal("30", GblVal.CADdirektReg.TotalTrialDays);
            Assert.Equal("false", GblVal.CADdirektReg.Registered);
            Assert.Equal("AutoCAD 2022", GblVal.CADdirektReg.CADProgram);
        }

        [Fact]
        public void MissingOrBrokenSysFileLeavesNoRecord()
        {
            string sys = Path.Combine(folder, "IxdeRoTELE.sys");
            new RegisterBL().DeSerialise1(sys);
            Assert.Null(GblVal.CADdirektReg);
            File.WriteAllText(sys, "not xml");
            new RegisterBL().DeSerialise1(sys);
            Assert.Null(GblVal.CADdirektReg);
            Assert.Throws<InvalidOperationException>(() => new RegisterBL().DeSerialise(sys));
        }

        private string DaysLeft(string registeredDate, string totalDays)
        {
            if (registeredDate != null) RFunct.WriteValue(Registry.CurrentUser, key, "RegisteredDate", registeredDate);
            if (totalDays != null) RFunct.WriteValue(Registry.CurrentUser, key, "TotalDays", totalDays);
            return new Secure { globalPath = key }.dayDifPutPresent_3year();
        }

        [Fact]
        public void DaysLeftCountFromTheRegistrationDate()
        {
            Assert.Equal("20", DaysLeft(Vars.Encrypt(DateTime.Now.AddDays(-10).ToString("dd-MM-yyyy")), "30"));
        }

        [Fact]
        public void LicencePastItsEndIsExpired()
        {
            Assert.Equal("expired", DaysLeft(Vars.Encrypt(DateTime.Now.AddDays(-30).ToString("dd-MM-yyyy")), "30"));
        }

        [Fact]
        public void MissingOrUnreadableValuesAreAnError()
        {
            Assert.Equal("error", DaysLeft(null, "30"));
            Assert.Equal("error", DaysLeft("01-12-2026", "30"));
            Assert.Equal("error", DaysLeft(Vars.Encrypt("01-12-2026"), "thirty"));
        }
    }
}
