/*
 * Static lookups that walk the project's object tree through APEnvironment's object manager to
 * find FTL project containers, FTL projects, programs, variable objects and robot containers. Most
 * methods follow one pattern: take meta-object stubs, either all stubs of an interface in the
 * project or a parent's SubObjectGuids, test each stub's ObjectType with IsAssignableFrom, and
 * only then open the matching object for reading and cast it. The methods built with yield return
 * read nothing until the caller iterates, so their errors surface during enumeration. Only the two
 * robot-container methods catch InvalidProjectHandleException, reporting it to the message service
 * instead of throwing.
 */
using _3S.ElreVia;
using _3S.ElreVia.Core.Objects;
using Zallevia.Robotics.Robot.RobotObjectHandle;
using System;
using System.Collections.Generic;
using System.Reflection.Emit;

namespace Zallevia.Robotics.Helper
{
    public static class FTLHelper
    {
        /// <summary>
        /// Gets all <see cref="IFTLProjectContainerObject"/> within the project.
        /// </summary>
        public static IEnumerable<IFTLProjectContainerObject> GetFTLProjectContainerObjects(int projectHandle)
        {
            // The direct cast below assumes every stub returned for the interface holds an object
            // of that interface; otherwise an InvalidCastException is thrown mid-iteration.
            var foundObjects = APEnvironment.ObjectMgrUtilities.GetAllMetaObjectStubs(projectHandle, typeof(IFTLProjectContainerObject));
            foreach (var stub in foundObjects)
            {
                yield return (IFTLProjectContainerObject)APEnvironment.ObjectMgr.GetObjectToRead(projectHandle, stub.ObjectGuid).Object;
            }
        }

        /// <summary>
        /// Gets all <see cref="IFTLProjectObject"/> within an <see cref="IFTLProjectContainerObject"/>.
        /// </summary>
        public static IEnumerable<IFTLProjectObject> GetFTLProjectObjects(int projectHandle, IFTLProjectContainerObject ftlProjectContainerObject)
        {
            // Only direct children are examined, so FTL projects nested deeper under the container
            // are not returned.
            foreach (var objectGuid in ftlProjectContainerObject.MetaObject.SubObjectGuids)
            {
                var stubInfoObject = APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, objectGuid);
                // Testing the stub's type first avoids opening sibling objects of other types for
                // reading.
                if (typeof(IFTLProjectObject).IsAssignableFrom(stubInfoObject.ObjectType))
                {
                    yield return (IFTLProjectObject)APEnvironment.ObjectMgr.GetObjectToRead(projectHandle, objectGuid).Object;
                }
            }
        }
        /// <summary>
        /// Gets all <see cref="IFTLProjectObject"/> of the active application that belong to the robot with the given name.
        /// </summary>
        /// <param name="robotObjectName">Name of the related robot object</param>
        public static IEnumerable<IFTLProjectObject> GetFTLProjectObjects(int projectHandle, string robotObjectName)
        {
            // The handle is passed by ref, so the helper may replace it, and every lookup below
            // uses the value it leaves.
            var activeApplicationGuid = ElreViaHelper.GetActiveApplicationGuid(ref projectHandle);

            // Because this is an iterator, the exception is thrown on the first MoveNext, not when
            // the method is called.
            if (activeApplicationGuid == Guid.Empty)
                throw new Exception(Resources.Resources.Error_NoActiveApplicationFound_Message);

            var foundObjects = APEnvironment.ObjectMgrUtilities.GetAllMetaObjectStubs(projectHandle, typeof(IFTLProjectObject));
            foreach (var stub in foundObjects)
            {
                // The as-cast gives null for a non-matching object, in which case both parent
                // lookups below receive Guid.Empty.
                var stubObj = APEnvironment.ObjectMgr.GetObjectToRead(projectHandle, stub.ObjectGuid).Object as IFTLProjectObject;

                var app = ElreViaHelper.GetParentApplication(projectHandle, stubObj?.MetaObject?.ObjectGuid ?? Guid.Empty);
                // Names are compared with ==, so the match is case-sensitive; a missing robot
                // gives a null name, which matches only when robotObjectName is itself null.
                var relatedRobot = ElreViaHelper.GetParentRobot(projectHandle, stubObj?.MetaObject?.ObjectGuid ?? Guid.Empty)?.Name == robotObjectName;
                // An object is yielded only if it lies both in the active application and under
                // the named robot; a null app makes the comparison false.
                if ( (app?.ObjectGuid == activeApplicationGuid) && relatedRobot)
                    yield return stubObj;
            }
        }

