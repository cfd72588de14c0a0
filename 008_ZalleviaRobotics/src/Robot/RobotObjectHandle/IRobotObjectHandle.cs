using System;
using _3S.ElreVia.Core.Objects;

namespace Zallevia.Robotics.Robot.RobotObjectHandle
{
    public interface IRobotObjectHandle : IObject2
    {
        /// <summary>
        /// Gets the guid of the <see cref="IRobotObject"/> that the handle is pointing to.
        /// </summary>
        Guid LinkedRobotObjectGuid { get; }

        /// <summary>
        ///  Gets the <see cref="IRobotObject"/> that the handle is pointing to.
        /// </summary>
        IRobotObject LinkedRobotObject { get; }

        /// <summary>
        ///  sets the <see cref="IRobotObject"/> and updates <paramref name="guid"/> that the handle is pointing to.
        /// </summary>
        void SetLinkedRobotObject(Guid guid, IRobotObject robotObject);
    }
}
