using System;

namespace Zallevia.FunctionTool.ElreViaService.Commands
{
    /// <summary>
    /// Factory Class for special ElreVia commands.
    /// </summary>
    /// <remarks>
    /// You can create a ElreVia commands by calling the <see cref="StandardCommand.StandardCommand(_3S.ElreVia.Core.Commands.IStandardCommand)"/> constructor.<br />
    /// But then you need to know/find out the guid and all necessary parameters such as specific <code>args</code>.<br />
    /// The guids are not documented just as the necessary arguments. We used in the past the EventTracer of ElreVia to find out the necessary parameters by calling
    /// via the standard mechanism such parameters. <br />
    /// To clearer demonstrate what we expect from the ElreVia API we use this factory class where we do these research and document the guid and  specific <code>args</code> parameters.
    /// </remarks>
    internal static class CustomCommands
    {
        /// <summary>
        /// The internal ElreVia command for saving a project
        /// </summary>
        internal static CustomCommand SaveCommand => new CustomCommand(Guid.Parse("{0D123DA1-4B16-4BF0-979D-F063FAA6FD5D}"));

        /// <summary>
        /// The internal ElreVia command for saving a project under a specified name and location
        /// </summary>
        internal static CustomCommand SaveAsCommand => new CustomCommand(Guid.Parse("{329BB0F1-945D-4A88-A5E8-D40DC197E931}"));

        /// <summary>
        /// The internal ElreVia command for creating a new project
        /// </summary>
        internal static CustomCommand NewProjectCommand => new CustomCommand(Guid.Parse("{39225C49-7FAF-4F10-AFC4-8E03856AF878}"));

        /// <summary>
        /// The internal ElreVia command for opening an existing project
        /// </summary>
        internal static CustomCommand OpenProjectCommand => new CustomCommand(Guid.Parse("{4279D07C-C05D-4C08-A257-758D82243FC2}"));

        /// <summary>
        /// The internal ElreVia command for indicating that a user has aborted opening of an existing project
        /// </summary>
        internal static CustomCommand UserCanceledOpenProjectCommand => new CustomCommand(Guid.Parse("{215FB6D2-E781-4E19-AA63-21231543B21C}"));

        /// <summary>
        /// The internal ElreVia command for indicating that the existing project is encrypted but password provided wrong
        /// </summary>
        internal static CustomCommand IncorrectPasswordEncryptedProjectCommand => new CustomCommand(Guid.Parse("{A9D30C96-A9B5-4CF0-AD40-8045C8921B2D}"));               
    }
}
