// Stand-in for the installer host's localization (Pelreria.VisualInstaller.Localization). Each plug-in
// ships its strings as Localization/<name>.<language>.txt beside the host, a line "Name=Value" each
// (\n in a value is a line break).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Pelreria.VisualInstaller.Localization
{
    public class LocalizationReader
    {
        private readonly Dictionary<string, string> strings = new Dictionary<string, string>();
        private readonly Logger logger;
        private readonly bool logMissingStrings;

        public CultureInfo Culture { get; private set; }

        /// <summary>
        /// The culture of the system before a language was chosen
        /// </summary>
        public CultureInfo DefaultSystemCulture { get; private set; }

        /// <param name="folder">folder of the string files; empty: Localization beside the host</param>
        public LocalizationReader(string cultureName, CultureInfo defaultSystemCulture, Logger logger, string folder, bool logMissingStrings)
        {
            Culture = new CultureInfo(cultureName);
            DefaultSystemCulture = defaultSystemCulture;
            this.logger = logger;
            this.logMissingStrings = logMissingStrings;
            if (String.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Localization");
            }
            foreach (var file in Directory.GetFiles(folder, "*." + Culture.TwoLetterISOLanguageName + ".txt"))
            {
                foreach (var line in File.ReadAllLines(file))
                {
                    int separator = line.IndexOf('=');
                    if (separator > 0)
                    {
                        strings[line.Substring(0, separator)] = line.Substring(separator + 1).Replace("\\n", Environment.NewLine);
                    }
                }
            }
        }

        /// <summary>
        /// The string of that name; the name itself where the language lacks it
        /// </summary>
        public string GetString(string name)
        {
            string value;
            if (strings.TryGetValue(name, out value))
            {
                return value;
            }
            if (logMissingStrings)
            {
                logger.Log("Localization: no string '" + name + "' in " + Culture.Name);
            }
            return name;
        }
    }
}
