using _3S.ElreVia;
using _3S.ElreVia.CombinedAxesCollection;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.LibraryManager.Project;
using _3S.ElreVia.POUObject;
using Zallevia.Robotics.Ftl.DataModel;
using Zallevia.Robotics.Ftl.DataModel.Extensions;
using Zallevia.Robotics.Layout.FactoryModel.Extensions;
using Zallevia.Robotics.Robot.RobotObjectHandle;

namespace Zallevia.Robotics.Robot
{
}
