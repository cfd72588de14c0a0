/*
 * The folder under a robot handle that holds the robot's FTL projects; one per robot.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using System;

namespace Zallevia.Robotics.FTLProjectsContainer
{
    [TypeGuid("{C4B2A6E9-7F31-4D8C-8E2A-5B9D0F1C3E47}")]
    [StorageVersion("1.0.0.0")]
    public class FTLProjectsContainerObject : GenericObjectBase, IFTLProjectContainerObject
    {
        public static readonly string DefaultName = "FTLProjects";

        public override bool CanRename => false;

        protected override bool IsValidParent(IObject parentObject)
        {
            return AcceptsParent(parentObject);
        }

        protected override bool IsValidChild(Type childObjectType)
        {
            return typeof(IFTLProjectObject).IsAssignableFrom(childObjectType);
        }

        public static bool AcceptsParent(IObject parentObject)
        {
            return parentObject is Robot.RobotObjectHandle.IRobotObjectHandle;
        }
    }
}
