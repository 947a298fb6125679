/*
 * Reinstalls an add-on's files and Lisp loader scripts into an install folder (Vars.IxdeRopath)
 * and into a CAD host's application folder. The method makes sure the install folder exists and
 * places a fixed list of files there. It then handles each entry listed in Vars.checkedIndex,
 * which it seeds with index 0. For each entry it picks version-specific files and writes a loader
 * script according to the host and version tokens in the entry's key, then hooks that loader into
 * the host's startup script. Progress text and percentages reach the passed WPF label and bar
 * through short-lived threads, while LogBL records each step. At the end it writes the .in list
 * and a plugin path file, calls doRegister, and returns true only if nothing threw.
 */
using RalviNix.Class;
using Microsoft.Win32;
using System;
using System.IO;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Media;
using System.Management;
using System.Windows.Threading;

namespace RalviNix
{
    public partial class RepairCopyfile
    {
        /// <summary>
        /// Runs the whole repair on the calling thread; only the label and bar updates are handed
        /// to worker threads. It returns true after doRegister finishes. It returns false when
        /// creating the install folder fails or when any later exception reaches the outer catch. A
        /// false result from folderControl ends the process instead of returning. The label and bar
        /// are never touched directly here; they are only passed to UpdateProgress and
        /// SetProgressBarValue.
        /// </summary>
        public bool copy(System.Windows.Controls.ProgressBar progressbar, System.Windows.Controls.Label progresslbl, Dispatcher _dispatcher)
        {
            // Starts false and is set to true only as the very last step of the try block. Any
            // exception before that point therefore leaves it false.
            bool isCompleted = false;

            // One try block covers all the file, XML and script work below. A failure at any step
            // stops the remaining steps for every entry, not just the current one.
            try
            {
                // The dispatcher is stored in the class field before the first progress thread is
                // started, so any of those threads that read the field find the caller's value.
                dispatcher = _dispatcher;
                // Vars.checkedIndex is replaced rather than appended to, and this method seeds it
                // with index 0 alone, so the loops over it visit Vars.acadList[0]. Each acadList
                // element is cast to string[]; an element of another type throws
                // InvalidCastException, and the run ends in the outer catch.
                Vars.checkedIndex = new ArrayList();

                Vars.checkedIndex.Add(0);
                // The Regfun instance is created once and reused for every entry in the main loop.
                Regfun rf = new Regfun();
                // Vars.PrintConfigFiles starts each run as a new empty list. The
                // print-configuration copy near the end of the loop walks whatever this list holds
                // by then.
                Vars.PrintConfigFiles = new List<string>();
                // Vars.InstalledProductName takes item[0] of each visited entry, so with several
                // indices the last one would win. With the single seeded index it is item[0] of
                // entry 0.
                foreach (int index in Vars.checkedIndex)
                {
                    string[] item = (string[])Vars.acadList[index];
                    Vars.InstalledProductName = item[0];
                }
                // deleteCUI is called before the folder check, before any file is placed and
                // before any loader is written.
                deleteCUI();
                Thread th;
                // Each progress update runs on its own new Thread, which is started and never
                // joined. The method carries on at once, so this code does not fix the order in
                // which label updates land.
                th = new Thread(delegate () { UpdateProgress(progresslbl, "Installerar..."); });
                th.Start();
                // The install folder is created only when it is missing. If it already exists,
                // control goes straight to folderControl.
                if (!Directory.Exists(Vars.IxdeRopath))
                {
                    try
                    {
                        // If creation fails, the catch below shows the exception text and returns
                        // false before any other file work, and nothing is written to the log for
                        // this case.
                        Directory.CreateDirectory(Vars.IxdeRopath);
                    }
                    catch (Exception ex)
                    {
                        // The message box is modal, so the method waits here until the user closes
                        // it. It then returns false without reaching the outer catch.
                        System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                        return false;
                    }
                }
                // folderControl runs only after the folder exists or has just been created. When
                // it returns false, the process ends through Environment.Exit(1) after the box is
                // closed, so the caller never receives a return value.
                if (!folderControl(Vars.IxdeRopath))
                {
                    System.Windows.MessageBox.Show("Error: Unable to Create " + Vars.IxdeRopath.ToString() + " Folder", Vars.vvsdirektVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    // Environment.Exit stops the process with code 1. Nothing after this point
                    // runs, and no log line records the failure.
                    Environment.Exit(1);
                }
                // This is the first log entry of the copy phase. It is written only once the
                // folder checks have passed.
                LogBL.WriteLog("Installerar...");
                // Vars.meupaths is reset to an empty list. Nothing in this method adds to it.
                Vars.meupaths = new List<string>();
                string[] dirs = new string[0];
                // Master list of names placed in the install folder, in array order. Six entries
                // are built from Vars.eldirektfilename, so their real names depend on that value
                // at call time. The progress bar uses this array's length as its 100 percent mark,
                // so adding or removing names changes the step size. Several names are used by
                // exact name later: the .install marker, the getApplicationStatus .lsp, the pc3
                // and pc5 variants, and many DLLs copied without an existence check. A missing one
                // there throws, and the run ends in the outer catch.
                string[] Files = new string[] { 
                                                "IxdeRoTELE_symbols.lsp",
                                                "MoreContent.html",
                                                "image001.jpg",
                                                "IxdeRoTELE_Startup.exe",
                                                "IxdeRoTELE.install",
                                                "IxdeRoTELE_getApplicationStatus.lsp",
                                                "TELEToolbar.scr",
                                                "ICSharpCode.SharpZipLib.dll",
                                                "PiaNO.dll",
                                                "APPARATLISTA.xlsm",
                                                "STYCKLISTA.xlsm",
                                                "DocumentFormat.OpenXml.dll",
                                                "Microsoft.Office.Interop.Excel.dll",
                                                "Microsoft.Vbe.Interop.dll",
                                                "Microsoft.WindowsAPICodePack.dll",
                                                "Microsoft.WindowsAPICodePack.Shell.dll",
                                                "Ookii.Dialogs.WinForms.dll",
                                                "IxdeRo_SB20-2.dwt",
                                                "SB20-2.ctb",
                                                "Namnruta_BEAst.dwg",
                                                "IxdeRo_BEAst.dwt",
                                                "IxdeRo MEGA PDF_Template.dwt",
                                                "ANDRTXT.dwg",
                                                "Sammanfoga-LtC.xlsx",
                                                "IxdeRologo.dwg",
                                                "LTCForm.dll",
                                                "IxdeRoTELEFormatizze.dll",
                                                "WPFToolkit.dll",
                                                "AvalonWizard.dll",
                                                "IxdeRoBatchPlot.dll",
                                                "IxdeRo.dwt",
                                                "IxdeRo ORSR.dwt",
                                                "IxdeRo_TELE_Manual.pdf",
                                                "IXDERO_LICENSAVTAL_AVSEENDE_PROGRAMVARA.pdf",
                                                "tiutility.dll",
                                                "teled.dcl",
                                                "BH90-TELE.layer",
                                                "BSAB96-TELE.layer",
                                                "DASHEDFL.lin",
                                                Vars.eldirektfilename + ".dll",
                                                Vars.eldirektfilename + ".lsp",
                                                Vars.eldirektfilename + ".fas",
                                                Vars.eldirektfilename + ".mnu",
                                                Vars.eldirektfilename + "_icad.mnu",
                                                Vars.eldirektfilename + "UI.dll.config",
                                                "TELECustomSettings.config",
                                                "IxdeRoTELEWizards.dll",
                                                "IxdeRoTELEWizard.dll",
                                                "IxdeRoTELE_icon.mnu",
                                                "ticondlg.dll",
                                                "slides.xml",
                                                "slidestg.xml",
                                                "ixdero.ico",
                                                "IxdeRoTELE.ico",
                                                "IxdeRoTELE.cui",
                                                "properties.config",
                                                "cproperties.config",
                                                "uninst.isu",
                                                "IxdeRoRegisterTELE.exe",
                                                "System.Data.SQLite.dll",
"System.Data.SQLite.lib",
                                                "Interop.IntelliCAD.dll",
                                                    "SLBTELE.slb",
                                                    "TELESLB.slb",
                                                    "TD320EL.dwg",
                                                    "TD320EP.dwg",
                                                    "TDSP1020.dwg",
                                                    "Plint10KlS.dwg",
                                                    "Plint10KlS1.dwg",
                                                    "Plint10ParS.dwg",
                                                    "Plint10ParS1.dwg",
                                                    "Plint20KlS.dwg",
                                                    "Plint20KlS1.dwg",
                                                    "A0.dwg",
                                                    "A1L.dwg",
                                                    "A1LL.dwg",
                                                    "A2L.dwg",
                                                    "A2LL.dwg",
                                                    "A3L.dwg",
                                                    "A3LL.dwg",
                                                    "A3S.dwg",
                                                    "A3XL.dwg",
                                                    "A4L.dwg",
                                                    "A4S.dwg",
                                                    "TDPK12ABFB.dwg",
                                                    "TDPK12FB.dwg",
                                                    "TDPK24ABFB.dwg",
                                                    "TDPK24FB.dwg",
                                                    "TDPK248P.dwg",
                                                    "TDPK488P.dwg",
                                                    "TDPK1201FB.dwg",
                                                    "TDPK4801FB.dwg",
                                                    "TDPK50p.dwg",
                                                    "BLANKETT183.dwg",
                                                    "BLANKETT2A3.dwg",
                                                    "BLANKETT2A3GS.dwg",
                                                    "BLANKETT3A3.dwg",
                                                    "BLANKETTA3L.dwg",
                                                    "BLANKETTA4L.dwg",
                                                    "BLANKETTA4S.dwg",
                                                    "BLANKETT1.dwg",
                                                    "BLANKETT10.dwg",
                                                    "BLANKETT11.dwg",
                                                    "BLANKETT12.dwg",
                                                    "BLANKETT13.dwg",
                                                    "BLANKETT1312ABF.dwg",
                                                    "BLANKETT1324ABF.dwg",
                                                    "BLANKETT1324F.dwg",
                                                    "BLANKETT1348F.dwg",
                                                    "BLANKETT1348K.dwg",
                                                    "BLANKETT1350T.dwg",
                                                    "BLANKETT14.dwg",
                                                    "BLANKETT14GS.dwg",
                                                    "BLANKETT15.dwg",
                                                    "BLANKETT16.dwg",
                                                    "BLANKETT17.dwg",
                                                    "BLANKETT18.dwg",
                                                    "BLANKETT19.dwg",
                                                    "BLANKETT19GS.dwg",
                                                    "BLANKETT2.dwg",
                                                    "BLANKETT20.dwg",
                                                    "BLANKETT21.dwg",
                                                    "BLANKETT22.dwg",
                                                    "BLANKETT2GS.dwg",
                                                    "BLANKETT3.dwg",
                                                    "BLANKETT4.dwg",
                                                    "BLANKETT5.dwg",
                                                    "BLANKETT5GS.dwg",
                                                    "BLANKETT6.dwg",
                                                    "BLANKETT619.dwg",
                                                    "BLANKETT6GS.dwg",
                                                    "BLANKETT6GSX.dwg",
                                                    "BLANKETT7.dwg",
                                                    "BLANKETT7GS.dwg",
                                                    "BLANKETT8.dwg",
                                                    "BLANKETT9.dwg",
                                                    "BLANKETT15B.dwg",
                                                    "BLANKETT25.dwg",
                                                    "BLANKETT25GS.dwg",
                                                    "BLANKETT30.dwg",
                                                    "BLANKETT31.dwg",
                                                    "BLANKETT32.dwg",
                                                    "BLANKETT33.dwg",
                                                    "BLANKETT34.dwg",
                                                    "BLANKETT10GS.dwg",
                                                    "BLANKETT11GS.dwg",
                                                    "BLANKETT121.dwg",
                                                    "BLANKETT121GS.dwg",
                                                    "BLANKETT122.dwg",
                                                    "BLANKETT122GS.dwg",
                                                    "BLANKETT12GS.dwg",
                                                    "BLANKETT1312ABFGS.dwg",
                                                    "BLANKETT1324ABFGS.dwg",
                                                    "BLANKETT1324FGS.dwg",
                                                    "BLANKETT1348FGS.dwg",
                                                    "BLANKETT1348KGS.dwg",
                                                    "BLANKETT1350TGS.dwg",
                                                    "BLANKETT13GS.dwg",
                                                    "BLANKETT9GS.dwg",
                                                    "Block-01-25.dwg",
                                                    "CD150.dwg",
                                                    "CD1100.dwg",
                                                    "CD1200.dwg",
                                                    "CD1400.dwg",
                                                    "CDN1.dwg",
                                                    "CDN2.dwg",
                                                    "CDN3.dwg",
                                                    "CDN4.dwg",
                                                    "CDN5.dwg",
                                                    "CDN6.dwg",
                                                    "CDRHA11.dwg",
                                                    "CDRHA12.dwg",
                                                    "CDRHA13.dwg",
                                                    "CDRHA3.dwg",
                                                    "CDRHA4.dwg",
                                                    "Plint10Kl.dwg",
                                                    "Plint10Par.dwg",
                                                    "Plint20Kl.dwg",
                                                    "REF1.dwg",
                                                    "REF2.dwg",
                                                    "REF3.dwg",
                                                    "REF4.dwg",
                                                    "REF5.dwg",
                                                    "REF6.dwg",
                                                    "REF7.dwg",
                                                    "revpil.dwg",
                                                    "Ritram A3L.dwg",
                                                    "Ritram A4L.dwg",
                                                    "Ritram A4S.dwg",
                                                    "Ritram_A3L.dwg",
                                                    "Ritram_A4L.dwg",
                                                    "Ritram_A4S.dwg",
                                                    "Ritram_A4S2.dwg",
                                                    "TD646-100.dwg",
                                                    "TD-600-001.dwg",
                                                    "TD-600-001E.dwg",
                                                    "TD-600-002.dwg",
                                                    "TD-600-003.dwg",
                                                    "TD-600-006.dwg",
                                                    "TD-600-007.dwg",
                                                    "TD-600T-001.dwg",
                                                    "TD-600T-002.dwg",
                                                    "TD-600T-002R.dwg",
                                                    "TD-600T-003.dwg",
                                                    "TD-600T-003R.dwg",
                                                    "TD-600T-006.dwg",
                                                    "TD-643-001.dwg",
                                                    "TD-643-001V.dwg",
                                                    "TD-643-006.dwg",
                                                    "TD-643-006V.dwg",
                                                    "TD-643-008.dwg",
                                                    "TD-643-008V.dwg",
                                                    "TD-643-010.dwg",
                                                    "TD-643-010V.dwg",
                                                    "TD-643-011.dwg",
                                                    "TD-643-012.dwg",
                                                    "TD-643-082.dwg",
                                                    "TD-643-083.dwg",
                                                    "TD-643-084.dwg",
                                                    "TD-643-085.dwg",
                                                    "TD-643-086.dwg",
                                                    "TD-643-087.dwg",
                                                    "TD-643-088.dwg",
                                                    "TD-643-089.dwg",
                                                    "TD-643-090.dwg",
                                                    "TD-643-091.dwg",
                                                    "TD-646-016.dwg",
                                                    "TD-646-017.dwg",
                                                    "TD001.dwg",
                                                    "TD002.dwg",
                                                    "TD003.dwg",
                                                    "TD004.dwg",
                                                    "TD005.dwg",
                                                    "TD006.dwg",
                                                    "TD008.dwg",
                                                    "TD009.dwg",
                                                    "TD012.dwg",
                                                    "TD013.dwg",
                                                    "TD016.dwg",
                                                    "TD017.dwg",
                                                    "TD019.dwg",
                                                    "TD020.dwg",
                                                    "TD022.dwg",
                                                    "TD023.dwg",
                                                    "TD025.dwg",
                                                    "TD026.dwg",
                                                    "TD028.dwg",
                                                    "TD029.dwg",
                                                    "TD031.dwg",
                                                    "TD034.dwg",
                                                    "TD035.dwg",
                                                    "TD037.dwg",
                                                    "TD038.dwg",
                                                    "TD041.dwg",
                                                    "TD042.dwg",
                                                    "TD044.dwg",
                                                    "TD045.dwg",
                                                    "TD048.dwg",
                                                    "TD051.dwg",
                                                    "TD052.dwg",
                                                    "TD053.dwg",
                                                    "TD056.dwg",
                                                    "TD059.dwg",
                                                    "TD060.dwg",
                                                    "TD062.dwg",
                                                    "TD063.dwg",
                                                    "TD064.dwg",
                                                    "TD065.dwg",
                                                    "TD065B.dwg",
                                                    "TD067.dwg",
                                                    "TD069.dwg",
                                                    "TD071.dwg",
                                                    "TD072.dwg",
                                                    "TD073.dwg",
                                                    "TD075.dwg",
                                                    "TD077.dwg",
                                                    "TD078.dwg",
                                                    "TD079.dwg",
                                                    "TD080.dwg",
                                                    "TD081.dwg",
                                                    "TD082.dwg",
                                                    "TD083.dwg",
                                                    "TD084.dwg",
                                                    "TD085.dwg",
                                                    "TD086.dwg",
                                                    "TD087.dwg",
                                                    "TD088.dwg",
                                                    "TD089.dwg",
                                                    "TD08d.dwg",
                                                    "TD090.dwg",
                                                    "TD091.dwg",
                                                    "TD0911.dwg",
                                                    "TD092.dwg",
                                                    "TD093.dwg",
                                                    "TD094.dwg",
                                                    "TD097.dwg",
                                                    "TD102.dwg",
                                                    "TD104.dwg",
                                                    "TD105.dwg",
                                                    "TD106.dwg",
                                                    "TD107.dwg",
                                                    "TD108.dwg",
                                                    "TD109.dwg",
                                                    "TD110.dwg",
                                                    "TD111.dwg",
                                                    "TD112.dwg",
                                                    "TD114.dwg",
                                                    "TD115.dwg",
                                                    "TD116.dwg",
                                                    "TD117.dwg",
                                                    "TD118.dwg",
                                                    "TD122.dwg",
                                                    "TD123.dwg",
                                                    "TD124.dwg",
                                                    "TD125.dwg",
                                                    "TD126.dwg",
                                                    "TD127.dwg",
                                                    "TD128.dwg",
                                                    "TD129.dwg",
                                                    "TD12d.dwg",
                                                    "TD131.dwg",
                                                    "TD132.dwg",
                                                    "TD136.dwg",
                                                    "TD143.dwg",
                                                    "TD148.dwg",
                                                    "TD150.dwg",
                                                    "TD153.dwg",
                                                    "TD154.dwg",
                                                    "TD163.dwg",
                                                    "TD165.dwg",
                                                    "TD166.dwg",
                                                    "TD167.dwg",
                                                    "TD168.dwg",
                                                    "TD169.dwg",
                                                    "TD16d.dwg",
                                                    "TD170.dwg",
                                                    "TD171.dwg",
                                                    "TD172.dwg",
                                                    "TD173.dwg",
                                                    "TD174.dwg",
                                                    "TD175.dwg",
                                                    "TD176.dwg",
                                                    "TD177.dwg",
                                                    "TD178.dwg",
                                                    "TD179.dwg",
                                                    "TD180.dwg",
                                                    "TD182.dwg",
                                                    "TD183.dwg",
                                                    "TD186.dwg",
                                                    "TD188.dwg",
                                                    "TD189.dwg",
                                                    "TD192.dwg",
                                                    "TD193.dwg",
                                                    "TD196.dwg",
                                                    "TD198.dwg",
                                                    "TD199.dwg",
                                                    "TD200.dwg",
                                                    "TD201.dwg",
                                                    "TD204.dwg",
                                                    "TD205.dwg",
                                                    "TD206.dwg",
                                                    "TD208.dwg",
                                                    "TD209.dwg",
                                                    "TD210.dwg",
                                                    "TD211.dwg",
                                                    "TD212.dwg",
                                                    "TD213.dwg",
                                                    "TD214.dwg",
                                                    "TD215.dwg",
                                                    "TD216.dwg",
                                                    "TD217.dwg",
                                                    "TD218.dwg",
                                                    "TD219.dwg",
                                                    "TD220.dwg",
                                                    "TD221.dwg",
                                                    "TD222.dwg",
                                                    "TD223.dwg",
                                                    "TD225.dwg",
                                                    "TD226.dwg",
                                                    "TD228.dwg",
                                                    "TD229.dwg",
                                                    "TD231.dwg",
                                                    "TD232.dwg",
                                                    "TD233.dwg",
                                                    "TD238.dwg",
                                                    "TD244.dwg",
                                                    "TD245.dwg",
                                                    "TD246.dwg",
                                                    "TD247.dwg",
                                                    "TD24d.dwg",
                                                    "TD254.dwg",
                                                    "TD255.dwg",
                                                    "TD258.dwg",
                                                    "TD258o.dwg",
                                                    "TD259.dwg",
                                                    "TD259o.dwg",
                                                    "TD260.dwg",
                                                    "TD261.dwg",
                                                    "TD262.dwg",
                                                    "TD263.dwg",
                                                    "TD264.dwg",
                                                    "TD265.dwg",
                                                    "TD266.dwg",
                                                    "TD267.dwg",
                                                    "TD268.dwg",
                                                    "TD269.dwg",
                                                    "TD270.dwg",
                                                    "TD273.dwg",
                                                    "TD274.dwg",
                                                    "TD275.dwg",
                                                    "TD277.dwg",
                                                    "TD278.dwg",
                                                    "TD279.dwg",
                                                    "TD280.dwg",
                                                    "TD281.dwg",
                                                    "TD283.dwg",
                                                    "TD285.dwg",
                                                    "TD286.dwg",
                                                    "TD287.dwg",
                                                    "TD288.dwg",
                                                    "TD289.dwg",
                                                    "TD290.dwg",
                                                    "TD291.dwg",
                                                    "TD292.dwg",
                                                    "TD293.dwg",
                                                    "TD294.dwg",
                                                    "TD295.dwg",
                                                    "TD296.dwg",
                                                    "TD297.dwg",
                                                    "TD-643-002.dwg",
                                                    "TD-643-007.dwg",
                                                    "TD302.dwg",
                                                    "TD304.dwg",
                                                    "TD305.dwg",
                                                    "TD306.dwg",
                                                    "TD315.dwg",
                                                    "TD316.dwg",
                                                    "TD317.dwg",
                                                    "TD318.dwg",
                                                    "TD319.dwg",
                                                    "TD320.dwg",
                                                    "TD320E.dwg",
                                                    "TD320ET.dwg",
                                                    "TD320M.dwg",
                                                    "TD320H.dwg",
                                                    "TD321.dwg",
                                                    "TD322.dwg",
                                                    "TD323.dwg",
                                                    "TD48d.dwg",
                                                    "TD482d.dwg",
                                                    "TDEKB.dwg",
                                                    "TDEKBG.dwg",
                                                    "TDFB12.dwg",
                                                    "TDFB24.dwg",
                                                    "TDFL001.dwg",
                                                    "TDFL002.dwg",
                                                    "TDFL003.dwg",
                                                    "TDFL004.dwg",
                                                    "TDFL005.dwg",
                                                    "TDFL006.dwg",
                                                    "TDFL007.dwg",
                                                    "TDFL008.dwg",
                                                    "TDG010001.dwg",
                                                    "TDG010002.dwg",
                                                    "TDG010003.dwg",
                                                    "TDG010004.dwg",
                                                    "TDG010005.dwg",
                                                    "TDG010006.dwg",
                                                    "TDG010007.dwg",
                                                    "TDG010008.dwg",
                                                    "TDG010009.dwg",
                                                    "TDG010010.dwg",
                                                    "TDG010011.dwg",
                                                    "TDG010012.dwg",
                                                    "TDG010013.dwg",
                                                    "TDG010014.dwg",
                                                    "TDG010015.dwg",
                                                    "TDG010016.dwg",
                                                    "TDG010017.dwg",
                                                    "TDG010018.dwg",
                                                    "TDG010019.dwg",
                                                    "TDG010020.dwg",
                                                    "TDG010021.dwg",
                                                    "TDG010022.dwg",
                                                    "TDG010023.dwg",
                                                    "TDG010024.dwg",
                                                    "TDG010025.dwg",
                                                    "TDG010026.dwg",
                                                    "TDG010027.dwg",
                                                    "TDG010028.dwg",
                                                    "TDG010029.dwg",
                                                    "TDG010030.dwg",
                                                    "TDG010031.dwg",
                                                    "TDG010032.dwg",
                                                    "TDG010033.dwg",
                                                    "TDG010034.dwg",
                                                    "TDG010035.dwg",
                                                    "TDG010036.dwg",
                                                    "TDG011001.dwg",
                                                    "TDG011002.dwg",
                                                    "TDG011003.dwg",
                                                    "TDG011004.dwg",
                                                    "TDG011005.dwg",
                                                    "TDG011006.dwg",
                                                    "TDG011007.dwg",
                                                    "TDG011008.dwg",
                                                    "TDG011009.dwg",
                                                    "TDG012001.dwg",
                                                    "TDG012002.dwg",
                                                    "TDG012003.dwg",
                                                    "TDG012004.dwg",
                                                    "TDG012005.dwg",
                                                    "TDG012006.dwg",
                                                    "TDG012007.dwg",
                                                    "TDG012008.dwg",
                                                    "TDG012009.dwg",
                                                    "TDG012010.dwg",
                                                    "TDG012011.dwg",
                                                    "TDG013002.dwg",
                                                    "TDG013003.dwg",
                                                    "TDG013004.dwg",
                                                    "TDG013005.dwg",
                                                    "TDG013006.dwg",
                                                    "TDG013007.dwg",
                                                    "TDG013008.dwg",
                                                    "TDG013009.dwg",
                                                    "TDG013010.dwg",
                                                    "TDG013011.dwg",
                                                    "TDG013012.dwg",
                                                    "TDG013013.dwg",
                                                    "TDG013014.dwg",
                                                    "TDG013015.dwg",
                                                    "TDG013016.dwg",
                                                    "TDG013017.dwg",
                                                    "TDG013018.dwg",
                                                    "TDG013019.dwg",
                                                    "TDG013020.dwg",
                                                    "TDG013021.dwg",
                                                    "TDG014001.dwg",
                                                    "TDG014002.dwg",
                                                    "TDG014003.dwg",
                                                    "TDG014004.dwg",
                                                    "TDG014005.dwg",
                                                    "TDG014006.dwg",
                                                    "TDG014008.dwg",
                                                    "TDG014009.dwg",
                                                    "TDG014010.dwg",
                                                    "TDG014011.dwg",
                                                    "TDG014012.dwg",
                                                    "TDG015001.dwg",
                                                    "TDG015002.dwg",
                                                    "TDG015003.dwg",
                                                    "TDG015004.dwg",
                                                    "TDG015005.dwg",
                                                    "TDG015006.dwg",
                                                    "TDG015007.dwg",
                                                    "TDG015008.dwg",
                                                    "TDG016001.dwg",
                                                    "TDG016002.dwg",
                                                    "TDG016003.dwg",
                                                    "TDG016004.dwg",
                                                    "TDG016005.dwg",
                                                    "TDG016006.dwg",
                                                    "TDG017001.dwg",
                                                    "TDG017002.dwg",
                                                    "TDG017003.dwg",
                                                    "TDG017004.dwg",
                                                    "TDG017005.dwg",
                                                    "TDG017006.dwg",
                                                    "TDG017007.dwg",
                                                    "TDG017008.dwg",
                                                    "TDG017009.dwg",
                                                    "TDG017010.dwg",
                                                    "TDG017011.dwg",
                                                    "TDG017012.dwg",
                                                    "TDG017013.dwg",
                                                    "TDG017014.dwg",
                                                    "TDG017015.dwg",
                                                    "TDG017016.dwg",
                                                    "TDG017017.dwg",
                                                    "TDG017018.dwg",
                                                    "TDG017019.dwg",
                                                    "TDG017020.dwg",
                                                    "TDG017021.dwg",
                                                    "TDG017022.dwg",
                                                    "TDG017023.dwg",
                                                    "TDG017024.dwg",
                                                    "TDG018001.dwg",
                                                    "TDG018002.dwg",
                                                    "TDG018003.dwg",
                                                    "TDG018004.dwg",
                                                    "TDG018005.dwg",
                                                    "TDG018006.dwg",
                                                    "TDG018007.dwg",
                                                    "TDG018008.dwg",
                                                    "TDG018009.dwg",
                                                    "TDG018010.dwg",
                                                    "TDG018011.dwg",
                                                    "TDG018012.dwg",
                                                    "TDG018013.dwg",
                                                    "TDG018014.dwg",
                                                    "TDG04001.dwg",
                                                    "TDG04002.dwg",
                                                    "TDG04003.dwg",
                                                    "TDG04004.dwg",
                                                    "TDG04005.dwg",
                                                    "TDG04006.dwg",
                                                    "TDG04007.dwg",
                                                    "TDG05001.dwg",
                                                    "TDG05002.dwg",
                                                    "TDG05003.dwg",
                                                    "TDG05004.dwg",
                                                    "TDG05005.dwg",
                                                    "TDG05006.dwg",
                                                    "TDG05007.dwg",
                                                    "TDG05008.dwg",
                                                    "TDG05009.dwg",
                                                    "TDG06001.dwg",
                                                    "TDG06002.dwg",
                                                    "TDG06003.dwg",
                                                    "TDG06004.dwg",
                                                    "TDG06005.dwg",
                                                    "TDG06006.dwg",
                                                    "TDG06007.dwg",
                                                    "TDG06008.dwg",
                                                    "TDG06009.dwg",
                                                    "TDG06010.dwg",
                                                    "TDG06011.dwg",
                                                    "TDG06012.dwg",
                                                    "TDG07001.dwg",
                                                    "TDG07002.dwg",
                                                    "TDG07003.dwg",
                                                    "TDG07004.dwg",
                                                    "TDG07005.dwg",
                                                    "TDG07006.dwg",
                                                    "TDG07009.dwg",
                                                    "TDG08001.dwg",
                                                    "TDG08002.dwg",
                                                    "TDG08003.dwg",
                                                    "TDG08004.dwg",
                                                    "TDG08005.dwg",
                                                    "TDG08006.dwg",
                                                    "TDG08007.dwg",
                                                    "TDG08008.dwg",
                                                    "TDG08009.dwg",
                                                    "TDG08010.dwg",
                                                    "TDG08011.dwg",
                                                    "TDG08012.dwg",
                                                    "TDG08013.dwg",
                                                    "TDG08014.dwg",
                                                    "TDG08015.dwg",
                                                    "TDG08016.dwg",
                                                    "TDG08017.dwg",
                                                    "TDG08018.dwg",
                                                    "TDG08019.dwg",
                                                    "TDG08020.dwg",
                                                    "TDG08021.dwg",
                                                    "TDG08022.dwg",
                                                    "TDG08023.dwg",
                                                    "TDG08024.dwg",
                                                    "TDG09001.dwg",
                                                    "TDG09002.dwg",
                                                    "TDG09003.dwg",
                                                    "TDG09004.dwg",
                                                    "TDG09005.dwg",
                                                    "TDG09006.dwg",
                                                    "TDG09007.dwg",
                                                    "TDG09008.dwg",
                                                    "TDG09009.dwg",
                                                    "TDG09010.dwg",
                                                    "TDG09011.dwg",
                                                    "TDG09012.dwg",
                                                    "TDG09013.dwg",
                                                    "TDG09014.dwg",
                                                    "TDG09015.dwg",
                                                    "TDG09016.dwg",
                                                    "TDG09017.dwg",
                                                    "TDG09018.dwg",
                                                    "TDG09019.dwg",
                                                    "TDG09020.dwg",
                                                    "TDG09021.dwg",
                                                    "TDG09022.dwg",
                                                    "TDG09023.dwg",
                                                    "TDG09024.dwg",
                                                    "TDG09025.dwg",
                                                    "TDG09026.dwg",
                                                    "TDG09027.dwg",
                                                    "TDG09028.dwg",
                                                    "TDG09029.dwg",
                                                    "TDG09030.dwg",
                                                    "TDG09031.dwg",
                                                    "TDG09032.dwg",
                                                    "TDG09033.dwg",
                                                    "TDG09034.dwg",
                                                    "TDG09035.dwg",
                                                    "TDG09036.dwg",
                                                    "TDG09037.dwg",
                                                    "TDG09038.dwg",
                                                    "TDG09039.dwg",
                                                    "TDG09040.dwg",
                                                    "TDG09041.dwg",
                                                    "TDG09042.dwg",
                                                    "TDG09043.dwg",
                                                    "TDG09044.dwg",
                                                    "TDG09045.dwg",
                                                    "TDG09046.dwg",
                                                    "TDG09047.dwg",
                                                    "TDG09048.dwg",
                                                    "TDG09053.dwg",
                                                    "TDGPIL.dwg",
                                                    "TDGRA.dwg",
                                                    "TD320U4.dwg",
                                                    "TD320U6.dwg",
                                                    "TD1010p.dwg",
                                                    "TD1010pgs.dwg",
                                                    "TD2010p.dwg",
                                                    "TD2010pgs.dwg",
                                                    "TDLine.dwg",
                                                    "TDLT001.dwg",
                                                    "TDLT002.dwg",
                                                    "TDLT003.dwg",
                                                    "TDLT004.dwg",
                                                    "TDRPIL.dwg",
                                                    "TDS010001.dwg",
                                                    "TDS010002.dwg",
                                                    "TDS010003.dwg",
                                                    "TDS010004.dwg",
                                                    "TDS010005.dwg",
                                                    "TDS010006.dwg",
                                                    "TDS010007.dwg",
                                                    "TDS010008.dwg",
                                                    "TDS010009.dwg",
                                                    "TDS010010.dwg",
                                                    "TDS010011.dwg",
                                                    "TDS010012.dwg",
                                                    "TDS010013.dwg",
                                                    "TDS010014.dwg",
                                                    "TDS010015.dwg",
                                                    "TDS010016.dwg",
                                                    "TDS010017.dwg",
                                                    "TDS010018.dwg",
                                                    "TDS010019.dwg",
                                                    "TDS010020.dwg",
                                                    "TDS010021.dwg",
                                                    "TDS010022.dwg",
                                                    "TDS010023.dwg",
                                                    "TDS010024.dwg",
                                                    "TDS010025.dwg",
                                                    "TDS010026.dwg",
                                                    "TDS010027.dwg",
                                                    "TDS010028.dwg",
                                                    "TDS010029.dwg",
                                                    "TDS010030.dwg",
                                                    "TDS010031.dwg",
                                                    "TDS010032.dwg",
                                                    "TDS010033.dwg",
                                                    "TDS010034.dwg",
                                                    "TDS010035.dwg",
                                                    "TDS010036.dwg",
                                                    "TDS011001.dwg",
                                                    "TDS011002.dwg",
                                                    "TDS011003.dwg",
                                                    "TDS011004.dwg",
                                                    "TDS011005.dwg",
                                                    "TDS011006.dwg",
                                                    "TDS011007.dwg",
                                                    "TDS011008.dwg",
                                                    "TDS011009.dwg",
                                                    "TDS012001.dwg",
                                                    "TDS012002.dwg",
                                                    "TDS012003.dwg",
                                                    "TDS012004.dwg",
                                                    "TDS012005.dwg",
                                                    "TDS012006.dwg",
                                                    "TDS012007.dwg",
                                                    "TDS012008.dwg",
                                                    "TDS012009.dwg",
                                                    "TDS012010.dwg",
                                                    "TDS012011.dwg",
                                                    "TDS013001.dwg",
                                                    "TDS013002.dwg",
                                                    "TDS013003.dwg",
                                                    "TDS013004.dwg",
                                                    "TDS013005.dwg",
                                                    "TDS013006.dwg",
                                                    "TDS013007.dwg",
                                                    "TDS013008.dwg",
                                                    "TDS013009.dwg",
                                                    "TDS013010.dwg",
                                                    "TDS013011.dwg",
                                                    "TDS013012.dwg",
                                                    "TDS013013.dwg",
                                                    "TDS013014.dwg",
                                                    "TDS013015.dwg",
                                                    "TDS013016.dwg",
                                                    "TDS013017.dwg",
                                                    "TDS013018.dwg",
                                                    "TDS013019.dwg",
                                                    "TDS013020.dwg",
                                                    "TDS013021.dwg",
                                                    "TDS014003.dwg",
                                                    "TDS014004.dwg",
                                                    "TDS014005.dwg",
                                                    "TDS014006.dwg",
                                                    "TDS014007.dwg",
                                                    "TDS014008.dwg",
                                                    "TDS014010.dwg",
                                                    "TDS014011.dwg",
                                                    "TDS015001.dwg",
                                                    "TDS015002.dwg",
                                                    "TDS015003.dwg",
                                                    "TDS015004.dwg",
                                                    "TDS015005.dwg",
                                                    "TDS015006.dwg",
                                                    "TDS015007.dwg",
                                                    "TDS015008.dwg",
                                                    "TDS016001.dwg",
                                                    "TDS016002.dwg",
                                                    "TDS016003.dwg",
                                                    "TDS016004.dwg",
                                                    "TDS016005.dwg",
                                                    "TDS016006.dwg",
                                                    "TDS017001.dwg",
                                                    "TDS017002.dwg",
                                                    "TDS017003.dwg",
                                                    "TDS017004.dwg",
                                                    "TDS017005.dwg",
                                                    "TDS017006.dwg",
                                                    "TDS017007.dwg",
                                                    "TDS017008.dwg",
                                                    "TDS017009.dwg",
                                                    "TDS017011.dwg",
                                                    "TDS017012.dwg",
                                                    "TDS017013.dwg",
                                                    "TDS017014.dwg",
                                                    "TDS017015.dwg",
                                                    "TDS017016.dwg",
                                                    "TDS017017.dwg",
                                                    "TDS017018.dwg",
                                                    "TDS017019.dwg",
                                                    "TDS017020.dwg",
                                                    "TDS017021.dwg",
                                                    "TDS017022.dwg",
                                                    "TDS017023.dwg",
                                                    "TDS017024.dwg",
                                                    "TDS018001.dwg",
                                                    "TDS018002.dwg",
                                                    "TDS018003.dwg",
                                                    "TDS018004.dwg",
                                                    "TDS018005.dwg",
                                                    "TDS018006.dwg",
                                                    "TDS018007.dwg",
                                                    "TDS018008.dwg",
                                                    "TDS018009.dwg",
                                                    "TDS018010.dwg",
                                                    "TDS018011.dwg",
                                                    "TDS018012.dwg",
                                                    "TDS018013.dwg",
                                                    "TDS018014.dwg",
                                                    "TDS04001.dwg",
                                                    "TDS04002.dwg",
                                                    "TDS04003.dwg",
                                                    "TDS04004.dwg",
                                                    "TDS04005.dwg",
                                                    "TDS04006.dwg",
                                                    "TDS04007.dwg",
                                                    "TDS05001.dwg",
                                                    "TDS05002.dwg",
                                                    "TDS05003.dwg",
                                                    "TDS05004.dwg",
                                                    "TDS05005.dwg",
                                                    "TDS05006.dwg",
                                                    "TDS05007.dwg",
                                                    "TDS05008.dwg",
                                                    "TDS05009.dwg",
                                                    "TDS06001.dwg",
                                                    "TDS06002.dwg",
                                                    "TDS06003.dwg",
                                                    "TDS06004.dwg",
                                                    "TDS06005.dwg",
                                                    "TDS06006.dwg",
                                                    "TDS06007.dwg",
                                                    "TDS06008.dwg",
                                                    "TDS06009.dwg",
                                                    "TDS06010.dwg",
                                                    "TDS06011.dwg",
                                                    "TDS06012.dwg",
                                                    "TDS07001.dwg",
                                                    "TDS07002.dwg",
                                                    "TDS07003.dwg",
                                                    "TDS07004.dwg",
                                                    "TDS07005.dwg",
                                                    "TDS07006.dwg",
                                                    "TDS07007.dwg",
                                                    "TDS07008.dwg",
                                                    "TDS08001.dwg",
                                                    "TDS08002.dwg",
                                                    "TDS08003.dwg",
                                                    "TDS08004.dwg",
                                                    "TDS08005.dwg",
                                                    "TDS08006.dwg",
                                                    "TDS08007.dwg",
                                                    "TDS08008.dwg",
                                                    "TDS08009.dwg",
                                                    "TDS08010.dwg",
                                                    "TDS08011.dwg",
                                                    "TDS08012.dwg",
                                                    "TDS08013.dwg",
                                                    "TDS08014.dwg",
                                                    "TDS08015.dwg",
                                                    "TDS08016.dwg",
                                                    "TDS08017.dwg",
                                                    "TDS08018.dwg",
                                                    "TDS08019.dwg",
                                                    "TDS08020.dwg",
                                                    "TDS08021.dwg",
                                                    "TDS08022.dwg",
                                                    "TDS08023.dwg",
                                                    "TDS08024.dwg",
                                                    "TDS09001.dwg",
                                                    "TDS09002.dwg",
                                                    "TDS09004.dwg",
                                                    "TDS09006.dwg",
                                                    "TDS09008.dwg",
                                                    "TDS09009.dwg",
                                                    "TDS09010.dwg",
                                                    "TDS09012.dwg",
                                                    "TDS09013.dwg",
                                                    "TDS09015.dwg",
                                                    "TDS09016.dwg",
                                                    "TDS09017.dwg",
                                                    "TDS09018.dwg",
                                                    "TDS09019.dwg",
                                                    "TDS09020.dwg",
                                                    "TDS09022.dwg",
                                                    "TDS09023.dwg",
                                                    "TDS09024.dwg",
                                                    "TDS09025.dwg",
                                                    "TDS09026.dwg",
                                                    "TDS09027.dwg",
                                                    "TDS09034.dwg",
                                                    "TDS09035.dwg",
                                                    "TDS09036.dwg",
                                                    "TDS09037.dwg",
                                                    "TDS09038.dwg",
                                                    "TDS09039.dwg",
                                                    "TDS09040.dwg",
                                                    "TDS09041.dwg",
                                                    "TDS09043.dwg",
                                                    "TDS09046.dwg",
                                                    "TDS09048.dwg",
                                                    "TDS09049.dwg",
                                                    "TDS09050.dwg",
                                                    "TDS09051.dwg",
                                                    "TDS09052.dwg",
                                                    "TDS09053.dwg",
                                                    "TDSP10.dwg",
                                                    "TDSP1010.dwg",
                                                    "TDSP2010.dwg",
                                                    "TDTELEP50.dwg",
                                                    "TDSP2010GS.dwg",
                                                    "TDSP1020GS.dwg",
                                                    "TDSP1010GS.dwg",
                                                    "TD319GS.dwg",
                                                    "TDFB48.dwg",
                                                    "TDF00301a10b.dwg",
                                                    "TDF00301a10bG.dwg",
                                                    "TDF0030120.dwg",
                                                    "TDF0030120G.dwg",
                                                    "TDT600-WO.dwg",
                                                    "TDTLED.dwg",
                                                    "Teledirekt.dwg",
                                                    "XML2XML.dll",
                                                    "TD-620-080.dwg",
                                                    "TD-620-081.dwg",
                                                    "TD-620-082.dwg",
                                                    "TD-634-003g.dwg",
                                                    "TD-634-004g.dwg",
                                                    "TD-634-005g.dwg",
                                                    "TD-634-006g.dwg",
                                                    "TD-634-007g.dwg",
                                                    "TD-634-008g.dwg",
                                                    "TD-641-002.dwg",
                                                    "TD-641-003.dwg",
                                                    "TD-641-004.dwg",
                                                    "TD-641-005.dwg",
                                                    "TD-641-006.dwg",
                                                    "TD-641-007.dwg",
                                                    "TD-641-008.dwg",
                                                    "TD-641-009.dwg",
                                                    "TD-641-010.dwg",
                                                    "TD-641-011.dwg",
                                                    "TD-641-012.dwg",
                                                    "TD-641-013.dwg",
                                                    "TD-641-022.dwg",
                                                    "TD-641-023.dwg",
                                                    "TD-641-024.dwg",
                                                    "TD-641-025.dwg",
                                                    "TD-641-026.dwg",
                                                    "TD-641-027.dwg",
                                                    "TD-641-032.dwg",
                                                    "TD-641-033.dwg",
                                                    "TD-641-034.dwg",
                                                    "TD-641-035.dwg",
                                                    "TD-641-036.dwg",
                                                    "TD-641-037.dwg",
                                                    "TD-641-038.dwg",
                                                    "TD-641-039.dwg",
                                                    "TD-641-040.dwg",
                                                    "TD-641-041.dwg",
                                                    "TD-641-042.dwg",
                                                    "TD-641-043.dwg",
                                                    "TD-641-044.dwg",
                                                    "TD-641-045.dwg",
                                                    "TD-643-093.dwg",
                                                    "TD-643-094.dwg",
                                                    "TD-643-095.dwg",
                                                    "TD-643-096.dwg",
                                                    "TD-643-097.dwg",
                                                    "TD-644-002.dwg",
                                                    "TD-644-003.dwg",
                                                    "TD-644-004.dwg",
                                                    "TD-644-005.dwg",
                                                    "TD-644-006.dwg",
                                                    "TD-644-007.dwg",
                                                    "TD-644-008.dwg",
                                                    "TD-644-009.dwg",
                                                    "TD-644-010.dwg",
                                                    "TD-644-011.dwg",
                                                    "TD-644-012.dwg",
                                                    "TD-644-020.dwg",
                                                    "TD-644-021.dwg",
                                                    "TD-644-022.dwg",
                                                    "TD-644-023.dwg",
                                                    "TD641-0501.dwg",
                                                    "TD641-0502.dwg",
                                                    "TD641-0503.dwg",
                                                    "TD641-0504.dwg",
                                                    "TD641-0505.dwg",
                                                    "TD641-0506.dwg",
                                                    "TD641-0507.dwg",
                                                    "TD641-0508.dwg",
                                                    "TD641-0509.dwg",
                                                    "TD641-0510.dwg",
                                                    "TD641-0601.dwg",
                                                    "TD641-0602.dwg",
                                                    "TD641-0603.dwg",
                                                    "TD641-0604.dwg",
                                                    "TD641-0605.dwg",
                                                    "TD641-0606.dwg",
                                                    "TD641-0607.dwg",
                                                    "TD641-0608.dwg",
                                                    "TD641-0609.dwg",
                                                    "TD641-0610.dwg",
                                                    "TD641-0611.dwg",
                                                    "TD641-0701.dwg",
                                                    "TD641-0702.dwg",
                                                    "TD641-0703.dwg",
                                                    "TD641-0704.dwg",
                                                    "TD641-0705.dwg",
                                                    "TD641-0706.dwg",
                                                    "TD641-0707.dwg",
                                                    "TD641-0708.dwg",
                                                    "TD641-0709.dwg",
                                                    "TD641-0710.dwg",
                                                    "TD641-0711.dwg",
                                                    "TD641-0712.dwg",
                                                    "TD641-0713.dwg",
                                                    "TD641-0714.dwg",
                                                    "TD641-0715.dwg",
                                                    "TD641-0716.dwg",
                                                    "TD641-0717.dwg",
                                                    "TD641-0718.dwg",
                                                    "TD641-0719.dwg",
                                                    "TD641-0720.dwg",
                                                    "TD641-1601.dwg",
                                                    "TD641-1602.dwg",
                                                    "TD641-1603.dwg",
                                                    "TD641-1604.dwg",
                                                    "TD641-1605.dwg",
                                                    "TD641-1606.dwg",
                                                    "TD641-1607.dwg",
                                                    "TD641-1801.dwg",
                                                    "TD641-1802.dwg",
                                                    "TD641-1803.dwg",
                                                    "TD641-1804.dwg",
                                                    "TD641-1805.dwg",
                                                    "TD641-1806.dwg",
                                                    "TD641-1807.dwg",
                                                    "TD641-1808.dwg",
                                                    "TD641-1809.dwg",
                                                    "TD641-1810.dwg",
                                                    "TD641-1811.dwg",
                                                    "TD641-1812.dwg",
                                                    "TD641-1813.dwg",
                                                    "TD641-1814.dwg",
                                                    "TD643-0401.dwg",
                                                    "TD643-0402.dwg",
                                                    "TD643-0403.dwg",
                                                    "TD643-0404.dwg",
                                                    "TD643-0405.dwg",
                                                    "TD643-0406.dwg",
                                                    "TD643-0407.dwg",
                                                    "TD643-0408.dwg",
                                                    "TD643-0409.dwg",
                                                    "TD643-0410.dwg",
                                                    "TD643-0411.dwg",
                                                    "TD643-0412.dwg",
                                                    "TD643-0413.dwg",
                                                    "TD644-0801.dwg",
                                                    "TD644-0802.dwg",
                                                    "TD644-0803.dwg",
                                                    "TD644-0804.dwg",
                                                    "TD644-0805.dwg",
                                                    "TD644-0806.dwg",
                                                    "TD644-0807.dwg",
                                                    "TD644-0808.dwg",
                                                    "TD644-0809.dwg",
                                                    "TD644-0810.dwg",
                                                    "TD644-0811.dwg",
                                                    "TD644-0812.dwg",
                                                    "TD644-0813.dwg",
                                                    "TD644-0814.dwg",
                                                    "TD644-0815.dwg",
                                                    "TD644-0820.dwg",
                                                    "TD644-0821.dwg",
                                                    "TD644-0822.dwg",
                                                    "TD644-0823.dwg",
                                                    "TD644-0824.dwg",
                                                    "TD644-0825.dwg",
                                                    "TD644-0826.dwg",
                                                    "TD644-0827.dwg",
                                                    "TD644-0828.dwg",
                                                    "TD644-0829.dwg",
                                                    "TD644-0830.dwg",
                                                    "TD644-0831.dwg",
                                                    "TD644-0832.dwg",
                                                    "TD644-0833.dwg",
                                                    "TD644-0834.dwg",
                                                    "TD644-0835.dwg",
                                                    "TD644-1001.dwg",
                                                    "TD644-1002.dwg",
                                                    "TD644-1003.dwg",
                                                    "TD644-1004.dwg",
                                                    "TD644-1005.dwg",
                                                    "TD644-1006.dwg",
                                                    "TD644-1007.dwg",
                                                    "TD644-1008.dwg",
                                                    "TD644-1009.dwg",
                                                    "TD644-1010.dwg",
                                                    "TD644-1011.dwg",
                                                    "TD644-1012.dwg",
                                                    "TD644-1013.dwg",
                                                    "TD644-1014.dwg",
                                                    "TD644-1015.dwg",
                                                    "TD644-1016.dwg",
                                                    "TD644-1017.dwg",
                                                    "TD644-1018.dwg",
                                                    "TD644-1019.dwg",
                                                    "TD644-1020.dwg",
                                                    "TD644-1021.dwg",
                                                    "TD644-1022.dwg",
                                                    "TD644-1023.dwg",
                                                    "TD644-1024.dwg",
                                                    "TD644-1025.dwg",
                                                    "TD644-1026.dwg",
                                                    "TD644-1027.dwg",
                                                    "TD644-1028.dwg",
                                                    "TD644-1029.dwg",
                                                    "TD644-1030.dwg",
                                                    "TD644-1040.dwg",
                                                    "TD644-1041.dwg",
                                                    "TD644-1042.dwg",
                                                    "TD644-1043.dwg",
                                                    "TD644-1044.dwg",
                                                    "TD644-1045.dwg",
                                                    "TD644-1046.dwg",
                                                    "TD644-1047.dwg",
                                                    "TD644-1048.dwg",
                                                    "TD644-1049.dwg",
                                                    "TD644-1050.dwg",
                                                    "TD644-1051.dwg",
                                                    "TD644-1052.dwg",
                                                    "TD644-1053.dwg",
                                                    "TD644-1054.dwg",
                                                    "TD644-1055.dwg",
                                                    "TD644-1056.dwg",
                                                    "TD644-1057.dwg",
                                                    "TD644-1058.dwg",
                                                    "TD644-1059.dwg",
                                                    "TD644-1070.dwg",
                                                    "TD644-1071.dwg",
                                                    "TD644-1072.dwg",
                                                    "TD644-1073.dwg",
                                                    "TD644-1074.dwg",
                                                    "TD644-1075.dwg",
                                                    "TD644-1076.dwg",
                                                    "TD644-1077.dwg",
                                                    "TD644-1078.dwg",
                                                    "TD644-1079.dwg",
                                                    "TD644-1080.dwg",
                                                    "TD644-1081.dwg",
                                                    "TD644-1082.dwg",
                                                    "TD644-1083.dwg",
                                                    "TD644-1084.dwg",
                                                    "TD644-1085.dwg",
                                                    "TD644-1086.dwg",
                                                    "TD644-1087.dwg",
                                                    "TD644-1088.dwg",
                                                    "TD644-1089.dwg",
                                                    "TD644-1101.dwg",
                                                    "TD644-1102.dwg",
                                                    "TD644-1103.dwg",
                                                    "TD644-1104.dwg",
                                                    "TD644-1105.dwg",
                                                    "TD644-1106.dwg",
                                                    "TD644-1107.dwg",
                                                    "TD644-1108.dwg",
                                                    "TD644-1109.dwg",
                                                    "TD644-1110.dwg",
                                                    "TD644-1111.dwg",
                                                    "TD644-1112.dwg",
                                                    "TD644-1113.dwg",
                                                    "TD644-1114.dwg",
                                                    "TD644-1115.dwg",
                                                    "TD644-1116.dwg",
                                                    "TD644-1117.dwg",
                                                    "TD644-1118.dwg",
                                                    "TD644-1119.dwg",
                                                    "TD644-1130.dwg",
                                                    "TD644-1131.dwg",
                                                    "TD644-1132.dwg",
                                                    "TD644-1133.dwg",
                                                    "TD644-1134.dwg",
                                                    "TD644-1135.dwg",
                                                    "TD644-1136.dwg",
                                                    "TD644-1137.dwg",
                                                    "TD644-1201.dwg",
                                                    "TD644-1202.dwg",
                                                    "TD644-1203.dwg",
                                                    "TD644-1205.dwg",
                                                    "TD644-1206.dwg",
                                                    "TD644-1207.dwg",
                                                    "TD644-1221.dwg",
                                                    "TD644-1222.dwg",
                                                    "TD644-1223.dwg",
                                                    "TD644-1224.dwg",
                                                    "TD644-1225.dwg",
                                                    "TD644-1226.dwg",
                                                    "TD644-1227.dwg",
                                                    "TD644-1228.dwg",
                                                    "TD644-1229.dwg",
                                                    "TD644-1230.dwg",
                                                    "TD644-1231.dwg",
                                                    "TD644-1232.dwg",
                                                    "TD644-1301.dwg",
                                                    "TD644-1302.dwg",
                                                    "TD644-1303.dwg",
                                                    "TD644-1304.dwg",
                                                    "TD644-1305.dwg",
                                                    "TD644-1306.dwg",
                                                    "TD644-1307.dwg",
                                                    "TD644-1308.dwg",
                                                    "TD644-1309.dwg",
                                                    "TD644-1310.dwg",
                                                    "TD644-1311.dwg",
                                                    "TD644-1312.dwg",
                                                    "TD644-1313.dwg",
                                                    "TD644-1314.dwg",
                                                    "TD644-1314G.dwg",
                                                    "TD644-1315.dwg",
                                                    "TD644-1318.dwg",
                                                    "TD644-1321.dwg",
                                                    "TD644-1322.dwg",
                                                    "TD644-1323.dwg",
                                                    "TD644-1324.dwg",
                                                    "TD644-1325.dwg",
                                                    "TD644-1326.dwg",
                                                    "TD644-1327.dwg",
                                                    "TD644-1328.dwg",
                                                    "TD644-1329.dwg",
                                                    "TD644-1330.dwg",
                                                    "TD644-1331.dwg",
                                                    "TD644-1332.dwg",
                                                    "TD644-1333.dwg",
                                                    "TD644-1401.dwg",
                                                    "TD644-1402.dwg",
                                                    "TD644-1403.dwg",
                                                    "TD644-1404.dwg",
                                                    "TD644-1405.dwg",
                                                    "TD644-1406.dwg",
                                                    "TD644-1407.dwg",
                                                    "TD644-1408.dwg",
                                                    "TD644-1409.dwg",
                                                    "TD644-1410.dwg",
                                                    "TD644-1411.dwg",
                                                    "TD644-1412.dwg",
                                                    "TD644-1413.dwg",
                                                    "TD644-1414.dwg",
                                                    "TD644-1415.dwg",
                                                    "TD644-1416.dwg",
                                                    "TD644-1417.dwg",
                                                    "TD644-1418.dwg",
                                                    "TD644-1419.dwg",
                                                    "TD644-1420.dwg",
                                                    "TD644-1421.dwg",
                                                    "TD644-1430.dwg",
                                                    "TD644-1431.dwg",
                                                    "TD644-1432.dwg",
                                                    "TD644-1433.dwg",
                                                    "TD644-1434.dwg",
                                                    "TD644-1435.dwg",
                                                    "TD644-1436.dwg",
                                                    "TD644-1437.dwg",
                                                    "TD644-1438.dwg",
                                                    "TD644-1439.dwg",
                                                    "TD644-1501.dwg",
                                                    "TD644-1502.dwg",
                                                    "TD644-1503.dwg",
                                                    "TD644-1504.dwg",
                                                    "TD644-1505.dwg",
                                                    "TD644-1506.dwg",
                                                    "TD644-1507.dwg",
                                                    "TD644-1508.dwg",
                                                    "TD644-1509.dwg",
                                                    "TD644-1510.dwg",
                                                    "TD644-1511.dwg",
                                                    "TD646-0901.dwg",
                                                    "TD646-0902.dwg",
                                                    "TD646-0903.dwg",
                                                    "TD646-0904.dwg",
                                                    "TD646-0905.dwg",
                                                    "TD646-0906.dwg",
                                                    "TD646-0907.dwg",
                                                    "TD646-0908.dwg",
                                                    "TD646-0909.dwg",
                                                    "TD646-0910.dwg",
                                                    "TD646-0911.dwg",
                                                    "TD646-0912.dwg",
                                                    "TD646-0913.dwg",
                                                    "TD646-0914.dwg",
                                                    "TD646-0915.dwg",
                                                    "TD646-0916.dwg",
                                                    "TD646-0917.dwg",
                                                    "TD646-0918.dwg",
                                                    "TD646-0919.dwg",
                                                    "TD646-0920.dwg",
                                                    "TD646-0920G.dwg",
                                                    "TD646-0921.dwg",
                                                    "TD646-0922.dwg",
                                                    "TD646-0923.dwg",
                                                    "TD646-0924.dwg",
                                                    "TD646-0924D.dwg",
                                                    "TD646-0924H.dwg",
                                                    "TD646-0925.dwg",
                                                    "TD646-0926.dwg",
                                                    "TD646-0927.dwg",
                                                    "TD646-0928.dwg",
                                                    "TD646-0929.dwg",
                                                    "TD646-0930.dwg",
                                                    "TD646-0940.dwg",
                                                    "TD646-0941.dwg",
                                                    "TD646-0942.dwg",
                                                    "TD646-0943.dwg",
                                                    "TD646-0944.dwg",
                                                    "TD646-0945.dwg",
                                                    "TD646-0946.dwg",
                                                    "TD646-0947.dwg",
                                                    "TD646-0948.dwg",
                                                    "TD646-0949.dwg",
                                                    "TD646-0950.dwg",
                                                    "TD646-0951.dwg",
                                                    "TD646-0952.dwg",
                                                    "TD646-0953.dwg",
                                                    "TD646-0954.dwg",
                                                    "TD646-0955.dwg",
                                                    "TD646-0956.dwg",
                                                    "TD646-0957.dwg",
                                                    "TD646-0958.dwg",
                                                    "TD646-0959.dwg",
                                                    "TD646-0960.dwg",
                                                    "TD646-0970.dwg",
                                                    "TD646-0971.dwg",
                                                    "TD646-0972.dwg",
                                                    "TD646-0973.dwg",
                                                    "TD646-0974.dwg",
                                                    "TD646-0975.dwg",
                                                    "TD646-0976.dwg",
                                                    "TD646-0977.dwg",
                                                    "TD646-0978.dwg",
                                                    "TD646-0979.dwg",
                                                    "TD646-0980.dwg",
                                                    "TD646-0981.dwg",
                                                    "TD646-0982.dwg",
                                                    "TD646-0983.dwg",
                                                    "TD646-0984.dwg",
                                                    "TD646-0985.dwg",
                                                    "TD646-0986.dwg",
                                                    "TD646-0987.dwg",
                                                    "TD646-0988.dwg",
                                                    "TD646-0989.dwg",
                                                    "TD646-0990.dwg",
                                                    "TD-600-010.dwg",
                                                    "TD-600-011.dwg",
                                                    "TD-600-0111.dwg",
                                                    "TD-600-012.dwg",
                                                    "TD-600-0121.dwg",
                                                    "TD-600-013.dwg",
                                                    "TD-600-014.dwg",
                                                    "TD-600-015.dwg",
                                                    "TD-600-016.dwg",
                                                    "TD-600-017.dwg",
                                                    "TD-600-018.dwg",
                                                    "TD-600-019.dwg",
                                                    "TD-600-020.dwg",
                                                    "TD-620-002.dwg",
                                                    "TD-620-003.dwg",
                                                    "TD-620-010.dwg",
                                                    "TD-620-011.dwg",
                                                    "TD-620-013.dwg",
                                                    "TD-620-014.dwg",
                                                    "TD-620-017.dwg",
                                                    "TD-620-018.dwg",
                                                    "TD-620-019.dwg",
                                                    "TD-620-022.dwg",
                                                    "TD-620-024.dwg",
                                                    "TD-620-025.dwg",
                                                    "TD-620-028.dwg",
                                                    "TD-620-041.dwg",
                                                    "TD-620-043.dwg",
                                                    "TD-620-044.dwg",
                                                    "TD-620-045.dwg",
                                                    "TD-620-080.dwg",
                                                    "TD-620-P001.dwg",
                                                    "TD644-1060.dwg",
                                                    "TD644-1061.dwg",
                                                    "TD644-1090.dwg",
                                                    "TD644-1091.dwg",
                                                    "TD641-0721.dwg",
                                                    "TD644-1009F.dwg",
                                                    "TD644-1009i.dwg",
                                                    "TD644-1009IF.dwg",
                                                    "TD644-1092.dwg",
                                                    "TD644-1093.dwg",
                                                    "TD644-1311i.dwg",
                                                    "TD644-1334.dwg",
                                                    "TD644-1335.dwg",
                                                    "TD644-1336.dwg",
                                                    "TD644-1337.dwg",
                                                    "TD641-0722.dwg",
                                                    "TD644-1094.dwg",
                                                    "TD644-1338.dwg",
                                                    "TD644-1339.dwg",
                                                    "TD644-1340.dwg",
                                                    "TD646-0991.dwg",
                                                    "TD644-1341.dwg",
                                                    "TD644-1342.dwg",
                                                    "TD644-1901.dwg",
                                                    "TD644-1902.dwg",
                                                    "TD644-1903.dwg",
                                                    "TD644-1904.dwg",
                                                    "TD644-1905.dwg",
                                                    "TD644-1906.dwg",
                                                    "TD644-1907.dwg",
                                                    "TD644-1908.dwg",
                                                    "TD644-1910.dwg",
                                                    "TD644-1911.dwg",
                                                    "TD644-1912.dwg",
                                                    "TD644-1913.dwg",
                                                    "TD644-1914.dwg",
                                                    "TD644-1915.dwg",
                                                    "TD644-1916.dwg",
                                                    "TD644-1917.dwg",
                                                    "TD644-1918.dwg",
                                                    "TD644-1919.dwg",
                                                    "TD644-1920.dwg",
                                                    "TD644-1921.dwg",
                                                    "TD644-1922.dwg",
                                                    "TD644-1923.dwg",
                                                    "TD644-1924.dwg",
                                                    "TD644-1925.dwg",
                                                    "TD644-1926.dwg",
                                                    "TD644-1927.dwg",
                                                    "TD644-1928.dwg",
                                                    "TD644-1929.dwg",
                                                    "TD644-1930.dwg",
                                                    "TD644-1931.dwg",
                                                    "TD644-1932.dwg",
                                                    "TD644-1933.dwg",
                                                    "TD644-1934.dwg",
                                                    "TD644-1935.dwg",
                                                    "TD644-1936.dwg",
                                                    "TD644-1937.dwg",
                                                    "TD644-1938.dwg",
                                                    "TD644-1939.dwg",
                                                    "TD644-1138.dwg",
                                                    "TD644-1139.dwg",
                                                    "TD644-1140.dwg",
                                                    "TD644-1141.dwg",
                                                    "TD644-1142.dwg",
                                                    "TD644-1143.dwg",
                                                    "TD644-1144.dwg",
                                                    "TD644-1145.dwg",
                                                    "TD644-1146.dwg",
                                                    "TD644-1147.dwg",
                                                    "TD644-1148.dwg",
                                                    "IxdeRoTELE DWG To PDF_acad2012.pc3",
                                                    "IxdeRoTELE DWG To PDF_acad2014.pc3",
                                                    "IxdeRoTELE DWG To PDF_zwcad2015.pc5",
                                                    "IxdeRoTELE_sample_empty.sqlite",
                                                    "TD644-0501.dwg",
                                                    "TD644-0502.dwg",
                                                    "TD644-0504.dwg",
                                                    "TD644-0501G.dwg",
                                                    "TD644-0502G.dwg",
                                                    "TD644-1098.dwg",
                                                    "TD644-1097.dwg",
                                                    "TD644-0503.dwg"
                                                };

                string[] Files2 = new string[] { 
                                                    "IxdeRoTELE_CBATTE.lsp", 
                                                    "IxdeRo_BAtte_V4-22-01.lsp",
                                                    "IxdeRoBATTE_v10.scr", 
                                                    "IxdeRoBATTE_v11.lsp", 
                                                    "IxdeRoBATTEUI.dll", 
                                                    "DemoApplication.exe", 
                                                    "DocumentFormat.OpenXml.dll", 
                                                    "EPPlus.dll", 
                                                    "EPPlus.Interfaces.dll", 
                                                    "EPPlus.System.Drawing.dll", 
                                                    "ExcelUtility.dll", 
                                                    "FilterDataGrid.dll"
                                                };
                // The executing assembly is fetched once and passed to every readRes and
                // readResDest call, so all of them read from the same assembly.
                Assembly myAssembly1 = System.Reflection.Assembly.GetExecutingAssembly();
                string[] names1 = myAssembly1.GetManifestResourceNames();
                // inFileLines gets one text line per visited entry. It is written out after the
                // main loop only when it is not empty.
                ArrayList inFileLines = new ArrayList();
                // The counter starts at 1 so the percentage is computed after each file rather
                // than before it. With a list of 200 names, the first file reports 0.5 and the
                // last reports 100.
                int i = 1;
                // Names are handled strictly in array order on the calling thread. Each readRes
                // call returns before the progress threads for that name are started.
                foreach (string name in Files)
                {
                    // readRes is given the install folder rather than a full path, so each file
                    // lands under its listed name. Later steps copy or move these files out of the
                    // install folder by that same name.
                    readRes(name, Vars.IxdeRopath.ToString(), myAssembly1);
                    // The lambda captures the foreach variable name. Since C# 5 each iteration has
                    // its own copy, so each thread shows the name of the file it was started for.
                    th = new Thread(delegate () { UpdateProgress(progresslbl, "Kopiera filer: " + name + "..."); });
                    th.Start();
                    // The log line is written on the calling thread right after the placement. The
                    // log order therefore matches the array order even when label updates land out
                    // of order.
                    LogBL.WriteLog("Kopiera filer: " + Vars.IxdeRopath.ToString() + "\\" + name + "...");
                    // copied is a fresh local in each iteration. The lambda must capture it rather
                    // than i, because i keeps increasing on this thread and a late-running thread
                    // would read a larger value.
                    int copied = i;
                    // The value is copied * 100 / Files.Length in double arithmetic; the trailing
                    // * 1d leaves it unchanged. For the 50th of 200 names this gives 25.0. Using
                    // 100d keeps the division from being integer division, which would drop the
                    // fraction.
                    th = new Thread(delegate () { SetProgressBarValue(progressbar, (copied * 100d / Files.Length) * 1d); });
                    th.Start();
                    i++;
                }
                // Only the label changes here; the bar keeps the last value set by the copy loop.
                th = new Thread(delegate () { UpdateProgress(progresslbl, "Kopiera filer: " + Vars.setupname+ ".exe..."); });
                th.Start();

                // This first pass over the selection only records the lines for the .in file. It
                // touches no files, so the .in content does not depend on which later steps
                // succeed.
                foreach (int index in Vars.checkedIndex)
                {
                    string[] item = (string[])Vars.acadList[index];
                    // Each entry is recorded as "folder$name$key" (item[1], item[0], item[2]).
                    // These lines later make up the .in file.
                    inFileLines.Add(item[1] + "$" + item[0] + "$" + item[2]);
                }
                // cadFolder keeps the application folder of the last entry visited. The plugin
                // path file written after the loop points into that folder and is copied there. It
                // stays empty only when the selection is empty, and in that case the plugin file
                // is not written at all.
                var cadFolder = string.Empty;

                // Main per-entry pass. item[1] is treated as the application folder: its Support
                // subfolder, acad.exe.config and Fonts folder are addressed inside it. item[2] is
                // the text searched for host names, version tokens and wow6432node. Every test is
                // a lowercased substring match, and the first matching branch in each chain wins.
                foreach (int index in Vars.checkedIndex)
                {
                    // The entry is fetched again by index, so the main pass sees the same array
                    // the first pass recorded.
                    string[] item = (string[])Vars.acadList[index];

                    // rf.doInstall receives the folder and the key before any file for this entry
                    // is placed or any script is written.
                    rf.doInstall(item[1], item[2]);

                    // Assigned on every visit, so after the loop cadFolder holds the last entry's
                    // folder.
                    cadFolder = item[1];
                    // loadfile names the host startup script that will be made to load the
                    // generated loader. Each host branch sets it from its own tokens.
                    string loadfile = string.Empty;
                    // This log line is written for every entry before the host branch is chosen.
                    LogBL.WriteLog("Search Path added ");
                    // The host is chosen by substring of item[2], in the order autocad, bricscad,
                    // zwcad, progecad. A key containing none of them skips straight to the shared
                    // steps after the chain. Those steps still expect the UI .config and
                    // tiutility.dll in the install folder.
                    if (item[2].ToLower().Contains("autocad"))
                    {
                        #region autocad
                        LogBL.WriteLog("autocad ");
                        // isProgeCAD is a field, not a local, and each of the four host branches
                        // sets it. The shared steps read it to decide whether to place
                        // tiutility.dll again. If no host branch matches, it keeps the value it
                        // had before.
                        isProgeCAD = false;

                        // Version tokens are tested from the most specific upward: r18.2, r19.0,
                        // r19.1, then r20 or r21, r22, r23 and r24. A key with none of these, such
                        // as one carrying only r17, matches no version branch, but the autocad
                        // steps after the chain still run.
                        if (item[2].ToLower().Contains("r18.2"))
                        {
                            LogBL.WriteLog("r18.2 ");

                            // The version-specific pc3 replaces the generic one only when the
                            // source exists. The delete comes first because File.Move throws when
                            // the target already exists, while File.Delete does nothing for a
                            // missing file.
                            if (File.Exists (Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_acad2012.pc3"))
                            {
                                File.Delete(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF.pc3");
                                File.Move(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_acad2012.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF.pc3");
                            }
                            // acad2012doc.lsp is the script looked for in the Support subfolder of
                            // item[1]. A later step creates it containing (princ) when it is
                            // absent.
                            loadfile = "acad2012doc.lsp";
                            // The 64-bit files are chosen only when the OS is 64-bit and the key
                            // does not contain wow6432node. A key with that token gets the 32-bit
                            // files even on a 64-bit system. The same test recurs in each bitness
                            // decision below.
                            if (Vars.Is64BitOperatingSystem && !item[2].ToLower().Contains("wow6432node"))
                            {
                                LogBL.WriteLog("Is64BitOperatingSystem ");

                                // readRes takes a folder rather than a path, so the file keeps its
                                // name: Vars.vvsfilename followed by 64.arx.
                                readRes(Vars.vvsfilename + "64.arx", Vars.IxdeRopath.ToString(), myAssembly1);
                                LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.arx");

                                // readResDest takes a full destination path. This lets the
                                // version-specific resource tiutilityacad2012x64.dll land under
                                // the plain name tiutility.dll, which the shared steps copy into
                                // item[1].
                                readResDest("tiutilityacad2012x64.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", myAssembly1);
                                
                            }
                            else
                            {
                                // The 32-bit path of the r18.2 branch. It mirrors the 64-bit path,
                                // using the 32 arx and the x86 tiutility resource.
                                LogBL.WriteLog("x86 ");

                                // The 32.arx keeps its own name. The tiutility resource below is
                                // again renamed to tiutility.dll, so both bitness paths leave one
                                // file name behind.
                                readRes(Vars.vvsfilename + "32.arx", Vars.IxdeRopath.ToString(), myAssembly1);
                                LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.arx");

                                readResDest("tiutilityacad2012x86.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", myAssembly1);
                            }
                        }
                        else if (item[2].ToLower().Contains("r19.0"))
                        {
                            // r19.0 and r19.1 get the same arx and pc3 handling and differ only in
                            // loadfile. Neither writes tiutility.dll here; for these keys the
                            // shared steps after the chain place it.
                            loadfile = "acad2013.lsp";

                            // This branch uses the acad2014 pc3 variant, with the same
                            // delete-before-move order as above.
                            if (File.Exists(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_acad2014.pc3"))
                            {
                                File.Delete(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF.pc3");
                                File.Move(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_acad2014.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF.pc3");
                            }
                            // Same bitness test as the r18.2 branch. Only the arx differs between
                            // the two paths here.
                            if (Vars.Is64BitOperatingSystem && !item[2].ToLower().Contains("wow6432node"))
                            {
                                // Unlike the r18.2 branch, this call uses readResDest with a full
                                // path that repeats the resource name, so the file ends up under
                                // that same name in the install folder.
                                readResDest(Vars.vvsfilename + "64.arx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.arx", myAssembly1);
                                LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.arx");
                            }
                            else
                            {
                                readResDest(Vars.vvsfilename + "32.arx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.arx", myAssembly1);
                                LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.arx");
                            }
                        }
                        else if (item[2].ToLower().Contains("r19.1"))
                        {
                            // r19.1 keys choose acad2014.lsp. All the file placement below is
                            // identical to the r19.0 branch.
                            loadfile = "acad2014.lsp";
                            if (File.Exists(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_acad2014.pc3"))
                            {
                                File.Delete(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF.pc3");
                                File.Move(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_acad2014.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF.pc3");
                            }
                            if (Vars.Is64BitOperatingSystem && !item[2].ToLower().Contains("wow6432node"))
                            {
                                readResDest(Vars.vvsfilename + "64.arx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.arx", myAssembly1);
                                LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.arx");
                            }
                            else
                            {
                                readResDest(Vars.vvsfilename + "32.arx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.arx", myAssembly1);
                                LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.arx");
                            }
                        }
                        else if (item[2].ToLower().Contains("r20") || item[2].ToLower().Contains("r21"))
                        {
                            // The loader is picked with r20.1 tested before r20, because a key
                            // with r20.1 also contains r20. A key with r20.1 gives acad2016.lsp,
                            // one with r21 gives acad2017.lsp, and one with only r20 gives
                            // acad2015.lsp.
                            if (item[2].ToLower().Contains("r20.1"))
                                loadfile = "acad2016.lsp";
                            else if (item[2].ToLower().Contains("r21"))
                                loadfile = "acad2017.lsp";
                            else if (item[2].ToLower().Contains("r20"))
                                loadfile = "acad2015.lsp";
                            // This branch has the same guarded pc3 replacement as the r19
                            // branches, using the acad2014 variant.
                            if (File.Exists(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_acad2014.pc3"))
                            {
                                File.Delete(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF.pc3");
                                File.Move(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_acad2014.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF.pc3");
                            }
                            if (Vars.Is64BitOperatingSystem && !item[2].ToLower().Contains("wow6432node"))
                            {
                                // r21 keys take the arx and tiutility.dll from the AC2017 helper,
                                // and r20 keys take them from the AC2015 helper. The arx keeps its
                                // name, and tiutility comes from a resource of that same name.
                                if (item[2].ToLower().Contains("r21"))
                                {
                                    readResDestAC2017(Vars.vvsfilename + "64.arx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.arx", myAssembly1);
                                    LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.arx");

                                    readResDestAC2017("tiutility.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", myAssembly1);
                                }
                                else
                                {
                                    readResDestAC2015(Vars.vvsfilename + "64.arx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.arx", myAssembly1);
                                    LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.arx");

                                    readResDestAC2015("tiutility.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", myAssembly1);
                                }
                            }
                            else
                            {
                                // On the 32-bit path the resource tiutilityx86.dll is written
                                // under the name tiutility.dll, so later steps find one name
                                // whatever the bitness.
                                if (item[2].ToLower().Contains("r21"))
                                {
                                    readResDestAC2017(Vars.vvsfilename + "32.arx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.arx", myAssembly1);
                                    LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.arx");

                                    readResDestAC2017("tiutilityx86.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", myAssembly1); 
                               
                                }
                                else
                                {
                                    readResDestAC2015(Vars.vvsfilename + "32.arx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.arx", myAssembly1);
                                    LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.arx");

                                    readResDestAC2015("tiutilityx86.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", myAssembly1);
                                }
                            }
                        }
                        else if (item[2].ToLower().Contains("r22"))
                        {
                            // r22 keys use acad2018.lsp and the AC2018 helper for both the arx and
                            // tiutility.dll.
                            loadfile = "acad2018.lsp";
                            File.Move(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_acad2014.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF.pc3");
                            // The bitness test picks 64.arx and tiutility.dll, or 32.arx and
                            // tiutilityx86.dll renamed to tiutility.dll, all from the AC2018
                            // helper.
                            if (Vars.Is64BitOperatingSystem && !item[2].ToLower().Contains("wow6432node"))
                            {
                                readResDestAC2018(Vars.vvsfilename + "64.arx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.arx", myAssembly1);
                                LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.arx");

                                readResDestAC2018("tiutility.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", myAssembly1);
                            }
                            else
                            {
                                readResDestAC2018(Vars.vvsfilename + "32.arx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.arx", myAssembly1);
                                LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.arx");

                                readResDestAC2018("tiutilityx86.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", myAssembly1);
                            }
                        }
                        else if (item[2].ToLower().Contains("r23"))
                        {
                            // Only r23.1 keys get the acad.exe.config edit below; other r23 keys
                            // just get acad2019.lsp. The config file sits directly in item[1], not
                            // in Support.
                            if (item[2].ToLower().Contains("r23.1"))
                            {
                                loadfile = "acad2020.lsp";

                                // The config path is built from item[1] alone, so the edit targets
                                // the host folder chosen for this entry.
                                FileInfo bAcadExeConfigFileInfo = new FileInfo(item[1] + "\\acad.exe.config");

                                XmlDocument xmlDocument = new XmlDocument();
                                // XmlDocument.Load throws if the file is missing or is not
                                // well-formed XML. Nothing catches that here, so the run ends in
                                // the outer catch and returns false.
                                xmlDocument.Load(bAcadExeConfigFileInfo.FullName);

                                // GetElementsByTagName searches the whole document, so a startup
                                // element at any depth is found. Only the first match is examined.
                                XmlNodeList startupNodes = xmlDocument.GetElementsByTagName("startup");

                                // IsUpdated starts false and becomes true on any mismatch found
                                // below. It decides both whether the old element is removed and
                                // whether the file is saved.
                                bool IsUpdated = false;

                                // The startup element is left alone only if it already has the
                                // legacy activation policy set to true and starts with a
                                // supportedRuntime child for v4.0. Otherwise it is removed and
                                // rebuilt.
                                if (startupNodes.Count != 0)
                                {
                                    // A missing useLegacyV2RuntimeActivationPolicy attribute does
                                    // not trigger a rebuild by itself; only a present attribute
                                    // whose lowercased value is not true does. For example, a
                                    // value of False lowercases to false and marks the element for
                                    // rebuild.
                                    XmlAttribute configurationAttribute = startupNodes[0].Attributes["useLegacyV2RuntimeActivationPolicy"];

                                    if (configurationAttribute != null && configurationAttribute.Value.ToLower() != "true")
                                    {
                                        IsUpdated = true;
                                    }

                                    // ChildNodes[0] is null when startup has no children; control
                                    // then goes to the else branch and forces a rebuild. The first
                                    // child must be named supportedRuntime in any letter case, so
                                    // a comment placed first also forces a rebuild. A missing
                                    // version attribute does not.
                                    if (startupNodes[0].ChildNodes[0] != null && startupNodes[0].ChildNodes[0].Name.ToLower() == "supportedruntime")
                                    {
                                        XmlAttribute supportedRuntimeAttribute = startupNodes[0].ChildNodes[0].Attributes["version"];
                                        if (supportedRuntimeAttribute != null && supportedRuntimeAttribute.Value.ToLower() != "v4.0")
                                        {
                                            IsUpdated = true;
                                        }
                                    }
                                    else
                                    {
                                        IsUpdated = true;
                                    }
                                    // RemoveChild is called on the first configuration element, so
                                    // the old startup element is taken out before the new one is
                                    // added. This leaves one startup element in the document.
                                    if (IsUpdated)
                                    {
                                        XmlNodeList nodes1 = xmlDocument.GetElementsByTagName("configuration");
                                        nodes1[0].RemoveChild(startupNodes[0]);
                                    }
                                }
                                else
                                {
                                    // A config with no startup element at all always gets one
                                    // added.
                                    IsUpdated = true;
                                }

                                // This runs both after a removal and when no startup existed. The
                                // insertion below is the same in both cases.
                                if (IsUpdated)
                                {
                                    XmlNodeList nodes = xmlDocument.GetElementsByTagName("configuration");
                                    string innerXml = nodes[0].InnerXml;
                                    // Assigning InnerXml re-parses all content of configuration
                                    // with the new startup element placed first. Existing children
                                    // are kept as re-parsed copies of their text. For example, a
                                    // configuration holding only runtime becomes startup with
                                    // useLegacyV2RuntimeActivationPolicy true and a
                                    // supportedRuntime v4.0 child, followed by runtime.
                                    nodes[0].InnerXml = "<startup useLegacyV2RuntimeActivationPolicy=\"true\">" + "<supportedRuntime version=\"v4.0\"/>" + "</startup>" + innerXml;



                                    // The file is saved only when a rebuild happened, so a config
                                    // that already matches is left as it was.
                                    xmlDocument.Save(bAcadExeConfigFileInfo.FullName);
                                }


                            }
                            else
                                loadfile = "acad2019.lsp";

                            File.Move(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_acad2014.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF.pc3");
                            if (Vars.Is64BitOperatingSystem && !item[2].ToLower().Contains("wow6432node"))
                            {
                                // On the 64-bit path, r23.1 keys take the arx and tiutility.dll
                                // from the AC2020 helper and other r23 keys take them from AC2019.
                                // The 32-bit path below uses AC2019 for both, whatever the minor
                                // token.
                                if (item[2].ToLower().Contains("r23.1"))
                                {
                                    readResDestAC2020(Vars.vvsfilename + "64.arx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.arx", myAssembly1);

                                    readResDestAC2020("tiutility.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", myAssembly1);
                                }
                                else
                                {
                                    readResDestAC2019(Vars.vvsfilename + "64.arx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.arx", myAssembly1);

                                    readResDestAC2019("tiutility.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", myAssembly1);
                                }

                                // One log line covers both 64-bit cases, written after whichever
                                // helper ran.
                                LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.arx");
                            }
                            else
                            {
                                // The 32-bit path of r23 places the 32.arx and renames
                                // tiutilityx86.dll to tiutility.dll, both from AC2019.
                                readResDestAC2019(Vars.vvsfilename + "32.arx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.arx", myAssembly1);
                                LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.arx");
                                readResDestAC2019("tiutilityx86.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", myAssembly1);
                            }
                        }
                        else if (item[2].ToLower().Contains("r24"))
                        {
                            // The minor token picks the loader: r24.1 gives acad2022.lsp, r24.2
                            // gives acad2023.lsp, r24.3 gives acad2024.lsp, and any other r24 key
                            // gives acad2021.lsp. The acad.exe.config edit that follows applies to
                            // every r24 key and uses the same rules as the r23.1 edit.
                            if (item[2].ToLower().Contains("r24.1"))
                            {
                                loadfile = "acad2022.lsp";
                            }
                            else if (item[2].ToLower().Contains("r24.2"))
                            {
                                loadfile = "acad2023.lsp";
                            }
                            else if (item[2].ToLower().Contains("r24.3"))
                            {
                                loadfile = "acad2024.lsp";
                            }
                            else
                            {
                                loadfile = "acad2021.lsp";
                            }

                            // Same config path and load as the r23.1 edit. A missing or malformed
                            // acad.exe.config ends the run here too.
                            FileInfo bAcadExeConfigFileInfo = new FileInfo(item[1] + "\\acad.exe.config");

                            XmlDocument xmlDocument = new XmlDocument();
                            xmlDocument.Load(bAcadExeConfigFileInfo.FullName);

                            XmlNodeList startupNodes = xmlDocument.GetElementsByTagName("startup");

                            bool IsUpdated = false;

                            if (startupNodes.Count != 0)
                            {
                                XmlAttribute configurationAttribute = startupNodes[0].Attributes["useLegacyV2RuntimeActivationPolicy"];

                                if (configurationAttribute != null && configurationAttribute.Value.ToLower() != "true")
                                {
                                    IsUpdated = true;
                                }

                                if (startupNodes[0].ChildNodes[0] != null && startupNodes[0].ChildNodes[0].Name.ToLower() == "supportedruntime")
                                {
                                    XmlAttribute supportedRuntimeAttribute = startupNodes[0].ChildNodes[0].Attributes["version"];
                                    if (supportedRuntimeAttribute != null && supportedRuntimeAttribute.Value.ToLower() != "v4.0")
                                    {
                                        IsUpdated = true;
                                    }
                                }
                                else
                                {
                                    IsUpdated = true;
                                }
                                if (IsUpdated)
                                {
                                    XmlNodeList nodes1 = xmlDocument.GetElementsByTagName("configuration");
                                    nodes1[0].RemoveChild(startupNodes[0]);
                                }
                            }
                            else
                            {
                                IsUpdated = true;
                            }

                            if (IsUpdated)
                            {
                                XmlNodeList nodes = xmlDocument.GetElementsByTagName("configuration");
                                string innerXml = nodes[0].InnerXml;
                                nodes[0].InnerXml = "<startup useLegacyV2RuntimeActivationPolicy=\"true\">" + "<supportedRuntime version=\"v4.0\"/>" + "</startup>" + innerXml;

                                xmlDocument.Save(bAcadExeConfigFileInfo.FullName);
                            }

                            // The generic pc3 is deleted only if present, and the move below is
                            // unconditional. A missing acad2014 source therefore throws and ends
                            // the run.
                            if (System.IO.File.Exists(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF.pc3"))
                            {
                                File.Delete(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF.pc3");
                            }
                            
                            File.Move(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_acad2014.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF.pc3");

                            // Every r24 key gets the 64.arx from the AC2021 helper; this branch
                            // makes no bitness test. tiutility.dll follows the minor token: r24.1
                            // from AC2022, r24.2 from AC2023, r24.3 from AC2024, and otherwise
                            // AC2021.
                            readResDestAC2021(Vars.vvsfilename + "64.arx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.arx", myAssembly1);
                            if (item[2].ToLower().Contains("r24.1"))
                                readResDestAC2022("tiutility.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", myAssembly1);
                            else if (item[2].ToLower().Contains("r24.2"))
                                readResDestAC2023("tiutility.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", myAssembly1);
                            else if (item[2].ToLower().Contains("r24.3"))
                                readResDestAC2024("tiutility.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", myAssembly1);
                            else
                                readResDestAC2021("tiutility.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", myAssembly1);
                        }

                        // These placements run for every autocad key, whatever version matched.
                        // The resources are written under different target names, so the install
                        // folder holds a pc3 and a pmp whose names differ from the resource names.
                        readResDestAC2015("DWG To PDF ACAD.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRo DWG To MEGA PDF ACAD.pc3", myAssembly1);
                        readResDestAC2015("DWG To PDF ACAD.pmp", Vars.IxdeRopath.ToString() + "\\IxdeRo DWG To MEGA PDF ACAD.pmp", myAssembly1);
                        readResDestAC2015("WPFControlsTELE.dll", Vars.IxdeRopath.ToString() + "\\WPFControlsTELE.dll", myAssembly1);
                        // The status DLL comes from one of three helpers. Keys with r20 use
                        // AC2015, keys with r24.2 or r24.3 use AC2023, and all others, r21 and
                        // r24.1 included, use AC2017. The DLL is later moved from the install
                        // folder into item[1].
                        if (item[2].ToLower().Contains("r20"))
                            readResDestAC2015("IxdeRoTELEgetApplicationStatus.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoTELEgetApplicationStatus.dll", myAssembly1);
                        else if (item[2].ToLower().Contains("r24.2") || item[2].ToLower().Contains("r24.3"))
                            readResDestAC2023("IxdeRoTELEgetApplicationStatus.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoTELEgetApplicationStatus.dll", myAssembly1);
                        else
                            readResDestAC2017("IxdeRoTELEgetApplicationStatus.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoTELEgetApplicationStatus.dll", myAssembly1);

                        // file receives the old text of the host startup script. It stays empty if
                        // creating or reading the script fails.
                        string file = string.Empty;
                        StringBuilder sb1 = new StringBuilder();
                        FileInfo fi1;
                        // The host startup script is looked for in the Support subfolder of
                        // item[1]. The bricscad branch reads its scripts from item[1] itself
                        // instead.
                        fi1 = new FileInfo(item[1] + "\\Support\\" + loadfile);
                        try
                        {
                            // A missing script is first created containing only (princ) in UTF-8,
                            // so the read below finds a file. If creating or reading throws, the
                            // error is logged with the path and file stays empty; the rewrite
                            // further down then writes only the load line.
                            if (!fi1.Exists) {
                                System.IO.File.WriteAllText(fi1.FullName, "(princ)", Encoding.UTF8);
                                }
                            // FileMode.Open fails on a missing file, which is why the create step
                            // comes first. The stream and reader are disposed before the script is
                            // rewritten below.
                            using (FileStream fs1 = new FileStream(fi1.FullName, FileMode.Open))
                            using (var sr = new StreamReader(fs1))
                            {
                                file = sr.ReadToEnd();
                           
                            }
                        }
                        catch (Exception ex) { LogBL.WriteLog(ex.Message + " " + ex.StackTrace  + " create/read " + fi1.FullName); }

                        // Vars.IxdeRopath is forced to end in a backslash. From here on the
                        // later concatenations that add another "\\" produce doubled separators,
                        // which Windows paths accept.
                        if (!Vars.IxdeRopath.ToString().EndsWith("\\"))
                        {
                            Vars.IxdeRopath = Vars.IxdeRopath.ToString() + @"\";
                        }
                        // Each backslash is doubled so the path can sit inside a Lisp string. With
                        // an install path of D:\Tools\ the result is D:\\Tools\\, which ends in a
                        // doubled separator so a file name can be appended directly.
                        string escapedAddonPath = Vars.IxdeRopath.ToString().Replace(@"\", @"\\");
                        // Runs of four backslashes are cut to two, undoing the escape of a
                        // separator that was already doubled in the stored path. D:\Tools\\Sub\
                        // escapes to D:\\Tools\\\\Sub\\ and then becomes D:\\Tools\\Sub\\. The
                        // bricscad, zwcad and progecad branches do not have this step.
                        escapedAddonPath = escapedAddonPath.Replace("\\\\\\\\", "\\\\");
                        // The loader, named Vars.vvsfilename followed by _acad.lsp, is written in
                        // the install folder first and then copied into item[1].
                        FileInfo fi4 = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "_acad.lsp");
                        // FileMode.Create truncates an existing loader, so each run writes it
                        // afresh. Encoding.Default is used here, while the support-script rewrite
                        // uses the StreamWriter default, UTF-8. The alert texts contain non-ASCII
                        // letters, so the two files can differ in byte form.
                        using (FileStream fs1 = new FileStream(fi4.FullName, FileMode.Create))
                        using (var sw = new StreamWriter(fs1, Encoding.Default))
                        {
                            // IXDEROPATH is set at the very top, outside every condition, so it
                            // holds the install path even when one of the alert branches runs.
                            sw.WriteLine("(setenv \"IXDEROPATH\" \"" + escapedAddonPath + "\")");
                            // IsBplotActive is given 0 only when it is unset, keeping any value
                            // already in the environment.
                            sw.WriteLine("(if (eq (getenv \"IsBplotActive\") nil) (setenv \"IsBplotActive\" \"0\"))");
                            // The generated loader checks for IxdeRoTELE.install and the UI DLL.
                            // If the UI DLL is gone, it clears the tele_* environment flags and
                            // alerts the user with repair steps, in place of loading.
                            sw.WriteLine("(if (and (findfile \"IxdeRoTELE.install\") (not (findfile \"" + item[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\")))");
                            sw.WriteLine("(progn");
                            sw.WriteLine("(setenv \"tele_ui_loaded\" \"0\")");
                            sw.WriteLine("(setenv \"tele_validation_loaded\" \"0\")");
                            sw.WriteLine("(setenv \"tele_validation_failed_reason\" \"ixderoteleui.dll missing\")");
                            sw.WriteLine("(setenv \"tele_searchpath_loaded\" \"0\")");
                            // The closing parentheses end strcat, alert and progn, leaving the
                            // outer if open. The next if becomes its else part, so the three
                            // blocks form a chain in which at most one runs.
                            sw.WriteLine("(alert (strcat \"IxdeRo TELE har sluta fungera korrekt\" \"\n\n" + item[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll fil är raderad.\" \"\n\nInstruktion för att reparera IxdeRo TELE installationen.\" \"\n\nSäng IxdeRo TELE och CAD program.\" \"\nStarta IxdeRo TELE Verktyg.\" \"\nReparationsprocessen kommer att startas automatiskt.\")))");



                            // The second check looks for the arx by full escaped path, choosing 64
                            // or 32 with the same bitness test used when placing files. It runs
                            // only when the first check did not fire.
                            if (Vars.Is64BitOperatingSystem && !item[2].ToLower().Contains("wow6432node"))
                                sw.WriteLine("(if (and (findfile \"IxdeRoTELE.install\") (not (findfile \"" + Vars.IxdeRopath.Replace(@"\", @"\\") + Vars.vvsfilename + "64.arx" + "\")))");
                            else
                                sw.WriteLine("(if (and (findfile \"IxdeRoTELE.install\") (not (findfile \"" + Vars.IxdeRopath.Replace(@"\", @"\\") + Vars.vvsfilename + "32.arx" + "\")))");
                            sw.WriteLine("(progn");
                            // Unlike the UI-missing branch, this one also clears tele_arx_loaded.
                            sw.WriteLine("(setenv \"tele_arx_loaded\" \"0\")");
                            sw.WriteLine("(setenv \"tele_ui_loaded\" \"0\")");
                            sw.WriteLine("(setenv \"tele_validation_loaded\" \"0\")");
                            // Each failure branch stores its own text in
                            // tele_validation_failed_reason and clears the load flags, so the
                            // environment shows which check failed.
                            sw.WriteLine("(setenv \"tele_validation_failed_reason\" \"ixderotele.arx missing\")");
                            sw.WriteLine("(setenv \"tele_searchpath_loaded\" \"0\")");
                            // The alert names the same arx path that the check above looked for,
                            // using the same bitness choice.
                            if (Vars.Is64BitOperatingSystem && !item[2].ToLower().Contains("wow6432node"))
                                sw.WriteLine("(alert (strcat \"IxdeRo TELE har sluta fungera korrekt\" \"\n\n" + Vars.IxdeRopath.Replace(@"\", @"\\") + Vars.vvsfilename + "64.arx" + " fil är raderad.\" \"\n\nInstruktion för att reparera IxdeRo TELE installationen.\" \"\n\nSäng IxdeRo TELE och CAD program.\" \"\nStarta IxdeRo TELE Verktyg.\" \"\nReparationsprocessen kommer att startas automatiskt.\")))");
                            else
                                sw.WriteLine("(alert (strcat \"IxdeRo TELE har sluta fungera korrekt\" \"\n\n" + Vars.IxdeRopath.Replace(@"\", @"\\") + Vars.vvsfilename + "32.arx" + " fil är raderad.\" \"\n\nInstruktion för att reparera IxdeRo TELE installationen.\" \"\n\nSäng IxdeRo TELE och CAD program.\" \"\nStarta IxdeRo TELE Verktyg.\" \"\nReparationsprocessen kommer att startas automatiskt.\")))");


                            // This progn is the else part of the arx check and holds the normal
                            // start path. It runs when the .install marker is not found, or when
                            // both the UI DLL and the arx are found.
                            sw.WriteLine("(progn");

                            // The menu group is unloaded once. When the _menuunload.lsp file
                            // exists and the .done marker does not, TELED2 is unloaded and the
                            // .done file is written, so later loads skip this block.
                            sw.WriteLine(" (if (and (findfile \"" + escapedAddonPath + Vars.vvsfilename + "_menuunload.lsp\") (not (findfile \"" + escapedAddonPath + Vars.vvsfilename + "_menuunload.done\")))");

                            sw.WriteLine("   (progn");
                            sw.WriteLine("        (if (menugroup \"TELED2\") (command \"_menuunload\" \"TELED2\"))");
                            // The .done file is opened for writing and gets a single (princ) line.
                            // Its mere presence is what the findfile test above checks.
                            sw.WriteLine("        (setq unloadfile (open \"" + escapedAddonPath + Vars.vvsfilename + "_menuunload.done\" \"w\"))");
                            sw.WriteLine("        (write-line \"(princ)\" unloadfile)");
                            sw.WriteLine("        (close unloadfile)");
                            sw.WriteLine("    )");
                            sw.WriteLine("  )");



                            // The four characters starting at position 13 of the (ver) string are
                            // compared with each year string listed, 2014 through 2024. Any match
                            // sets SECURELOAD to 0; any other text leaves SECURELOAD unchanged.
                            sw.WriteLine(" (if (or (= (substr (ver) 13 4) \"2014\") (= (substr (ver) 13 4) \"2015\") (= (substr (ver) 13 4) \"2016\") (= (substr (ver) 13 4) \"2017\") (= (substr (ver) 13 4) \"2018\") (= (substr (ver) 13 4) \"2019\") (= (substr (ver) 13 4) \"2020\") (= (substr (ver) 13 4) \"2021\") (= (substr (ver) 13 4) \"2022\") (= (substr (ver) 13 4) \"2023\") (= (substr (ver) 13 4) \"2024\")) (setvar \"SECURELOAD\" 0)) ");
                            // loaded holds the result of menugroup for TELED2, nil when the group
                            // is not loaded, and selects which of the next two lines runs.
                            sw.WriteLine("(setq loaded (menugroup \"TELED2\"))");
                            sw.WriteLine("(if (= loaded nil)");
                            // When the group is absent, the .mnu is loaded if both it and the UI
                            // DLL in item[1] are found. Otherwise TELED2 is unloaded if the UI DLL
                            // or the .cuix is missing and the group is present. The last three
                            // parentheses close only the inner ifs, leaving the loaded test open
                            // for the else line below.
                            sw.WriteLine("(if (and (findfile \"" + item[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\") (findfile \"" + escapedAddonPath + Vars.vvsfilename + ".mnu\")) (command \"_menuload\" \"" + escapedAddonPath + Vars.vvsfilename + ".mnu\") (if (or (= (findfile \"" + item[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\") nil) (= (findfile \"" + escapedAddonPath + Vars.vvsfilename + ".cuix\") nil)) (if (menugroup \"TELED2\") (command \"_menuunload\" \"TELED2\"))))");
                            // This is the else part, for a group that is already loaded: it is
                            // unloaded if the UI DLL or the .mnu is gone. The final parenthesis
                            // closes the loaded test.
                            sw.WriteLine("(if (or (= (findfile \"" + item[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\") nil) (= (findfile \"" + escapedAddonPath + Vars.vvsfilename + ".mnu\") nil)) (if (menugroup \"TELED2\") (command \"_menuunload\" \"TELED2\"))))");
                            // When the group is loaded and the menucmd query for TELED2.pop1
                            // returns nil, its POP1 is inserted at P6.
                            sw.WriteLine("(if (menugroup \"TELED2\") (if (= (menucmd \"TELED2.pop1=?\") nil) (menucmd \"P6=+TELED2.POP1\")))");

                            // The arx named in the loader is chosen with the same bitness test
                            // used for placement, so the file loaded matches the file placed.
                            if (Vars.Is64BitOperatingSystem && !item[2].ToLower().Contains("wow6432node"))
                            {
                                // arxload runs only when the arx name is not already in the (arx)
                                // list and both the UI DLL and the arx are found. Loading the
                                // script a second time therefore does not load the arx again.
                                sw.WriteLine("(if (= (member \"" + Vars.vvsfilename + "64.arx\" (arx)) nil)");
                                sw.WriteLine("(if (and (findfile \"" + item[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\") (findfile \"" + escapedAddonPath + Vars.vvsfilename + "64.arx\")) (arxload \"" + escapedAddonPath + Vars.vvsfilename + "64.arx\"))");
                                sw.WriteLine(")");
                            }
                            else
                            {
                                sw.WriteLine("(if (= (member \"" + Vars.vvsfilename + "32.arx\" (arx)) nil)");
                                sw.WriteLine("(if (and (findfile \"" + item[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\") (findfile \"" + escapedAddonPath + Vars.vvsfilename + "32.arx\")) (arxload \"" + escapedAddonPath + Vars.vvsfilename + "32.arx\"))");
                                sw.WriteLine(")");
                            }


                            // The .chk file works as a one-shot flag. If it is present,
                            // TNEWINSTALL becomes 0 and the file is removed with the host's _del
                            // command; if it is absent, TNEWINSTALL becomes 1.
                            sw.WriteLine("(if (findfile \"" + escapedAddonPath + Vars.vvsfilename + ".chk\")");
                            sw.WriteLine("(progn (setenv \"TNEWINSTALL\" \"0\") (command \"._del\" \"" + escapedAddonPath + Vars.vvsfilename + ".chk\"))");
                            sw.WriteLine("(setenv \"TNEWINSTALL\" \"1\")");
                            sw.WriteLine(")");
                            // The .fas is loaded only when teledLispLoaded is nil, tvalidlicense
                            // is exactly TRUE, and both the UI DLL and the .fas exist. The
                            // bricscad, zwcad and progecad loaders load the .lsp at this step
                            // instead.
                            sw.WriteLine("(if (and (= teledLispLoaded nil) (= (getenv \"tvalidlicense\") \"TRUE\"))");
                            sw.WriteLine("(if (and (findfile \"" + item[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\") (findfile \"" + escapedAddonPath + Vars.vvsfilename + ".fas\")) (load \"" + escapedAddonPath + Vars.vvsfilename + ".fas\"))");
                            sw.WriteLine(")");
                            // These setvar calls run on every normal start, setting insunits to 4,
                            // INSUNITSDEFSOURCE to 0, INSUNITSDEFTARGET to 4, and DWGCHECK and
                            // SNAPTYPE to 0, whatever values were there before.
                            sw.WriteLine("(setvar \"insunits\" 4)");
                            sw.WriteLine("(setvar \"INSUNITSDEFSOURCE\" 0)");
                            sw.WriteLine("(setvar \"INSUNITSDEFTARGET\" 4)");
                            // IXDEROPATH is set again at the end of the normal path with the same
                            // escaped value as at the top.
                            sw.WriteLine("(setenv \"IXDEROPATH\" \"" + escapedAddonPath + "\")");
                            sw.WriteLine("(setvar \"DWGCHECK\" 0)");
                            sw.WriteLine("(setvar \"SNAPTYPE\" 0)");
                            // Three closers end, in order, the normal-path progn, the arx-check if
                            // and the UI-check if.
                            sw.WriteLine(")");
                            sw.WriteLine(")");
                            sw.WriteLine(")");
                            // These two loads come after the chain is closed, so they run even
                            // when an alert branch fired. Each is guarded by findfile, and the
                            // second then calls tele_brxmgd_loadc.
                            sw.WriteLine("(if (findfile \"IxdeRoTELE_getApplicationStatus.lsp\") (load \"IxdeRoTELE_getApplicationStatus.lsp\"))");
                            sw.WriteLine("(if (findfile \"IxdeRoTELE_CBATTE.lsp\") (progn (load \"IxdeRoTELE_CBATTE.lsp\") (tele_brxmgd_loadc)))");
                        }
                        // CopyTo with overwrite true replaces any older loader in item[1]; the
                        // copy in the install folder stays.
                        fi4.CopyTo(item[1] + "\\" + Vars.vvsfilename + "_acad.lsp", true);

                        // Runs of four backslashes in the old script text are cut to two before
                        // the check, and the collapsed text is what gets written back.
                        var newFile = file.Replace("\\\\\\\\", "\\\\");
                        // The load line is added only when the lowercased script does not already
                        // contain the matching load form, so repeated repairs do not pile up
                        // lines. With item[1] D:\App, the text looked for is the load of
                        // d:\\app\\NAME_acad.lsp, where NAME is the lowercased Vars.vvsfilename.
                        if (!newFile.ToLower().Contains("(load \"" + item[1].Replace("\\", "\\\\").ToLower() + "\\\\" + Vars.vvsfilename.ToLower() + "_acad.lsp\")"))
                        {

                            // FileMode.Create truncates the script. The new load line is written
                            // first and the old content after it, so the loader runs before
                            // anything the script already did.
                            using (FileStream fs1 = new FileStream(item[1] + "\\Support\\" + loadfile, FileMode.Create))
                            using (var sw = new StreamWriter(fs1))
                            {
                                sw.WriteLine("(if (findfile \"" + item[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "_acad.lsp\") (load \"" + item[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "_acad.lsp\"))");
                                sw.Write(newFile);
                            }
                        }

                        // FileInfo.Delete does not throw for a missing file. This removes the
                        // _icad.mnu placed from the main list, which only the progecad branch
                        // uses.
                        var fi2 = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "_icad.mnu");
                        fi2.Delete();

                        // The log line names the Support script whether or not it was rewritten
                        // above.
                        LogBL.WriteLog(item[1] + "\\Support\\" + loadfile + " Updated");
                        // Four PDF writer pc3 files are placed for every autocad key, all from the
                        // AC2017 helper, each under its resource name.
                        readResDestAC2017("IxdeRo PDF Writer_acad_A3L.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRo PDF Writer_acad_A3L.pc3", myAssembly1);
                        readResDestAC2017("IxdeRo PDF Writer_acad_A4L.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRo PDF Writer_acad_A4L.pc3", myAssembly1);
                        readResDestAC2017("IxdeRo PDF Writer_acad_A3P.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRo PDF Writer_acad_A3P.pc3", myAssembly1);
                        readResDestAC2017("IxdeRo PDF Writer_acad_A4P.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRo PDF Writer_acad_A4P.pc3", myAssembly1);
                        #endregion
                    }
                    else if (item[2].ToLower().Contains("bricscad"))
                    {
                        #region bricscad
                        // This branch covers keys containing bricscad that did not contain
                        // autocad, since autocad is tested first.
                        LogBL.WriteLog("bricscad ");

                        isProgeCAD = false;
                        // on_doc_load.lsp, and on_start.lsp below, are read and written directly
                        // in item[1], not in a Support subfolder.
                        loadfile = "on_doc_load.lsp";

                        // The generic .pc3 is replaced whenever the source is present, as in the
                        // AutoCAD branches.
                        if(System.IO.File.Exists(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_acad2014.pc3"))
                        {
                            File.Delete(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF.pc3");
                            File.Move(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_acad2014.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF.pc3");
                        }
                        // Same bitness test as elsewhere. The 64-bit path here keeps
                        // BTManagedWrapper.dll under its own name.
                        if (Vars.Is64BitOperatingSystem && !item[2].ToLower().Contains("wow6432node"))
                        {

                            // Version tokens v17 through v24 select the helper, tested in
                            // ascending order. Any other key falls to the plain readResDestBCAD
                            // helper.
                            if (item[2].ToLower().Contains("v17"))
                            {
                                readResDestBCADV17(Vars.vvsfilename + "64.brx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx", myAssembly1);
                                LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx");

                                readResDestBCADV17("BTManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", myAssembly1);
                            }
                            else if (item[2].ToLower().Contains("v18"))
                            {
                                readResDestBCADV18(Vars.vvsfilename + "64.brx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx", myAssembly1);
                                LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx");

                                readResDestBCADV18("BTManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", myAssembly1);
                            }
                            else if (item[2].ToLower().Contains("v19"))
                            {
                                readResDestBCADV19(Vars.vvsfilename + "64.brx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx", myAssembly1);
                                LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx");

                                readResDestBCADV19("BTManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", myAssembly1);
                            }
                            else if (item[2].ToLower().Contains("v20"))
                            {
                                readResDestBCADV20(Vars.vvsfilename + "64.brx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx", myAssembly1);
                                LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx");

                                readResDestBCADV20("BTManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", myAssembly1);
                            }
                            else if (item[2].ToLower().Contains("v21"))
                            {
                                readResDestBCADV21(Vars.vvsfilename + "64.brx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx", myAssembly1);
                                LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx");

                                readResDestBCADV21("BTManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", myAssembly1);
                            }
                            else if (item[2].ToLower().Contains("v22"))
                            {
                                readResDestBCADV22(Vars.vvsfilename + "64.brx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx", myAssembly1);
                                LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx");

                                readResDestBCADV22("BTManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", myAssembly1);
                            }
                            else if (item[2].ToLower().Contains("v23"))
                            {
                                readResDestBCADV23(Vars.vvsfilename + "64.brx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx", myAssembly1);
                                LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx");

                                readResDestBCADV23("BTManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", myAssembly1);
                            }
                            else if (item[2].ToLower().Contains("v24"))
                            {
                                readResDestBCADV24(Vars.vvsfilename + "64.brx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx", myAssembly1);
                                LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx");

                                readResDestBCADV24("BTManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", myAssembly1);
                            }
                            else
                            {
                                // The fallback for keys with no listed v token uses the plain
                                // bricscad helper for both the brx and the wrapper.
                                readResDestBCAD(Vars.vvsfilename + "64.brx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx", myAssembly1);
                                LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx");

                                readResDestBCAD("BTManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", myAssembly1);
                            }

                            // On the 64-bit path, v20 to v24 keys take tiutility and the two
                            // Interop DLLs from the V20 helper and also get the batch-plot DLL and
                            // Print As PDF.pc3. Older keys take the first three from the plain
                            // helper.
                            if (item[2].ToLower().Contains("v20") || item[2].ToLower().Contains("v21") || item[2].ToLower().Contains("v22") || item[2].ToLower().Contains("v23") || item[2].ToLower().Contains("v24"))
                            {
                                readResDestBCADV20("tiutility.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", myAssembly1);
                                readResDestBCADV20("Interop.BricscadApp.dll", Vars.IxdeRopath.ToString() + "\\Interop.BricscadApp.dll", myAssembly1);
                                readResDestBCADV20("Interop.BricscadDb.dll", Vars.IxdeRopath.ToString() + "\\Interop.BricscadDb.dll", myAssembly1);
                                readResDestBCADV20("IxdeRoBatchPlot.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoBatchPlot.dll", myAssembly1);
                                readResDestBCADV20("Print As PDF.pc3", Vars.IxdeRopath.ToString() + "\\Print As PDF.pc3", myAssembly1);
                            }
                            else
                            {
                                // In this older set the Interop files keep their resource names
                                // and no batch-plot DLL or Print As PDF.pc3 is placed.
                                readResDestBCAD("tiutility.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", myAssembly1);
                                readResDestBCAD("Interop.BricscadApp.dll", Vars.IxdeRopath.ToString() + "\\Interop.BricscadApp.dll", myAssembly1);
                                readResDestBCAD("Interop.BricscadDb.dll", Vars.IxdeRopath.ToString() + "\\Interop.BricscadDb.dll", myAssembly1);
                            }
                        }
                        else
                        {
                            // The 32-bit path of the bricscad branch, with the same v token order
                            // as the 64-bit path.
                            if (item[2].ToLower().Contains("v17"))
                            {
                                readResDestBCADV17(Vars.vvsfilename + "32.brx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.brx", myAssembly1);
                                LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.brx");

                                // 32-bit keys v17 to v21 get BTManagedWrapper32.dll written as
                                // BTManagedWrapper.dll, so the shared steps copy one name.
                                readResDestBCADV17("BTManagedWrapper32.dll", Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", myAssembly1);
                            }
                            else if (item[2].ToLower().Contains("v18"))
                            {
                                readResDestBCADV18(Vars.vvsfilename + "32.brx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.brx", myAssembly1);
                                LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.brx");

                                readResDestBCADV18("BTManagedWrapper32.dll", Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", myAssembly1);
                            }
                            else if (item[2].ToLower().Contains("v19"))
                            {
                                readResDestBCADV19(Vars.vvsfilename + "32.brx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.brx", myAssembly1);
                                LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.brx");

                                readResDestBCADV19("BTManagedWrapper32.dll", Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", myAssembly1);
                            }
                            else if (item[2].ToLower().Contains("v20"))
                            {
                                readResDestBCADV20(Vars.vvsfilename + "32.brx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.brx", myAssembly1);
                                LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.brx");

                                readResDestBCADV20("BTManagedWrapper32.dll", Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", myAssembly1);
                            }
                            else if (item[2].ToLower().Contains("v21"))
                            {
                                readResDestBCADV21(Vars.vvsfilename + "32.brx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.brx", myAssembly1);
                                LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.brx");

                                readResDestBCADV21("BTManagedWrapper32.dll", Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", myAssembly1);
                            }
                            else if (item[2].ToLower().Contains("v22"))
                            {
                                // On this path the v22 to v24 keys place the 64 brx and
                                // BTManagedWrapper.dll under their own names.
                                readResDestBCADV22(Vars.vvsfilename + "64.brx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx", myAssembly1);
                                LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx");

                                readResDestBCADV22("BTManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", myAssembly1);
                            }
                            else if (item[2].ToLower().Contains("v23"))
                            {
                                readResDestBCADV23(Vars.vvsfilename + "64.brx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx", myAssembly1);
                                LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx");

                                readResDestBCADV23("BTManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", myAssembly1);
                            }
                            else if (item[2].ToLower().Contains("v24"))
                            {
                                readResDestBCADV24(Vars.vvsfilename + "64.brx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx", myAssembly1);
                                LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx");

                                readResDestBCADV24("BTManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", myAssembly1);
                            }
                            else
                            {
                                readResDestBCAD(Vars.vvsfilename + "32.brx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.brx", myAssembly1);
                                LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.brx");

                                readResDestBCAD("BTManagedWrapper32.dll", Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", myAssembly1);
                            }

                            // On the 32-bit path the x86 resources are renamed to the common
                            // names: tiutilityx86.dll becomes tiutility.dll and the Interop x86
                            // DLLs take their plain names.
                            if (item[2].ToLower().Contains("v20") || item[2].ToLower().Contains("v21") || item[2].ToLower().Contains("v22"))
                            {
                                readResDestBCADV20("tiutilityx86.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", myAssembly1);
                                readResDestBCADV20("Interop.BricscadAppx86.dll", Vars.IxdeRopath.ToString() + "\\Interop.BricscadApp.dll", myAssembly1);
                                readResDestBCADV20("Interop.BricscadDbx86.dll", Vars.IxdeRopath.ToString() + "\\Interop.BricscadDb.dll", myAssembly1);
                                readResDestBCADV20("IxdeRoBatchPlot.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoBatchPlot.dll", myAssembly1);
                                readResDestBCADV20("Print As PDF.pc3", Vars.IxdeRopath.ToString() + "\\Print As PDF.pc3", myAssembly1);
                            }
                            else
                            {
                                readResDestBCAD("tiutilityx86.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", myAssembly1);
                                readResDestBCAD("Interop.BricscadAppx86.dll", Vars.IxdeRopath.ToString() + "\\Interop.BricscadApp.dll", myAssembly1);
                                readResDestBCAD("Interop.BricscadDbx86.dll", Vars.IxdeRopath.ToString() + "\\Interop.BricscadDb.dll", myAssembly1);
                            }
                        }

                        // These files come from the plain bricscad helper for every bricscad key,
                        // after the version-specific ones. The status DLL among them is moved into
                        // item[1] later by the shared steps.
                        readResDestBCAD("IxdeRoTELE_refresh.lsp", Vars.IxdeRopath.ToString() + "\\IxdeRoTELE_refresh.lsp", myAssembly1);
                        readResDestBCAD("DWG To PDF BCAD.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRo DWG To MEGA PDF BCAD.pc3", myAssembly1);
                        readResDestBCAD("WPFControlsTELE.dll", Vars.IxdeRopath.ToString() + "\\WPFControlsTELE.dll", myAssembly1);
                        readResDestBCAD("IxdeRoTELEgetApplicationStatus.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoTELEgetApplicationStatus.dll", myAssembly1);
                        readResDestBCAD("IxdeRoTELECsBrxMgd.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoTELECsBrxMgd.dll", myAssembly1);
                        readResDestBCAD("BATTEUICommands.dll", Vars.IxdeRopath.ToString() + "\\BATTEUICommands.dll", myAssembly1);


                        readResDestBCAD("isocp2.shx", Vars.IxdeRopath.ToString() + "\\isocp2.shx", myAssembly1);
                        readResDestBCAD("close.scr", Vars.IxdeRopath.ToString() + "\\close.scr", myAssembly1);

                        // The font is copied into the Fonts subfolder of item[1], overwriting any
                        // copy there. A missing Fonts folder makes File.Copy throw, which ends the
                        // run.
                        File.Copy(Vars.IxdeRopath.ToString() + "\\isocp2.shx", item[1] + "\\Fonts\\isocp2.shx", true);

                        string file = string.Empty;
                        StringBuilder sb1 = new StringBuilder();
                        FileInfo fi1;
                        // fi1 points at on_doc_load.lsp in item[1], the script this branch
                        // rewrites to load the generated loader.
                        fi1 = new FileInfo(item[1] + "\\" + loadfile);
                        // on_start.lsp is handled as a second entry script in the same folder,
                        // with the same create, read and rewrite steps.
                        string loadfile_s = "on_start.lsp";
                        string file_s = string.Empty;
                        FileInfo fi_s = new FileInfo(item[1] + "\\" + loadfile_s);
                        // Both scripts are created containing (princ) when missing and then read.
                        // One try covers both, so a failure on the first skips the second and
                        // leaves file_s empty.
                        try
                        {
                            if (!fi1.Exists)
                            {
                                System.IO.File.WriteAllText(fi1.FullName, "(princ)", Encoding.UTF8);
                            }
                            if (!fi_s.Exists)
                            {
                                System.IO.File.WriteAllText(fi_s.FullName, "(princ)", Encoding.UTF8);
                            }
                            using (FileStream fs1 = new FileStream(fi1.FullName, FileMode.Open))
                            using (var sr = new StreamReader(fs1))
                            {
                                file = sr.ReadToEnd();
                            }
                            using (FileStream fs1 = new FileStream(fi_s.FullName, FileMode.Open))
                            using (var sr = new StreamReader(fs1))
                            {
                                file_s = sr.ReadToEnd();
                            }
                        }
                        catch (Exception ex) { LogBL.WriteLog(ex.Message + " " + ex.StackTrace + " create/read " + fi1.FullName); }

                        if (!Vars.IxdeRopath.ToString().EndsWith("\\"))
                        {
                            Vars.IxdeRopath = Vars.IxdeRopath.ToString() + @"\";
                        }
                        // Same escaping as the autocad branch, but without the four-to-two
                        // collapse.
                        string escapedAddonPath = Vars.IxdeRopath.ToString().Replace(@"\", @"\\");

                        // The loader is named Vars.vvsfilename followed by _bcad.lsp and is
                        // written in the install folder first.
                        FileInfo fi4 = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "_bcad.lsp");
                        using (FileStream fs1 = new FileStream(fi4.FullName, FileMode.Create))
                        using (var sw = new StreamWriter(fs1, Encoding.Default))
                        {
                            // This loader has no IXDEROPATH line at the top; the variable is set
                            // only inside the normal path below.
                            sw.WriteLine("(if (eq (getenv \"IsBplotActive\") nil) (setenv \"IsBplotActive\" \"0\"))");
                            // teleuialertdisplayed is a Lisp global set to t inside the block, so
                            // the missing-UI alert appears at most once for as long as that
                            // variable stays set, even if the script is loaded again.
                            sw.WriteLine("(if (and (= teleuialertdisplayed nil) (findfile \"IxdeRoTELE.install\") (not (findfile \"" + item[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\")))");
                            sw.WriteLine("(progn");
                            sw.WriteLine("(setq teleuialertdisplayed t)");
                            sw.WriteLine("(setenv \"tele_ui_loaded\" \"0\")");
                            sw.WriteLine("(setenv \"tele_validation_loaded\" \"0\")");
                            sw.WriteLine("(setenv \"tele_validation_failed_reason\" \"ixderoteleui.dll missing\")");
                            sw.WriteLine("(setenv \"tele_searchpath_loaded\" \"0\")");
                            sw.WriteLine("(alert (strcat \"IxdeRo TELE har sluta fungera korrekt\" \"\n\n" + item[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll fil är raderad.\" \"\n\nInstruktion för att reparera IxdeRo TELE installationen.\" \"\n\nSäng IxdeRo TELE och CAD program.\" \"\nStarta IxdeRo TELE Verktyg.\" \"\nReparationsprocessen kommer att startas automatiskt.\")))");



                            // On the 64-bit path the brx check has no alert guard, while the
                            // 32-bit check also requires telebrxalertdisplayed to be nil.
                            if (Vars.Is64BitOperatingSystem && !item[2].ToLower().Contains("wow6432node"))
                                sw.WriteLine("(if (and (findfile \"IxdeRoTELE.install\") (not (findfile \"" + Vars.IxdeRopath.Replace(@"\", @"\\") + Vars.vvsfilename + "64.brx" + "\")))");
                            else
                                sw.WriteLine("(if (and (= telebrxalertdisplayed nil) (findfile \"IxdeRoTELE.install\") (not (findfile \"" + Vars.IxdeRopath.Replace(@"\", @"\\") + Vars.vvsfilename + "32.brx" + "\")))");

                            sw.WriteLine("(progn");
                            // Set inside the brx alert block, so a later load of the script skips
                            // the guarded 32-bit check.
                            sw.WriteLine("(setq telebrxalertdisplayed t)");
                            sw.WriteLine("(setenv \"tele_arx_loaded\" \"0\")");
                            sw.WriteLine("(setenv \"tele_ui_loaded\" \"0\")");
                            sw.WriteLine("(setenv \"tele_validation_loaded\" \"0\")");
                            sw.WriteLine("(setenv \"tele_validation_failed_reason\" \"ixderotele.brx missing\")");
                            sw.WriteLine("(setenv \"tele_searchpath_loaded\" \"0\")");
                            if (Vars.Is64BitOperatingSystem && !item[2].ToLower().Contains("wow6432node"))
                                sw.WriteLine("(alert (strcat \"IxdeRo TELE har sluta fungera korrekt\" \"\n\n" + Vars.IxdeRopath.Replace(@"\", @"\\") + Vars.vvsfilename + "64.brx" + " fil är raderad.\" \"\n\nInstruktion för att reparera IxdeRo TELE installationen.\" \"\n\nSäng IxdeRo TELE och CAD program.\" \"\nStarta IxdeRo TELE Verktyg.\" \"\nReparationsprocessen kommer att startas automatiskt.\")))");
                            else
                                sw.WriteLine("(alert (strcat \"IxdeRo TELE har sluta fungera korrekt\" \"\n\n" + Vars.IxdeRopath.Replace(@"\", @"\\") + Vars.vvsfilename + "32.brx" + " fil är raderad.\" \"\n\nInstruktion för att reparera IxdeRo TELE installationen.\" \"\n\nSäng IxdeRo TELE och CAD program.\" \"\nStarta IxdeRo TELE Verktyg.\" \"\nReparationsprocessen kommer att startas automatiskt.\")))");
                            // This progn is the else part of the brx check and holds the normal
                            // start path.
                            sw.WriteLine("(progn");
                            // telestartup wraps the whole normal path, so menu handling, brx
                            // loading, the license-gated load and the setvars run once while that
                            // global stays set.
                            sw.WriteLine("(if (= telestartup nil)");
                            sw.WriteLine("(progn");
                            sw.WriteLine("(setq telestartup t)");
                            sw.WriteLine(" (if (and (findfile \"" + escapedAddonPath + Vars.vvsfilename + "_menuunload.lsp\") (not (findfile \"" + escapedAddonPath + Vars.vvsfilename + "_menuunload.done\")))");

                            sw.WriteLine("   (progn");
                            sw.WriteLine("        (if (menugroup \"TELED2\") (command \"_menuunload\" \"TELED2\"))");
                            sw.WriteLine("        (setq unloadfile (open \"" + escapedAddonPath + Vars.vvsfilename + "_menuunload.done\" \"w\"))");
                            sw.WriteLine("        (write-line \"(princ)\" unloadfile)");
                            sw.WriteLine("        (close unloadfile)");
                            sw.WriteLine("    )");
                            sw.WriteLine("  )");



                            // The bricscad loader compares the same (ver) characters against 2014
                            // through 2018 only.
                            sw.WriteLine(" (if (or (= (substr (ver) 13 4) \"2014\") (= (substr (ver) 13 4) \"2015\") (= (substr (ver) 13 4) \"2016\") (= (substr (ver) 13 4) \"2017\") (= (substr (ver) 13 4) \"2018\")) (setvar \"SECURELOAD\" 0)) ");
                            sw.WriteLine("(setq loaded (menugroup \"TELED2\"))");
                            sw.WriteLine("(if (= loaded nil)");
                            // The bricscad menu is a .cui file rather than the .mnu used by the
                            // autocad loader. The load, the fallback unload and the already-loaded
                            // check all refer to .cui.
                            sw.WriteLine("(if (and (findfile \"" + item[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\") (findfile \"" + escapedAddonPath + Vars.vvsfilename + ".cui\")) (command \"_menuload\" \"" + escapedAddonPath + Vars.vvsfilename + ".cui\") (if (or (= (findfile \"" + item[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\") nil) (= (findfile \"" + escapedAddonPath + Vars.vvsfilename + ".cui\") nil)) (if (menugroup \"TELED2\") (command \"_menuunload\" \"TELED2\"))))");
                            sw.WriteLine("(if (or (= (findfile \"" + item[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\") nil) (= (findfile \"" + escapedAddonPath + Vars.vvsfilename + ".cui\") nil)) (if (menugroup \"TELED2\") (command \"_menuunload\" \"TELED2\"))))");
                            sw.WriteLine("(if (menugroup \"TELED2\") (if (= (menucmd \"TELED2.pop1=?\") nil) (menucmd \"P6=+TELED2.POP1\")))");
                            if (Vars.Is64BitOperatingSystem && !item[2].ToLower().Contains("wow6432node"))
                            {
                                sw.WriteLine("(if (= (member \"" + Vars.vvsfilename + "64.brx\" (arx)) nil)");

                                // For v20 to v24 keys the brx is loaded only while IsBplotActive
                                // is 0, the default given at the top of the loader. Any other
                                // value in the environment skips the load.
                                if (item[2].ToLower().Contains("v20") || item[2].ToLower().Contains("v21") || item[2].ToLower().Contains("v22") || item[2].ToLower().Contains("v23") || item[2].ToLower().Contains("v24"))
                                    sw.WriteLine("(if (and (= (getenv \"IsBplotActive\") \"0\") (findfile \"" + item[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\") (findfile \"" + escapedAddonPath + Vars.vvsfilename + "64.brx\")) (arxload \"" + escapedAddonPath + Vars.vvsfilename + "64.brx\"))");
                                else
                                    sw.WriteLine("(if (and (findfile \"" + item[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\") (findfile \"" + escapedAddonPath + Vars.vvsfilename + "64.brx\")) (arxload \"" + escapedAddonPath + Vars.vvsfilename + "64.brx\"))");
                                sw.WriteLine(")");
                            }
                            else
                            {
                                sw.WriteLine("(if (= (member \"" + Vars.vvsfilename + "32.brx\" (arx)) nil)");

                                if (item[2].ToLower().Contains("v20") || item[2].ToLower().Contains("v21") || item[2].ToLower().Contains("v22") || item[2].ToLower().Contains("v23") || item[2].ToLower().Contains("v24"))
                                    sw.WriteLine("(if (and (= (getenv \"IsBplotActive\") \"0\") (findfile \"" + item[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\") (findfile \"" + escapedAddonPath + Vars.vvsfilename + "32.brx\")) (arxload \"" + escapedAddonPath + Vars.vvsfilename + "32.brx\"))");
                                else
                                    sw.WriteLine("(if (and (findfile \"" + item[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\") (findfile \"" + escapedAddonPath + Vars.vvsfilename + "32.brx\")) (arxload \"" + escapedAddonPath + Vars.vvsfilename + "32.brx\"))");
                                sw.WriteLine(")");
                            }


                            // Here the plain .lsp is loaded under the same license condition used
                            // for the .fas in the autocad loader.
                            sw.WriteLine("(if (and (= teledLispLoaded nil) (= (getenv \"tvalidlicense\") \"TRUE\"))");
                            sw.WriteLine("(if (and (findfile \"" + item[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\") (findfile \"" + escapedAddonPath + Vars.vvsfilename + ".lsp\")) (load \"" + escapedAddonPath + Vars.vvsfilename + ".lsp\"))");
                            sw.WriteLine(")");
                            sw.WriteLine("(setvar \"insunits\" 4)");
                            sw.WriteLine("(setvar \"INSUNITSDEFSOURCE\" 0)");
                            sw.WriteLine("(setvar \"INSUNITSDEFTARGET\" 4)");
                            sw.WriteLine("(setenv \"IXDEROPATH\" \"" + escapedAddonPath + "\")");
                            // CADAPPPATH is set only by this loader and holds item[1] with doubled
                            // backslashes.
                            sw.WriteLine("(setenv \"CADAPPPATH\" \"" + item[1].Replace("\\", "\\\\") + "\")");
                            sw.WriteLine("(setvar \"DWGCHECK\" 0)");
                            sw.WriteLine("(setvar \"SNAPTYPE\" 0)");
                            // Five closers end, in order, the inner progn, the telestartup if, the
                            // normal-path progn, the brx-check if and the UI-check if.
                            sw.WriteLine(")");
                            sw.WriteLine(")");
                            sw.WriteLine(")");
                            sw.WriteLine(")");
                            sw.WriteLine(")");
                            // The trailing loads sit outside the whole chain and run on every load
                            // of the script.
                            sw.WriteLine("(if (findfile \"IxdeRoTELE_getApplicationStatus.lsp\") (load \"IxdeRoTELE_getApplicationStatus.lsp\"))");
                            sw.WriteLine("(if (findfile \"IxdeRoTELE_CBATTE.lsp\") (progn (load \"IxdeRoTELE_CBATTE.lsp\") (tele_brxmgd_loadc)))");
                        }
                        // The loader is copied into item[1] with overwrite, as in the autocad
                        // branch.
                        fi4.CopyTo(item[1] + "\\" + Vars.vvsfilename + "_bcad.lsp", true);


                        // Each exact-case setvar of ACADLSPASDOC to 1 is removed from both texts
                        // first, so the writes below can put a single copy at the start. Old text
                        // (princ) followed by that setvar becomes (princ), and is then written
                        // back as the setvar, the load line and (princ).
                        file = file.Replace("(setvar \"ACADLSPASDOC\" 1)", "");
                        file_s = file_s.Replace("(setvar \"ACADLSPASDOC\" 1)", "");
                        // The load line is added only when the lowercased text lacks the loader
                        // name followed by a quote. Both outcomes still rewrite the script,
                        // because the setvar has to be moved to the front either way.
                        if (!file.ToLower().Contains(Vars.vvsfilename.ToLower() + "_bcad.lsp\""))
                        {
                            using (FileStream fs1 = new FileStream(item[1] + "\\" + loadfile, FileMode.Create))
                            using (var sw = new StreamWriter(fs1))
                            {

                                // The setvar is skipped only if a variant in another letter case
                                // survived the removal above. Write adds no line break, so the
                                // setvar and the load line share the first line.
                                if (!file.ToLower().Contains("(setvar \"acadlspasdoc\" 1)"))
                                {
                                    sw.Write("(setvar \"ACADLSPASDOC\" 1)");
                                }
                                sw.WriteLine("(if (findfile \"" + item[1].Replace("\\", "\\\\") + Vars.vvsfilename + "_bcad.lsp\") (load \"" + item[1].Replace("\\", "\\\\") + Vars.vvsfilename + "_bcad.lsp\"))");
                                sw.Write(file);
                            }
                        }
                        else
                        {
                            // This rewrite runs when the loader is already referenced: the script
                            // is truncated and refilled with the setvar first and the old text
                            // unchanged after it.
                            using (FileStream fs1 = new FileStream(item[1] + "\\" + loadfile, FileMode.Create))
                            using (var sw = new StreamWriter(fs1))
                            {
                                if (!file.ToLower().Contains("(setvar \"acadlspasdoc\" 1)"))
                                {
                                    sw.Write("(setvar \"ACADLSPASDOC\" 1)");
                                }
                                sw.Write(file);
                            }
                        }
                        // on_start.lsp gets the same treatment using its own text, so both scripts
                        // start with the setvar and load the loader.
                        if (!file_s.ToLower().Contains(Vars.vvsfilename.ToLower() + "_bcad.lsp\""))
                        {
                            using (FileStream fs1 = new FileStream(item[1] + "\\" + loadfile_s, FileMode.Create))
                            using (var sw = new StreamWriter(fs1))
                            {
                                if (!file_s.ToLower().Contains("(setvar \"acadlspasdoc\" 1)"))
                                {
                                    sw.Write("(setvar \"ACADLSPASDOC\" 1)");
                                }
                                sw.WriteLine("(if (findfile \"" + item[1].Replace("\\", "\\\\") + Vars.vvsfilename + "_bcad.lsp\") (load \"" + item[1].Replace("\\", "\\\\") + Vars.vvsfilename + "_bcad.lsp\"))");
                                sw.Write(file_s);
                            }
                        }
                        else
                        {
                            using (FileStream fs1 = new FileStream(item[1] + "\\" + loadfile_s, FileMode.Create))
                            using (var sw = new StreamWriter(fs1))
                            {
                                if (!file_s.ToLower().Contains("(setvar \"acadlspasdoc\" 1)"))
                                {
                                    sw.Write("(setvar \"ACADLSPASDOC\" 1)");
                                }
                                sw.Write(file_s);
                            }
                        }

                        // As in the autocad branch, the install folder's _icad.mnu is removed;
                        // FileInfo.Delete does not throw if it is gone.
                        var fi2 = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "_icad.mnu");
                        fi2.Delete();

                        LogBL.WriteLog(item[1] + "\\" + loadfile + " Updated");
                        // The four bcad PDF writer pc3 files come from the plain bricscad helper
                        // for every bricscad key.
                        readResDestBCAD("IxdeRo PDF Writer_bcad_A3L.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRo PDF Writer_bcad_A3L.pc3", myAssembly1);
                        readResDestBCAD("IxdeRo PDF Writer_bcad_A4L.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRo PDF Writer_bcad_A4L.pc3", myAssembly1);
                        readResDestBCAD("IxdeRo PDF Writer_bcad_A3P.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRo PDF Writer_bcad_A3P.pc3", myAssembly1);
                        readResDestBCAD("IxdeRo PDF Writer_bcad_A4P.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRo PDF Writer_bcad_A4P.pc3", myAssembly1);
                        #endregion
                    }
                    else if (item[2].ToLower().Contains("zwcad"))
                    {
                        // This branch covers keys containing zwcad but neither autocad nor
                        // bricscad.
                        LogBL.WriteLog("zwcad ");
                        isProgeCAD = false;
                        // zwcad2015.lsp in the Support subfolder is the host script for every
                        // zwcad key; this branch tests no version tokens.
                        loadfile = "zwcad2015.lsp";
                        // The pc5 move has its own try, so a missing source or an existing target
                        // is only logged and the repair goes on.
                        try
                        {
                            File.Move(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_zwcad2015.pc5", Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF.pc5");
                        }
                        catch (Exception ex)
                        {
                            LogBL.WriteLog(ex.Message + " " + ex.StackTrace);
                        }
                        // Only a 32 zrx is placed, with no bitness test, along with tiutility.dll
                        // from the zwcad helper.
                        readResDestZW(Vars.vvsfilename+"32.zrx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename+"32.zrx", myAssembly1);
                        readResDestZW("tiutility.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", myAssembly1);
                        LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" +Vars.vvsfilename+ "32.zrx");


                        string file = string.Empty;
                        StringBuilder sb1 = new StringBuilder();
                        FileInfo fi1;
                        // Same create-if-missing and read steps as the autocad branch, in the
                        // Support subfolder of item[1].
                        fi1 = new FileInfo(item[1] + "\\Support\\" + loadfile);
                        try
                        {
                            if (!fi1.Exists) {
                                System.IO.File.WriteAllText(fi1.FullName, "(princ)", Encoding.UTF8);
                                }
                            using (FileStream fs1 = new FileStream(fi1.FullName, FileMode.Open))
                            using (var sr = new StreamReader(fs1))
                            {
                                file = sr.ReadToEnd();
                            }
                        }
                        catch (Exception ex) { LogBL.WriteLog(ex.Message + " " + ex.StackTrace + " create/read " + fi1.FullName); }

                        if (!Vars.IxdeRopath.ToString().EndsWith("\\"))
                        {
                            Vars.IxdeRopath = Vars.IxdeRopath.ToString() + @"\";
                        }
                        // Same escaping as the other branches, without the four-to-two collapse.
                        string escapedAddonPath = Vars.IxdeRopath.ToString().Replace(@"\", @"\\");
                        FileInfo fi4 = new FileInfo(Vars.IxdeRopath.ToString() + "\\"+Vars.vvsfilename+"_zcad.lsp");
                        // CreateText opens the loader for UTF-8 writing and truncates any old
                        // copy. Unlike the other branches, this writer is not in a using block and
                        // is closed by hand below.
                        StreamWriter sw = fi4.CreateText();
                        // This loader has no missing-file alerts and no wrapping progn: its forms
                        // run top to bottom each time it is loaded.
                        sw.WriteLine(" (if (and (findfile \"" + escapedAddonPath + Vars.vvsfilename + "_menuunload.lsp\") (not (findfile \"" + escapedAddonPath + Vars.vvsfilename+ "_menuunload.done\")))");

                        sw.WriteLine("   (progn");
                        sw.WriteLine("        (if (menugroup \"TELED2\") (command \"_menuunload\" \"TELED2\"))");
                        sw.WriteLine("        (setq unloadfile (open \"" + escapedAddonPath + Vars.vvsfilename+ "_menuunload.done\" \"w\"))");
                        sw.WriteLine("        (write-line \"(princ)\" unloadfile)");
                        sw.WriteLine("        (close unloadfile)");
                        sw.WriteLine("    )");
                        sw.WriteLine("  )");



                        // Only the string 2014 is compared here.
                        sw.WriteLine(" (if (= (substr (ver) 13 4) \"2014\") (setvar \"SECURELOAD\" 0)) ");
                        sw.WriteLine("(setq loaded (menugroup \"TELED2\"))");
                        sw.WriteLine("(if (= loaded nil)");
                        // The menu load follows the autocad pattern with a .mnu. Its fallback
                        // unload tests only the UI DLL.
                        sw.WriteLine("(if (and (findfile \"" + item[1].Replace("\\", "\\\\") + Vars.vvsfilename+"UI.dll\") (findfile \"" + escapedAddonPath + Vars.vvsfilename+ ".mnu\")) (command \"_menuload\" \"" + escapedAddonPath + Vars.vvsfilename+ ".mnu\") (if (or (= (findfile \"" + item[1].Replace("\\", "\\\\") + Vars.vvsfilename + "UI.dll\") nil)) (if (menugroup \"TELED2\") (command \"_menuunload\" \"TELED2\"))))");
                        sw.WriteLine("(if (or (= (findfile \"" + item[1].Replace("\\", "\\\\") +Vars.vvsfilename+ "UI.dll\") nil) (= (findfile \"" + escapedAddonPath + Vars.vvsfilename + ".mnu\") nil)) (if (menugroup \"TELED2\") (command \"_menuunload\" \"TELED2\"))))");
                        sw.WriteLine("(if (menugroup \"TELED2\") (if (= (menucmd \"TELED2.pop1=?\") nil) (menucmd \"P6=+TELED2.POP1\")))");


                            // The zrx is loaded with arxload when its name is not in the (arx)
                            // list and both it and the UI DLL are found.
                            sw.WriteLine("(if (= (member \"" +Vars.vvsfilename+ "32.zrx\" (arx)) nil)");
                            sw.WriteLine("(if (and (findfile \"" + item[1].Replace("\\", "\\\\") + Vars.vvsfilename + "UI.dll\") (findfile \"" + escapedAddonPath + Vars.vvsfilename+ "32.zrx\")) (arxload \"" + escapedAddonPath + Vars.vvsfilename+ "32.zrx\"))");
                            sw.WriteLine(")");



                        // The .lsp is loaded under the same license condition as the other
                        // loaders.
                        sw.WriteLine("(if (and (= teledLispLoaded nil) (= (getenv \"tvalidlicense\") \"TRUE\"))");
                        sw.WriteLine("(if (and (findfile \"" + item[1].Replace("\\", "\\\\") + Vars.vvsfilename + "UI.dll\") (findfile \"" + escapedAddonPath +Vars.vvsfilename+ ".lsp\")) (load \"" + escapedAddonPath + Vars.vvsfilename+ ".lsp\"))");
                        sw.WriteLine(")");
                        sw.WriteLine("(setvar \"insunits\" 4)");
                        sw.WriteLine("(setvar \"INSUNITSDEFSOURCE\" 0)");
                        sw.WriteLine("(setvar \"INSUNITSDEFTARGET\" 4)");
                        sw.WriteLine("(setenv \"IXDEROPATH\" \"" + escapedAddonPath + "\")");
                        sw.WriteLine("(setvar \"DWGCHECK\" 0)");
                        sw.WriteLine("(setvar \"SNAPTYPE\" 0)");
                        // Close must come before CopyTo so the buffered text is flushed to disk;
                        // copying first would copy an incomplete file.
                        sw.Close();
                        fi4.CopyTo(item[1] + "\\" +Vars.vvsfilename+ "_zcad.lsp", true);


                        // Same kind of check as in the autocad branch, searching for the
                        // lowercased load form. When it matches, the script is left untouched.
                        if (!file.ToLower().Contains("(load \"" + item[1].Replace("\\", "\\\\").ToLower() + Vars.vvsfilename.ToLower() + "_zcad.lsp\")"))
                        {

                            // The load line goes first and the old text follows, as in the autocad
                            // rewrite.
                            using (FileStream fs1 = new FileStream(item[1] + "\\Support\\" + loadfile, FileMode.Create))
                            using (var sw1 = new StreamWriter(fs1))
                            {
                                sw1.WriteLine("(if (findfile \"" + item[1].Replace("\\", "\\\\") + Vars.vvsfilename+ "_zcad.lsp\") (load \"" + item[1].Replace("\\", "\\\\") + Vars.vvsfilename + "_zcad.lsp\"))");
                                
                                sw1.Write(file);
                            }
                        }

                        // The install folder's _icad.mnu is removed here as well.
                        var fi2 = new FileInfo(Vars.IxdeRopath.ToString() +"\\"+Vars.vvsfilename+ "_icad.mnu");
                        fi2.Delete();

                        LogBL.WriteLog(item[1] + "\\Support\\" + loadfile + " Updated");
                        
                    }
                    else if (item[2].ToLower().Contains("progecad"))
                    {
                        // Setting isProgeCAD to true makes the shared steps skip placing
                        // tiutility.dll again for these keys.
                        isProgeCAD = true;
                        // The two slb files are placed in the install folder and copied into
                        // item[1], with the same per-file label and bar updates as the main list.
                        string[] slb_files = new string[] { 
                                                            "SLBTELE.slb",
                                                            "TELESLB.slb"
                                                            };
                        // The counter continues from the main list's length plus one, so the bar
                        // values keep rising from where the main list stopped.
                        i = Files.Length + 1;
                        foreach (string name in slb_files)
                        {
                            readRes(name, Vars.IxdeRopath.ToString(), myAssembly1);
                            // Each slb file is copied into item[1] with overwrite right after it
                            // is placed.
                            File.Copy(Vars.IxdeRopath.ToString() + "\\" + name, item[1] + "\\" + name, true);
                            LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + name);
                            th = new Thread(delegate () { UpdateProgress(progresslbl, "Kopiera filer: " + name + "..."); });
                            th.Start();
                            LogBL.WriteLog("Kopiera filer: " + Vars.IxdeRopath.ToString() + "\\" + name + "...");
                            int copied = i;
                            th = new Thread(delegate () { SetProgressBarValue(progressbar, (copied * 100d / Files.Length) * 1d); });
                            th.Start();
                            i++;
                        }

                        if (!Vars.IxdeRopath.ToString().EndsWith("\\"))
                        {
                            Vars.IxdeRopath = Vars.IxdeRopath.ToString() + @"\";
                        }
                        // escapedAddonPath is used both inside the generated Lisp and, below, to
                        // build the loader's own file path.
                        string escapedAddonPath = Vars.IxdeRopath.ToString().Replace(@"\", @"\\");
                        string file = string.Empty;
                        // loadfile is reset and then set only for an r11 token or for the r13 to
                        // r24 list below.
                        loadfile = string.Empty;
                        // r11 keys use the Vars.vvsfilename-based _icad2011.lsp and get a 32 DLL
                        // placed by readRes. None of the per-version wrapper, config or menu steps
                        // below apply to them.
                        if (item[2].ToLower().Contains("r11"))
                        {
                            loadfile = Vars.vvsfilename+"_icad2011.lsp";
                            readRes(Vars.vvsfilename+"32.dll", Vars.IxdeRopath.ToString(), myAssembly1);
                            
                        }
                        else if (item[2].ToLower().Contains("r13") || item[2].ToLower().Contains("r14") || item[2].ToLower().Contains("r15") ||
                            item[2].ToLower().Contains("r16") || item[2].ToLower().Contains("r17") || item[2].ToLower().Contains("r18") || 
                            item[2].ToLower().Contains("r19") || item[2].ToLower().Contains("r20") || item[2].ToLower().Contains("r21") ||
                            item[2].ToLower().Contains("r22") || item[2].ToLower().Contains("r24"))
                        {
                            // For these tokens the loader name is built from
                            // Vars.eldirektfilename. Inside, r17, r18, r19, r20, r21, r22 and r24
                            // each have a helper set, tested in that order; r13 to r16 fall to the
                            // plain readResDest else branch.
                            loadfile = Vars.eldirektfilename + "_icad2013.lsp";

                            if (item[2].ToLower().Contains("r17"))
                            {
                                if (Vars.Is64BitOperatingSystem && !item[2].ToLower().Contains("wow6432node"))
                                {
                                    readResDesticad2017(Vars.eldirektfilename + "64.dll", Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "64.dll", myAssembly1);
                                    // The x64 wrapper resource is written as TManagedWrapper.dll,
                                    // the same name the 32-bit path uses, so the shared step
                                    // copies one file name.
                                    readResDesticad2017("TManagedWrapperx64.dll", Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll", myAssembly1);
                                }
                                else
                                {
                                    readResDesticad2017(Vars.eldirektfilename + "32.dll", Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "32.dll", myAssembly1);
                                    readResDesticad2017("TManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll", myAssembly1);
                                }
                                // pcad.exe.config and Interop.IntelliCAD.dll are placed in the
                                // install folder; the shared steps copy them into item[1] when
                                // they exist.
                                readResDesticad2017("pcad.exe.config", Vars.IxdeRopath.ToString() + "\\pcad.exe.config", myAssembly1);

                                readResDesticad2017("Interop.IntelliCAD.dll", Vars.IxdeRopath.ToString() + "\\Interop.IntelliCAD.dll", myAssembly1);
                                
                            }
                            else if (item[2].ToLower().Contains("r18"))
                            {
                                // r18 keys also get the WPF controls and status DLLs from the 2018
                                // helper.
                                if (Vars.Is64BitOperatingSystem && !item[2].ToLower().Contains("wow6432node"))
                                {
                                    readResDesticad2018(Vars.eldirektfilename + "64.dll", Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "64.dll", myAssembly1);
                                    readResDesticad2018("TManagedWrapperx64.dll", Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll", myAssembly1);
                                }
                                else
                                {
                                    readResDesticad2018(Vars.eldirektfilename + "32.dll", Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "32.dll", myAssembly1);
                                    readResDesticad2018("TManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll", myAssembly1);
                                }
                                readResDesticad2018("pcad.exe.config", Vars.IxdeRopath.ToString() + "\\pcad.exe.config", myAssembly1);
                                readResDesticad2018("Interop.IntelliCAD.dll", Vars.IxdeRopath.ToString() + "\\Interop.IntelliCAD.dll", myAssembly1);
                                readResDesticad2018("WPFControlsTELE.dll", Vars.IxdeRopath.ToString() + "\\WPFControlsTELE.dll", myAssembly1);
                                readResDesticad2018("IxdeRoTELEgetApplicationStatus.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoTELEgetApplicationStatus.dll", myAssembly1);

                            }
                            else if (item[2].ToLower().Contains("r19"))
                            {
                                // r19 keys mix helper sets: the main DLL, WPF controls and status
                                // DLL come from the 2019 helper, while the wrapper,
                                // pcad.exe.config and Interop.IntelliCAD.dll come from the 2018
                                // one.
                                if (Vars.Is64BitOperatingSystem && !item[2].ToLower().Contains("wow6432node"))
                                {
                                    readResDesticad2019(Vars.eldirektfilename + "64.dll", Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "64.dll", myAssembly1);
                                    readResDesticad2018("TManagedWrapperx64.dll", Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll", myAssembly1);
                                }
                                else
                                {
                                    readResDesticad2019(Vars.eldirektfilename + "32.dll", Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "32.dll", myAssembly1);
                                    readResDesticad2018("TManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll", myAssembly1);
                                }
                                readResDesticad2018("pcad.exe.config", Vars.IxdeRopath.ToString() + "\\pcad.exe.config", myAssembly1);
                                readResDesticad2018("Interop.IntelliCAD.dll", Vars.IxdeRopath.ToString() + "\\Interop.IntelliCAD.dll", myAssembly1);
                                readResDesticad2019("WPFControlsTELE.dll", Vars.IxdeRopath.ToString() + "\\WPFControlsTELE.dll", myAssembly1);
                                readResDesticad2019("IxdeRoTELEgetApplicationStatus.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoTELEgetApplicationStatus.dll", myAssembly1);

                            }
                            else if (item[2].ToLower().Contains("r20"))
                            {
                                // From r20 on, the CsIrxMgd DLL is also placed; the shared steps
                                // copy it into item[1] when present.
                                if (Vars.Is64BitOperatingSystem && !item[2].ToLower().Contains("wow6432node"))
                                {
                                    readResDesticad2020(Vars.eldirektfilename + "64.dll", Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "64.dll", myAssembly1);
                                    readResDesticad2020("TManagedWrapperx64.dll", Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll", myAssembly1);
                                }
                                else
                                {
                                    readResDesticad2020(Vars.eldirektfilename + "32.dll", Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "32.dll", myAssembly1);
                                    readResDesticad2020("TManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll", myAssembly1);
                                }
                                readResDesticad2018("pcad.exe.config", Vars.IxdeRopath.ToString() + "\\pcad.exe.config", myAssembly1);
                                readResDesticad2018("Interop.IntelliCAD.dll", Vars.IxdeRopath.ToString() + "\\Interop.IntelliCAD.dll", myAssembly1);
                                readResDesticad2020("WPFControlsTELE.dll", Vars.IxdeRopath.ToString() + "\\WPFControlsTELE.dll", myAssembly1);
                                readResDesticad2020("IxdeRoTELEgetApplicationStatus.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoTELEgetApplicationStatus.dll", myAssembly1);
                                readResDesticad2020("IxdeRoTELECsIrxMgd.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoTELECsIrxMgd.dll", myAssembly1);

                            }
                            else if (item[2].ToLower().Contains("r21"))
                            {
                                // r21 keys take their DLL and wrapper from the 2021 helper and
                                // reuse the 2020 helper for the WPF, status and CsIrxMgd DLLs.
                                if (Vars.Is64BitOperatingSystem && !item[2].ToLower().Contains("wow6432node"))
                                {
                                    readResDesticad2021(Vars.eldirektfilename + "64.dll", Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "64.dll", myAssembly1);
                                    readResDesticad2021("TManagedWrapperx64.dll", Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll", myAssembly1);
                                }
                                else
                                {
                                    readResDesticad2021(Vars.eldirektfilename + "32.dll", Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "32.dll", myAssembly1);
                                    readResDesticad2021("TManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll", myAssembly1);
                                }
                                readResDesticad2018("pcad.exe.config", Vars.IxdeRopath.ToString() + "\\pcad.exe.config", myAssembly1);
                                readResDesticad2018("Interop.IntelliCAD.dll", Vars.IxdeRopath.ToString() + "\\Interop.IntelliCAD.dll", myAssembly1);
                                readResDesticad2020("WPFControlsTELE.dll", Vars.IxdeRopath.ToString() + "\\WPFControlsTELE.dll", myAssembly1);
                                readResDesticad2020("IxdeRoTELEgetApplicationStatus.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoTELEgetApplicationStatus.dll", myAssembly1);
                                readResDesticad2020("IxdeRoTELECsIrxMgd.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoTELECsIrxMgd.dll", myAssembly1);

                            }
                            else if (item[2].ToLower().Contains("r22"))
                            {
                                // r22 and r24 keys also place tiutility.dll from their own helper.
                                // For other progecad keys, tiutility.dll is the copy placed from
                                // the main list.
                                if (Vars.Is64BitOperatingSystem && !item[2].ToLower().Contains("wow6432node"))
                                {
                                    readResDesticad2022(Vars.eldirektfilename + "64.dll", Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "64.dll", myAssembly1);
                                    readResDesticad2022("TManagedWrapperx64.dll", Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll", myAssembly1);
                                }
                                else
                                {
                                    readResDesticad2022(Vars.eldirektfilename + "32.dll", Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "32.dll", myAssembly1);
                                    readResDesticad2022("TManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll", myAssembly1);
                                }
                                readResDesticad2018("pcad.exe.config", Vars.IxdeRopath.ToString() + "\\pcad.exe.config", myAssembly1);
                                readResDesticad2022("Interop.IntelliCAD.dll", Vars.IxdeRopath.ToString() + "\\Interop.IntelliCAD.dll", myAssembly1);
                                readResDesticad2022("WPFControlsTELE.dll", Vars.IxdeRopath.ToString() + "\\WPFControlsTELE.dll", myAssembly1);
                                readResDesticad2022("IxdeRoTELEgetApplicationStatus.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoTELEgetApplicationStatus.dll", myAssembly1);
                                readResDesticad2022("IxdeRoTELECsIrxMgd.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoTELECsIrxMgd.dll", myAssembly1);
                                readResDesticad2022("tiutility.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", myAssembly1);

                            }
                            else if (item[2].ToLower().Contains("r24"))
                            {
                                if (Vars.Is64BitOperatingSystem && !item[2].ToLower().Contains("wow6432node"))
                                {
                                    readResDesticad2024(Vars.eldirektfilename + "64.dll", Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "64.dll", myAssembly1);
                                    readResDesticad2024("TManagedWrapperx64.dll", Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll", myAssembly1);
                                }
                                else
                                {
                                    readResDesticad2024(Vars.eldirektfilename + "32.dll", Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "32.dll", myAssembly1);
                                    readResDesticad2024("TManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll", myAssembly1);
                                }
                                readResDesticad2018("pcad.exe.config", Vars.IxdeRopath.ToString() + "\\pcad.exe.config", myAssembly1);
                                readResDesticad2024("Interop.IntelliCAD.dll", Vars.IxdeRopath.ToString() + "\\Interop.IntelliCAD.dll", myAssembly1);
                                readResDesticad2024("WPFControlsTELE.dll", Vars.IxdeRopath.ToString() + "\\WPFControlsTELE.dll", myAssembly1);
                                readResDesticad2024("IxdeRoTELEgetApplicationStatus.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoTELEgetApplicationStatus.dll", myAssembly1);
                                readResDesticad2024("IxdeRoTELECsIrxMgd.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoTELECsIrxMgd.dll", myAssembly1);
                                readResDesticad2024("tiutility.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", myAssembly1);

                            }
                            else
                            {
                                // Keys with r13 to r16 tokens get the plain readResDest set,
                                // including ManagedTestCommand.dll and the .irx, which the shared
                                // steps copy when present.
                                readResDest(Vars.eldirektfilename + "32.dll", Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "32.dll", myAssembly1);
                                readResDest("TManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll", myAssembly1);
                                readResDest("ManagedTestCommand.dll", Vars.IxdeRopath.ToString() + "\\ManagedTestCommand.dll", myAssembly1);
                                readResDest("NETLOADCommand_3.05_9.irx", Vars.IxdeRopath.ToString() + "\\NETLOADCommand_3.05_9.irx", myAssembly1);
                            }

                            // fi2 is the _icad.mnu placed from the main list, fi3 the plain .mnu
                            // and fi5 the plain .dll; all three use Vars.vvsfilename.
                            var fi2 = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "_icad.mnu");
                            var fi3 = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".mnu");

                            var fi5 = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".dll");

                            // The old .mnu is deleted so that MoveTo can rename _icad.mnu to it,
                            // since FileInfo.MoveTo throws when the target exists.
                            if (fi3.Exists)
                                fi3.Delete();
                            if (fi2.Exists)
                                fi2.MoveTo(fi3.FullName);
                            // These loops poll every 100 ms and leave only once the file is seen.
                            // Refresh is needed because FileInfo caches Exists until refreshed.
                            while (!fi3.Exists)
                            {
                                Thread.Sleep(100);
                                fi3.Refresh();
                            }
                            while (!fi5.Exists)
                            {
                                Thread.Sleep(100);
                                fi5.Refresh();
                            }

                            // For r17 keys, the .mnu just produced is replaced by _icad_2017.mnu
                            // when that file exists. Every key in this group also loses the
                            // _icad.cui copy.
                            if (item[2].ToLower().Contains("r17"))
                            {
                                fi3.Delete();
                                var fi7 = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "_icad_2017.mnu");
                                var fi8 = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".mnu");
                                if (fi8.Exists)
                                    fi8.Delete();
                                if (fi7.Exists)
                                    fi7.MoveTo(fi8.FullName);

                                var fi9 = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "_icad.cui");
                                if (fi9.Exists)
                                    fi9.Delete();
                            }
                            else
                            {
                                // Other keys delete the unused _icad_2017.mnu along with
                                // _icad.cui.
                                var fi7 = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "_icad_2017.mnu");
                                if (fi7.Exists)
                                    fi7.Delete();

                                var fi9 = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "_icad.cui");
                                if (fi9.Exists)
                                    fi9.Delete();
                            }

                            // The icon menu, named from Vars.eldirektfilename, is placed in the
                            // install folder and copied into item[1] with overwrite.
                            readRes(Vars.eldirektfilename + "_icon.mnu", Vars.IxdeRopath.ToString(), myAssembly1);
                            var fi6 = new FileInfo(Vars.IxdeRopath.ToString() + "\\"+Vars.eldirektfilename+"_icon.mnu");
                            var fi10 = new FileInfo(item[1] + "\\" + Vars.eldirektfilename + "_icon.mnu");
                            fi6.CopyTo(fi10.FullName, true); 
                        }
                        
                        // The path is built from the escaped escapedAddonPath. Windows accepts the doubled
                        // separators, so this still names a file in the install folder.
                        var fi4 = new FileInfo(escapedAddonPath + "\\" + loadfile);
                        using (FileStream fs1 = new FileStream(fi4.FullName, FileMode.Create))
                        using (var sw = new StreamWriter(fs1, Encoding.Default))
                        {
                            // The loader begins with IXDEROPATH and the IsBplotActive default,
                            // then follows the same three-way chain as the autocad loader: UI
                            // check, DLL check, normal path.
                            sw.WriteLine("(setenv \"IXDEROPATH\" \"" + escapedAddonPath + "\")");
                            sw.WriteLine("(if (eq (getenv \"IsBplotActive\") nil) (setenv \"IsBplotActive\" \"0\"))");
                            sw.WriteLine("(if (and (findfile \"IxdeRoTELE.install\") (not (findfile \"" + item[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\")))");
                            sw.WriteLine("(progn");
                            sw.WriteLine("(setenv \"tele_ui_loaded\" \"0\")");
                            sw.WriteLine("(setenv \"tele_validation_loaded\" \"0\")");
                            sw.WriteLine("(setenv \"tele_validation_failed_reason\" \"ixderoteleui.dll missing\")");
                            sw.WriteLine("(setenv \"tele_searchpath_loaded\" \"0\")");
                            sw.WriteLine("(alert (strcat \"IxdeRo TELE har sluta fungera korrekt\" \"\n\n" + item[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename+ "UI.dll fil är raderad.\" \"\n\nInstruktion för att reparera IxdeRo TELE installationen.\" \"\n\nSäng IxdeRo TELE och CAD program.\" \"\nStarta IxdeRo TELE Verktyg.\" \"\nReparationsprocessen kommer att startas automatiskt.\")))");



                            // Here the second check looks for the 64 or 32 .dll named from
                            // Vars.vvsfilename rather than for an arx.
                            if (Vars.Is64BitOperatingSystem && !item[2].ToLower().Contains("wow6432node"))
                                sw.WriteLine("(if (and (findfile \"IxdeRoTELE.install\") (not (findfile \"" + Vars.IxdeRopath.Replace(@"\", @"\\") + Vars.vvsfilename + "64.dll" + "\")))");
                            else
                                sw.WriteLine("(if (and (findfile \"IxdeRoTELE.install\") (not (findfile \"" + Vars.IxdeRopath.Replace(@"\", @"\\") + Vars.vvsfilename + "32.dll" + "\")))");
                            sw.WriteLine("(progn");
                            sw.WriteLine("(setenv \"tele_arx_loaded\" \"0\")");
                            sw.WriteLine("(setenv \"tele_ui_loaded\" \"0\")");
                            sw.WriteLine("(setenv \"tele_validation_loaded\" \"0\")");
                            sw.WriteLine("(setenv \"tele_validation_failed_reason\" \"ixderotele.dll missing\")");
                            sw.WriteLine("(setenv \"tele_searchpath_loaded\" \"0\")");
                            if (Vars.Is64BitOperatingSystem && !item[2].ToLower().Contains("wow6432node"))
                                sw.WriteLine("(alert (strcat \"IxdeRo TELE har sluta fungera korrekt\" \"\n\n" + Vars.IxdeRopath.Replace(@"\", @"\\") + Vars.vvsfilename + "64.dll" + " fil är raderad.\" \"\n\nInstruktion för att reparera IxdeRo TELE installationen.\" \"\n\nSäng IxdeRo TELE och CAD program.\" \"\nStarta IxdeRo TELE Verktyg.\" \"\nReparationsprocessen kommer att startas automatiskt.\")))");
                            else
                                sw.WriteLine("(alert (strcat \"IxdeRo TELE har sluta fungera korrekt\" \"\n\n" + Vars.IxdeRopath.Replace(@"\", @"\\") + Vars.vvsfilename + "32.dll" + " fil är raderad.\" \"\n\nInstruktion för att reparera IxdeRo TELE installationen.\" \"\n\nSäng IxdeRo TELE och CAD program.\" \"\nStarta IxdeRo TELE Verktyg.\" \"\nReparationsprocessen kommer att startas automatiskt.\")))");

                            // This is the normal-path progn, reached when the .install marker is
                            // not found or both the UI DLL and the add-on DLL are found.
                            sw.WriteLine("(progn");

                            sw.WriteLine(" (if (and (findfile \"" + escapedAddonPath + Vars.vvsfilename+ "_menuunload.lsp\") (not (findfile \"" + escapedAddonPath + Vars.vvsfilename+ "_menuunload.done\")))");

                            sw.WriteLine("   (progn");
                            sw.WriteLine("        (if (menugroup \"TELED2\") (command \"_menuunload\" \"TELED2\"))");
                            sw.WriteLine("        (setq unloadfile (open \"" + escapedAddonPath + Vars.vvsfilename + "_menuunload.done\" \"w\"))");
                            sw.WriteLine("        (write-line \"(princ)\" unloadfile)");
                            sw.WriteLine("        (close unloadfile)");
                            sw.WriteLine("    )");
                            sw.WriteLine("  )");
                            sw.WriteLine("(setq loaded (menugroup \"TELED2\"))");
                            // lspicad records whether the UI DLL is found, and it gates the menu
                            // load together with loaded.
                            sw.WriteLine("(if (= (findfile \"" + item[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\") nil) (setq lspicad nil) (setq lspicad t))");
                            sw.WriteLine("(if (and (= lspicad t) (= loaded nil))");
                            // If both the .mnu and the UI DLL exist, loaded is set to t and the
                            // menu is loaded. Otherwise loaded is set to nil and TELED2 is
                            // unloaded if present. The next line is the else part for a group
                            // already loaded, or a missing UI DLL.
                            sw.WriteLine("(if (and (findfile \"" + escapedAddonPath + Vars.vvsfilename + ".mnu\") (findfile \"" + item[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\")) (progn (setq loaded t) (command \"_menuload\" \"" + escapedAddonPath + Vars.vvsfilename + ".mnu\")) (progn (setq loaded nil) (if (menugroup \"TELED2\") (command \"_menuunload\" \"TELED2\"))))");
                            // The extra closing parenthesis ends the lspicad and loaded test, so
                            // this form is its else part.
                            sw.WriteLine("(if (= (findfile \"" + item[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\") nil) (progn (setq loaded nil) (if (menugroup \"TELED2\") (command \"_menuunload\" \"TELED2\")))))");
                            
                            // For the listed tokens the DLL path is lowercased with strcase and t
                            // before the member test against (ads). Other keys compare the path as
                            // written.
                            if (item[2].ToLower().Contains("r13") || item[2].ToLower().Contains("r14") || item[2].ToLower().Contains("r15") ||
                            item[2].ToLower().Contains("r16") || item[2].ToLower().Contains("r17") || item[2].ToLower().Contains("r18") ||
                            item[2].ToLower().Contains("r19") || item[2].ToLower().Contains("r20") || item[2].ToLower().Contains("r21") ||
                            item[2].ToLower().Contains("r22") || item[2].ToLower().Contains("r24"))
                            {
                                if (Vars.Is64BitOperatingSystem && !item[2].ToLower().Contains("wow6432node"))
                                {
                                    sw.WriteLine("(if (/= loaded nil) (if (= (member (strcase \"" + escapedAddonPath + Vars.vvsfilename +"64.dll\" t) (ads)) nil)");
                                }
                                else
                                {
                                    sw.WriteLine("(if (/= loaded nil) (if (= (member (strcase \"" + escapedAddonPath + Vars.vvsfilename + "32.dll\" t) (ads)) nil)");
                                }
                            }
                            else
                            {
                                sw.WriteLine("(if (/= loaded nil) (if (= (member \"" + escapedAddonPath + Vars.vvsfilename + "32.dll\" (ads)) nil)");
                            }
                            // teled_dll_loaded is set to t before the findfile test, so it is t
                            // whenever this point is reached, even if xload is skipped.
                            if (Vars.Is64BitOperatingSystem && !item[2].ToLower().Contains("wow6432node"))
                                sw.WriteLine("(progn (setq teled_dll_loaded t) (if (and (findfile \"" + escapedAddonPath + Vars.vvsfilename + "64.dll\") (findfile \"" + item[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\")) (xload \"" + escapedAddonPath + Vars.vvsfilename + "64.dll\"))");
                            else
                                sw.WriteLine("(progn (setq teled_dll_loaded t) (if (and (findfile \"" + escapedAddonPath + Vars.vvsfilename + "32.dll\") (findfile \"" + item[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\")) (xload \"" + escapedAddonPath + Vars.vvsfilename + "32.dll\"))");

                            // Three closers end the progn, the member test and the loaded test.
                            sw.WriteLine(")))");

                            // The .lsp is loaded under the same license condition as in the other
                            // loaders.
                            sw.WriteLine("(if (and (= teledLispLoaded nil) (= (getenv \"tvalidlicense\") \"TRUE\"))");
                            sw.WriteLine("(if (and (findfile \"" + escapedAddonPath + Vars.vvsfilename+ ".lsp\") (findfile \"" + item[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename+ "UI.dll\")) (load \"" + escapedAddonPath + Vars.vvsfilename+ ".lsp\"))");
                            sw.WriteLine(")");
                            sw.WriteLine("(setvar \"insunits\" 4)");
                            sw.WriteLine("(setvar \"INSUNITSDEFSOURCE\" 0)");
                            sw.WriteLine("(setvar \"INSUNITSDEFTARGET\" 4)");
                            sw.WriteLine("(setenv \"IXDEROPATH\" \"" + escapedAddonPath + "\")");
                            sw.WriteLine("(setvar \"SNAPTYPE\" 0)");
                            // Three closers end the normal-path progn, the DLL-check if and the
                            // UI-check if.
                            sw.WriteLine(")");
                            sw.WriteLine(")");
                            sw.WriteLine(")");
                            sw.WriteLine("(if (findfile \"IxdeRoTELE_getApplicationStatus.lsp\") (load \"IxdeRoTELE_getApplicationStatus.lsp\"))");
                            // These are the same trailing loads as in the other loaders, except
                            // that this one calls tele_irxmgd_loadc.
                            sw.WriteLine("(if (findfile \"IxdeRoTELE_CBATTE.lsp\") (progn (load \"IxdeRoTELE_CBATTE.lsp\") (tele_irxmgd_loadc)))");
                        }
                        // The loader written in the install folder is copied into item[1] under
                        // the loadfile name; the host entry script below points there.
                        fi4.CopyTo(item[1] + "\\" + loadfile, true);
                        // r17 keys hook into pcaddoc.lsp and all others into icaddoc.lsp, both
                        // directly in item[1].
                        string loadFileEntry = "icaddoc.lsp";
                        if (item[2].ToLower().Contains("r17"))
                        {
                            loadFileEntry = "pcaddoc.lsp";
                        }
                        if (System.IO.File.Exists(item[1] + "\\" + loadFileEntry))
                        {
                            using (FileStream fs1 = new FileStream(item[1] + "\\" + loadFileEntry, FileMode.Open))
                            using (var sr = new StreamReader(fs1))
                            {
                                file = sr.ReadToEnd();
                            }

                            // This test is case-sensitive and looks only for the loader file name;
                            // if that name appears anywhere in the text, nothing is appended.
                            // Otherwise the load line is appended at the end, so it runs after the
                            // existing content.
                            if (!file.Contains(loadfile))
                            {
                                using (FileStream fs1 = new FileStream(item[1] + "\\" + loadFileEntry, FileMode.Append))
                                using (var sw = new StreamWriter(fs1))
                                {
                                    sw.WriteLine("(if (findfile \"" + item[1].Replace("\\", "\\\\") + "\\\\" + loadfile + "\") (load \"" + item[1].Replace("\\", "\\\\") + "\\\\" + loadfile + "\"))");
                                }
                            }
                        }
                        else
                        {
                            // A missing entry script is created containing the load line alone.
                            using (FileStream fs1 = new FileStream(item[1] + "\\" + loadFileEntry, FileMode.Create))
                            using (var sw = new StreamWriter(fs1))
                            {
                                sw.WriteLine("(if (findfile \"" + item[1].Replace("\\", "\\\\") + "\\\\" + loadfile + "\") (load \"" + item[1].Replace("\\", "\\\\") + "\\\\" + loadfile + "\"))");
                            }
                        }
                        LogBL.WriteLog("icad.lsp generated");
                        LogBL.WriteLog(item[1] + "\\" + loadfile + " copied");
                    }

                    // The UI .config is read from the install folder under the Vars.vvsfilename
                    // name. Its first three add elements are changed by position, so their order
                    // in the file matters.
                    XmlDocument document = new XmlDocument();
                    document.Load(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "UI.dll.config");
                    // The host kind is chosen from item[1], the folder, not from item[2]. A folder
                    // path containing zwcad, bricscad or progecad gives zwcad, bcad or icad; any
                    // other gives acad.
                    if (item[1].ToLower().Contains("zwcad"))
                    {
                        document.GetElementsByTagName("add")[0].Attributes.GetNamedItem("value").Value = "zwcad";
                    }
                    else if (item[1].ToLower().Contains("bricscad"))
                    {
                        document.GetElementsByTagName("add")[0].Attributes.GetNamedItem("value").Value = "bcad";
                    }
                    else
                    {
                        document.GetElementsByTagName("add")[0].Attributes.GetNamedItem("value").Value = item[1].ToLower().Contains("progecad") ? "icad" : "acad";
                    }
                    // The second add gets the install path, which ends with a backslash once any
                    // host branch has run.
                    document.GetElementsByTagName("add")[1].Attributes.GetNamedItem("value").Value = Vars.IxdeRopath.ToString();
                    // The third add gets 2012 for r18.2 or r11 keys and 2013 for the long list of
                    // other tokens; a key matching neither keeps the file's value. A key with
                    // r19.1, for example, sets 2013.
                    if (item[2].ToLower().Contains("r18.2") || item[2].ToLower().Contains("r11"))
                        document.GetElementsByTagName("add")[2].Attributes.GetNamedItem("value").Value = "2012";
                    else if(item[2].ToLower().Contains("r19.0") || item[2].ToLower().Contains("r19.1")||
                        item[2].ToLower().Contains("r20") ||item[2].ToLower().Contains("r21")||
                        item[2].ToLower().Contains("r13") || item[2].ToLower().Contains("r22") || item[2].ToLower().Contains("r14") ||
                        item[2].ToLower().Contains("r23") || item[2].ToLower().Contains("r24") || item[2].ToLower().Contains("r15") || item[2].ToLower().Contains("r16") ||
                        item[2].ToLower().Contains("r19") || item[2].ToLower().Contains("r17") || item[2].ToLower().Contains("r18"))
                    {
                        document.GetElementsByTagName("add")[2].Attributes.GetNamedItem("value").Value = "2013";
                        // For keys in the 2013 group, outside a zwcad folder, not progecad and
                        // without r20 to r24 tokens, tiutility.dll is placed again from the plain
                        // resource, overwriting any version-specific one. An autocad key with
                        // r19.0 on a 64-bit system thus ends up with the resource tiutility.dll.
                        if (!item[1].ToLower().Contains("zwcad"))
                        {
                            if (!isProgeCAD && !item[2].ToLower().Contains("r20")
                                && !item[2].ToLower().Contains("r21") &&
                                !item[2].ToLower().Contains("r22") && !item[2].ToLower().Contains("r23") &&
                                !item[2].ToLower().Contains("r24"))
                            {
                                if (Vars.Is64BitOperatingSystem && !item[2].ToLower().Contains("wow6432node"))
                                {
                                    readResDest("tiutility.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", myAssembly1);
                                }
                                else
                                {
                                    readResDest("tiutilityx86.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", myAssembly1);
                                }
                            }
                        }
                      

                    }
                    // A bricscad folder forces 2013, whatever the key held.
                    if (item[1].ToLower().Contains("bricscad"))
                    {
                        document.GetElementsByTagName("add")[2].Attributes.GetNamedItem("value").Value = "2013";
                    }
                    // The document is saved under the Vars.eldirektfilename name after being
                    // loaded under Vars.vvsfilename. Both names are copied into item[1] below.
                    document.Save(Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "UI.dll.config");
                    LogBL.WriteLog("Updated " + Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "UI.dll.config");
                    // tiutility.dll is copied into item[1] without an existence check, so
                    // whichever version the branches left in the install folder is what the host
                    // folder gets.
                    File.Copy(Vars.IxdeRopath.ToString() + "\\tiutility.dll", item[1] + "\\tiutility.dll", true);
                    LogBL.WriteLog("Copied " + item[1] + "\\tiutility.dll");
                    // The optional components below are copied only if present. The wrapper DLLs,
                    // the .irx and the managed command DLL are placed only by the bricscad or
                    // progecad branches, so for other hosts those copies are skipped unless an
                    // earlier run left the files.
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\ticondlg.dll"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\ticondlg.dll", item[1] + "\\ticondlg.dll", true);
                        LogBL.WriteLog("Copied " + item[1] + "\\ticondlg.dll");
                    }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll", item[1] + "\\TManagedWrapper.dll", true);
                    }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", item[1] + "\\BTManagedWrapper.dll", true);
                        LogBL.WriteLog("Copied " + item[1] + "\\BTManagedWrapper.dll");
                    }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\NETLOADCommand_3.05_9.irx"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\NETLOADCommand_3.05_9.irx", item[1] + "\\NETLOADCommand_3.05_9.irx", true);
                    }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\ManagedTestCommand.dll"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\ManagedTestCommand.dll", item[1] + "\\ManagedTestCommand.dll", true);
                    }

                    // This copy of the .config uses the Vars.eldirektfilename name saved just
                    // above.
                    File.Copy(Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "UI.dll.config", item[1] + "\\" + Vars.eldirektfilename +"UI.dll.config", true);
                    LogBL.WriteLog("Copied " + item[1] + "\\" + Vars.eldirektfilename + "UI.dll.config");

                    // On 64-bit systems without wow6432node in the key, the SQLite pair is placed
                    // again from resources, overwriting the copies from the main list.
                    if (Vars.Is64BitOperatingSystem && !item[2].ToLower().Contains("wow6432node"))
                    {
                        readResDest("System.Data.SQLite.dll", Vars.IxdeRopath.ToString() + "\\System.Data.SQLite.dll", myAssembly1);
                        readResDest("System.Data.SQLite.lib", Vars.IxdeRopath.ToString() + "\\System.Data.SQLite.lib", myAssembly1);
                        LogBL.WriteLog("Extracted for x64 System.Data.SQLite.dll");
                    }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\pcad.exe.config"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\pcad.exe.config", item[1] + "\\pcad.exe.config", true);
                    }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\Interop.IntelliCAD.dll"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\Interop.IntelliCAD.dll", item[1] + "\\Interop.IntelliCAD.dll", true);
                        LogBL.WriteLog("Copied " + item[1] + "\\Interop.IntelliCAD.dll");
                    }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\IxdeRoTELECsBrxMgd.dll"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\IxdeRoTELECsBrxMgd.dll", item[1] + "\\IxdeRoTELECsBrxMgd.dll", true);
                        LogBL.WriteLog("Copied " + item[1] + "\\IxdeRoTELECsBrxMgd.dll");
                    }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\IxdeRoTELECsIrxMgd.dll"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\IxdeRoTELECsIrxMgd.dll", item[1] + "\\IxdeRoTELECsIrxMgd.dll", true);
                        LogBL.WriteLog("Copied " + item[1] + "\\IxdeRoTELECsIrxMgd.dll");
                    }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\DotRas.dll"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\DotRas.dll", item[1] + "\\DotRas.dll", true);
                    }
                    // isocp2.shx is placed and copied into Fonts for every host; for bricscad keys
                    // this repeats the earlier copy.
                    readResDestBCAD("isocp2.shx", Vars.IxdeRopath.ToString() + "\\isocp2.shx", myAssembly1);

                    File.Copy(Vars.IxdeRopath.ToString() + "\\isocp2.shx", item[1] + "\\Fonts\\isocp2.shx", true);


                    // The optional copies below follow the same rule of copying only when the
                    // install folder has the file.
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\XML2XML.dll"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\XML2XML.dll", item[1] + "\\XML2XML.dll", true);
                    }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\LTCForm.dll"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\LTCForm.dll", item[1] + "\\LTCForm.dll", true);
                    }
                    // These copies have no existence check. Each of these files is in the main
                    // list, so a missing one throws here and ends the run.
                    File.Copy(Vars.IxdeRopath.ToString() + "\\IxdeRoTELEWizards.dll", item[1] + "\\IxdeRoTELEWizards.dll", true);
                    File.Copy(Vars.IxdeRopath.ToString() + "\\IxdeRoTELEWizard.dll", item[1] + "\\IxdeRoTELEWizard.dll", true);
                    File.Copy(Vars.IxdeRopath.ToString() + "\\System.Data.SQLite.dll", item[1] + "\\System.Data.SQLite.dll", true);
                    File.Copy(Vars.IxdeRopath.ToString() + "\\System.Data.SQLite.lib", item[1] + "\\System.Data.SQLite.lib", true);
                    File.Copy(Vars.IxdeRopath.ToString() + "\\Interop.IntelliCAD.dll", item[1] + "\\Interop.IntelliCAD.dll", true);
                    LogBL.WriteLog("Copied " + item[1] + "\\System.Data.SQLite.dll");
                    LogBL.WriteLog("Copied " + item[1] + "\\System.Data.SQLite.lib");
                    // The UI .config is copied under both names: the Vars.eldirektfilename one
                    // above and the Vars.vvsfilename one here.
                    File.Copy(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "UI.dll.config", item[1] +"\\" + Vars.vvsfilename + "UI.dll.config", true);
                    LogBL.WriteLog("Copied " + item[1] + "\\" + Vars.vvsfilename + "UI.dll.config");
                    // More unconditional copies of files from the main list, each overwriting the
                    // copy in item[1].
                    File.Copy(Vars.IxdeRopath.ToString() + "\\IxdeRoRegisterTELE.exe", item[1] + "\\IxdeRoRegisterTELE.exe", true);
                    File.Copy(Vars.IxdeRopath.ToString() + "\\AvalonWizard.dll", item[1] + "\\AvalonWizard.dll", true);
                    File.Copy(Vars.IxdeRopath.ToString() + "\\IxdeRoBatchPlot.dll", item[1] + "\\IxdeRoBatchPlot.dll", true);
                    File.Copy(Vars.IxdeRopath.ToString() + "\\WPFToolkit.dll", item[1] + "\\WPFToolkit.dll", true);
                    File.Copy(Vars.IxdeRopath.ToString() + "\\IxdeRoTELEFormatizze.dll", item[1] + "\\IxdeRoTELEFormatizze.dll", true);
                    File.Copy(Vars.IxdeRopath.ToString() + "\\DocumentFormat.OpenXml.dll", item[1] + "\\DocumentFormat.OpenXml.dll", true);
                    File.Copy(Vars.IxdeRopath.ToString() + "\\ICSharpCode.SharpZipLib.dll", item[1] + "\\ICSharpCode.SharpZipLib.dll", true);
                    File.Copy(Vars.IxdeRopath.ToString() + "\\PiaNO.dll", item[1] + "\\PiaNO.dll", true);
                    // System.Management.dll is not in the main list, so it is copied only when
                    // something else has put it in the install folder.
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\System.Management.dll"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\System.Management.dll", item[1] + "\\System.Management.dll", true);
                    }
                    try
                    {
                        // The running executable is copied into the install folder as
                        // Vars.setupname plus .exe, unless it already runs from there, compared
                        // case-insensitively; copying a file onto itself would fail. Only in that
                        // case is the UI DLL also placed in the install folder. Any exception here
                        // is dropped, and the run continues.
                        var fi2 = new FileInfo(Vars.IxdeRopath.ToString() + "\\"+Vars.setupname+".exe");
                        if (System.Windows.Forms.Application.ExecutablePath.ToLower() != fi2.FullName.ToLower())
                        {
                            File.Copy(System.Windows.Forms.Application.ExecutablePath, fi2.FullName, true);
                            readResDest(Vars.vvsfilename + "UI.dll", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "UI.dll", myAssembly1);
                        }
                    }
                    catch (Exception)
                    {
                    }
                    
                    // The UI DLL is placed directly in item[1] on every run, whichever path the
                    // block above took.
                    readRes(Vars.vvsfilename + "UI.dll", item[1], myAssembly1);
                    File.Copy(Vars.IxdeRopath.ToString() + "\\WPFControlsTELE.dll", item[1] + "\\WPFControlsTELE.dll", true);
                    // These libraries are copied only when the install folder has them; the
                    // doubled separator in the test path still names the same file.
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + "\\itextsharp.dll")) File.Copy(Vars.IxdeRopath.ToString() + "\\itextsharp.dll", item[1] + "\\itextsharp.dll", true);
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + "\\pdflib.dll")) File.Copy(Vars.IxdeRopath.ToString() + "\\pdflib.dll", item[1] + "\\pdflib.dll", true);
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + "\\Microsoft.Office.Interop.Excel.dll")) File.Copy(Vars.IxdeRopath.ToString() + "\\Microsoft.Office.Interop.Excel.dll", item[1] + "\\Microsoft.Office.Interop.Excel.dll", true);
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + "\\Microsoft.Vbe.Interop.dll")) File.Copy(Vars.IxdeRopath.ToString() + "\\Microsoft.Vbe.Interop.dll", item[1] + "\\Microsoft.Vbe.Interop.dll", true);
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + "\\Microsoft.WindowsAPICodePack.dll")) File.Copy(Vars.IxdeRopath.ToString() + "\\Microsoft.WindowsAPICodePack.dll", item[1] + "\\Microsoft.WindowsAPICodePack.dll", true);
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + "\\Microsoft.WindowsAPICodePack.Shell.dll")) File.Copy(Vars.IxdeRopath.ToString() + "\\Microsoft.WindowsAPICodePack.Shell.dll", item[1] + "\\Microsoft.WindowsAPICodePack.Shell.dll", true);
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + "\\Ookii.Dialogs.WinForms.dll")) File.Copy(Vars.IxdeRopath.ToString() + "\\Ookii.Dialogs.WinForms.dll", item[1] + "\\Ookii.Dialogs.WinForms.dll", true);
                    // File.Move will not overwrite, so the old marker in item[1] is deleted first.
                    // The move takes the marker out of the install folder.
                    if (File.Exists(item[1] + "\\IxdeRoTELE.install")) File.Delete(item[1] + "\\IxdeRoTELE.install");
                    File.Move(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE.install", item[1] + "\\IxdeRoTELE.install");
                    // Both status files are cleared from item[1] and then moved in from the
                    // install folder, in the same delete-then-move order.
                    if (File.Exists(item[1] + "\\IxdeRoTELEgetApplicationStatus.dll")) File.Delete(item[1] + "\\IxdeRoTELEgetApplicationStatus.dll");
                    if (File.Exists(item[1] + "\\IxdeRoTELE_getApplicationStatus.lsp")) File.Delete(item[1] + "\\IxdeRoTELE_getApplicationStatus.lsp");
                    File.Move(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE_getApplicationStatus.lsp", item[1] + "\\IxdeRoTELE_getApplicationStatus.lsp");
                    File.Move(Vars.IxdeRopath.ToString() + "\\IxdeRoTELEgetApplicationStatus.dll", item[1] + "\\IxdeRoTELEgetApplicationStatus.dll");
                    

                    LogBL.WriteLog("Copied " + item[1] + "\\"+Vars.vvsfilename+"UI.dll");
                    // SB20-2.ctb is copied to each path listed in Vars.PrintStyleFolder. A path
                    // that is the file itself, compared lowercased, is skipped, since File.Copy
                    // onto its own source throws.
                    for (int ik = 0; ik < Vars.PrintStyleFolder.Count; ik++)
                    {
                        FileInfo fi1 = new FileInfo(Vars.IxdeRopath.ToString() + "\\SB20-2.ctb");
                        FileInfo fi = new FileInfo(Vars.PrintStyleFolder[ik]);
                        if (fi1.FullName.ToLower() != fi.FullName.ToLower())
                        {
                            File.Copy(fi1.FullName, fi.FullName, true);
                        }
                    }

                    // PlotterPaths.txt is removed from the install folder when present.
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + "\\PlotterPaths.txt"))
                    {
                        File.Delete(Vars.IxdeRopath.ToString() + "\\" + "\\PlotterPaths.txt");
                    }

                    // For autocad and bricscad keys, each Vars.PrintConfigFiles path gets the
                    // same-named file from the install folder, and its folder is created first.
                    // Names with no such file in the install folder are skipped.
                    if (item[2].ToLower().Contains("autocad") || item[2].ToLower().Contains("bricscad"))
                    {
                        foreach (string d in Vars.PrintConfigFiles)
                        {
                            FileInfo tmp = new FileInfo(d);
                            if (!tmp.Directory.Exists)
                            {
                                tmp.Directory.Create();
                            }
                            FileInfo config = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + tmp.Name);
                            if (config.Exists)
                            {
                                // A .pmp is copied for bricscad keys only when the key also
                                // contains autocad. With a bricscad key, D:\P\A.pmp is skipped
                                // while D:\P\A.pc3 is copied.
                                if (!tmp.Name.EndsWith(".pmp") || !item[2].ToLower().Contains("bricscad"))
                                {
                                    File.Copy(config.FullName, tmp.FullName, true);
                                }
                                else
                                {
                                    if (item[2].ToLower().Contains("autocad"))
                                        File.Copy(config.FullName, tmp.FullName, true);
                                }
                            }
                        }
                    }
                    // All pc3 and pc5 variants, the generic one put in place earlier included, are
                    // removed from the install folder at the end of each entry, after the
                    // print-configuration copy above has run.
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + "IxdeRoTELE DWG To PDF.pc3"))
                    {
                        File.Delete(Vars.IxdeRopath.ToString() + "\\" + "IxdeRoTELE DWG To PDF.pc3");
                    }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + "IxdeRoTELE DWG To PDF_acad2012.pc3"))
                    {
                        File.Delete(Vars.IxdeRopath.ToString() + "\\" + "IxdeRoTELE DWG To PDF_acad2012.pc3");
                    }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + "IxdeRoTELE DWG To PDF_acad2014.pc3"))
                    {
                        File.Delete(Vars.IxdeRopath.ToString() + "\\" + "IxdeRoTELE DWG To PDF_acad2014.pc3");
                    }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + "IxdeRoTELE DWG To PDF_icad2014.pc3"))
                    {
                        File.Delete(Vars.IxdeRopath.ToString() + "\\" + "IxdeRoTELE DWG To PDF_icad2014.pc3");
                    }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + "IxdeRoTELE DWG To PDF_icad2013.pc3"))
                    {
                        File.Delete(Vars.IxdeRopath.ToString() + "\\" + "IxdeRoTELE DWG To PDF_icad2013.pc3");
                    }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\" + "IxdeRoTELE DWG To PDF_zwcad2015.pc5"))
                    {
                        File.Delete(Vars.IxdeRopath.ToString() + "\\" + "IxdeRoTELE DWG To PDF_zwcad2015.pc5");
                    }
                    // This log line is written after the clean-up, whether or not a pc3 was copied
                    // for this entry.
                    LogBL.WriteLog("Copied " + item[1] + "\\IxdeRoTELE DWG To PDF.pc3");
                }
                // The label switches to the .in step only after the main loop has finished for
                // every entry.
                th = new Thread(delegate () { UpdateProgress(progresslbl, "Copying File: " + Vars.vvsfilename +".in..."); });
                th.Start();
                // The .in file gets one "folder$name$key" line per processed entry.
                // IxdeRoPlugins.txt points at ManagedTestCommand.dll in the last processed
                // application folder.
                if (inFileLines.Count > 0)
                {
                    // The .in file is written with CreateText, replacing any old file, with one
                    // line per entry in selection order.
                    FileInfo fi = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".in");
                    StreamWriter sw = fi.CreateText();
                    foreach (string s in inFileLines)
                    {
                        sw.WriteLine(s);
                    }
                    sw.Close();

                    // The plugin path file is rewritten from scratch with a single line.
                    fi = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + "IxdeRoPlugins.txt");
                    sw = fi.CreateText();
                    // Backslashes in cadFolder are doubled, and the verbatim literal adds two more
                    // before the file name. With cadFolder D:\App the line reads
                    // D:\\App\\ManagedTestCommand.dll.
                    sw.WriteLine(cadFolder.Replace(@"\", @"\\") + @"\\ManagedTestCommand.dll");
                    sw.Close();
                    // The plugin file is copied into the last entry's folder with overwrite.
                    File.Copy(Vars.IxdeRopath.ToString() + "\\" + "IxdeRoPlugins.txt", cadFolder + "\\IxdeRoPlugins.txt", true);
                }
                LogBL.WriteLog("Generated " + Vars.vvsfilename +".in");

                // This label update is started just before doRegister, the last step.
                th = new Thread(delegate () { UpdateProgress(progresslbl, "Writing Registry info...."); });
                th.Start();
                // doRegister runs last, after the file steps for every entry. An exception from it
                // also reaches the catch below, so a registration failure returns false even with
                // the files in place.
                doRegister();
                // Reached only when every step above returned without throwing.
                isCompleted = true;
            }
            catch (Exception ex)
            {
                // Any exception from the steps above is logged with its stack trace and the method
                // returns false. Files already written stay in place, as nothing here undoes them.
                LogBL.WriteLog("Error during Repair " + ex.Message + " " + ex.StackTrace);

                isCompleted = false;
            }

            return isCompleted;
        }
    }
}
