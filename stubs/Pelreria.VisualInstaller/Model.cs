// Stand-in for the installer host's model and log (Pelreria.VisualInstaller).
using System.IO;
using System.Windows.Media;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Pelreria.Base.UI;

namespace Pelreria.VisualInstaller
{
    public class Model
    {
        // The colours are kept as objects, so that the model loads where WPF does not run.
        private object accentColor;
        private object accentContrastColor;

        public Logger Logger { get; set; }
        public BootstrapperApplication Bootstrapper { get; set; }
        public Theme Theme { get; set; }
        public ThemeBase ThemeBase { get; set; }

        public Color? AccentColor
        {
            get { return (Color?)accentColor; }
            set { accentColor = value; }
        }

        public Color? AccentContrastColor
        {
            get { return (Color?)accentContrastColor; }
            set { accentContrastColor = value; }
        }
    }

    /// <summary>
    /// Writes the host's log, a line an entry
    /// </summary>
    public class Logger
    {
        private readonly TextWriter writer;

        public Logger(TextWriter writer)
        {
            this.writer = writer;
        }

        public void Log(string message)
        {
            writer.WriteLine(message);
        }
    }
}
