using System;
using System.Linq;
using Microsoft.Win32;

namespace RalviNix
{
    /// <summary>
    /// Joins the add-on to a CAD program's user profiles.
    /// </summary>
    public class Regfun
    {
        /// <summary>
        /// Adds the add-on folder to the support search path of every profile of the program
        /// (HKCU, the install key without WOW6432Node, \Profiles), once, and adds the profiles'
        /// plot style table and plot configuration targets to Vars.PrintStyleFolder and
        /// Vars.PrintConfigFiles. AutoCAD-like programs keep these under General, BricsCAD under
        /// Config.
        /// </summary>
        public void doInstall(string cadFolder, string cadRegistryKey)
        {
            bool bricscad = cadRegistryKey.ToLower().Contains("bricscad");
            string settings = bricscad ? "Config" : "General";
            string searchPathValue = bricscad ? "SRCHPATH" : "ACAD";
            string styleValue = bricscad ? "PLOTSTYLEPATH" : "PrinterStyleSheetDir";
            string configValue = bricscad ? "PLOTCFGPATH" : "PrinterConfigDir";
            string profiles = cadRegistryKey.Replace(@"WOW6432Node\", string.Empty).Replace(@"wow6432node\", string.Empty) + @"\Profiles";
            string addonFolder = Vars.IxdeRopath.TrimEnd('\\');

            foreach (string profile in RFunct.ReadSubKeys(Registry.CurrentUser, profiles))
            {
                string key = profiles + "\\" + profile + "\\" + settings;
                string searchPath = RFunct.ReadValue(Registry.CurrentUser, key, searchPathValue) ?? string.Empty;
                if (!searchPath.Split(';').Any(p => string.Equals(p.Trim().TrimEnd('\\'), addonFolder, StringComparison.OrdinalIgnoreCase)))
                {
                    RFunct.WriteValue(Registry.CurrentUser, key, searchPathValue, searchPath.TrimEnd(';') + (searchPath.Length > 0 ? ";" : string.Empty) + addonFolder + ";");
                }
                AddTarget(Vars.PrintStyleFolder, RFunct.ReadValue(Registry.CurrentUser, key, styleValue), "SB20-2.ctb");
                AddTarget(Vars.PrintConfigFiles, RFunct.ReadValue(Registry.CurrentUser, key, configValue), "IxdeRoTELE DWG To PDF.pc3");
                AddTarget(Vars.PrintConfigFiles, RFunct.ReadValue(Registry.CurrentUser, key, configValue), bricscad ? "IxdeRo DWG To MEGA PDF BCAD.pc3" : "IxdeRo DWG To MEGA PDF ACAD.pc3");
                if (!bricscad)
                {
                    AddTarget(Vars.PrintConfigFiles, RFunct.ReadValue(Registry.CurrentUser, key, "PrinterDescDir"), "IxdeRo DWG To MEGA PDF ACAD.pmp");
                }
            }
        }

        private static void AddTarget(System.Collections.Generic.List<string> targets, string folders, string fileName)
        {
            // A path setting may list several folders; the file goes into the first.
            string folder = (folders ?? string.Empty).Split(';')[0].Trim();
            if (folder.Length > 0)
            {
                string target = folder.TrimEnd('\\') + "\\" + fileName;
                if (!targets.Contains(target))
                {
                    targets.Add(target);
                }
            }
        }
    }
}
