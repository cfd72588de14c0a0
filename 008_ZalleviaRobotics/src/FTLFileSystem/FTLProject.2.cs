using _3S.ElreVia.Core;
using Zallevia.Robotics.FTLFileSystem;

namespace Zallevia.Robotics.FTLFileSystem
{
}
