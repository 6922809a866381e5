using Pelreria.VisualInstaller;

namespace DTMSetup.Ui.IndividualPages.ViewModels
{
    /// <summary>
    /// ViewModel for finish error page 
    /// </summary>
    internal class EHFinishErrorPageViewModel : FinishErrorPageViewModel
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="EHFinishErrorPageViewModel"/> class.
        /// </summary>
        /// <param name="mainViewModel">Main viewmodel of the apllication</param>
        public EHFinishErrorPageViewModel(MainWindowViewModel mainViewModel)
            : base(mainViewModel)
        {
        }

        #endregion Constructor

        #region Public

        /// <summary>
        /// This method is called when the finish page is about to be shown
        /// </summary>
        /// <returns>False to avoid showing the page correctly. True to proceed to show the finish page</returns>
        public bool OnBeforeShowPage()
        {
            // Always returns true, so the finish error page is always shown; returning false would
            // keep it from being shown.
            return true;
        }

        #endregion
    }
}
