/*
 * Points Mono's registry at a fresh temporary folder, writes there the .NET setup values that
 * Framework reads under LocalMachine, and checks each detection flag as values are added. The
 * static constructor has to set MONO_REGISTRY_PATH before anything in the process touches the
 * registry. Dispose removes the keys and then the folder.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Syncfusion.Install.Utils;
using Xunit;

namespace AssemblyManagerConsole.Tests
{
    public class FrameworkTests : IDisposable
    {
        const string Setup = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\";

        /// <summary>
        /// A new Guid for each test process keeps separate runs from sharing registry values.
        /// </summary>
        static readonly string registry = Path.Combine(Path.GetTempPath(), "amc-registry-" + Guid.NewGuid().ToString("N"));

        static FrameworkTests()
        {
            // Mono reads its registry folder once, at the first use of the registry in this process.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
        }

        public void Dispose()
        {
            // Passing false keeps Dispose from throwing when the subtree is not there.
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Microsoft", false);
            Directory.Delete(registry, true);
        }

        static void SetupValue(string version, string name, int value)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Setup + version))
            {
                key.SetValue(name, value);
            }
        }

        [Fact]
        public void DetectsEachFrameworkFromItsSetupValues()
        {
            // No setup keys exist yet, so every SetupValue read returns 0 and all four flags are
            // false.
            Assert.False(Framework.IsFrameworkInstalled);

            // The v3.5 key exists but holds Install 0, and only a value of exactly 1 counts.
            SetupValue("v3.5", "Install", 0);
            SetupValue("v2.0.50727", "Install", 1);
            Assert.True(Framework.IsFramework20Installed);
            Assert.False(Framework.IsFramework35Installed);
            Assert.True(Framework.IsFrameworkInstalled);

            SetupValue(@"v4\Full", "Install", 1);
            // 378388 is one below the 4.5 threshold, so 4.0 is detected while 4.5 is not.
            SetupValue(@"v4\Full", "Release", 378388);
            Assert.True(Framework.IsFramework40Installed);
            Assert.False(Framework.IsFramework45Installed);

            SetupValue(@"v4\Full", "Release", 378389);
            Assert.True(Framework.IsFramework45Installed);
            // The values went into the temporary folder, not into Mono's default registry.
            Assert.True(Directory.Exists(Path.Combine(registry, "LocalMachine")));
        }
    }
}