        /// <summary>
        /// Gets all <see cref="IFTLProgramObject"/> within an <see cref="IFTLProjectObject"/>.
        /// </summary>
        public static IEnumerable<IFTLProgramObject> GetFTLProgramObjects(int projectHandle, IFTLProjectObject ftlProjectObject)
        {
            // Same child scan as for project containers, but filtered to program objects.
            foreach (var objectGuid in ftlProjectObject.MetaObject.SubObjectGuids)
            {
                var stubInfoObject = APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, objectGuid);
                if (typeof(IFTLProgramObject).IsAssignableFrom(stubInfoObject.ObjectType))
                {
                    yield return (IFTLProgramObject)APEnvironment.ObjectMgr.GetObjectToRead(projectHandle, objectGuid).Object;
                }
            }
        }

        /// <summary>
        /// Tries to get the <see cref="IFTLProjectVariablesObject"/> within an <see cref="IFTLProjectObject"/>.
        /// </summary>
        /// <returns>null when not found</returns>
        public static IFTLProjectVariablesObject GetFTLProjectVariablesObject(int projectHandle, IFTLProjectObject ftlProjectObject)
        {
            // The first matching child is returned and any later ones are ignored.
            foreach (var objectGuid in ftlProjectObject.MetaObject.SubObjectGuids)
            {
                var stubInfoObject = APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, objectGuid);
                if (typeof(IFTLProjectVariablesObject).IsAssignableFrom(stubInfoObject.ObjectType))
                {
                    return (IFTLProjectVariablesObject)APEnvironment.ObjectMgr.GetObjectToRead(projectHandle, objectGuid).Object;
                }
            }
            return null;
        }

        /// <summary>
        /// Gets all RobotContainer (FTLFolder) within the project
        /// </summary>
        public static IEnumerable<IRobotContainerObject> GetAllFTLRobotContainerObjects(int projectHandle)
        {
            // The list is filled eagerly, unlike the iterator methods, so that the try/catch
            // covers every read; C# does not allow yield return inside a try block that has a
            // catch.
            List<IRobotContainerObject> robotObjects = new List<IRobotContainerObject>();
            try
            {
                var foundObjects = APEnvironment.ObjectMgrUtilities.GetAllMetaObjectStubs(projectHandle, typeof(IRobotContainerObject));
                
                foreach (var stub in foundObjects)
                {
                    robotObjects.Add((IRobotContainerObject)APEnvironment.ObjectMgr.GetObjectToRead(projectHandle, stub.ObjectGuid).Object);
                }
            }
            catch(InvalidProjectHandleException)
            {
                // Objects collected before the exception stay in the list, so the caller may get a
                // partial result rather than an error.
                APEnvironment.Engine?.MessageService?.Error($"{Resources.Resources.Error_NoValidProjectHandle_Message}: '{projectHandle}' IRobotContainerObject");
            }
            return robotObjects;
        }

        /// <summary>
        /// Gets a IFTLGlobalVarList, if IRobotContainerObject contains one
        /// </summary>
        public static IFTLGlobalVarList GetFTLGlobalVariablesObject(int projectHandle, IRobotContainerObject robotContainerObject)
        {
            // Only an invalid handle is caught here; any other exception from the object manager
            // propagates to the caller.
            try
            {
                foreach (var objectGuid in robotContainerObject.MetaObject.SubObjectGuids)
                {
                    var stubInfoObject = APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, objectGuid);
                    if (typeof(IFTLGlobalVarList).IsAssignableFrom(stubInfoObject.ObjectType))
                    {
                        return (IFTLGlobalVarList)APEnvironment.ObjectMgr.GetObjectToRead(projectHandle, objectGuid).Object;
                    }
                }
            }
            catch (InvalidProjectHandleException)
            {
                APEnvironment.Engine?.MessageService?.Error($"{Resources.Resources.Error_NoValidProjectHandle_Message}: '{projectHandle}' IFTLGlobalVarList");
            }

            // Null means either that no global variable list was found or that the handle was
            // invalid; the caller cannot tell these apart.
            return null;
        }

        /// <summary>
        /// Looks among the direct children of parentProjectGuid for a program whose name matches
        /// regardless of case, e.g. "MAIN" matches a program named "main", and returns that
        /// program's GUID.
        /// </summary>
        public static Guid GetFTLProgramObjectGuid(int projectHandle, string programName, Guid parentProjectGuid)
        {
            foreach (var subObjectGuid in APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, parentProjectGuid).SubObjectGuids)
            {
                var stubInfoObject = APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, subObjectGuid);
                if (typeof(IFTLProgramObject).IsAssignableFrom(stubInfoObject.ObjectType))
                {
                    var projObj = (IFTLProgramObject)APEnvironment.ObjectMgr.GetObjectToRead(projectHandle, subObjectGuid).Object;
                    // The == true comparison turns the null produced by a null projObj into a
                    // non-match.
                    if (projObj?.MetaObject.Name.Equals(programName, StringComparison.InvariantCultureIgnoreCase) == true)
                        return APEnvironment.ObjectMgr.GetObjectToRead(projectHandle, subObjectGuid).ObjectGuid;
                }
            }
            // Guid.Empty tells the caller that no child program has that name.
            return Guid.Empty;
        }

        public static Guid GetFTLProjectVariablesObjectGuid(int projectHandle, Guid parentProjectGuid)
        {
            foreach (var subObjectGuid in APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, parentProjectGuid).SubObjectGuids)
            {
                var stubInfoObject = APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, subObjectGuid);
                // Both the stub's declared type and the object actually read must match before the
                // GUID is returned.
                if (typeof(IFTLProjectVariablesObject).IsAssignableFrom(stubInfoObject.ObjectType)
                   && APEnvironment.ObjectMgr.GetObjectToRead(projectHandle, subObjectGuid).Object is IFTLProjectVariablesObject)
                {
                    return APEnvironment.ObjectMgr.GetObjectToRead(projectHandle, subObjectGuid).ObjectGuid;
                }
            }
            // Guid.Empty tells the caller that the parent has no project variables object.
            return Guid.Empty;
        }


        /// <summary>
        /// True when the type is, implements or derives from any of the six listed interfaces; a
        /// null type makes every IsAssignableFrom call return false, so the result is false.
        /// </summary>
        public static bool IsValidFTLType(Type type)
        {
            return typeof(IRobotContainerObject).IsAssignableFrom(type)
                   || typeof(IRobotObjectHandle).IsAssignableFrom(type)
                   || typeof(IFTLProjectContainerObject).IsAssignableFrom(type)
                   || typeof(IFTLProjectObject).IsAssignableFrom(type)
                   || typeof(IFTLProjectVariablesObject).IsAssignableFrom(type)
                   || typeof(IFTLProgramObject).IsAssignableFrom(type);
        }
    }
}
