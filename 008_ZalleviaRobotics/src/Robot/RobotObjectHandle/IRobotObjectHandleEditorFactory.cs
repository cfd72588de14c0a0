using _3S.ElreVia.Core.Views;

namespace Zallevia.Robotics.Robot.RobotObjectHandle
{
    /// <summary>
    /// Editor factory of the robot handles.
    /// </summary>
    public interface IRobotObjectHandleEditorFactory : IModelessEditorViewFactory
    {
    }
}
