/*
 * Runs the setup from the command line: a system validation whose outcome is only printed, then
 * one installation pass through BOinterface between a source and a target container. The container
 * is opened, its feature tree is built with the initial actions, and those choices are written
 * into the list and handed to the container. The list is then read back for an overview, and the
 * install runs with a callback that prints each progress notification. The exit code is 2 for
 * wrong usage, 1 when the container can't be opened or the install fails, and 0 on success.
 */
using System;
using System.Globalization;
using DTMSetup.BoHelper.XML.Features;
using DTMSetup.BoHelper.XML.Status;
using DTMSetup.Ui.Data;
using DTMSetup.Ui.IndividualPages.ViewModels;
using MenuButton.Controls;
using Pelreria.VisualInstaller;
using Pelreria.VisualInstaller.Localization;

namespace DTMSetup.Example
{
    /// <summary>
    /// Does the installer host's part, which can't run here: the system validation, then an
    /// installation from a DTM library container.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Exactly three arguments, in the order source container, target container,
            // identifier; any other count prints the usage and exits with 2 before anything is
            // opened.
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: DTMSetup.Example.exe <source container> <target container> <identifier>");
                return 2;
            }

            var model = new Model { Logger = new Logger(Console.Out) };
            var validation = new PreviousSetupValidation.PreviousSetupValidation
            {
                Model = model,
                Localization = new LocalizationReader("en-US", CultureInfo.CurrentCulture, model.Logger, "", false)
            };
            // Model and Localization are set in the initializer, before Initialize and Execute
            // run; State, Text and Detail are read only after Execute, and whatever they say, the
            // run goes on to the container.
            validation.Initialize();
            validation.Execute();
            Console.WriteLine("System validation: {0}: {1}", validation.State, validation.Text);
            if (!String.IsNullOrEmpty(validation.Detail))
            {
                Console.WriteLine(validation.Detail);
            }

            var bo = new BOinterface();
            bo.InitialiseBOInterfaceLogger();
            try
            {
                // The current culture's LCID goes to the container; any exception here prints only
                // its message and ends with 1, so no feature is read or installed.
                bo.InitialiseContainer(args[0], args[1], args[2], CultureInfo.CurrentCulture.LCID);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }

            Console.WriteLine("Features by measuring:");
            // true as on the page's first build, so each feature gets its initial action;
            // measuring groups are on top and protocols below them.
            var features = bo.GetProductsFromBO(FeatureListGrouping.Measuring.ToString(), FeatureListGrouping.Protocol.ToString(), true);
            Print(features, "  ");
            // Same order as the page's StoreFeatureList(true): the choices go into the list before
            // its XmlString is handed to the container, and GetFeatureList below reads that list
            // back for the overview.
            bo.SetProductsInBO(features);
            bo.SetFeatureList(bo.XmlString);

            Console.WriteLine("Overview:");
            foreach (Feature feature in bo.GetProductsFromBO(bo.GetFeatureList()))
            {
                Console.WriteLine("  {0} {1}: {2:0.00} MB", feature.InstallAction, feature.ProductName, feature.Size);
            }
            Console.WriteLine("Base components: {0:0.00} MB", bo.GetBaseComponentSizeFromBO());

            // The callback gets each notification as XML and prints its Progress right-aligned in
            // three characters, so 5 shows as "  5%".
            SetupStatus status = bo.InstallFeatureList(xml =>
            {
                var notification = NotificationSerializer.Deserialize(xml);
                Console.WriteLine("  {0,3}% {1}", notification.Progress, notification.Message);
            });
            Console.WriteLine("Install: {0}{1}", status.Classification,
                              status.InnerException == null ? "" : ": " + status.InnerException.Message);
            // Each CRLF in the last log entry becomes a newline plus two spaces, so the entry's
            // further lines are indented; "a\r\nb" prints as "Log:a" and then "  b".
            Console.WriteLine("Log:" + bo.GetLastLogEntry().Replace("\r\n", Environment.NewLine + "  "));
            bo.ReleaseContainer();
            return status.Classification == SetupStatusClassification.Success ? 0 : 1;
        }

        /// <summary>
        /// Prints the tree depth-first, adding two spaces of indent per level. A group shows only
        /// its name; any other feature shows both versions and its action, with "-" where the
        /// installed version is an empty string. Children are printed after their node for every
        /// feature, whether it is a group or not.
        /// </summary>
        private static void Print(FeatureCollection features, string indent)
        {
            foreach (Feature feature in features)
            {
                if (feature.IsGroup)
                {
                    Console.WriteLine(indent + feature.ProductName);
                }
                else
                {
                    Console.WriteLine("{0}{1} (installed {2}, available {3}): {4}", indent, feature.ProductName,
                                      feature.InstalledVersion == "" ? "-" : feature.InstalledVersion, feature.AvailableVersion, feature.InstallAction);
                }
                Print(feature.Children, indent + "  ");
            }
        }
    }
}
