/*
 * Declares the delete and write operations for FTL projects, FTL files and FTL programs. Each
 * operation takes the handle of the project to act on and a cancellation token, and returns its
 * success as a bool.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Zallevia.Robotics.FTLSync.Interface
{
    using Zallevia.Robotics.FTLFileSystem;

    public interface IFTLSyncService
    {
        Task<bool> DeleteFTLProjectAsync(int projectHandle, FTLProject project, CancellationToken ct = default);

        Task<bool> DeleteFTLFileAsync(int projectHandle, FTLFile variablesFile, CancellationToken ct = default);

        Task<bool> DeleteFTLProgramAsync(int projectHandle, FTLProgram program, CancellationToken ct = default);

        Task<bool> WriteFTLProjectAsync(int projectHandle, FTLProject project, bool includeChildren, CancellationToken ct = default);

        Task<bool> WriteFTLFileAsync(int projectHandle, FTLFile variablesFile, CancellationToken ct = default);

        Task<bool> WriteFTLProgramAsync(int projectHandle, FTLProgram program, CancellationToken ct = default);
    }
}
