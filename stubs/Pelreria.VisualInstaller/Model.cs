// Stand-in for the installer host's model and log (Pelreria.VisualInstaller).
using System.IO;

namespace Pelreria.VisualInstaller
{
    public class Model
    {
        public Logger Logger { get; set; }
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
