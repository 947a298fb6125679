/*
 * Copies files embedded in the running setup assembly onto disk, one file per call. Apart from
 * access modifiers, the methods differ only in the resource-name prefix they read from, and the
 * two PDF writer methods also skip creating the target folder. Each method runs the same steps in
 * order: make sure the target folder exists, delete any file already at the target path, then
 * stream the manifest resource into a new file in 4096-byte chunks. Most failures show a message
 * box captioned with Vars.vvsdirektVersion instead of being returned or thrown, so a caller cannot
 * tell from the call whether the file was written. The shared Vars.IsRepairMode setting decides
 * whether a target that cannot be deleted ends the whole process or skips just that file.
 */
using System;
using System.IO;
using System.Windows;

namespace RalviNix
{
    public partial class Copyfile
    {
        // Files für BricsCAD V19
        private void readResDestBCADV19(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            // desPath is the full path of the file to write, name included. FileInfo opens
            // nothing; it supplies the parent folder, the existence check and the output stream
            // used below.
            System.IO.FileInfo targetFile = new System.IO.FileInfo(desPath);
            // Create builds every missing folder on the path in one call, not just the last one.
            if (!targetFile.Directory.Exists)
            {
                // This call is outside any try, so if the folder cannot be created the exception
                // goes straight to the caller instead of to a message box.
                targetFile.Directory.Create();
            }
            // The old file is removed first because OpenWrite does not shorten an existing file.
            // Writing a 3,000-byte resource over a 5,000-byte file would leave the last 2,000 old
            // bytes in place and corrupt the result.
            if (targetFile.Exists)
            {
                try
                {
                    // If the delete fails, the method never reaches the copy below, so the old
                    // file stays exactly as it was.
                    targetFile.Delete();
                }
                catch (System.IO.IOException i)
                {
                    // An IOException from Delete covers a file held open by another process. In
                    // repair mode that ends the process; otherwise only this one file is skipped.
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        // The text means "Repair of installation failed", followed by the
                        // exception text. The Hand icon shows the error symbol, which separates
                        // this case from the information icon used in every other message here.
                        System.Windows.MessageBox.Show("Reparation av installation misslyckades " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        // Exit ends the whole setup process at once, with exit code 1. No later
                        // file is copied and no finally block in the callers runs.
                        System.Environment.Exit(1);
                    }
                    else
                    {
                        // The text means "The user needs full system rights to:", followed by the
                        // exception text. The method then returns normally without copying, and
                        // the caller carries on with whatever it does next.
                        System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                        return;
                    }
                }
                catch (Exception i)
                {
                    // UnauthorizedAccessException, raised for a read-only file or for missing
                    // rights, does not derive from IOException. It lands here and skips the file
                    // without exiting, even in repair mode.
                    System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    return;
                }
            }
            // Both streams are declared outside the try so that the finally block can close
            // whichever one was opened before a failure. A null value means that stream was never
            // opened.
            System.IO.FileStream outStream = null;
            System.IO.Stream inStream = null;
            try
            {
                // The target was deleted above or never existed, so OpenWrite creates a new file.
                // From this point on, any failure leaves an empty or partly written file at
                // desPath.
                outStream = targetFile.OpenWrite();
                // A manifest resource name is the default namespace, then the folder path with
                // dots, then the file name, so fileName "a.dll" is read from
                // RalviNix.bcadV19.a.dll. The match is exact, case included. With no match the
                // call returns null, the Read below throws, and the catch shows its message,
                // leaving an empty file behind.
                inStream = curAssembly.GetManifestResourceStream("RalviNix.bcadV19." + fileName);
                // For a 10,000-byte resource the loop reads 4096, 4096 and 1808 bytes, then Read
                // returns 0 and the loop ends after three writes.
                byte[] buffer = new byte[4096];
                int bytesRead;
                // Read may return fewer bytes than requested before the end, so each pass writes
                // only bytesRead bytes. A return of 0 alone marks the end of the resource.
                while ((bytesRead = inStream.Read(buffer, 0, 4096)) > 0)
                {
                    outStream.Write(buffer, 0, bytesRead);
                }
                // Closing here flushes the written bytes on success. The finally block closes both
                // streams again, which has no further effect on a stream that is already closed.
                outStream.Close();
                inStream.Close();
            }
            catch (Exception i)
            {
                // Any failure while opening, reading or writing ends up here with the full-rights
                // text. The method still returns normally afterwards.
                System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            }
            finally
            {
                // This runs on success and on failure alike, so neither the target file nor the
                // resource stream stays open after the method returns.
                if (outStream != null) outStream.Close();
                if (inStream != null) inStream.Close();
            }
        }

