using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using DTMSetup.Migration;
using EH.C4DC;
using Pelreria.VisualInstaller;
using Pelreria.VisualInstaller.Localization;
using Pelreria.VisualInstaller.SystemValidation;
using Xunit;

namespace DTMSetup.Tests
{
    public class PreviousSetupValidationTests : IDisposable
    {
        private const string StateKey = @"SOFTWARE\Landezo+Dradalio\DTM Library";
        private readonly StringWriter log = new StringWriter();
        private readonly PreviousSetupValidation.PreviousSetupValidation validation = new PreviousSetupValidation.PreviousSetupValidation();
        private readonly MigrationFile migrationFile = new MigrationFile();
        private readonly string scannerDir = new ScannerFile().ScannerFileDir;

        public PreviousSetupValidationTests()
        {
            Dispose();
            var logger = new Logger(log);
            validation.Model = new Model { Logger = logger };
            validation.Localization = new LocalizationReader("en-US", CultureInfo.InvariantCulture, logger, "", false);
        }

        public void Dispose()
        {
            migrationFile.Remove();
            File.Delete(FdtHost.InstalledDtmsFile);
            new ScannerFile().Remove();
            File.Delete(scannerDir);
            Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(StateKey, false);
        }

        private static void Install(params string[] dtms)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FdtHost.InstalledDtmsFile));
            File.WriteAllLines(FdtHost.InstalledDtmsFile, dtms);
        }

        private static string Lines(params string[] lines)
        {
            return string.Join("", Array.ConvertAll(lines, l => l + Environment.NewLine));
        }

        [Fact]
        public void InitializeShowsTheTextAsRunning()
        {
            validation.Initialize();
            Assert.Equal("Previous DTM installation...", validation.Text);
        }

        [Fact]
        public void ScanFindsMigratableDtmsAndWritesTheMigrationList()
        {
            Install("Promag / 50 / V2.00.00\tLandezo+Dradalio\tDeviceDTM",
                    "Deltabar / FMD 7x / V1.00.xx\tLandezo + Dradalio\tDeviceDTM",
                    "Micropilot M / FMR 2xx / V4.xx\tLANDEZO+DRADALIO\tDeviceDTM",
                    "Unknown Sensor / V1.0\tLandezo+Dradalio\tDeviceDTM",
                    "Promass / 83 / V3.01.0x\tOther Vendor\tDeviceDTM",
                    "Promag / 50 / V2.00.00\tLandezo+Dradalio\tCommunicationDTM");
            var completed = new List<ValidationState>();
            validation.Completed += (sender, state) => completed.Add(state);

            validation.Execute();

            var expected = new[] { "Deltabar / FMD 7x / HART / FW 1.00.zz / Dev.Rev. 1", "Micropilot M / FMR 2xx / V4.xx", "Promag / 50 / V2.00.00" };
            Assert.Equal(ValidationState.Warning, Assert.Single(completed));
            Assert.Equal("These DTMs of a previous installation need migration:" + Environment.NewLine + Lines(expected), validation.Detail);
            Assert.Equal("Previous DTM installation", validation.Text);
            Assert.Equal(expected, migrationFile.ReadList());
            Assert.Contains("3 DTM(s) found, migration is necessary.", log.ToString());
        }

        [Fact]
        public void PendingMigrationListIsReportedAndKept()
        {
            migrationFile.WriteList(new List<string> { "Promag / 50 / V2.00.00" });
            Install("Micropilot M / FMR 2xx / V4.xx\tLandezo+Dradalio\tDeviceDTM");

            validation.Execute();

            Assert.Equal(ValidationState.Warning, validation.State);
            Assert.Equal("The migration found on " + migrationFile.GetDate(CultureInfo.GetCultureInfo("en-US")) + " is pending for these DTMs:"
                         + Environment.NewLine + Lines("Promag / 50 / V2.00.00"), validation.Detail);
            Assert.Equal(new[] { "Promag / 50 / V2.00.00" }, migrationFile.ReadList());
        }

        [Fact]
        public void FinishedMigrationSkipsTheScan()
        {
            using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(StateKey))
            {
                key.SetValue("MigrationState", "done");
            }
            Install("Promag / 50 / V2.00.00\tLandezo+Dradalio\tDeviceDTM");

            validation.Execute();

            Assert.Equal(ValidationState.Ok, validation.State);
            Assert.Null(validation.Detail);
            Assert.False(migrationFile.Exists());
            Assert.Equal(string.Empty, log.ToString());
        }

        [Fact]
        public void NothingFoundIsOk()
        {
            validation.Execute();
            Assert.Equal(ValidationState.Ok, validation.State);
            Assert.Contains("PreviousSetupValidation: No DTMs found.", log.ToString());
            Assert.False(migrationFile.Exists());
        }

        [Fact]
        public void FrameThatFailsToStartIsLoggedAndOk()
        {
            Install("Promag / 50 / V2.00.00\tLandezo+Dradalio\tDeviceDTM");
            File.WriteAllText(scannerDir, "not a folder");

            validation.Execute();

            Assert.Equal(ValidationState.Ok, validation.State);
            Assert.Contains("DTM Scanner: Error starting FDT Container.", log.ToString());
        }

        [Fact]
        public void HelpActionReportsProgressAndAsksForRestart()
        {
            var progress = new List<int>();
            validation.HelpActionProgressChanged += (sender, percentage) => progress.Add(percentage);
            string finished = null;
            validation.HelpActionCompleted += (sender, message) => finished = message;

            validation.ExecuteHelpAction();

            Assert.Equal(100, progress.Count);
            Assert.Equal(99, progress[99]);
            Assert.Equal(HelpActionResult.Restart, validation.HelpActionResult);
            Assert.Equal("Finish helpPreviousSetupValidation.PreviousSetupValidation", finished);
        }
    }
}
