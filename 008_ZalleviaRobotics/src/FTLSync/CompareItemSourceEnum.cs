/*
 * Tells whether a compared item came from the local or the remote side.
 */
using System.Runtime.CompilerServices;
using Zallevia.Robotics.FTLSync.Model;

namespace Zallevia.Robotics.FTLSync
{
    public enum CompareItemSourceEnum
    {
        Local,
        Remote,
    }
}
