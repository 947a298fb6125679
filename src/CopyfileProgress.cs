using System;
using System.IO;
using System.Windows.Controls;
using System.Windows.Threading;
using RalviNix.Class;

namespace RalviNix
{
    /// <summary>
    /// The install's progress helpers. The install runs off the UI thread, so each change to the
    /// page is posted through the page's dispatcher, as UI_Version's AppendToRichTextBox does.
    /// </summary>
    public partial class Copyfile
    {
        private Dispatcher dispatcher;
        private bool isProgeCAD = false;

        private void UpdateProgress(Label label, string text)
        {
            dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => label.Content = text));
        }

        private void SetProgressBarValue(ProgressBar progressBar, double value)
        {
            dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => progressBar.Value = value));
        }

        private void UpdateProgressLayout(UI_Progress page)
        {
            dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(page.UpdateLayout));
        }

        /// <summary>
        /// Appends a line; an empty message clears the box.
        /// </summary>
        private void AppendToRichTextBox(RichTextBox richtxt, string msg)
        {
            dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
            {
                if (msg == string.Empty)
                {
                    richtxt.SelectAll();
                    richtxt.Selection.Text = string.Empty;
                }
                else
                {
                    richtxt.AppendText(Environment.NewLine + msg);
                }
            }));
        }

        /// <summary>
        /// Whether the add-on folder can be written to.
        /// </summary>
        private bool folderControl(string folder)
        {
            return RegistryExt.hasWriteAccessToFolder(folder);
        }

        /// <summary>
        /// Removes the compiled and customised menus from the add-on folder, so that the CAD
        /// program builds them anew from the menus the install writes.
        /// </summary>
        private void deleteCUI()
        {
            foreach (string extension in new[] { ".mnc", ".mns", ".mnr", ".cui", ".cuix" })
            {
                string file = Vars.IxdeRopath + "\\" + Vars.vvsfilename + extension;
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
            }
        }
    }

    public partial class RepairCopyfile
    {
        private Dispatcher dispatcher;

        private void UpdateProgress(Label label, string text)
        {
            dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => label.Content = text));
        }

        private void SetProgressBarValue(ProgressBar progressBar, double value)
        {
            dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => progressBar.Value = value));
        }

        private bool folderControl(string folder)
        {
            return RegistryExt.hasWriteAccessToFolder(folder);
        }
    }
}
