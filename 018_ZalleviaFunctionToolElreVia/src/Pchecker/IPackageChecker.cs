using System;
using System.Collections.Generic;

namespace Zallevia.FunctionTool.ElreVia.Pchecker
{
    /// <summary>
    /// Checks that the packages an ELREVIA installation needs are installed.
    /// </summary>
    public interface IPackageChecker : IDisposable
    {
        /// <summary>
        /// Triggers the package checking.
        /// </summary>
        /// <param name="missingPackages">Return list of missing packages</param>
        /// <returns>True if no package is missing.</returns>
        bool Check(out List<string> missingPackages);
    }
}
