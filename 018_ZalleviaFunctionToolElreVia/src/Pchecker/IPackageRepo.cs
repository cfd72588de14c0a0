using System.Collections.Generic;

namespace Zallevia.FunctionTool.ElreVia.Pchecker
{
    /// <summary>
    /// Source of the packages installed in ELREVIA.
    /// </summary>
    public interface IPackageRepo
    {
        IEnumerable<PackageInstallationInfo> LoadInstalledPackages();
    }
}
