using System;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;

namespace IxdeRoTELEUI
{
    /// <summary>
    /// Identifies this machine for the licence: its first disk's serial number and its MAC
    /// address.
    /// </summary>
    public class BrandLicense
    {
        public string GetHardDiskSerial()
        {
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT SerialNumber FROM Win32_PhysicalMedia"))
            {
                foreach (ManagementObject disk in searcher.Get())
                {
                    if (disk["SerialNumber"] != null)
                    {
                        return disk["SerialNumber"].ToString().Trim();
                    }
                }
            }
            return string.Empty;
        }

        public string GetMACAddress()
        {
            NetworkInterface nic = NetworkInterface.GetAllNetworkInterfaces()
                .FirstOrDefault(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
            return nic == null ? string.Empty : nic.GetPhysicalAddress().ToString();
        }
    }
}
