/*
 * Wraps the standard edit-paste command. The base class forwards calls to it but disables the
 * command while a robot object is selected.
 */
using System;

namespace Zallevia.Robotics.Robot.CustomizedCommands
{
    [_3S.ElreVia.Core.Components.TypeGuidAttribute("{8193879A-A6EC-46B0-A3A2-30A1F6D60194}")]
    public class CustomizedPasteCommand : CustomizedRobotCommandBase
    {
        public override Guid OriginalCommandGuid { get; } = Common.GUID_EDITPASTE;
    }
}
