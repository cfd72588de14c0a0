using System.Xml.Serialization;
using _3S.ElreVia.Projects;
using Zallevia.Robotics.Ftl.DataModel.Extensions;
using Zallevia.Robotics.Layout.FactoryModel.Extensions;
using Zallevia.Robotics.Robot.RobotObjectHandle;

namespace Zallevia.Robotics.Robot
{
}
