using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using DTMSetup.Migration;
using Xunit;

namespace DTMSetup.Tests
{
    public class MigrationTests
    {
        [Fact]
        public void MigrationListFileIsWrittenReadDatedAndRemoved()
        {
            var file = new MigrationFile();
            file.Remove();
            Assert.True(file.WriteList(new List<string> { "Promag / 50 / V2.00.00", "Promass / 83 / V3.01.0x" }));
            Assert.True(file.Exists());
            Assert.Equal(new[] { "Promag / 50 / V2.00.00", "Promass / 83 / V3.01.0x" }, file.ReadList());
            Assert.Contains(DateTime.Now.Year.ToString(), file.GetDate(CultureInfo.InvariantCulture));
            file.GrantAccessRights();

            file.Remove();
            Assert.False(file.Exists());
            Assert.Equal(string.Empty, file.GetDate(CultureInfo.InvariantCulture));
            Assert.Throws<FileNotFoundException>(() => file.ReadList());
        }

        [Fact]
        public void ScannerFolderExistsUntilRemoved()
        {
            var scanner = new ScannerFile();
            Directory.CreateDirectory(Path.Combine(scanner.ScannerFileDir, "Cache"));
            File.WriteAllText(Path.Combine(scanner.ScannerFileDir, "Cache", "catalog.txt"), "x");
            Assert.True(scanner.Exists());
            scanner.GrantAccessRights();
            scanner.Remove();
            Assert.False(scanner.Exists());
        }
    }
}
