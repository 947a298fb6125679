/*
 * Copies files embedded in the running assembly as manifest resources out to disk, one method per
 * resource folder. Four bcad methods use a fixed "RalviNix.bcadV2x." prefix, while the general,
 * icad and zwcad methods build their prefix from Vars.setupname. Every copier follows the same
 * order: create the target folder, delete any existing file, then stream the resource into a new
 * file in 4096-byte blocks. Delete and copy failures are shown in a message box captioned with
 * Vars.vvsdirektVersion and are not thrown; an IOException while deleting ends the process when
 * Vars.IsRepairMode is InstallMode.Repair and skips the file otherwise. A recursive helper sums
 * the byte sizes of the files under a directory.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace RalviNix
{
    public partial class RepairCopyfile
    {
        /// <summary>
        /// Copies one embedded resource under the "RalviNix.bcadV21." prefix to desPath, replacing
        /// any file already there. fileName must match the manifest resource name after that
        /// prefix, including any dots the build adds for subfolders.
        /// </summary>
        private void readResDestBCADV21(String fileName, String desPath, System.Reflection.Assembly curAssembly)
        {

            // FileInfo only holds the path at this point, and nothing is opened yet. An empty or
            // malformed desPath makes this constructor throw before any handler, so that exception
            // reaches the caller.
            FileInfo fileInfo = new FileInfo(desPath);
            // DirectoryInfo.Create also builds every missing parent folder. This step runs outside
            // every try block, so a failure to create the folder, such as denied access, is not
            // shown in a message box but propagates to the caller.
            if (fileInfo.Directory.Exists == false) {

                fileInfo.Directory.Create();
            }

            // The old file is deleted rather than overwritten because OpenWrite below opens with
            // OpenOrCreate and does not truncate. Writing a 1,000-byte resource over a 3,000-byte
            // old file would leave the last 2,000 old bytes in place.
            if (fileInfo.Exists == true) {


                try {

                    fileInfo.Delete();

                } catch (System.IO.IOException e3) {

                    // A locked or in-use file raises IOException. In repair mode this ends the
                    // whole process with exit code 1 after the error box, so the remaining files
                    // of the run are not written. In other modes only this file is skipped and the
                    // old copy stays.
                    if (Vars.IsRepairMode == InstallMode.Repair) {
                        MessageBox.Show("Reparation av installation misslyckades " + e3.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(1);
                    }
                    else {

                        MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e3.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }
                } catch (Exception e) {

                    // Any other failure, such as UnauthorizedAccessException for a read-only file
                    // or missing rights, skips only this file in every mode, including repair.
                    // Only the IOException branch can end the process.
                    MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }

            // Both streams start as null so the finally block can tell which of them was opened
            // before a failure.
            FileStream fileStream = null;
            Stream curFile = null;
            try {

                // The existing file has been removed by now, so OpenWrite creates a new, empty
                // file and writing starts at position 0.
                fileStream = fileInfo.OpenWrite();
                //get the building file as a resource file.
                curFile = curAssembly.GetManifestResourceStream("RalviNix.bcadV21." + fileName);

                // GetManifestResourceStream returns null when no resource has exactly the name
                // built above, and names are case-sensitive. The first Read then throws
                // NullReferenceException, which the catch below reports, and the file just created
                // stays empty.
                byte[] buffer = new byte[4096];
                int bytesRead;
                // Read may return fewer bytes than asked for, so each pass writes only bytesRead
                // bytes, and 0 marks the end of the resource. Example: a 10,000-byte resource is
                // copied as 4096, 4096 and 1808 bytes, then the fourth Read returns 0 and the loop
                // stops.
                while ((bytesRead = curFile.Read(buffer, 0, 4096)) > 0) {

                    fileStream.Write(buffer, 0, bytesRead);
                }
                // Closing here flushes the written data on success. The finally block closes both
                // streams again, and a second Close on an already closed stream has no further
                // effect.
                fileStream.Close();
                curFile.Close();

            } catch (Exception e) {
                // A copy failure shows the same info box in every mode and is not rethrown, so the
                // caller goes on as if the file was written. The target may be left empty or
                // holding only the blocks written before the failure.
                MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
            } finally {
                // This runs on both the success and failure paths, so any stream opened before an
                // exception is still released and the target file does not stay open.
                if (fileStream != null) fileStream.Close();
                if (curFile != null) curFile.Close();
            }
        }

        /// <summary>
        /// Same as the V21 variant, but it reads resources under the "RalviNix.bcadV22." prefix.
        /// Any change to the delete or error rules should be made in every variant.
        /// </summary>
        private void readResDestBCADV22(String fileName, String desPath, System.Reflection.Assembly curAssembly)
        {

            FileInfo fileInfo = new FileInfo(desPath);
            if (fileInfo.Directory.Exists == false) {

                fileInfo.Directory.Create();
            }

            if (fileInfo.Exists == true) {


                try {

                    fileInfo.Delete();

                } catch (System.IO.IOException e3) {

                    if (Vars.IsRepairMode == InstallMode.Repair) {
                        // Vars.vvsdirektVersion is the caption of every message box in these
                        // copiers. Repair failures use the Error icon, while all other cases use
                        // Information.
                        MessageBox.Show("Reparation av installation misslyckades " + e3.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(1);
                    }
                    else {

                        MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e3.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }
                } catch (Exception e) {

                    MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }

            FileStream fileStream = null;
            Stream curFile = null;
            try {

                fileStream = fileInfo.OpenWrite();
                //get the building file as a resource file.
                curFile = curAssembly.GetManifestResourceStream("RalviNix.bcadV22." + fileName);

                // The resource name is the fixed "RalviNix.bcadV22." prefix plus fileName. For
                // fileName "a.txt" it reads "RalviNix.bcadV22.a.txt", and unlike the icad and
                // zwcad copiers the prefix does not depend on Vars.setupname.
                byte[] buffer = new byte[4096];
                int bytesRead;
                while ((bytesRead = curFile.Read(buffer, 0, 4096)) > 0) {

                    fileStream.Write(buffer, 0, bytesRead);
                }
                fileStream.Close();
                curFile.Close();

            } catch (Exception e) {
                // Once the delete step has succeeded, a failure here has already removed the
                // previous copy. In that case the user keeps neither the old file nor a complete
                // new one.
                MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
            } finally {
                if (fileStream != null) fileStream.Close();
                if (curFile != null) curFile.Close();
            }
        }


        /// <summary>
        /// Same as the V21 variant, but it reads resources under the "RalviNix.bcadV23." prefix.
        /// </summary>
        private void readResDestBCADV23(String fileName, String desPath, System.Reflection.Assembly curAssembly)
        {

            FileInfo fileInfo = new FileInfo(desPath);
            if (fileInfo.Directory.Exists == false) {

                fileInfo.Directory.Create();
            }

            if (fileInfo.Exists == true) {


                try {

                    // FileInfo.Delete throws IOException when another process holds the file open,
                    // which takes the mode-dependent branch below. A read-only file throws
                    // UnauthorizedAccessException instead and falls to the general catch.
                    fileInfo.Delete();

                } catch (System.IO.IOException e3) {

                    if (Vars.IsRepairMode == InstallMode.Repair) {
                        MessageBox.Show("Reparation av installation misslyckades " + e3.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(1);
                    }
                    else {

                        MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e3.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }
                } catch (Exception e) {

                    MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }

            FileStream fileStream = null;
            Stream curFile = null;
            try {

                fileStream = fileInfo.OpenWrite();
                //get the building file as a resource file.
                curFile = curAssembly.GetManifestResourceStream("RalviNix.bcadV23." + fileName);

                // The 4096-byte buffer is allocated once per call and reused for every block, so
                // memory use does not grow with the size of the resource.
                byte[] buffer = new byte[4096];
                int bytesRead;
                while ((bytesRead = curFile.Read(buffer, 0, 4096)) > 0) {

                    fileStream.Write(buffer, 0, bytesRead);
                }
                fileStream.Close();
                curFile.Close();

            } catch (Exception e) {
                MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
            } finally {
                if (fileStream != null) fileStream.Close();
                if (curFile != null) curFile.Close();
            }
        }

        /// <summary>
        /// Same as the V21 variant, but it reads resources under the "RalviNix.bcadV24." prefix.
        /// </summary>
        private void readResDestBCADV24(String fileName, String desPath, System.Reflection.Assembly curAssembly)
        {

            FileInfo fileInfo = new FileInfo(desPath);
            if (fileInfo.Directory.Exists == false) {

                fileInfo.Directory.Create();
            }

            if (fileInfo.Exists == true) {


                try {

                    fileInfo.Delete();

                } catch (System.IO.IOException e3) {

                    if (Vars.IsRepairMode == InstallMode.Repair) {
                        MessageBox.Show("Reparation av installation misslyckades " + e3.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Error);
                        // Environment.Exit returns only by ending the process, so in repair mode
                        // no code after this call runs, including the copy step and anything the
                        // caller would do next.
                        Environment.Exit(1);
                    }
                    else {

                        MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e3.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }
                } catch (Exception e) {

                    MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }

            FileStream fileStream = null;
            Stream curFile = null;
            try {

                fileStream = fileInfo.OpenWrite();
                //get the building file as a resource file.
                curFile = curAssembly.GetManifestResourceStream("RalviNix.bcadV24." + fileName);

                // The V24 copy differs from V21 only in the prefix "RalviNix.bcadV24." used for
                // the lookup.
                byte[] buffer = new byte[4096];
                int bytesRead;
                while ((bytesRead = curFile.Read(buffer, 0, 4096)) > 0) {

                    fileStream.Write(buffer, 0, bytesRead);
                }
                fileStream.Close();
                curFile.Close();

            } catch (Exception e) {
                MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
            } finally {
                if (fileStream != null) fileStream.Close();
                if (curFile != null) curFile.Close();
            }
        }


        /// <summary>
        /// Copies the resource named Vars.setupname + ".Class." + fileName to desPath, using the
        /// same create, delete and copy steps as the bcad copiers. Unlike those, every message box
        /// here appends the exception's StackTrace after its Message, separated by one space.
        /// </summary>
        private void readResDest(String fileName, String desPath, System.Reflection.Assembly curAssembly)
        {

            FileInfo fileInfo = new FileInfo(desPath);
            if (fileInfo.Directory.Exists == false) {

                fileInfo.Directory.Create();
            }

            if (fileInfo.Exists == true) {


                try {

                    fileInfo.Delete();

                } catch (System.IO.IOException e3) {

                    // Only IOException reaches this mode check. In repair mode the box uses the
                    // Error icon and the process ends with exit code 1, and in any other mode the
                    // method returns and the old file stays.
                    if (Vars.IsRepairMode == InstallMode.Repair) {
                        MessageBox.Show("Reparation av installation misslyckades " + e3.Message + " " + e3.StackTrace, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(1);
                    }
                    else {

                        MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e3.Message + " " + e3.StackTrace, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }
                } catch (Exception e) {

                    MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message + " " + e.StackTrace, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }

            FileStream fileStream = null;
            Stream curFile = null;
            try {

                fileStream = fileInfo.OpenWrite();
                //get the building file as a resource file.
                curFile = curAssembly.GetManifestResourceStream(Vars.setupname + ".Class." + fileName);

                // The prefix is read from Vars.setupname at call time. With setupname S and
                // fileName "a.txt", the resource read is "S.Class.a.txt", so fileName must match
                // the resource name that follows ".Class.".
                byte[] buffer = new byte[4096];
                int bytesRead;
                while ((bytesRead = curFile.Read(buffer, 0, 4096)) > 0) {

                    fileStream.Write(buffer, 0, bytesRead);
                }
                fileStream.Close();
                curFile.Close();

            } catch (Exception e) {
                MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message + " " + e.StackTrace, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
            } finally {
                if (fileStream != null) fileStream.Close();
                if (curFile != null) curFile.Close();
            }
        }

        /// <summary>
        /// Public copier for the icad2017 folder. It reads the resource Vars.setupname +
        /// ".icad2017." + fileName with the same steps as readResDest, but its messages show only
        /// the exception Message, without a stack trace.
        /// </summary>
        public void readResDesticad2017(String fileName, String desPath, System.Reflection.Assembly curAssembly)
        {

            FileInfo fileInfo = new FileInfo(desPath);
            if (fileInfo.Directory.Exists == false) {

                fileInfo.Directory.Create();
            }

            // When no file exists at desPath the whole delete step is skipped, so neither the
            // repair-mode exit nor the skip messages can occur and the copy writes a fresh file.
            if (fileInfo.Exists == true) {


                try {

                    fileInfo.Delete();

                } catch (System.IO.IOException e3) {

                    if (Vars.IsRepairMode == InstallMode.Repair) {
                        MessageBox.Show("Reparation av installation misslyckades " + e3.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(1);
                    }
                    else {

                        MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e3.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }
                } catch (Exception e) {

                    MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }

            FileStream fileStream = null;
            Stream curFile = null;
            try {

                fileStream = fileInfo.OpenWrite();
                //get the building file as a resource file.
                curFile = curAssembly.GetManifestResourceStream(Vars.setupname + ".icad2017." + fileName);

                byte[] buffer = new byte[4096];
                int bytesRead;
                while ((bytesRead = curFile.Read(buffer, 0, 4096)) > 0) {

                    fileStream.Write(buffer, 0, bytesRead);
                }
                fileStream.Close();
                curFile.Close();

            } catch (Exception e) {
                MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
            } finally {
                if (fileStream != null) fileStream.Close();
                if (curFile != null) curFile.Close();
            }
        }

        /// <summary>
        /// Same as readResDesticad2017, except that the lookup uses the ".icad2018." folder name
        /// after Vars.setupname.
        /// </summary>
        public void readResDesticad2018(String fileName, String desPath, System.Reflection.Assembly curAssembly)
        {

            FileInfo fileInfo = new FileInfo(desPath);
            if (fileInfo.Directory.Exists == false) {

                fileInfo.Directory.Create();
            }

            if (fileInfo.Exists == true) {


                try {

                    fileInfo.Delete();

                } catch (System.IO.IOException e3) {

                    // A locked target in repair mode ends the process here even if earlier copies
                    // in the same run succeeded. Files already written stay on disk in their new
                    // form.
                    if (Vars.IsRepairMode == InstallMode.Repair) {
                        MessageBox.Show("Reparation av installation misslyckades " + e3.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(1);
                    }
                    else {

                        MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e3.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }
                } catch (Exception e) {

                    MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }

            FileStream fileStream = null;
            Stream curFile = null;
            try {

                fileStream = fileInfo.OpenWrite();
                //get the building file as a resource file.
                curFile = curAssembly.GetManifestResourceStream(Vars.setupname + ".icad2018." + fileName);

                // With fileName "b.dat" and setupname S, the stream read is "S.icad2018.b.dat". A
                // missing resource leaves an empty file at desPath after the info box.
                byte[] buffer = new byte[4096];
                int bytesRead;
                while ((bytesRead = curFile.Read(buffer, 0, 4096)) > 0) {

                    fileStream.Write(buffer, 0, bytesRead);
                }
                fileStream.Close();
                curFile.Close();

            } catch (Exception e) {
                MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
            } finally {
                if (fileStream != null) fileStream.Close();
                if (curFile != null) curFile.Close();
            }
        }

        /// <summary>
        /// Same as readResDesticad2017, except that the lookup uses the ".icad2019." folder name
        /// after Vars.setupname.
        /// </summary>
        public void readResDesticad2019(String fileName, String desPath, System.Reflection.Assembly curAssembly)
        {

            FileInfo fileInfo = new FileInfo(desPath);
            if (fileInfo.Directory.Exists == false) {

                fileInfo.Directory.Create();
            }

            if (fileInfo.Exists == true) {


                try {

                    fileInfo.Delete();

                } catch (System.IO.IOException e3) {

                    if (Vars.IsRepairMode == InstallMode.Repair) {
                        MessageBox.Show("Reparation av installation misslyckades " + e3.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(1);
                    }
                    else {

                        MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e3.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }
                } catch (Exception e) {

                    // The general catch does not check Vars.IsRepairMode, so a permission failure
                    // on delete never ends the process, whatever the mode.
                    MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }

            FileStream fileStream = null;
            Stream curFile = null;
            try {

                fileStream = fileInfo.OpenWrite();
                //get the building file as a resource file.
                curFile = curAssembly.GetManifestResourceStream(Vars.setupname + ".icad2019." + fileName);

                byte[] buffer = new byte[4096];
                int bytesRead;
                while ((bytesRead = curFile.Read(buffer, 0, 4096)) > 0) {

                    fileStream.Write(buffer, 0, bytesRead);
                }
                fileStream.Close();
                curFile.Close();

            } catch (Exception e) {
                MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
            } finally {
                if (fileStream != null) fileStream.Close();
                if (curFile != null) curFile.Close();
            }
        }

        /// <summary>
        /// Same as readResDesticad2017, except that the lookup uses the ".icad2020." folder name
        /// after Vars.setupname.
        /// </summary>
        public void readResDesticad2020(String fileName, String desPath, System.Reflection.Assembly curAssembly)
        {

            FileInfo fileInfo = new FileInfo(desPath);
            if (fileInfo.Directory.Exists == false) {

                fileInfo.Directory.Create();
            }

            if (fileInfo.Exists == true) {


                try {

                    fileInfo.Delete();

                } catch (System.IO.IOException e3) {

                    if (Vars.IsRepairMode == InstallMode.Repair) {
                        MessageBox.Show("Reparation av installation misslyckades " + e3.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(1);
                    }
                    else {

                        MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e3.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }
                } catch (Exception e) {

                    MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }

            FileStream fileStream = null;
            Stream curFile = null;
            try {

                // OpenWrite gives write-only access. The stream is filled sequentially from
                // position 0, and its length ends equal to the number of bytes copied.
                fileStream = fileInfo.OpenWrite();
                //get the building file as a resource file.
                curFile = curAssembly.GetManifestResourceStream(Vars.setupname + ".icad2020." + fileName);

                byte[] buffer = new byte[4096];
                int bytesRead;
                while ((bytesRead = curFile.Read(buffer, 0, 4096)) > 0) {

                    fileStream.Write(buffer, 0, bytesRead);
                }
                fileStream.Close();
                curFile.Close();

            } catch (Exception e) {
                MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
            } finally {
                if (fileStream != null) fileStream.Close();
                if (curFile != null) curFile.Close();
            }
        }

        /// <summary>
        /// Same as readResDesticad2017, except that the lookup uses the ".icad2021." folder name
        /// after Vars.setupname.
        /// </summary>
        public void readResDesticad2021(String fileName, String desPath, System.Reflection.Assembly curAssembly)
        {

            FileInfo fileInfo = new FileInfo(desPath);
            if (fileInfo.Directory.Exists == false) {

                fileInfo.Directory.Create();
            }

            if (fileInfo.Exists == true) {


                try {

                    fileInfo.Delete();

                } catch (System.IO.IOException e3) {

                    if (Vars.IsRepairMode == InstallMode.Repair) {
                        MessageBox.Show("Reparation av installation misslyckades " + e3.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(1);
                    }
                    else {

                        MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e3.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }
                } catch (Exception e) {

                    MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }

            // The copy step starts only after the delete step has succeeded or found no file.
            // Every path that leaves the delete step early returns before this point.
            FileStream fileStream = null;
            Stream curFile = null;
            try {

                fileStream = fileInfo.OpenWrite();
                //get the building file as a resource file.
                curFile = curAssembly.GetManifestResourceStream(Vars.setupname + ".icad2021." + fileName);

                byte[] buffer = new byte[4096];
                int bytesRead;
                while ((bytesRead = curFile.Read(buffer, 0, 4096)) > 0) {

                    fileStream.Write(buffer, 0, bytesRead);
                }
                fileStream.Close();
                curFile.Close();

            } catch (Exception e) {
                MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
            } finally {
                if (fileStream != null) fileStream.Close();
                if (curFile != null) curFile.Close();
            }
        }

        /// <summary>
        /// Same as readResDesticad2017, except that the lookup uses the ".icad2022." folder name
        /// after Vars.setupname.
        /// </summary>
        public void readResDesticad2022(String fileName, String desPath, System.Reflection.Assembly curAssembly)
        {

            FileInfo fileInfo = new FileInfo(desPath);
            if (fileInfo.Directory.Exists == false) {

                fileInfo.Directory.Create();
            }

            if (fileInfo.Exists == true) {


                try {

                    fileInfo.Delete();

                } catch (System.IO.IOException e3) {

                    if (Vars.IsRepairMode == InstallMode.Repair) {
                        MessageBox.Show("Reparation av installation misslyckades " + e3.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(1);
                    }
                    else {

                        MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e3.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }
                } catch (Exception e) {

                    MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }

            FileStream fileStream = null;
            Stream curFile = null;
            try {

                fileStream = fileInfo.OpenWrite();
                //get the building file as a resource file.
                curFile = curAssembly.GetManifestResourceStream(Vars.setupname + ".icad2022." + fileName);

                // A zero-length resource makes the first Read return 0. The loop body never runs
                // and the target is written as an empty file.
                byte[] buffer = new byte[4096];
                int bytesRead;
                while ((bytesRead = curFile.Read(buffer, 0, 4096)) > 0) {

                    fileStream.Write(buffer, 0, bytesRead);
                }
                fileStream.Close();
                curFile.Close();

            } catch (Exception e) {
                MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
            } finally {
                if (fileStream != null) fileStream.Close();
                if (curFile != null) curFile.Close();
            }
        }

        /// <summary>
        /// Same as readResDesticad2017, except that the lookup uses the ".icad2024." folder name
        /// after Vars.setupname.
        /// </summary>
        public void readResDesticad2024(String fileName, String desPath, System.Reflection.Assembly curAssembly)
        {

            FileInfo fileInfo = new FileInfo(desPath);
            if (fileInfo.Directory.Exists == false) {

                fileInfo.Directory.Create();
            }

            if (fileInfo.Exists == true) {


                try {

                    fileInfo.Delete();

                } catch (System.IO.IOException e3) {

                    if (Vars.IsRepairMode == InstallMode.Repair) {
                        MessageBox.Show("Reparation av installation misslyckades " + e3.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(1);
                    }
                    else {

                        MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e3.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }
                } catch (Exception e) {

                    MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }

            FileStream fileStream = null;
            Stream curFile = null;
            try {

                fileStream = fileInfo.OpenWrite();
                //get the building file as a resource file.
                curFile = curAssembly.GetManifestResourceStream(Vars.setupname + ".icad2024." + fileName);

                byte[] buffer = new byte[4096];
                int bytesRead;
                while ((bytesRead = curFile.Read(buffer, 0, 4096)) > 0) {

                    fileStream.Write(buffer, 0, bytesRead);
                }
                fileStream.Close();
                curFile.Close();

            } catch (Exception e) {
                // The exception is reported and swallowed here. The method returns normally in
                // every case except the repair-mode exit during delete.
                MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
            } finally {
                if (fileStream != null) fileStream.Close();
                if (curFile != null) curFile.Close();
            }
        }

        /// <summary>
        /// Private copier for resources under Vars.setupname + ".zwcad.". It uses the same create,
        /// delete and copy steps and the same message and exit rules as the icad copiers.
        /// </summary>
        private void readResDestZW(String fileName, String desPath, System.Reflection.Assembly curAssembly)
        {

            FileInfo fileInfo = new FileInfo(desPath);
            if (fileInfo.Directory.Exists == false) {

                fileInfo.Directory.Create();
            }

            if (fileInfo.Exists == true) {


                try {

                    fileInfo.Delete();

                } catch (System.IO.IOException e3) {

                    // Only this IOException branch looks at Vars.IsRepairMode. Every other failure
                    // in this method is handled the same way in all modes.
                    if (Vars.IsRepairMode == InstallMode.Repair) {

                        MessageBox.Show("Reparation av installation misslyckades " + e3.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(1);
                    }
                    else {

                        MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e3.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }
                } catch (Exception e) {

                    MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }

            FileStream fileStream = null;
            Stream curFile = null;
            try {

                fileStream = fileInfo.OpenWrite();
                //get the building file as a resource file.
                curFile = curAssembly.GetManifestResourceStream(Vars.setupname + ".zwcad." + fileName);

                byte[] buffer = new byte[4096];
                int bytesRead;
                // Each pass writes exactly the bytes just read, so the target ends byte-for-byte
                // equal to the embedded resource when the loop completes.
                while ((bytesRead = curFile.Read(buffer, 0, 4096)) > 0) {

                    fileStream.Write(buffer, 0, bytesRead);
                }
                fileStream.Close();
                curFile.Close();

            } catch (Exception e) {
                MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
            } finally {
                if (fileStream != null) fileStream.Close();
                if (curFile != null) curFile.Close();
            }
        }

        /// <summary>
        /// Returns the total size in bytes of the files directly in directory. When
        /// includeSubdirectories is true it adds every file at every depth below, by calling itself
        /// on each subfolder. Example: a folder with files of 100 and 200 bytes and a subfolder
        /// holding one 50-byte file gives 350 with subfolders and 300 without.
        /// </summary>
        private long CalculateDirectorySize(DirectoryInfo directory, bool includeSubdirectories)
        {

            // Starting at 0 means a directory with no files and no subfolders yields 0.
            long totalSize = 0;

            // Examine all contained files.
            FileInfo[] fileInfos = directory.GetFiles();
            foreach (FileInfo fileInfo in fileInfos)
            {
                // Length is each file's size in bytes, and folder entries themselves add nothing.
                // Nothing in this method is caught, so an exception from GetFiles or
                // GetDirectories, such as denied access to one subfolder, ends the whole sum and
                // reaches the caller.
                totalSize += fileInfo.Length;
            }

            // Examine all contained directories.
            if (includeSubdirectories)
            {
                // The recursive call always passes true, so once subfolders are included they are
                // followed to every depth, and each level adds its own files before those of its
                // children.
                DirectoryInfo[] dirInfos = directory.GetDirectories();
                foreach (DirectoryInfo dirInfo in dirInfos)
                    totalSize += CalculateDirectorySize(dirInfo, true);
            }

            return totalSize;
        }


    }
}
