/*
 * Wraps the standard edit-cut command. The base class forwards calls to it but disables the
 * command while a robot object is selected.
 */
using System;

namespace Zallevia.Robotics.Robot.CustomizedCommands
{
    [_3S.ElreVia.Core.Components.TypeGuidAttribute("{120EDB02-4B7D-41E7-B9CD-6F30C12812DF}")]
    public class CustomizedCutCommand : CustomizedRobotCommandBase
    {
        public override Guid OriginalCommandGuid { get; } = Common.GUID_EDITCUT;
    }
}
