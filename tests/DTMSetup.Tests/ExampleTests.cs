using System;
using System.IO;
using Xunit;

namespace DTMSetup.Tests
{
    public class ExampleTests
    {
        private static int Run(string identifier, string target, out string output)
        {
            var writer = new StringWriter();
            TextWriter stdout = Console.Out, stderr = Console.Error;
            Console.SetOut(writer);
            Console.SetError(writer);
            try
            {
                return Example.Program.Main(new[] { BoHelperTests.Sample, target, identifier });
            }
            finally
            {
                Console.SetOut(stdout);
                Console.SetError(stderr);
                output = writer.ToString();
            }
        }

        [Fact]
        public void InstallsTheSampleContainerAndReadsItBackOnTheNextRun()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string target = Path.Combine(folder, "Library.dtmlib");
            string output;
            try
            {
                Assert.Equal(0, Run(BoHelperTests.Identifier, target, out output));
                Assert.Contains("System validation: Ok", output);
                Assert.Contains("Install Promag 50 / HART: 58.00 MB", output);
                Assert.Contains("Base components: 25.00 MB", output);
                Assert.Contains("100% Installing Micropilot M / PA 4.0.0.0", output);
                Assert.Contains("Install: Success", output);

                Assert.Equal(0, Run(BoHelperTests.Identifier, target, out output));
                Assert.Contains("Promag 50 / HART (installed 2.2.0.0, available 2.2.0.0): Unchanged", output);

                Assert.Equal(1, Run("DTMLibrary.Other", target, out output));
                Assert.Contains("Container mismatch", output);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
