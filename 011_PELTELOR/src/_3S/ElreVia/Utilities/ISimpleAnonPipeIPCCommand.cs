/*
 * A pipe command that executes with a BinaryWriter and an execution context.
 */
using System.IO;

namespace _3S.ElreVia.Utilities
{
    public interface ISimpleAnonPipeIPCCommand
    {
        void Execute(BinaryWriter writer, SimpleAnonPipeIPCExecutionContextBase executionContext);
    }
}
