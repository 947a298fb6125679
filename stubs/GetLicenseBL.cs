// Stand-in for the client of the maker's licence server, which can't be had here.
// It always refuses: it knows no serial key, so no days are left, there are no total days and
// no registration date, the licence type is 0, there is no upgraded key, and GetAuthCode and
// SaveAuthCode record nothing. IsNetworkAvailable tells the machine's real network state.
using System.Net.NetworkInformation;

namespace IxdeRoTELEUI
{
    public class GetLicenseBL
    {
        public string ProductKey = string.Empty;

        public bool IsNetworkAvailable()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }

        public string getdaysleft(string serialKey)
        {
            return "0";
        }

        public string gettotaldays(string serialKey)
        {
            return "0";
        }

        public string getminregdate(string serialKey)
        {
            return string.Empty;
        }

        public string getlicensetype(string serialKey)
        {
            return "0";
        }

        public string getUpgradedSerialKey4xy(string serialKey)
        {
            return string.Empty;
        }

        public void GetAuthCode(string companyName, string email, string phone, string address, string cadProgram,
            string userName, string diskSerial, string serialKey, string macAddress, string version)
        {
        }

        public void SaveAuthCode(string companyName, string email, string phone, string address, string cadProgram,
            string userName, string diskSerial, string serialKey, string macAddress, string productKey, string version)
        {
        }
    }
}
