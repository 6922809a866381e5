/*
 * A WPF page, exported through MEF as a bootstrapper page, for choosing which features to install.
 * Initialize builds a SelectProductPageViewModel from the main view model, binds it as the page's
 * DataContext and the feature list's DataContext, then marks this page active in the main window.
 * Decisions for silent and passive installs are delegated to that view model. Changing the
 * grouping combo box or the search text saves the current feature selections, rebuilds the feature
 * model, and rebinds the list. Everything except the page name and element depends on Initialize
 * having set _model first.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.Composition;
using Pelreria.VisualInstaller;
using DTMSetup.Ui.IndividualPages.ViewModels;

namespace DTMSetup.Ui
{
    /// <summary>
    /// Interaction logic for SelectProductPage.xaml
    /// </summary>
    [Export(typeof(IBootstrapperPage))]
    public partial class SelectProductPage : UserControl, IBootstrapperPage
    {

        private SelectProductPageViewModel _model;
        private MainWindowViewModel _mainViewModel;

        public SelectProductPage()
        {
            InitializeComponent();
        }

        #region IBootstrapperPage Members

        public String PageName
        {
            get { return "SelectProduct"; }
        }

        public System.Windows.FrameworkElement Page
        {
            get { return this; }
        }

        /// <summary>
        /// Must run before OnSilentInstall, OnPassiveInstall and OnBeforeShowPage, which all
        /// dereference the _model created here.
        /// </summary>
        public void Initialize(MainWindowViewModel mainViewModel)
        {
            _model = new SelectProductPageViewModel(mainViewModel);
            _mainViewModel = mainViewModel;
            this.DataContext = _model;
            this.FeatureSelectList.DataContext = _model.FeatureModel;

            MainWindow mW = mainViewModel.MainWindow as MainWindow;
            mW.SetActivePage(PageName);
        }

        public Boolean OnSilentInstall()
        {
            return _model.OnSilentMode();
        }

        public Boolean OnPassiveInstall()
        {
            return _model.OnPassiveMode();
        }

        /// <summary>
        /// Returns true only when the launch action is Install or Modify, so for Uninstall, for
        /// example, it returns false.
        /// </summary>
        public Boolean OnBeforeShowPage()
        {
            MainWindow mW = _model.MainWindowViewModel.MainWindow as MainWindow;
            if (mW.LaunchAction != Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LaunchAction.Install &&
                mW.LaunchAction != Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LaunchAction.Modify)
            {
                return false;
            }
            return true;
        }

        #endregion

        #region Feature grouping selector

        private void OnGroupingChanged(object sender, SelectionChangedEventArgs e)
        {
            // _model is null until Initialize runs, so events raised before then are ignored.
            if (_model != null)
            {
                try
                {
                    // Saves the selections held in the current feature model before
                    // PrepareFeatureModel replaces it.
                    _model.StoreFeatureList(false);

                    int newIndex = (sender as ComboBox).SelectedIndex;

                    // Reselecting the same grouping leaves the model as is, although the store
                    // above has already run.
                    if (_model.FeatureGrouping != newIndex)
                    {
                        _model.FeatureGrouping = newIndex;
                        _model.PrepareFeatureModel(_mainViewModel);

                        // Clearing the DataContext before reassigning it makes the list rebind
                        // even when FeatureModel returns the same object.
                        FeatureSelectList.DataContext = null;
                        FeatureSelectList.DataContext = _model.FeatureModel;
                        // Search is the only grouping whose first node is expanded after a regroup.
                        if (_model.FeatureGrouping == (int)FeatureListGrouping.Search)
                        {
                            FeatureSelectList.Expand(0);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures are logged and swallowed, so no exception leaves the event handler.
                    _model.Model.Logger.Log("Feature Selection Page: Error reading grouping.");
                    _model.Model.Logger.Log("Error Message: " + ex.Message + "\r\nStack trace: " + ex.StackTrace);
                }
            }
        }

        private void OnSearchStringChanged(object sender, TextChangedEventArgs e)
        {
            if (_model != null)
            {
                try
                {
                    // Unlike a grouping change, every text change rebuilds and rebinds the model
                    // without checking whether anything differs, then expands the first node.
                    _model.StoreFeatureList(false);

                    _model.PrepareFeatureModel(_mainViewModel);

                    FeatureSelectList.DataContext = null;
                    FeatureSelectList.DataContext = _model.FeatureModel;
                    FeatureSelectList.Expand(0);

                }
                catch (Exception ex)
                {
                    _model.Model.Logger.Log("Feature Selection Page: Error reading search pattern.");
                    _model.Model.Logger.Log("Error Message: " + ex.Message + "\r\nStack trace: " + ex.StackTrace);
                }
            }
        }
        #endregion Feature grouping selector
    }
}
