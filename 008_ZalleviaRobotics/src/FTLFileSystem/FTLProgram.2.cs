using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;

namespace Zallevia.Robotics.FTLFileSystem
{
}
