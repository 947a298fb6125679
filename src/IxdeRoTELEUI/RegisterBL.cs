using System;
using System.IO;
using System.Xml.Serialization;

namespace IxdeRoTELEUI
{
    /// <summary>
    /// Writes and reads the registration file (name.sys): a CADdirektRegistry as XML. Reading
    /// sets GblVal.CADdirektReg.
    /// </summary>
    public class RegisterBL
    {
        /// <summary>
        /// Reads the file into GblVal.CADdirektReg; an absent file changes nothing, an unreadable
        /// one throws.
        /// </summary>
        public void DeSerialise(string path)
        {
            if (File.Exists(path))
            {
                GblVal.CADdirektReg = Read(path);
            }
        }

        /// <summary>
        /// Reads the file into GblVal.CADdirektReg, which is null when the file is absent or
        /// unreadable.
        /// </summary>
        public void DeSerialise1(string path)
        {
            try
            {
                GblVal.CADdirektReg = File.Exists(path) ? Read(path) : null;
            }
            catch (InvalidOperationException)
            {
                GblVal.CADdirektReg = null;
            }
        }

        /// <summary>
        /// Starts a new trial record: installed and used on installDate, 30 trial days, not
        /// registered, for GblVal.CADProductNameToInstall.
        /// </summary>
        public void Serialise(string path, string installDate)
        {
            CADdirektRegistry reg = new CADdirektRegistry();
            reg.Install = installDate;
            reg.Use = installDate;
            reg.TotalTrialDays = "30";
            reg.Registered = "false";
            reg.CADProgram = GblVal.CADProductNameToInstall;
            SerialiseObject(reg, path);
        }

        public void Serialise(string path, CADdirektRegistry reg)
        {
            SerialiseObject(reg, path);
        }

        /// <summary>
        /// Writes a record carried over from an earlier version.
        /// </summary>
        public void Serialise1(string path, string Address, string BackDate, string CADProgram, string CompanyName, string DaysLeft,
            string Email, string Install, string Password, string Phone, string Registered, string SerialKey,
            string Use, string UserName, string RegisteredDate, string TotalDays, string Expired)
        {
            CADdirektRegistry reg = new CADdirektRegistry();
            reg.Address = Address;
            reg.BackDate = BackDate;
            reg.CADProgram = CADProgram;
            reg.CompanyName = CompanyName;
            reg.DaysLeft = DaysLeft;
            reg.Email = Email;
            reg.Install = Install;
            reg.Password = Password;
            reg.Phone = Phone;
            reg.Registered = Registered;
            reg.SerialKey = SerialKey;
            reg.Use = Use;
            reg.UserName = UserName;
            reg.RegisteredDate = RegisteredDate;
            reg.TotalDays = TotalDays;
            reg.Expired = Expired;
            SerialiseObject(reg, path);
        }

        public static void SerialiseObject<T>(T value, string path)
        {
            using (StreamWriter writer = new StreamWriter(path, false))
            {
                new XmlSerializer(typeof(T)).Serialize(writer, value);
            }
        }

        private static CADdirektRegistry Read(string path)
        {
            using (StreamReader reader = new StreamReader(path))
            {
                return (CADdirektRegistry)new XmlSerializer(typeof(CADdirektRegistry)).Deserialize(reader);
            }
        }
    }
}
