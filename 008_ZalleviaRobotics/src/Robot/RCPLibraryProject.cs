using System.Xml.Serialization;
using Zallevia.Robotics.Robot.RobotObjectHandle;

namespace Zallevia.Robotics.Robot
{
}
