/*
 * MainWindow is the WPF shell of the setup bootstrapper, exported through MEF as its main window,
 * and drives a wizard whose pages are listed in StepList, with ActivePage as the index of the
 * current one. On Loaded it may ask the user for a language, then copies the burn action from the
 * view model into LaunchAction. The LaunchAction setter rebuilds StepList for that action, and
 * SetActivePage later moves between pages by page name. The message box helpers and language
 * handling all read the MainWindowViewModel in DataContext, so it must be set before the window
 * loads.
 */
using System;
using System.Resources;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Pelreria.VisualInstaller.Localization;
using System.ComponentModel.Composition;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using DTMSetup.Ui;
using DTMSetup.Ui.Data;
using MenuButton.Controls;
using ProcessStep;
using Pelreria.Base.UI;
using System.Windows.Controls;

namespace Pelreria.VisualInstaller
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml and controls the mainwindow.
    /// </summary>
    [Export(typeof(IBootstrapperMainWindow))]
    public partial class MainWindow : ThemedDialog, IBootstrapperMainWindow
    {
        #region private fields

        /// <summary>
        /// Backing field for LaunchAction; the setter rebuilds steps only when the value differs,
        /// so assigning the field's initial value leaves the placeholder steps from
        /// PopulateNavigation in place.
        /// </summary>
        private LaunchAction launchAction;
        private bool isVerify = false;
        /// <summary>
        /// Backing field for IsBusy; changing it through the property also switches the cursor.
        /// </summary>
        private bool isBusy;

        /// <summary>
        /// Registered without metadata, so the default is 0; the step builders use -1 as a
        /// transient "no page" value while rebuilding.
        /// </summary>
        public static readonly DependencyProperty ActivePageProperty =
            DependencyProperty.Register("ActivePage", typeof(int), typeof(MainWindow));

        #endregion

        #region public properties

        /// <summary>
        /// Gets or sets the active page number
        /// </summary>
        public int ActivePage
        {
            get { return (int)GetValue(ActivePageProperty); }
            set { SetValue(ActivePageProperty, value); }
        }

        public StepCollection StepList { get; set; }

        public LaunchAction LaunchAction
        {
            get
            {
                return launchAction;
            }
            set
            {
                // Equal values are ignored, so re-assigning the same action never clears or
                // rebuilds the step list.
                if (value != launchAction)
                {
                    launchAction = value;
                    SetLaunchAction();
                }
            }
        }

        /// <summary>
        /// Read by SetLaunchAction for Uninstall and by SetActivePage, so it must be set before
        /// LaunchAction is assigned to get the cleanup steps.
        /// </summary>
        public bool IsCleanup { get; set; }

        public bool IsVerify
        {
            get
            {
                return isVerify;
            }

            set
            {
                isVerify = value;
            }
        }

        /// <summary>
        /// Linear search for the first step whose PageName matches, setting ActivePage to its
        /// index. Example: after the Install steps, "OverviewProduct" gives 3. If no step matches,
        /// or StepList is null, ActivePage keeps its old value.
        /// </summary>
        public void SetActivePage(string pageName)
        {
            if (StepList != null)
            {
                int count = 0;

                // The cleanup step list names its progress page "Cleanup", so requests for
                // "Progress" are redirected. With the cleanup steps this yields index 4.
                if (this.IsCleanup && pageName == "Progress")
                    pageName = "Cleanup";

                foreach (Step step in StepList)
                {
                    if (step.PageName == pageName)
                    {
                        ActivePage = count;
                        return;
                    }

                    ++count;
                }
            }
        }

        /// <summary>
        /// Placeholder navigation with fixed, unlocalized titles and empty page names, so named
        /// lookups such as "Progress" find nothing until a CreateProcessSteps method refills the
        /// list.
        /// </summary>
        private void PopulateNavigation()
        {
            this.StepList = new StepCollection();
            this.StepList.Add(new Step("Welcome", string.Empty));
            this.StepList.Add(new Step("System", string.Empty));
            this.StepList.Add(new Step("Selection", string.Empty));
            this.StepList.Add(new Step("Overview", string.Empty));
            this.StepList.Add(new Step("Install", string.Empty));
            this.StepList.Add(new Step("Finish", string.Empty));
        }

        /// <summary>
        /// Every step builder follows the same order: clear, set ActivePage to -1, add steps, then
        /// pick the start page. Going through -1 makes the final assignment a real change even when
        /// ActivePage was already 0, so WPF raises a change notification for the new list.
        /// </summary>
        private void CreateProcessStepsInstall(MainWindowViewModel model)
        {
            this.StepList.Clear();
            this.ActivePage = -1;

            // Add the pages here
            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProcessStep_Welcome"), "InstallWelcome"));
            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProcessStep_SystemValidation"), "SystemValidation"));
            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProcessStep_Selection"), "SelectProduct"));
            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProcessStep_Overview"), "OverviewProduct"));
            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProcessStep_Install"), "Progress"));
            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProcessStep_Finish"), "Finish"));
           

            this.ActivePage = 0;
        }

        /// <summary>
        /// Same shape as install, but it starts on the maintenance welcome page instead of the
        /// install welcome page.
        /// </summary>
        private void CreateProcessStepsModify(MainWindowViewModel model)
        {
            this.StepList.Clear();
            this.ActivePage = -1;

            // Add the pages here
            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProcessStep_Welcome"), "MaintenanceWelcome"));
            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProcessStep_SystemValidation"), "SystemValidation"));
            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProcessStep_Selection"), "SelectProduct"));

            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProcessStep_Overview"), "OverviewProduct"));

            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProcessStep_Install"), "Progress"));
            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProcessStep_Finish"), "Finish"));
            this.ActivePage = 0;
        }

        /// <summary>
        /// Only three steps; validation, selection and overview are skipped, so index 1 is the
        /// progress page.
        /// </summary>
        private void CreateProcessStepsUpdateReplace(MainWindowViewModel model)
        {
            this.StepList.Clear();
            this.ActivePage = -1;

            // Add the pages here
            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProcessStep_Welcome"), "MaintenanceWelcome"));
            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProcessStep_Install"), "Progress" ));
            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProcessStep_Finish"), "Finish"));
            this.ActivePage = 0;
        }

        /// <summary>
        /// Starts at index 4, the "Cleanup" step (0 welcome, 1 validation, 2 selection, 3
        /// overview), so the wizard opens directly on cleanup. Inserting a step before it requires
        /// changing this number.
        /// </summary>
        private void CreateProcessStepsCleanup(MainWindowViewModel model)
        {
            this.StepList.Clear();
            this.ActivePage = -1;

            // Add the pages here          
            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProcessStep_Welcome"), "InstallWelcome"));
            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProcessStep_SystemValidation"), "SystemValidation"));
            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProcessStep_Selection"), "SelectProduct"));

            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProcessStep_Overview"), "OverviewProduct"));

            // The only step whose title comes from a ProgressPage key rather than a ProcessStep
            // key.
            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProgressPage_CleanUpTitel"), "Cleanup"));
            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProcessStep_Finish"), "Finish"));
            this.ActivePage = 4;
        }

        /// <summary>
        /// The progress page is reused with an uninstall title; SetActivePage("Progress") lands on
        /// index 1.
        /// </summary>
        private void CreateProcessStepsUninstall(MainWindowViewModel model)
        {
            this.StepList.Clear();
            this.ActivePage = -1;

            // Add the pages here
            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProcessStep_Welcome"), "MaintenanceWelcome"));
            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProcessStep_Uninstall"), "Progress"));
            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProcessStep_Finish"), "Finish"));

            this.ActivePage = 0;
        }


        /// <summary>
        /// Same three-page layout as uninstall, with the progress page titled for repair.
        /// </summary>
        private void CreateProcessStepsRepair(MainWindowViewModel model)
        {
            this.StepList.Clear();
            this.ActivePage = -1;

            // Add the pages here
            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProcessStep_Welcome"), "MaintenanceWelcome"));
            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProcessStep_Repair"), "Progress" ));
            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProcessStep_Finish"), "Finish"));
            this.ActivePage = 0;
        }

        /// <summary>
        /// Same three-page layout as repair, with the progress page titled for verify.
        /// </summary>
        private void CreateProcessStepsVerify(MainWindowViewModel model)
        {
            this.StepList.Clear();
            this.ActivePage = -1;

            // Add the pages here
            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProcessStep_Welcome"), "MaintenanceWelcome"));
            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProcessStep_Verify"), "Progress"));
            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProcessStep_Finish"), "Finish"));
            this.ActivePage = 0;
        }

        /// <summary>
        /// Two steps only, with no finish page; index 1 is the help page.
        /// </summary>
        private void CreateProcessStepsHelp(MainWindowViewModel model)
        {
            this.StepList.Clear();
            this.ActivePage = -1;

            // Add the pages here          
            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProcessStep_Welcome"), "InstallWelcome"));
            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProcessStep_Help"), "Help"));

            this.ActivePage = 0;
        }

        /// <summary>
        /// Fallback for any LaunchAction value not handled in SetLaunchAction: welcome and finish
        /// only.
        /// </summary>
        private void CreateProcessStepsDefault(MainWindowViewModel model)
        {
            this.StepList.Clear();
            this.ActivePage = -1;

            // Add the pages here          
            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProcessStep_Welcome"), "InstallWelcome"));
          
            this.StepList.Add(new Step(model.LocalizationReader.GetString("ProcessStep_Finish"), "Finish"));

            this.ActivePage = 0;
        }

        public bool IsBusy
        {
            get
            {
                return isBusy;
            }
            set
            {
                // The cursor is only touched on a real change, so repeated assignments of the same
                // value are cheap.
                if (value != isBusy)
                {
                    isBusy = value;
                    SetWaitCursor();
                }
            }
        }
        public BOinterface BoInterface { get { return boInterface; } }
        /// <summary>
        /// Created once per window when it is constructed and exposed read-only through
        /// BoInterface.
        /// </summary>
        private BOinterface boInterface = new BOinterface();

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the MainWindow class
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            // Runs after InitializeComponent and leaves StepList non-null, which the step builders
            // rely on because they call Clear without creating a new list.
            PopulateNavigation();
        }

        public MainWindow(Theme theme)
            : base(theme)
        {
            InitializeComponent();
            PopulateNavigation();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the window itself; the rest of the class uses it to reach DataContext.
        /// </summary>
        public Window Window { get { return this; } }

        #endregion

        private void SetWaitCursor()
        {
            // Mouse.OverrideCursor applies to the whole application, so a busy state shows the
            // wait cursor everywhere; null hands cursor choice back to the elements.
            Cursor = isBusy ? Cursors.Wait : Cursors.Arrow;
            Mouse.OverrideCursor = isBusy ? Cursor : null;
        }

        private void SetLaunchAction()
        {            
            // DataContext must be a MainWindowViewModel or null; another type throws
            // InvalidCastException. When it is null nothing is rebuilt, yet launchAction has
            // already been stored, so assigning the same action again later also does nothing.
            MainWindowViewModel model = (MainWindowViewModel)this.Window.DataContext;
            if (model != null)
            {
                // Logs the action before the steps are rebuilt.
                model.Model.Logger.Log("Main Page: Setting LaunchAction and process steps to '" + this.launchAction.ToString() + "'");

                switch (this.launchAction)
                {
                    case LaunchAction.Install:
                        CreateProcessStepsInstall(model);
                        break;

                    case LaunchAction.Modify:
                        CreateProcessStepsModify(model);
                        break;

                    case LaunchAction.UpdateReplace:
                        CreateProcessStepsUpdateReplace(model); // update is like install
                        break;

                    case LaunchAction.Uninstall:
                        // Uninstall is the only action whose step list depends on IsCleanup.
                        if (IsCleanup)
                            CreateProcessStepsCleanup(model);
                        else
                            CreateProcessStepsUninstall(model);
                        break;

                    case LaunchAction.Repair:
                        CreateProcessStepsRepair(model);
                        break;

                    case LaunchAction.Help:
                        CreateProcessStepsHelp(model);
                        break;

                    default:
                        CreateProcessStepsDefault(model);
                        break;
                }
            }
        }

        public DialogResult ShowAskMessage(string msg, string caption)
        {
            // No null check on the model here, so this needs a MainWindowViewModel in DataContext.
            MainWindowViewModel model = (MainWindowViewModel)this.Window.DataContext;
            

            // Button captions are taken from the current localization reader, so a language chosen
            // on load also applies to message boxes.
            Pelreria.Base.UI.MessageBox.LocalizationStrings localizationStrings = new Pelreria.Base.UI.MessageBox.LocalizationStrings(
                model.LocalizationReader.GetString("MsgBox_Ok"),
                model.LocalizationReader.GetString("MsgBox_Cancel"),
                model.LocalizationReader.GetString("MsgBox_Abort"),
                model.LocalizationReader.GetString("MsgBox_Retry"),
                model.LocalizationReader.GetString("MsgBox_Ignore"),
                model.LocalizationReader.GetString("MsgBox_Yes"),
                model.LocalizationReader.GetString("MsgBox_No"));
            // Shows OK and Cancel buttons, styled with the model's theme and accent colours plus
            // this window's style and resources.
            return Pelreria.Base.UI.MessageBox.Show(msg, caption, MessageBoxButtons.OKCancel, model.Model.Theme, model.Model.ThemeBase, model.Model.AccentColor, model.Model.AccentContrastColor, localizationStrings, this.Style, this.Resources);
        }

        public DialogResult ShowErrorMessage(string msg)
        {
            MainWindowViewModel model = (MainWindowViewModel)this.Window.DataContext;
            

            Pelreria.Base.UI.MessageBox.LocalizationStrings localizationStrings = new Pelreria.Base.UI.MessageBox.LocalizationStrings(
                model.LocalizationReader.GetString("MsgBox_Ok"),
                model.LocalizationReader.GetString("MsgBox_Cancel"),
                model.LocalizationReader.GetString("MsgBox_Abort"),
                model.LocalizationReader.GetString("MsgBox_Retry"),
                model.LocalizationReader.GetString("MsgBox_Ignore"),
                model.LocalizationReader.GetString("MsgBox_Yes"),
                model.LocalizationReader.GetString("MsgBox_No"));

            // Error_MsgBoxTitle is formatted with an empty argument, so any {0} placeholder in
            // that string is filled with nothing.
            return Pelreria.Base.UI.MessageBox.Show(msg, string.Format(model.LocalizationReader.GetString("Error_MsgBoxTitle"), ""), MessageBoxButtons.OK, model.Model.Theme, model.Model.ThemeBase, model.Model.AccentColor, model.Model.AccentContrastColor, localizationStrings, this.Style, this.Resources);
        }

        private void Control_Loaded(object sender, RoutedEventArgs e)
        {
            bool hidePage = false;

            // The sender is cast to MainWindow, so this handler only works when attached to this
            // window type.
            MainWindowViewModel model = (MainWindowViewModel)((Pelreria.VisualInstaller.MainWindow)sender).Window.DataContext;
            if ( model != null && !hidePage)
            {
                try
                {
                    DTMSetup.BoHelper.BOinterface.LogLevel logLevel = (DTMSetup.BoHelper.BOinterface.LogLevel)Enum.Parse(typeof(DTMSetup.BoHelper.BOinterface.LogLevel), model.LogLevelText);
                }
                catch
                {
                }

                // Lang
                if ( model.Model.Bootstrapper.Command.Display != Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Display.None )
                {
                    // The language prompt appears only with full UI: not in silent (None) or
                    // Embedded display, and not when the command line already chose a language.
                    if (model.Model.Bootstrapper.Command.Display != Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Display.Embedded && !model.IsLanguageSetByCmdLine)
                    {
                        // Ask for the language
                        LanguageSelection lang = new LanguageSelection(model);
                        lang.Owner = this;
                        lang.ShowDialog();
                        // Only a confirmed dialog replaces the reader; on cancel or close the
                        // existing language stays.
                        if (lang.DialogResult == true)
                        {
                            // last system culture is needed for the decision if an msi error message uses utf8
                            System.Globalization.CultureInfo lastCultureInfo = model.LocalizationReader.DefaultSystemCulture;
                            // The CultureInfo constructor throws for an unknown culture name,
                            // which this handler does not catch.
                            System.Globalization.CultureInfo newCultureInfo = new System.Globalization.CultureInfo(lang.UserLanguage);
                            // Replacing the reader before LaunchAction is set below means the step
                            // titles built next use the chosen language.
                            model.LocalizationReader = new Pelreria.VisualInstaller.Localization.LocalizationReader(newCultureInfo.Name, lastCultureInfo, model.Model.Logger, "", false);
                        }
                    }
                }

                // Set the launch action and tab content
                this.LaunchAction = model.StatusInfo.BurnAction;
            }
        }

        public Theme Theme
        {
            set
            {
                // Applies the theme together with the current ThemeBase and accent colours, so
                // those properties must be set before Theme to take effect.
                this.SetTheme(value, ThemeBase, AccentColor, AccentContrastColor);
            }
        }

        public ThemeBase ThemeBase { get; set; }

        public Color? AccentColor { get; set; }

        public Color? AccentContrastColor { get; set; }
    }
}
