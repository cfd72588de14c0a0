using System;
using System.CodeDom;

namespace Zallevia.FunctionTool.ElreVia.Pchecker
{
    /// <summary>
    /// Opens the proper version of package checker by application version.
    /// </summary>
    public class PackageCheckerFactory
    {
        /// <summary>
        /// Create a package checker instance by corresponded version
        /// </summary>
        /// <param name="version"> ELREVIA version</param>
        /// <param name="args"> packages installation info</param>
        /// <returns><see cref="IPackageChecker"/> object</returns>
        public static IPackageChecker CreateInstance(Version version, params object[] args)
        {
            if (args.Length > 1)
            {
                if (args[1] is string s && s == "plug-ins")
                {
                    return new PackageCheckerPlugIns(args);
                }
            }

            return version >= Version.Parse("3.5.18.0") 
                ? (IPackageChecker)new PackageCheckerSP18(args) 
                : new DefaultPackageChecker();
        }


        /// <summary>
        /// Dummy <see cref="IPackageChecker"/> implementation instance.
        /// </summary>
        private class DefaultPackageChecker : IPackageChecker
        {
            public bool Check(out System.Collections.Generic.List<string> missingPackages)
            {
                missingPackages = new System.Collections.Generic.List<string>();
                return true;
            }

            public void Dispose()
            {
            }
        }
    }
}
