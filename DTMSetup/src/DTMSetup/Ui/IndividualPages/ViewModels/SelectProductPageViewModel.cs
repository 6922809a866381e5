using System;
using DTMSetup.Ui.Data;
using MenuButton.Controls;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Pelreria.VisualInstaller;

namespace DTMSetup.Ui.IndividualPages.ViewModels
{
    /// <summary>
    /// View model of the product selection page: the feature tree of the main window's BoInterface
    /// in the chosen grouping, and the user's choices stored back into it.
    /// </summary>
    public class SelectProductPageViewModel
    {
        private bool isFirstBuild = true;

        public SelectProductPageViewModel(MainWindowViewModel mainViewModel)
        {
            MainWindowViewModel = mainViewModel;
            SearchText = String.Empty;
            PrepareFeatureModel(mainViewModel);
        }

        public MainWindowViewModel MainWindowViewModel { get; private set; }

        public Model Model
        {
            get { return MainWindowViewModel.Model; }
        }

        /// <summary>
        /// What the selection tree shows
        /// </summary>
        public FeatureCollection FeatureModel { get; private set; }

        /// <summary>
        /// Index into FeatureListGrouping
        /// </summary>
        public int FeatureGrouping { get; set; }

        public string[] Groupings
        {
            get { return Enum.GetNames(typeof(FeatureListGrouping)); }
        }

        public string SearchText { get; set; }

        private BOinterface BoInterface
        {
            get { return ((MainWindow)MainWindowViewModel.MainWindow).BoInterface; }
        }

        /// <summary>
        /// Builds the feature tree of the grouping; only the first build sets the initial actions.
        /// </summary>
        public void PrepareFeatureModel(MainWindowViewModel mainViewModel)
        {
            MainWindow mainWindow = (MainWindow)mainViewModel.MainWindow;
            BOinterface bo = mainWindow.BoInterface;
            bool initial = isFirstBuild;
            isFirstBuild = false;

            switch ((FeatureListGrouping)FeatureGrouping)
            {
                case FeatureListGrouping.State:
                    FeatureModel = new FeatureCollection();
                    foreach (string state in new[] { "installed", "new" })
                    {
                        Feature group = new Feature(state, InstallType.Unchanged);
                        foreach (Feature feature in bo.GetProductsFromBO(state, initial))
                        {
                            group.Children.AddAscending(feature);
                        }
                        FeatureModel.AddAscending(group);
                    }
                    break;
                case FeatureListGrouping.Search:
                    string firstFound = null;
                    FeatureModel = bo.GetProductsFromBO(SearchText, ref firstFound, initial);
                    break;
                default:
                    // Measuring and Protocol: the two levels swap
                    bool byProtocol = (FeatureListGrouping)FeatureGrouping == FeatureListGrouping.Protocol;
                    FeatureModel = bo.GetProductsFromBO((byProtocol ? FeatureListGrouping.Protocol : FeatureListGrouping.Measuring).ToString(),
                                                        (byProtocol ? FeatureListGrouping.Measuring : FeatureListGrouping.Protocol).ToString(),
                                                        initial, mainWindow.LaunchAction == LaunchAction.Modify);
                    break;
            }
        }

        /// <summary>
        /// Stores the user's choices in the feature list, and hands it to the container where asked.
        /// </summary>
        public void StoreFeatureList(bool setInContainer)
        {
            BoInterface.SetProductsInBO(FeatureModel);
            if (setInContainer)
            {
                BoInterface.SetFeatureList(BoInterface.XmlString);
            }
        }

        /// <summary>
        /// Without the page, the initial choices are taken.
        /// </summary>
        public bool OnSilentMode()
        {
            StoreFeatureList(true);
            return true;
        }

        public bool OnPassiveMode()
        {
            return OnSilentMode();
        }
    }
}
