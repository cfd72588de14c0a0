using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Zallevia.Robotics.Robot.RobotObjectHandle;

namespace Zallevia.Robotics.FTLSync.Interface
{
    using Zallevia.Robotics.FTLFileSystem;

    public interface IFTLSyncFileRepository
    {
        void SetProject(int projectHandle);

        void ClearCache();

        IReadOnlyList<FTLProject> GetFtlProjects();

        /// <summary>
        /// Reads the content of all <see cref="FTLProject"/>s in the VC3 application.
        /// </summary>
        /// <param name="includeContent">false to skip retrieving the content</param>
        /// <param name="ct"></param>
        /// <returns>list of <see cref="FTLProject"/>s, e.g. one for each <see cref="IRobotObjectHandle"/></returns>
        Task<IReadOnlyList<FTLProject>> GatherFtlSyncDataAsync(bool includeContent, CancellationToken ct = default);

        /// <summary>
        /// Reads the content of <see cref="FTLProject"/>s in ELREVIA related to one <see cref="IRobotObjectHandle"/>.
        /// </summary>
        /// <param name="robotObject">the robot object that contains the project root folder</param>
        /// <param name="includeContent">false to skip retrieving the content</param>
        /// <param name="ct"></param>
        /// <returns>list of <see cref="FTLProject"/>s, e.g. one for each <see cref="IRobotObjectHandle"/></returns>
        Task<IReadOnlyList<FTLProject>> GatherFtlSyncDataAsync(IRobotObjectHandle robotObject, bool includeContent, CancellationToken ct = default);

        /// <summary>
        /// Gathers the FTL Project for the provided <paramref name="projectObject"/>.
        /// </summary>
        /// <param name="projectObject">the ftl project object</param>
        /// <param name="includeContent">false to skip retrieving the content</param>
        /// <param name="ct"></param>
        /// <returns></returns>
        Task<FTLProject> GatherFtlSyncDataAsync(IFTLProjectObject projectObject, bool includeContent, CancellationToken ct = default);

        Task<FTLProject> GatherFtlSyncDataAsync(IFTLProjectVariablesObject projectVariablesObject, bool includeContent, CancellationToken ct = default);

        Task<FTLProject> GatherFtlSyncDataAsync(IFTLProgramObject programObject, bool includeContent, CancellationToken ct = default);

        Task<bool> UpdateFtlProjectContentAsync(Guid ftlProjectId, CancellationToken ct = default);

        Task<bool> UpdateFtlProjectVariablesContentAsync(Guid ftlProjectVariablesId, CancellationToken ct = default);

        Task<bool> UpdateFtlProgramContentAsync(Guid ftlProgramId, CancellationToken ct = default);
    }
}
