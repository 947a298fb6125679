using System;
using System.Linq;
using Microsoft.Win32;
using RalviNix;
using RalviNix.Class;
using Xunit;

namespace RalviNix.Tests
{
    public class RegistryTests : IDisposable
    {
        private readonly string key = @"Software\RalviNixTests\" + Guid.NewGuid().ToString("N");

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(key, false);
        }

        [Fact]
        public void WrittenValueReadsBackAndMissingOnesAreNull()
        {
            RFunct.WriteValue(Registry.CurrentUser, key, "Registered", "true");
            Assert.Equal("true", RFunct.ReadValue(Registry.CurrentUser, key, "Registered"));
            Assert.Null(RFunct.ReadValue(Registry.CurrentUser, key, "Absent"));
            Assert.Null(RFunct.ReadValue(Registry.CurrentUser, key + @"\Absent", "Registered"));
            Assert.Empty(RFunct.ReadSubKeys(Registry.CurrentUser, key + @"\Absent"));
            RFunct.DeleteValue(Registry.CurrentUser, key, "Registered");
            Assert.Null(RFunct.ReadValue(Registry.CurrentUser, key, "Registered"));
        }

        [Fact]
        public void DWordIsRoundedIntoAnInteger()
        {
            RFunct.WriteDWordValue(Registry.CurrentUser, key, "EstimatedSize", Math.Round(5242880 / 1024.0));
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(key))
            {
                Assert.Equal(RegistryValueKind.DWord, k.GetValueKind("EstimatedSize"));
                Assert.Equal(5120, (int)k.GetValue("EstimatedSize"));
            }
        }

        [Fact]
        public void UsersValueReachesEveryProfile()
        {
            string sid = "S-1-5-21-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Registry.Users.CreateSubKey(sid + @"\Software").Dispose();
            try
            {
                RFunct.WriteValueUsers(key, "CADProgram", "AutoCAD 2022");
                Assert.Equal("AutoCAD 2022", RFunct.ReadValueHKUser(sid, key, "CADProgram"));
                Assert.Null(RFunct.ReadValueHKUser(string.Empty, key, "CADProgram"));
            }
            finally
            {
                foreach (string profile in Registry.Users.GetSubKeyNames())
                {
                    Registry.Users.DeleteSubKeyTree(profile + @"\" + key, false);
                }
                Registry.Users.DeleteSubKeyTree(sid, false);
            }
        }

        [Fact]
        public void WritableKeyIsFoundByItsFullName()
        {
            RFunct.WriteValue(Registry.CurrentUser, key, "x", "1");
            Assert.True(RegistryExt.CanWriteKey(Registry.CurrentUser.Name + @"\" + key));
            Assert.False(RegistryExt.CanWriteKey(Registry.CurrentUser.Name + @"\" + key + @"\Absent"));
            Assert.Throws<ArgumentException>(() => RegistryExt.CanWriteKey(@"HKEY_NOWHERE\Software"));
            Assert.True(RegistryExt.hasWriteAccessToFolder(System.IO.Path.GetTempPath()));
            Assert.False(RegistryExt.hasWriteAccessToFolder(System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"))));
        }

        [Fact]
        public void EncryptedDateComesBack()
        {
            string stored = Vars.Encrypt("24-12-2026");
            Assert.NotEqual("24-12-2026", stored);
            Assert.Equal("24-12-2026", Vars.Dycrypt(stored));
        }
    }
}
