/*
 * Checks the two helpers that build GAC versions and full assembly names: the framework digits are
 * put in after major.minor, and the full name is built with or without the culture. The token in
 * the full name comes from the assembly that holds AssemblyUtils, which is why the expected names
 * carry the program's token.
 */
using Syncfusion.Install.Utils;
using Xunit;

namespace AssemblyManagerConsole.Tests
{
    public class AssemblyUtilsTests
    {
        // The public key token of src/AssemblyManagerConsole.snk, the key that the program is signed with (sn -tp).
        const string ProgramToken = "178f27d07145835d";

        [Fact]
        public void FrameworkDigitsFollowMajorAndMinor()
        {
            string version = AssemblyUtils.FrameworkAssemblyVersion("45", "11.3.0.30");

            Assert.Equal("11.345.0.30", version);
            // AssemblyManager.Remove takes the digits back out for InstallInfoLibrary.
            Assert.Equal("11.3.0.30", version.Remove(4, 2));
            Assert.Equal("9.440.0.62", AssemblyUtils.FrameworkAssemblyVersion("40", "9.4.0.62"));
        }

        [Fact]
        public void FullNameCarriesTheProgramsToken()
        {
            Assert.Equal("Syncfusion.Core, Version=11.345.0.30, Culture=neutral, PublicKeyToken=" + ProgramToken + ", processorArchitecture=MSIL",
                AssemblyUtils.GetFullySpecifiedAssemblyName("Syncfusion.Core", "11.345.0.30"));
        }

        [Fact]
        public void ResourceNameLeavesTheCultureOut()
        {
            // With anyCulture true the culture part is empty, so "Version=...," runs straight into
            // " PublicKeyToken".
            Assert.Equal("Syncfusion.Tools.Windows.resources, Version=11.345.0.30, PublicKeyToken=" + ProgramToken + ", processorArchitecture=MSIL",
                AssemblyUtils.GetFullySpecifiedAssemblyName("Syncfusion.Tools.Windows.resources", "11.345.0.30", true));
        }
    }
}
