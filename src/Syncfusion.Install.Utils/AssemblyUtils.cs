using System;

namespace Syncfusion.Install.Utils
{
    /// <summary>
    /// Builds the versions and the names that the GAC knows the Syncfusion assemblies by.
    /// </summary>
    public static class AssemblyUtils
    {
        /// <summary>
        /// Gets the version that the assemblies built for a framework carry: the framework's digits follow major.minor.
        /// </summary>
        /// <param name="framework">Framework (20, 35, 40 or 45)</param>
        /// <param name="version">Essential Studio version, e.g. 11.3.0.30</param>
        /// <returns>The assembly version, e.g. 11.345.0.30</returns>
        public static string FrameworkAssemblyVersion(string framework, string version)
        {
            return version.Insert(version.IndexOf('.', version.IndexOf('.') + 1), framework);
        }

        /// <summary>
        /// Gets the full name of a neutral assembly, as gacutil /u takes it.
        /// </summary>
        /// <param name="name">Name of the assembly</param>
        /// <param name="version">Version of the assembly</param>
        public static string GetFullySpecifiedAssemblyName(string name, string version)
        {
            return GetFullySpecifiedAssemblyName(name, version, false);
        }

        /// <summary>
        /// Gets the full name of an assembly, as gacutil /u takes it.
        /// </summary>
        /// <param name="name">Name of the assembly</param>
        /// <param name="version">Version of the assembly</param>
        /// <param name="anyCulture">Leaves the culture out, so that the satellite assemblies of every culture match.</param>
        public static string GetFullySpecifiedAssemblyName(string name, string version, bool anyCulture)
        {
            string culture = anyCulture ? string.Empty : " Culture=neutral,";
            byte[] token = typeof(AssemblyUtils).Assembly.GetName().GetPublicKeyToken();
            return name + ", Version=" + version + "," + culture + " PublicKeyToken=" + BitConverter.ToString(token).Replace("-", string.Empty).ToLower() + ", processorArchitecture=MSIL";
        }
    }
}
