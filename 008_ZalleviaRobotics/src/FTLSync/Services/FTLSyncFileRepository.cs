/*
 * The ElreVia side of the FTL sync: reads the robots' FTL projects, programs and project variables
 * out of the project tree and gives them as FTLProject/FTLProgram/FTLFile with the same paths as the
 * PLC side ($PlcLogic$/<robot>/ftl/<project>.tt/<program>.tip|.tid and _globalvars.tid). The
 * content streams hold the objects' texts; the last gathered projects are cached by id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using Zallevia.Robotics.FTLSync.Interface;
using Zallevia.Robotics.Helper;
using Zallevia.Robotics.Robot.RobotObjectHandle;

namespace Zallevia.Robotics.FTLSync.Services
{
    using Zallevia.Robotics.FTLFileSystem;

    [TypeGuid(ClassGuid)]
    public class FTLSyncFileRepository : IFTLSyncFileRepository
    {
        public const string ClassGuid = "{56D0F29F-B9A3-4C4D-9F8A-F12278272DD7}";

        private int _projectHandle = int.MinValue;
        private readonly Dictionary<Guid, FTLProject> _ftlProjectsCache = new Dictionary<Guid, FTLProject>();

        public void SetProject(int projectHandle)
        {
            if (projectHandle == _projectHandle)
            {
                return;
            }

            ClearCache();
            _projectHandle = projectHandle;
        }

        public void ClearCache()
        {
            _ftlProjectsCache.Clear();
        }

        public IReadOnlyList<FTLProject> GetFtlProjects()
        {
            return _ftlProjectsCache.Values.ToList();
        }

        public Task<IReadOnlyList<FTLProject>> GatherFtlSyncDataAsync(bool includeContent, CancellationToken ct = default)
        {
            ClearCache();
            var ftlProjects = ElreViaHelper.GetRobotObjectHandles(_projectHandle)
                .SelectMany(robot => CreateFtlProjects(robot, includeContent, null, true, null)).ToList();
            return Task.FromResult<IReadOnlyList<FTLProject>>(ftlProjects);
        }

        public Task<IReadOnlyList<FTLProject>> GatherFtlSyncDataAsync(IRobotObjectHandle robotObject, bool includeContent, CancellationToken ct = default)
        {
            return Task.FromResult<IReadOnlyList<FTLProject>>(CreateFtlProjects(robotObject, includeContent, null, true, null));
        }

        public Task<FTLProject> GatherFtlSyncDataAsync(IFTLProjectObject projectObject, bool includeContent, CancellationToken ct = default)
        {
            return Task.FromResult(CreateFtlProjects(GetOwningRobot(projectObject), includeContent, projectObject.MetaObject.Name, true, null).SingleOrDefault());
        }

        public Task<FTLProject> GatherFtlSyncDataAsync(IFTLProjectVariablesObject projectVariablesObject, bool includeContent, CancellationToken ct = default)
        {
            var projectObject = GetOwner<IFTLProjectObject>(projectVariablesObject);
            return Task.FromResult(CreateFtlProjects(GetOwningRobot(projectObject), includeContent, projectObject.MetaObject.Name, true, name => false).SingleOrDefault());
        }

        public Task<FTLProject> GatherFtlSyncDataAsync(IFTLProgramObject programObject, bool includeContent, CancellationToken ct = default)
        {
            var projectObject = GetOwner<IFTLProjectObject>(programObject);
            return Task.FromResult(CreateFtlProjects(GetOwningRobot(projectObject), includeContent, projectObject.MetaObject.Name, false, name => name == programObject.MetaObject.Name).SingleOrDefault());
        }

        public Task<bool> UpdateFtlProjectContentAsync(Guid ftlProjectId, CancellationToken ct = default)
        {
            if (!_ftlProjectsCache.TryGetValue(ftlProjectId, out var ftlProject))
            {
                return Task.FromResult(false);
            }

            var files = ftlProject.FTLPrograms.SelectMany(p => new[] { p.CodeFile, p.VariablesFile }).Concat(new[] { ftlProject.FTLProjectVariables });
            return Task.FromResult(files.Where(f => f != null).All(UpdateContent));
        }

        public Task<bool> UpdateFtlProjectVariablesContentAsync(Guid ftlProjectVariablesId, CancellationToken ct = default)
        {
            var file = _ftlProjectsCache.Values.Select(p => p.FTLProjectVariables).FirstOrDefault(f => f?.Id == ftlProjectVariablesId);
            return Task.FromResult(file != null && UpdateContent(file));
        }

        public Task<bool> UpdateFtlProgramContentAsync(Guid ftlProgramId, CancellationToken ct = default)
        {
            var program = _ftlProjectsCache.Values.SelectMany(p => p.FTLPrograms).FirstOrDefault(p => p.Id == ftlProgramId);
            return Task.FromResult(program != null && UpdateContent(program.CodeFile) && UpdateContent(program.VariablesFile));
        }

        private IRobotObjectHandle GetOwningRobot(IObject obj)
        {
            return GetOwner<IRobotObjectHandle>(obj);
        }

        private static T GetOwner<T>(IObject obj)
        {
            var owner = APEnvironment.ObjectMgrUtilities.FindOwningObject(obj.MetaObject.ProjectHandle, obj.MetaObject.ObjectGuid, typeof(T));
            return (T)APEnvironment.ObjectMgr.GetObjectToRead(owner.ProjectHandle, owner.ObjectGuid).Object;
        }

        private List<FTLProject> CreateFtlProjects(IRobotObjectHandle robotObject, bool includeContent, string projectName, bool includeProjectVariables, Func<string, bool> includeProgramsFilter)
        {
            var robotName = robotObject.MetaObject.Name;
            var ftlProjects = new List<FTLProject>();
            foreach (var projectObject in FTLHelper.GetFTLProjectObjects(_projectHandle, robotName))
            {
                if (projectName != null && projectObject.MetaObject.Name != projectName)
                {
                    continue;
                }

                var ftlProject = new FTLProject(FTLSyncHelper.CreateLocalFTLProjectPath(robotName, projectObject), robotName)
                {
                    ElreviaProjectObjectId = projectObject.MetaObject.ObjectGuid
                };

                var variablesObject = includeProjectVariables ? FTLHelper.GetFTLProjectVariablesObject(_projectHandle, projectObject) : null;
                if (variablesObject != null)
                {
                    ftlProject.FTLProjectVariables = CreateFile(ftlProject, FTLFileBase.PROJECT_VARIABLES_FILENAME, variablesObject, includeContent);
                }

                foreach (var programObject in FTLHelper.GetFTLProgramObjects(_projectHandle, projectObject))
                {
                    if (includeProgramsFilter != null && !includeProgramsFilter(programObject.MetaObject.Name))
                    {
                        continue;
                    }

                    var ftlProgram = new FTLProgram
                    {
                        Name = FTLFileBase.CreatePath(ftlProject.Path, programObject.MetaObject.Name),
                        ParentDirectory = ftlProject,
                        ElreviaProjectObjectId = programObject.MetaObject.ObjectGuid
                    };
                    ftlProgram.CodeFile = CreateFile(ftlProject, programObject.MetaObject.Name + FTLFileBase.PROGRAM_CODE_FILEEXTENSION, programObject, includeContent);
                    ftlProgram.VariablesFile = CreateFile(ftlProject, programObject.MetaObject.Name + FTLFileBase.PROGRAM_VARIABLES_FILEEXTENSION, programObject, includeContent);
                    ftlProject.AddProgram(ftlProgram);
                }

                _ftlProjectsCache[ftlProject.Id] = ftlProject;
                ftlProjects.Add(ftlProject);
            }

            return ftlProjects;
        }

        private FTLFile CreateFile(FTLProject ftlProject, string fileName, IObject obj, bool includeContent)
        {
            var file = new FTLFile(FTLFileBase.CreatePath(ftlProject.Path, fileName))
            {
                ParentDirectory = ftlProject,
                ElreviaProjectObjectId = obj.MetaObject.ObjectGuid
            };

            if (includeContent)
            {
                UpdateContent(file);
            }

            return file;
        }

        /// <summary>
        /// Reads the text of the file's object again: statements for .tip, variables for .tid.
        /// </summary>
        private bool UpdateContent(FTLFile file)
        {
            if (!APEnvironment.ObjectMgr.ExistsObject(_projectHandle, file.ElreviaProjectObjectId))
            {
                return false;
            }

            var obj = APEnvironment.ObjectMgr.GetObjectToRead(_projectHandle, file.ElreviaProjectObjectId).Object;
            var text = obj is IFTLProgramObject program
                ? (file.Path.EndsWith(FTLFileBase.PROGRAM_CODE_FILEEXTENSION) ? program.Statements : program.Variables)
                : (obj as IFTLProjectVariablesObject)?.Variables;

            file.Content = new MemoryStream(Encoding.UTF8.GetBytes(text ?? string.Empty));
            file.IsContentDataInitialized = true;
            return true;
        }
    }
}
