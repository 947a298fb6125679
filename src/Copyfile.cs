using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml;
using Microsoft.Win32;

namespace RalviNix
{
    public partial class Copyfile
    {
        public bool copy(UI_Progress uiprogress, Dispatcher _dispatcher)
        {
            try
            {
                dispatcher = _dispatcher;
                Regfun regfun = new Regfun();
                // The print configuration list starts empty each call. The copy loop near the end
                // reads it, so it is expected to be filled by code run during this call.
                Vars.PrintConfigFiles = new List<string>();
                foreach (int itemIndex in Vars.checkedIndex)
                {
                    string[] checkedIndexItem = (string[])Vars.acadList[itemIndex];
                    Vars.InstalledProductName = checkedIndexItem[0];
                }

                // Customisation files are removed before extraction, so the menus written later
                // are loaded fresh.
                deleteCUI();

                var uithread = new System.Threading.Thread((() =>
                {
                    UpdateProgress(uiprogress.lbl_Progress, "Installerar...");
                }));
                uithread.Start();

                var uithread1 = new System.Threading.Thread((() =>
                {
                    UpdateProgress(uiprogress.lbl_Header, "Installerar " + Vars.vvscaption + " för " + Vars.InstalledProductName + "...");
                }));
                uithread1.Start();


                // A failure to create the add-on folder usually means missing rights. The user is
                // told and the method returns false before anything is extracted.
                if (!Directory.Exists(Vars.IxdeRopath))
                {
                    try
                    {
                        Directory.CreateDirectory(Vars.IxdeRopath);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                        return false;
                    }
                }
                // Directory creation alone does not guarantee use, so folderControl decides. If it
                // fails, the process ends outright instead of returning false.
                if (!folderControl(Vars.IxdeRopath))
                {
                    MessageBox.Show("Error: Unable to Create " + Vars.IxdeRopath.ToString() + " Folder", Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                    Environment.Exit(1);
                }
                Class.LogBL.WriteLog("Installerar...");
                Vars.meupaths = new List<string>();
                string[] Files = { "IxdeRoTELE_symbols.lsp", "MoreContent.html", "image001.jpg", "IxdeRoTELE_Startup.exe", 
                    "IxdeRoTELE_getApplicationStatus.lsp", "TELEToolbar.scr"
                    , "ICSharpCode.SharpZipLib.dll", "PiaNO.dll", "APPARATLISTA.xlsm", "STYCKLISTA.xlsm", "DocumentFormat.OpenXml.dll",
                    "Microsoft.Office.Interop.Excel.dll", "Microsoft.Vbe.Interop.dll",
                    "Microsoft.WindowsAPICodePack.dll", "Microsoft.WindowsAPICodePack.Shell.dll",
                    "Ookii.Dialogs.WinForms.dll",
                    "IxdeRo_SB20-2.dwt", "SB20-2.ctb", "Namnruta_BEAst.dwg",
                    "IxdeRo_BEAst.dwt", "IxdeRo MEGA PDF_Template.dwt", "ANDRTXT.dwg", "Sammanfoga-LtC.xlsx", "IxdeRologo.dwg",
                "LTCForm.dll", "IxdeRoTELE.chk", "IxdeRoTELE.install", "IxdeRoTELEFormatizze.dll",
                "WPFToolkit.dll", "AvalonWizard.dll" , "IxdeRoBatchPlot.dll", "IxdeRo.dwt", "IxdeRo ORSR.dwt",  
                "IxdeRo_TELE_Manual.pdf", "IXDERO_LICENSAVTAL_AVSEENDE_PROGRAMVARA.pdf", "tiutility.dll", "teled.dcl", 
                "BH90-TELE.layer",
                "BSAB96-TELE.layer", "DASHEDFL.lin", Vars.eldirektfilename + ".dll", Vars.eldirektfilename + ".lsp", Vars.eldirektfilename + ".fas",
                Vars.eldirektfilename + ".mnu", Vars.eldirektfilename + "_icad.mnu",  Vars.eldirektfilename + "UI.dll.config", Vars.eldirektfilename + ".config",  "TELECustomSettings.config",  
                "IxdeRoTELEWizards.dll", "IxdeRoTELEWizard.dll", "IxdeRoTELE_icon.mnu","ticondlg.dll", "slides.xml", "slidestg.xml",
                "ixdero.ico", "IxdeRoTELE.ico", "IxdeRoTELE.cui", 
                "properties.config", "cproperties.config","uninst.isu", "IxdeRoRegisterTELE.exe", "System.Data.SQLite.dll","System.Data.SQLite.lib", "Interop.IntelliCAD.dll", 
                "SLBTELE.slb", "TELESLB.slb", "TD320EL.dwg", "TD320EP.dwg",
                "TDSP1020.dwg", "Plint10KlS.dwg", "Plint10KlS1.dwg", "Plint10ParS.dwg", "Plint10ParS1.dwg", 
                "Plint20KlS.dwg", "Plint20KlS1.dwg", "A0.dwg", "A1L.dwg",
                 "A1LL.dwg", "A2L.dwg", "A2LL.dwg", "A3L.dwg", "A3LL.dwg", "A3S.dwg", "A3XL.dwg", "A4L.dwg", "A4S.dwg",
                  "TDPK12ABFB.dwg", "TDPK12FB.dwg", "TDPK24ABFB.dwg", "TDPK24FB.dwg", "TDPK248P.dwg", "TDPK488P.dwg", "TDPK1201FB.dwg", "TDPK4801FB.dwg",
                 "TDPK50p.dwg", "BLANKETT183.dwg", "BLANKETT2A3.dwg", "BLANKETT2A3GS.dwg", "BLANKETT3A3.dwg", "BLANKETTA3L.dwg", "BLANKETTA4L.dwg",
                 "BLANKETTA4S.dwg", "BLANKETT1.dwg", "BLANKETT10.dwg", "BLANKETT11.dwg", "BLANKETT12.dwg", "BLANKETT13.dwg", "BLANKETT1312ABF.dwg", "BLANKETT1324ABF.dwg",
                 "BLANKETT1324F.dwg", "BLANKETT1348F.dwg", "BLANKETT1348K.dwg", "BLANKETT1350T.dwg", "BLANKETT14.dwg", "BLANKETT14GS.dwg", "BLANKETT15.dwg", "BLANKETT16.dwg",
                 "BLANKETT17.dwg", "BLANKETT18.dwg", "BLANKETT19.dwg", "BLANKETT19GS.dwg", "BLANKETT2.dwg", "BLANKETT20.dwg", "BLANKETT21.dwg", "BLANKETT22.dwg", "BLANKETT2GS.dwg",
                 "BLANKETT3.dwg", "BLANKETT4.dwg", "BLANKETT5.dwg", "BLANKETT5GS.dwg", "BLANKETT6.dwg", "BLANKETT619.dwg", "BLANKETT6GS.dwg", "BLANKETT6GSX.dwg", "BLANKETT7.dwg",
                 "BLANKETT7GS.dwg", "BLANKETT8.dwg", "BLANKETT9.dwg", "BLANKETT15B.dwg", "BLANKETT25.dwg", "BLANKETT25GS.dwg", "BLANKETT30.dwg", "BLANKETT31.dwg", "BLANKETT32.dwg",
                 "BLANKETT33.dwg", "BLANKETT34.dwg", "BLANKETT10GS.dwg", "BLANKETT11GS.dwg", "BLANKETT121.dwg", "BLANKETT121GS.dwg", "BLANKETT122.dwg",
                "BLANKETT122GS.dwg", "BLANKETT12GS.dwg", "BLANKETT1312ABFGS.dwg", "BLANKETT1324ABFGS.dwg", "BLANKETT1324FGS.dwg", "BLANKETT1348FGS.dwg", "BLANKETT1348KGS.dwg",
                 "BLANKETT1350TGS.dwg", "BLANKETT13GS.dwg", "BLANKETT9GS.dwg", "Block-01-25.dwg", "CD150.dwg", "CD1100.dwg", "CD1200.dwg", "CD1400.dwg", "CDN1.dwg", "CDN2.dwg",
                 "CDN3.dwg", "CDN4.dwg", "CDN5.dwg", "CDN6.dwg", "CDRHA11.dwg", "CDRHA12.dwg", "CDRHA13.dwg", "CDRHA3.dwg", "CDRHA4.dwg", "Plint10Kl.dwg", "Plint10Par.dwg",
                 "Plint20Kl.dwg", "REF1.dwg", "REF2.dwg", "REF3.dwg", "REF4.dwg", "REF5.dwg", "REF6.dwg", "REF7.dwg", "revpil.dwg", "Ritram A3L.dwg", "Ritram A4L.dwg",
                 "Ritram A4S.dwg", "Ritram_A3L.dwg", "Ritram_A4L.dwg", "Ritram_A4S.dwg", "Ritram_A4S2.dwg", "TD646-100.dwg", "TD-600-001.dwg", "TD-600-001E.dwg", "TD-600-002.dwg",
                 "TD-600-003.dwg", "TD-600-006.dwg", "TD-600-007.dwg", "TD-600T-001.dwg", "TD-600T-002.dwg", "TD-600T-002R.dwg", "TD-600T-003.dwg", "TD-600T-003R.dwg",
                 "TD-600T-006.dwg", "TD-643-001.dwg", "TD-643-001V.dwg", "TD-643-006.dwg", "TD-643-006V.dwg", "TD-643-008.dwg", "TD-643-008V.dwg", "TD-643-010.dwg",
                 "TD-643-010V.dwg", "TD-643-011.dwg", "TD-643-012.dwg", "TD-643-082.dwg", "TD-643-083.dwg", "TD-643-084.dwg", "TD-643-085.dwg", "TD-643-086.dwg",
                 "TD-643-087.dwg", "TD-643-088.dwg", "TD-643-089.dwg", "TD-643-090.dwg", "TD-643-091.dwg", "TD-646-016.dwg", "TD-646-017.dwg", "TD001.dwg", "TD002.dwg",
                 "TD003.dwg", "TD004.dwg", "TD005.dwg", "TD006.dwg", "TD008.dwg", "TD009.dwg", "TD012.dwg", "TD013.dwg", "TD016.dwg", "TD017.dwg", "TD019.dwg", "TD020.dwg",
                 "TD022.dwg", "TD023.dwg", "TD025.dwg", "TD026.dwg", "TD028.dwg", "TD029.dwg", "TD031.dwg", "TD034.dwg", "TD035.dwg", "TD037.dwg", "TD038.dwg", "TD041.dwg",
                 "TD042.dwg", "TD044.dwg", "TD045.dwg", "TD048.dwg", "TD051.dwg", "TD052.dwg", "TD053.dwg", "TD056.dwg", "TD059.dwg", "TD060.dwg", "TD062.dwg", "TD063.dwg",
                 "TD064.dwg", "TD065.dwg", "TD065B.dwg", "TD067.dwg", "TD069.dwg", "TD071.dwg", "TD072.dwg", "TD073.dwg", "TD075.dwg", "TD077.dwg", "TD078.dwg", "TD079.dwg",
                 "TD080.dwg", "TD081.dwg", "TD082.dwg", "TD083.dwg", "TD084.dwg", "TD085.dwg", "TD086.dwg", "TD087.dwg", "TD088.dwg", "TD089.dwg", "TD08d.dwg", "TD090.dwg",
                 "TD091.dwg", "TD0911.dwg", "TD092.dwg", "TD093.dwg", "TD094.dwg", "TD097.dwg", "TD102.dwg", "TD104.dwg", "TD105.dwg", "TD106.dwg", "TD107.dwg", "TD108.dwg",
                 "TD109.dwg", "TD110.dwg", "TD111.dwg", "TD112.dwg", "TD114.dwg", "TD115.dwg", "TD116.dwg", "TD117.dwg", "TD118.dwg", "TD122.dwg", "TD123.dwg", "TD124.dwg",
                 "TD125.dwg", "TD126.dwg", "TD127.dwg", "TD128.dwg", "TD129.dwg", "TD12d.dwg", "TD131.dwg", "TD132.dwg", "TD136.dwg", "TD143.dwg", "TD148.dwg", "TD150.dwg",
                 "TD153.dwg", "TD154.dwg", "TD163.dwg", "TD165.dwg", "TD166.dwg", "TD167.dwg", "TD168.dwg", "TD169.dwg", "TD16d.dwg", "TD170.dwg", "TD171.dwg", "TD172.dwg",
                 "TD173.dwg", "TD174.dwg", "TD175.dwg", "TD176.dwg", "TD177.dwg", "TD178.dwg", "TD179.dwg", "TD180.dwg", "TD182.dwg", "TD183.dwg", "TD186.dwg", "TD188.dwg",
                 "TD189.dwg", "TD192.dwg", "TD193.dwg", "TD196.dwg", "TD198.dwg", "TD199.dwg", "TD200.dwg", "TD201.dwg", "TD204.dwg", "TD205.dwg", "TD206.dwg", "TD208.dwg",
                 "TD209.dwg", "TD210.dwg", "TD211.dwg", "TD212.dwg", "TD213.dwg", "TD214.dwg", "TD215.dwg", "TD216.dwg", "TD217.dwg", "TD218.dwg", "TD219.dwg", "TD220.dwg",
                 "TD221.dwg", "TD222.dwg", "TD223.dwg", "TD225.dwg", "TD226.dwg", "TD228.dwg", "TD229.dwg", "TD231.dwg", "TD232.dwg", "TD233.dwg", "TD238.dwg", "TD244.dwg",
                 "TD245.dwg", "TD246.dwg", "TD247.dwg", "TD24d.dwg", "TD254.dwg", "TD255.dwg", "TD258.dwg", "TD258o.dwg", "TD259.dwg", "TD259o.dwg", "TD260.dwg", "TD261.dwg",
                 "TD262.dwg", "TD263.dwg", "TD264.dwg", "TD265.dwg", "TD266.dwg", "TD267.dwg", "TD268.dwg", "TD269.dwg", "TD270.dwg", "TD273.dwg", "TD274.dwg", "TD275.dwg",
                 "TD277.dwg", "TD278.dwg", "TD279.dwg", "TD280.dwg", "TD281.dwg", "TD283.dwg", "TD285.dwg", "TD286.dwg", "TD287.dwg", "TD288.dwg", "TD289.dwg", "TD290.dwg",
                 "TD291.dwg", "TD292.dwg", "TD293.dwg", "TD294.dwg", "TD295.dwg", "TD296.dwg", "TD297.dwg", "TD-643-002.dwg", "TD-643-007.dwg", "TD302.dwg", "TD304.dwg",
                 "TD305.dwg", "TD306.dwg", "TD315.dwg", "TD316.dwg", "TD317.dwg", "TD318.dwg", "TD319.dwg", "TD320.dwg", "TD320E.dwg", "TD320ET.dwg", "TD320M.dwg", "TD320H.dwg", "TD321.dwg", "TD322.dwg",
                 "TD323.dwg", "TD48d.dwg", "TD482d.dwg", "TDEKB.dwg", "TDEKBG.dwg", "TDFB12.dwg", "TDFB24.dwg",
                 "TDFL001.dwg", "TDFL002.dwg", "TDFL003.dwg", "TDFL004.dwg", "TDFL005.dwg", "TDFL006.dwg", "TDFL007.dwg", "TDFL008.dwg", "TDG010001.dwg", "TDG010002.dwg",
                 "TDG010003.dwg", "TDG010004.dwg", "TDG010005.dwg", "TDG010006.dwg", "TDG010007.dwg", "TDG010008.dwg", "TDG010009.dwg", "TDG010010.dwg", "TDG010011.dwg",
                 "TDG010012.dwg", "TDG010013.dwg", "TDG010014.dwg", "TDG010015.dwg", "TDG010016.dwg", "TDG010017.dwg", "TDG010018.dwg", "TDG010019.dwg", "TDG010020.dwg",
                 "TDG010021.dwg", "TDG010022.dwg", "TDG010023.dwg", "TDG010024.dwg", "TDG010025.dwg", "TDG010026.dwg", "TDG010027.dwg", "TDG010028.dwg", "TDG010029.dwg",
                 "TDG010030.dwg", "TDG010031.dwg", "TDG010032.dwg", "TDG010033.dwg", "TDG010034.dwg", "TDG010035.dwg", "TDG010036.dwg", "TDG011001.dwg", "TDG011002.dwg",
                 "TDG011003.dwg", "TDG011004.dwg", "TDG011005.dwg", "TDG011006.dwg", "TDG011007.dwg", "TDG011008.dwg", "TDG011009.dwg", "TDG012001.dwg", "TDG012002.dwg",
                 "TDG012003.dwg", "TDG012004.dwg", "TDG012005.dwg", "TDG012006.dwg", "TDG012007.dwg", "TDG012008.dwg", "TDG012009.dwg", "TDG012010.dwg", "TDG012011.dwg",
                 "TDG013002.dwg", "TDG013003.dwg", "TDG013004.dwg", "TDG013005.dwg", "TDG013006.dwg", "TDG013007.dwg", "TDG013008.dwg", "TDG013009.dwg", "TDG013010.dwg",
                 "TDG013011.dwg", "TDG013012.dwg", "TDG013013.dwg", "TDG013014.dwg", "TDG013015.dwg", "TDG013016.dwg", "TDG013017.dwg", "TDG013018.dwg", "TDG013019.dwg",
                 "TDG013020.dwg", "TDG013021.dwg", "TDG014001.dwg", "TDG014002.dwg", "TDG014003.dwg", "TDG014004.dwg", "TDG014005.dwg", "TDG014006.dwg", "TDG014008.dwg",
                 "TDG014009.dwg", "TDG014010.dwg", "TDG014011.dwg", "TDG014012.dwg", "TDG015001.dwg", "TDG015002.dwg", "TDG015003.dwg", "TDG015004.dwg", "TDG015005.dwg",
                 "TDG015006.dwg", "TDG015007.dwg", "TDG015008.dwg", "TDG016001.dwg", "TDG016002.dwg", "TDG016003.dwg", "TDG016004.dwg", "TDG016005.dwg", "TDG016006.dwg",
                 "TDG017001.dwg", "TDG017002.dwg", "TDG017003.dwg", "TDG017004.dwg", "TDG017005.dwg", "TDG017006.dwg", "TDG017007.dwg", "TDG017008.dwg", "TDG017009.dwg",
                 "TDG017010.dwg", "TDG017011.dwg", "TDG017012.dwg", "TDG017013.dwg", "TDG017014.dwg", "TDG017015.dwg", "TDG017016.dwg", "TDG017017.dwg", "TDG017018.dwg",
                 "TDG017019.dwg", "TDG017020.dwg", "TDG017021.dwg", "TDG017022.dwg", "TDG017023.dwg", "TDG017024.dwg", "TDG018001.dwg", "TDG018002.dwg", "TDG018003.dwg",
                 "TDG018004.dwg", "TDG018005.dwg", "TDG018006.dwg", "TDG018007.dwg", "TDG018008.dwg", "TDG018009.dwg", "TDG018010.dwg", "TDG018011.dwg", "TDG018012.dwg",
                 "TDG018013.dwg", "TDG018014.dwg", "TDG04001.dwg", "TDG04002.dwg", "TDG04003.dwg", "TDG04004.dwg", "TDG04005.dwg", "TDG04006.dwg", "TDG04007.dwg", "TDG05001.dwg",
                 "TDG05002.dwg", "TDG05003.dwg", "TDG05004.dwg", "TDG05005.dwg", "TDG05006.dwg", "TDG05007.dwg", "TDG05008.dwg", "TDG05009.dwg", "TDG06001.dwg", "TDG06002.dwg",
                 "TDG06003.dwg", "TDG06004.dwg", "TDG06005.dwg", "TDG06006.dwg", "TDG06007.dwg", "TDG06008.dwg", "TDG06009.dwg", "TDG06010.dwg", "TDG06011.dwg", "TDG06012.dwg",
                 "TDG07001.dwg", "TDG07002.dwg", "TDG07003.dwg", "TDG07004.dwg", "TDG07005.dwg", "TDG07006.dwg", "TDG07009.dwg", "TDG08001.dwg", "TDG08002.dwg", "TDG08003.dwg",
                 "TDG08004.dwg", "TDG08005.dwg", "TDG08006.dwg", "TDG08007.dwg", "TDG08008.dwg", "TDG08009.dwg", "TDG08010.dwg", "TDG08011.dwg", "TDG08012.dwg", "TDG08013.dwg",
                 "TDG08014.dwg", "TDG08015.dwg", "TDG08016.dwg", "TDG08017.dwg", "TDG08018.dwg", "TDG08019.dwg", "TDG08020.dwg", "TDG08021.dwg", "TDG08022.dwg", "TDG08023.dwg",
                 "TDG08024.dwg", "TDG09001.dwg", "TDG09002.dwg", "TDG09003.dwg", "TDG09004.dwg", "TDG09005.dwg", "TDG09006.dwg", "TDG09007.dwg", "TDG09008.dwg", "TDG09009.dwg",
                 "TDG09010.dwg", "TDG09011.dwg", "TDG09012.dwg", "TDG09013.dwg", "TDG09014.dwg", "TDG09015.dwg", "TDG09016.dwg", "TDG09017.dwg", "TDG09018.dwg", "TDG09019.dwg",
                 "TDG09020.dwg", "TDG09021.dwg", "TDG09022.dwg", "TDG09023.dwg", "TDG09024.dwg", "TDG09025.dwg", "TDG09026.dwg", "TDG09027.dwg", "TDG09028.dwg", "TDG09029.dwg",
                 "TDG09030.dwg", "TDG09031.dwg", "TDG09032.dwg", "TDG09033.dwg", "TDG09034.dwg", "TDG09035.dwg", "TDG09036.dwg", "TDG09037.dwg", "TDG09038.dwg", "TDG09039.dwg",
                 "TDG09040.dwg", "TDG09041.dwg", "TDG09042.dwg", "TDG09043.dwg", "TDG09044.dwg", "TDG09045.dwg", "TDG09046.dwg", "TDG09047.dwg", "TDG09048.dwg", "TDG09053.dwg",
                 "TDGPIL.dwg", "TDGRA.dwg", "TD320U4.dwg", "TD320U6.dwg", "TD1010p.dwg", "TD1010pgs.dwg", "TD2010p.dwg", "TD2010pgs.dwg", "TDLine.dwg", "TDLT001.dwg", "TDLT002.dwg",
                 "TDLT003.dwg", "TDLT004.dwg", "TDRPIL.dwg", "TDS010001.dwg", "TDS010002.dwg", "TDS010003.dwg", "TDS010004.dwg", "TDS010005.dwg", "TDS010006.dwg", "TDS010007.dwg",
                 "TDS010008.dwg", "TDS010009.dwg", "TDS010010.dwg", "TDS010011.dwg", "TDS010012.dwg", "TDS010013.dwg", "TDS010014.dwg", "TDS010015.dwg", "TDS010016.dwg", "TDS010017.dwg",
                 "TDS010018.dwg", "TDS010019.dwg", "TDS010020.dwg", "TDS010021.dwg", "TDS010022.dwg", "TDS010023.dwg", "TDS010024.dwg", "TDS010025.dwg", "TDS010026.dwg", "TDS010027.dwg",
                 "TDS010028.dwg", "TDS010029.dwg", "TDS010030.dwg", "TDS010031.dwg", "TDS010032.dwg", "TDS010033.dwg", "TDS010034.dwg", "TDS010035.dwg", "TDS010036.dwg", "TDS011001.dwg",
                 "TDS011002.dwg", "TDS011003.dwg", "TDS011004.dwg", "TDS011005.dwg", "TDS011006.dwg", "TDS011007.dwg", "TDS011008.dwg", "TDS011009.dwg", "TDS012001.dwg", "TDS012002.dwg",
                 "TDS012003.dwg", "TDS012004.dwg", "TDS012005.dwg", "TDS012006.dwg", "TDS012007.dwg", "TDS012008.dwg", "TDS012009.dwg", "TDS012010.dwg", "TDS012011.dwg", "TDS013001.dwg",
                 "TDS013002.dwg", "TDS013003.dwg", "TDS013004.dwg", "TDS013005.dwg", "TDS013006.dwg", "TDS013007.dwg", "TDS013008.dwg", "TDS013009.dwg", "TDS013010.dwg", "TDS013011.dwg",
                 "TDS013012.dwg", "TDS013013.dwg", "TDS013014.dwg", "TDS013015.dwg", "TDS013016.dwg", "TDS013017.dwg", "TDS013018.dwg", "TDS013019.dwg", "TDS013020.dwg", "TDS013021.dwg",
                 "TDS014003.dwg", "TDS014004.dwg", "TDS014005.dwg", "TDS014006.dwg", "TDS014007.dwg", "TDS014008.dwg", "TDS014010.dwg", "TDS014011.dwg", "TDS015001.dwg", "TDS015002.dwg",
                 "TDS015003.dwg", "TDS015004.dwg", "TDS015005.dwg", "TDS015006.dwg", "TDS015007.dwg", "TDS015008.dwg", "TDS016001.dwg", "TDS016002.dwg", "TDS016003.dwg", "TDS016004.dwg",
                 "TDS016005.dwg", "TDS016006.dwg", "TDS017001.dwg", "TDS017002.dwg", "TDS017003.dwg", "TDS017004.dwg", "TDS017005.dwg", "TDS017006.dwg", "TDS017007.dwg", "TDS017008.dwg",
                 "TDS017009.dwg", "TDS017011.dwg", "TDS017012.dwg", "TDS017013.dwg", "TDS017014.dwg", "TDS017015.dwg", "TDS017016.dwg", "TDS017017.dwg", "TDS017018.dwg", "TDS017019.dwg",
                 "TDS017020.dwg", "TDS017021.dwg", "TDS017022.dwg", "TDS017023.dwg", "TDS017024.dwg", "TDS018001.dwg", "TDS018002.dwg", "TDS018003.dwg", "TDS018004.dwg", "TDS018005.dwg",
                 "TDS018006.dwg", "TDS018007.dwg", "TDS018008.dwg", "TDS018009.dwg", "TDS018010.dwg", "TDS018011.dwg", "TDS018012.dwg", "TDS018013.dwg", "TDS018014.dwg", "TDS04001.dwg",
                 "TDS04002.dwg", "TDS04003.dwg", "TDS04004.dwg", "TDS04005.dwg", "TDS04006.dwg", "TDS04007.dwg", "TDS05001.dwg", "TDS05002.dwg", "TDS05003.dwg", "TDS05004.dwg", "TDS05005.dwg",
                 "TDS05006.dwg", "TDS05007.dwg", "TDS05008.dwg", "TDS05009.dwg", "TDS06001.dwg", "TDS06002.dwg", "TDS06003.dwg", "TDS06004.dwg", "TDS06005.dwg", "TDS06006.dwg",
                 "TDS06007.dwg", "TDS06008.dwg", "TDS06009.dwg", "TDS06010.dwg", "TDS06011.dwg", "TDS06012.dwg", "TDS07001.dwg", "TDS07002.dwg", "TDS07003.dwg", "TDS07004.dwg",
                 "TDS07005.dwg", "TDS07006.dwg", "TDS07007.dwg", "TDS07008.dwg", "TDS08001.dwg", "TDS08002.dwg", "TDS08003.dwg", "TDS08004.dwg", "TDS08005.dwg", "TDS08006.dwg",
                 "TDS08007.dwg", "TDS08008.dwg", "TDS08009.dwg", "TDS08010.dwg", "TDS08011.dwg", "TDS08012.dwg", "TDS08013.dwg", "TDS08014.dwg", "TDS08015.dwg", "TDS08016.dwg",
                 "TDS08017.dwg", "TDS08018.dwg", "TDS08019.dwg", "TDS08020.dwg", "TDS08021.dwg", "TDS08022.dwg", "TDS08023.dwg", "TDS08024.dwg", "TDS09001.dwg", "TDS09002.dwg",
                 "TDS09004.dwg", "TDS09006.dwg", "TDS09008.dwg", "TDS09009.dwg", "TDS09010.dwg", "TDS09012.dwg", "TDS09013.dwg", "TDS09015.dwg", "TDS09016.dwg", "TDS09017.dwg",
                 "TDS09018.dwg", "TDS09019.dwg", "TDS09020.dwg", "TDS09022.dwg", "TDS09023.dwg", "TDS09024.dwg", "TDS09025.dwg", "TDS09026.dwg", "TDS09027.dwg", "TDS09034.dwg",
                 "TDS09035.dwg", "TDS09036.dwg", "TDS09037.dwg", "TDS09038.dwg", "TDS09039.dwg", "TDS09040.dwg", "TDS09041.dwg", "TDS09043.dwg", "TDS09046.dwg", "TDS09048.dwg",
                 "TDS09049.dwg", "TDS09050.dwg", "TDS09051.dwg", "TDS09052.dwg", "TDS09053.dwg", "TDSP10.dwg", "TDSP1010.dwg", "TDSP2010.dwg", "TDTELEP50.dwg", "TDSP2010GS.dwg", "TDSP1020GS.dwg", "TDSP1010GS.dwg",
                 "TD319GS.dwg", "TDFB48.dwg",  "TDF00301a10b.dwg", "TDF00301a10bG.dwg", "TDF0030120.dwg", "TDF0030120G.dwg",
                 "TDT600-WO.dwg", "TDTLED.dwg", "Teledirekt.dwg", "XML2XML.dll", "TD-620-080.dwg", "TD-620-081.dwg", "TD-620-082.dwg",
                 "TD-634-003g.dwg", "TD-634-004g.dwg", "TD-634-005g.dwg", "TD-634-006g.dwg", "TD-634-007g.dwg", "TD-634-008g.dwg", "TD-641-002.dwg", "TD-641-003.dwg", "TD-641-004.dwg", "TD-641-005.dwg",
                 "TD-641-006.dwg", "TD-641-007.dwg", "TD-641-008.dwg", "TD-641-009.dwg", "TD-641-010.dwg", "TD-641-011.dwg", "TD-641-012.dwg", "TD-641-013.dwg", "TD-641-022.dwg", "TD-641-023.dwg", "TD-641-024.dwg", "TD-641-025.dwg",
                 "TD-641-026.dwg", "TD-641-027.dwg", "TD-641-032.dwg", "TD-641-033.dwg", "TD-641-034.dwg", "TD-641-035.dwg", "TD-641-036.dwg", "TD-641-037.dwg", "TD-641-038.dwg", "TD-641-039.dwg", "TD-641-040.dwg", "TD-641-041.dwg",
                 "TD-641-042.dwg", "TD-641-043.dwg", "TD-641-044.dwg", "TD-641-045.dwg", "TD-643-093.dwg", "TD-643-094.dwg", "TD-643-095.dwg", "TD-643-096.dwg", "TD-643-097.dwg", "TD-644-002.dwg", "TD-644-003.dwg",
                 "TD-644-004.dwg", "TD-644-005.dwg", "TD-644-006.dwg", "TD-644-007.dwg", "TD-644-008.dwg", "TD-644-009.dwg", "TD-644-010.dwg", "TD-644-011.dwg", "TD-644-012.dwg", "TD-644-020.dwg",
                 "TD-644-021.dwg", "TD-644-022.dwg", "TD-644-023.dwg", "TD641-0501.dwg", "TD641-0502.dwg", "TD641-0503.dwg", "TD641-0504.dwg", "TD641-0505.dwg", "TD641-0506.dwg", "TD641-0507.dwg",
                 "TD641-0508.dwg", "TD641-0509.dwg", "TD641-0510.dwg", "TD641-0601.dwg", "TD641-0602.dwg", "TD641-0603.dwg", "TD641-0604.dwg", "TD641-0605.dwg", "TD641-0606.dwg", "TD641-0607.dwg",
                 "TD641-0608.dwg", "TD641-0609.dwg", "TD641-0610.dwg", "TD641-0611.dwg", "TD641-0701.dwg", "TD641-0702.dwg", "TD641-0703.dwg", "TD641-0704.dwg", "TD641-0705.dwg", "TD641-0706.dwg", "TD641-0707.dwg",
                 "TD641-0708.dwg", "TD641-0709.dwg", "TD641-0710.dwg", "TD641-0711.dwg", "TD641-0712.dwg", "TD641-0713.dwg", "TD641-0714.dwg", "TD641-0715.dwg", "TD641-0716.dwg", "TD641-0717.dwg", "TD641-0718.dwg",
                 "TD641-0719.dwg", "TD641-0720.dwg", "TD641-1601.dwg", "TD641-1602.dwg", "TD641-1603.dwg", "TD641-1604.dwg", "TD641-1605.dwg", "TD641-1606.dwg", "TD641-1607.dwg", "TD641-1801.dwg", "TD641-1802.dwg",
                 "TD641-1803.dwg", "TD641-1804.dwg", "TD641-1805.dwg", "TD641-1806.dwg", "TD641-1807.dwg", "TD641-1808.dwg", "TD641-1809.dwg", "TD641-1810.dwg", "TD641-1811.dwg", "TD641-1812.dwg", "TD641-1813.dwg",
                 "TD641-1814.dwg", "TD643-0401.dwg", "TD643-0402.dwg", "TD643-0403.dwg", "TD643-0404.dwg", "TD643-0405.dwg", "TD643-0406.dwg", "TD643-0407.dwg", "TD643-0408.dwg", "TD643-0409.dwg", "TD643-0410.dwg", "TD643-0411.dwg",
                 "TD643-0412.dwg", "TD643-0413.dwg", "TD644-0801.dwg", "TD644-0802.dwg", "TD644-0803.dwg", "TD644-0804.dwg", "TD644-0805.dwg", "TD644-0806.dwg", "TD644-0807.dwg", "TD644-0808.dwg", "TD644-0809.dwg", "TD644-0810.dwg",
                 "TD644-0811.dwg", "TD644-0812.dwg", "TD644-0813.dwg", "TD644-0814.dwg", "TD644-0815.dwg", "TD644-0820.dwg", "TD644-0821.dwg", "TD644-0822.dwg", "TD644-0823.dwg", "TD644-0824.dwg", "TD644-0825.dwg", "TD644-0826.dwg",
                 "TD644-0827.dwg", "TD644-0828.dwg", "TD644-0829.dwg", "TD644-0830.dwg", "TD644-0831.dwg", "TD644-0832.dwg", "TD644-0833.dwg", "TD644-0834.dwg", "TD644-0835.dwg", "TD644-1001.dwg", "TD644-1002.dwg", "TD644-1003.dwg",
                 "TD644-1004.dwg", "TD644-1005.dwg", "TD644-1006.dwg", "TD644-1007.dwg", "TD644-1008.dwg", "TD644-1009.dwg", "TD644-1010.dwg", "TD644-1011.dwg", "TD644-1012.dwg", "TD644-1013.dwg", "TD644-1014.dwg",
                 "TD644-1015.dwg", "TD644-1016.dwg", "TD644-1017.dwg", "TD644-1018.dwg", "TD644-1019.dwg", "TD644-1020.dwg", "TD644-1021.dwg", "TD644-1022.dwg", "TD644-1023.dwg", "TD644-1024.dwg", "TD644-1025.dwg", "TD644-1026.dwg",
                 "TD644-1027.dwg", "TD644-1028.dwg", "TD644-1029.dwg", "TD644-1030.dwg", "TD644-1040.dwg", "TD644-1041.dwg", "TD644-1042.dwg", "TD644-1043.dwg", "TD644-1044.dwg", "TD644-1045.dwg", "TD644-1046.dwg",
                 "TD644-1047.dwg", "TD644-1048.dwg", "TD644-1049.dwg", "TD644-1050.dwg", "TD644-1051.dwg", "TD644-1052.dwg", "TD644-1053.dwg", "TD644-1054.dwg", "TD644-1055.dwg", "TD644-1056.dwg", "TD644-1057.dwg", "TD644-1058.dwg",
                 "TD644-1059.dwg", "TD644-1070.dwg", "TD644-1071.dwg", "TD644-1072.dwg", "TD644-1073.dwg", "TD644-1074.dwg", "TD644-1075.dwg", "TD644-1076.dwg", "TD644-1077.dwg", "TD644-1078.dwg", "TD644-1079.dwg", "TD644-1080.dwg",
                 "TD644-1081.dwg", "TD644-1082.dwg", "TD644-1083.dwg", "TD644-1084.dwg", "TD644-1085.dwg", "TD644-1086.dwg", "TD644-1087.dwg", "TD644-1088.dwg", "TD644-1089.dwg", "TD644-1101.dwg", "TD644-1102.dwg", "TD644-1103.dwg",
                 "TD644-1104.dwg", "TD644-1105.dwg", "TD644-1106.dwg", "TD644-1107.dwg", "TD644-1108.dwg", "TD644-1109.dwg", "TD644-1110.dwg", "TD644-1111.dwg", "TD644-1112.dwg", "TD644-1113.dwg", "TD644-1114.dwg",
                 "TD644-1115.dwg", "TD644-1116.dwg", "TD644-1117.dwg", "TD644-1118.dwg", "TD644-1119.dwg", "TD644-1130.dwg", "TD644-1131.dwg", "TD644-1132.dwg", "TD644-1133.dwg", "TD644-1134.dwg", "TD644-1135.dwg", "TD644-1136.dwg",
                 "TD644-1137.dwg", "TD644-1201.dwg", "TD644-1202.dwg", "TD644-1203.dwg", "TD644-1205.dwg", "TD644-1206.dwg", "TD644-1207.dwg", "TD644-1221.dwg", "TD644-1222.dwg", "TD644-1223.dwg", "TD644-1224.dwg", "TD644-1225.dwg", "TD644-1226.dwg",
                 "TD644-1227.dwg", "TD644-1228.dwg", "TD644-1229.dwg", "TD644-1230.dwg", "TD644-1231.dwg", "TD644-1232.dwg", "TD644-1301.dwg", "TD644-1302.dwg", "TD644-1303.dwg", "TD644-1304.dwg", "TD644-1305.dwg", "TD644-1306.dwg", "TD644-1307.dwg", "TD644-1308.dwg",
                 "TD644-1309.dwg", "TD644-1310.dwg", "TD644-1311.dwg", "TD644-1312.dwg", "TD644-1313.dwg", "TD644-1314.dwg", "TD644-1314G.dwg", "TD644-1315.dwg", "TD644-1318.dwg", "TD644-1321.dwg", "TD644-1322.dwg", "TD644-1323.dwg", "TD644-1324.dwg",
                 "TD644-1325.dwg", "TD644-1326.dwg", "TD644-1327.dwg", "TD644-1328.dwg", "TD644-1329.dwg", "TD644-1330.dwg", "TD644-1331.dwg", "TD644-1332.dwg", "TD644-1333.dwg", "TD644-1401.dwg", "TD644-1402.dwg", "TD644-1403.dwg", "TD644-1404.dwg",
                 "TD644-1405.dwg", "TD644-1406.dwg", "TD644-1407.dwg", "TD644-1408.dwg", "TD644-1409.dwg", "TD644-1410.dwg", "TD644-1411.dwg", "TD644-1412.dwg", "TD644-1413.dwg", "TD644-1414.dwg", "TD644-1415.dwg", "TD644-1416.dwg", "TD644-1417.dwg",
                 "TD644-1418.dwg", "TD644-1419.dwg", "TD644-1420.dwg", "TD644-1421.dwg", "TD644-1430.dwg", "TD644-1431.dwg", "TD644-1432.dwg", "TD644-1433.dwg", "TD644-1434.dwg", "TD644-1435.dwg", "TD644-1436.dwg", "TD644-1437.dwg", "TD644-1438.dwg",
                 "TD644-1439.dwg", "TD644-1501.dwg", "TD644-1502.dwg", "TD644-1503.dwg", "TD644-1504.dwg", "TD644-1505.dwg", "TD644-1506.dwg", "TD644-1507.dwg", "TD644-1508.dwg", "TD644-1509.dwg", "TD644-1510.dwg", "TD644-1511.dwg", "TD646-0901.dwg",
                 "TD646-0902.dwg", "TD646-0903.dwg", "TD646-0904.dwg", "TD646-0905.dwg", "TD646-0906.dwg", "TD646-0907.dwg", "TD646-0908.dwg", "TD646-0909.dwg", "TD646-0910.dwg", "TD646-0911.dwg", "TD646-0912.dwg", "TD646-0913.dwg", "TD646-0914.dwg",
                 "TD646-0915.dwg", "TD646-0916.dwg", "TD646-0917.dwg", "TD646-0918.dwg", "TD646-0919.dwg", "TD646-0920.dwg", "TD646-0920G.dwg", "TD646-0921.dwg", "TD646-0922.dwg", "TD646-0923.dwg", "TD646-0924.dwg", "TD646-0924D.dwg", "TD646-0924H.dwg",
                 "TD646-0925.dwg", "TD646-0926.dwg", "TD646-0927.dwg", "TD646-0928.dwg", "TD646-0929.dwg", "TD646-0930.dwg", "TD646-0940.dwg", "TD646-0941.dwg", "TD646-0942.dwg", "TD646-0943.dwg", "TD646-0944.dwg", "TD646-0945.dwg", "TD646-0946.dwg",
                 "TD646-0947.dwg", "TD646-0948.dwg", "TD646-0949.dwg", "TD646-0950.dwg", "TD646-0951.dwg", "TD646-0952.dwg", "TD646-0953.dwg", "TD646-0954.dwg", "TD646-0955.dwg", "TD646-0956.dwg", "TD646-0957.dwg", "TD646-0958.dwg", "TD646-0959.dwg",
                 "TD646-0960.dwg", "TD646-0970.dwg", "TD646-0971.dwg", "TD646-0972.dwg", "TD646-0973.dwg", "TD646-0974.dwg", "TD646-0975.dwg", "TD646-0976.dwg", "TD646-0977.dwg", "TD646-0978.dwg", "TD646-0979.dwg", "TD646-0980.dwg", "TD646-0981.dwg", "TD646-0982.dwg",
                 "TD646-0983.dwg", "TD646-0984.dwg", "TD646-0985.dwg", "TD646-0986.dwg", "TD646-0987.dwg", "TD646-0988.dwg", "TD646-0989.dwg", "TD646-0990.dwg", "TD-600-010.dwg", "TD-600-011.dwg", "TD-600-0111.dwg", "TD-600-012.dwg",
                 "TD-600-0121.dwg", "TD-600-013.dwg", "TD-600-014.dwg", "TD-600-015.dwg", "TD-600-016.dwg", "TD-600-017.dwg", "TD-600-018.dwg", "TD-600-019.dwg", "TD-600-020.dwg", "TD-620-002.dwg", "TD-620-003.dwg", "TD-620-010.dwg", "TD-620-011.dwg",
                 "TD-620-013.dwg", "TD-620-014.dwg", "TD-620-017.dwg", "TD-620-018.dwg", "TD-620-019.dwg", "TD-620-022.dwg", "TD-620-024.dwg", "TD-620-025.dwg", "TD-620-028.dwg", "TD-620-041.dwg", "TD-620-043.dwg", "TD-620-044.dwg", "TD-620-045.dwg",
                 "TD-620-080.dwg", "TD-620-P001.dwg", "TD644-1060.dwg", "TD644-1061.dwg", "TD644-1090.dwg", "TD644-1091.dwg", "TD641-0721.dwg", "TD644-1009F.dwg", "TD644-1009i.dwg", "TD644-1009IF.dwg", "TD644-1092.dwg", "TD644-1093.dwg",
                 "TD644-1311i.dwg", "TD644-1334.dwg", "TD644-1335.dwg", "TD644-1336.dwg", "TD644-1337.dwg", "TD641-0722.dwg", "TD644-1094.dwg", "TD644-1338.dwg", "TD644-1339.dwg", "TD644-1340.dwg", "TD646-0991.dwg", "TD644-1341.dwg", "TD644-1342.dwg", "TD644-1901.dwg", "TD644-1902.dwg",
                 "TD644-1903.dwg", "TD644-1904.dwg", "TD644-1905.dwg", "TD644-1906.dwg", "TD644-1907.dwg", "TD644-1908.dwg", "TD644-1910.dwg", "TD644-1911.dwg", "TD644-1912.dwg", "TD644-1913.dwg", "TD644-1914.dwg", "TD644-1915.dwg", "TD644-1916.dwg",
                 "TD644-1917.dwg", "TD644-1918.dwg", "TD644-1919.dwg", "TD644-1920.dwg", "TD644-1921.dwg", "TD644-1922.dwg", "TD644-1923.dwg", "TD644-1924.dwg", "TD644-1925.dwg", "TD644-1926.dwg", "TD644-1927.dwg", "TD644-1928.dwg", "TD644-1929.dwg",
                 "TD644-1930.dwg", "TD644-1931.dwg", "TD644-1932.dwg", "TD644-1933.dwg", "TD644-1934.dwg", "TD644-1935.dwg", "TD644-1936.dwg", "TD644-1937.dwg", "TD644-1938.dwg", "TD644-1939.dwg", "TD644-1138.dwg", "TD644-1139.dwg", "TD644-1140.dwg",
                 "TD644-1141.dwg", "TD644-1142.dwg", "TD644-1143.dwg", "TD644-1144.dwg", "TD644-1145.dwg", "TD644-1146.dwg", "TD644-1147.dwg", "TD644-1148.dwg",
                 "IxdeRoTELE DWG To PDF_acad2012.pc3", "IxdeRoTELE DWG To PDF_acad2014.pc3", "IxdeRoTELE DWG To PDF_zwcad2015.pc5", "IxdeRoTELE_sample_empty.sqlite",
                 "TD644-0501.dwg", "TD644-0502.dwg", "TD644-0504.dwg", "TD644-0501G.dwg", "TD644-0502G.dwg", "TD644-1098.dwg", "TD644-1097.dwg", "TD644-0503.dwg"
                };

                string[] pdfWriterFiles = { "Converter.exe", "CPWriter2.exe", "custmon32i.dll", "custmon64i.dll",
                "custmoni.dll", "PDFWrite.rsp", "pdfwriter.exe", "pdfwriter32.exe", "pdfwriter64.exe", "Preferences.exe", "Readme.htm", "Setup.exe", "Setup.inf", "SETUP.INI", "unInstpw.exe", "unInstpw64.exe", "cutepdfwriter.ico"
                };

                string[] pdfWriterDriverFiles = { "CUSTPDFW.PPD", "CUSTPDFW.SPD", "FONTS.MFM", "ICONLIB.DLL", "PS5UI.DLL",
                    "PSCRIPT.DRV", "PSCRIPT.HLP", "PSCRIPT.INI","PSCRIPT.NTF", "PSCRIPT5.DLL", "PSMON.DLL", "TESTPS.TXT"
                };

                string[] pdfWriterDriverX64Files = { "PS5UI.DLL", "PSCRIPT.HLP", "PSCRIPT.NTF", "PSCRIPT5.DLL"};

                Vars.cutepdfinstalled = false;
                // If the PDF printer is already present, the three driver lists are replaced with
                // empty arrays. This makes the driver-copy loops no-ops and shrinks the progress
                // denominator to the main list alone.
                if (IsIxdeRoPDFPrinterInstalled()) { pdfWriterFiles = new string[0]; pdfWriterDriverFiles = new string[0]; pdfWriterDriverX64Files = new string[0]; }

                Assembly assembly = Assembly.GetExecutingAssembly();
                string[] resources = assembly.GetManifestResourceNames();

                var inFileLines = new ArrayList();
                int incr = 1;
                // Every main file is extracted into the add-on folder before any per-program step,
                // because those steps move, rename and copy these files.
                foreach (string name in Files)
                {
                    readRes(name, Vars.IxdeRopath.ToString(), assembly);
                    uithread = new System.Threading.Thread((() =>
                    {
                        UpdateProgress(uiprogress.lbl_Progress, "Kopiera filer: " + name + "...");
                    }));
                    uithread.Start();
                    Class.LogBL.WriteLog("Kopiera filer: " + Vars.IxdeRopath.ToString() + "\\" + name + "...");
                    AppendToRichTextBox(uiprogress.richtbk_Progress, "Kopiera filer: " + new FileInfo(Vars.IxdeRopath.ToString() + "\\" + name).FullName);
                    int copied = incr;
                    uithread = new System.Threading.Thread((() =>
                    {
                        // Progress is the running count over every file this method may extract:
                        // the main list plus the three printer-driver lists. For example, with 900
                        // main files and 33 driver files, the 450th copy sets the bar to 450 * 100
                        // / 933 ≈ 48.2. When the printer is already installed, the three driver
                        // lists are emptied at line 239, so the bar reaches exactly 100 at the
                        // last main file.
                        SetProgressBarValue(uiprogress.progressBar1, ((copied * 100.0) / (Files.Length + pdfWriterFiles.Length + pdfWriterDriverFiles.Length + pdfWriterDriverX64Files.Length))*1.0);
                    }));
                    uithread.Start();
                    incr = incr + 1;
                    uithread = new System.Threading.Thread((() =>
                    {
                        UpdateProgressLayout(uiprogress);
                    }));
                    uithread.Start();
                }
                uithread = new System.Threading.Thread((() =>
                {
                    UpdateProgress(uiprogress.lbl_Progress, "Kopiera filer: " + Vars.setupname + ".exe...");
                }));
                AppendToRichTextBox(uiprogress.richtbk_Progress, "Kopiera filer färdig");

                foreach (int itemPosition in Vars.checkedIndex)
                {
                    string[] pathitem = (string[])Vars.acadList[itemPosition];
                    // Each line of the .in file holds program folder, name and registry key joined
                    // by '$'.
                    inFileLines.Add(pathitem[1] + "$" + pathitem[0] + "$" + pathitem[2]);
                }
                string dllfolderPath = string.Empty;
                foreach (int itemIndex in Vars.checkedIndex)
                {
                    string[] checkedIndexItem = (string[])Vars.acadList[itemIndex];

                    regfun.doInstall(checkedIndexItem[1], checkedIndexItem[2]);
                    dllfolderPath = checkedIndexItem[1];
                    string wsscriptname = string.Empty;
                    Class.LogBL.WriteLog("Search Path added ");
                    AppendToRichTextBox(uiprogress.richtbk_Progress, "Search Path added ");
                    if (checkedIndexItem[2].ToLower().Contains("autocad"))
                    {
                        Class.LogBL.WriteLog("autocad ");
                        isProgeCAD = false;
                        if (checkedIndexItem[2].ToLower().Contains("r18.2"))
                        {
                            Class.LogBL.WriteLog("r18.2 ");
                            // The release-specific plot configuration is renamed to the common
                            // name. File.Move throws if the target already exists, which ends the
                            // whole install through the outer catch. The cleanup at the end of
                            // each loop pass removes the target, so a second AutoCAD entry can
                            // rename again.
                            File.Move(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_acad2012.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF.pc3");
                            wsscriptname = "acad2012doc.lsp";
                            // The 64-bit module is used only on a 64-bit OS and when the registry
                            // key is not under WOW6432Node. A 32-bit CAD on 64-bit Windows is
                            // registered under WOW6432Node and gets the 32-bit files.
                            if (Vars.Is64BitOperatingSystem && !checkedIndexItem[2].ToLower().Contains("wow6432node"))
                            {
                                Class.LogBL.WriteLog("Is64BitOperatingSystem ");
                                readRes(Vars.vvsfilename + "64.arx", Vars.IxdeRopath.ToString(), assembly);
                                Class.LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.arx");
                                readResDest("tiutilityacad2012x64.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", assembly);
                            }
                            else
                            {
                                Class.LogBL.WriteLog("x86 ");
                                readRes(Vars.vvsfilename + "32.arx", Vars.IxdeRopath.ToString(), assembly);
                                Class.LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.arx");
                                readResDest("tiutilityacad2012x86.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", assembly);
                            }
                        }
                        else if (checkedIndexItem[2].ToLower().Contains("r19.0"))
                        {
                            wsscriptname = "acad2013.lsp";
                            File.Move(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_acad2014.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF.pc3");
                            if (Vars.Is64BitOperatingSystem && !checkedIndexItem[2].ToLower().Contains("wow6432node"))
                            {
                                readResDest(Vars.vvsfilename + "64.arx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.arx", assembly);
                                Class.LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.arx");
                            }
                            else
                            {
                                readResDest(Vars.vvsfilename + "32.arx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.arx", assembly);
                                Class.LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.arx");
                            }
                        }
                        else if (checkedIndexItem[2].ToLower().Contains("r19.1"))
                        {
                            wsscriptname = "acad2014.lsp";
                            File.Move(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_acad2014.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF.pc3");
                            if (Vars.Is64BitOperatingSystem && !checkedIndexItem[2].ToLower().Contains("wow6432node"))
                            {
                                readResDest(Vars.vvsfilename + "64.arx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.arx", assembly);
                                Class.LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.arx");
                            }
                            else
                            {
                                readResDest(Vars.vvsfilename + "32.arx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.arx", assembly);
                                Class.LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.arx");
                            }
                        }
                        else if (checkedIndexItem[2].ToLower().Contains("r20") || checkedIndexItem[2].ToLower().Contains("r21"))
                        {
                            // r20.1 is tested before the plain r20 prefix, otherwise every r20.x
                            // key would pick the 2015 script.
                            if (checkedIndexItem[2].ToLower().Contains("r20.1"))
                                wsscriptname = "acad2016.lsp";
                            else if (checkedIndexItem[2].ToLower().Contains("r21"))
                                wsscriptname = "acad2017.lsp";
                            else if (checkedIndexItem[2].ToLower().Contains("r20"))
                                wsscriptname = "acad2015.lsp";
                            File.Move(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_acad2014.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF.pc3");
                            if (Vars.Is64BitOperatingSystem && !checkedIndexItem[2].ToLower().Contains("wow6432node"))
                            {
                                if (checkedIndexItem[2].ToLower().Contains("r21"))
                                {
                                    readResDestAC2017(Vars.vvsfilename + "64.arx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.arx", assembly);
                                    Class.LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.arx");
                                    readResDestAC2017("tiutility.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", assembly);
                                }
                                else
                                {
                                    readResDestAC2015(Vars.vvsfilename + "64.arx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.arx", assembly);
                                    Class.LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.arx");
                                    readResDestAC2015("tiutility.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", assembly);
                                }
                            }
                            else
                            {
                                if (checkedIndexItem[2].ToLower().Contains("r21"))
                                {
                                    readResDestAC2017(Vars.vvsfilename + "32.arx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.arx", assembly);
                                    Class.LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.arx");
                                    readResDestAC2017("tiutilityx86.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", assembly);
                                }
                                else
                                {
                                    readResDestAC2015(Vars.vvsfilename + "32.arx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.arx", assembly);
                                    Class.LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.arx");
                                    readResDestAC2015("tiutilityx86.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", assembly);
                                }
                            }
                        }
                        else if (checkedIndexItem[2].ToLower().Contains("r22"))
                        {
                            wsscriptname = "acad2018.lsp";
                            File.Move(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_acad2014.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF.pc3");
                            if (Vars.Is64BitOperatingSystem && !checkedIndexItem[2].ToLower().Contains("wow6432node"))
                            {
                                readResDestAC2018(Vars.vvsfilename + "64.arx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.arx", assembly);
                                Class.LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.arx");
                                readResDestAC2018("tiutility.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", assembly);
                            }
                            else
                            {
                                readResDestAC2018(Vars.vvsfilename + "32.arx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.arx", assembly);
                                Class.LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.arx");
                                readResDestAC2018("tiutilityx86.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", assembly);
                            }
                        }
                        else if (checkedIndexItem[2].ToLower().Contains("r23"))
                        {
                            // Only r23.1 gets its acad.exe.config patched. Other r23 keys just
                            // choose the 2019 script.
                            if (checkedIndexItem[2].ToLower().Contains("r23.1"))
                            {
                                wsscriptname = "acad2020.lsp";
                                FileInfo fileInfo = new FileInfo(checkedIndexItem[1] + "\\acad.exe.config");
                                XmlDocument doc = new XmlDocument();
                                // doc.Load throws if acad.exe.config is missing, and that aborts
                                // the whole install through the outer catch.
                                doc.Load(fileInfo.FullName);
                                XmlNodeList startupList = doc.GetElementsByTagName("startup");

                                bool checkRef = false;

                                // The startup element is rewritten only when it is absent, when
                                // useLegacyV2RuntimeActivationPolicy is present and not "true", or
                                // when its first child is not supportedRuntime. A version
                                // attribute other than v4.0 on that child also counts.
                                if (startupList.Count != 0)
                                {
                                    XmlAttribute startupAtt = startupList[0].Attributes["useLegacyV2RuntimeActivationPolicy"];
                                    if (startupAtt != null && startupAtt.Value.ToLower() != "true")
                                    {
                                        checkRef = true;
                                    }
                                    if (startupList[0].ChildNodes[0] != null && startupList[0].ChildNodes[0].Name.ToLower() == "supportedruntime")
                                    {
                                        XmlAttribute supportedList = startupList[0].ChildNodes[0].Attributes["version"];
                                        if (supportedList != null && supportedList.Value.ToLower() != "v4.0")
                                        {
                                            checkRef = true;
                                        }
                                    }
                                    else
                                    {
                                        checkRef = true;
                                    }
                                    if (checkRef == true)
                                    {
                                        XmlNodeList nodeList = doc.GetElementsByTagName("configuration");
                                        // The nonconforming startup element is removed so the
                                        // replacement below does not leave two startup elements.
                                        nodeList[0].RemoveChild(startupList[0]);
                                    }
                                }
                                else
                                {
                                    checkRef = true;
                                }
                                if (checkRef == true)
                                {
                                    XmlNodeList nodeList = doc.GetElementsByTagName("configuration");

                                    string parentNode = nodeList[0].InnerXml;
                                    // The new startup element is prepended as raw XML in front of
                                    // the existing children of configuration. It sets
                                    // useLegacyV2RuntimeActivationPolicy="true" with
                                    // supportedRuntime v4.0.
                                    nodeList[0].InnerXml = "<startup useLegacyV2RuntimeActivationPolicy=\"true\"><supportedRuntime version=\"v4.0\"/></startup>" + parentNode;
                                    doc.Save(fileInfo.FullName);
                                }
                            }
                            else
                            {
                                wsscriptname = "acad2019.lsp";
                            }
                            File.Move(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_acad2014.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF.pc3");
                            if (Vars.Is64BitOperatingSystem && !checkedIndexItem[2].ToLower().Contains("wow6432node"))
                            {
                                if (checkedIndexItem[2].ToLower().Contains("r23.1"))
                                {
                                    readResDestAC2020(Vars.vvsfilename + "64.arx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.arx", assembly);
                                    readResDestAC2020("tiutility.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", assembly);
                                }
                                else
                                {
                                    readResDestAC2019(Vars.vvsfilename + "64.arx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.arx", assembly);
                                    readResDestAC2019("tiutility.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", assembly);
                                }
                                Class.LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.arx");
                            }
                            else
                            {
                                readResDestAC2019(Vars.vvsfilename + "32.arx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.arx", assembly);
                                Class.LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.arx");
                                readResDestAC2019("tiutilityx86.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", assembly);
                            }
                        }
                        else if (checkedIndexItem[2].ToLower().Contains("r24"))
                        {
                            // r24.1, r24.2 and r24.3 each get their own script name. Any other r24
                            // key falls back to the 2021 script.
                            if (checkedIndexItem[2].ToLower().Contains("r24.1"))
                            {
                                wsscriptname = "acad2022.lsp";
                            }
                            else if (checkedIndexItem[2].ToLower().Contains("r24.2"))
                            {
                                wsscriptname = "acad2023.lsp";
                            }
                            else if (checkedIndexItem[2].ToLower().Contains("r24.3"))
                            {
                                wsscriptname = "acad2024.lsp";
                            }
                            else
                            {
                                wsscriptname = "acad2021.lsp";
                            }
                            FileInfo fileInfo = new FileInfo(checkedIndexItem[1] + "\\acad.exe.config");
                            XmlDocument doc = new XmlDocument();
                            doc.Load(fileInfo.FullName);
                            XmlNodeList startupList = doc.GetElementsByTagName("startup");

                            bool checkRef = false;

                            if (startupList.Count != 0)
                            {
                                XmlAttribute startupAtt = startupList[0].Attributes["useLegacyV2RuntimeActivationPolicy"];
                                if (startupAtt != null && startupAtt.Value.ToLower() != "true")
                                {
                                    checkRef = true;
                                }
                                if (startupList[0].ChildNodes[0] != null && startupList[0].ChildNodes[0].Name.ToLower() == "supportedruntime")
                                {
                                    XmlAttribute supportedList = startupList[0].ChildNodes[0].Attributes["version"];
                                    if (supportedList != null && supportedList.Value.ToLower() != "v4.0")
                                    {
                                        checkRef = true;
                                    }
                                }
                                else
                                {
                                    checkRef = true;
                                }
                                if (checkRef == true)
                                {
                                    XmlNodeList nodeList = doc.GetElementsByTagName("configuration");
                                    nodeList[0].RemoveChild(startupList[0]);
                                }
                            }
                            else
                            {
                                checkRef = true;
                            }
                            if (checkRef == true)
                            {
                                XmlNodeList nodeList = doc.GetElementsByTagName("configuration");

                                string parentNode = nodeList[0].InnerXml;
                                nodeList[0].InnerXml = "<startup useLegacyV2RuntimeActivationPolicy=\"true\"><supportedRuntime version=\"v4.0\"/></startup>" + parentNode;
                                doc.Save(fileInfo.FullName);
                            }
                            // An earlier .pc3 of the common name is removed first, because
                            // File.Move refuses to overwrite.
                            if (File.Exists(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF.pc3"))
                            {
                                File.Delete(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF.pc3");
                            }
                            File.Move(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_acad2014.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF.pc3");
                            // For every r24 key the 64-bit .arx is taken from the 2021 resource
                            // set, with no 32-bit branch. Only tiutility.dll varies by minor
                            // release.
                            readResDestAC2021(Vars.vvsfilename + "64.arx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.arx", assembly);
                            if (checkedIndexItem[2].ToLower().Contains("r24.1"))
                                readResDestAC2022("tiutility.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", assembly);
                            else if (checkedIndexItem[2].ToLower().Contains("r24.2"))
                                readResDestAC2023("tiutility.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", assembly);
                            else if (checkedIndexItem[2].ToLower().Contains("r24.3"))
                                readResDestAC2024("tiutility.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", assembly);
                            else
                                readResDestAC2021("tiutility.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", assembly);
                        }
                        // The MEGA PDF plot configuration and its .pmp are extracted under new
                        // names for every AutoCAD release.
                        readResDestAC2015("DWG To PDF ACAD.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRo DWG To MEGA PDF ACAD.pc3", assembly);
                        readResDestAC2015("DWG To PDF ACAD.pmp", Vars.IxdeRopath.ToString() + "\\IxdeRo DWG To MEGA PDF ACAD.pmp", assembly);
                        readResDestAC2015("WPFControlsTELE.dll", Vars.IxdeRopath.ToString() + "\\WPFControlsTELE.dll", assembly);
                        // The status DLL comes from the 2015 set for r20, from the 2023 set for
                        // r24.2 and r24.3, and from the 2017 set otherwise.
                        if (checkedIndexItem[2].ToLower().Contains("r20"))
                            readResDestAC2015("IxdeRoTELEgetApplicationStatus.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoTELEgetApplicationStatus.dll", assembly);
                        else if ((checkedIndexItem[2].ToLower().Contains("r24.2") || checkedIndexItem[2].ToLower().Contains("r24.3")))
                            readResDestAC2023("IxdeRoTELEgetApplicationStatus.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoTELEgetApplicationStatus.dll", assembly);
                        else
                            readResDestAC2017("IxdeRoTELEgetApplicationStatus.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoTELEgetApplicationStatus.dll", assembly);
                        AppendToRichTextBox(uiprogress.richtbk_Progress, "Extracting arx files ");
                        string existingContent = string.Empty;
                        StringBuilder sb = new StringBuilder();

                        // The startup script lives in the program's Support folder. Its name was
                        // picked above from the release code, and an empty name leaves the path
                        // pointing at the folder itself.
                        FileInfo fileInfoac = new FileInfo(checkedIndexItem[1] + "\\Support\\" + wsscriptname);

                        try
                        {
                            if (!fileInfoac.Exists)
                            {
                                // A missing startup script is created holding only (princ), so the
                                // read below and the hook check work on an empty file.
                                File.WriteAllText(fileInfoac.FullName, "(princ)", System.Text.Encoding.UTF8);
                            }
                            using (System.IO.FileStream fsSource = new System.IO.FileStream(fileInfoac.FullName, System.IO.FileMode.Open))
                            using (StreamReader reader_ac = new StreamReader(fsSource))
                            {
                                existingContent = reader_ac.ReadToEnd();
                            }
                        }
                        catch (Exception ex)
                        {
                            Class.LogBL.WriteLog(ex.Message + " " + ex.StackTrace + " create/read " + fileInfoac.FullName);
                        }
                        // The trailing backslash is needed because the generated Lisp below
                        // appends file names straight onto this path with no separator.
                        // Vars.IxdeRopath itself is changed, so every later concatenation in
                        // this call sees the slash as well.
                        if (!Vars.IxdeRopath.ToString().EndsWith("\\"))
                        {
                            Vars.IxdeRopath = Vars.IxdeRopath.ToString() + "\\";
                        }

                        // Backslashes are doubled so the path can sit inside a Lisp string
                        // literal. The second Replace collapses any quadruple run back to a double
                        // one, so a path that already held a doubled separator is not escaped
                        // twice. Example: C:\Add\ becomes C:\\Add\\.
                        string escapedAddonPath = Vars.IxdeRopath.ToString().Replace("\\", "\\\\");
                        escapedAddonPath = escapedAddonPath.Replace("\\\\\\\\", "\\\\");
                        FileInfo fileInfofrom_ac = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "_acad.lsp");
                        using (System.IO.FileStream fsSource = new System.IO.FileStream(fileInfofrom_ac.FullName, System.IO.FileMode.Create))
                        using (StreamWriter srfrom_ac = new StreamWriter(fsSource,System.Text.Encoding.Default))
                        {
                            srfrom_ac.WriteLine("(setenv \"IXDEROPATH\" \"" + escapedAddonPath + "\")");
                            srfrom_ac.WriteLine("(if (eq (getenv \"IsBplotActive\") nil) (setenv \"IsBplotActive\" \"0\"))");

                            // If the install marker is found on the search path but the UI
                            // assembly is gone from the CAD folder, the script records failure
                            // flags and shows a Swedish repair instruction instead of loading
                            // anything.
                            srfrom_ac.WriteLine("(if (and (findfile \"IxdeRoTELE.install\") (not (findfile \"" + checkedIndexItem[1].Replace("\\","\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\")))");
                            srfrom_ac.WriteLine("(progn");
                            srfrom_ac.WriteLine("(setenv \"tele_ui_loaded\" \"0\")");
                            srfrom_ac.WriteLine("(setenv \"tele_validation_loaded\" \"0\")");
                            srfrom_ac.WriteLine("(setenv \"tele_validation_failed_reason\" \"ixderoteleui.dll missing\")");
                            srfrom_ac.WriteLine("(setenv \"tele_searchpath_loaded\" \"0\")");
                            srfrom_ac.WriteLine("(alert (strcat \"IxdeRo TELE har sluta fungera korrekt\" \"\n\n" + checkedIndexItem[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll fil är raderad.\" \"\n\nInstruktion för att reparera IxdeRo TELE installationen.\" \"\n\nSäng IxdeRo TELE och CAD program.\" \"\nStarta IxdeRo TELE Verktyg.\" \"\nReparationsprocessen kommer att startas automatiskt.\")))");
                            // The bitness test must match the one used when the .arx was
                            // extracted, otherwise the script checks for a module that was never
                            // written.
                            if (Vars.Is64BitOperatingSystem && !checkedIndexItem[2].ToLower().Contains("wow6432node"))
                                srfrom_ac.WriteLine("(if (and (findfile \"IxdeRoTELE.install\") (not (findfile \"" + Vars.IxdeRopath.Replace("\\", "\\\\") + Vars.vvsfilename + "64.arx\")))");
                            else
                                srfrom_ac.WriteLine("(if (and (findfile \"IxdeRoTELE.install\") (not (findfile \"" + Vars.IxdeRopath.Replace("\\", "\\\\") + Vars.vvsfilename + "32.arx\")))");
                            srfrom_ac.WriteLine("(progn");
                            srfrom_ac.WriteLine("(setenv \"tele_arx_loaded\" \"0\")");
                            srfrom_ac.WriteLine("(setenv \"tele_ui_loaded\" \"0\")");
                            srfrom_ac.WriteLine("(setenv \"tele_validation_loaded\" \"0\")");
                            srfrom_ac.WriteLine("(setenv \"tele_validation_failed_reason\" \"ixderotele.arx missing\")");
                            srfrom_ac.WriteLine("(setenv \"tele_searchpath_loaded\" \"0\")");
                            if (Vars.Is64BitOperatingSystem && !checkedIndexItem[2].ToLower().Contains("wow6432node"))
                                srfrom_ac.WriteLine("(alert (strcat \"IxdeRo TELE har sluta fungera korrekt\" \"\n\n" + Vars.IxdeRopath.Replace("\\", "\\\\") + Vars.vvsfilename + "64.arx fil är raderad.\" \"\n\nInstruktion för att reparera IxdeRo TELE installationen.\" \"\n\nSäng IxdeRo TELE och CAD program.\" \"\nStarta IxdeRo TELE Verktyg.\" \"\nReparationsprocessen kommer att startas automatiskt.\")))");
                            else
                                srfrom_ac.WriteLine("(alert (strcat \"IxdeRo TELE har sluta fungera korrekt\" \"\n\n" + Vars.IxdeRopath.Replace("\\", "\\\\") + Vars.vvsfilename + "32.arx fil är raderad.\" \"\n\nInstruktion för att reparera IxdeRo TELE installationen.\" \"\n\nSäng IxdeRo TELE och CAD program.\" \"\nStarta IxdeRo TELE Verktyg.\" \"\nReparationsprocessen kommer att startas automatiskt.\")))");
                            srfrom_ac.WriteLine("(progn");
                            // The menu group is unloaded once. After that a .done marker file is
                            // written, so later sessions skip the unload while the _menuunload.lsp
                            // trigger is still present.
                            srfrom_ac.WriteLine(" (if (and (findfile \"" + escapedAddonPath + Vars.vvsfilename + "_menuunload.lsp\") (not (findfile \"" + escapedAddonPath + Vars.vvsfilename + "_menuunload.done\")))");
                            srfrom_ac.WriteLine("   (progn");
                            srfrom_ac.WriteLine("        (if (menugroup \"TELED2\") (command \"_menuunload\" \"TELED2\"))");
                            srfrom_ac.WriteLine("        (setq unloadfile (open \"" + escapedAddonPath + Vars.vvsfilename + "_menuunload.done\" \"w\"))");
                            srfrom_ac.WriteLine("        (write-line \"(princ)\" unloadfile)");
                            srfrom_ac.WriteLine("        (close unloadfile)");
                            srfrom_ac.WriteLine("    )");
                            srfrom_ac.WriteLine("  )");
                            // (ver) returns a string whose four characters starting at position 13
                            // are compared against year strings. For each year listed, SECURELOAD
                            // is set to 0 so the add-on modules load without trusted-location
                            // prompts. A new year has to be added to this list to get the same
                            // behaviour.
                            srfrom_ac.WriteLine(" (if (or (= (substr (ver) 13 4) \"2014\") (= (substr (ver) 13 4) \"2015\") (= (substr (ver) 13 4) \"2016\") (= (substr (ver) 13 4) \"2017\") (= (substr (ver) 13 4) \"2018\") (= (substr (ver) 13 4) \"2019\") (= (substr (ver) 13 4) \"2020\") (= (substr (ver) 13 4) \"2021\") (= (substr (ver) 13 4) \"2022\") (= (substr (ver) 13 4) \"2023\") (= (substr (ver) 13 4) \"2024\")) (setvar \"SECURELOAD\" 0)) ");
                            srfrom_ac.WriteLine("(setq loaded (menugroup \"TELED2\"))");
                            srfrom_ac.WriteLine("(if (= loaded nil)");
                            srfrom_ac.WriteLine("(if (and (findfile \"" + checkedIndexItem[1].Replace("\\", "\\\\")+ "\\\\" + Vars.vvsfilename + "UI.dll\") (findfile \"" + escapedAddonPath + Vars.vvsfilename + ".mnu\")) (command \"_menuload\" \"" + escapedAddonPath + Vars.vvsfilename + ".mnu\") (if (or (= (findfile \"" + checkedIndexItem[1].Replace("\\", "\\\\")+ "\\\\" + Vars.vvsfilename + "UI.dll\") nil) (= (findfile \"" +escapedAddonPath+ Vars.vvsfilename + ".cuix\") nil)) (if (menugroup \"TELED2\") (command \"_menuunload\" \"TELED2\"))))");
                            srfrom_ac.WriteLine("(if (or (= (findfile \"" + checkedIndexItem[1].Replace("\\", "\\\\")+ "\\\\" + Vars.vvsfilename + "UI.dll\") nil) (= (findfile \"" + escapedAddonPath + Vars.vvsfilename + ".mnu\") nil)) (if (menugroup \"TELED2\") (command \"_menuunload\" \"TELED2\"))))");
                            srfrom_ac.WriteLine("(if (menugroup \"TELED2\") (if (= (menucmd \"TELED2.pop1=?\") nil) (menucmd \"P6=+TELED2.POP1\")))");
                            if (Vars.Is64BitOperatingSystem && !checkedIndexItem[2].ToLower().Contains("wow6432node"))
                            {
                                // arxload runs only if the module is not already in the (arx)
                                // list, so reloading the script in another document does not load
                                // it twice.
                                srfrom_ac.WriteLine("(if (= (member \"" + Vars.vvsfilename + "64.arx\" (arx)) nil)");
                                srfrom_ac.WriteLine("(if (and (findfile \"" + checkedIndexItem[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\") (findfile \"" + escapedAddonPath + Vars.vvsfilename + "64.arx\")) (arxload \"" + escapedAddonPath + Vars.vvsfilename + "64.arx\"))");
                                srfrom_ac.WriteLine(")");
                            }
                            else
                            {
                                srfrom_ac.WriteLine("(if (= (member \"" + Vars.vvsfilename + "32.arx\" (arx)) nil)");
                                srfrom_ac.WriteLine("(if (and (findfile \"" + checkedIndexItem[1].Replace("\\", "\\\\")+ "\\\\" + Vars.vvsfilename + "UI.dll\") (findfile \"" + escapedAddonPath + Vars.vvsfilename + "32.arx\")) (arxload \"" + escapedAddonPath + Vars.vvsfilename + "32.arx\"))");
                                srfrom_ac.WriteLine(")");
                            }
                            // The .chk file marks a fresh install. The first session that finds it
                            // sets TNEWINSTALL to 0 and deletes it, and every later session sets
                            // TNEWINSTALL to 1.
                            srfrom_ac.WriteLine("(if (findfile \"" + escapedAddonPath + Vars.vvsfilename + ".chk\")");
                            srfrom_ac.WriteLine("(progn (setenv \"TNEWINSTALL\" \"0\") (command \"._del\" \"" + escapedAddonPath + Vars.vvsfilename + ".chk\"))");
                            srfrom_ac.WriteLine("(setenv \"TNEWINSTALL\" \"1\")");
                            srfrom_ac.WriteLine(")");
                            // The main Lisp program is loaded only once per session, and only when
                            // a valid licence flag has been placed in the environment by other
                            // code.
                            srfrom_ac.WriteLine("(if (and (= teledLispLoaded nil) (= (getenv \"tvalidlicense\") \"TRUE\"))");
                            srfrom_ac.WriteLine("(if (and (findfile \"" + checkedIndexItem[1].Replace("\\", "\\\\")+ "\\\\" + Vars.vvsfilename + "UI.dll\") (findfile \"" + escapedAddonPath + Vars.vvsfilename + ".fas\")) (load \"" + escapedAddonPath + Vars.vvsfilename + ".fas\"))");
                            srfrom_ac.WriteLine(")");
                            srfrom_ac.WriteLine("(setvar \"insunits\" 4)");
                            srfrom_ac.WriteLine("(setvar \"INSUNITSDEFSOURCE\" 0)");
                            srfrom_ac.WriteLine("(setvar \"INSUNITSDEFTARGET\" 4)");
                            srfrom_ac.WriteLine("(setenv \"IXDEROPATH\" \"" + escapedAddonPath + "\")");
                            srfrom_ac.WriteLine("(setvar \"DWGCHECK\" 0)");
                            srfrom_ac.WriteLine("(setvar \"SNAPTYPE\" 0)");
                            srfrom_ac.WriteLine(")");
                            srfrom_ac.WriteLine(")");
                            srfrom_ac.WriteLine(")");
                            srfrom_ac.WriteLine("(if (findfile \"IxdeRoTELE_getApplicationStatus.lsp\") (load \"IxdeRoTELE_getApplicationStatus.lsp\"))");
                            srfrom_ac.WriteLine("(if (findfile \"IxdeRoTELE_CBATTE.lsp\") (progn (load \"IxdeRoTELE_CBATTE.lsp\") (tele_brxmgd_loadc)))");
                            
                        }
                        // The generated loader is written to the add-on folder first and then
                        // copied into the CAD program folder. The hook line below references the
                        // copy in the program folder.
                        fileInfofrom_ac.CopyTo(checkedIndexItem[1] + "\\" + Vars.vvsfilename + "_acad.lsp", true);
                        // Quadrupled backslashes in the existing script are collapsed before the
                        // search, so a hook written with a different escaping is still recognised
                        // and not added a second time.
                        existingContent = existingContent.Replace("\\\\\\\\", "\\\\");
                        // The comparison is done in lower case on both sides, so a hook differing
                        // only in case counts as present.
                        if (!existingContent.ToLower().Contains("(load \"" + checkedIndexItem[1].Replace("\\", "\\\\").ToLower() + "\\\\" + Vars.vvsfilename.ToLower() + "_acad.lsp\")"))
                        {
                            // FileMode.Create truncates the startup script. The hook is written
                            // first and then the old content is written back after it, so the
                            // add-on loader runs before the user's own lines.
                            using (System.IO.FileStream fsDest_ac = new System.IO.FileStream(checkedIndexItem[1] + "\\Support\\" + wsscriptname, System.IO.FileMode.Create))
                            using (StreamWriter sw_ac = new StreamWriter(fsDest_ac))
                            {
                                sw_ac.WriteLine("(if (findfile \"" + checkedIndexItem[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "_acad.lsp\") (load \"" + checkedIndexItem[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "_acad.lsp\"))");
                                sw_ac.Write(existingContent);
                            }
                        }
                        // The IntelliCAD menu file is not needed for this program and is removed
                        // from the add-on folder.
                        FileInfo icadMenu = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "_icad.mnu");
                        icadMenu.Delete();
                        Class.LogBL.WriteLog(checkedIndexItem[1] + "\\Support\\" + wsscriptname + " Updated");
                        AppendToRichTextBox(uiprogress.richtbk_Progress, new FileInfo(checkedIndexItem[1] + "\\Support\\" + wsscriptname).FullName + " Updated");
                        readResDestAC2017("IxdeRo PDF Writer_acad_A3L.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRo PDF Writer_acad_A3L.pc3", assembly);
                        readResDestAC2017("IxdeRo PDF Writer_acad_A4L.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRo PDF Writer_acad_A4L.pc3", assembly);
                        readResDestAC2017("IxdeRo PDF Writer_acad_A3P.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRo PDF Writer_acad_A3P.pc3", assembly);
                        readResDestAC2017("IxdeRo PDF Writer_acad_A4P.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRo PDF Writer_acad_A4P.pc3", assembly);
                    }
                    else if (checkedIndexItem[2].ToLower().Contains("bricscad"))
                    {
                        Class.LogBL.WriteLog("bricscad ");
                        isProgeCAD = false;
                        wsscriptname = "on_doc_load.lsp";
                        string wsscriptname1 = "on_start.lsp";
                        // For BricsCAD the rename happens whenever the source exists. A leftover
                        // target is replaced, and when the source was already consumed nothing is
                        // done.
                        if (File.Exists(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_acad2014.pc3")) { File.Delete(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF.pc3"); File.Move(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_acad2014.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF.pc3"); }
                        if (Vars.Is64BitOperatingSystem && !checkedIndexItem[2].ToLower().Contains("wow6432node"))
                        {
                            if (checkedIndexItem[2].ToLower().Contains("v17"))
                            {
                                readResDestBCADV17(Vars.vvsfilename + "64.brx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx", assembly);
                                Class.LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx");
                                readResDestBCADV17("BTManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", assembly);
                            }
                            else if (checkedIndexItem[2].ToLower().Contains("v18"))
                            {
                                readResDestBCADV18(Vars.vvsfilename + "64.brx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx", assembly);
                                Class.LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx");
                                readResDestBCADV18("BTManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", assembly);
                            }
                            else if (checkedIndexItem[2].ToLower().Contains("v19"))
                            {
                                readResDestBCADV19(Vars.vvsfilename + "64.brx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx", assembly);
                                Class.LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx");
                                readResDestBCADV19("BTManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", assembly);
                            }
                            else if (checkedIndexItem[2].ToLower().Contains("v20"))
                            {
                                readResDestBCADV20(Vars.vvsfilename + "64.brx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx", assembly);
                                Class.LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx");
                                readResDestBCADV20("BTManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", assembly);
                            }
                            else if (checkedIndexItem[2].ToLower().Contains("v21"))
                            {
                                readResDestBCADV21(Vars.vvsfilename + "64.brx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx", assembly);
                                Class.LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx");
                                readResDestBCADV21("BTManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", assembly);
                            }
                            else if (checkedIndexItem[2].ToLower().Contains("v22"))
                            {
                                readResDestBCADV22(Vars.vvsfilename + "64.brx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx", assembly);
                                Class.LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx");
                                readResDestBCADV22("BTManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", assembly);
                            }
                            else if (checkedIndexItem[2].ToLower().Contains("v23"))
                            {
                                readResDestBCADV23(Vars.vvsfilename + "64.brx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx", assembly);
                                Class.LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx");
                                readResDestBCADV23("BTManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", assembly);
                            }
                            else if (checkedIndexItem[2].ToLower().Contains("v24"))
                            {
                                readResDestBCADV24(Vars.vvsfilename + "64.brx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx", assembly);
                                Class.LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx");
                                readResDestBCADV24("BTManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", assembly);
                            }
                            else
                            {
                                readResDestBCAD(Vars.vvsfilename + "64.brx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx", assembly);
                                Class.LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "64.brx");
                                readResDestBCAD("BTManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", assembly);
                                
                            }
                            // For BricsCAD v20 to v24 on 64-bit, the utility, COM interop, batch
                            // plot assembly and Print As PDF configuration come from the v20
                            // resource set. Older versions take the base set.
                            if (checkedIndexItem[2].ToLower().Contains("v20") || checkedIndexItem[2].ToLower().Contains("v21") ||
                                    checkedIndexItem[2].ToLower().Contains("v22") ||
                                    checkedIndexItem[2].ToLower().Contains("v23") ||
                                    checkedIndexItem[2].ToLower().Contains("v24"))
                            {
                                readResDestBCADV20("tiutility.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", assembly);
                                readResDestBCADV20("Interop.BricscadApp.dll", Vars.IxdeRopath.ToString() + "\\Interop.BricscadApp.dll", assembly);
                                readResDestBCADV20("Interop.BricscadDb.dll", Vars.IxdeRopath.ToString() + "\\Interop.BricscadDb.dll", assembly);
                                readResDestBCADV20("IxdeRoBatchPlot.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoBatchPlot.dll", assembly);
                                readResDestBCADV20("Print As PDF.pc3", Vars.IxdeRopath.ToString() + "\\Print As PDF.pc3", assembly);
                            }
                            else
                            {
                                readResDestBCAD("tiutility.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", assembly);
                                readResDestBCAD("Interop.BricscadApp.dll", Vars.IxdeRopath.ToString() + "\\Interop.BricscadApp.dll", assembly);
                                readResDestBCAD("Interop.BricscadDb.dll", Vars.IxdeRopath.ToString() + "\\Interop.BricscadDb.dll", assembly);
                            }
                        }
                        else
                        {
                            if (checkedIndexItem[2].ToLower().Contains("v17"))
                            {
                                readResDestBCADV17(Vars.vvsfilename + "32.brx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.brx", assembly);
                                Class.LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.brx");
                                // The 32-bit wrapper is extracted under the name without the
                                // suffix, so later code always finds BTManagedWrapper.dll.
                                readResDestBCADV17("BTManagedWrapper32.dll", Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", assembly);
                            }
                            else if (checkedIndexItem[2].ToLower().Contains("v18"))
                            {
                                readResDestBCADV18(Vars.vvsfilename + "32.brx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.brx", assembly);
                                Class.LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.brx");
                                readResDestBCADV18("BTManagedWrapper32.dll", Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", assembly);
                            }
                            else if (checkedIndexItem[2].ToLower().Contains("v19"))
                            {
                                readResDestBCADV19(Vars.vvsfilename + "32.brx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.brx", assembly);
                                Class.LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.brx");
                                readResDestBCADV19("BTManagedWrapper32.dll", Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", assembly);
                            }
                            else if (checkedIndexItem[2].ToLower().Contains("v20"))
                            {
                                readResDestBCADV20(Vars.vvsfilename + "32.brx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.brx", assembly);
                                Class.LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.brx");
                                readResDestBCADV20("BTManagedWrapper32.dll", Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", assembly);
                            }
                            else
                            {
                                readResDestBCAD(Vars.vvsfilename + "32.brx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.brx", assembly);
                                Class.LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.brx");
                                readResDestBCAD("BTManagedWrapper32.dll", Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", assembly);
                            }
                            // On the 32-bit BricsCAD branch only v20 to v22 use the v20 resource
                            // set. v23 and v24 fall through to the base set.
                            if (checkedIndexItem[2].ToLower().Contains("v20") || checkedIndexItem[2].ToLower().Contains("v21") ||
                                    checkedIndexItem[2].ToLower().Contains("v22"))
                            {
                                readResDestBCADV20("tiutilityx86.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", assembly);
                                readResDestBCADV20("Interop.BricscadAppx86.dll", Vars.IxdeRopath.ToString() + "\\Interop.BricscadApp.dll", assembly);
                                readResDestBCADV20("Interop.BricscadDbx86.dll", Vars.IxdeRopath.ToString() + "\\Interop.BricscadDb.dll", assembly);
                                readResDestBCADV20("IxdeRoBatchPlot.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoBatchPlot.dll", assembly);
                                readResDestBCADV20("Print As PDF.pc3", Vars.IxdeRopath.ToString() + "\\Print As PDF.pc3", assembly);
                            }
                            else
                            {
                                readResDestBCAD("tiutilityx86.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", assembly);
                                readResDestBCAD("Interop.BricscadAppx86.dll", Vars.IxdeRopath.ToString() + "\\Interop.BricscadApp.dll", assembly);
                                readResDestBCAD("Interop.BricscadDbx86.dll", Vars.IxdeRopath.ToString() + "\\Interop.BricscadDb.dll", assembly);
                            }
                        }
                        readResDestBCAD("IxdeRoTELE_refresh.lsp", Vars.IxdeRopath.ToString() + "\\IxdeRoTELE_refresh.lsp", assembly);
                        readResDestBCAD("DWG To PDF BCAD.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRo DWG To MEGA PDF BCAD.pc3", assembly);
                        readResDestBCAD("WPFControlsTELE.dll", Vars.IxdeRopath.ToString() + "\\WPFControlsTELE.dll", assembly);
                        readResDestBCAD("IxdeRoTELEgetApplicationStatus.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoTELEgetApplicationStatus.dll", assembly);
                        readResDestBCAD("IxdeRoTELECsBrxMgd.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoTELECsBrxMgd.dll", assembly);
                        readResDestBCAD("BATTEUICommands.dll", Vars.IxdeRopath.ToString() + "\\BATTEUICommands.dll", assembly);
                        readResDestBCAD("isocp2.shx", Vars.IxdeRopath.ToString() + "\\isocp2.shx", assembly);
                        readResDestBCAD("close.scr", Vars.IxdeRopath.ToString() + "\\close.scr", assembly);
                        // The shape font is placed in the program's Fonts folder. File.Copy throws
                        // if that folder does not exist.
                        File.Copy(Vars.IxdeRopath.ToString() + "\\isocp2.shx", checkedIndexItem[1] + "\\Fonts\\isocp2.shx", true);
                        AppendToRichTextBox(uiprogress.richtbk_Progress, "Extracting brx files ");
                        string existingContent = string.Empty;
                        StringBuilder sb = new StringBuilder();

                        // BricsCAD hooks go into two scripts in the program folder itself, not in
                        // Support: on_doc_load.lsp and on_start.lsp.
                        FileInfo fileInfoac = new FileInfo(checkedIndexItem[1] + "\\" + wsscriptname);
                        string existingContent1 = string.Empty;
                        FileInfo fileInfoac1 = new FileInfo(checkedIndexItem[1] + "\\" + wsscriptname1);
                        try
                        {
                            if (!fileInfoac.Exists)
                            {
                                File.WriteAllText(fileInfoac.FullName, "(princ)", System.Text.Encoding.UTF8);
                            }
                            if (!fileInfoac1.Exists)
                            {
                                File.WriteAllText(fileInfoac1.FullName, "(princ)", System.Text.Encoding.UTF8);
                            }
                            using (System.IO.FileStream fsSource = new System.IO.FileStream(fileInfoac.FullName, System.IO.FileMode.Open))
                            using (StreamReader reader_ac = new StreamReader(fsSource))
                            {
                                existingContent = reader_ac.ReadToEnd();
                            }
                            using (System.IO.FileStream fsSource = new System.IO.FileStream(fileInfoac1.FullName, System.IO.FileMode.Open))
                            using (StreamReader reader_bc = new StreamReader(fsSource))
                            {
                                existingContent1 = reader_bc.ReadToEnd();
                            }
                        }
                        catch (Exception ex)
                        {
                            Class.LogBL.WriteLog(ex.Message + " " + ex.StackTrace + " create/read " + fileInfoac.FullName);
                        }

                        // The BricsCAD script needs a trailing separator as well, because names
                        // are concatenated directly onto the escaped path.
                        if (!Vars.IxdeRopath.ToString().EndsWith("\\"))
                        {
                            Vars.IxdeRopath = Vars.IxdeRopath.ToString() + "\\";
                        }

                        string escapedAddonPath = Vars.IxdeRopath.ToString().Replace("\\", "\\\\");

                        FileInfo fileInfofrom_ac = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "_bcad.lsp");
                        using (System.IO.FileStream fsSource = new System.IO.FileStream(fileInfofrom_ac.FullName, System.IO.FileMode.Create))
                        using (StreamWriter srfrom_ac = new StreamWriter(fsSource, System.Text.Encoding.Default))
                        {
                            srfrom_ac.WriteLine("(setenv \"IXDEROPATH\" \"" + escapedAddonPath + "\")");
                            srfrom_ac.WriteLine("(if (eq (getenv \"IsBplotActive\") nil) (setenv \"IsBplotActive\" \"0\"))");
                            // The alert flags are session-level Lisp variables, so each alert is
                            // shown at most once per session even though the script runs per
                            // document.
                            srfrom_ac.WriteLine("(if (and (= teleuialertdisplayed nil) (findfile \"IxdeRoTELE.install\") (not (findfile \"" + checkedIndexItem[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\")))");
                            srfrom_ac.WriteLine("(progn");
                            srfrom_ac.WriteLine("(setq teleuialertdisplayed t)");
                            srfrom_ac.WriteLine("(setenv \"tele_ui_loaded\" \"0\")");
                            srfrom_ac.WriteLine("(setenv \"tele_validation_loaded\" \"0\")");
                            srfrom_ac.WriteLine("(setenv \"tele_validation_failed_reason\" \"ixderoteleui.dll missing\")");
                            srfrom_ac.WriteLine("(setenv \"tele_searchpath_loaded\" \"0\")");
                            srfrom_ac.WriteLine("(alert (strcat \"IxdeRo TELE har sluta fungera korrekt\" \"\n\n" + checkedIndexItem[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll fil är raderad.\" \"\n\nInstruktion för att reparera IxdeRo TELE installationen.\" \"\n\nSäng IxdeRo TELE och CAD program.\" \"\nStarta IxdeRo TELE Verktyg.\" \"\nReparationsprocessen kommer att startas automatiskt.\")))");
                            if (Vars.Is64BitOperatingSystem && !checkedIndexItem[2].ToLower().Contains("wow6432node"))
                                srfrom_ac.WriteLine("(if (and (= telebrxalertdisplayed nil) (findfile \"IxdeRoTELE.install\") (not (findfile \"" + Vars.IxdeRopath.Replace("\\", "\\\\") + Vars.vvsfilename + "64.brx\")))");
                            else
                                srfrom_ac.WriteLine("(if (and (= telebrxalertdisplayed nil) (findfile \"IxdeRoTELE.install\") (not (findfile \"" + Vars.IxdeRopath.Replace("\\", "\\\\") + Vars.vvsfilename + "32.brx\")))");
                            srfrom_ac.WriteLine("(progn");
                            srfrom_ac.WriteLine("(setq telebrxalertdisplayed t)");
                            srfrom_ac.WriteLine("(setenv \"tele_arx_loaded\" \"0\")");
                            srfrom_ac.WriteLine("(setenv \"tele_ui_loaded\" \"0\")");
                            srfrom_ac.WriteLine("(setenv \"tele_validation_loaded\" \"0\")");
                            srfrom_ac.WriteLine("(setenv \"tele_validation_failed_reason\" \"ixderotele.brx missing\")");
                            srfrom_ac.WriteLine("(setenv \"tele_searchpath_loaded\" \"0\")");
                            if (Vars.Is64BitOperatingSystem && !checkedIndexItem[2].ToLower().Contains("wow6432node"))
                                srfrom_ac.WriteLine("(alert (strcat \"IxdeRo TELE har sluta fungera korrekt\" \"\n\n" + Vars.IxdeRopath.Replace("\\", "\\\\") + Vars.vvsfilename + "64.brx fil är raderad.\" \"\n\nInstruktion för att reparera IxdeRo TELE installationen.\" \"\n\nSäng IxdeRo TELE och CAD program.\" \"\nStarta IxdeRo TELE Verktyg.\" \"\nReparationsprocessen kommer att startas automatiskt.\")))");
                            else
                                srfrom_ac.WriteLine("(alert (strcat \"IxdeRo TELE har sluta fungera korrekt\" \"\n\n" + Vars.IxdeRopath.Replace("\\", "\\\\") + Vars.vvsfilename + "32.brx fil är raderad.\" \"\n\nInstruktion för att reparera IxdeRo TELE installationen.\" \"\n\nSäng IxdeRo TELE och CAD program.\" \"\nStarta IxdeRo TELE Verktyg.\" \"\nReparationsprocessen kommer att startas automatiskt.\")))");
                            srfrom_ac.WriteLine("(progn");
                            // telestartup guards the whole load block, so menu, module and licence
                            // steps run once per session.
                            srfrom_ac.WriteLine("(if (= telestartup nil)");
                            srfrom_ac.WriteLine("(progn");
                            srfrom_ac.WriteLine("(setq telestartup t)");
                            srfrom_ac.WriteLine(" (if (and (findfile \"" + escapedAddonPath + Vars.vvsfilename + "_menuunload.lsp\") (not (findfile \"" + escapedAddonPath + Vars.vvsfilename + "_menuunload.done\")))");
                            srfrom_ac.WriteLine("   (progn");
                            srfrom_ac.WriteLine("        (if (menugroup \"TELED2\") (command \"_menuunload\" \"TELED2\"))");
                            srfrom_ac.WriteLine("        (setq unloadfile (open \"" + escapedAddonPath + Vars.vvsfilename + "_menuunload.done\" \"w\"))");
                            srfrom_ac.WriteLine("        (write-line \"(princ)\" unloadfile)");
                            srfrom_ac.WriteLine("        (close unloadfile)");
                            srfrom_ac.WriteLine("    )");
                            srfrom_ac.WriteLine("  )");
                            // The BricsCAD list of years stops at 2018. Later version strings
                            // leave SECURELOAD untouched.
                            srfrom_ac.WriteLine(" (if (or (= (substr (ver) 13 4) \"2014\") (= (substr (ver) 13 4) \"2015\") (= (substr (ver) 13 4) \"2016\") (= (substr (ver) 13 4) \"2017\") (= (substr (ver) 13 4) \"2018\")) (setvar \"SECURELOAD\" 0)) ");
                            srfrom_ac.WriteLine("(setq loaded (menugroup \"TELED2\"))");
                            srfrom_ac.WriteLine("(if (= loaded nil)");
                            srfrom_ac.WriteLine("(if (and (findfile \"" + checkedIndexItem[1].Replace("\\", "\\\\")+ "\\\\" + Vars.vvsfilename + "UI.dll\") (findfile \"" + escapedAddonPath + Vars.vvsfilename + ".cui\")) (command \"_menuload\" \"" + escapedAddonPath + Vars.vvsfilename + ".cui\") (if (or (= (findfile \"" + checkedIndexItem[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\") nil) (= (findfile \"" + escapedAddonPath + Vars.vvsfilename + ".cui\") nil)) (if (menugroup \"TELED2\") (command \"_menuunload\" \"TELED2\"))))");
                            srfrom_ac.WriteLine("(if (or (= (findfile \"" + checkedIndexItem[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\") nil) (= (findfile \"" + escapedAddonPath + Vars.vvsfilename + ".cui\") nil)) (if (menugroup \"TELED2\") (command \"_menuunload\" \"TELED2\"))))");
                            srfrom_ac.WriteLine("(if (menugroup \"TELED2\") (if (= (menucmd \"TELED2.pop1=?\") nil) (menucmd \"P6=+TELED2.POP1\")))");
                            if (Vars.Is64BitOperatingSystem && !checkedIndexItem[2].ToLower().Contains("wow6432node"))
                            {
                                srfrom_ac.WriteLine("(if (= (member \"" + Vars.vvsfilename + "64.brx\" (arx)) nil)");
                                // From v20 up, the .brx is not loaded while a batch plot is active
                                // (IsBplotActive not "0").
                                if (checkedIndexItem[2].ToLower().Contains("v20") || checkedIndexItem[2].ToLower().Contains("v21") ||
                                    checkedIndexItem[2].ToLower().Contains("v22") ||
                                    checkedIndexItem[2].ToLower().Contains("v23") ||
                                    checkedIndexItem[2].ToLower().Contains("v24"))
                                    srfrom_ac.WriteLine("(if (and (= (getenv \"IsBplotActive\") \"0\") (findfile \"" + checkedIndexItem[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\") (findfile \"" + escapedAddonPath + Vars.vvsfilename + "64.brx\")) (arxload \"" + escapedAddonPath + Vars.vvsfilename + "64.brx\"))");
                                else
                                    srfrom_ac.WriteLine("(if (and (findfile \"" + checkedIndexItem[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\") (findfile \"" + escapedAddonPath + Vars.vvsfilename + "64.brx\")) (arxload \"" + escapedAddonPath + Vars.vvsfilename + "64.brx\"))");
                                srfrom_ac.WriteLine(")");
                            }
                            else
                            {
                                srfrom_ac.WriteLine("(if (= (member \"" + Vars.vvsfilename + "32.brx\" (arx)) nil)");
                                if (checkedIndexItem[2].ToLower().Contains("v20") || checkedIndexItem[2].ToLower().Contains("v21") ||
                                    checkedIndexItem[2].ToLower().Contains("v22") ||
                                    checkedIndexItem[2].ToLower().Contains("v23") ||
                                    checkedIndexItem[2].ToLower().Contains("v24"))
                                    srfrom_ac.WriteLine("(if (and (= (getenv \"IsBplotActive\") \"0\") (findfile \"" + checkedIndexItem[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\") (findfile \"" + escapedAddonPath + Vars.vvsfilename + "32.brx\")) (arxload \"" + escapedAddonPath + Vars.vvsfilename + "32.brx\"))");
                                else
                                    srfrom_ac.WriteLine("(if (and (findfile \"" + checkedIndexItem[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\") (findfile \"" + escapedAddonPath + Vars.vvsfilename + "32.brx\")) (arxload \"" + escapedAddonPath + Vars.vvsfilename + "32.brx\"))");
                                srfrom_ac.WriteLine(")");
                            }
                            srfrom_ac.WriteLine("(if (findfile \"" + escapedAddonPath + Vars.vvsfilename + ".chk\")");
                            srfrom_ac.WriteLine("(progn (setenv \"TNEWINSTALL\" \"0\") (command \"._del\" \"" + escapedAddonPath + Vars.vvsfilename + ".chk\"))");
                            srfrom_ac.WriteLine("(setenv \"TNEWINSTALL\" \"1\")");
                            srfrom_ac.WriteLine(")");
                            srfrom_ac.WriteLine("(if (and (= teledLispLoaded nil) (= (getenv \"tvalidlicense\") \"TRUE\"))");
                            srfrom_ac.WriteLine("(if (and (findfile \"" + checkedIndexItem[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\") (findfile \"" + escapedAddonPath + Vars.vvsfilename + ".lsp\")) (load \"" + escapedAddonPath + Vars.vvsfilename + ".lsp\"))");
                            srfrom_ac.WriteLine(")");
                            srfrom_ac.WriteLine("(setvar \"insunits\" 4)");
                            srfrom_ac.WriteLine("(setvar \"INSUNITSDEFSOURCE\" 0)");
                            srfrom_ac.WriteLine("(setvar \"INSUNITSDEFTARGET\" 4)");
                            srfrom_ac.WriteLine("(setenv \"IXDEROPATH\" \"" + escapedAddonPath + "\")");
                            // CADAPPPATH is set only in the BricsCAD loader and carries the
                            // program folder with escaped separators.
                            srfrom_ac.WriteLine("(setenv \"CADAPPPATH\" \"" + checkedIndexItem[1].Replace("\\", "\\\\") + "\")");
                            srfrom_ac.WriteLine("(setvar \"DWGCHECK\" 0)");
                            srfrom_ac.WriteLine("(setvar \"SNAPTYPE\" 0)");
                            srfrom_ac.WriteLine(")");
                            srfrom_ac.WriteLine(")");
                            srfrom_ac.WriteLine(")");
                            srfrom_ac.WriteLine(")");
                            srfrom_ac.WriteLine(")");
                            srfrom_ac.WriteLine("(if (findfile \"IxdeRoTELE_getApplicationStatus.lsp\") (load \"IxdeRoTELE_getApplicationStatus.lsp\"))");
                            srfrom_ac.WriteLine("(if (findfile \"IxdeRoTELE_CBATTE.lsp\") (progn (load \"IxdeRoTELE_CBATTE.lsp\") (tele_brxmgd_loadc)))");
                        }
                        fileInfofrom_ac.CopyTo(checkedIndexItem[1] + "\\" + Vars.vvsfilename + "_bcad.lsp", true);
                        // The ACADLSPASDOC line is stripped from both scripts and re-added once at
                        // the front. This keeps a single copy even when earlier runs left it in
                        // the file.
                        existingContent = existingContent.Replace("(setvar \"ACADLSPASDOC\" 1)", string.Empty);
                        existingContent1 = existingContent1.Replace("(setvar \"ACADLSPASDOC\" 1)", string.Empty);
                        // Only the file name with its closing quote is matched. An existing hook
                        // for the same loader is therefore kept as is, whatever folder prefix it
                        // carries.
                        if (!existingContent.ToLower().Contains(Vars.vvsfilename.ToLower() + "_bcad.lsp\""))
                        {
                            using (System.IO.FileStream fsDest_ac = new System.IO.FileStream(checkedIndexItem[1] + "\\" + wsscriptname, System.IO.FileMode.Create))
                            using (StreamWriter sw_ac = new StreamWriter(fsDest_ac))
                            {
                                // The check runs on content from which the setting was just
                                // removed, so it always holds and the setting is always written
                                // first.
                                if (!existingContent.ToLower().Contains("(setvar \"acadlspasdoc\" 1)"))
                                {
                                    sw_ac.Write("(setvar \"ACADLSPASDOC\" 1)");
                                }
                                // The program folder is concatenated straight onto the file name
                                // with no separator here. This differs from the AutoCAD hook,
                                // which inserts an escaped backslash.
                                sw_ac.WriteLine("(if (findfile \"" + checkedIndexItem[1].Replace("\\", "\\\\") + Vars.vvsfilename + "_bcad.lsp\") (load \"" + checkedIndexItem[1].Replace("\\", "\\\\") + Vars.vvsfilename + "_bcad.lsp\"))");
                                sw_ac.Write(existingContent);
                            }
                        }
                        else
                        {
                            using (System.IO.FileStream fsDest_ac = new System.IO.FileStream(checkedIndexItem[1] + "\\" + wsscriptname, System.IO.FileMode.Create))
                            using (StreamWriter sw_ac = new StreamWriter(fsDest_ac))
                            {
                                if (!existingContent.ToLower().Contains("(setvar \"acadlspasdoc\" 1)"))
                                {
                                    sw_ac.Write("(setvar \"ACADLSPASDOC\" 1)");
                                }
                                sw_ac.Write(existingContent);
                            }
                        }
                        // on_start.lsp follows the same rule as on_doc_load.lsp: one ACADLSPASDOC
                        // line at the top, and the hook added only when the loader name is absent.
                        if (!existingContent1.ToLower().Contains(Vars.vvsfilename.ToLower() + "_bcad.lsp\""))
                        {
                            using (System.IO.FileStream fsDest_ac = new System.IO.FileStream(checkedIndexItem[1] + "\\" + wsscriptname1, System.IO.FileMode.Create))
                            using (StreamWriter sw_ac = new StreamWriter(fsDest_ac))
                            {
                                if (!existingContent1.ToLower().Contains("(setvar \"acadlspasdoc\" 1)"))
                                {
                                    sw_ac.Write("(setvar \"ACADLSPASDOC\" 1)");
                                }
                                sw_ac.WriteLine("(if (findfile \"" + checkedIndexItem[1].Replace("\\", "\\\\") + Vars.vvsfilename + "_bcad.lsp\") (load \"" + checkedIndexItem[1].Replace("\\", "\\\\") + Vars.vvsfilename + "_bcad.lsp\"))");
                                sw_ac.Write(existingContent1);
                            }
                        }
                        else
                        {
                            using (System.IO.FileStream fsDest_ac = new System.IO.FileStream(checkedIndexItem[1] + "\\" + wsscriptname1, System.IO.FileMode.Create))
                            using (StreamWriter sw_ac = new StreamWriter(fsDest_ac))
                            {
                                if (!existingContent1.ToLower().Contains("(setvar \"acadlspasdoc\" 1)"))
                                {
                                    sw_ac.Write("(setvar \"ACADLSPASDOC\" 1)");
                                }
                                sw_ac.Write(existingContent1);
                            }
                        }
                        FileInfo icadMenu = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "_icad.mnu");
                        icadMenu.Delete();
                        Class.LogBL.WriteLog(checkedIndexItem[1] + "\\" + wsscriptname + " Updated");
                        AppendToRichTextBox(uiprogress.richtbk_Progress, new FileInfo(checkedIndexItem[1] + "\\" + wsscriptname).FullName + " Updated");
                        readResDestBCAD("IxdeRo PDF Writer_bcad_A3L.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRo PDF Writer_bcad_A3L.pc3", assembly);
                        readResDestBCAD("IxdeRo PDF Writer_bcad_A4L.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRo PDF Writer_bcad_A4L.pc3", assembly);
                        readResDestBCAD("IxdeRo PDF Writer_bcad_A3P.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRo PDF Writer_bcad_A3P.pc3", assembly);
                        readResDestBCAD("IxdeRo PDF Writer_bcad_A4P.pc3", Vars.IxdeRopath.ToString() + "\\IxdeRo PDF Writer_bcad_A4P.pc3", assembly);
                    }
                    else if (checkedIndexItem[2].ToLower().Contains("zwcad"))
                    {
                        Class.LogBL.WriteLog("zwcad ");
                        isProgeCAD = false;
                        wsscriptname = "zwcad2015.lsp";
                        try
                        {
                            // For ZWCAD a failed rename is logged and installation continues. Any
                            // leftover pc5 is deleted in the cleanup at line 1695.
                            File.Move(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_zwcad2015.pc5", Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF.pc5");
                        }
                        catch (Exception ex)
                        {
                            Class.LogBL.WriteLog(ex.Message + " " + ex.StackTrace);
                        }
                        readResDestZW(Vars.vvsfilename + "32.zrx", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.zrx", assembly);
                        readResDestZW("tiutility.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", assembly);
                        Class.LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "32.zrx");
                        AppendToRichTextBox(uiprogress.richtbk_Progress, "Extracting zrx files ");
                        string existingContent = string.Empty;
                        StringBuilder sb = new StringBuilder();

                        FileInfo fileInfoac = new FileInfo(checkedIndexItem[1] + "\\Support\\" + wsscriptname);
                        try
                        {
                            if (!fileInfoac.Exists)
                            {
                                File.WriteAllText(fileInfoac.FullName, "(princ)", System.Text.Encoding.UTF8);
                            }
                            using (System.IO.FileStream fsSource = new System.IO.FileStream(fileInfoac.FullName, System.IO.FileMode.Open))
                            using (StreamReader reader_ac = new StreamReader(fsSource))
                            {
                                existingContent = reader_ac.ReadToEnd();
                            }
                        }
                        catch (Exception ex)
                        {
                            Class.LogBL.WriteLog(ex.Message + " " + ex.StackTrace + " create/read " + fileInfoac.FullName);
                        }
                        // The trailing separator is made sure of here too, because the generated
                        // ZWCAD script concatenates file names directly onto the escaped path.
                        if (!Vars.IxdeRopath.ToString().EndsWith("\\"))
                        {
                            Vars.IxdeRopath = Vars.IxdeRopath.ToString() + "\\";
                        }
                        string escapedAddonPath = Vars.IxdeRopath.ToString().Replace("\\", "\\\\");

                        FileInfo fileInfofrom_ac = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "_zcad.lsp");
                        // StreamWriter from CreateText is closed explicitly at line 1101. An
                        // exception in between leaves the file open until finalisation.
                        StreamWriter sr = fileInfofrom_ac.CreateText();
                        sr.WriteLine(" (if (and (findfile \"" + escapedAddonPath + Vars.vvsfilename + "_menuunload.lsp\") (not (findfile \"" + escapedAddonPath + Vars.vvsfilename + "_menuunload.done\")))");
                        sr.WriteLine("   (progn");
                        sr.WriteLine("        (if (menugroup \"TELED2\") (command \"_menuunload\" \"TELED2\"))");
                        sr.WriteLine("        (setq unloadfile (open \"" + escapedAddonPath + Vars.vvsfilename + "_menuunload.done\" \"w\"))");
                        sr.WriteLine("        (write-line \"(princ)\" unloadfile)");
                        sr.WriteLine("        (close unloadfile)");
                        sr.WriteLine("    )");
                        sr.WriteLine("  )");
                        // In the ZWCAD script, SECURELOAD is turned off only when the version
                        // string carries 2014.
                        sr.WriteLine(" (if (= (substr (ver) 13 4) \"2014\") (setvar \"SECURELOAD\" 0)) ");
                        sr.WriteLine("(setq loaded (menugroup \"TELED2\"))");
                        sr.WriteLine("(if (= loaded nil)");
                        // The ZWCAD script joins the program folder and file names without an
                        // added separator. The hook at line 1103 is matched with the same form.
                        sr.WriteLine("(if (and (findfile \"" + checkedIndexItem[1].Replace("\\", "\\\\") + Vars.vvsfilename + "UI.dll\") (findfile \"" + escapedAddonPath + Vars.vvsfilename + ".mnu\")) (command \"_menuload\" \"" + escapedAddonPath + Vars.vvsfilename + ".mnu\") (if (or (= (findfile \"" + checkedIndexItem[1].Replace("\\", "\\\\") + Vars.vvsfilename + "UI.dll\") nil)) (if (menugroup \"TELED2\") (command \"_menuunload\" \"TELED2\"))))");
                        sr.WriteLine("(if (or (= (findfile \"" + checkedIndexItem[1].Replace("\\", "\\\\") + Vars.vvsfilename + "UI.dll\") nil) (= (findfile \"" + escapedAddonPath + Vars.vvsfilename + ".mnu\") nil)) (if (menugroup \"TELED2\") (command \"_menuunload\" \"TELED2\"))))");
                        sr.WriteLine("(if (menugroup \"TELED2\") (if (= (menucmd \"TELED2.pop1=?\") nil) (menucmd \"P6=+TELED2.POP1\")))");
                        sr.WriteLine("(if (= (member \"" + Vars.vvsfilename + "32.zrx\" (arx)) nil)");
                        sr.WriteLine("(if (and (findfile \"" + checkedIndexItem[1].Replace("\\", "\\\\") + Vars.vvsfilename + "UI.dll\") (findfile \"" + escapedAddonPath + Vars.vvsfilename + "32.zrx\")) (arxload \"" + escapedAddonPath + Vars.vvsfilename + "32.zrx\"))");
                        sr.WriteLine(")");
                        sr.WriteLine("(if (and (= teledLispLoaded nil) (= (getenv \"tvalidlicense\") \"TRUE\"))");
                        sr.WriteLine("(if (and (findfile \"" + checkedIndexItem[1].Replace("\\", "\\\\") + Vars.vvsfilename + "UI.dll\") (findfile \"" + escapedAddonPath + Vars.vvsfilename + ".lsp\")) (load \"" + escapedAddonPath + Vars.vvsfilename + ".lsp\"))");
                        sr.WriteLine(")");
                        sr.WriteLine("(setvar \"insunits\" 4)");
                        sr.WriteLine("(setvar \"INSUNITSDEFSOURCE\" 0)");
                        sr.WriteLine("(setvar \"INSUNITSDEFTARGET\" 4)");
                        sr.WriteLine("(setenv \"IXDEROPATH\" \"" + escapedAddonPath + "\")");
                        sr.WriteLine("(setvar \"DWGCHECK\" 0)");
                        sr.WriteLine("(setvar \"SNAPTYPE\" 0)");
                        sr.Close();
                        fileInfofrom_ac.CopyTo(checkedIndexItem[1] + "\\" + Vars.vvsfilename + "_zcad.lsp", true);
                        if (!existingContent.ToLower().Contains("(load \"" + checkedIndexItem[1].Replace("\\", "\\\\").ToLower() + Vars.vvsfilename.ToLower() + "_zcad.lsp\")"))
                        {
                            using (System.IO.FileStream fsDest_ac = new System.IO.FileStream(checkedIndexItem[1] + "\\Support\\" + wsscriptname, System.IO.FileMode.Create))
                            using (StreamWriter sw_ac = new StreamWriter(fsDest_ac))
                            {
                                sw_ac.WriteLine("(if (findfile \"" + checkedIndexItem[1].Replace("\\", "\\\\") + Vars.vvsfilename + "_zcad.lsp\") (load \"" + checkedIndexItem[1].Replace("\\", "\\\\") + Vars.vvsfilename + "_zcad.lsp\"))");
                                sw_ac.Write(existingContent);
                            }
                        }
                        FileInfo icadMenu = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "_icad.mnu");
                        icadMenu.Delete();
                        Class.LogBL.WriteLog(checkedIndexItem[1] + "\\Support\\" + wsscriptname + " Updated");
                        AppendToRichTextBox(uiprogress.richtbk_Progress, new FileInfo(checkedIndexItem[1] + "\\Support\\" + wsscriptname).FullName + " Updated");
                    }
                    else if (checkedIndexItem[2].ToLower().Contains("progecad"))
                    {
                        isProgeCAD = true;
                        // ProgeCAD needs the two slide libraries in the program folder as well as
                        // in the add-on folder.
                        string[] slideLibraries = { "SLBTELE.slb", "TELESLB.slb" };
                        // The ProgeCAD extras continue the counter from just past the main list,
                        // so the bar keeps moving forward instead of restarting.
                        incr = Files.Length + 1;
                        foreach (string name in slideLibraries)
                        {
                            readRes(name, Vars.IxdeRopath.ToString(), assembly);
                            File.Copy(Vars.IxdeRopath.ToString() + "\\" + name, checkedIndexItem[1] + "\\" + name, true);
                            Class.LogBL.WriteLog("Copied " + Vars.IxdeRopath.ToString() + "\\" + name);
                            uithread = new System.Threading.Thread((() =>
                            {
                                UpdateProgress(uiprogress.lbl_Progress, "Kopiera filer: " + name + "...");
                            }));
                            uithread.Start();
                            Class.LogBL.WriteLog("Kopiera filer: " + Vars.IxdeRopath.ToString() + "\\" + name + "...");
                            int copied = incr;
                            uithread = new System.Threading.Thread((() =>
                            {
                                SetProgressBarValue(uiprogress.progressBar1, ((copied * 100.0) / (Files.Length + pdfWriterFiles.Length + pdfWriterDriverFiles.Length + pdfWriterDriverX64Files.Length)) * 1.0);
                            }));
                            uithread.Start();
                            incr = incr + 1;
                            uithread = new System.Threading.Thread((() =>
                            {
                                UpdateProgressLayout(uiprogress);
                            }));
                            uithread.Start();
                        }
                        // The ProgeCAD script builder needs the same trailing separator rule
                        // before the escaped path is built.
                        if (!Vars.IxdeRopath.ToString().EndsWith("\\"))
                        {
                            Vars.IxdeRopath = Vars.IxdeRopath.ToString() + "\\";
                        }
                        string escapedAddonPath = Vars.IxdeRopath.ToString().Replace("\\", "\\\\");
                        string existingContent = string.Empty;
                        AppendToRichTextBox(uiprogress.richtbk_Progress, "Extracting progecad plugin dll");
                        wsscriptname = string.Empty;
                        // r11 uses the 2011 script and plain extraction. The long list below
                        // shares the 2013 script name. Any other ProgeCAD key leaves wsscriptname
                        // empty, and the script path then names the add-on folder.
                        if (checkedIndexItem[2].ToLower().Contains("r11"))
                        {
                            wsscriptname = Vars.vvsfilename + "_icad2011.lsp";
                            readRes(Vars.vvsfilename + "32.dll", Vars.IxdeRopath.ToString(), assembly);
                        }
                        else if (checkedIndexItem[2].ToLower().Contains("r13") || checkedIndexItem[2].ToLower().Contains("r14")
                            || checkedIndexItem[2].ToLower().Contains("r15") || checkedIndexItem[2].ToLower().Contains("r16")
                            || checkedIndexItem[2].ToLower().Contains("r17") || checkedIndexItem[2].ToLower().Contains("r18")
                            || checkedIndexItem[2].ToLower().Contains("r19") || checkedIndexItem[2].ToLower().Contains("r20")
                            || checkedIndexItem[2].ToLower().Contains("r21") || checkedIndexItem[2].ToLower().Contains("r22")
                            || checkedIndexItem[2].ToLower().Contains("r24"))
                        {
                            wsscriptname = Vars.eldirektfilename + "_icad2013.lsp";
                            if (checkedIndexItem[2].ToLower().Contains("r17"))
                            {
                                if (Vars.Is64BitOperatingSystem && !checkedIndexItem[2].ToLower().Contains("wow6432node"))
                                {
                                    readResDesticad2017(Vars.eldirektfilename + "64.dll", Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "64.dll", assembly);
                                    readResDesticad2017("TManagedWrapperx64.dll", Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll", assembly);
                                }
                                else
                                {
                                    readResDesticad2017(Vars.eldirektfilename + "32.dll", Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "32.dll", assembly);
                                    readResDesticad2017("TManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll", assembly);
                                }
                                readResDesticad2017("pcad.exe.config", Vars.IxdeRopath.ToString() + "\\pcad.exe.config", assembly);
                                readResDesticad2017("Interop.IntelliCAD.dll", Vars.IxdeRopath.ToString() + "\\Interop.IntelliCAD.dll", assembly);
                            }
                            else if (checkedIndexItem[2].ToLower().Contains("r18"))
                            {
                                if (Vars.Is64BitOperatingSystem && !checkedIndexItem[2].ToLower().Contains("wow6432node"))
                                {
                                    readResDesticad2018(Vars.eldirektfilename + "64.dll", Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "64.dll", assembly);
                                    readResDesticad2018("TManagedWrapperx64.dll", Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll", assembly);
                                }
                                else
                                {
                                    readResDesticad2018(Vars.eldirektfilename + "32.dll", Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "32.dll", assembly);
                                    readResDesticad2018("TManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll", assembly);
                                }
                                readResDesticad2018("pcad.exe.config", Vars.IxdeRopath.ToString() + "\\pcad.exe.config", assembly);
                                readResDesticad2018("Interop.IntelliCAD.dll", Vars.IxdeRopath.ToString() + "\\Interop.IntelliCAD.dll", assembly);
                                readResDesticad2018("WPFControlsTELE.dll", Vars.IxdeRopath.ToString() + "\\WPFControlsTELE.dll", assembly);
                                readResDesticad2018("IxdeRoTELEgetApplicationStatus.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoTELEgetApplicationStatus.dll", assembly);
                            }
                            else if (checkedIndexItem[2].ToLower().Contains("r19"))
                            {
                                if (Vars.Is64BitOperatingSystem && !checkedIndexItem[2].ToLower().Contains("wow6432node"))
                                {
                                    readResDesticad2019(Vars.eldirektfilename + "64.dll", Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "64.dll", assembly);
                                    // The r19 wrapper, config and interop come from the 2018
                                    // resource set, while the main module comes from the 2019 set.
                                    readResDesticad2018("TManagedWrapperx64.dll", Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll", assembly);
                                }
                                else
                                {
                                    readResDesticad2019(Vars.eldirektfilename + "32.dll", Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "32.dll", assembly);
                                    readResDesticad2018("TManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll", assembly);
                                }
                                readResDesticad2018("pcad.exe.config", Vars.IxdeRopath.ToString() + "\\pcad.exe.config", assembly);
                                readResDesticad2018("Interop.IntelliCAD.dll", Vars.IxdeRopath.ToString() + "\\Interop.IntelliCAD.dll", assembly);
                                readResDesticad2019("WPFControlsTELE.dll", Vars.IxdeRopath.ToString() + "\\WPFControlsTELE.dll", assembly);
                                readResDesticad2019("IxdeRoTELEgetApplicationStatus.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoTELEgetApplicationStatus.dll", assembly);
                            }
                            else if (checkedIndexItem[2].ToLower().Contains("r20"))
                            {
                                if (Vars.Is64BitOperatingSystem && !checkedIndexItem[2].ToLower().Contains("wow6432node"))
                                {
                                    readResDesticad2020(Vars.eldirektfilename + "64.dll", Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "64.dll", assembly);
                                    readResDesticad2020("TManagedWrapperx64.dll", Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll", assembly);
                                }
                                else
                                {
                                    readResDesticad2020(Vars.eldirektfilename + "32.dll", Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "32.dll", assembly);
                                    readResDesticad2020("TManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll", assembly);
                                }
                                readResDesticad2018("pcad.exe.config", Vars.IxdeRopath.ToString() + "\\pcad.exe.config", assembly);
                                readResDesticad2018("Interop.IntelliCAD.dll", Vars.IxdeRopath.ToString() + "\\Interop.IntelliCAD.dll", assembly);
                                readResDesticad2020("WPFControlsTELE.dll", Vars.IxdeRopath.ToString() + "\\WPFControlsTELE.dll", assembly);
                                readResDesticad2020("IxdeRoTELEgetApplicationStatus.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoTELEgetApplicationStatus.dll", assembly);
                                readResDesticad2020("IxdeRoTELECsIrxMgd.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoTELECsIrxMgd.dll", assembly);
                            }
                            else if (checkedIndexItem[2].ToLower().Contains("r21"))
                            {
                                if (Vars.Is64BitOperatingSystem && !checkedIndexItem[2].ToLower().Contains("wow6432node"))
                                {
                                    readResDesticad2021(Vars.eldirektfilename + "64.dll", Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "64.dll", assembly);
                                    readResDesticad2021("TManagedWrapperx64.dll", Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll", assembly);
                                }
                                else
                                {
                                    readResDesticad2021(Vars.eldirektfilename + "32.dll", Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "32.dll", assembly);
                                    readResDesticad2021("TManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll", assembly);
                                }
                                readResDesticad2018("pcad.exe.config", Vars.IxdeRopath.ToString() + "\\pcad.exe.config", assembly);
                                readResDesticad2018("Interop.IntelliCAD.dll", Vars.IxdeRopath.ToString() + "\\Interop.IntelliCAD.dll", assembly);
                                readResDesticad2020("WPFControlsTELE.dll", Vars.IxdeRopath.ToString() + "\\WPFControlsTELE.dll", assembly);
                                readResDesticad2020("IxdeRoTELEgetApplicationStatus.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoTELEgetApplicationStatus.dll", assembly);
                                readResDesticad2020("IxdeRoTELECsIrxMgd.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoTELECsIrxMgd.dll", assembly);
                            }
                            else if (checkedIndexItem[2].ToLower().Contains("r22"))
                            {
                                if (Vars.Is64BitOperatingSystem && !checkedIndexItem[2].ToLower().Contains("wow6432node"))
                                {
                                    readResDesticad2022(Vars.eldirektfilename + "64.dll", Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "64.dll", assembly);
                                    readResDesticad2022("TManagedWrapperx64.dll", Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll", assembly);
                                }
                                else
                                {
                                    readResDesticad2022(Vars.eldirektfilename + "32.dll", Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "32.dll", assembly);
                                    readResDesticad2022("TManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll", assembly);
                                }
                                readResDesticad2018("pcad.exe.config", Vars.IxdeRopath.ToString() + "\\pcad.exe.config", assembly);
                                readResDesticad2022("Interop.IntelliCAD.dll", Vars.IxdeRopath.ToString() + "\\Interop.IntelliCAD.dll", assembly);
                                readResDesticad2022("WPFControlsTELE.dll", Vars.IxdeRopath.ToString() + "\\WPFControlsTELE.dll", assembly);
                                readResDesticad2022("IxdeRoTELEgetApplicationStatus.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoTELEgetApplicationStatus.dll", assembly);
                                readResDesticad2022("IxdeRoTELECsIrxMgd.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoTELECsIrxMgd.dll", assembly);
                                readResDesticad2022("tiutility.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", assembly);
                            }
                            else if (checkedIndexItem[2].ToLower().Contains("r24"))
                            {
                                if (Vars.Is64BitOperatingSystem && !checkedIndexItem[2].ToLower().Contains("wow6432node"))
                                {
                                    readResDesticad2024(Vars.eldirektfilename + "64.dll", Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "64.dll", assembly);
                                    readResDesticad2024("TManagedWrapperx64.dll", Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll", assembly);
                                }
                                else
                                {
                                    readResDesticad2024(Vars.eldirektfilename + "32.dll", Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "32.dll", assembly);
                                    readResDesticad2024("TManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll", assembly);
                                }
                                readResDesticad2018("pcad.exe.config", Vars.IxdeRopath.ToString() + "\\pcad.exe.config", assembly);
                                readResDesticad2024("Interop.IntelliCAD.dll", Vars.IxdeRopath.ToString() + "\\Interop.IntelliCAD.dll", assembly);
                                readResDesticad2024("WPFControlsTELE.dll", Vars.IxdeRopath.ToString() + "\\WPFControlsTELE.dll", assembly);
                                readResDesticad2024("IxdeRoTELEgetApplicationStatus.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoTELEgetApplicationStatus.dll", assembly);
                                readResDesticad2024("IxdeRoTELECsIrxMgd.dll", Vars.IxdeRopath.ToString() + "\\IxdeRoTELECsIrxMgd.dll", assembly);
                                readResDesticad2024("tiutility.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", assembly);
                            }
                            else
                            {
                                // This fallback is reached only for listed releases without their
                                // own branch (r13 to r16). They get the 32-bit module, the managed
                                // test command and the NETLOAD module.
                                readResDest(Vars.eldirektfilename + "32.dll", Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "32.dll", assembly);
                                readResDest("TManagedWrapper.dll", Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll", assembly);
                                readResDest("ManagedTestCommand.dll", Vars.IxdeRopath.ToString() + "\\ManagedTestCommand.dll", assembly);
                                readResDest("NETLOADCommand_3.05_9.irx", Vars.IxdeRopath.ToString() + "\\NETLOADCommand_3.05_9.irx", assembly);
                            }
                            FileInfo icadMenu = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "_icad.mnu");
                            FileInfo addonMenu = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".mnu");
                            FileInfo addonDll = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".dll");
                            // An existing .mnu is removed first because FileInfo.MoveTo will not
                            // overwrite. The IntelliCAD menu then takes the common name.
                            if (addonMenu.Exists)
                                addonMenu.Delete();
                            if (icadMenu.Exists)
                                icadMenu.MoveTo(addonMenu.FullName);
                            // This loop has no timeout. It waits until the renamed menu file is
                            // visible on disk, so if neither _icad.mnu nor .mnu exists at this
                            // point, the installer blocks here forever.
                            while (!addonMenu.Exists)
                            {
                                System.Threading.Thread.Sleep(100);
                                addonMenu.Refresh();
                            }
                            // This loop also has no timeout. It blocks until the add-on .dll named
                            // by vvsfilename exists in the add-on folder.
                            while (!addonDll.Exists)
                            {
                                System.Threading.Thread.Sleep(100);
                                addonDll.Refresh();
                            }
                            // r17 drops the menu just moved in and renames the _icad_2017 menu to
                            // the common name instead. Both branches delete the leftover
                            // _icad.cui.
                            if (checkedIndexItem[2].ToLower().Contains("r17"))
                            {
                                addonMenu.Delete();
                                FileInfo icad2017Menu = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "_icad_2017.mnu");
                                FileInfo menuFor2017 = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".mnu");
                                if (menuFor2017.Exists)
                                    menuFor2017.Delete();
                                if (icad2017Menu.Exists)
                                    icad2017Menu.MoveTo(menuFor2017.FullName);
                                FileInfo icadCui = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "_icad.cui");
                                if (icadCui.Exists)
                                    icadCui.Delete();

                            }
                            else
                            {
                                FileInfo icad2017Menu = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "_icad_2017.mnu");
                                if (icad2017Menu.Exists)
                                    icad2017Menu.Delete();
                                FileInfo icadCui = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "_icad.cui");
                                if (icadCui.Exists)
                                    icadCui.Delete();

                            }
                            readRes(Vars.eldirektfilename + "_icon.mnu", Vars.IxdeRopath.ToString(), assembly);
                            FileInfo iconMenu = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "_icon.mnu");
                            FileInfo iconMenuTarget = new FileInfo(checkedIndexItem[1] + "\\" + Vars.eldirektfilename + "_icon.mnu");
                            iconMenu.CopyTo(iconMenuTarget.FullName, true);
                        }


                        // escapedAddonPath here is the escaped form with doubled separators. Windows
                        // path APIs treat repeated separators as one, so the file still lands in
                        // the add-on folder.
                        FileInfo fileInfofrom_ac = new FileInfo(escapedAddonPath + "\\" + wsscriptname);
                        using (System.IO.FileStream fsSource = new System.IO.FileStream(fileInfofrom_ac.FullName, System.IO.FileMode.Create))
                        using (StreamWriter srfrom_ac = new StreamWriter(fsSource,System.Text.Encoding.Default))
                        {
                            srfrom_ac.WriteLine("(setenv \"IXDEROPATH\" \"" + escapedAddonPath + "\")");
                            srfrom_ac.WriteLine("(if (eq (getenv \"IsBplotActive\") nil) (setenv \"IsBplotActive\" \"0\"))");
                            srfrom_ac.WriteLine("(if (and (findfile \"IxdeRoTELE.install\") (not (findfile \"" + checkedIndexItem[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\")))");
                            srfrom_ac.WriteLine("(progn");
                            srfrom_ac.WriteLine("(setenv \"tele_ui_loaded\" \"0\")");
                            srfrom_ac.WriteLine("(setenv \"tele_validation_loaded\" \"0\")");
                            srfrom_ac.WriteLine("(setenv \"tele_validation_failed_reason\" \"ixderoteleui.dll missing\")");
                            srfrom_ac.WriteLine("(setenv \"tele_searchpath_loaded\" \"0\")");
                            srfrom_ac.WriteLine("(alert (strcat \"IxdeRo TELE har sluta fungera korrekt\" \"\n\n" + checkedIndexItem[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll fil är raderad.\" \"\n\nInstruktion för att reparera IxdeRo TELE installationen.\" \"\n\nSäng IxdeRo TELE och CAD program.\" \"\nStarta IxdeRo TELE Verktyg.\" \"\nReparationsprocessen kommer att startas automatiskt.\")))");
                            if (Vars.Is64BitOperatingSystem && !checkedIndexItem[2].ToLower().Contains("wow6432node"))
                                srfrom_ac.WriteLine("(if (and (findfile \"IxdeRoTELE.install\") (not (findfile \"" + Vars.IxdeRopath.Replace("\\", "\\\\") + Vars.vvsfilename + "64.dll\")))");
                            else
                                srfrom_ac.WriteLine("(if (and (findfile \"IxdeRoTELE.install\") (not (findfile \"" + Vars.IxdeRopath.Replace("\\", "\\\\") + Vars.vvsfilename + "32.dll\")))");
                            srfrom_ac.WriteLine("(progn");
                            srfrom_ac.WriteLine("(setenv \"tele_arx_loaded\" \"0\")");
                            srfrom_ac.WriteLine("(setenv \"tele_ui_loaded\" \"0\")");
                            srfrom_ac.WriteLine("(setenv \"tele_validation_loaded\" \"0\")");
                            srfrom_ac.WriteLine("(setenv \"tele_validation_failed_reason\" \"ixderotele.dll missing\")");
                            srfrom_ac.WriteLine("(setenv \"tele_searchpath_loaded\" \"0\")");
                            if (Vars.Is64BitOperatingSystem && !checkedIndexItem[2].ToLower().Contains("wow6432node"))
                                srfrom_ac.WriteLine("(alert (strcat \"IxdeRo TELE har sluta fungera korrekt\" \"\n\n" + Vars.IxdeRopath.Replace("\\", "\\\\") + Vars.vvsfilename + "64.dll fil är raderad.\" \"\n\nInstruktion för att reparera IxdeRo TELE installationen.\" \"\n\nSäng IxdeRo TELE och CAD program.\" \"\nStarta IxdeRo TELE Verktyg.\" \"\nReparationsprocessen kommer att startas automatiskt.\")))");
                            else
                                srfrom_ac.WriteLine("(alert (strcat \"IxdeRo TELE har sluta fungera korrekt\" \"\n\n" + Vars.IxdeRopath.Replace("\\", "\\\\") + Vars.vvsfilename + "32.dll fil är raderad.\" \"\n\nInstruktion för att reparera IxdeRo TELE installationen.\" \"\n\nSäng IxdeRo TELE och CAD program.\" \"\nStarta IxdeRo TELE Verktyg.\" \"\nReparationsprocessen kommer att startas automatiskt.\")))");
                            srfrom_ac.WriteLine("(progn");
                            srfrom_ac.WriteLine(" (if (and (findfile \"" + escapedAddonPath + Vars.vvsfilename + "_menuunload.lsp\") (not (findfile \"" + escapedAddonPath + Vars.vvsfilename + "_menuunload.done\")))");
                            srfrom_ac.WriteLine("   (progn");
                            srfrom_ac.WriteLine("        (if (menugroup \"TELED2\") (command \"_menuunload\" \"TELED2\"))");
                            srfrom_ac.WriteLine("        (setq unloadfile (open \"" + escapedAddonPath + Vars.vvsfilename + "_menuunload.done\" \"w\"))");
                            srfrom_ac.WriteLine("        (write-line \"(princ)\" unloadfile)");
                            srfrom_ac.WriteLine("        (close unloadfile)");
                            srfrom_ac.WriteLine("    )");
                            srfrom_ac.WriteLine("  )");
                            srfrom_ac.WriteLine("(setq loaded (menugroup \"TELED2\"))");
                            // lspicad records whether the UI assembly exists. The menu and module
                            // are loaded only when it does and the menu group is absent.
                            srfrom_ac.WriteLine("(if (= (findfile \"" + checkedIndexItem[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\") nil) (setq lspicad nil) (setq lspicad t))");
                            srfrom_ac.WriteLine("(if (and (= lspicad t) (= loaded nil))");
                            srfrom_ac.WriteLine("(if (and (findfile \"" + escapedAddonPath + Vars.vvsfilename + ".mnu\") (findfile \"" + checkedIndexItem[1].Replace("\\", "\\\\")+ "\\\\" + Vars.vvsfilename + "UI.dll\")) (progn (setq loaded t) (command \"_menuload\" \"" + escapedAddonPath + Vars.vvsfilename + ".mnu\")) (progn (setq loaded nil) (if (menugroup \"TELED2\") (command \"_menuunload\" \"TELED2\"))))");
                            srfrom_ac.WriteLine("(if (= (findfile \"" + checkedIndexItem[1].Replace("\\", "\\\\")+ "\\\\" + Vars.vvsfilename + "UI.dll\") nil) (progn (setq loaded nil) (if (menugroup \"TELED2\") (command \"_menuunload\" \"TELED2\")))))");
                            if (checkedIndexItem[2].ToLower().Contains("r13") || checkedIndexItem[2].ToLower().Contains("r14")
                                || checkedIndexItem[2].ToLower().Contains("r15") || checkedIndexItem[2].ToLower().Contains("r16")
                                || checkedIndexItem[2].ToLower().Contains("r17") || checkedIndexItem[2].ToLower().Contains("r18")
                                || checkedIndexItem[2].ToLower().Contains("r19") || checkedIndexItem[2].ToLower().Contains("r20")
                                || checkedIndexItem[2].ToLower().Contains("r21") || checkedIndexItem[2].ToLower().Contains("r22")
                                || checkedIndexItem[2].ToLower().Contains("r24"))
                            {
                                if (Vars.Is64BitOperatingSystem && !checkedIndexItem[2].ToLower().Contains("wow6432node"))
                                {
                                    // Listed releases compare the lower-cased full path against
                                    // (ads), so a case difference does not cause a second xload.
                                    // The else branch compares the path as written.
                                    srfrom_ac.WriteLine("(if (/= loaded nil) (if (= (member (strcase \"" + escapedAddonPath + Vars.vvsfilename + "64.dll\" t) (ads)) nil)");
                                }
                                else
                                {
                                    srfrom_ac.WriteLine("(if (/= loaded nil) (if (= (member (strcase \"" + escapedAddonPath + Vars.vvsfilename + "32.dll\" t) (ads)) nil)");
                                }
                            }
                            else
                            {
                                srfrom_ac.WriteLine("(if (/= loaded nil) (if (= (member \"" + escapedAddonPath + Vars.vvsfilename + "32.dll\" (ads)) nil)");
                            }
                            // teled_dll_loaded is set before xload is attempted, whether or not
                            // the file checks pass.
                            if (Vars.Is64BitOperatingSystem && !checkedIndexItem[2].ToLower().Contains("wow6432node"))
                                srfrom_ac.WriteLine("(progn (setq teled_dll_loaded t) (if (and (findfile \"" + escapedAddonPath + Vars.vvsfilename + "64.dll\") (findfile \"" + checkedIndexItem[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\")) (xload \"" + escapedAddonPath + Vars.vvsfilename + "64.dll\"))");
                            else
                                srfrom_ac.WriteLine("(progn (setq teled_dll_loaded t) (if (and (findfile \"" + escapedAddonPath + Vars.vvsfilename + "32.dll\") (findfile \"" + checkedIndexItem[1].Replace("\\", "\\\\") + "\\\\" + Vars.vvsfilename + "UI.dll\")) (xload \"" + escapedAddonPath + Vars.vvsfilename + "32.dll\"))");
                            srfrom_ac.WriteLine(")))");
                            srfrom_ac.WriteLine("(if (and (= teledLispLoaded nil) (= (getenv \"tvalidlicense\") \"TRUE\"))");
                            srfrom_ac.WriteLine("(if (and (findfile \"" + escapedAddonPath + Vars.vvsfilename + ".lsp\") (findfile \"" + checkedIndexItem[1].Replace("\\", "\\\\")+ "\\\\" + Vars.vvsfilename + "UI.dll\")) (load \"" + escapedAddonPath + Vars.vvsfilename + ".lsp\"))");
                            srfrom_ac.WriteLine(")");
                            srfrom_ac.WriteLine("(setvar \"insunits\" 4)");
                            srfrom_ac.WriteLine("(setvar \"INSUNITSDEFSOURCE\" 0)");
                            srfrom_ac.WriteLine("(setvar \"INSUNITSDEFTARGET\" 4)");
                            srfrom_ac.WriteLine("(setenv \"IXDEROPATH\" \"" + escapedAddonPath + "\")");
                            srfrom_ac.WriteLine("(setvar \"SNAPTYPE\" 0)");
                            srfrom_ac.WriteLine(")");
                            srfrom_ac.WriteLine(")");
                            srfrom_ac.WriteLine(")");
                            srfrom_ac.WriteLine("(if (findfile \"IxdeRoTELE_getApplicationStatus.lsp\") (load \"IxdeRoTELE_getApplicationStatus.lsp\"))");
                            srfrom_ac.WriteLine("(if (findfile \"IxdeRoTELE_CBATTE.lsp\") (progn (load \"IxdeRoTELE_CBATTE.lsp\") (tele_irxmgd_loadc)))");
                        }
                        fileInfofrom_ac.CopyTo(checkedIndexItem[1] + "\\" + wsscriptname, true);
                        string existingContent_a = string.Empty;
                        string wsscriptname1 = "icaddoc.lsp";
                        // r17 hooks into pcaddoc.lsp, and the other ProgeCAD releases use
                        // icaddoc.lsp.
                        if (checkedIndexItem[2].ToLower().Contains("r17"))
                        {
                            wsscriptname1 = "pcaddoc.lsp";
                        }
                        if (File.Exists(checkedIndexItem[1] + "\\" + wsscriptname1))
                        {
                            using (System.IO.FileStream fsSource_a = new System.IO.FileStream(checkedIndexItem[1] + "\\" + wsscriptname1, System.IO.FileMode.Open))
                            using (StreamReader reader_ac = new StreamReader(fsSource_a))
                            {
                                existingContent_a = reader_ac.ReadToEnd();
                            }
                            // The hook is appended only when the script name does not occur in the
                            // file, so repeated installs add it once. When the file is missing it
                            // is created holding just the hook.
                            if (!existingContent_a.Contains(wsscriptname))
                            {
                                using (System.IO.FileStream fsDest_ac = new System.IO.FileStream(checkedIndexItem[1] + "\\" + wsscriptname1, System.IO.FileMode.Append))
                                using (StreamWriter sw_ac = new StreamWriter(fsDest_ac))
                                {
                                    sw_ac.WriteLine("(if (findfile \"" + checkedIndexItem[1].Replace("\\", "\\\\") + "\\\\" + wsscriptname + "\") (load \"" + checkedIndexItem[1].Replace("\\", "\\\\") + "\\\\" + wsscriptname + "\"))");
                                }
                            }
                        }
                        else
                        {
                            using (System.IO.FileStream fsDest_ac = new System.IO.FileStream(checkedIndexItem[1] + "\\" + wsscriptname1, System.IO.FileMode.Create))
                            using (StreamWriter sw_ac = new StreamWriter(fsDest_ac))
                            {

                                sw_ac.WriteLine("(if (findfile \"" + checkedIndexItem[1].Replace("\\", "\\\\") + "\\\\" + wsscriptname + "\") (load \"" + checkedIndexItem[1].Replace("\\", "\\\\") + "\\\\" + wsscriptname + "\"))");
                            }
                        }

                        Class.LogBL.WriteLog("icad.lsp generated");
                        Class.LogBL.WriteLog(checkedIndexItem[1] + "\\" + wsscriptname + " copied");
                        AppendToRichTextBox(uiprogress.richtbk_Progress, new FileInfo(checkedIndexItem[1] + "\\" + wsscriptname).FullName + " generated and copied");
                    }
                    XmlDocument configDoc = new XmlDocument();
                    // The UI config is read from the add-on folder each pass. The first three add
                    // elements are assumed in order as CAD kind, add-on path and release group,
                    // and a missing one throws.
                    configDoc.Load(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "UI.dll.config");
                    // The CAD kind is taken from the program folder path, not the registry key. A
                    // folder name containing none of the three product names is treated as
                    // AutoCAD.
                    if (checkedIndexItem[1].ToLower().Contains("zwcad"))
                    {
                        configDoc.GetElementsByTagName("add")[0].Attributes["value"].Value = "zwcad";
                    }
                    else if (checkedIndexItem[1].ToLower().Contains("bricscad"))
                    {
                        configDoc.GetElementsByTagName("add")[0].Attributes["value"].Value = "bcad";
                    }
                    else
                    {
                        configDoc.GetElementsByTagName("add")[0].Attributes["value"].Value = (checkedIndexItem[1].ToLower().Contains("progecad") ? "icad" : "acad");
                    }

                    configDoc.GetElementsByTagName("add")[1].Attributes["value"].Value = Vars.IxdeRopath.ToString();
                    // r18.2 and r11 map to group 2012, and every other listed code maps to 2013.
                    // "r19" also matches r19.0 and r19.1, so the order of tests decides nothing
                    // more here.
                    if (checkedIndexItem[2].ToLower().Contains("r18.2") || checkedIndexItem[2].ToLower().Contains("r11"))
                        configDoc.GetElementsByTagName("add")[2].Attributes["value"].Value = "2012";
                    else if (checkedIndexItem[2].ToLower().Contains("r19.0") || checkedIndexItem[2].ToLower().Contains("r19.1") || checkedIndexItem[2].ToLower().Contains("r20") || checkedIndexItem[2].ToLower().Contains("r21")
                        || checkedIndexItem[2].ToLower().Contains("r13") || checkedIndexItem[2].ToLower().Contains("r22") || checkedIndexItem[2].ToLower().Contains("r14")
                        || checkedIndexItem[2].ToLower().Contains("r23") || checkedIndexItem[2].ToLower().Contains("r24") || checkedIndexItem[2].ToLower().Contains("r15") || checkedIndexItem[2].ToLower().Contains("r16")
                        || checkedIndexItem[2].ToLower().Contains("r19") || checkedIndexItem[2].ToLower().Contains("r17") || checkedIndexItem[2].ToLower().Contains("r18"))
                    {
                        configDoc.GetElementsByTagName("add")[2].Attributes["value"].Value = "2013";
                        if (!checkedIndexItem[1].ToLower().Contains("zwcad"))
                        {
                            // Plain tiutility.dll is re-extracted only for older non-ProgeCAD,
                            // non-ZWCAD programs below r20. Newer ones keep the release-specific
                            // copy written above.
                            if (!isProgeCAD && (checkedIndexItem[2].ToLower().Contains("r20") == false &&
                                    checkedIndexItem[2].ToLower().Contains("r21") == false
                                    && checkedIndexItem[2].ToLower().Contains("r22") == false
                                    && checkedIndexItem[2].ToLower().Contains("r23") == false
                                    && checkedIndexItem[2].ToLower().Contains("r24") == false
                                    ))
                            {
                                if (Vars.Is64BitOperatingSystem && !checkedIndexItem[2].ToLower().Contains("wow6432node"))
                                {
                                    readResDest("tiutility.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", assembly);
                                }
                                else
                                {
                                    readResDest("tiutilityx86.dll", Vars.IxdeRopath.ToString() + "\\tiutility.dll", assembly);
                                }
                            }
                        }
                    }
                    // BricsCAD always gets group 2013, whatever the key matched above.
                    if (checkedIndexItem[1].ToLower().Contains("bricscad"))
                    {
                        configDoc.GetElementsByTagName("add")[2].Attributes["value"].Value = "2013";
                    }
                    // The config is saved under eldirektfilename but loaded under vvsfilename. The
                    // copy at line 1592 reads the vvsfilename file, so both copies reach the
                    // program folder.
                    configDoc.Save(Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "UI.dll.config");
                    Class.LogBL.WriteLog("Updated " + Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "UI.dll.config");
                    // tiutility.dll must exist by this point. A branch that extracted none makes
                    // File.Copy throw and stops the install.
                    File.Copy(Vars.IxdeRopath.ToString() + "\\tiutility.dll", checkedIndexItem[1] + "\\tiutility.dll", true);
                    Class.LogBL.WriteLog("Copied " + checkedIndexItem[1] + "\\tiutility.dll");
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\ticondlg.dll"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\ticondlg.dll", checkedIndexItem[1] + "\\ticondlg.dll", true);
                        Class.LogBL.WriteLog("Copied " + checkedIndexItem[1] + "\\ticondlg.dll");
                    }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\TManagedWrapper.dll", checkedIndexItem[1] + "\\TManagedWrapper.dll", true);
                    }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\NETLOADCommand_3.05_9.irx"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\NETLOADCommand_3.05_9.irx", checkedIndexItem[1] + "\\NETLOADCommand_3.05_9.irx", true);
                    }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\ManagedTestCommand.dll"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\ManagedTestCommand.dll", checkedIndexItem[1] + "\\ManagedTestCommand.dll", true);
                    }
                    File.Copy(Vars.IxdeRopath.ToString() + "\\" + Vars.eldirektfilename + "UI.dll.config", checkedIndexItem[1] + "\\" + Vars.eldirektfilename + "UI.dll.config", true);
                    Class.LogBL.WriteLog("Copied " + checkedIndexItem[1] + "\\" + Vars.eldirektfilename + "UI.dll.config");
                    // The x64 SQLite files overwrite the ones from the main list only for 64-bit
                    // programs.
                    if (Vars.Is64BitOperatingSystem && !checkedIndexItem[2].ToLower().Contains("wow6432node"))
                    {
                        readResDest("System.Data.SQLite.dll", Vars.IxdeRopath.ToString() + "\\System.Data.SQLite.dll", assembly);
                        readResDest("System.Data.SQLite.lib", Vars.IxdeRopath.ToString() + "\\System.Data.SQLite.lib", assembly);
                        Class.LogBL.WriteLog("Extracted for x64 System.Data.SQLite.dll");
                    }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\pcad.exe.config"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\pcad.exe.config", checkedIndexItem[1] + "\\pcad.exe.config", true);
                    }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\Interop.IntelliCAD.dll"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\Interop.IntelliCAD.dll", checkedIndexItem[1] + "\\Interop.IntelliCAD.dll", true);
                        Class.LogBL.WriteLog("Copied " + checkedIndexItem[1] + "\\Interop.IntelliCAD.dll");
                    }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\Interop.BricscadApp.dll"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\Interop.BricscadApp.dll", checkedIndexItem[1] + "\\Interop.BricscadApp.dll", true);
                        Class.LogBL.WriteLog("Copied " + checkedIndexItem[1] + "\\Interop.BricscadApp.dll");
                    }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\Interop.BricscadDb.dll"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\Interop.BricscadDb.dll", checkedIndexItem[1] + "\\Interop.BricscadDb.dll", true);
                        Class.LogBL.WriteLog("Copied " + checkedIndexItem[1] + "\\Interop.BricscadDb.dll");
                    }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\BTManagedWrapper.dll", checkedIndexItem[1] + "\\BTManagedWrapper.dll", true);
                        Class.LogBL.WriteLog("Copied " + checkedIndexItem[1] + "\\BTManagedWrapper.dll");
                    }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\IxdeRoTELECsBrxMgd.dll"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\IxdeRoTELECsBrxMgd.dll", checkedIndexItem[1] + "\\IxdeRoTELECsBrxMgd.dll", true);
                        Class.LogBL.WriteLog("Copied " + checkedIndexItem[1] + "\\IxdeRoTELECsBrxMgd.dll");
                    }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\IxdeRoTELECsIrxMgd.dll"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\IxdeRoTELECsIrxMgd.dll", checkedIndexItem[1] + "\\IxdeRoTELECsIrxMgd.dll", true);
                        Class.LogBL.WriteLog("Copied " + checkedIndexItem[1] + "\\IxdeRoTELECsIrxMgd.dll");
                    }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\DotRas.dll"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\DotRas.dll", checkedIndexItem[1] + "\\DotRas.dll", true);                       
                    }
                    readResDestBCAD("isocp2.shx", Vars.IxdeRopath.ToString() + "\\isocp2.shx", assembly);
                    File.Copy(Vars.IxdeRopath.ToString() + "\\isocp2.shx", checkedIndexItem[1] + "\\Fonts\\isocp2.shx", true);
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\XML2XML.dll"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\XML2XML.dll", checkedIndexItem[1] + "\\XML2XML.dll", true);
                    }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\LTCForm.dll"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\LTCForm.dll", checkedIndexItem[1] + "\\LTCForm.dll", true);
                    }
                    File.Copy(Vars.IxdeRopath.ToString() + "\\IxdeRoTELEWizards.dll", checkedIndexItem[1] + "\\IxdeRoTELEWizards.dll", true);
                    File.Copy(Vars.IxdeRopath.ToString() + "\\IxdeRoTELEWizard.dll", checkedIndexItem[1] + "\\IxdeRoTELEWizard.dll", true);
                    File.Copy(Vars.IxdeRopath.ToString() + "\\System.Data.SQLite.dll", checkedIndexItem[1] + "\\System.Data.SQLite.dll", true);
                    File.Copy(Vars.IxdeRopath.ToString() + "\\System.Data.SQLite.lib", checkedIndexItem[1] + "\\System.Data.SQLite.lib", true);
                    // This copy is unconditional, so Interop.IntelliCAD.dll from the main list
                    // must be present even for non-ProgeCAD programs.
                    File.Copy(Vars.IxdeRopath.ToString() + "\\Interop.IntelliCAD.dll", checkedIndexItem[1] + "\\Interop.IntelliCAD.dll", true);
                    Class.LogBL.WriteLog("Copied " + checkedIndexItem[1] + "\\System.Data.SQLite.dll");
                    Class.LogBL.WriteLog("Copied " + checkedIndexItem[1] + "\\System.Data.SQLite.lib");
                    File.Copy(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "UI.dll.config", checkedIndexItem[1] + "\\" + Vars.vvsfilename + "UI.dll.config", true);
                    Class.LogBL.WriteLog("Copied " + checkedIndexItem[1] + "\\" + Vars.vvsfilename + "UI.dll.config");
                    File.Copy(Vars.IxdeRopath.ToString() + "\\IxdeRoRegisterTELE.exe", checkedIndexItem[1] + "\\IxdeRoRegisterTELE.exe", true);
                    File.Copy(Vars.IxdeRopath.ToString() + "\\AvalonWizard.dll", checkedIndexItem[1] + "\\AvalonWizard.dll", true);
                    File.Copy(Vars.IxdeRopath.ToString() + "\\IxdeRoBatchPlot.dll", checkedIndexItem[1] + "\\IxdeRoBatchPlot.dll", true);
                    File.Copy(Vars.IxdeRopath.ToString() + "\\WPFToolkit.dll", checkedIndexItem[1] + "\\WPFToolkit.dll", true);
                    File.Copy(Vars.IxdeRopath.ToString() + "\\IxdeRoTELEFormatizze.dll", checkedIndexItem[1] + "\\IxdeRoTELEFormatizze.dll", true);
                    File.Copy(Vars.IxdeRopath.ToString() + "\\DocumentFormat.OpenXml.dll", checkedIndexItem[1] + "\\DocumentFormat.OpenXml.dll", true);
                    File.Copy(Vars.IxdeRopath.ToString() + "\\ICSharpCode.SharpZipLib.dll", checkedIndexItem[1] + "\\ICSharpCode.SharpZipLib.dll", true);
                    File.Copy(Vars.IxdeRopath.ToString() + "\\PiaNO.dll", checkedIndexItem[1] + "\\PiaNO.dll", true);
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\System.Management.dll"))
                    {
                        File.Copy(Vars.IxdeRopath.ToString() + "\\System.Management.dll", checkedIndexItem[1] + "\\System.Management.dll", true);
                    }

                    try
                    {
                        FileInfo setupCopy = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.setupname + ".exe");
                        // The running executable is copied into the add-on folder under the setup
                        // name only when it is not already running from there, because copying a
                        // file onto itself would fail. The UI assembly is extracted beside the
                        // copy in the same step.
                        if (System.Windows.Forms.Application.ExecutablePath.ToLower() != setupCopy.FullName.ToLower())
                        {
                            File.Copy(System.Windows.Forms.Application.ExecutablePath, setupCopy.FullName, true);
                            readResDest(Vars.vvsfilename + "UI.dll", Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + "UI.dll", assembly);
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // The UI assembly is extracted straight into the program folder. The generated
                    // scripts test for this file before loading anything.
                    readRes(Vars.vvsfilename + "UI.dll", checkedIndexItem[1], assembly);
                    File.Copy(Vars.IxdeRopath.ToString() + "\\WPFControlsTELE.dll", checkedIndexItem[1] + "\\WPFControlsTELE.dll", true);

                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\\\itextsharp.dll")) File.Copy(Vars.IxdeRopath.ToString() + "\\itextsharp.dll", checkedIndexItem[1] + "\\itextsharp.dll", true);
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\\\pdflib.dll")) File.Copy(Vars.IxdeRopath.ToString() + "\\pdflib.dll", checkedIndexItem[1] + "\\pdflib.dll", true);
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\\\Microsoft.Office.Interop.Excel.dll")) File.Copy(Vars.IxdeRopath.ToString() + "\\Microsoft.Office.Interop.Excel.dll", checkedIndexItem[1] + "\\Microsoft.Office.Interop.Excel.dll", true);
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\\\Microsoft.Vbe.Interop.dll")) File.Copy(Vars.IxdeRopath.ToString() + "\\Microsoft.Vbe.Interop.dll", checkedIndexItem[1] + "\\Microsoft.Vbe.Interop.dll", true);
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\\\Microsoft.WindowsAPICodePack.dll")) File.Copy(Vars.IxdeRopath.ToString() + "\\Microsoft.WindowsAPICodePack.dll", checkedIndexItem[1] + "\\Microsoft.WindowsAPICodePack.dll", true);
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\\\Microsoft.WindowsAPICodePack.Shell.dll")) File.Copy(Vars.IxdeRopath.ToString() + "\\Microsoft.WindowsAPICodePack.Shell.dll", checkedIndexItem[1] + "\\Microsoft.WindowsAPICodePack.Shell.dll", true);
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\\\Ookii.Dialogs.WinForms.dll")) File.Copy(Vars.IxdeRopath.ToString() + "\\Ookii.Dialogs.WinForms.dll", checkedIndexItem[1] + "\\Ookii.Dialogs.WinForms.dll", true);
                    // The install marker is moved, not copied, into the program folder. A second
                    // selected program finds no source file, and File.Move throws.
                    if (File.Exists(checkedIndexItem[1] + "\\IxdeRoTELE.install")) File.Delete(checkedIndexItem[1] + "\\IxdeRoTELE.install");
                    File.Move(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE.install", checkedIndexItem[1] + "\\IxdeRoTELE.install");
                    if (File.Exists(checkedIndexItem[1] + "\\IxdeRoTELEgetApplicationStatus.dll")) File.Delete(checkedIndexItem[1] + "\\IxdeRoTELEgetApplicationStatus.dll");
                    if (File.Exists(checkedIndexItem[1] + "\\IxdeRoTELE_getApplicationStatus.lsp")) File.Delete(checkedIndexItem[1] + "\\IxdeRoTELE_getApplicationStatus.lsp");
                    // The status script and DLL are moved the same way, so they end up only in the
                    // first program that reaches this point.
                    File.Move(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE_getApplicationStatus.lsp", checkedIndexItem[1] + "\\IxdeRoTELE_getApplicationStatus.lsp");
                    File.Move(Vars.IxdeRopath.ToString() + "\\IxdeRoTELEgetApplicationStatus.dll", checkedIndexItem[1] + "\\IxdeRoTELEgetApplicationStatus.dll");
                    Class.LogBL.WriteLog("Copied " + checkedIndexItem[1] + "\\" + Vars.vvsfilename + "UI.dll");
                    Class.LogBL.WriteLog("before print style copied");
                    if (Vars.PrintStyleFolder != null)
                    {
                        try
                        {
                            // Each folder listed in PrintStyleFolder gets the SB20-2 colour table.
                            // It is skipped when the target is the source itself, and one failed
                            // copy ends the loop.
                            for (int c = 0; c < Vars.PrintStyleFolder.Count; c++)
                            {
                                // The colour table is copied onto the path stored in
                                // PrintStyleFolder, so each entry is expected to be a full file
                                // path and not a folder.
                                FileInfo fileInfoctb = new FileInfo(Vars.IxdeRopath.ToString() + "\\SB20-2.ctb");
                                FileInfo fileInfofrom_ctb = new FileInfo(Vars.PrintStyleFolder[c]);
                                if (fileInfoctb.FullName.ToLower() != fileInfofrom_ctb.FullName.ToLower())
                                {
                                    File.Copy(fileInfoctb.FullName, fileInfofrom_ctb.FullName, true);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Class.LogBL.WriteLog("error in copy print style " + ex.Message + " " + ex.StackTrace);
                        }
                    }
                    Class.LogBL.WriteLog("Copied print style copied");
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\\\PlotterPaths.txt"))
                    {
                        File.Delete(Vars.IxdeRopath.ToString() + "\\\\PlotterPaths.txt");
                    }
                    if (checkedIndexItem[2].ToLower().Contains("autocad") || checkedIndexItem[2].ToLower().Contains("bricscad"))
                    {
                        Class.LogBL.WriteLog("before Copied print style acad and bcad");
                        // Each print configuration path gets the file of the same name from the
                        // add-on folder, if one exists. A missing target folder is created first.
                        foreach (string printstyle in Vars.PrintConfigFiles)
                        {
                            FileInfo fileInfoctb = new FileInfo(printstyle);
                            if (!fileInfoctb.Directory.Exists)
                            {
                                fileInfoctb.Directory.Create();
                            }
                            FileInfo fileInfofrom_ctb = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + fileInfoctb.Name);
                            if (fileInfofrom_ctb.Exists)
                            {
                                // .pmp files are never copied for BricsCAD entries, because the
                                // inner test for "autocad" does not hold there.
                                if (fileInfoctb.Name.EndsWith(".pmp") && checkedIndexItem[2].ToLower().Contains("bricscad"))
                                {
                                    if (checkedIndexItem[2].ToLower().Contains("autocad"))
                                    {
                                        File.Copy(fileInfofrom_ctb.FullName, fileInfoctb.FullName, true);
                                    }
                                }
                                else
                                {
                                    File.Copy(fileInfofrom_ctb.FullName, fileInfoctb.FullName, true);
                                }
                            }
                        }
                        Class.LogBL.WriteLog("after Copied print style acad and bcad");
                    }
                    Class.LogBL.WriteLog("before pc3 cleanup ");
                    // The renamed and release-specific plot files are removed at the end of each
                    // pass, so the next selected program can rename afresh.
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF.pc3")) { File.Delete(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF.pc3"); }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_acad2012.pc3")) { File.Delete(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_acad2012.pc3"); }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_acad2014.pc3")) { File.Delete(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_acad2014.pc3"); }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_icad2014.pc3")) { File.Delete(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_icad2014.pc3"); }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_icad2013.pc3")) { File.Delete(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_icad2013.pc3"); }
                    if (File.Exists(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_zwcad2015.pc5")) { File.Delete(Vars.IxdeRopath.ToString() + "\\IxdeRoTELE DWG To PDF_zwcad2015.pc5"); }
                    Class.LogBL.WriteLog("Copied " + checkedIndexItem[1] + "\\IxdeRoTELE DWG To PDF.pc3");

                }
                uithread = new System.Threading.Thread((() =>
                {
                    UpdateProgress(uiprogress.lbl_Progress, "Copying File: " + Vars.vvsfilename + ".in...");
                }));
                // The .in and plugin list are written only when at least one program was selected.
                // The plugin list points at the last program processed.
                if (inFileLines.Count > 0)
                {
                    FileInfo fileInfo = new FileInfo(Vars.IxdeRopath.ToString() + "\\" + Vars.vvsfilename + ".in");
                    StreamWriter sr = fileInfo.CreateText();
                    foreach (string item in inFileLines)
                    {
                        sr.WriteLine(item);
                    }
                    sr.Close();
                    fileInfo = new FileInfo(Vars.IxdeRopath.ToString() + "\\IxdeRoPlugins.txt");
                    sr = fileInfo.CreateText();
                    // The plugin path is escaped for Lisp-style strings, for example C:\P becomes
                    // C:\\P\\ManagedTestCommand.dll.
                    sr.WriteLine(dllfolderPath.Replace("\\", "\\\\") + "\\\\ManagedTestCommand.dll");
                    sr.Close();
                    File.Copy(Vars.IxdeRopath.ToString() + "\\IxdeRoPlugins.txt", dllfolderPath + "\\IxdeRoPlugins.txt", true);
                }
                Class.LogBL.WriteLog("Generated " + Vars.vvsfilename + ".in");

                uithread = new System.Threading.Thread((() =>
                {
                    UpdateProgress(uiprogress.lbl_Progress, "Writing Registry info....");
                }));
                AppendToRichTextBox(uiprogress.richtbk_Progress, "Writing Registry info....");
                Class.LogBL.WriteLog("before setting AccessVBOM value");
                // AccessVBOM = 1 under each Excel version key lets code reach the VBA project
                // object model. It is written for 11.0 to 16.0, whether or not that version is
                // installed.
                RFunct.WriteDWordValue(Registry.CurrentUser, @"Software\Microsoft\Office\11.0\Excel\Security", "AccessVBOM", 1); Class.LogBL.WriteLog("after setting AccessVBOM value to 11.0");
                RFunct.WriteDWordValue(Registry.CurrentUser, @"Software\Microsoft\Office\12.0\Excel\Security", "AccessVBOM", 1); Class.LogBL.WriteLog("after setting AccessVBOM value to 12.0");
                RFunct.WriteDWordValue(Registry.CurrentUser, @"Software\Microsoft\Office\14.0\Excel\Security", "AccessVBOM", 1); Class.LogBL.WriteLog("after setting AccessVBOM value to 14.0");
                RFunct.WriteDWordValue(Registry.CurrentUser, @"Software\Microsoft\Office\15.0\Excel\Security", "AccessVBOM", 1); Class.LogBL.WriteLog("after setting AccessVBOM value to 15.0");
                RFunct.WriteDWordValue(Registry.CurrentUser, @"Software\Microsoft\Office\16.0\Excel\Security", "AccessVBOM", 1); Class.LogBL.WriteLog("after setting AccessVBOM value to 16.0");

                Class.LogBL.WriteLog("before setting VBAWarnings value");
                // VBAWarnings = 1 under each Excel version key enables macros without prompts,
                // which the bundled .xlsm workbooks rely on.
                RFunct.WriteDWordValue(Registry.CurrentUser, @"Software\Microsoft\Office\11.0\Excel\Security", "VBAWarnings", 1); Class.LogBL.WriteLog("after setting VBAWarnings value to 11.0");
                RFunct.WriteDWordValue(Registry.CurrentUser, @"Software\Microsoft\Office\12.0\Excel\Security", "VBAWarnings", 1); Class.LogBL.WriteLog("after setting VBAWarnings value to 12.0");
                RFunct.WriteDWordValue(Registry.CurrentUser, @"Software\Microsoft\Office\14.0\Excel\Security", "VBAWarnings", 1); Class.LogBL.WriteLog("after setting VBAWarnings value to 14.0");
                RFunct.WriteDWordValue(Registry.CurrentUser, @"Software\Microsoft\Office\15.0\Excel\Security", "VBAWarnings", 1); Class.LogBL.WriteLog("after setting VBAWarnings value to 15.0");
                RFunct.WriteDWordValue(Registry.CurrentUser, @"Software\Microsoft\Office\16.0\Excel\Security", "VBAWarnings", 1); Class.LogBL.WriteLog("after setting VBAWarnings value to 16.0");
                Class.LogBL.WriteLog("before do register");
                doRegister();
                Class.LogBL.WriteLog("after do register");
                // Returning here skips the whole printer-driver extraction and the silent setup
                // run.
                if (IsIxdeRoPDFPrinterInstalled())
                {
                    return true;
                }
                // The counter is reset to just past the main list before the driver files are
                // counted. The driver copies are then numbered on from there, whatever per-CAD
                // copies came before.
                incr = Files.Length + 1;
                DirectoryInfo dir = new DirectoryInfo(Vars.IxdeRopath.ToString() + "\\IxdeRoPDFWriter");
                dir.Create();
                foreach (string name in pdfWriterFiles)
                {
                    copyPDFWriterFile(name, Vars.IxdeRopath.ToString() + "\\IxdeRoPDFWriter\\" + name, assembly);
                    uithread = new System.Threading.Thread((() =>
                    {
                        UpdateProgress(uiprogress.lbl_Progress, "Kopiera filer: " + name + "...");
                    }));
                    uithread.Start();
                    Class.LogBL.WriteLog("Kopiera filer: " + Vars.IxdeRopath.ToString() + "\\IxdeRoPDFWriter\\" + name + "...");

                    AppendToRichTextBox(uiprogress.richtbk_Progress, "Kopiera filer: " + new FileInfo(Vars.IxdeRopath.ToString() + "\\IxdeRoPDFWriter\\" + name).FullName);
                    int copied = incr;
                    uithread = new System.Threading.Thread((() =>
                    {
                        SetProgressBarValue(uiprogress.progressBar1, ((copied * 100.0) / (Files.Length + pdfWriterFiles.Length + pdfWriterDriverFiles.Length + pdfWriterDriverX64Files.Length))*1.0);
                    }));
                    uithread.Start();
                    incr = incr + 1;
                    uithread = new System.Threading.Thread((() =>
                    {
                        UpdateProgressLayout(uiprogress);
                    }));
                    uithread.Start();
                }
                dir = new DirectoryInfo(Vars.IxdeRopath.ToString() + "\\IxdeRoPDFWriter\\Driver");
                dir.Create();

                foreach (string name in pdfWriterDriverFiles)
                {
                    copyPDFWriterDriverFile(name, Vars.IxdeRopath.ToString() + "\\IxdeRoPDFWriter\\Driver\\" + name, assembly);
                    uithread = new System.Threading.Thread((() =>
                    {
                        UpdateProgress(uiprogress.lbl_Progress, "Kopiera filer: " + name + "...");
                    }));
                    uithread.Start();
                    Class.LogBL.WriteLog("Kopiera filer: " + Vars.IxdeRopath.ToString() + "\\IxdeRoPDFWriter\\Driver\\" + name + "...");

                    AppendToRichTextBox(uiprogress.richtbk_Progress, "Kopiera filer: " + new FileInfo(Vars.IxdeRopath.ToString() + "\\IxdeRoPDFWriter\\Driver\\" + name).FullName);
                    int copied = incr;
                    uithread = new System.Threading.Thread((() =>
                    {
                        SetProgressBarValue(uiprogress.progressBar1, ((copied * 100.0) / (Files.Length + pdfWriterFiles.Length + pdfWriterDriverFiles.Length + pdfWriterDriverX64Files.Length))*1.0);
                    }));
                    uithread.Start();
                    incr = incr + 1;
                    uithread = new System.Threading.Thread((() =>
                    {
                        UpdateProgressLayout(uiprogress);
                    }));
                    uithread.Start();
                }

                dir = new DirectoryInfo(Vars.IxdeRopath.ToString() + "\\IxdeRoPDFWriter\\Driver\\X64");
                dir.Create();

                foreach (string name in pdfWriterDriverX64Files)
                {
                    copyPDFWriterDriverX64File(name, Vars.IxdeRopath.ToString() + "\\IxdeRoPDFWriter\\Driver\\X64\\" + name, assembly);
                    uithread = new System.Threading.Thread((() =>
                    {
                        UpdateProgress(uiprogress.lbl_Progress, "Kopiera filer: " + name + "...");
                    }));
                    uithread.Start();
                    Class.LogBL.WriteLog("Kopiera filer: " + Vars.IxdeRopath.ToString() + "\\IxdeRoPDFWriter\\Driver\\X64\\" + name + "...");

                    AppendToRichTextBox(uiprogress.richtbk_Progress, "Kopiera filer: " + new FileInfo(Vars.IxdeRopath.ToString() + "\\IxdeRoPDFWriter\\Driver\\X64\\" + name).FullName);
                    int copied = incr;
                    uithread = new System.Threading.Thread((() =>
                    {
                        SetProgressBarValue(uiprogress.progressBar1, ((copied * 100.0) / (Files.Length + pdfWriterFiles.Length + pdfWriterDriverFiles.Length + pdfWriterDriverX64Files.Length))*1.0);
                    }));
                    uithread.Start();
                    incr = incr + 1;
                    uithread = new System.Threading.Thread((() =>
                    {
                        UpdateProgressLayout(uiprogress);
                    }));
                    uithread.Start();
                }
                dir = new DirectoryInfo(Vars.IxdeRopath.ToString() + "\\IxdeRoPDFWriter");
                if (!dir.Exists) dir.Create();
                // The bundled printer setup runs with -s from the IxdeRoPDFWriter folder, which
                // the three loops above populate. The installer does not wait for it to finish.
                ProcessStartInfo start = new ProcessStartInfo()
                {
                    UseShellExecute = false,
                    WorkingDirectory = Environment.CurrentDirectory,
                    FileName = dir.FullName + "\\Setup.exe",
                    Arguments = "-s"
                };

                // The flag is set before the launch, so it stays true even when Process.Start
                // fails and only a message is shown.
                Vars.cutepdfinstalled = true;
                try
                {
                    Process.Start(start);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }

                return true;
            }

            catch (Exception ex)
            {
                Class.LogBL.WriteLog("Error during install " + ex.Message + " " + ex.StackTrace);
                return false;
            }
        }


    }
}
