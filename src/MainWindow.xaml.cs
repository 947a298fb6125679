using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using RalviNix.Class;

namespace RalviNix
{
    /// <summary>
    /// The wizard window: shows one page at a time with its title, and moves on with Next.
    /// An install runs welcome, rights check, program list, progress, licence summary and finish;
    /// a repair runs welcome, rights check, repair progress and finish.
    /// </summary>
    public partial class MainWindow : Window
    {
        private static MainWindow instance;
        private readonly List<Func<UserControl>> pages = new List<Func<UserControl>>();
        private readonly List<PageViewModelBase> viewModels = new List<PageViewModelBase>();
        private int step = -1;

        public static MainWindow getInstance()
        {
            return instance;
        }

        public MainWindow()
        {
            InitializeComponent();
            instance = this;
            Title = Vars.syvetiaVersion;
            AddPage(() => new UI_Welcome(), new UI_WelcomeViewModel());
            AddPage(() => new UI_Version(Dispatcher, btn_Next), new UI_VersionViewModel());
            if (Vars.IsRepairMode == InstallMode.Repair)
            {
                AddPage(StartRepair, null);
            }
            else
            {
                AddPage(() => new UI_AcadList(btn_Next), null);
                AddPage(StartInstall, new UI_ProgressViewModel());
                AddPage(() => new UI_PreFinishSub(Dispatcher, btn_Next), null);
            }
            AddPage(() => new UI_Finish(), null);
            NextPage();
        }

        private void AddPage(Func<UserControl> page, PageViewModelBase viewModel)
        {
            pages.Add(page);
            viewModels.Add(viewModel);
        }

        /// <summary>
        /// Shows the next page. Next stays off on the pages that enable it themselves (rights
        /// check, program list) and while the install runs; Cancel is off while files are
        /// written and on the finish page until it has set its texts.
        /// </summary>
        private void NextPage()
        {
            step++;
            PageViewModelBase viewModel = viewModels[step];
            lbl_Title.Content = viewModel == null ? string.Empty : viewModel.DisplayName;
            UserControl page = pages[step]();
            bool last = step == pages.Count - 1;
            btn_Next.IsEnabled = page is UI_Welcome || page is UI_PreFinishSub;
            btn_Next.Visibility = last ? Visibility.Collapsed : Visibility.Visible;
            btn_Cancel.IsEnabled = !(page is UI_Progress || page is UI_UnInstallProgress || last);
            pageHost.Content = page;
        }

        private UserControl StartInstall()
        {
            UI_Progress page = new UI_Progress();
            RunThenContinue(() => new Copyfile().copy(page, Dispatcher));
            return page;
        }

        private UserControl StartRepair()
        {
            UI_UnInstallProgress page = new UI_UnInstallProgress();
            RunThenContinue(() => new RepairCopyfile().copy(page.progressBar1, page.lbl_Progress, Dispatcher));
            return page;
        }

        /// <summary>
        /// Runs the install or repair off the UI thread, then moves on to the next page; a failed
        /// run is reported and ends the wizard.
        /// </summary>
        private void RunThenContinue(Func<bool> work)
        {
            new Thread(() =>
            {
                bool done = work();
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (done)
                    {
                        NextPage();
                    }
                    else
                    {
                        MessageBox.Show("Installationen misslyckades. Se loggen " + LogBL.LogFile, Vars.syvetiaVersion, MessageBoxButton.OK, MessageBoxImage.Error);
                        Close();
                    }
                }));
            }).Start();
        }

        private void btn_Next_Click(object sender, RoutedEventArgs e)
        {
            PageViewModelBase viewModel = viewModels[step];
            if (viewModel == null || viewModel.IsValid())
            {
                NextPage();
            }
        }

        private void btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
