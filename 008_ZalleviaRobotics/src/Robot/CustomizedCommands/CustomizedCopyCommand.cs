/*
 * Wraps the standard edit-copy command. The base class forwards calls to it but disables the
 * command while a robot object is selected.
 */
using System;

namespace Zallevia.Robotics.Robot.CustomizedCommands
{
    [_3S.ElreVia.Core.Components.TypeGuidAttribute("{640BF910-E5F5-43C5-9514-8C27D7857DFB}")]
    public class CustomizedCopyCommand : CustomizedRobotCommandBase
    {
        public override Guid OriginalCommandGuid { get; } = Common.GUID_EDITCOPY;
    }
}
