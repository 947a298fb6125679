using System;
using System.Globalization;
using Microsoft.Win32;

namespace IxdeRoTELEUI
{
    /// <summary>
    /// Counts the days left of the registered licence from the values under globalPath (a key
    /// under HKEY_CURRENT_USER): RegisteredDate, encoded dd-MM-yyyy, and TotalDays.
    /// </summary>
    public class Secure
    {
        public string globalPath;

        /// <summary>
        /// The days left as text; "expired" when none are left, "error" when a value is missing
        /// or unreadable.
        /// </summary>
        public string dayDifPutPresent_3year()
        {
            string registered = RalviNix.RFunct.ReadValue(Registry.CurrentUser, globalPath, "RegisteredDate");
            string totalDays = RalviNix.RFunct.ReadValue(Registry.CurrentUser, globalPath, "TotalDays");
            DateTime registeredDate;
            int total;
            try
            {
                registeredDate = DateTime.ParseExact(RalviNix.Vars.Dycrypt(registered), "dd-MM-yyyy", CultureInfo.InvariantCulture);
                total = int.Parse(totalDays, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return "error";
            }
            int left = total - (DateTime.Now.Date - registeredDate.Date).Days;
            return left > 0 ? left.ToString(CultureInfo.InvariantCulture) : "expired";
        }
    }
}
