/*
 * Writes one embedded x64 print-driver resource to a destination file, replacing any existing
 * file, and totals the byte size of a directory tree. Failures are shown through MessageBox, using
 * the mode and caption text read from Vars.
 */
using System;
using System.Reflection;
using System.IO;
using System.Windows;

namespace RalviNix
{
    public partial class Copyfile
    {
        // Kopiera över eventuell egen version av utskriftsdrivrutinen.
        void copyPDFWriterDriverX64File(string fileName, string desPath, Assembly curAssembly)
        {


            // desPath is the full target file path; fileName only picks which embedded resource is
            // copied.
            FileInfo fi = new FileInfo(desPath);
            if (fi.Exists)
            {
                try
                {
                    // The old file is deleted first because OpenWrite on an existing file
                    // overwrites from the start without truncating, so a shorter new file would
                    // keep trailing bytes of the old one.
                    fi.Delete();
                }
                catch (IOException e)
                {
                    // In repair mode a locked file ends the whole setup with exit code 1;
                    // otherwise the user is warned and the existing copy stays in place.
                    if (Vars.IsRepairMode == InstallMode.Repair)
                    {
                        MessageBox.Show("Reparation av installation misslyckades " + e.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Error);
                        Environment.Exit(1);
                    }
                    else
                    {
                        MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                        return;
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }
            }
            FileStream fs = null;
            Stream stream = null;
            try
            {
                // The file no longer exists at this point, so OpenWrite creates it.
                fs = fi.OpenWrite();

                stream = curAssembly.GetManifestResourceStream("RalviNix.IxdeRoPDFWriter.Driver.X64." + fileName);
                byte[] buffer = new byte[4096];
                int len;
                // Copies in chunks of 4096 bytes; a 10000-byte resource is written as 4096, 4096
                // and 1808 bytes, then Read returns 0 and the loop ends.
                while ((len = stream.Read(buffer, 0, 4096)) > 0)
                {
                    fs.Write(buffer, 0, len);
                }

                fs.Close();
                stream.Close();
            }
            catch (System.Exception e)
            {
                // Unlike a locked delete in repair mode, a failed write only warns, and the setup
                // continues.
                MessageBox.Show("Användaren behöver fulla systemrättigheter till: " + e.Message, Vars.vvsdirektVersion, MessageBoxButton.OK, MessageBoxImage.Information);
            }
            finally
            {
                // These closes run when an exception skips the ones in the try block.
                if (fs != null) fs.Close();
                if (stream != null) stream.Close();
            }
        }

        // Räkna storleken på kopierade mappar, för uppdatering av programmets värden för installerad storlek.
        long CalculateDirectorySize(DirectoryInfo directory, bool includeSubdirectories)
        {
            long totalSize = 0;

            // GetFiles lists only this directory's own files; nested files are reached through
            // recursion.
            FileInfo[] files = directory.GetFiles();
            foreach (FileInfo file in files)
            {
                totalSize += file.Length;
            }
            if (includeSubdirectories)
            {
                DirectoryInfo[] dirs = directory.GetDirectories();
                foreach (DirectoryInfo dir in dirs)
                {
                    // A directory holding a 100-byte file and a subfolder with a 50-byte file
                    // gives 150 here, or 100 when includeSubdirectories is false; an empty
                    // directory gives 0.
                    totalSize += CalculateDirectorySize(dir, true);
                }
            }
            return totalSize;
        }
    }
}
