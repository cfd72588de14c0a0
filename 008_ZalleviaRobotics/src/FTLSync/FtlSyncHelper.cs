/*
 * Links local FTL projects to ElreVia project objects under a project handle, and prepares compare
 * items for a content reload. GetProjectObject walks every FTL project container and each project
 * object in it, builds the local path that object would have, and returns the first one whose path
 * equals the requested path. It returns null when none matches or when no containers exist.
 */
using System.Collections.Generic;
using Zallevia.Robotics.FTLSync.Model;
using Zallevia.Robotics.Helper;
using _3S.ElreVia.Core.Objects;

namespace Zallevia.Robotics.FTLSync
{
    using Zallevia.Robotics.FTLFileSystem;

    internal static class FTLSyncHelper
    {
        internal static IFTLProjectObject GetProjectObject(int projectHandle, FTLProject ftlProject)
        {
            return GetProjectObject(projectHandle, ftlProject.Path);
        }

        internal static IFTLProjectObject GetProjectObject(int projectHandle, string projectPath)
        {
            IEnumerable<IFTLProjectContainerObject> containerObjects = FTLHelper.GetFTLProjectContainerObjects(projectHandle);
            if (containerObjects == null)
            {
                return null;
            }
            foreach (var container in containerObjects)
            {
                var projectObjectsInContainer = FTLHelper.GetFTLProjectObjects(projectHandle, container);
                foreach (var projectObject in projectObjectsInContainer)
                {
                    var foundProjectObjectPath = CreateLocalFTLProjectPath(ElreViaHelper.GetParentRobot(projectHandle, projectObject.MetaObject.ObjectGuid)?.Name, projectObject);
                    // This match is case-sensitive, unlike the path checks in the FTL comparers.
                    if (projectPath.Equals(foundProjectObjectPath))
                    { 
                        return projectObject;
                    }
                }
            }
            return null;
        }

        internal static string CreateLocalFTLProjectPath(string robotName, IFTLProjectObject projectObject)
        {
            // For robot "R1" and project "Weld" this gives "$PlcLogic$/R1/ftl/Weld.tt"; a null
            // robot name becomes an empty part, giving "$PlcLogic$//ftl/Weld.tt".
            return FTLFileBase.CreatePath(FTLFileBase.PLC_LOGIC_PLACEHOLDER,
                                          robotName,
                                          FTLFileBase.FTL_FOLDERNAME,
                                          $"{projectObject.MetaObject.Name}" + $"{FTLFileBase.PROJECT_DIRECTORY_EXTENSION}");
        }

        internal static void PrepareCompareItemForContentReload(FTLCompareItemBase compareItem)
        {
            compareItem.CompareMode = CompareMode.Full;
            // Project items also switch their project-variables item and every program item to
            // Full. The variables item is dereferenced directly, so it must be present.
            if (compareItem is FTLProjectCompareItem compareProject)
            {
                compareProject.ProjectVariablesCompareItem.CompareMode = CompareMode.Full;
                foreach (var program in compareProject.ProgramCompareItems)
                {
                    program.CompareMode = CompareMode.Full;
                }
            }
        }
    }
}
