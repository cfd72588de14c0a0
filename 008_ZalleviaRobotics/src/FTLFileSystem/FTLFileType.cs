using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;

namespace Zallevia.Robotics.FTLFileSystem
{
    /// <summary>
    /// Supported FTL file types.
    /// </summary>
    public enum FTLFileType
    {
        /// <summary>
        /// Unknown or not supported file type.
        /// </summary>
        Unknown,

        /// <summary>
        /// contains "PROJECTVARIABLES"
        /// </summary>
        ProjectVariables,

        /// <summary>
        /// contains "PROGRAMMVARIABLEN"
        /// </summary>
        ProgramVariables,

        /// <summary>
        /// may contain "DEFINITION" or "USERPARAMETER" but is not is not the project or program variables file
        /// </summary>
        ProgramCode,
    }
}
