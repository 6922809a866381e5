namespace DTMSetup.Registry
{
    public class RegistryHelper
    {
        private const string MigrationStateKey = @"SOFTWARE\Landezo+Dradalio\DTM Library";
        private const string MigrationStateValue = "MigrationState";

        /// <summary>
        /// Migration state of the DTM library; null when it was never set
        /// </summary>
        public static string GetRegistryMigrationState()
        {
            using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(MigrationStateKey))
            {
                return key == null ? null : key.GetValue(MigrationStateValue) as string;
            }
        }
    }
}