        // Files für BricsCAD V20
        private void readResDestBCADV20(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            // Same sequence as readResDestBCADV19, differing only in the resource folder the copy
            // step reads from.
            System.IO.FileInfo targetFile = new System.IO.FileInfo(desPath);
            if (!targetFile.Directory.Exists)
            {
                targetFile.Directory.Create();
            }
            // If an existing target cannot be deleted, the copy below is never attempted.
            if (targetFile.Exists)
            {
                try
                {
                    targetFile.Delete();
                }
                catch (System.IO.IOException i)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Reparation av installation misslyckades " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        // In repair mode nothing after this call runs, so the return statements
                        // further down apply only to a normal install.
                        System.Environment.Exit(1);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                        return;
                    }
                }
                catch (Exception i)
                {
                    // Errors that are not IOException, such as access denied, land here in either
                    // mode and only skip this file.
                    System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    return;
                }
            }
            System.IO.FileStream outStream = null;
            System.IO.Stream inStream = null;
            try
            {
                outStream = targetFile.OpenWrite();
                // Reads from the bcadV20 resource folder. For example, fileName "a.dll" becomes
                // RalviNix.bcadV20.a.dll, and the name must match exactly.
                inStream = curAssembly.GetManifestResourceStream("RalviNix.bcadV20." + fileName);
                byte[] buffer = new byte[4096];
                int bytesRead;
                // The loop ends only when Read returns 0, so the whole resource is copied however
                // many 4096-byte chunks it takes.
                while ((bytesRead = inStream.Read(buffer, 0, 4096)) > 0)
                {
                    outStream.Write(buffer, 0, bytesRead);
                }
                outStream.Close();
                inStream.Close();
            }
            catch (Exception i)
            {
                System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            }
            finally
            {
                // The streams are closed even when the catch above has already shown a message.
                if (outStream != null) outStream.Close();
                if (inStream != null) inStream.Close();
            }
        }

        // Files für BricsCAD V23
        private void readResDestBCADV23(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            // Follows the same delete-then-copy order as the other BricsCAD methods.
            System.IO.FileInfo targetFile = new System.IO.FileInfo(desPath);
            if (!targetFile.Directory.Exists)
            {
                targetFile.Directory.Create();
            }
            if (targetFile.Exists)
            {
                try
                {
                    // Deleting before OpenWrite keeps old bytes from surviving past the end of a
                    // shorter new file.
                    targetFile.Delete();
                }
                catch (System.IO.IOException i)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Reparation av installation misslyckades " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        // Exit applies only when the delete fails with an IOException while
                        // Vars.IsRepairMode equals InstallMode.Repair.
                        System.Environment.Exit(1);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                        return;
                    }
                }
                catch (Exception i)
                {
                    System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    return;
                }
            }
            System.IO.FileStream outStream = null;
            System.IO.Stream inStream = null;
            try
            {
                outStream = targetFile.OpenWrite();
                // Reads from the bcadV23 resource folder under the fixed RalviNix prefix. A
                // missing resource makes Read throw, and the catch below reports it.
                inStream = curAssembly.GetManifestResourceStream("RalviNix.bcadV23." + fileName);
                byte[] buffer = new byte[4096];
                int bytesRead;
                while ((bytesRead = inStream.Read(buffer, 0, 4096)) > 0)
                {
                    outStream.Write(buffer, 0, bytesRead);
                }
                outStream.Close();
                inStream.Close();
            }
            catch (Exception i)
            {
                // On this path the target already exists, created empty or part-filled by
                // OpenWrite.
                System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            }
            finally
            {
                if (outStream != null) outStream.Close();
                if (inStream != null) inStream.Close();
            }
        }

        // Files für BricsCAD V24
        private void readResDestBCADV24(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            // The parent folder of desPath is created first when missing, so callers may pass a
            // path inside a folder that does not exist yet.
            System.IO.FileInfo targetFile = new System.IO.FileInfo(desPath);
            if (!targetFile.Directory.Exists)
            {
                targetFile.Directory.Create();
            }
            if (targetFile.Exists)
            {
                try
                {
                    // A file that does not exist is never deleted; the Exists check above guards
                    // this call.
                    targetFile.Delete();
                }
                catch (System.IO.IOException i)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Reparation av installation misslyckades " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        // Only the IOException branch in repair mode reaches this call; every
                        // other failure returns or falls through to the finally block.
                        System.Environment.Exit(1);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                        return;
                    }
                }
                catch (Exception i)
                {
                    System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    return;
                }
            }
            System.IO.FileStream outStream = null;
            System.IO.Stream inStream = null;
            try
            {
                outStream = targetFile.OpenWrite();
                // Reads from the bcadV24 resource folder, so fileName must be the resource's name
                // inside that folder, with its extension.
                inStream = curAssembly.GetManifestResourceStream("RalviNix.bcadV24." + fileName);
                byte[] buffer = new byte[4096];
                int bytesRead;
                while ((bytesRead = inStream.Read(buffer, 0, 4096)) > 0)
                {
                    outStream.Write(buffer, 0, bytesRead);
                }
                // Explicit Close on success plus Close again in finally is the pattern used by
                // every method here.
                outStream.Close();
                inStream.Close();
            }
            catch (Exception i)
            {
                System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            }
            finally
            {
                if (outStream != null) outStream.Close();
                if (inStream != null) inStream.Close();
            }
        }

        // Files für BricsCAD V22
        private void readResDestBCADV22(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            // This V22 method follows the same steps as the others, though it sits between V24 and
            // V21 in this file.
            System.IO.FileInfo targetFile = new System.IO.FileInfo(desPath);
            if (!targetFile.Directory.Exists)
            {
                targetFile.Directory.Create();
            }
            if (targetFile.Exists)
            {
                try
                {
                    // Failure here is split by exception type: IOException checks repair mode, and
                    // anything else skips the file.
                    targetFile.Delete();
                }
                catch (System.IO.IOException i)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Reparation av installation misslyckades " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        // Exit(1) ends the process with exit code 1 before the copy step for this
                        // file begins.
                        System.Environment.Exit(1);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                        return;
                    }
                }
                catch (Exception i)
                {
                    System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    return;
                }
            }
            System.IO.FileStream outStream = null;
            System.IO.Stream inStream = null;
            try
            {
                outStream = targetFile.OpenWrite();
                // Reads from the bcadV22 resource folder.
                inStream = curAssembly.GetManifestResourceStream("RalviNix.bcadV22." + fileName);
                byte[] buffer = new byte[4096];
                int bytesRead;
                // Each chunk is written before the next Read, so the 4096-byte buffer is reused
                // for the whole copy.
                while ((bytesRead = inStream.Read(buffer, 0, 4096)) > 0)
                {
                    outStream.Write(buffer, 0, bytesRead);
                }
                outStream.Close();
                inStream.Close();
            }
            catch (Exception i)
            {
                System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            }
            finally
            {
                if (outStream != null) outStream.Close();
                if (inStream != null) inStream.Close();
            }
        }

        // Files für BricsCAD V21
        private void readResDestBCADV21(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            // Same steps as the other BricsCAD methods, with the V21 resource folder.
            System.IO.FileInfo targetFile = new System.IO.FileInfo(desPath);
            if (!targetFile.Directory.Exists)
            {
                targetFile.Directory.Create();
            }
            if (targetFile.Exists)
            {
                try
                {
                    // If another process holds the file open, this throws IOException and the
                    // repair-mode check below decides what happens.
                    targetFile.Delete();
                }
                catch (System.IO.IOException i)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Reparation av installation misslyckades " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        System.Environment.Exit(1);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                        // Returning here leaves the previous version of the file on disk
                        // unchanged.
                        return;
                    }
                }
                catch (Exception i)
                {
                    System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    return;
                }
            }
            System.IO.FileStream outStream = null;
            System.IO.Stream inStream = null;
            try
            {
                outStream = targetFile.OpenWrite();
                // Reads from the bcadV21 resource folder under the fixed RalviNix prefix.
                inStream = curAssembly.GetManifestResourceStream("RalviNix.bcadV21." + fileName);
                byte[] buffer = new byte[4096];
                int bytesRead;
                while ((bytesRead = inStream.Read(buffer, 0, 4096)) > 0)
                {
                    outStream.Write(buffer, 0, bytesRead);
                }
                outStream.Close();
                inStream.Close();
            }
            catch (Exception i)
            {
                System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            }
            finally
            {
                if (outStream != null) outStream.Close();
                // inStream stays null if OpenWrite threw first, so the null checks keep the
                // finally block from failing itself.
                if (inStream != null) inStream.Close();
            }
        }

        //Files DLL
        public void readResDest(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            // Public, unlike the BricsCAD and ZWCAD methods, so code outside this class can also
            // call it.
            System.IO.FileInfo targetFile = new System.IO.FileInfo(desPath);
            if (!targetFile.Directory.Exists)
            {
                targetFile.Directory.Create();
            }
            if (targetFile.Exists)
            {
                try
                {
                    // If the delete fails, the method does not write at all, leaving the old file
                    // at desPath.
                    targetFile.Delete();
                }
                catch (System.IO.IOException i)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Reparation av installation misslyckades " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        // Exits with code 1 only in repair mode; a normal install reports the
                        // problem and continues.
                        System.Environment.Exit(1);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                        return;
                    }
                }
                catch (Exception i)
                {
                    System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    return;
                }
            }
            System.IO.FileStream outStream = null;
            System.IO.Stream inStream = null;
            try
            {
                outStream = targetFile.OpenWrite();
                // Here the prefix comes from Vars.setupname at run time rather than a fixed
                // namespace, followed by the Class folder. The resource is found only if
                // Vars.setupname matches the namespace the resources were embedded under.
                inStream = curAssembly.GetManifestResourceStream(Vars.setupname + ".Class." + fileName);
                byte[] buffer = new byte[4096];
                int bytesRead;
                // For an empty resource the first Read returns 0, nothing is written, and the
                // result is an empty file.
                while ((bytesRead = inStream.Read(buffer, 0, 4096)) > 0)
                {
                    outStream.Write(buffer, 0, bytesRead);
                }
                outStream.Close();
                inStream.Close();
            }
            catch (Exception i)
            {
                // A null resource stream or a write error both show this message; the method still
                // returns normally.
                System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            }
            finally
            {
                if (outStream != null) outStream.Close();
                if (inStream != null) inStream.Close();
            }
        }

        // Files für iCAD 2017
        public void readResDesticad2017(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            // Public and identical in steps to readResDest; only the resource folder differs.
            System.IO.FileInfo targetFile = new System.IO.FileInfo(desPath);
            if (!targetFile.Directory.Exists)
            {
                targetFile.Directory.Create();
            }
            if (targetFile.Exists)
            {
                try
                {
                    // A failed delete stops this method before OpenWrite, so the target is never
                    // half-replaced by this call.
                    targetFile.Delete();
                }
                catch (System.IO.IOException i)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Reparation av installation misslyckades " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        // Ends the process in repair mode; the messages in the else branch and the
                        // Exception catch never reach this line.
                        System.Environment.Exit(1);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                        return;
                    }
                }
                catch (Exception i)
                {
                    System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    return;
                }
            }
            System.IO.FileStream outStream = null;
            System.IO.Stream inStream = null;
            try
            {
                outStream = targetFile.OpenWrite();
                // Reads from Vars.setupname followed by the icad2017 folder and fileName.
                inStream = curAssembly.GetManifestResourceStream(Vars.setupname + ".icad2017." + fileName);
                byte[] buffer = new byte[4096];
                int bytesRead;
                while ((bytesRead = inStream.Read(buffer, 0, 4096)) > 0)
                {
                    outStream.Write(buffer, 0, bytesRead);
                }
                outStream.Close();
                inStream.Close();
            }
            catch (Exception i)
            {
                System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            }
            finally
            {
                if (outStream != null) outStream.Close();
                // Closes the resource stream whether or not the copy finished.
                if (inStream != null) inStream.Close();
            }
        }

        //Files für iCAD 2018
        public void readResDesticad2018(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            // Same steps as the other IntelliCAD methods.
            System.IO.FileInfo targetFile = new System.IO.FileInfo(desPath);
            if (!targetFile.Directory.Exists)
            {
                targetFile.Directory.Create();
            }
            if (targetFile.Exists)
            {
                try
                {
                    // The delete comes before OpenWrite so the new file holds only the resource's
                    // bytes.
                    targetFile.Delete();
                }
                catch (System.IO.IOException i)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Reparation av installation misslyckades " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        System.Environment.Exit(1);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                        return;
                    }
                }
                catch (Exception i)
                {
                    System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    return;
                }
            }
            System.IO.FileStream outStream = null;
            System.IO.Stream inStream = null;
            try
            {
                outStream = targetFile.OpenWrite();
                // Reads from Vars.setupname followed by the icad2018 folder and fileName.
                inStream = curAssembly.GetManifestResourceStream(Vars.setupname + ".icad2018." + fileName);
                byte[] buffer = new byte[4096];
                int bytesRead;
                while ((bytesRead = inStream.Read(buffer, 0, 4096)) > 0)
                {
                    outStream.Write(buffer, 0, bytesRead);
                }
                outStream.Close();
                inStream.Close();
            }
            catch (Exception i)
            {
                // A failure here comes after OpenWrite, so an empty or partial file remains at
                // desPath.
                System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            }
            finally
            {
                if (outStream != null) outStream.Close();
                if (inStream != null) inStream.Close();
            }
        }

        // Files für iCAD 2019
        public void readResDesticad2019(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            // Same steps as the other IntelliCAD methods.
            System.IO.FileInfo targetFile = new System.IO.FileInfo(desPath);
            if (!targetFile.Directory.Exists)
            {
                targetFile.Directory.Create();
            }
            if (targetFile.Exists)
            {
                try
                {
                    targetFile.Delete();
                }
                catch (System.IO.IOException i)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Reparation av installation misslyckades " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        // Exit(1) in repair mode only; otherwise this file is skipped with a
                        // message.
                        System.Environment.Exit(1);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                        return;
                    }
                }
                catch (Exception i)
                {
                    System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    return;
                }
            }
            System.IO.FileStream outStream = null;
            System.IO.Stream inStream = null;
            try
            {
                outStream = targetFile.OpenWrite();
                // Reads from Vars.setupname followed by the icad2019 folder and fileName.
                inStream = curAssembly.GetManifestResourceStream(Vars.setupname + ".icad2019." + fileName);
                byte[] buffer = new byte[4096];
                int bytesRead;
                while ((bytesRead = inStream.Read(buffer, 0, 4096)) > 0)
                {
                    // Only the bytes actually read are written, so the last short chunk does not
                    // add stray zero bytes from the buffer.
                    outStream.Write(buffer, 0, bytesRead);
                }
                outStream.Close();
                inStream.Close();
            }
            catch (Exception i)
            {
                System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            }
            finally
            {
                if (outStream != null) outStream.Close();
                if (inStream != null) inStream.Close();
            }
        }

        // Files für iCAD 2020
        public void readResDesticad2020(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            // Same steps as the other IntelliCAD methods.
            System.IO.FileInfo targetFile = new System.IO.FileInfo(desPath);
            if (!targetFile.Directory.Exists)
            {
                targetFile.Directory.Create();
            }
            if (targetFile.Exists)
            {
                try
                {
                    // The delete is attempted only when the target exists, as checked just above.
                    targetFile.Delete();
                }
                catch (System.IO.IOException i)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Reparation av installation misslyckades " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        System.Environment.Exit(1);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                        return;
                    }
                }
                catch (Exception i)
                {
                    System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    return;
                }
            }
            System.IO.FileStream outStream = null;
            System.IO.Stream inStream = null;
            try
            {
                outStream = targetFile.OpenWrite();
                // Reads from Vars.setupname followed by the icad2020 folder and fileName.
                inStream = curAssembly.GetManifestResourceStream(Vars.setupname + ".icad2020." + fileName);
                byte[] buffer = new byte[4096];
                int bytesRead;
                while ((bytesRead = inStream.Read(buffer, 0, 4096)) > 0)
                {
                    outStream.Write(buffer, 0, bytesRead);
                }
                outStream.Close();
                inStream.Close();
            }
            catch (Exception i)
            {
                System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            }
            finally
            {
                // Both streams are closed here whichever way the try ended.
                if (outStream != null) outStream.Close();
                if (inStream != null) inStream.Close();
            }
        }

        // Files für iCAD 2021
        public void readResDesticad2021(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            // Same steps as the other IntelliCAD methods.
            System.IO.FileInfo targetFile = new System.IO.FileInfo(desPath);
            if (!targetFile.Directory.Exists)
            {
                targetFile.Directory.Create();
            }
            if (targetFile.Exists)
            {
                try
                {
                    targetFile.Delete();
                }
                catch (System.IO.IOException i)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Reparation av installation misslyckades " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        System.Environment.Exit(1);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                        return;
                    }
                }
                catch (Exception i)
                {
                    // Access-denied errors arrive here as UnauthorizedAccessException and skip the
                    // file without exiting, even in repair mode.
                    System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    return;
                }
            }
            System.IO.FileStream outStream = null;
            System.IO.Stream inStream = null;
            try
            {
                outStream = targetFile.OpenWrite();
                // Reads from Vars.setupname followed by the icad2021 folder and fileName.
                inStream = curAssembly.GetManifestResourceStream(Vars.setupname + ".icad2021." + fileName);
                byte[] buffer = new byte[4096];
                int bytesRead;
                while ((bytesRead = inStream.Read(buffer, 0, 4096)) > 0)
                {
                    outStream.Write(buffer, 0, bytesRead);
                }
                outStream.Close();
                inStream.Close();
            }
            catch (Exception i)
            {
                System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            }
            finally
            {
                if (outStream != null) outStream.Close();
                if (inStream != null) inStream.Close();
            }
        }

        // Files für iCAD 2022
        public void readResDesticad2022(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            // Same steps as the other IntelliCAD methods.
            System.IO.FileInfo targetFile = new System.IO.FileInfo(desPath);
            if (!targetFile.Directory.Exists)
            {
                targetFile.Directory.Create();
            }
            if (targetFile.Exists)
            {
                try
                {
                    targetFile.Delete();
                }
                catch (System.IO.IOException i)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Reparation av installation misslyckades " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        // Exits the process in repair mode when the existing file cannot be
                        // deleted.
                        System.Environment.Exit(1);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                        return;
                    }
                }
                catch (Exception i)
                {
                    System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    return;
                }
            }
            System.IO.FileStream outStream = null;
            System.IO.Stream inStream = null;
            try
            {
                outStream = targetFile.OpenWrite();
                // Reads from Vars.setupname followed by the icad2022 folder and fileName.
                inStream = curAssembly.GetManifestResourceStream(Vars.setupname + ".icad2022." + fileName);
                byte[] buffer = new byte[4096];
                int bytesRead;
                while ((bytesRead = inStream.Read(buffer, 0, 4096)) > 0)
                {
                    outStream.Write(buffer, 0, bytesRead);
                }
                outStream.Close();
                inStream.Close();
            }
            catch (Exception i)
            {
                System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            }
            finally
            {
                if (outStream != null) outStream.Close();
                if (inStream != null) inStream.Close();
            }
        }

        // Files für iCAD 2024
        public void readResDesticad2024(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            // Same steps as the other IntelliCAD methods.
            System.IO.FileInfo targetFile = new System.IO.FileInfo(desPath);
            if (!targetFile.Directory.Exists)
            {
                targetFile.Directory.Create();
            }
            if (targetFile.Exists)
            {
                try
                {
                    targetFile.Delete();
                }
                catch (System.IO.IOException i)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Reparation av installation misslyckades " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        System.Environment.Exit(1);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                        return;
                    }
                }
                catch (Exception i)
                {
                    System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    return;
                }
            }
            System.IO.FileStream outStream = null;
            System.IO.Stream inStream = null;
            try
            {
                outStream = targetFile.OpenWrite();
                // Reads from Vars.setupname followed by the icad2024 folder and fileName.
                inStream = curAssembly.GetManifestResourceStream(Vars.setupname + ".icad2024." + fileName);
                byte[] buffer = new byte[4096];
                int bytesRead;
                while ((bytesRead = inStream.Read(buffer, 0, 4096)) > 0)
                {
                    outStream.Write(buffer, 0, bytesRead);
                }
                outStream.Close();
                inStream.Close();
            }
            catch (Exception i)
            {
                // The method returns normally after this message, so the caller goes on to its
                // next step.
                System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            }
            finally
            {
                if (outStream != null) outStream.Close();
                if (inStream != null) inStream.Close();
            }
        }

        //Files ZWCAD
        private void readResDestZW(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            // Same steps as the other methods, for the ZWCAD resource folder.
            System.IO.FileInfo targetFile = new System.IO.FileInfo(desPath);
            if (!targetFile.Directory.Exists)
            {
                targetFile.Directory.Create();
            }
            if (targetFile.Exists)
            {
                try
                {
                    targetFile.Delete();
                }
                catch (System.IO.IOException i)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Reparation av installation misslyckades " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        // Exit(1) here stops the process in repair mode, as in every other method
                        // of this class.
                        System.Environment.Exit(1);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                        return;
                    }
                }
                catch (Exception i)
                {
                    System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    return;
                }
            }
            System.IO.FileStream outStream = null;
            System.IO.Stream inStream = null;
            try
            {
                outStream = targetFile.OpenWrite();
                // Reads from Vars.setupname followed by the zwcad folder and fileName.
                inStream = curAssembly.GetManifestResourceStream(Vars.setupname + ".zwcad." + fileName);
                byte[] buffer = new byte[4096];
                int bytesRead;
                while ((bytesRead = inStream.Read(buffer, 0, 4096)) > 0)
                {
                    outStream.Write(buffer, 0, bytesRead);
                }
                outStream.Close();
                inStream.Close();
            }
            catch (Exception i)
            {
                System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            }
            finally
            {
                if (outStream != null) outStream.Close();
                // The null check matters when OpenWrite failed before the resource stream was
                // opened.
                if (inStream != null) inStream.Close();
            }
        }

        /// <summary>
        /// Unlike the methods above, this one does not create the target folder.
        /// </summary>
        private void copyPDFWriterFile(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            System.IO.FileInfo targetFile = new System.IO.FileInfo(desPath);
            // With no folder creation step, the existence check is the first thing done with the
            // target path.
            if (targetFile.Exists)
            {
                try
                {
                    targetFile.Delete();
                }
                catch (System.IO.IOException i)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Reparation av installation misslyckades " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        // Repair mode ends the process here, as in the other copy methods.
                        System.Environment.Exit(1);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                        return;
                    }
                }
                catch (Exception i)
                {
                    System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    return;
                }
            }
            System.IO.FileStream outStream = null;
            System.IO.Stream inStream = null;
            try
            {
                // If the target folder is missing, OpenWrite throws DirectoryNotFoundException,
                // which the catch below reports with the full-rights message.
                outStream = targetFile.OpenWrite();
                // Reads from the IxdeRoPDFWriter resource folder under the fixed RalviNix prefix.
                inStream = curAssembly.GetManifestResourceStream("RalviNix.IxdeRoPDFWriter." + fileName);
                byte[] buffer = new byte[4096];
                int bytesRead;
                while ((bytesRead = inStream.Read(buffer, 0, 4096)) > 0)
                {
                    outStream.Write(buffer, 0, bytesRead);
                }
                outStream.Close();
                inStream.Close();
            }
            catch (Exception i)
            {
                // Any open, read or write failure is shown here; the method then returns normally.
                System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            }
            finally
            {
                if (outStream != null) outStream.Close();
                if (inStream != null) inStream.Close();
            }
        }

        /// <summary>
        /// Same as copyPDFWriterFile, but reads from the Driver subfolder of the PDF writer resources.
        /// The target folder must already exist here too.
        /// </summary>
        private void copyPDFWriterDriverFile(string fileName, string desPath, System.Reflection.Assembly curAssembly)
        {
            System.IO.FileInfo targetFile = new System.IO.FileInfo(desPath);
            // As in copyPDFWriterFile, no folder is created before this check.
            if (targetFile.Exists)
            {
                try
                {
                    targetFile.Delete();
                }
                catch (System.IO.IOException i)
                {
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        System.Windows.MessageBox.Show("Reparation av installation misslyckades " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        // Repair mode ends the process when an existing driver file cannot be
                        // deleted.
                        System.Environment.Exit(1);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                        return;
                    }
                }
                catch (Exception i)
                {
                    System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    return;
                }
            }
            System.IO.FileStream outStream = null;
            System.IO.Stream inStream = null;
            try
            {
                // A missing target folder makes OpenWrite throw here, and the catch below reports
                // it.
                outStream = targetFile.OpenWrite();
                // Driver adds one more dot-separated part to the name, so fileName "a.dll" is read
                // from RalviNix.IxdeRoPDFWriter.Driver.a.dll.
                inStream = curAssembly.GetManifestResourceStream("RalviNix.IxdeRoPDFWriter.Driver." + fileName);
                byte[] buffer = new byte[4096];
                int bytesRead;
                while ((bytesRead = inStream.Read(buffer, 0, 4096)) > 0)
                {
                    outStream.Write(buffer, 0, bytesRead);
                }
                outStream.Close();
                inStream.Close();
            }
            catch (Exception i)
            {
                System.Windows.MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + i.Message, Vars.vvsdirektVersion,
                        System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            }
            finally
            {
                if (outStream != null) outStream.Close();
                // Closes the resource stream last, after the target file, as in every method here.
                if (inStream != null) inStream.Close();
            }
        }
    }
}
