/*
 * View model for the installer's progress page, built on the library's progress page view model.
 * The two-flag constructor prepares a cleanup run: it fills in localized title, subtitle and
 * overall-progress text, resets phase and package progress, and switches the main window to the
 * "Cleanup" page. The three-argument constructor only sets whether cancelling is offered.
 */
using System;
using System.Text;
using System.Windows;
using Pelreria.VisualInstaller;

namespace DTMSetup.Ui.IndividualPages.ViewModels
{
    /// <summary>
    /// View model for the progress page
    /// </summary>
    public class ProgressPageViewModel : Pelreria.VisualInstaller.ProgressPageViewModel
    {
        #region constructor

        public ProgressPageViewModel()
            : base()
        {
        }

        /// <summary>
        /// The Constructor for this class
        /// </summary>
        public ProgressPageViewModel(bool isCleanup, MainWindowViewModel mainViewModel)
            : base(mainViewModel)
        {
            // For a non-cleanup run this constructor does nothing beyond base construction.
            if (isCleanup)
            {
                // Cancelling is hidden while cleanup runs.
                this.CancelDuringProgressVisibility = Visibility.Hidden;
                this.Title = LocalizationReader.GetString("ProgressPage_CleanUpTitel");
                this.Subtitle = LocalizationReader.GetString("ProgressPage_CleanUpSubTitel");
                this.DownloadSizeVisibility = System.Windows.Visibility.Visible;
                this.TotalText = LocalizationReader.GetString("ProgressPage_OverallProgress");

                // Update the page content
                this.PhaseName = string.Empty;
                // Progress is reset so no value from an earlier phase is still shown when cleanup
                // begins.
                this.Progress = 0;
                this.PackageName = this.LocalizationReader.GetString("ProgressPage_CurrentPackage");
                this.PackageMessage = string.Empty;
                this.PackageProgress = 0;

                (mainViewModel.MainWindow as MainWindow).SetActivePage("Cleanup");
            }
        }

        public ProgressPageViewModel(bool isCleanup, MainWindowViewModel mainViewModel, bool enableCAprogress):base(mainViewModel,enableCAprogress)
        {
            // Cleanup hides cancel and any other run shows it; enableCAprogress goes unchanged to
            // the base class.
            this.CancelDuringProgressVisibility = isCleanup?Visibility.Hidden:Visibility.Visible;
        }
        #endregion constructor

        #region Binding Properties

                /// <summary>
        /// Gets or sets CancelDuringProgressVisibility
        /// </summary>
        public Visibility CancelDuringProgressVisibility
        {
            get { return GetValue(() => CancelDuringProgressVisibility); }
            set { SetValue(() => CancelDuringProgressVisibility, value); }
        }

        #endregion
    }
}
