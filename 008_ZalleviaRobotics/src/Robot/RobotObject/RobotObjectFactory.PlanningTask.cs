namespace Zallevia.Robotics.Robot.RobotObject
{
    using System;

    using _3S.ElreVia.Core.Objects;
    using _3S.ElreVia.TaskConfig;

    using Zallevia.Robotics.Helper;

    public partial class RobotObjectFactory
    {
        /// <summary>
        /// Creates the SoftMotion planning task in the task configuration of the robot's application (unless it exists)
        /// and makes it the robot's planning task.
        /// </summary>
        private void CreateAndAddSoftmotionPlanningTask(int projectHandle, Guid robotObjectGuid)
        {
            IMetaObjectStub applicationObjectStub = ElreViaHelper.GetParentApplication(projectHandle, robotObjectGuid);
            ITaskConfigObject6 taskConfigObject = ElreViaHelper.GetOrCreateTaskConfigObject(projectHandle, applicationObjectStub.ObjectGuid);

            if (taskConfigObject == null)
            {
                return;
            }

            GetOrCreateTaskObject(projectHandle, taskConfigObject, SM_PLANNING_TASK_NAME);

            ElreViaHelper.ModifyObject<IRobotObject>(
                projectHandle,
                robotObjectGuid,
                robotObjectToModify =>
                {
                    robotObjectToModify.Tasks = robotObjectToModify.CreateTasksObject(SM_PLANNING_TASK_NAME);
                    return robotObjectToModify.MetaObject;
                }
            );
        }
    }
}
