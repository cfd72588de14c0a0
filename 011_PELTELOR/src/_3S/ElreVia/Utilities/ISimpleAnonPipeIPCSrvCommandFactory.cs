/*
 * Builds a pipe command chosen by a numeric tag and the reader's data.
 */
using System.IO;

namespace _3S.ElreVia.Utilities
{
    public interface ISimpleAnonPipeIPCSrvCommandFactory
    {
        ISimpleAnonPipeIPCCommand CreateCommand(uint tag, BinaryReader reader);
    }
}
