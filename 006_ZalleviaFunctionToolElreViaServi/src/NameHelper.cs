/*
 * Produces names for objects in a project: unique names from the object manager, unique device
 * names checked only against objects that share the parent's top-level ancestor, identifier-safe
 * device names, and name checks. A conflict is any object with the same name whose stub lies in
 * the requested namespace. The top-level ancestor is found by walking ParentObjectGuid links. The
 * public methods do the work directly, while the explicit ICdsNameHelper members run the same
 * methods inside ElreVia.Singleton.Invoke and InvokeHelper.SafeInvoke.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using Zallevia.ElreVia.Contract;
using Zallevia.Common.Contract;

namespace Zallevia.FunctionTool.ElreViaService
{
    public class NameHelper : ICdsNameHelper
    {
        public UniqueNameResult GetUniqueName(int projectHandle, Guid parentObjectGuid, Guid namespaceGuid, string baseName)
        {
            // Starts empty; the object manager fills it through the ref argument, and it is
            // returned beside the name.
            var resultGuid = Guid.Empty;
            return new UniqueNameResult(
                APEnvironment.ObjectMgr.GetUniqueName(projectHandle, parentObjectGuid, namespaceGuid, baseName, ref resultGuid),
                resultGuid);
        }
        
        public UniqueNameResult GetUniqueDeviceName(int projectHandle, Guid parentObjectGuid, Guid namespaceGuid, string baseName)
        {
            IEnumerable<Guid> potentialConflicts;
            // An empty namespace, or no object of this name in the namespace, returns the base
            // name unchanged with Guid.Empty. The Where query is deferred, so each Any or
            // FirstOrDefault asks the object manager again.
            if (namespaceGuid == Guid.Empty || !(potentialConflicts = GetPotentialConflicts(projectHandle, namespaceGuid, baseName)).Any())
                return new UniqueNameResult(baseName, Guid.Empty);

            // Null when the parent guid is empty, missing or has no parent; static Equals treats
            // two nulls as equal, so conflicts whose own root stub is null then also match.
            var rootStub = GetRootStub(projectHandle, parentObjectGuid);
            var conflictRootGuid = Guid.Empty;

            var uniqueName = baseName;
            Guid temp;
            var seq = 1;
            // Only a same-named object under the same root stub counts; same-named objects under
            // other roots are ignored, and if none match on the first pass the base name and
            // Guid.Empty are returned.
            while ((temp = potentialConflicts.FirstOrDefault(o => Equals(rootStub, GetRootStub(projectHandle, o)))) != Guid.Empty)
            {
                conflictRootGuid = temp;
                // The suffix is always built on baseName, not on the last candidate: "Motor" tries
                // "Motor_1", then "Motor_2"; "Motor_" tries "Motor_1" without a doubled
                // underscore.
                uniqueName = baseName.EndsWith("_") ? $"{baseName}{seq}" : $"{baseName}_{seq}";
                potentialConflicts = GetPotentialConflicts(projectHandle, namespaceGuid, uniqueName);
                seq++;
            }

            // conflictRootGuid holds the guid of the last conflicting object found, not of its
            // root.
            return new UniqueNameResult(uniqueName, conflictRootGuid);
        }

        public string BuildValidDeviceName(string baseName)
        {
            // Each run of non-word characters becomes one underscore, and null or whitespace input
            // becomes "Device": "3 Axis-Drive" becomes "3_Axis_Drive".
            baseName = !string.IsNullOrWhiteSpace(baseName) ? Regex.Replace(baseName, @"[\W]+", "_") : "Device";
            // A leading digit gets an underscore prefix: "3_Axis_Drive" becomes "_3_Axis_Drive".
            if (baseName.First() is >= '0' and <= '9')
                baseName = "_" + baseName;

            // Only the type of the first scanned token is checked; when it is not an identifier,
            // an underscore is appended.
            var scannerForInputValidation = APEnvironment.LanguageModelMgr.CreateScanner(baseName);
            scannerForInputValidation.GetNext(out var token);
            if (token.Type != TokenType.Identifier)
                baseName += "_";

            // Collapses runs of underscores left by the earlier steps, such as a prefix added
            // before a name that already began with "_".
            return Regex.Replace(baseName, @"[_]+", @"_");
        }

        public bool CheckName(int projectHandle, Guid objectGuid, string name)
        {
            // A null result from GetObjectToRead yields false; otherwise the object itself judges
            // the name.
            return APEnvironment.ObjectMgr.GetObjectToRead(projectHandle, objectGuid)?.Object.CheckName(name) ?? false;
        }

        IEnumerable<Guid> GetPotentialConflicts(int projectHandle, Guid namespaceGuid, string name)
        {
            return APEnvironment.ObjectMgr.GetAllObjects(projectHandle, name).Where(o => APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, o).Namespace == namespaceGuid);
        }

        static IMetaObjectStub GetRootStub(int projectHandle, Guid objectGuid)
        {
            // Returns null for an empty guid, an object that does not exist, or an object with no
            // parent.
            if (objectGuid == Guid.Empty || !APEnvironment.ObjectMgr.ExistsObject(projectHandle, objectGuid))
                return null;

            var current = APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, objectGuid);

            if (current.ParentObjectGuid == Guid.Empty)
                return null;

            // Follows ParentObjectGuid until a stub with no parent, which is returned as the root.
            while (current.ParentObjectGuid != Guid.Empty)
                current = APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, current.ParentObjectGuid);

            return current;
        }

        /// <summary>
        /// Interface entry points wrap the public methods in InvokeHelper.SafeInvoke inside
        /// ElreVia.Singleton.Invoke and return its Value.
        /// </summary>
        string ICdsNameHelper.BuildValidDeviceName(string baseName)
        {
            return ElreVia.Singleton.Invoke(() => InvokeHelper.SafeInvoke(() => BuildValidDeviceName(baseName)).Value);
        }

        bool ICdsNameHelper.CheckName(int projectHandle, Guid objectGuid, string name)
        {
            return ElreVia.Singleton.Invoke(() => InvokeHelper.SafeInvoke(() => CheckName(projectHandle, objectGuid, name)).Value);
        }

        UniqueNameResult ICdsNameHelper.GetUniqueDeviceName(int projectHandle, Guid parentObjectGuid, Guid namespaceGuid, string baseName)
        {
            return ElreVia.Singleton.Invoke(() => InvokeHelper.SafeInvoke(() => GetUniqueDeviceName(projectHandle, parentObjectGuid, namespaceGuid, baseName)).Value);
        }

        UniqueNameResult ICdsNameHelper.GetUniqueName(int projectHandle, Guid parentObjectGuid, Guid namespaceGuid, string baseName)
        {
            return ElreVia.Singleton.Invoke(() => InvokeHelper.SafeInvoke(() => GetUniqueName(projectHandle, parentObjectGuid, namespaceGuid, baseName)).Value);
        }
    }
}
