/*
 * The context a pipe command (ISimpleAnonPipeIPCCommand) executes in.
 */
namespace _3S.ElreVia.Utilities
{
    public abstract class SimpleAnonPipeIPCExecutionContextBase
    {
    }
}
