/*
 * Copies embedded manifest resources of the given assembly into files on disk, one file per call.
 * readRes builds the target path from a folder and a file name, and tries several resource name
 * prefixes built from Vars.setupname. The other methods take a full target path and read from one
 * fixed resource folder each, whose name starts with "RalviNix.". Every method runs the same steps
 * in the same order: create the target folder if needed, delete any existing file, open the target
 * for writing, then copy the resource in 4096-byte chunks. Failures in the delete and copy steps
 * are shown in a message box and the method returns, except for a locked existing file while
 * Vars.IsRepairMode is InstallMode.Repair, which ends the process with exit code 1. The methods
 * keep no state of their own: they read Vars, and only readRes writes Vars.UnInstallResult.
 */
using RalviNix.Class;
using System;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows;
using Microsoft.Win32;
using System.Windows.Media.Animation;
using System.Management;
using System.IO;
using System.Diagnostics;

namespace RalviNix
{
    public partial class RepairCopyfile
    {
      
        /// <summary>
        /// Läser resurs i filen*.exe och copiera den till temp directory
        /// </summary>
        private void readRes(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            // The target path joins desPath and fileName with a backslash, so desPath is expected
            // to be a folder without a trailing separator. For example, desPath "D" and fileName
            // "a.dwg" give "D\a.dwg". FileInfo only parses the path here and does not touch the
            // disk until the checks below.
            FileInfo fi = new FileInfo(desPath + "\\" + fileName);
            // The folder is created first so that OpenWrite below can succeed on a fresh install
            // where the target folder does not exist yet.
            if (!fi.Directory.Exists)
            {
                // This call is outside every try block, so an exception here goes to the caller
                // instead of being shown in a message box.
                fi.Directory.Create();
            }

            // The start line and the end line at the bottom bracket a finished copy. Every early
            // return skips the end line, so a start entry without a matching end entry marks a
            // file that was skipped.
            LogBL.WriteLog("readRes(string fileName, string desPath, Assembly curAssembly) ");

            // An existing file is removed before writing because FileInfo.OpenWrite opens an
            // existing file without truncating it. A shorter resource written over a longer old
            // file would otherwise leave the old file's last bytes in place.
            if (fi.Exists)
            {
                try
                {
                    fi.Delete();
                }
                catch (System.IO.IOException e)
                {
                    // A locked file in repair mode ends the whole process through
                    // Environment.Exit(1). No later files are copied, and the exit code tells that
                    // the repair failed.
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Reparation av installation misslyckades " + e.Message, Vars.vvsdirektVersion,
                            MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(1);

                    }
                    else
                    {
                        // Outside repair mode a locked file is only reported, and this file is
                        // skipped. The method returns normally, so the caller gets no signal that
                        // the file was not replaced.
                        MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message + " " + e.StackTrace, Vars.vvsdirektVersion,
                        MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }

                }
                catch (UnauthorizedAccessException)
                {
                    // UnauthorizedAccessException does not derive from IOException, so it needs
                    // its own catch. In both modes it sets Vars.UnInstallResult to false, the only
                    // write to that flag in this file, and asks the user to close the program that
                    // holds the file. The two messages differ only in whether Vars.ProductToRepair
                    // is named.
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Innan avinstallation av " + Vars.vvscaption + " kan utföras måste " + Vars.ProductToRepair + " stängas.");
                        Vars.UnInstallResult = false;
                        return;
                    }
                    else
                    {
                        MessageBox.Show("Innan avinstallation av " + Vars.vvscaption + " kan utföras måste \"CAD program\" stängas.");
                        Vars.UnInstallResult = false;
                        return;
                    }

                }
                catch (Exception e)
                {
                    // Any other failure while deleting, such as a malformed path or an unsupported
                    // path format, is shown with its stack trace, and the file is skipped.
                    MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message + " " + e.StackTrace , Vars.vvsdirektVersion,
                    MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

            }
            // Both streams start as null so that the finally block can tell which of them were
            // opened before an exception cut the copy short.
            FileStream outFile = null;
            Stream iStrm = null;
            try
            {
                outFile = fi.OpenWrite();
                // Resource names are tried in a fixed order of folder prefixes, each built from
                // Vars.setupname, and every file is tried under Brand first. With Vars.setupname
                // "S" and fileName "a.dwg", the names tried are "S.Brand.a.dwg", then
                // "S.dwg.a.dwg", then "S.symbols.a.dwg", and the search stops at the first one
                // found. GetManifestResourceStream returns null for an unknown name instead of
                // throwing, which is what lets the search move on.
                iStrm = curAssembly.GetManifestResourceStream(Vars.setupname + ".Brand." + fileName);
                if (fileName.EndsWith(".dwg") && iStrm == null)
                {
                    iStrm = curAssembly.GetManifestResourceStream(Vars.setupname + ".dwg." + fileName);
                    if (fileName.EndsWith(".dwg") && iStrm == null)
                    {
                        iStrm = curAssembly.GetManifestResourceStream(Vars.setupname + ".symbols." + fileName);
                    }
                }
                // A file ending in .slb gets one fallback, the slides folder, so "a.slb" is tried
                // as "S.Brand.a.slb" and then "S.slides.a.slb". A file with any other extension is
                // looked up only under Brand.
                if (fileName.EndsWith(".slb") && iStrm == null)
                {
                    iStrm = curAssembly.GetManifestResourceStream(Vars.setupname + ".slides." + fileName);
                }


                // The buffer size only sets how much is copied per step. It does not limit the
                // size of the file.
                byte[] buffer = new byte[4096];
                int size;

                // If no lookup found the resource, iStrm is still null here. The Read call then
                // throws, the catch below shows the message, and the target file already created
                // by OpenWrite is left empty. Otherwise Read returns 0 only at the end of the
                // stream, so a 10000-byte resource is copied in chunks of 4096, 4096 and 1808
                // bytes.
                while ((size = iStrm.Read(buffer, 0, 4096)) > 0)
                {
                    // Only size bytes are written, because the last chunk usually fills just part
                    // of the buffer, and the rest of the buffer still holds bytes from the
                    // previous read.
                    outFile.Write(buffer, 0, size);

                }
                // The output is closed before the resource stream. On a failure the finally block
                // closes both.
                outFile.Close();
                iStrm.Close();

            }
            catch (Exception e)
            {
                // A failure while copying is reported, and the method returns without writing the
                // end log line. A partly written target file stays on disk.
                MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message + " " + e.StackTrace, Vars.vvsdirektVersion,
                MessageBoxButton.OK, MessageBoxImage.Information);
                return;

            }
            finally
            {
                // After a normal copy both streams are already closed, and closing them again has
                // no effect. These calls matter only when an exception skipped the Close calls in
                // the try block.
                if (outFile != null) outFile.Close();
                if (iStrm != null) iStrm.Close();
            }
            // Reached only when the copy finished without an exception, or when the copy's catch
            // did not run.
            LogBL.WriteLog("readRes(string fileName, string desPath, Assembly curAssembly) ends here ");
        }

        /// <summary>
        /// Copies one file from the acad2015 resource folder. Unlike readRes, desPath is the full
        /// target file path, and fileName only selects the resource. The resource prefix is fixed
        /// to "RalviNix" rather than Vars.setupname, so this lookup does not follow a change of
        /// Vars.setupname.
        /// </summary>
        private void readResDestAC2015(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            // desPath is used as the complete file path, so the file name on disk can differ from
            // the resource name given in fileName. This method writes no log lines, so a skipped
            // file leaves only the message box as a trace.
            FileInfo fi = new FileInfo(desPath);
            // fi.Directory is the parent folder of desPath. It is created, together with any
            // missing parent folders, before the delete and open steps, and outside any try block.
            if (!fi.Directory.Exists)
            {
                fi.Directory.Create();
            }
            // As in readRes, the old file is deleted before OpenWrite so that a longer previous
            // file cannot leave its tail after the new content.
            if (fi.Exists)
            {
                try
                {
                    fi.Delete();
                }
                catch (System.IO.IOException e)
                {

                    // As in readRes, a locked file in repair mode ends the process with exit code
                    // 1. Outside repair mode the method only reports it and returns.
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Reparation av installation misslyckades " + e.Message, Vars.vvsdirektVersion,
                            MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(1);

                    }
                    else
                    {
                        MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                        MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }

                }
                catch (Exception e)
                {
                    // This method has no separate catch for UnauthorizedAccessException, so that
                    // case lands here. It is shown like any other error, Vars.UnInstallResult
                    // keeps its value, and only this file is skipped.
                    MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                    MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }
            // The streams start as null so that the finally block closes only the ones that were
            // opened.
            FileStream outFile = null;
            Stream iStrm = null;
            try
            {
                outFile = fi.OpenWrite();
                // The resource name is the fixed prefix plus fileName, with no fallback folders.
                // For example, fileName "a.txt" reads "RalviNix.acad2015.a.txt". A missing
                // resource gives null, so the Read below throws into the catch.
                iStrm = curAssembly.GetManifestResourceStream("RalviNix.acad2015." + fileName);
                byte[] buffer = new byte[4096];
                int size;

                // Same chunked copy as in readRes: it runs until Read returns 0, writing only the
                // bytes actually read each time.
                while ((size = iStrm.Read(buffer, 0, 4096)) > 0)
                {
                    outFile.Write(buffer, 0, size);

                }
                outFile.Close();
                iStrm.Close();

            }
            catch (Exception e)
            {
                // Unlike the delete failures above, this catch has no return. No code follows the
                // finally block, so the effect is the same: the method ends once the streams are
                // closed.
                MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                MessageBoxButton.OK, MessageBoxImage.Information);

            }
            finally
            {
                // Runs on both paths. After a normal copy the streams are already closed, and
                // these calls do nothing.
                if (outFile != null) outFile.Close();
                if (iStrm != null) iStrm.Close();
            }
        }

        /// <summary>
        /// Same steps as readResDestAC2015, but the resource comes from "RalviNix.acad2023." +
        /// fileName. desPath is the full target file path.
        /// </summary>
        private void readResDestAC2023(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            // A relative desPath is resolved against the process's current directory, because
            // FileInfo expands the path when it is created.
            FileInfo fi = new FileInfo(desPath);
            if (!fi.Directory.Exists)
            {
                fi.Directory.Create();
            }
            if (fi.Exists)
            {
                try
                {
                    fi.Delete();
                }
                catch (System.IO.IOException e)
                {

                    // A locked target in repair mode ends the process here, before the acad2023
                    // resource is ever opened.
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Reparation av installation misslyckades " + e.Message, Vars.vvsdirektVersion,
                            MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(1);

                    }
                    else
                    {
                        MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                        MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }

                }
                catch (Exception e)
                {
                    // Any other delete failure, including UnauthorizedAccessException, is shown
                    // with e.Message only, and the file is skipped without touching
                    // Vars.UnInstallResult.
                    MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                    MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }
            FileStream outFile = null;
            Stream iStrm = null;
            try
            {
                outFile = fi.OpenWrite();
                // Only the acad2023 folder is searched. A file that is embedded only under another
                // folder, such as acad2022, is not found here and ends in the catch below.
                iStrm = curAssembly.GetManifestResourceStream("RalviNix.acad2023." + fileName);
                byte[] buffer = new byte[4096];
                int size;

                while ((size = iStrm.Read(buffer, 0, 4096)) > 0)
                {
                    outFile.Write(buffer, 0, size);

                }
                // The output is closed before the resource stream, which flushes the written bytes
                // to desPath before the input is released.
                outFile.Close();
                iStrm.Close();

            }
            catch (Exception e)
            {
                // Copy failures show only e.Message, without the stack trace that readRes adds.
                MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                MessageBoxButton.OK, MessageBoxImage.Information);

            }
            finally
            {
                if (outFile != null) outFile.Close();
                if (iStrm != null) iStrm.Close();
            }
        }

        /// <summary>
        /// Same steps as readResDestAC2015, but the resource comes from "RalviNix.DHacad." +
        /// fileName. desPath is the full target file path, and any existing file there is replaced.
        /// </summary>
        private void copyDHFiles(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            // Same target rules as the readResDest methods: desPath names the file itself, and its
            // parent folder is created when it is missing.
            FileInfo fi = new FileInfo(desPath);
            if (!fi.Directory.Exists)
            {
                fi.Directory.Create();
            }
            if (fi.Exists)
            {
                try
                {
                    fi.Delete();
                }
                catch (System.IO.IOException e)
                {

                    // In repair mode a locked existing file stops the whole process with exit code
                    // 1, so no further files are copied.
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Reparation av installation misslyckades " + e.Message, Vars.vvsdirektVersion,
                            MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(1);

                    }
                    else
                    {
                        MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                        MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }

                }
                catch (Exception e)
                {
                    // A delete failure that is not an IOException ends this call with a message,
                    // and no stream is opened.
                    MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                    MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }
            FileStream outFile = null;
            Stream iStrm = null;
            try
            {
                outFile = fi.OpenWrite();
                // The DHacad prefix is fixed in the same way as the acad prefixes. fileName must
                // match the embedded name exactly, including case, because manifest resource
                // lookup by name is case-sensitive.
                iStrm = curAssembly.GetManifestResourceStream("RalviNix.DHacad." + fileName);
                byte[] buffer = new byte[4096];
                int size;

                // An empty resource makes the first Read return 0. The loop body then never runs,
                // and an empty file is left at desPath.
                while ((size = iStrm.Read(buffer, 0, 4096)) > 0)
                {
                    outFile.Write(buffer, 0, size);

                }
                outFile.Close();
                iStrm.Close();

            }
            catch (Exception e)
            {
                // After a failed copy the target may hold part of the resource, since bytes
                // already written are not removed.
                MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                MessageBoxButton.OK, MessageBoxImage.Information);

            }
            finally
            {
                if (outFile != null) outFile.Close();
                if (iStrm != null) iStrm.Close();
            }
        }

        /// <summary>
        /// Same steps as readResDestAC2015, but the resource comes from "RalviNix.acad2017." +
        /// fileName. desPath is the full target file path.
        /// </summary>
        private void readResDestAC2017(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            // desPath is the full path of the file to write. Only its parent folder is created
            // automatically.
            FileInfo fi = new FileInfo(desPath);
            if (!fi.Directory.Exists)
            {
                fi.Directory.Create();
            }
            if (fi.Exists)
            {
                try
                {
                    fi.Delete();
                }
                catch (System.IO.IOException e)
                {

                    // Environment.Exit does not return, so no later code runs on this branch. The
                    // other branches use return to skip just this one file.
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Reparation av installation misslyckades " + e.Message, Vars.vvsdirektVersion,
                            MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(1);

                    }
                    else
                    {
                        MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                        MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }

                }
                catch (Exception e)
                {
                    MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                    MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }
            FileStream outFile = null;
            Stream iStrm = null;
            try
            {
                outFile = fi.OpenWrite();
                // For fileName "a.txt" the name read is "RalviNix.acad2017.a.txt". There is no
                // fallback to another folder.
                iStrm = curAssembly.GetManifestResourceStream("RalviNix.acad2017." + fileName);
                byte[] buffer = new byte[4096];
                int size;

                // Each Read fills at most 4096 bytes, and the loop stops when it returns 0 at the
                // end of the resource.
                while ((size = iStrm.Read(buffer, 0, 4096)) > 0)
                {
                    outFile.Write(buffer, 0, size);

                }
                outFile.Close();
                iStrm.Close();

            }
            catch (Exception e)
            {
                // The message is shown and the method ends after the finally block. No flag in
                // Vars is changed on this path.
                MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                MessageBoxButton.OK, MessageBoxImage.Information);

            }
            finally
            {
                if (outFile != null) outFile.Close();
                if (iStrm != null) iStrm.Close();
            }
        } 
        /// <summary>
        /// Same steps as readResDestAC2015, but the resource comes from "RalviNix.acad2018." +
        /// fileName. desPath is the full target file path.
        /// </summary>
        private void readResDestAC2018(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            // The method has the same parameters as the other readResDest methods. Only the
            // resource folder in the lookup below is different.
            FileInfo fi = new FileInfo(desPath);
            if (!fi.Directory.Exists)
            {
                fi.Directory.Create();
            }
            // The target is deleted only when it already exists. A missing target goes straight to
            // OpenWrite, which creates it.
            if (fi.Exists)
            {
                try
                {
                    fi.Delete();
                }
                catch (System.IO.IOException e)
                {

                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Reparation av installation misslyckades " + e.Message, Vars.vvsdirektVersion,
                            MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(1);

                    }
                    else
                    {
                        MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                        MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }

                }
                catch (Exception e)
                {
                    MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                    MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }
            FileStream outFile = null;
            Stream iStrm = null;
            try
            {
                outFile = fi.OpenWrite();
                // For fileName "a.txt" the name read is "RalviNix.acad2018.a.txt".
                iStrm = curAssembly.GetManifestResourceStream("RalviNix.acad2018." + fileName);
                byte[] buffer = new byte[4096];
                int size;

                while ((size = iStrm.Read(buffer, 0, 4096)) > 0)
                {
                    outFile.Write(buffer, 0, size);

                }
                outFile.Close();
                iStrm.Close();

            }
            catch (Exception e)
            {
                // Both a missing resource and a write failure end here with the same message text.
                MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                MessageBoxButton.OK, MessageBoxImage.Information);

            }
            finally
            {
                if (outFile != null) outFile.Close();
                if (iStrm != null) iStrm.Close();
            }
        }
        /// <summary>
        /// Same steps as readResDestAC2015, but the resource comes from "RalviNix.acad2019." +
        /// fileName. desPath is the full target file path.
        /// </summary>
        private void readResDestAC2019(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            // As in the other full-path methods, desPath and fileName are independent: the first
            // names the disk file, the second the embedded resource.
            FileInfo fi = new FileInfo(desPath);
            if (!fi.Directory.Exists)
            {
                fi.Directory.Create();
            }
            if (fi.Exists)
            {
                try
                {
                    fi.Delete();
                }
                catch (System.IO.IOException e)
                {

                    // In repair mode a locked file ends the process with exit code 1. In any other
                    // mode the file is skipped after a message.
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Reparation av installation misslyckades " + e.Message, Vars.vvsdirektVersion,
                            MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(1);

                    }
                    else
                    {
                        MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                        MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }

                }
                catch (Exception e)
                {
                    MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                    MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }
            FileStream outFile = null;
            Stream iStrm = null;
            try
            {
                outFile = fi.OpenWrite();
                // Reads from the acad2019 folder only. For fileName "a.txt" the name read is
                // "RalviNix.acad2019.a.txt".
                iStrm = curAssembly.GetManifestResourceStream("RalviNix.acad2019." + fileName);
                byte[] buffer = new byte[4096];
                int size;

                while ((size = iStrm.Read(buffer, 0, 4096)) > 0)
                {
                    outFile.Write(buffer, 0, size);

                }
                // Normal path: the output is closed first, then the resource stream. The finally
                // block repeats both calls without effect.
                outFile.Close();
                iStrm.Close();

            }
            catch (Exception e)
            {
                MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                MessageBoxButton.OK, MessageBoxImage.Information);

            }
            finally
            {
                if (outFile != null) outFile.Close();
                if (iStrm != null) iStrm.Close();
            }
        }
        /// <summary>
        /// Same steps as readResDestAC2015, but the resource comes from "RalviNix.acad2020." +
        /// fileName. desPath is the full target file path.
        /// </summary>
        private void readResDestAC2020(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            // Creating the parent folder before the existence check means a target in a new folder
            // goes straight to the copy.
            FileInfo fi = new FileInfo(desPath);
            if (!fi.Directory.Exists)
            {
                fi.Directory.Create();
            }
            if (fi.Exists)
            {
                try
                {
                    fi.Delete();
                }
                catch (System.IO.IOException e)
                {

                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Reparation av installation misslyckades " + e.Message, Vars.vvsdirektVersion,
                            MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(1);

                    }
                    else
                    {
                        MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                        MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }

                }
                catch (Exception e)
                {
                    // Every delete failure except an IOException ends up here, is shown with
                    // e.Message, and returns before any stream is opened.
                    MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                    MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }
            FileStream outFile = null;
            Stream iStrm = null;
            try
            {
                outFile = fi.OpenWrite();
                // Reads from the acad2020 folder only. For fileName "a.txt" the name read is
                // "RalviNix.acad2020.a.txt".
                iStrm = curAssembly.GetManifestResourceStream("RalviNix.acad2020." + fileName);
                byte[] buffer = new byte[4096];
                int size;

                while ((size = iStrm.Read(buffer, 0, 4096)) > 0)
                {
                    outFile.Write(buffer, 0, size);

                }
                // The output is closed here so its content is flushed to disk before the method
                // returns.
                outFile.Close();
                iStrm.Close();

            }
            catch (Exception e)
            {
                MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                MessageBoxButton.OK, MessageBoxImage.Information);

            }
            finally
            {
                if (outFile != null) outFile.Close();
                if (iStrm != null) iStrm.Close();
            }
        }
        /// <summary>
        /// Same steps as readResDestAC2015, but the resource comes from "RalviNix.acad2021." +
        /// fileName. desPath is the full target file path.
        /// </summary>
        private void readResDestAC2021(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            // desPath must include the file name. Passing only a folder would make FileInfo treat
            // the last folder name as the file.
            FileInfo fi = new FileInfo(desPath);
            if (!fi.Directory.Exists)
            {
                fi.Directory.Create();
            }
            if (fi.Exists)
            {
                try
                {
                    fi.Delete();
                }
                catch (System.IO.IOException e)
                {

                    // The repair-mode check uses Vars.IsRepairMode compared with
                    // InstallMode.Repair. Any other value of that setting takes the
                    // report-and-skip branch.
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Reparation av installation misslyckades " + e.Message, Vars.vvsdirektVersion,
                            MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(1);

                    }
                    else
                    {
                        MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                        MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }

                }
                catch (Exception e)
                {
                    MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                    MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }
            FileStream outFile = null;
            Stream iStrm = null;
            try
            {
                outFile = fi.OpenWrite();
                // Reads from the acad2021 folder only. For fileName "a.txt" the name read is
                // "RalviNix.acad2021.a.txt".
                iStrm = curAssembly.GetManifestResourceStream("RalviNix.acad2021." + fileName);
                byte[] buffer = new byte[4096];
                int size;

                while ((size = iStrm.Read(buffer, 0, 4096)) > 0)
                {
                    outFile.Write(buffer, 0, size);

                }
                outFile.Close();
                iStrm.Close();

            }
            catch (Exception e)
            {
                // Copy failures, including a resource that was not found, are shown in the same
                // way as permission problems.
                MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                MessageBoxButton.OK, MessageBoxImage.Information);

            }
            finally
            {
                if (outFile != null) outFile.Close();
                if (iStrm != null) iStrm.Close();
            }
        }
        /// <summary>
        /// Same steps as readResDestAC2015, but the resource comes from "RalviNix.acad2022." +
        /// fileName. desPath is the full target file path.
        /// </summary>
        private void readResDestAC2022(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            // Same structure as readResDestAC2015, so a change to the delete or copy steps there
            // has to be repeated here to keep the methods consistent.
            FileInfo fi = new FileInfo(desPath);
            if (!fi.Directory.Exists)
            {
                fi.Directory.Create();
            }
            if (fi.Exists)
            {
                try
                {
                    fi.Delete();
                }
                catch (System.IO.IOException e)
                {

                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Reparation av installation misslyckades " + e.Message, Vars.vvsdirektVersion,
                            MessageBoxButton.OK, MessageBoxImage.Error);
                        // Ends the process with exit code 1, so the rest of a repair run stops at
                        // the first locked target.
                        Environment.Exit(1);

                    }
                    else
                    {
                        MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                        MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }

                }
                catch (Exception e)
                {
                    MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                    MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }
            FileStream outFile = null;
            Stream iStrm = null;
            try
            {
                outFile = fi.OpenWrite();
                // Reads from the acad2022 folder only. For fileName "a.txt" the name read is
                // "RalviNix.acad2022.a.txt".
                iStrm = curAssembly.GetManifestResourceStream("RalviNix.acad2022." + fileName);
                byte[] buffer = new byte[4096];
                int size;

                while ((size = iStrm.Read(buffer, 0, 4096)) > 0)
                {
                    outFile.Write(buffer, 0, size);

                }
                outFile.Close();
                iStrm.Close();

            }
            catch (Exception e)
            {
                MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                MessageBoxButton.OK, MessageBoxImage.Information);

            }
            finally
            {
                // Runs after both a successful and a failed copy, so the output file handle is
                // always released before the method returns.
                if (outFile != null) outFile.Close();
                if (iStrm != null) iStrm.Close();
            }
        }
        /// <summary>
        /// Same steps as readResDestAC2015, but the resource comes from "RalviNix.acad2024." +
        /// fileName. desPath is the full target file path.
        /// </summary>
        private void readResDestAC2024(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            // As with the other acad folders, the target location comes entirely from the caller
            // through desPath.
            FileInfo fi = new FileInfo(desPath);
            if (!fi.Directory.Exists)
            {
                fi.Directory.Create();
            }
            if (fi.Exists)
            {
                try
                {
                    fi.Delete();
                }
                catch (System.IO.IOException e)
                {

                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Reparation av installation misslyckades " + e.Message, Vars.vvsdirektVersion,
                            MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(1);

                    }
                    else
                    {
                        MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                        MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }

                }
                catch (Exception e)
                {
                    // Delete failures other than IOException skip the file without exiting, even
                    // in repair mode.
                    MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                    MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }
            FileStream outFile = null;
            Stream iStrm = null;
            try
            {
                outFile = fi.OpenWrite();
                // Reads from the acad2024 folder only. For fileName "a.txt" the name read is
                // "RalviNix.acad2024.a.txt".
                iStrm = curAssembly.GetManifestResourceStream("RalviNix.acad2024." + fileName);
                byte[] buffer = new byte[4096];
                int size;

                // Copies in 4096-byte steps until Read returns 0. The last write covers only the
                // remaining bytes.
                while ((size = iStrm.Read(buffer, 0, 4096)) > 0)
                {
                    outFile.Write(buffer, 0, size);

                }
                outFile.Close();
                iStrm.Close();

            }
            catch (Exception e)
            {
                MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                MessageBoxButton.OK, MessageBoxImage.Information);

            }
            finally
            {
                if (outFile != null) outFile.Close();
                if (iStrm != null) iStrm.Close();
            }
        }
        /// <summary>
        /// Same steps as readResDestAC2015, but the resource comes from "RalviNix.bcad." +
        /// fileName. desPath is the full target file path.
        /// </summary>
        private void readResDestBCAD(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            // Writes one file from the unversioned bcad resource folder to the full path desPath.
            FileInfo fi = new FileInfo(desPath);
            if (!fi.Directory.Exists)
            {
                fi.Directory.Create();
            }
            if (fi.Exists)
            {
                try
                {
                    fi.Delete();
                }
                catch (System.IO.IOException e)
                {

                    // In repair mode the process ends here with exit code 1, and a locked target
                    // is never overwritten.
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Reparation av installation misslyckades " + e.Message, Vars.vvsdirektVersion,
                            MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(1);

                    }
                    else
                    {
                        MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                        MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }

                }
                catch (Exception e)
                {
                    MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                    MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }
            FileStream outFile = null;
            Stream iStrm = null;
            try
            {
                outFile = fi.OpenWrite();
                // The unversioned bcad folder is a separate set of resources from bcadV17 to
                // bcadV20, and no lookup falls back between them. For fileName "a.txt" the name
                // read is "RalviNix.bcad.a.txt".
                iStrm = curAssembly.GetManifestResourceStream("RalviNix.bcad." + fileName);
                byte[] buffer = new byte[4096];
                int size;

                while ((size = iStrm.Read(buffer, 0, 4096)) > 0)
                {
                    outFile.Write(buffer, 0, size);

                }
                outFile.Close();
                iStrm.Close();

            }
            catch (Exception e)
            {
                // A resource that is not found here ends in this message and leaves an empty file
                // at desPath.
                MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                MessageBoxButton.OK, MessageBoxImage.Information);

            }
            finally
            {
                if (outFile != null) outFile.Close();
                if (iStrm != null) iStrm.Close();
            }
        }
        /// <summary>
        /// Same steps as readResDestAC2015, but the resource comes from "RalviNix.bcadV17." +
        /// fileName. desPath is the full target file path.
        /// </summary>
        private void readResDestBCADV17(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            // Same steps as readResDestBCAD, with the bcadV17 folder as the source.
            FileInfo fi = new FileInfo(desPath);
            if (!fi.Directory.Exists)
            {
                fi.Directory.Create();
            }
            if (fi.Exists)
            {
                try
                {
                    fi.Delete();
                }
                catch (System.IO.IOException e)
                {

                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Reparation av installation misslyckades " + e.Message, Vars.vvsdirektVersion,
                            MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(1);

                    }
                    else
                    {
                        MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                        MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }

                }
                catch (Exception e)
                {
                    // Any delete failure other than IOException shows a message and skips the
                    // file.
                    MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                    MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }
            FileStream outFile = null;
            Stream iStrm = null;
            try
            {
                outFile = fi.OpenWrite();
                // For fileName "a.txt" the name read is "RalviNix.bcadV17.a.txt".
                iStrm = curAssembly.GetManifestResourceStream("RalviNix.bcadV17." + fileName);
                byte[] buffer = new byte[4096];
                int size;

                while ((size = iStrm.Read(buffer, 0, 4096)) > 0)
                {
                    outFile.Write(buffer, 0, size);

                }
                outFile.Close();
                iStrm.Close();

            }
            catch (Exception e)
            {
                MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                MessageBoxButton.OK, MessageBoxImage.Information);

            }
            finally
            {
                // Closes whichever streams were opened, in the same order as the normal path:
                // output first, then input.
                if (outFile != null) outFile.Close();
                if (iStrm != null) iStrm.Close();
            }
        }
        /// <summary>
        /// Same steps as readResDestAC2015, but the resource comes from "RalviNix.bcadV18." +
        /// fileName. desPath is the full target file path.
        /// </summary>
        private void readResDestBCADV18(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            // Same steps as the other bcad methods, with the bcadV18 folder as the source.
            FileInfo fi = new FileInfo(desPath);
            if (!fi.Directory.Exists)
            {
                fi.Directory.Create();
            }
            if (fi.Exists)
            {
                try
                {
                    fi.Delete();
                }
                catch (System.IO.IOException e)
                {

                    // A locked target in repair mode ends the process with exit code 1.
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Reparation av installation misslyckades " + e.Message, Vars.vvsdirektVersion,
                            MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(1);

                    }
                    else
                    {
                        MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                        MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }

                }
                catch (Exception e)
                {
                    MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                    MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }
            FileStream outFile = null;
            Stream iStrm = null;
            try
            {
                outFile = fi.OpenWrite();
                // For fileName "a.txt" the name read is "RalviNix.bcadV18.a.txt".
                iStrm = curAssembly.GetManifestResourceStream("RalviNix.bcadV18." + fileName);
                byte[] buffer = new byte[4096];
                int size;

                while ((size = iStrm.Read(buffer, 0, 4096)) > 0)
                {
                    outFile.Write(buffer, 0, size);

                }
                outFile.Close();
                iStrm.Close();

            }
            catch (Exception e)
            {
                // Failures are not rethrown, so a caller copying several files continues with the
                // next call.
                MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                MessageBoxButton.OK, MessageBoxImage.Information);

            }
            finally
            {
                if (outFile != null) outFile.Close();
                if (iStrm != null) iStrm.Close();
            }
        }
        /// <summary>
        /// Same steps as readResDestAC2015, but the resource comes from "RalviNix.bcadV19." +
        /// fileName. desPath is the full target file path.
        /// </summary>
        private void readResDestBCADV19(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            // Same steps as the other bcad methods, with the bcadV19 folder as the source.
            FileInfo fi = new FileInfo(desPath);
            if (!fi.Directory.Exists)
            {
                fi.Directory.Create();
            }
            if (fi.Exists)
            {
                try
                {
                    fi.Delete();
                }
                catch (System.IO.IOException e)
                {

                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Reparation av installation misslyckades " + e.Message, Vars.vvsdirektVersion,
                            MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(1);

                    }
                    else
                    {
                        MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                        MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }

                }
                catch (Exception e)
                {
                    // Other delete failures are shown and the method returns before any stream is
                    // opened.
                    MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                    MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }
            FileStream outFile = null;
            Stream iStrm = null;
            try
            {
                outFile = fi.OpenWrite();
                // For fileName "a.txt" the name read is "RalviNix.bcadV19.a.txt".
                iStrm = curAssembly.GetManifestResourceStream("RalviNix.bcadV19." + fileName);
                byte[] buffer = new byte[4096];
                int size;

                while ((size = iStrm.Read(buffer, 0, 4096)) > 0)
                {
                    outFile.Write(buffer, 0, size);

                }
                // Normal completion: both streams are closed here, and the finally block's calls
                // have no effect.
                outFile.Close();
                iStrm.Close();

            }
            catch (Exception e)
            {
                MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                MessageBoxButton.OK, MessageBoxImage.Information);

            }
            finally
            {
                if (outFile != null) outFile.Close();
                if (iStrm != null) iStrm.Close();
            }
        }
        /// <summary>
        /// Same steps as readResDestAC2015, but the resource comes from "RalviNix.bcadV20." +
        /// fileName. desPath is the full target file path.
        /// </summary>
        private void readResDestBCADV20(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            // Same steps as the other bcad methods, with the bcadV20 folder as the source.
            FileInfo fi = new FileInfo(desPath);
            if (!fi.Directory.Exists)
            {
                fi.Directory.Create();
            }
            if (fi.Exists)
            {
                try
                {
                    fi.Delete();
                }
                catch (System.IO.IOException e)
                {

                    // In repair mode a locked target ends the process with exit code 1. In any
                    // other mode the file is skipped after a message.
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Reparation av installation misslyckades " + e.Message, Vars.vvsdirektVersion,
                            MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(1);

                    }
                    else
                    {
                        MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                        MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }

                }
                catch (Exception e)
                {
                    MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                    MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }
            FileStream outFile = null;
            Stream iStrm = null;
            try
            {
                outFile = fi.OpenWrite();
                // For fileName "a.txt" the name read is "RalviNix.bcadV20.a.txt". A missing name
                // gives null and ends in the catch below.
                iStrm = curAssembly.GetManifestResourceStream("RalviNix.bcadV20." + fileName);
                byte[] buffer = new byte[4096];
                int size;

                while ((size = iStrm.Read(buffer, 0, 4096)) > 0)
                {
                    outFile.Write(buffer, 0, size);

                }
                outFile.Close();
                iStrm.Close();

            }
            catch (Exception e)
            {
                // Copy failures are shown with e.Message only, and the method then ends after the
                // finally block.
                MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion,
                MessageBoxButton.OK, MessageBoxImage.Information);

            }
            finally
            {
                // Releases the streams when an exception skipped the Close calls in the try block.
                if (outFile != null) outFile.Close();
                if (iStrm != null) iStrm.Close();
            }
        }
    }
}
