// Stand-in for the installer host's UI surface (Pelreria.VisualInstaller): the view models and
// interfaces through which the host shows the plug-ins' main window and pages.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Pelreria.VisualInstaller.Localization;

namespace Pelreria.VisualInstaller
{
    public interface IBootstrapperMainWindow
    {
        Window Window { get; }
    }

    public interface IBootstrapperPage
    {
        string PageName { get; }
        FrameworkElement Page { get; }
        void Initialize(MainWindowViewModel mainViewModel);
        bool OnSilentInstall();
        bool OnPassiveInstall();
        bool OnBeforeShowPage();
    }

    public class StatusInfo
    {
        public LaunchAction BurnAction { get; set; }
    }

    public class MainWindowViewModel
    {
        public IBootstrapperMainWindow MainWindow { get; set; }
        public LocalizationReader LocalizationReader { get; set; }
        public Model Model { get; set; }
        public string LogLevelText { get; set; }
        public bool IsLanguageSetByCmdLine { get; set; }
        public StatusInfo StatusInfo { get; set; }
    }

    /// <summary>
    /// Asks for the language of the installer
    /// </summary>
    public class LanguageSelection : Window
    {
        public LanguageSelection(MainWindowViewModel mainViewModel)
        {
            UserLanguage = mainViewModel.LocalizationReader.Culture.Name;
        }

        public string UserLanguage { get; set; }
    }

    public class FinishErrorPageViewModel
    {
        public FinishErrorPageViewModel(MainWindowViewModel mainViewModel)
        {
        }
    }

    public class ProgressPageViewModel : INotifyPropertyChanged
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        public ProgressPageViewModel()
        {
        }

        public ProgressPageViewModel(MainWindowViewModel mainViewModel)
            : this(mainViewModel, false)
        {
        }

        /// <param name="enableCAprogress">not shown by this stand-in</param>
        public ProgressPageViewModel(MainWindowViewModel mainViewModel, bool enableCAprogress)
        {
            LocalizationReader = mainViewModel.LocalizationReader;
        }

        public LocalizationReader LocalizationReader { get; private set; }

        public string Title { get { return GetValue(() => Title); } set { SetValue(() => Title, value); } }
        public string Subtitle { get { return GetValue(() => Subtitle); } set { SetValue(() => Subtitle, value); } }
        public Visibility DownloadSizeVisibility { get { return GetValue(() => DownloadSizeVisibility); } set { SetValue(() => DownloadSizeVisibility, value); } }
        public string TotalText { get { return GetValue(() => TotalText); } set { SetValue(() => TotalText, value); } }
        public string PhaseName { get { return GetValue(() => PhaseName); } set { SetValue(() => PhaseName, value); } }
        public int Progress { get { return GetValue(() => Progress); } set { SetValue(() => Progress, value); } }
        public string PackageName { get { return GetValue(() => PackageName); } set { SetValue(() => PackageName, value); } }
        public string PackageMessage { get { return GetValue(() => PackageMessage); } set { SetValue(() => PackageMessage, value); } }
        public int PackageProgress { get { return GetValue(() => PackageProgress); } set { SetValue(() => PackageProgress, value); } }

        /// <summary>
        /// The value stored under the property's name
        /// </summary>
        protected T GetValue<T>(Expression<System.Func<T>> property)
        {
            object value;
            return values.TryGetValue(NameOf(property), out value) ? (T)value : default(T);
        }

        protected void SetValue<T>(Expression<System.Func<T>> property, T value)
        {
            string name = NameOf(property);
            values[name] = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        private static string NameOf<T>(Expression<System.Func<T>> property)
        {
            return ((MemberExpression)property.Body).Member.Name;
        }
    }
}
