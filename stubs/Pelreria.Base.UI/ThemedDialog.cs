// Stand-in for the installer host's UI base library (assembly Pelreria.Base.UI), which can't be had
// here: a plain window, message box and page control with the members the setup's windows call.
// It draws no theme.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Pelreria.Base.UI
{
    public class Theme
    {
    }

    public class ThemeBase
    {
    }

    public enum DialogResult
    {
        None,
        OK,
        Cancel
    }

    public enum MessageBoxButtons
    {
        OK,
        OKCancel
    }

    public class ThemedDialog : Window
    {
        public ThemedDialog()
        {
        }

        public ThemedDialog(Theme theme)
        {
            SetTheme(theme, null, null, null);
        }

        public void SetTheme(Theme theme, ThemeBase themeBase, Color? accentColor, Color? accentContrastColor)
        {
        }
    }

    public static class MessageBox
    {
        public class LocalizationStrings
        {
            public LocalizationStrings(string ok, string cancel, string abort, string retry, string ignore, string yes, string no)
            {
            }
        }

        public static DialogResult Show(string message, string caption, MessageBoxButtons buttons, Theme theme, ThemeBase themeBase,
                                        Color? accentColor, Color? accentContrastColor, LocalizationStrings localizationStrings,
                                        Style style, ResourceDictionary resources)
        {
            var answer = System.Windows.MessageBox.Show(message, caption,
                buttons == MessageBoxButtons.OK ? MessageBoxButton.OK : MessageBoxButton.OKCancel);
            return answer == MessageBoxResult.OK ? DialogResult.OK : DialogResult.Cancel;
        }
    }
}

namespace Pelreria.Base.UI.Controls
{
    public class PageTransitionControl : ContentControl
    {
    }
}
