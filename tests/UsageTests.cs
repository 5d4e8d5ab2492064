/*
 * Starts the built tool under mono with the wrong number of arguments and checks that it prints
 * its usage and still exits 0.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace AssemblyManagerConsole.Tests
{
    public class UsageTests
    {
        [Theory]
        [InlineData("")]
        [InlineData("/version:11.3.0.30 /action:install /framework:45")]
        public void WithoutFourOrFiveArgumentsPrintsTheUsage(string args)
        {
            string exe = Path.Combine(Tool.BuildFolder, "AssemblyManagerConsole.exe");

            // Splitting with RemoveEmptyEntries turns "" into no arguments at all. The second case
            // gives only three.
            var result = Tool.Run("mono", new[] { exe }.Concat(args.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).ToArray());

            Assert.Equal(0, result.Item1);
            Assert.StartsWith("Invalid arguments", result.Item2);
            Assert.Contains("Usage: AssemblyManagerConsole.exe", result.Item2);
            Assert.Contains("/action:install or /action:remove or /action:removeall", result.Item2);
        }
    }
}
