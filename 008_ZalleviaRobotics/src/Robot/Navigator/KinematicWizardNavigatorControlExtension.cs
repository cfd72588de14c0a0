/*
 * A navigator control extension whose filter callback returns false only for a meta object named
 * RobotWizard.DummyRobotObjectName and true for every other. It supplies no rendering callback.
 */
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.NavigatorControl;
using Zallevia.Robotics.Robot.RobotObject;

namespace Zallevia.Robotics.Robot.Navigator
{
    [TypeGuid("{EC1F7A9D-63F9-4A7A-B6AA-CF0CF6F0BCA2}")]
    public class KinematicWizardNavigatorControlExtension : INavigatorControlExtension
    {
        public NavigatorControlFilterCallback GetAdditionalFilterCallback(INavigatorControl control)
            => new NavigatorControlFilterCallback(FilterCallback);

        /// <summary>
        /// string.Equals here is an ordinal, case-sensitive comparison of the meta object's name.
        /// </summary>
        private bool FilterCallback(
            INavigatorControl control,
            IMetaObjectStub metaObject,
            object o) => !metaObject.Name.Equals(RobotWizard.DummyRobotObjectName);

        public NavigatorRenderingCallback GetAdditionalRenderingCallback(INavigatorControl control)
        {
            return null;
        }
    }
}
