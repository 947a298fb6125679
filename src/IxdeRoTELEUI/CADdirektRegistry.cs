namespace IxdeRoTELEUI
{
    /// <summary>
    /// The registration record kept in the add-on's .sys file: the trial dates, the licence and
    /// the registered owner. Dates are stored encoded (Vars.Encrypt).
    /// </summary>
    public class CADdirektRegistry
    {
        public string Install;
        public string Use;
        public string Password;
        public string RegisteredDate;
        public string TotalTrialDays;
        public string Registered;
        public string WindowsUserName;
        public string Expired;
        public string UserName;
        public string SerialKey;
        public string Email;
        public string Phone;
        public string Address;
        public string CompanyName;
        public string CADProgram;
        public string DaysLeft;
        public string TotalDays;
        public string BackDate;
    }
}
