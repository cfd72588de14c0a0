/*
 * Applies FTL project, program and variables changes to objects inside the ElreVia project given
 * by projectHandle, not to files. Deletes remove, through APEnvironment.ObjectMgr, the object
 * whose id the FTL item carries. Writes find the parent project object by path through
 * FTLSyncHelper.GetProjectObject and read the item's content streams into text. They then either
 * modify the existing child object that FTLHelper finds, or add a new one under the parent. A
 * project write creates the project object when it is missing, makes sure a global variables
 * object exists, and can then write each program followed by the project variables. Most failures
 * are reported as false, but delete constraint violations are rethrown.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using Zallevia.Robotics.FTLProgram;
using Zallevia.Robotics.FTLProject;
using Zallevia.Robotics.FTLSync.Interface;
using Zallevia.Robotics.Helper;

namespace Zallevia.Robotics.FTLSync.Services
{
    using Zallevia.Robotics.FTLFileSystem;

    [TypeGuid(ClassGuid)]
    public class FTLSyncService : IFTLSyncService
    {
        public const string ClassGuid = "{AACDA53E-F45C-41CC-A3B3-6C01C64D4363}";

        public Task<bool> DeleteFTLProjectAsync(int projectHandle, FTLProject project, CancellationToken ct = default)
        {
            // A null project throws NullReferenceException to the caller, because the member is
            // read before the helper's try block.
            return DeleteElreviaProjectItemAsync(projectHandle, project.ElreviaProjectObjectId);
        }

        public Task<bool> DeleteFTLFileAsync(int projectHandle, FTLFile variablesFile, CancellationToken ct = default)
        {
            return DeleteElreviaProjectItemAsync(projectHandle, variablesFile.ElreviaProjectObjectId);
        }

        public Task<bool> DeleteFTLProgramAsync(int projectHandle, FTLProgram program, CancellationToken ct = default)
        {
            return DeleteElreviaProjectItemAsync(projectHandle, program.ElreviaProjectObjectId);
        }

        /// <summary>
        /// Runs synchronously and returns a completed task. A DeleteObjectConstraintException is
        /// rethrown as a new instance built from the handle and id. Any other exception becomes
        /// false.
        /// </summary>
        private Task<bool> DeleteElreviaProjectItemAsync(int projectHandle, Guid id)
        {
            try
            {
                APEnvironment.ObjectMgr.RemoveObject(projectHandle, id);
                return Task.FromResult(true);
            }
            catch (DeleteObjectConstraintException)
            {
                throw new DeleteObjectConstraintException(projectHandle, id);
            }
            catch (Exception)
            {
            }

            return Task.FromResult(false);
        }

        public async Task<bool> WriteFTLProjectAsync(int projectHandle, FTLProject project, bool includeChildren, CancellationToken ct = default)
        {
            // The lookup runs before the try block, so an exception from it reaches the caller
            // instead of becoming false.
            var projectObject = FTLSyncHelper.GetProjectObject(projectHandle, project);

            try
            {
                if (projectObject is null)
                {
                    // The object is named after the project path's file name without its
                    // extension, e.g. "Cells/Cell1.ftl" gives "Cell1". A Guid.Empty result is
                    // treated as failure.
                    var guid = ElreViaHelper.CreateProjectObject(projectHandle, Path.GetFileNameWithoutExtension(project.Path), project.AssociatedRobotName);
                    if (guid == Guid.Empty)
                    {
                        return false;
                    }
                }

                // always add empty global vars file
                if (project.FTLProjectVariables is null)
                {
                    // Runs only after the project object exists, because WriteFTLFileAsync finds
                    // that object through ParentDirectory's path. Stream.Null copies to an empty
                    // stream, so empty variable text is stored. The returned result is not
                    // checked.
                    await WriteFTLFileAsync(projectHandle, new FTLFile(project.Path + "/_globalvars.tid") { Content = Stream.Null, ParentDirectory = project }, ct: ct).ConfigureAwait(false);
                }
                
                if (includeChildren)
                {
                    var success = true;
                    // FTLPrograms is iterated without a null check. Every program is attempted
                    // even after a failure, and programs are written before the project variables.
                    foreach (var program in project.FTLPrograms)
                    {
                        success &= await WriteFTLProgramAsync(projectHandle, program, ct).ConfigureAwait(false);
                    }
                    if (project.FTLProjectVariables != null)
                    {
                        success &= await WriteFTLFileAsync(projectHandle, project.FTLProjectVariables, ct).ConfigureAwait(false);
                    }
                    return success;
                }
            }
            catch (AddObjectConstraintException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }

            // Reached only when includeChildren is false. The global variables write does not
            // affect this result.
            return true;
        }

        public async Task<bool> WriteFTLFileAsync(int projectHandle, FTLFile variablesFile, CancellationToken ct = default)
        {
            if (variablesFile is null) { return false; }

            try
            {
                var variablesText = "";
                // The content is copied so that the StreamReader can dispose the copy without
                // closing the original. A null content yields empty text.
                var variablesStream = CreateCopy(variablesFile.Content);
                if (variablesStream != null && variablesStream.CanRead)
                {
                    using (var streamReader = new StreamReader(variablesStream))
                    {
                        variablesText = await streamReader.ReadToEndAsync().ConfigureAwait(false);
                    }
                }

                // The project object is found by the parent's path. A file with no parent, or
                // whose project object does not exist yet, returns false.
                var projectObject = FTLSyncHelper.GetProjectObject(projectHandle, variablesFile.ParentDirectory?.Path);
                if (projectObject is null) { return false; }

                CreateOrUpdateProjectVariablesObject(projectHandle, projectObject.MetaObject.ObjectGuid, variablesText);
            }
            catch (AddObjectConstraintException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public async Task<bool> WriteFTLProgramAsync(int projectHandle, FTLProgram program, CancellationToken ct = default)
        {
            if (program == null) { return false; }

            try
            {
                var codeText = "";
                // Same copy-and-read pattern as in WriteFTLFileAsync. A missing CodeFile gives
                // empty code text instead of failing.
                var programStream = CreateCopy(program.CodeFile?.Content);
                if (programStream != null && programStream.CanRead)
                {
                    using (var streamReader = new StreamReader(programStream))
                    {
                        codeText = await streamReader.ReadToEndAsync().ConfigureAwait(false);
                    }
                }

                var variablesText = "";
                var variablesStream = CreateCopy(program.VariablesFile?.Content);
                if (variablesStream != null && variablesStream.CanRead)
                {
                    using (var streamReader = new StreamReader(variablesStream))
                    {
                        variablesText = await streamReader.ReadToEndAsync().ConfigureAwait(false);
                    }
                }

                var parentProjectObject = FTLSyncHelper.GetProjectObject(projectHandle, program.ParentDirectory?.Path);
                if (parentProjectObject is null) { return false; }

                // E.g. "Main.prg" becomes "Main". That name is used both to find an existing
                // program object and to name a new one.
                var programName = Path.GetFileNameWithoutExtension(program.Name);
                
                CreateOrUpdateProgramObject(projectHandle, programName, parentProjectObject.MetaObject.ObjectGuid, codeText, variablesText);
            }
            catch (AddObjectConstraintException)
            {
                return false;
            }
            catch (ObjectNameNotUniqueException2)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rewinds the original before copying, so the full content is taken whatever was read
        /// before. This needs a seekable original; otherwise Seek throws, which the callers turn
        /// into false. The copy is rewound so it reads from the start, and the original is left at
        /// its end.
        /// </summary>
        private static Stream? CreateCopy(Stream? original)
        {
            if (original == null)
            {
                return null;
            }

            original.Seek(0, SeekOrigin.Begin);

            Stream copy = new MemoryStream();
            original.CopyTo(copy);

            copy.Seek(0, SeekOrigin.Begin);

            return copy;
        }

        private static void CreateOrUpdateProjectVariablesObject(int projectHandle, Guid parentProjectObjectGuid, string? variables)
        {
            // Guid.Empty means the project has no variables object yet, so one is added under the
            // project with the default name. Otherwise only its Variables text is replaced.
            var guid = FTLHelper.GetFTLProjectVariablesObjectGuid(projectHandle, parentProjectObjectGuid);
            if (guid != Guid.Empty)
            {
                ElreViaHelper.ModifyObject<IFTLProjectVariablesObject>(projectHandle, guid,
                    programObjectToModify =>
                    {
                        programObjectToModify.Variables = variables;

                        return programObjectToModify.MetaObject;
                    });
            }
            else
            {
                var newFTLProjectVariablesObject = new FTLProjectVariablesObject
                {
                    Variables = variables
                };
                APEnvironment.ObjectMgr.AddObject(projectHandle, parentProjectObjectGuid, Guid.NewGuid(), newFTLProjectVariablesObject, FTLProjectVariablesObject.DefaultName, 0);
            }
        }

        private static void CreateOrUpdateProgramObject(int projectHandle, string programName, Guid parentProjectObjectGuid, string? code, string? variables)
        {
            // Programs are matched by name within the given project object. A found program gets
            // both its code and its variables replaced, and an unknown name leads to a new object.
            var guid = FTLHelper.GetFTLProgramObjectGuid(projectHandle, programName, parentProjectObjectGuid);
            if (guid != Guid.Empty)
            {
                ElreViaHelper.ModifyObject<IFTLProgramObject>(projectHandle, guid,
                    programObjectToModify =>
                    {
                        programObjectToModify.Statements = code;
                        programObjectToModify.Variables = variables;

                        return programObjectToModify.MetaObject;
                    });
            }
            else
            {
                // The new object comes from the factory registered under this fixed id. If no
                // factory is found or it creates another type, nothing is added and no exception
                // is raised.
                var newFTLProgramObject = APEnvironment.ObjectMgr.ObjectFactoryManager.GetFactory(new Guid("{E7C6D6B1-DA14-4981-A8B9-B802750A5F56}"))?.Create() as FTLProgramObject;

                if (newFTLProgramObject is null)
                {
                    return;
                }

                newFTLProgramObject.Statements = code;
                newFTLProgramObject.Variables = variables;
                APEnvironment.ObjectMgr.AddObject(projectHandle, parentProjectObjectGuid, Guid.NewGuid(), newFTLProgramObject, programName, -1);
            }
        }
    }
}
