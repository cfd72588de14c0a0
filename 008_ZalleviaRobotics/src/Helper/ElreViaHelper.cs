/*
 * Static helpers that query and change the object tree of an ElreVia project, most of them
 * starting from a project handle and an object GUID. Ancestor lookups climb the tree one meta
 * object stub at a time through ParentObjectGuid until they find an application, a robot handle or
 * a device, or reach the root. Robot, container and task lookups are built on those climbs.
 * Several public entry points first resolve the active application with GetActiveApplicationGuid,
 * which may swap the project handle for the primary project's handle. Later calls must then use
 * that updated handle. ModifyObject wraps the object manager's take-for-modify and set-back pair
 * so that every path hands the object back.
 */
namespace Zallevia.Robotics.Helper
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Threading.Tasks;
    using System.Windows;
    using _3S.ElreVia.ApplicationObject;
    using _3S.ElreVia.Core;
    using _3S.ElreVia.Core.Components;
    using _3S.ElreVia.Core.Objects;
    using _3S.ElreVia.Core.Online;
    using _3S.ElreVia.Core.Views;
    using _3S.ElreVia.DeviceObject;
    using _3S.ElreVia.ObjectManagerUtilities;
    using _3S.ElreVia.POUObject;
    using _3S.ElreVia.TaskConfig;
    using _3S.ElreVia.Utilities;
    using _3S.ElreVia.VisualElem;
    using Zallevia.Robotics.Resources;
    using Zallevia.Robotics.Robot.RobotObjectHandle;

    /// <summary>
    /// Holds no state other than the lazily created visual element factory, so its members can be
    /// called in any order.
    /// </summary>
    public static class ElreViaHelper
    {
        /// <summary>
        /// Backing field for VisualElemFactory; it is filled on first read and then reused.
        /// </summary>
        private static IVisualElemCreatorFactory _visualElemFactory;

        /// <summary>
        /// The EtherCat master type.
        /// </summary>
        private const int ETHERCAT_MASTER_TYPE = 0x40;

        /// <summary>
        /// The EtherCAT master ID.
        /// </summary>
        private const string ETHERCAT_MASTER_ID = "103D 0001";

        /// <summary>
        /// Creates a project object from the object factory with the given GUID and adds it under
        /// the robot's first project container. It returns the new object's GUID, or Guid.Empty if
        /// the robot has no container, if the container's robot name does not match, or if adding
        /// throws. Every branch inside the loop returns, so at most one container is ever tried.
        /// The factory is told about the new object only after AddObject has succeeded.
        /// </summary>
        public static Guid CreateProjectObject(int projectHandle, string projectName, string robotName)
        {
            var factory = APEnvironment.ObjectMgr.ObjectFactoryManager.GetFactory(new Guid("{796DAFDE-A5CF-49C9-BB85-7E95D5FC1644}"));
            var projectConfiguration = (IFTLProjectObject)factory.Create();

            // The enumeration is lazy, so the containers are only looked up as this loop pulls
            // them.
            foreach (var projectContainer in GetFTLProjectContainerObjects(projectHandle, robotName))
            {
                if (GetParentRobot(projectHandle, projectContainer?.MetaObject?.ObjectGuid ?? Guid.Empty)?.Name != robotName)
                {
                    return Guid.Empty;
                }

                try
                {
                    var retGuid = APEnvironment.ObjectMgr.AddObject(projectHandle, projectContainer.MetaObject.ObjectGuid, Guid.NewGuid(), projectConfiguration, projectName, -1);
                    // Lets the factory react to the object it created, now that the object has a
                    // GUID in the tree.
                    factory.ObjectCreated(projectHandle, retGuid);
                    return retGuid;
                }
                catch (Exception)
                {
                    return Guid.Empty;
                }
            }

            return Guid.Empty;
        }

        /// <summary>
        /// Finds the task whose name equals Common.MAIN_TASK_NAME, ignoring case, under the task
        /// configuration of the application that owns the robot object. It returns Guid.Empty when
        /// there is no owning application or matching task. Calling it can add a task configuration
        /// as a side effect, through GetOrCreateTaskConfigObject.
        /// </summary>
        public static Guid GetMainTaskObjectGuid(int projectHandle, Guid robotObjectGuid)
        {
            Guid taskGuid = Guid.Empty;
            var parentApplication = GetParentApplication(projectHandle, robotObjectGuid);
            if (parentApplication == null)
            {
                return taskGuid;
            }

            var taskConfigObject = GetOrCreateTaskConfigObject(projectHandle, parentApplication.ObjectGuid);

            if (taskConfigObject == null)
            {
                return taskGuid;
            }

            foreach (var subObjectGuid in taskConfigObject.MetaObject.SubObjectGuids)
            {
                var subMetaInfo = APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, subObjectGuid);
                // Both conditions must hold: a sub-object of another type with the same name is
                // skipped.
                if (typeof(ITaskObject).IsAssignableFrom(subMetaInfo.ObjectType)
                    && subMetaInfo.Name.Equals(Common.MAIN_TASK_NAME, StringComparison.InvariantCultureIgnoreCase))
                {
                    return subObjectGuid;
                }
            }

            return taskGuid;
        }

        /// <summary>
        /// Looks only at direct children of the active application, not deeper, and matches the POU
        /// name without regard to case.
        /// </summary>
        public static Guid GetIPOUObjectGuid(int projectHandle, string iPOUObjectName)
        {
            // The handle is passed by ref and may now point at the primary project; the stub
            // lookups below use that updated value.
            var activeAppGuid = GetActiveApplicationGuid(ref projectHandle);
            foreach (var objectGuid in APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, activeAppGuid).SubObjectGuids)
            {
                var metaInfo = APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, objectGuid);
                if (typeof(IPOUObject).IsAssignableFrom(metaInfo.ObjectType))
                {
                    var pou = (IPOUObject)APEnvironment.ObjectMgr.GetObjectToRead(projectHandle, objectGuid).Object;
                    if (pou != null && pou.MetaObject.Name.Equals(iPOUObjectName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        return APEnvironment.ObjectMgr.GetObjectToRead(projectHandle, objectGuid).ObjectGuid;
                    }
                }
            }

            return Guid.Empty;
        }

        /// <summary>
        /// Returns the stub of the single selected node, or null when nothing is selected or the
        /// project is null. Selecting two or more nodes throws.
        /// </summary>
        public static IMetaObjectStub GetSingleSelectedNodeMos(this IProject project)
        {
            var nodes = project?.SelectedSVNodes;

            if (nodes?.Length > 1)
            {
                throw new ArgumentOutOfRangeException(Resources.Error_SelectedNodesNotOne_Message);
            }

            return nodes?.FirstOrDefault()?.GetMetaObjectStub();
        }

        /// <summary>
        /// Lazy iterator over every object in the project whose type can be assigned to t. Each
        /// object costs one stub lookup, so a full walk scales with project size.
        /// </summary>
        public static IEnumerable<Guid> FindAllObjectsOfType(int projectHandle, Type t)
        {
            var allObjectGuids = APEnvironment.ObjectMgr.GetAllObjects(projectHandle);

            foreach (var currentObjectGuid in allObjectGuids)
            {
                var metaInfo = APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, currentObjectGuid);
                if (t.IsAssignableFrom(metaInfo.ObjectType))
                {
                    yield return currentObjectGuid;
                }
            }
        }

        /// <summary>
        /// Keeps only objects whose owning application matches the GUID given. A Guid.Empty
        /// argument matches nothing: an object with no application yields a null Guid?, and null
        /// never equals Guid.Empty.
        /// </summary>
        public static IEnumerable<Guid> FindObjectsOfType(int projectHandle, Type t, Guid activeApplicationGuid)
        {
            foreach (var objectGuid in FindAllObjectsOfType(projectHandle, t))
            {
                if (GetParentApplication(projectHandle, objectGuid)?.ObjectGuid == activeApplicationGuid)
                {
                    yield return objectGuid;
                }
            }
        }

        /// <summary>
        /// Returns the active application of the project with this handle. If that is Guid.Empty,
        /// it falls back to the primary project and also rewrites projectHandle to the primary
        /// project's handle. Example: a handle of 5 with no matching project and a primary project
        /// with handle 2 leaves projectHandle at 2 and returns that project's active application.
        /// SingleOrDefault throws if two projects share the handle.
        /// </summary>
        internal static Guid GetActiveApplicationGuid(ref int projectHandle)
        {
            int internProjectHandle = projectHandle; // because of lambda
            var activeAppGuid = APEnvironment.Engine?.Projects?.Projects?.SingleOrDefault(x => x?.Handle == internProjectHandle)?.ActiveApplication ?? Guid.Empty;

            if (activeAppGuid == Guid.Empty)
            {
                if (APEnvironment.Engine?.Projects?.PrimaryProject != null)
                {
                    projectHandle = APEnvironment.Engine?.Projects?.PrimaryProject?.Handle ?? 0;
                    activeAppGuid = APEnvironment.Engine?.Projects?.PrimaryProject?.ActiveApplication ?? Guid.Empty;
                }
            }

            return activeAppGuid;
        }

        /// <summary>
        /// Scans every node of the project structure and returns the first device whose
        /// identification Id and Type equal the two constants above. It returns null when none
        /// matches, or when the structure or a cast to IDeviceObject16 yields null.
        /// </summary>
        public static IDeviceObject16 GetEtherCatMaster(int projectHandle)
        {
            return APEnvironment.ObjectMgr.GetProjectStructure(projectHandle)?.GetAllNodes()?
                .Where(t => typeof(IDeviceObject).IsAssignableFrom(t.ObjectType))
                .FirstOrDefault(t => (t.GetObject(false) as IDeviceObject)?.DeviceIdentification.Id == ETHERCAT_MASTER_ID
                    && (t.GetObject(false) as IDeviceObject)?.DeviceIdentification.Type == ETHERCAT_MASTER_TYPE)?.GetObject(false) as IDeviceObject16;
        }

        /// <summary>
        /// Lazy iterator over the project containers whose nearest robot-handle ancestor has
        /// exactly this name, using ordinal, case-sensitive comparison.
        /// </summary>
        public static IEnumerable<IFTLProjectContainerObject> GetFTLProjectContainerObjects(int projectHandle, string robotName)
        {
            var projectContainerMetaObjects = APEnvironment.ObjectMgrUtilities.GetAllMetaObjectStubs(projectHandle, typeof(IFTLProjectContainerObject));
            foreach (var mos in projectContainerMetaObjects)
            {
                if (GetParentRobot(projectHandle, mos.ObjectGuid)?.Name == robotName)
                {
                    yield return (IFTLProjectContainerObject)APEnvironment.ObjectMgr.GetObjectToRead(projectHandle, mos.ObjectGuid).Object;
                }
            }
        }

        /// <summary>
        /// Finds the stub of type TObj that sits under the same root project-structure node as
        /// objectToIdentify, comparing those root nodes by name. The loop does not stop at the
        /// first hit, so when several stubs match the last one wins; null is returned when none
        /// does.
        /// </summary>
        public static IMetaObjectStub GetMosOfType<TObj>(int projectHandle, Guid objectToIdentify)
        {
            var deviceGuidToIdentify = GetPlcDeviceObjectGuid(projectHandle, objectToIdentify);
            // GetPlcDeviceObjectGuid can return null when the object is not in the project
            // structure, and the ObjectGuid access here then throws.
            var mosOfDeviceToIdentify = APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, deviceGuidToIdentify.ObjectGuid);

            var foundMosOfTypes = APEnvironment.ObjectMgrUtilities.GetAllMetaObjectStubs(projectHandle, typeof(TObj));
            IMetaObjectStub foundMos = null;

            foreach (var foundMosOfType in foundMosOfTypes)
            {
                var deviceGuidFound = GetPlcDeviceObjectGuid(projectHandle, foundMosOfType.ObjectGuid);
                var mosOfDeviceFound = APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, deviceGuidFound.ObjectGuid);

                if (mosOfDeviceFound.Name == mosOfDeviceToIdentify.Name)
                {
                    foundMos = foundMosOfType;
                }
            }

            return foundMos;
        }

        /// <summary>
        /// Resolves the active application first, possibly switching to the primary project's
        /// handle, then looks up the online device for it.
        /// </summary>
        public static IOnlineDevice3 GetOnlineDevice(int projectHandle)
        {
            var activeAppGuid = GetActiveApplicationGuid(ref projectHandle);
            return GetOnlineDevice(projectHandle, activeAppGuid);
        }

        /// <summary>
        /// Climbs from the application to the topmost ancestor in the tree. It returns that
        /// ancestor's online device only if the ancestor is a device; otherwise, or for an empty
        /// GUID, it returns null.
        /// </summary>
        private static IOnlineDevice3 GetOnlineDevice(int projectHandle, Guid applicationObjectGuid)
        {
            if (applicationObjectGuid == Guid.Empty)
            {
                return null;
            }

            IMetaObjectStub mostCurrentMos = APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, applicationObjectGuid);

            while (mostCurrentMos.ParentObjectGuid != Guid.Empty)
            {
                mostCurrentMos = APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, mostCurrentMos.ParentObjectGuid);
            }

            if (typeof(IDeviceObject).IsAssignableFrom(mostCurrentMos.ObjectType))
            {
                return APEnvironment.OnlineManager.GetOnlineDevice(mostCurrentMos.ObjectGuid) as IOnlineDevice3;
            }

            return null;
        }

        /// <summary>
        /// Returns the first direct child of the application that is a task configuration. If there
        /// is none, it creates one through the component manager and adds it under the application
        /// with the fixed name "Task Configuration". The result is null only when the component
        /// manager is missing or cannot create the instance.
        /// </summary>
        public static ITaskConfigObject6 GetOrCreateTaskConfigObject(int projectHandle, Guid applicationObjectGuid)
        {
            var mosApp = APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, applicationObjectGuid);

            foreach (var subObjectGuid in mosApp.SubObjectGuids)
            {
                var subMetaInfo = APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, subObjectGuid);
                if (typeof(ITaskConfigObject).IsAssignableFrom(subMetaInfo.ObjectType))
                {
                    // An existing task configuration that is not an ITaskConfigObject6 makes this
                    // cast throw.
                    return (ITaskConfigObject6)APEnvironment.ObjectMgr.GetObjectToRead(projectHandle, subObjectGuid).Object;
                }
            }

            var taskConfigObject = ComponentManager.Singleton?.TryCreateInstance<ITaskConfigObject6>(Common.GUID_TASKCONFIGOBJECT);
            if (taskConfigObject == null)
            {
                return null;
            }

            var taskConfigGuid = APEnvironment.ObjectMgr.AddObject(projectHandle, applicationObjectGuid, Guid.NewGuid(), taskConfigObject, "Task Configuration", -1);
            return (ITaskConfigObject6)APEnvironment.ObjectMgr.GetObjectToRead(projectHandle, taskConfigGuid).Object;
        }

        /// <summary>
        /// Despite returning a node, this gives the root node of the project structure above
        /// objectGuid, or null when the object has no node there.
        /// </summary>
        public static IPSNode GetPlcDeviceObjectGuid(int projectHandle, Guid objectGuid)
        {
            return GetPlcNode(APEnvironment.ObjectMgr.GetProjectStructure(projectHandle).FindNode(objectGuid, true));
        }

        /// <summary>
        /// Follows ParentNode recursively until a node has no parent, so the depth of recursion
        /// equals the depth of the tree.
        /// </summary>
        private static IPSNode GetPlcNode(IPSNode node)
        {
            if (node == null)
            {
                return null;
            }

            if (node.ParentNode == null)
            {
                return node;
            }

            return GetPlcNode(node.ParentNode);
        }

        /// <summary>
        /// Starts at the object itself, so passing an application returns that application's own
        /// stub. Otherwise it climbs until an ancestor implements IApplicationObject. It returns
        /// null when the root is reached without one, or when the GUID is empty.
        /// </summary>
        public static IMetaObjectStub GetParentApplication(int projectHandle, Guid objectGuid)
        {
            if (objectGuid == Guid.Empty)
            {
                return null;
            }

            IMetaObjectStub mostCurrentMos = APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, objectGuid);

            while (mostCurrentMos.ParentObjectGuid != Guid.Empty && !typeof(IApplicationObject).IsAssignableFrom(mostCurrentMos.ObjectType))
            {
                mostCurrentMos = APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, mostCurrentMos.ParentObjectGuid);
            }

            if (typeof(IApplicationObject).IsAssignableFrom(mostCurrentMos.ObjectType))
            {
                return mostCurrentMos;
            }

            return null;
        }

        /// <summary>
        /// Gets the parental robot for a given object.
        /// </summary>
        /// <param name="projectHandle">The project handle of given project.</param>
        /// <param name="objectGuid">The current objects guid.</param>
        /// <returns>The current objects parent robot.</returns>
        public static IMetaObjectStub GetParentRobot(int projectHandle, Guid objectGuid)
        {
            if (objectGuid == Guid.Empty)
            {
                return null;
            }

            var mostCurrentMos = APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, objectGuid);

            // Same climb as GetParentApplication, stopping at the first IRobotObjectHandle, which
            // is the nearest one and may be the object itself.
            while (mostCurrentMos.ParentObjectGuid != Guid.Empty && !typeof(IRobotObjectHandle).IsAssignableFrom(mostCurrentMos.ObjectType))
            {
                mostCurrentMos = APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, mostCurrentMos.ParentObjectGuid);
            }

            if (typeof(IRobotObjectHandle).IsAssignableFrom(mostCurrentMos.ObjectType))
            {
                return mostCurrentMos;
            }

            return null;
        }

        /// <summary>
        /// Because this is an iterator, the missing-application exception is thrown when
        /// enumeration starts, not when the method is called. It yields every robot handle under
        /// every robot container that belongs to the active application.
        /// </summary>
        public static IEnumerable<IRobotObjectHandle> GetRobotObjectHandles(int projectHandle)
        {
            var activeAppGuid = GetActiveApplicationGuid(ref projectHandle);
            var robotContainerMetaObjects = APEnvironment.ObjectMgrUtilities.GetAllMetaObjectStubs(projectHandle, typeof(IRobotContainerObject));

            if (activeAppGuid == Guid.Empty)
            {
                throw new InvalidOperationException(Resources.Error_NoActiveApplicationFound_Message);
            }

            foreach (var mos in robotContainerMetaObjects)
            {
                if (GetParentApplication(projectHandle, mos.ObjectGuid)?.ObjectGuid == activeAppGuid)
                {
                    foreach (var robotMos in APEnvironment.ObjectMgrUtilities.GetAllMetaObjectStubs(projectHandle, typeof(IRobotObjectHandle), mos.ObjectGuid))
                    {
                        yield return (IRobotObjectHandle)APEnvironment.ObjectMgr.GetObjectToRead(projectHandle, robotMos.ObjectGuid).Object;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the other climbs, this one does not stop at the first match. It keeps the last
        /// device seen while climbing, so it returns the topmost device ancestor, which may be
        /// current itself. It returns null when no object on the path is a device.
        /// </summary>
        public static IMetaObjectStub GetRootDeviceMetaObject(IMetaObjectStub current)
        {
            var deviceMetaObject = typeof(IDeviceObject).IsAssignableFrom(current.ObjectType) ? current : null;
            while (current.ParentObjectGuid != Guid.Empty)
            {
                current = APEnvironment.ObjectMgr.GetMetaObjectStub(current.ProjectHandle, current.ParentObjectGuid);
                if (typeof(IDeviceObject).IsAssignableFrom(current.ObjectType))
                {
                    deviceMetaObject = current;
                }
            }

            return deviceMetaObject;
        }

        /// <summary>
        /// Returns true for an entry assembly named exactly "ELREVIA" with a version of at least
        /// 3.5.15, and for one whose name contains "PluginProcessElrevia" with major version 2.
        /// Examples: 3.5.15 and 4.0 pass, while 3.5.14 and 3.4.99 fail. A message box is shown only
        /// when that plugin name comes with a major version below 2, or when there is no entry
        /// assembly at all; every other miss returns false silently.
        /// </summary>
        internal static bool IsAtLeastElreviaV3_5SP15()
        {
            // only elrevia has atm a correct pattern in the name
            var assembly = Assembly.GetEntryAssembly();
            var name = assembly?.GetName().Name;
            var version = assembly?.GetName().Version;

            if (name != null && name.Equals("ELREVIA") && version != null && (version.Major > 3 || (version.Major == 3 && (version.Minor > 5 || (version.Minor == 5 && version.Build >= 15)))))
            {
                return true;
            }

            // legacy build with (same elrevia environment but different way to provide assemblies)
            else if (name != null && name.Contains("PluginProcessElrevia") && version?.Major == 2)
            {
                return true;
            }

            // fail safe for other ways to start an entry assembly (which is weird and does not result in an error -> 3.5 SP 15 is required)
            else if ((name != null && name.Contains("PluginProcessElrevia") && version?.Major < 2) || (name == null && version == null))
            {
                MessageBox.Show(Resources.Information_FTLVersionTooLow_Message);
            }

            return false;
        }

        /// <summary>
        /// True when any selected node in the primary project reads as a robot object or a robot
        /// handle. With no primary project or no selection, the null-conditional result is null,
        /// and comparing it with true gives false.
        /// </summary>
        public static bool IsRobotObjectSelected()
        {
            var nodes = APEnvironment.Engine?.Projects?.PrimaryProject?.SelectedSVNodes;
            return nodes?.Any(node => node?.GetObjectToRead()?.Object is IRobotObject || node?.GetObjectToRead()?.Object is IRobotObjectHandle) == true;
        }

        public static IVisualElemCreatorFactory VisualElemFactory
        {
            get
            {
                if (_visualElemFactory == null)
                {
                    _visualElemFactory = APEnvironment.CreateVisualElemFactory();
                }

                return _visualElemFactory;
            }
        }

        /// <summary>
        /// Maps every object GUID in the project to its stub.
        /// </summary>
        private static IEnumerable<IMetaObjectStub> AllObjectStubs(int nProj)
        {
            return Fun.Map<Guid, IMetaObjectStub>(gd => APEnvironment.ObjectMgr.GetMetaObjectStub(nProj, gd), APEnvironment.ObjectMgr.GetAllObjects(nProj));
        }

        /// <summary>
        /// Keeps stubs whose type implements T, matched by the interface's full name, and reads
        /// each of those objects.
        /// </summary>
        public static IEnumerable<T> AllObjects<T>(int nProj)
        {
            return Fun.Map<IMetaObjectStub, T>(Resolve<T>, Fun.Filter<IMetaObjectStub>(HasType<T>, AllObjectStubs(nProj)));
        }

        /// <summary>
        /// Reads the frame form before starting the task, so a UI that is not yet available fails
        /// at once on the calling thread instead of inside the task. The returned task ends when
        /// the Invoke of the action returns.
        /// </summary>
        public static Task DispatchAsync(Action dispatchAction)
        {
            IWinFormWrapper formWrapper = APEnvironment.FrameForm;
            if (formWrapper == null)
                throw new NullReferenceException(Resources.Error_ELREVIA_UI_Not_Ready_Message);

            return Task.Run(() =>
            {
                formWrapper.Invoke(dispatchAction, null);
            });
        }

        private static bool HasType<T>(IMetaObjectStub mos)
        {
            return ReflectionHelper.CheckImplementsInterface(mos.ObjectType, typeof(T).FullName);
        }

        /// <summary>
        /// Gets the object for modification and passes it to modifyFunc. If modifyFunc returns a
        /// meta object still marked as to-modify, it is set back with true. If it returns null or
        /// throws, the original is set back with false. A non-null result that is no longer
        /// to-modify is left as it is. A missing object returns silently. An object that is not a
        /// TObj is set back with true before the exception is thrown.
        /// </summary>
        public static void ModifyObject<TObj>(int projectHandle, Guid objectGuid, Func<TObj, IMetaObject> modifyFunc)
            where TObj : class
        {
            if (!APEnvironment.ObjectMgr.ExistsObject(projectHandle, objectGuid))
            {
                return;
            }

            var metaToModify = APEnvironment.ObjectMgr.GetObjectToModify(projectHandle, objectGuid);
            var obj = metaToModify.Object as TObj;

            if (obj == null)
            {
                APEnvironment.ObjectMgr.SetObject(metaToModify, true, null);
                throw new NullReferenceException(string.Format(Resources.Error_CouldNotModifyObject_Message, typeof(TObj).Name, objectGuid));
            }

            IMetaObject meta = null;
            try
            {
                meta = modifyFunc(obj);
            }
            finally
            {
                if (meta?.IsToModify == true)
                {
                    APEnvironment.ObjectMgr.SetObject(meta, true, null);
                }
                else if (meta == null)
                {
                    APEnvironment.ObjectMgr.SetObject(metaToModify, false, null);
                }
            }
        }

        /// <summary>
        /// The cast throws if the stored object is not a T; AllObjects only calls this after
        /// HasType has passed.
        /// </summary>
        private static T Resolve<T>(IMetaObjectStub mos)
        {
            return (T)APEnvironment.ObjectMgr.GetObjectToRead(mos.ProjectHandle, mos.ObjectGuid).Object;
        }
    }
}
