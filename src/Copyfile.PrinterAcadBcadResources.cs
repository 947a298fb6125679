/*
 * Installs product files: it copies resources embedded in the running assembly to target paths,
 * extracts a zip archive into its own folder, and can remove a PDF printer by running that
 * printer's registered uninstaller. Each resource copy follows one pattern: create the target
 * folder, delete any existing file, then stream the resource into a newly opened file in 4096-byte
 * blocks. The copy methods show delete and copy failures in message boxes instead of throwing
 * them. A locked file in repair mode ends the process. The copy methods read shared settings from
 * Vars, and readRes also writes Vars.UnInstallResult and log lines through LogBL.
 */
using System;
using System.Linq;
using System.IO;
using RalviNix.Class;

namespace RalviNix
{
    public partial class Copyfile
    {
        /// <summary>
        /// Removes the PDF printer by starting its uninstaller silently, and does nothing when
        /// IsIxdeRoPDFPrinterInstalled finds no matching printer. The uninstaller runs as a
        /// separate process that is not waited for, so the printer can still be listed when this
        /// method returns.
        /// </summary>
        public void UnInstallPrinter()
        {
            if (IsIxdeRoPDFPrinterInstalled())
            {
                // The uninstall command comes from the machine-wide Uninstall registry entry whose
                // key name is the printer name.
                string uninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\IxdeRo PDF Writer";
                string Cmd = RFunct.ReadValue(Microsoft.Win32.Registry.LocalMachine, uninstallKey, "UnInstallString");

                // The registered command is reduced to a bare executable path: it is lowercased,
                // any "/uninstall" text is removed and the ends are trimmed, so
                // "C:\Tools\Setup.exe /uninstall" becomes "c:\tools\setup.exe". The switches are
                // then passed separately as "/uninstall /s". With UseShellExecute off, FileName
                // must name the executable file itself. Lowercasing does not change which file
                // runs, because Windows paths are case-insensitive.
                System.Diagnostics.ProcessStartInfo Proc = new System.Diagnostics.ProcessStartInfo
                {
                    UseShellExecute = false,
                    WorkingDirectory = Environment.CurrentDirectory,
                    FileName = Cmd.ToLower().Replace("/uninstall", string.Empty).Trim(),
                    Arguments = "/uninstall /s"
                };

                // If the process fails to start, for example because the path does not exist, the
                // message is shown in a box and the method returns normally.
                try
                {
                    System.Diagnostics.Process.Start(Proc);
                }
                catch (Exception unpackException)
                {
                    System.Windows.Forms.MessageBox.Show(unpackException.Message);
                }


            }
        }
        /// <summary>
        /// Searches the printer names reported by the system for "ixdero pdf writer" anywhere in
        /// the lowercased name. A copy such as "IxdeRo PDF Writer (2)" also counts. The search
        /// stops at the first match and returns false when no printer matches or none is installed.
        /// </summary>
        public bool IsIxdeRoPDFPrinterInstalled()
        {
            foreach (string Printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                if (Printer.ToLower().Contains("ixdero pdf writer"))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Extracts each entry of the zip file into the folder that holds the zip, keeping the
        /// folder paths stored in the archive; File.Create overwrites files of the same name.
        /// ZipInputStream reads forward only, so each file's bytes are read in full before
        /// GetNextEntry moves to the next entry.
        /// </summary>
        private void Unzip(string zipfilename)
        {
            try
            {
                // The archive extracts beside itself: C:\Setup\data.zip extracts under C:\Setup.
                string outPath = Path.GetDirectoryName(zipfilename);

                using (FileStream fs = new FileStream(zipfilename, FileMode.Open, FileAccess.Read))
                {
                    using (ICSharpCode.SharpZipLib.Zip.ZipInputStream zipStream = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(fs))
                    {
                        ICSharpCode.SharpZipLib.Zip.ZipEntry entry;
                        while ((entry = zipStream.GetNextEntry()) != null)
                        {
                            // Entry names can include folders. For an entry "docs/a.txt" and
                            // outPath C:\Setup, this gives C:\Setup\docs.
                            string directoryName = Path.GetDirectoryName(Path.Combine(outPath, entry.Name));
                            // Directory entries only create folders. A file entry creates its
                            // folder too, as archives often list no directory entry for it.
                            if (entry.IsDirectory)
                            {
                                if (!Directory.Exists(directoryName))
                                    Directory.CreateDirectory(directoryName);
                            }
                            else
                            {
                                string fileName = entry.Name;
                                // CreateDirectory does nothing when the folder already exists, so
                                // a file whose folder was created earlier needs no check.
                                Directory.CreateDirectory(directoryName);
                                using (var streamWriter = File.Create(Path.Combine(outPath, fileName)))
                                {
                                    // Copies the current entry in 1024-byte blocks. Read returns 0
                                    // at the end of this entry, not at the end of the archive, and
                                    // that ends the loop.
                                    int size = 1024;
                                    byte[] data = new byte[1024];
                                    while (true)
                                    {
                                        size = zipStream.Read(data, 0, data.Length);
                                        if (size > 0)
                                            streamWriter.Write(data, 0, size);
                                        else
                                            break;
                                    }
                                }
                            }
                            // Pauses one second after every entry, directories included, so an
                            // archive with 30 entries takes at least 30 seconds to extract.
                            System.Threading.Thread.Sleep(1000);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // An error ends the extraction and goes on to the caller.
                throw;
            }
        }

        /// <summary>
        /// Copies one embedded resource to desPath\fileName. fileName is also the last part of the
        /// resource name, which is looked up under several prefixes built from Vars.setupname.
        /// Unlike the readResDest methods below, this method builds the target path from a folder
        /// and a name, sets Vars.UnInstallResult to false when access to an existing file is
        /// denied, and writes log lines.
        /// </summary>
        private void readRes(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {

            // Creating the parent folder first means OpenWrite below does not fail on a folder
            // that does not exist yet.
            FileInfo file = new FileInfo(desPath + "\\" + fileName);
            if (!file.Directory.Exists)
            {
                file.Directory.Create();
            }
            // Only the method signature is logged, not the file name, so the log lines for
            // different files look the same.
            LogBL.WriteLog("readRes(string fileName, string desPath, Assembly curAssembly) ");

            // An existing file is deleted, not overwritten, because OpenWrite opens with
            // FileMode.OpenOrCreate and does not truncate. Writing a shorter resource over an old
            // file would keep the old file's trailing bytes.
            if (file.Exists)
            {
                try
                {
                    file.Delete();

                }
                catch (System.IO.IOException ex)
                {
                    // A locked file during repair ends the whole process with exit code 1 after
                    // the message. Outside repair, only this file is skipped.
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Reparation av installation misslyckades " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                        System.Environment.Exit(1);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                        return;
                    }
                }
                catch (System.UnauthorizedAccessException)
                {
                    // A denied delete is reported as a request to close a program: the message
                    // names Vars.ProductToRepair in repair mode and a generic "CAD program"
                    // otherwise. In both cases Vars.UnInstallResult is set to false and this file
                    // is skipped, but the process goes on.
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Innan avinstallation av " + Vars.vvscaption + " kan utföras måste " + Vars.ProductToRepair + " stängas.");
                        Vars.UnInstallResult = false;
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Innan avinstallation av " + Vars.vvscaption + " kan utföras måste \"CAD program\" stängas.");
                        Vars.UnInstallResult = false;
                    }
                    return;
                }
                catch (System.Exception ex)
                {
                    // Any other delete failure shows the rights message and skips the file without
                    // changing Vars.UnInstallResult.
                    System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                    return;
                }
            }


            FileStream writestream = null;
            Stream stream = null;
            try
            {
                // The target file is created before the resource is looked up, so when no resource
                // is found an empty file remains at the path.
                writestream = file.OpenWrite();
                // Lookup order: setupname.Brand.<name> for every file type; for names ending in
                // .dwg, then setupname.dwg.<name> and setupname.symbols.<name>; for .slb, then
                // setupname.slides.<name>. With setupname "Inst" and "door.dwg", the names tried
                // are Inst.Brand.door.dwg, Inst.dwg.door.dwg and Inst.symbols.door.dwg, and the
                // first non-null stream is used.
                stream = curAssembly.GetManifestResourceStream(Vars.setupname + ".Brand." + fileName);
                // EndsWith is case-sensitive here, so "DOOR.DWG" gets only the Brand lookup.
                if (fileName.EndsWith(".dwg") && stream == null)
                {
                    stream = curAssembly.GetManifestResourceStream(Vars.setupname + ".dwg." + fileName);
                    if (fileName.EndsWith(".dwg") && stream == null)
                    {
                        stream = curAssembly.GetManifestResourceStream(Vars.setupname + ".symbols." + fileName);
                    }
                }

                if (fileName.EndsWith(".slb") && stream == null)
                {
                    stream = curAssembly.GetManifestResourceStream(Vars.setupname + ".slides." + fileName);
                }



                // Copies until Read returns 0. Read may return fewer bytes than asked for; a
                // 10,000-byte resource can arrive as 4096, 4096 and 1808.
                byte[] buffer = new byte[4096];
                int len;
                // If every lookup returned null, this call throws and the catch below turns the
                // error into the rights message.
                while ((len = stream.Read(buffer, 0, 4096)) > 0)
                {
                    writestream.Write(buffer, 0, len);
                }

                // The streams are closed here, and by the finally block when the copy fails.
                writestream.Close();
                stream.Close();
            }
            catch (Exception ex)
            {
                // A failure while opening or copying shows the rights message and returns before
                // the closing log line, so that line appears only after a finished copy. The
                // finally block still closes whichever streams were opened.
                System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                return;
            }
            finally
            {
                if (writestream != null) writestream.Close();
                if (stream != null) stream.Close();
            }
            LogBL.WriteLog("readRes(string fileName, string desPath, Assembly curAssembly) ends here ");
        }
        /// <summary>
        /// Copies the resource RalviNix.acad2015.&lt;fileName&gt; to desPath. Here desPath is the
        /// full path of the target file, not a folder, and fileName only selects the resource. It
        /// follows readRes's delete-then-write steps, with two differences: a denied delete goes to
        /// the general catch, so Vars.UnInstallResult stays unchanged, and nothing is logged.
        /// </summary>
        private void readResDestAC2015(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {

            // FileInfo on the full file path gives the parent folder through file.Directory.
            FileInfo file = new FileInfo(desPath);
            if (!file.Directory.Exists)
            {
                file.Directory.Create();
            }
            // Deleted first for the same reason as in readRes: OpenWrite would keep the old file's
            // length.
            if (file.Exists)
            {
                try
                {
                    file.Delete();

                }
                catch (System.IO.IOException ex)
                {
                    // In repair mode an IOException on delete shows an error and exits with code
                    // 1. Outside repair mode, only this file is skipped.
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Reparation av installation misslyckades " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                        System.Environment.Exit(1);
                    }
                    else
                    {

                        System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                        return;
                    }
                }
                catch (System.Exception ex)
                {
                    System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                    return;
                }
            }
            FileStream writestream = null;
            Stream stream = null;
            try
            {
                writestream = file.OpenWrite();
                // The resource prefix is fixed to RalviNix rather than taken from Vars.setupname,
                // so these files must be embedded under that namespace.
                stream = curAssembly.GetManifestResourceStream("RalviNix.acad2015." + fileName);

                // If the resource is missing, stream is null, so Read throws and the catch shows
                // the rights message. This catch does not return, but nothing follows it, so the
                // outcome is the same.
                byte[] buffer = new byte[4096];
                int len;
                while ((len = stream.Read(buffer, 0, 4096)) > 0)
                {
                    writestream.Write(buffer, 0, len);
                }

                writestream.Close();
                stream.Close();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
            }
            finally
            {
                if (writestream != null) writestream.Close();
                if (stream != null) stream.Close();
            }
        }
        /// <summary>
        /// Same steps as readResDestAC2015, but reads from the acad2023 resource folder. For
        /// fileName "menu.cuix" the resource is RalviNix.acad2023.menu.cuix, written to desPath.
        /// </summary>
        private void readResDestAC2023(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {

            FileInfo file = new FileInfo(desPath);
            if (!file.Directory.Exists)
            {
                file.Directory.Create();
            }
            if (file.Exists)
            {
                try
                {
                    file.Delete();

                }
                catch (System.IO.IOException ex)
                {
                    // A file locked during repair ends the whole process with code 1, so later
                    // copies in the same run never happen.
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Reparation av installation misslyckades " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                        System.Environment.Exit(1);
                    }
                    else
                    {

                        System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                        return;
                    }
                }
                catch (System.Exception ex)
                {
                    System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                    return;
                }
            }
            FileStream writestream = null;
            Stream stream = null;
            try
            {
                writestream = file.OpenWrite();
                // The resource name is the fixed folder prefix joined to fileName with a dot, so
                // fileName must match the embedded name exactly, extension included.
                stream = curAssembly.GetManifestResourceStream("RalviNix.acad2023." + fileName);

                byte[] buffer = new byte[4096];
                int len;
                while ((len = stream.Read(buffer, 0, 4096)) > 0)
                {
                    writestream.Write(buffer, 0, len);
                }

                writestream.Close();
                stream.Close();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
            }
            finally
            {
                if (writestream != null) writestream.Close();
                if (stream != null) stream.Close();
            }
        }
        /// <summary>
        /// Same steps as readResDestAC2015, but reads from the acad2024 resource folder and writes
        /// to the full path desPath.
        /// </summary>
        private void readResDestAC2024(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {

            FileInfo file = new FileInfo(desPath);
            if (!file.Directory.Exists)
            {
                file.Directory.Create();
            }
            if (file.Exists)
            {
                try
                {
                    // A delete that fails with an error other than IOException, such as
                    // UnauthorizedAccessException for a read-only file, reaches the general catch
                    // and skips the file.
                    file.Delete();

                }
                catch (System.IO.IOException ex)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Reparation av installation misslyckades " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                        System.Environment.Exit(1);
                    }
                    else
                    {

                        System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                        return;
                    }
                }
                catch (System.Exception ex)
                {
                    System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                    return;
                }
            }
            FileStream writestream = null;
            Stream stream = null;
            try
            {
                writestream = file.OpenWrite();
                // For fileName "menu.cuix" this reads RalviNix.acad2024.menu.cuix. A missing
                // resource ends in the catch below, leaving an empty file at desPath.
                stream = curAssembly.GetManifestResourceStream("RalviNix.acad2024." + fileName);

                byte[] buffer = new byte[4096];
                int len;
                while ((len = stream.Read(buffer, 0, 4096)) > 0)
                {
                    writestream.Write(buffer, 0, len);
                }

                writestream.Close();
                stream.Close();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
            }
            finally
            {
                if (writestream != null) writestream.Close();
                if (stream != null) stream.Close();
            }
        }
        /// <summary>
        /// Same steps as readResDestAC2015, but reads from the DHacad resource folder. It takes no
        /// version-specific folder, and desPath is again the full target file path.
        /// </summary>
        private void copyDHFiles(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            FileInfo file = new FileInfo(desPath);
            if (!file.Directory.Exists)
            {
                file.Directory.Create();
            }
            if (file.Exists)
            {
                try
                {
                    // The delete must succeed for the copy to run. Every failing case either
                    // returns or, in repair mode, exits the process.
                    file.Delete();

                }
                catch (System.IO.IOException ex)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Reparation av installation misslyckades " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                        System.Environment.Exit(1);
                    }
                    else
                    {

                        System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                        return;
                    }
                }
                catch (System.Exception ex)
                {
                    System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                    return;
                }
            }
            FileStream writestream = null;
            Stream stream = null;
            try
            {
                writestream = file.OpenWrite();
                // For fileName "x.dwg" the resource read is RalviNix.DHacad.x.dwg.
                stream = curAssembly.GetManifestResourceStream("RalviNix.DHacad." + fileName);

                byte[] buffer = new byte[4096];
                int len;
                while ((len = stream.Read(buffer, 0, 4096)) > 0)
                {
                    writestream.Write(buffer, 0, len);
                }

                writestream.Close();
                stream.Close();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
            }
            finally
            {
                if (writestream != null) writestream.Close();
                if (stream != null) stream.Close();
            }
        }
        /// <summary>
        /// Same steps as readResDestAC2015, but reads from the acad2017 resource folder into the
        /// full path desPath.
        /// </summary>
        private void readResDestAC2017(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {

            FileInfo file = new FileInfo(desPath);
            if (!file.Directory.Exists)
            {
                file.Directory.Create();
            }
            if (file.Exists)
            {
                try
                {
                    file.Delete();

                }
                catch (System.IO.IOException ex)
                {
                    // In repair mode a file that cannot be deleted stops the process after the
                    // error box. Otherwise the rights message is shown and the old file stays in
                    // place.
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Reparation av installation misslyckades " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                        System.Environment.Exit(1);
                    }
                    else
                    {

                        System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                        return;
                    }
                }
                catch (System.Exception ex)
                {
                    System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                    return;
                }
            }
            FileStream writestream = null;
            Stream stream = null;
            try
            {
                writestream = file.OpenWrite();
                // For fileName "menu.cuix" this reads RalviNix.acad2017.menu.cuix.
                stream = curAssembly.GetManifestResourceStream("RalviNix.acad2017." + fileName);

                byte[] buffer = new byte[4096];
                int len;
                while ((len = stream.Read(buffer, 0, 4096)) > 0)
                {
                    writestream.Write(buffer, 0, len);
                }

                writestream.Close();
                stream.Close();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
            }
            finally
            {
                if (writestream != null) writestream.Close();
                if (stream != null) stream.Close();
            }
        }
        /// <summary>
        /// Same steps as readResDestAC2015, but reads from the acad2018 resource folder into the
        /// full path desPath.
        /// </summary>
        private void readResDestAC2018(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {

            FileInfo file = new FileInfo(desPath);
            if (!file.Directory.Exists)
            {
                file.Directory.Create();
            }
            if (file.Exists)
            {
                try
                {
                    // If the file does not exist, the delete is skipped and the method goes
                    // straight to writing.
                    file.Delete();

                }
                catch (System.IO.IOException ex)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Reparation av installation misslyckades " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                        System.Environment.Exit(1);
                    }
                    else
                    {

                        System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                        return;
                    }
                }
                catch (System.Exception ex)
                {
                    System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                    return;
                }
            }
            FileStream writestream = null;
            Stream stream = null;
            try
            {
                writestream = file.OpenWrite();
                // For fileName "menu.cuix" this reads RalviNix.acad2018.menu.cuix. The streams are
                // closed after the loop, and the finally block closes them again if the copy
                // fails.
                stream = curAssembly.GetManifestResourceStream("RalviNix.acad2018." + fileName);

                byte[] buffer = new byte[4096];
                int len;
                while ((len = stream.Read(buffer, 0, 4096)) > 0)
                {
                    writestream.Write(buffer, 0, len);
                }

                writestream.Close();
                stream.Close();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
            }
            finally
            {
                if (writestream != null) writestream.Close();
                if (stream != null) stream.Close();
            }
        }
        /// <summary>
        /// Same steps as readResDestAC2015, but reads from the acad2019 resource folder into the
        /// full path desPath.
        /// </summary>
        private void readResDestAC2019(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {

            FileInfo file = new FileInfo(desPath);
            if (!file.Directory.Exists)
            {
                file.Directory.Create();
            }
            if (file.Exists)
            {
                try
                {
                    file.Delete();

                }
                catch (System.IO.IOException ex)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Reparation av installation misslyckades " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                        System.Environment.Exit(1);
                    }
                    else
                    {

                        System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                        return;
                    }
                }
                catch (System.Exception ex)
                {
                    System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                    return;
                }
            }
            FileStream writestream = null;
            Stream stream = null;
            try
            {
                writestream = file.OpenWrite();
                // For fileName "menu.cuix" this reads RalviNix.acad2019.menu.cuix.
                stream = curAssembly.GetManifestResourceStream("RalviNix.acad2019." + fileName);

                byte[] buffer = new byte[4096];
                int len;
                while ((len = stream.Read(buffer, 0, 4096)) > 0)
                {
                    writestream.Write(buffer, 0, len);
                }

                writestream.Close();
                stream.Close();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
            }
            finally
            {
                if (writestream != null) writestream.Close();
                if (stream != null) stream.Close();
            }
        }
        /// <summary>
        /// Same steps as readResDestAC2015, but reads from the acad2020 resource folder into the
        /// full path desPath.
        /// </summary>
        private void readResDestAC2020(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {

            FileInfo file = new FileInfo(desPath);
            if (!file.Directory.Exists)
            {
                file.Directory.Create();
            }
            if (file.Exists)
            {
                try
                {
                    file.Delete();

                }
                catch (System.IO.IOException ex)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Reparation av installation misslyckades " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                        System.Environment.Exit(1);
                    }
                    else
                    {

                        System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                        return;
                    }
                }
                catch (System.Exception ex)
                {
                    System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                    return;
                }
            }
            FileStream writestream = null;
            Stream stream = null;
            try
            {
                writestream = file.OpenWrite();
                // For fileName "menu.cuix" this reads RalviNix.acad2020.menu.cuix.
                stream = curAssembly.GetManifestResourceStream("RalviNix.acad2020." + fileName);

                byte[] buffer = new byte[4096];
                int len;
                while ((len = stream.Read(buffer, 0, 4096)) > 0)
                {
                    writestream.Write(buffer, 0, len);
                }

                writestream.Close();
                stream.Close();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
            }
            finally
            {
                if (writestream != null) writestream.Close();
                if (stream != null) stream.Close();
            }
        }
        /// <summary>
        /// Same steps as readResDestAC2015, but reads from the acad2021 resource folder into the
        /// full path desPath.
        /// </summary>
        private void readResDestAC2021(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {

            FileInfo file = new FileInfo(desPath);
            if (!file.Directory.Exists)
            {
                file.Directory.Create();
            }
            if (file.Exists)
            {
                try
                {
                    file.Delete();

                }
                catch (System.IO.IOException ex)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Reparation av installation misslyckades " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                        System.Environment.Exit(1);
                    }
                    else
                    {

                        System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                        return;
                    }
                }
                catch (System.Exception ex)
                {
                    System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                    return;
                }
            }
            FileStream writestream = null;
            Stream stream = null;
            try
            {
                writestream = file.OpenWrite();
                // For fileName "menu.cuix" this reads RalviNix.acad2021.menu.cuix.
                stream = curAssembly.GetManifestResourceStream("RalviNix.acad2021." + fileName);

                byte[] buffer = new byte[4096];
                int len;
                while ((len = stream.Read(buffer, 0, 4096)) > 0)
                {
                    writestream.Write(buffer, 0, len);
                }

                writestream.Close();
                stream.Close();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
            }
            finally
            {
                if (writestream != null) writestream.Close();
                if (stream != null) stream.Close();
            }
        }
        /// <summary>
        /// Same steps as readResDestAC2015, but reads from the acad2022 resource folder into the
        /// full path desPath.
        /// </summary>
        private void readResDestAC2022(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {

            FileInfo file = new FileInfo(desPath);
            if (!file.Directory.Exists)
            {
                file.Directory.Create();
            }
            if (file.Exists)
            {
                try
                {
                    file.Delete();

                }
                catch (System.IO.IOException ex)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Reparation av installation misslyckades " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                        System.Environment.Exit(1);
                    }
                    else
                    {

                        System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                        return;
                    }
                }
                catch (System.Exception ex)
                {
                    System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                    return;
                }
            }
            FileStream writestream = null;
            Stream stream = null;
            try
            {
                writestream = file.OpenWrite();
                // For fileName "menu.cuix" this reads RalviNix.acad2022.menu.cuix.
                stream = curAssembly.GetManifestResourceStream("RalviNix.acad2022." + fileName);

                byte[] buffer = new byte[4096];
                int len;
                while ((len = stream.Read(buffer, 0, 4096)) > 0)
                {
                    writestream.Write(buffer, 0, len);
                }

                writestream.Close();
                stream.Close();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
            }
            finally
            {
                if (writestream != null) writestream.Close();
                if (stream != null) stream.Close();
            }
        }

        /// <summary>
        /// Same steps as readResDestAC2015, but reads from the bcad resource folder into the full
        /// path desPath. The same file name can exist under several of these folders, and the
        /// method chosen decides which copy is written.
        /// </summary>
        private void readResDestBCAD(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {

            FileInfo file = new FileInfo(desPath);
            if (!file.Directory.Exists)
            {
                file.Directory.Create();
            }
            if (file.Exists)
            {
                try
                {
                    file.Delete();

                }
                catch (System.IO.IOException ex)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Reparation av installation misslyckades " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                        System.Environment.Exit(1);
                    }
                    else
                    {

                        System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                        return;
                    }
                }
                catch (System.Exception ex)
                {
                    System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                    return;
                }
            }
            FileStream writestream = null;
            Stream stream = null;
            try
            {
                writestream = file.OpenWrite();
                // For fileName "menu.cuix" this reads RalviNix.bcad.menu.cuix.
                stream = curAssembly.GetManifestResourceStream("RalviNix.bcad." + fileName);

                byte[] buffer = new byte[4096];
                int len;
                while ((len = stream.Read(buffer, 0, 4096)) > 0)
                {
                    writestream.Write(buffer, 0, len);
                }

                writestream.Close();
                stream.Close();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
            }
            finally
            {
                if (writestream != null) writestream.Close();
                if (stream != null) stream.Close();
            }
        }
        /// <summary>
        /// Same steps as readResDestAC2015, but reads from the bcadV17 resource folder into the
        /// full path desPath.
        /// </summary>
        private void readResDestBCADV17(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {

            FileInfo file = new FileInfo(desPath);
            if (!file.Directory.Exists)
            {
                file.Directory.Create();
            }
            if (file.Exists)
            {
                try
                {
                    file.Delete();

                }
                catch (System.IO.IOException ex)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Reparation av installation misslyckades " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                        System.Environment.Exit(1);
                    }
                    else
                    {

                        System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                        return;
                    }
                }
                catch (System.Exception ex)
                {
                    System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                    return;
                }
            }
            FileStream writestream = null;
            Stream stream = null;
            try
            {
                writestream = file.OpenWrite();
                // For fileName "menu.cuix" this reads RalviNix.bcadV17.menu.cuix.
                stream = curAssembly.GetManifestResourceStream("RalviNix.bcadV17." + fileName);

                byte[] buffer = new byte[4096];
                int len;
                while ((len = stream.Read(buffer, 0, 4096)) > 0)
                {
                    writestream.Write(buffer, 0, len);
                }

                writestream.Close();
                stream.Close();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
            }
            finally
            {
                if (writestream != null) writestream.Close();
                if (stream != null) stream.Close();
            }
        }
        /// <summary>
        /// Same steps as readResDestAC2015, but reads from the bcadV18 resource folder into the
        /// full path desPath.
        /// </summary>
        private void readResDestBCADV18(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {

            FileInfo file = new FileInfo(desPath);
            if (!file.Directory.Exists)
            {
                file.Directory.Create();
            }
            if (file.Exists)
            {
                try
                {
                    file.Delete();

                }
                catch (System.IO.IOException ex)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Reparation av installation misslyckades " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                        System.Environment.Exit(1);
                    }
                    else
                    {

                        System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                        return;
                    }
                }
                catch (System.Exception ex)
                {
                    System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                    return;
                }
            }
            FileStream writestream = null;
            Stream stream = null;
            try
            {
                writestream = file.OpenWrite();
                // For fileName "menu.cuix" this reads RalviNix.bcadV18.menu.cuix.
                stream = curAssembly.GetManifestResourceStream("RalviNix.bcadV18." + fileName);

                byte[] buffer = new byte[4096];
                int len;
                while ((len = stream.Read(buffer, 0, 4096)) > 0)
                {
                    writestream.Write(buffer, 0, len);
                }

                writestream.Close();
                stream.Close();
            }
            catch (Exception ex)
            {
                // The copy error is only shown; the method returns normally and reports no result
                // to its caller.
                System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + ex.Message, Vars.syvetiaVersion, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
            }
            finally
            {
                if (writestream != null) writestream.Close();
                if (stream != null) stream.Close();
            }
        }

    }
}
