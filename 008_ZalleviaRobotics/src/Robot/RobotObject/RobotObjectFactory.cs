/*
 * Sets up a robot object after the user confirms the creation wizard, and then builds the project
 * around it: tasks, programs and a default visualization. The host creates the object through
 * Create(), adds it to the project and then calls ObjectCreated with its guid. ObjectCreated
 * copies the wizard settings into the stored object and attaches a generated robot program to the
 * EtherCAT bus task, or to the main task if there is no bus task. It then adds a script task and a
 * planning task and, where the version check passes, a visualization tree. On multi-core targets
 * it also splits the task groups across cores. Every stored change goes through
 * ElreViaHelper.ModifyObject, whose callback returns the meta object to save.
 */
#pragma warning restore

namespace Zallevia.Robotics.Robot.RobotObject
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    using _3S.ElreVia.Core;
    using _3S.ElreVia.Core.Components;
    using _3S.ElreVia.Core.Objects;
    using _3S.ElreVia.TaskConfig;
    using _3S.ElreVia.VisualObject;
    using _3S.ElreVia.VisualElem;
    using _3S.ElreVia.VisualStyles;
    using _3S.ElreVia.POUObject;
    using _3S.ElreVia.VarDeclObject;
    using _3S.ElreVia.STObject;

    using Zallevia.Robotics.Helper;

    [_3S.ElreVia.Core.Components.TypeGuid("{41DCE9A6-742B-4C07-BAA3-91EA2E9F94F7}")]
    public partial class RobotObjectFactory : IObjectFactory
    {
        /// <summary>
        /// Same guid text as the TypeGuid attribute on the class, so code can refer to this factory
        /// without reflection.
        /// </summary>
        public const string ClassGuid = "{41DCE9A6-742B-4C07-BAA3-91EA2E9F94F7}";

        /// <summary>
        /// Component type guid passed to ComponentManager.TryCreateInstance in CreateRobotPRG to
        /// build an empty POU.
        /// </summary>
        private static readonly Guid POUOBJECT_GUID = new Guid("{6F9DAC99-8DE1-4efc-8465-68AC443B7D08}");
        /// <summary>
        /// Component type guid for the structured-text implementation that CreateRobotPRG attaches
        /// to the POU.
        /// </summary>
        private static readonly Guid ST_IMPLEMENTATION_OBJECT_GUID = new Guid("{3B83B776-FB25-43b8-99F2-3C507C9143FC}");
        /// <summary>
        /// Factory guid that GetOrCreateTaskObject uses to build each new task.
        /// </summary>
        private static readonly Guid TASK_OBJECT_FACTORY_GUID = new Guid("{EBBE0F73-C9FF-42e3-9DF9-113EF094F267}");
        private static readonly Guid SYNC_FTL_PROJECTS_COMMAND_GUID = new Guid("{053C43DE-5A80-4ED6-9D93-17EB0B2DAD40}");
        /// <summary>
        /// Factory guids looked up in CreateProjectStructure to build the visual manager, remote
        /// target client, web client and visual objects.
        /// </summary>
        private static readonly Guid VISUAL_MANAGER_OBJECT_FACTORY_GUID = new Guid("{03E744DB-FA4E-4651-A932-0696D74D306E}");
        private static readonly Guid REMOTE_TARGETVISU_CLIENT_OBJECT_FACTORY_GUID = new Guid("{DDD3A0BA-9CE0-4d7f-AEAF-9ED787831D07}");
        private static readonly Guid WEBVISU_OBJECT_FACTORY_GUID = new Guid("{00C1D27B-9568-43bd-A700-F52CA5155D5F}");
        private static readonly Guid VISUAL_OBJECT_FACTORY_GUID = new Guid("{C351E8A2-C063-47de-A429-EE0BED555955}");


        /// <summary>
        /// Task name that CreateAndAddScriptTask looks up or creates.
        /// </summary>
        private const string FR_SCRIPT_CALL_NAME = "ScriptTask";
        /// <summary>
        /// Short program name, used only by the case-insensitive HasPOU check in
        /// CreateAndAddScriptTask, while the qualified name below is the one actually added.
        /// </summary>
        private const string FR_SCRIPT_CALL_PRG = "FR_SCRIPT_PRG";
        private const string FR_SCRIPT_CALL_PRG_FULL = "Zallevia_Robotics_3.FR_SCRIPT_PRG";
        /// <summary>
        /// The planning task is found by this exact name in AddMultiCoreSpecificTaskConfiguration,
        /// and its task group is created under the group name below.
        /// </summary>
        private const string SM_PLANNING_TASK_NAME = "SoftMotion_PlanningTask";
        private const string SM_PLANNING_TASK_GROUP = "Planning";
        /// <summary>
        /// Visu task name and the program it calls, both used by CreateAndAddVisuTask.
        /// </summary>
        private const string VISU_TASK_NAME = "VISU_TASK";
        private const string VISU_PRG = "VisuElems.VISU_PRG";
        private const string ROBOT_INTERFACE_WITH_QUALIFIED_ONLY = "{attribute 'qualified_only'}\r\nVAR_GLOBAL\r\nEND_VAR";

        /// <summary>
        /// Converted to the string "1" by string.Concat, because the task's Priority property is
        /// set as text.
        /// </summary>
        private const int MULTICORE_SPECIFIC_PLANNING_TASK_PRIO = 1;

		/// <summary>
		/// Created lazily by WizardPage and kept for the factory's lifetime, so ObjectCreated reads
		/// the same instance whose values the user entered.
		/// </summary>
		private RobotWizard _wizard;

        #region IObjectFactory Members

        public Guid Namespace
        {
            get
            {
                // POU namespace guid shared through Common rather than a value of this factory.
                return Common.GUID_POU_NAMESPACE;
            }
        }

        public string Name
        {
            get { return RobotObjectBase.DefaultName; }
        }

        public string Description
        {
            get { return Resources.Resources.RobotObjectDescription; }
        }

        public System.Drawing.Icon SmallIcon
        {
            // Builds a new 16x16 icon from the robot resource on every call.
            get { return new System.Drawing.Icon(Resources.Resources.robot, new System.Drawing.Size(16, 16)); }
        }

        public System.Drawing.Icon LargeIcon
        {
            get { return Resources.Resources.robot; }
        }

        public System.Windows.Forms.Control WizardPage
        {
            // Lazy creation: the first access builds the wizard, and later accesses return the
            // cached one.
            get { return _wizard ?? (_wizard = new RobotWizard()); }
        }

        private RobotWizard RobotWizard
        {
            // Cast of WizardPage, so using this property also creates the wizard.
            get { return (RobotWizard)WizardPage; }
        }

        public System.Windows.Forms.Control ObjectNameControl
        {
            get { return RobotWizard.NameControl; }
        }

        public string ObjectBaseName
        {
            get { return Name; }
        }

        public Type ObjectType
        {
            get { return typeof(RobotObject); }
        }

        public Type[] EmbeddedObjectTypes
        {
            // No embedded object types are declared.
            get { return null; }
        }

        public bool AcceptsParentObject(IObject parentObject)
        {
            // Parent acceptance is delegated to RobotObjectBase.AcceptsParent.
            return RobotObjectBase.AcceptsParent(parentObject);
        }

        public IObject Create()
        {
            // Uses an empty batch argument array, and the overload ignores those arguments anyway.
            return Create(new string[0]);
        }

        public IObject Create(string[] stBatchArguments)
        {
            // Each call asks Common for a unique robot id, so repeated creation yields distinct
            // ids.
            return new RobotObject(Common.DetermineUniqueRobotId());
        }

        /// <summary>
        /// Runs after the host has added the robot object. It checks that the parent is the active
        /// application and that the wizard is enabled, otherwise it throws before changing
        /// anything. It copies the kinematics and reduced axis speeds from the wizard, picks the
        /// bus task or main task for the robot program and adds the script and planning tasks. It
        /// then builds the visualization, and on multi-core targets finally assigns task groups to
        /// cores.
        /// </summary>
        public void ObjectCreated(int projectHandle, Guid robotObjectGuid)
        {
			// --- Check is robot object is created by wizard ------------------------------------
            var robotMetaObjectName = "";
			// The parent application stub supplies both the guid used in the checks below and the
			// project handle used by AddMainTask.
			IMetaObjectStub parentObject =  ElreViaHelper.GetParentApplication(projectHandle, robotObjectGuid);
            Guid parentObjectGuid = parentObject.ObjectGuid;
            // Passed by ref, so the helper may update projectHandle, and the updated value is used
            // by every later call.
            Guid activeApplicationGuid = ElreViaHelper.GetActiveApplicationGuid(ref projectHandle);
            // An empty guid means no active application, which is reported with its own message.
            if (activeApplicationGuid == Guid.Empty)
            {
                throw new Exception(Resources.Resources.Error_NoActiveApplicationFound_Message);
            }
            if (activeApplicationGuid != parentObjectGuid)
            {
                throw new InvalidOperationException(Resources.Resources.Error_ActiveApplicationIsNotParentApplication_Message);
            }
            // A disabled wizard is taken to mean the object was not made through the wizard, so
            // its kinematics could not be trusted.
            if (!RobotWizard.Enabled)
            {
                throw new NotSupportedException("The object with the Guid " + robotObjectGuid + " was not created with the wizard.");
            }
			// -----------------------------------------------------------------------------------

            // --- Moved ReducedAxisSpeed values from RobotWizard to RobotObject -----------------
            ElreViaHelper.ModifyObject<IRobotObject>(
                projectHandle,
                robotObjectGuid,
                robotObjectToModify =>
                {
                    // The wizard's values are written into the stored object inside the modify
                    // callback, so they are saved with the returned meta object.
                    robotObjectToModify.MainKinematics = RobotWizard.MainKinematic;
                    robotObjectToModify.ToolKinematics = RobotWizard.ToolKinematic;
                    robotObjectToModify.Limits.ReducedAxisSpeed = RobotWizard.ReducedAxisSpeedSettings;
					// The name is captured into the outer local, because
					// AddRobotProgramCallToBusTask needs it to build the program name and the
					// program call.
					robotMetaObjectName = robotObjectToModify.MetaObject.Name;
                    return robotObjectToModify.MetaObject;
                }
            );
            // -----------------------------------------------------------------------------------

            Guid busTaskGuid = ElreViaHelper.GetEtherCatMaster(projectHandle)?.GetBusTask(out _) ?? Guid.Empty;
            // An empty guid here covers both a missing EtherCAT master and a master without a bus
            // task.
            if (busTaskGuid == Guid.Empty)
            {
                // Without a bus task the robot program runs in the main task, which is created
                // first if it cannot be found.
                Guid mainTaskGuid = ElreViaHelper.GetMainTaskObjectGuid(projectHandle, robotObjectGuid);
                if (mainTaskGuid == Guid.Empty)
                {
                    AddMainTask(parentObject);
                    // Looked up again after AddMainTask, because that method returns nothing and
                    // may also return early without creating a task.
                    mainTaskGuid = ElreViaHelper.GetMainTaskObjectGuid(projectHandle, robotObjectGuid);
                }
                AddRobotProgramCallToBusTask(projectHandle, robotMetaObjectName, parentObject, mainTaskGuid);
            }
            else
            {
                AddRobotProgramCallToBusTask(projectHandle, robotMetaObjectName, parentObject, busTaskGuid);
            }
            CreateAndAddScriptTask(projectHandle, parentObjectGuid);
            // This call gets the robot object's guid, while the script task and project structure
            // get the application guid.
            CreateAndAddSoftmotionPlanningTask(projectHandle, robotObjectGuid);
            
            // CreateProjectStructure catches its own exceptions, so a failure there does not stop
            // the multi-core step below.
            CreateProjectStructure(projectHandle, parentObjectGuid);

            // The multi-core step runs last, because it looks up the planning task by name, and
            // that task is created above.
            if (ElreViaHelper.IsAtLeastElreviaV3_5SP15())
            {
                // Finds the task configuration by its name and type. The "as" cast yields null
                // when the object is not an ITaskConfigObject7, and the null-conditionals below
                // then skip the multi-core step.
                ITaskConfigObject7 taskConfigObject = APEnvironment.ObjectMgrUtilities
                    .FindObject(projectHandle, typeof(ITaskConfigObject), "Task Configuration").Object as ITaskConfigObject7;

                var targetTaskInfo = taskConfigObject?.GetITargetTaskInfo() as ITargetTaskInfo9;
                // A null task info, or a MultiCore value of false, both skip the core assignment.
                if (targetTaskInfo?.MultiCore ?? false)
                {
                    AddMultiCoreSpecificTaskConfiguration(projectHandle, taskConfigObject);
                }
            }
        }

        /// <summary>
        /// Pins the "IEC-Tasks" group to core 1 and a new "Planning" group to core 0. It then moves
        /// the planning task into the new group with priority "1". It returns quietly when the
        /// configuration, its guid or its task list is missing.
        /// </summary>
        private static void AddMultiCoreSpecificTaskConfiguration(int projectHandle, ITaskConfigObject7 taskConfigObject)
        {
            Guid taskConfigGuid = taskConfigObject?.MetaObject?.ObjectGuid ?? Guid.Empty;
            if (taskConfigObject == null || taskConfigGuid == Guid.Empty)
            {
                return;
            }

            ElreViaHelper.ModifyObject<ITaskConfigObject7>(
                projectHandle,
                taskConfigGuid,
                taskConfigObjectToModify =>
                {
                    // The group is read from the configuration passed in, and the new list is set
                    // on the object being modified.
                    ITaskGroup ethercatTaskGroup = taskConfigObject.GetTaskGroup("IEC-Tasks");
                    ethercatTaskGroup.Core = 1;

                    ITaskGroup smPlanningTaskGroup = taskConfigObject.CreateTaskGroup();
                    smPlanningTaskGroup.Groupname = SM_PLANNING_TASK_GROUP;
                    smPlanningTaskGroup.Core = 0;
                    // SetTaskGroups sets the list to these two groups only, so it holds exactly
                    // the IEC-Tasks group and the Planning group.
                    taskConfigObjectToModify.SetTaskGroups(new ITaskGroup[] { ethercatTaskGroup, smPlanningTaskGroup });
                    return taskConfigObjectToModify.MetaObject;
                }
            );

            // The configuration is re-read after the modify, so the task list reflects what was
            // stored.
            if (!APEnvironment.ObjectMgr.ExistsObject(projectHandle, taskConfigGuid))
            {
                return;
            }

            ITaskConfigObject7 taskConfig7 = APEnvironment.ObjectMgr.GetObjectToRead(projectHandle, taskConfigGuid)
                .Object as ITaskConfigObject7;
            if (taskConfig7 == null || taskConfig7.Tasks.Length == 0)
            {
                return;
            }
            // First is used with no default, so this relies on the planning task having been
            // created before this method runs.
            Guid smPlanningTaskObjectGuid = taskConfig7.Tasks
                .First(t => t.Name == SM_PLANNING_TASK_NAME).MetaObject.ObjectGuid;

            ElreViaHelper.ModifyObject<ITaskObject6>(
                projectHandle,
                smPlanningTaskObjectGuid,
                smPlanningTaskObject =>
                {
                    smPlanningTaskObject.Priority = string.Concat(MULTICORE_SPECIFIC_PLANNING_TASK_PRIO);
                    // The group name must match the Groupname set above, otherwise the task is not
                    // linked to core 0.
                    smPlanningTaskObject.TaskGroup = SM_PLANNING_TASK_GROUP;
                    return smPlanningTaskObject.MetaObject;
                }
            );
        }

        /// <summary>
        /// Ensures a main task exists under the application's task configuration and applies the
        /// Common defaults to it. It then adds a PLC_PRG call unless one is already present.
        /// </summary>
        private void AddMainTask(IMetaObjectStub applicationObjectStub)
        {
            int projectHandle = applicationObjectStub.ProjectHandle;
            ITaskConfigObject6 taskConfigObject = ElreViaHelper.GetOrCreateTaskConfigObject(projectHandle, applicationObjectStub.ObjectGuid);

            if (taskConfigObject == null)
            {
                return;
            }

            // Create the main task (IEC-Task)
            Guid mainTaskGuid = GetOrCreateTaskObject(projectHandle, taskConfigObject, Common.MAIN_TASK_NAME);

            // An empty guid or a missing object ends the setup without changing the task.
            if (mainTaskGuid == Guid.Empty || !APEnvironment.ObjectMgr.ExistsObject(projectHandle, mainTaskGuid))
            {
                return;
            }

            // Read before the modify, and used later only to create the PLC_PRG POU entry.
            ITaskObject3 newTaskObject = APEnvironment.ObjectMgr.GetObjectToRead(projectHandle, mainTaskGuid).Object as ITaskObject3;
            ElreViaHelper.ModifyObject<ITaskObject3>(
                projectHandle,
                mainTaskGuid,
                mainTaskObjectToModify =>
                {
                    // The defaults are applied whether GetOrCreateTaskObject found the task or
                    // created it.
                    SetMainTaskDefaultValues(mainTaskObjectToModify);
                    return mainTaskObjectToModify.MetaObject;
                }
            );

            // Re-read after the defaults were saved. A missing task or POU list leaves pous null,
            // and then no program is added.
            IEnumerable<IPouObject> pous = (APEnvironment.ObjectMgr.GetObjectToRead(projectHandle, mainTaskGuid).Object as ITaskObject)
                ?.POUs?.Cast<IPouObject>();

            if (pous != null)
            {
                // Compared case-insensitively, so "plc_prg" already counts as present.
                if (!pous.Any(pou => pou.Name.Equals(Common.PLC_PRG, StringComparison.InvariantCultureIgnoreCase)))
                {
                    ElreViaHelper.ModifyObject<ITaskObject>(
                        projectHandle,
                        mainTaskGuid,
                        taskObjectToModify =>
                        {
                            taskObjectToModify.POUs.Add(newTaskObject?.CreatePOU(Common.PLC_PRG));
                            return taskObjectToModify.MetaObject;
                        }
                    );
                }
            }
        }

        /// <summary>
        /// Adds the generated robot program to the application if none of that name exists. It then
        /// rewrites the given task's timing, watchdog and priority from the Common ETHERCAT
        /// constants and adds the program call to it. The same method serves the main task when no
        /// bus task exists, so that task also gets these bus settings.
        /// </summary>
        private void AddRobotProgramCallToBusTask(int projectHandle, string robotObjectName, IMetaObjectStub applicationObjectStub, Guid busTaskGuid)
        {
            // For a robot named "Robot" this yields "Robot_PRG", which matches the PROGRAM header
            // that CreateRobotPRG writes.
            string programName = robotObjectName + "_PRG";

            // Create and add the Robot_PRG program only if it does not exist
            IPOUObject robotPou = CreateRobotPRG(robotObjectName);
            // The program is built before this check and is simply discarded if a POU with the
            // name already exists.
            if (ElreViaHelper.GetIPOUObjectGuid(projectHandle, programName) == Guid.Empty)
            {
                // The object is added under the application, and -1 is passed as the last
                // AddObject argument.
                APEnvironment.ObjectMgr.AddObject(projectHandle, applicationObjectStub.ObjectGuid,
                    Guid.NewGuid(), robotPou, programName, -1);
            }

			// BusTask configuration for NETfield and CDS-A
            ElreViaHelper.ModifyObject<ITaskObject>(
                projectHandle,
                busTaskGuid,
                busTaskObjectToModify =>
                {
                    // These values overwrite whatever the task had before, on every call.
                    busTaskObjectToModify.Interval = Common.ETHERCAT_TASK_INTERVAL;
                    busTaskObjectToModify.IntervalUnit = Common.ETHERCAT_TASK_INTERVALUNIT;
                    busTaskObjectToModify.KindOf = Common.ETHERCAT_TASK_KINDOF;
                    busTaskObjectToModify.Watchdog.Enabled = Common.ETHERCAT_TASK_WATCHDOG_ENABLED;
                    busTaskObjectToModify.Watchdog.Time = Common.ETHERCAT_TASK_WATCHDOG_TIME;
                    busTaskObjectToModify.Watchdog.TimeUnit = Common.ETHERCAT_TASK_WATCHDOG_TIMEUNIT;
                    busTaskObjectToModify.Watchdog.Sensitivity = Common.ETHERCAT_TASK_WATCHDOG_SENSITIVITY;
					busTaskObjectToModify.Priority = Common.ETHERCAT_TASK_PRIORITY;

                    // Add Robot program
                    AddIPOUObject(busTaskObjectToModify, programName);

                    // AddIPOUObject above does nothing when the call is already there, so running
                    // this again does not add a duplicate.
                    return busTaskObjectToModify.MetaObject;
                }
            );
        }

        /// <summary>
        /// Copies every MAIN_TASK_* constant from Common onto the task. It does not save anything
        /// itself; the caller's ModifyObject stores the result.
        /// </summary>
        private static void SetMainTaskDefaultValues(ITaskObject3 mainTask)
        {
            mainTask.Interval = Common.MAIN_TASK_INTERVAL;
            mainTask.IntervalUnit = Common.MAIN_TASK_INTERVALUNIT;
            mainTask.KindOf = Common.MAIN_TASK_KINDOF;
            mainTask.Watchdog.Enabled = Common.MAIN_TASK_WATCHDOG_ENABLED;
            mainTask.Watchdog.Time = Common.MAIN_TASK_WATCHDOG_TIME;
            mainTask.Watchdog.TimeUnit = Common.MAIN_TASK_WATCHDOG_TIMEUNIT;
            mainTask.Watchdog.Sensitivity = Common.MAIN_TASK_WATCHDOG_SENSITIVITY;
            mainTask.Priority = Common.MAIN_TASK_PRIORITY;
            mainTask.Implicit = Common.MAIN_TASK_IMPLICIT;
            mainTask.WithinSPSTimeSlicing = Common.MAIN_TASK_WITHIN_SPS_TIME_SLICING;
            mainTask.Core = Common.MAIN_TASK_CORE;
        }

        /// <summary>
        /// Builds the default visualization tree: the visu task, a visual manager with user groups
        /// and a style, two frame visuals, a remote target client and a web client. It stops early
        /// on older versions, when the visu task already existed, or when the application already
        /// has a visual manager. Any exception is only reported through the message service.
        /// </summary>
        private void CreateProjectStructure(int projectHandle, Guid parentApplicationGuid)
        {
            try
            {
                if (!ElreViaHelper.IsAtLeastElreviaV3_5SP15())
                {
                    // don't create a VisuFbFrame wit a RemoteTargetVisualization for elrevia < 3.5.15.0
                    return;
                }

                /*** Visu Task ***/
                if (!CreateAndAddVisuTask(projectHandle, parentApplicationGuid))
                {
                    // Do not create the visu task if the task already exists
                    return;
                }

                // Do not create a visualization and remote target visualization if there is already any visualization
                Guid visualizationGuid = ElreViaHelper.FindObjectsOfType(projectHandle, typeof(IVisualManagerObject), parentApplicationGuid).FirstOrDefault();
                // FirstOrDefault on guids returns Guid.Empty when the application has no visual
                // manager.
                if (visualizationGuid != Guid.Empty)
                {
                    return;
                }

                // Create new visualization for the application default project structure
                var visualisationFactory = APEnvironment.ObjectMgr.ObjectFactoryManager.GetFactory(VISUAL_MANAGER_OBJECT_FACTORY_GUID);
                // If the factory's object is not an IVisualManagerObject5, the whole visual tree
                // is skipped without an error.
                IVisualManagerObject5 visuManagerObject = visualisationFactory.Create() as IVisualManagerObject5;
                if (visuManagerObject != null)
                {
                    // "Visualization" is the start visu name that is also given to the web client
                    // below.
                    visuManagerObject.ViewSettings.StartVisu = "Visualization";
                    visuManagerObject.ViewSettings.BestFit = false;
                    visuManagerObject.ViewSettings.ClientSizeMode = VisualClientSizeMode.AutoDetect;

                    // Each created object is added with a new guid and then passed to its
                    // factory's ObjectCreated, the same sequence the host uses for this factory.
                    Guid visuObjectGuid = APEnvironment.ObjectMgr.AddObject(
                        projectHandle, 
                        parentApplicationGuid,
                        Guid.NewGuid(),                              // new guid always!
                        visuManagerObject, 
                        visualisationFactory.ObjectBaseName,
                        -1);

                    visualisationFactory.ObjectCreated(projectHandle, visuObjectGuid);

					// Both calls need the stored guid, so they come after AddObject.
					CreateDefaultGroupsAndUsers(projectHandle, visuObjectGuid);
					SetDefaultVisualization(projectHandle, visuObjectGuid);

                    // Create remote target vusualization with a frame
                    var visualObjectFactory = APEnvironment.ObjectMgr.ObjectFactoryManager.GetFactory(VISUAL_OBJECT_FACTORY_GUID);
                    IObject visualCDSA = visualObjectFactory.Create();
					// The frame is built into the visual before it is added to the project, so it
					// is stored with the object. SetRect makes it 600 wide and 1024 high.
					CreateFrameAndAddToVisu(
                            projectHandle, 
                            parentApplicationGuid, 
                            "Zallevia_Robotics_3.FR_CDSA_D3",
                            visualCDSA as IVisualObject,
                            600,
                            1024);

                    // The name must match the StartVisu given to the remote target client below,
                    // which opens this visual first.
                    string visualCDSAName = "RTVVisualization";
                    Guid visualCDSAGuid = APEnvironment.ObjectMgr.AddObject(
                        projectHandle,
                        parentApplicationGuid, 
                        Guid.NewGuid(),                              // new guid always!
                        visualCDSA,
                        visualCDSAName,
                        -1);

                    visualObjectFactory.ObjectCreated(projectHandle, visualCDSAGuid);

                    IObject visualCDSAEmu = visualObjectFactory.Create();
                    // The second visual gets a 1210 by 1552 frame and the factory's default base
                    // name.
                    CreateFrameAndAddToVisu(
                        projectHandle,
                        parentApplicationGuid,
                        "Zallevia_Robotics_3.FR_CDSA_D3_Emulation",
                        visualCDSAEmu as IVisualObject,
						1210,
						1552);

                    string visualCDSAEmuName = visualObjectFactory.ObjectBaseName;
                    Guid visualCDSAEmuGuid = APEnvironment.ObjectMgr.AddObject(
                        projectHandle,
                        parentApplicationGuid,
                        Guid.NewGuid(),                              // new guid always!
                        visualCDSAEmu,
                        visualCDSAEmuName,
                        -1);

                    visualObjectFactory.ObjectCreated(projectHandle, visualCDSAEmuGuid);
					
					// ------------------------------------------------------------ 
                    Guid visuTargetObjectFactoryGuid = REMOTE_TARGETVISU_CLIENT_OBJECT_FACTORY_GUID;
                    IObjectFactory remoteTargetVisuObjectFactory = APEnvironment.ObjectMgr.ObjectFactoryManager.GetFactory(
                        visuTargetObjectFactoryGuid);
                    IObject visuTargetObject = remoteTargetVisuObjectFactory.Create();

                    if (visuTargetObject is IRemoteTargetVisualizationObject)
                    {
                        ((IRemoteTargetVisualizationObject)visuTargetObject).ViewSettings.StartVisu = "RTVVisualization";
                    }

                    string visuTargetObjectName = remoteTargetVisuObjectFactory.ObjectBaseName;
                    // The remote target client is added under the visual manager, not under the
                    // application.
                    Guid visuTargetObjectGuid = APEnvironment.ObjectMgr.AddObject(
                        projectHandle,
                        visuObjectGuid,
                        Guid.NewGuid(),                                  // new guid always!
                        visuTargetObject,
                        visuTargetObjectName,
                        -1);

                    remoteTargetVisuObjectFactory.ObjectCreated(projectHandle, visuTargetObjectGuid);
					// ------------------------------------------------------------ 
					
                    // Create web visualization object
                    Guid webVisualizationObjectFactoryGuid = WEBVISU_OBJECT_FACTORY_GUID;
                    var webVisualizationFactory = APEnvironment.ObjectMgr.ObjectFactoryManager.GetFactory(webVisualizationObjectFactoryGuid);
                    IWebVisualizationObject webVisuManagerObject = webVisualizationFactory.Create() as IWebVisualizationObject;
                    // Unlike the visual manager, a missing web client is thrown as an error, which
                    // the catch below reports.
                    if (webVisuManagerObject == null)
                    {
                        throw new NullReferenceException(Resources.Resources.Error_CouldNotCreate_Message + " IWebVisualizationObject");
                    }
                    webVisuManagerObject.ViewSettings.StartVisu = "Visualization";
                    webVisuManagerObject.ViewSettings.HtmFileName = "webvisu";
                    webVisuManagerObject.ViewSettings.UpdateRate = 200;
                    webVisuManagerObject.ViewSettings.CommBufferSize = 50000;
                    webVisuManagerObject.ViewSettings.BestFit = false;
                    webVisuManagerObject.ViewSettings.ClientSizeMode = VisualClientSizeMode.Specified;
                    // Sets a fixed size of 1499 wide by 1934 high, to go with the Specified size
                    // mode above.
                    webVisuManagerObject.ViewSettings.ClientSize = new System.Drawing.Size(1499, 1934);

                    string webVisuObjectName = webVisualizationFactory.ObjectBaseName;
                    // The web client is also added as a child of the visual manager.
                    Guid webVisuObjectGuid = APEnvironment.ObjectMgr.AddObject(
                        projectHandle,
                        visuObjectGuid,
                        Guid.NewGuid(),
                        webVisuManagerObject,
                        webVisuObjectName,
                        -1);

                    webVisualizationFactory.ObjectCreated(projectHandle, webVisuObjectGuid);
                }

            }
            catch (Exception ex)
            {
                // The exception is appended to the message and not rethrown, so ObjectCreated goes
                // on.
                APEnvironment.Engine?.MessageService?.Error(Resources.Resources.Error_FailedToCreateProjectStructure_Message + ex);
            }
        }

        /// <summary>
        /// Sets the visual manager's style to the last available style whose stored display name
        /// contains the theme text. If there is no match, or the settings are not the v5 kind, the
        /// style is left as it was.
        /// </summary>
        private void SetDefaultVisualization(int projectHandle, Guid visualManagerObjectGuid)
        {
			ElreViaHelper.ModifyObject<IVisualManagerObject5>(
                projectHandle,
                visualManagerObjectGuid,
                visuManagerObject =>
                {
					IVisualManagerViewSettings5 visuManagerViewSettings5 = (visuManagerObject?.ViewSettings) as IVisualManagerViewSettings5;
                    if (visuManagerViewSettings5 == null)
                    {
                        return visuManagerObject?.MetaObject;
                    }
                    // LastOrDefault picks the final match when several styles contain the text,
                    // and null when none do.
                    IStyleListItem styleListZalleviaDesignTheme = APEnvironment.StyleListHelper.GetAllAvailableStyles(null, true)
                        .LastOrDefault(t => t.DisplayNameToStore.Contains("Zallevia Design Theme"));								
					if(styleListZalleviaDesignTheme != null)
					{
						visuManagerViewSettings5.VisualizationStyle = styleListZalleviaDesignTheme.DisplayNameToStore;
					}
                    return visuManagerObject.MetaObject;
                }
            );
        }

        /// <summary>
        /// Returns true only if this call created the visu task. CreateProjectStructure stops when
        /// the task already existed, so an existing project keeps its own visualization.
        /// </summary>
        private bool CreateAndAddVisuTask(int projectHandle, Guid applicationGuid)
        {
            // Configure visualization task
            bool newlyCreated = false;
            ITaskConfigObject6 taskConfigObject = ElreViaHelper.GetOrCreateTaskConfigObject(projectHandle, applicationGuid);

            if (taskConfigObject == null)
            {
                return false;
            }

            // The callback runs only on the creation path of GetOrCreateTaskObject, so
            // newlyCreated stays false for a task that was found.
            Guid visuTaskGuid = GetOrCreateTaskObject(projectHandle, taskConfigObject, VISU_TASK_NAME, guid => newlyCreated = true);

            ElreViaHelper.ModifyObject<ITaskObject3>(
                projectHandle,
                visuTaskGuid,
                taskObjectToModify =>
                {
                    if (newlyCreated)
                    {
                        // Defaults are written only to a newly created task, and an existing one
                        // keeps its settings.
                        SetVisuTaskDefaultValues(taskObjectToModify);                        
                    }

                    // The VISU_PRG call is added to a new or existing task alike, unless it is
                    // already there.
                    AddIPOUObject(taskObjectToModify, VISU_PRG);
 
                    return taskObjectToModify.MetaObject;
                }
            );

            return newlyCreated;
        }

        /// <summary>
        /// Looks a task up by exact, case-sensitive name among the configuration's tasks and
        /// returns its guid. Otherwise it creates the task with the task factory, adds it under the
        /// configuration, runs the factory's ObjectCreated and then calls the optional callback
        /// with the new guid.
        /// </summary>
        private Guid GetOrCreateTaskObject(int projectHandle, ITaskConfigObject taskConfigObject, string taskName, Action<Guid> afterNewTaskCreated = null)
        {
            if (taskConfigObject == null)
            {
                // A null configuration is turned into an exception here, so a missing
                // configuration is reported at the start of the lookup.
                throw new NullReferenceException(Resources.Resources.Error_CouldNotCreate_Message + " ITaskConfigObject");
            }

            ITaskObject taskObject = taskConfigObject.Tasks.FirstOrDefault(x => x.Name == taskName);
            if (taskObject != null)
            {
                return taskObject.MetaObject.ObjectGuid;
            }

            var taskFactory = APEnvironment.ObjectMgr.ObjectFactoryManager.GetFactory(TASK_OBJECT_FACTORY_GUID);

            Guid taskGuid = APEnvironment.ObjectMgr.AddObject(projectHandle, 
                taskConfigObject.MetaObject.ObjectGuid, Guid.NewGuid(), taskFactory.Create(), taskName, -1);
            taskFactory.ObjectCreated(projectHandle, taskGuid);
            if (afterNewTaskCreated != null)
            {
                // The callback runs only after the task is stored and initialized, which lets
                // callers use a flag from it in a later ModifyObject.
                afterNewTaskCreated(taskGuid);
            }
            return taskGuid;
        }

        private void SetVisuTaskDefaultValues(ITaskObject3 visuTask)
        {
            visuTask.Interval = Common.VISU_TASK_INTERVAL;
            visuTask.IntervalUnit = Common.VISU_TASK_INTERVALUNIT;
            visuTask.KindOf = Common.VISU_TASK_KINDOF;
            visuTask.Watchdog.Enabled = Common.VISU_TASK_WATCHDOG_ENABLED;
            visuTask.Watchdog.Time = Common.VISU_TASK_WATCHDOG_TIME;
            visuTask.Watchdog.TimeUnit = Common.VISU_TASK_WATCHDOG_TIMEUNIT;
            visuTask.Watchdog.Sensitivity = Common.VISU_TASK_WATCHDOG_SENSITIVITY;
            visuTask.Priority = Common.VISU_TASK_PRIORITY;
            visuTask.Implicit = Common.VISU_TASK_IMPLICIT;
            visuTask.WithinSPSTimeSlicing = Common.VISU_TASK_WITHIN_SPS_TIME_SLICING;
            visuTask.Core = Common.VISU_TASK_CORE;
        }

        /// <summary>
        /// Gets or creates the script task. Its interval, kind and priority are set from Common
        /// only when the task is new, and the script program call is added if missing.
        /// </summary>
        private void CreateAndAddScriptTask(int projectHandle, Guid applicationGuid)
        {
            // Configure SMC script task
            bool newlyCreated = false;
            ITaskConfigObject6 taskConfigObject = ElreViaHelper.GetOrCreateTaskConfigObject(projectHandle, applicationGuid);

            if (taskConfigObject == null)
            {
                return;
            }

            Guid scriptTaskGuid = GetOrCreateTaskObject(projectHandle, taskConfigObject, 
                FR_SCRIPT_CALL_NAME, guid => newlyCreated = true);

            ElreViaHelper.ModifyObject<ITaskObject>(
                projectHandle,
                scriptTaskGuid,
                taskObjectToModify =>
                {
                    if (newlyCreated)
                    {
                        taskObjectToModify.Interval = Common.SCRIPT_TASK_OBJECT_INTERVAL;
                        taskObjectToModify.KindOf = Common.SCRIPT_TASK_OBJECT_KINDOF;
                        taskObjectToModify.Priority = Common.SCRIPT_TASK_OBJECT_PRIORITY;
                    }

                    // Checks the short name, while AddIPOUObject repeats the check with the
                    // qualified name, so a call stored under either name prevents a duplicate.
                    if (!HasPOU(taskObjectToModify, FR_SCRIPT_CALL_PRG))
                    {
                        AddIPOUObject(taskObjectToModify, FR_SCRIPT_CALL_PRG_FULL);
                    }
                    return taskObjectToModify.MetaObject;
                }
            );
        }

        private bool HasPOU(ITaskObject taskObject, string prgName)
        {
            // OfType skips list entries that are not IPouObject, and names are compared
            // case-insensitively with the invariant culture.
            return taskObject.POUs.OfType<IPouObject>().Any(pou => pou.Name.Equals(prgName, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Adds a call to the named program only when HasPOU finds none, so calling it twice adds
        /// one entry.
        /// </summary>
        private void AddIPOUObject(ITaskObject taskObject, string prgName)
        {
            if (HasPOU(taskObject, prgName))
            {
                return;
            }

            taskObject.POUs.Add(taskObject.CreatePOU(prgName));
        }

		/// <summary>
		/// Adds admin, service and operator groups, each with one default user from Common, plus a
		/// "none" group with no user. It stores the visual manager and then registers each group
		/// name in the global text list. A missing user management throws.
		/// </summary>
		private static void CreateDefaultGroupsAndUsers(int projectHandle, Guid visuManagerObjectGuid)
		{
            // The object is taken for modification here and stored by the SetObject call below.
            IVisualManagerObject5 visuManagerObject = APEnvironment.ObjectMgr.GetObjectToModify(projectHandle, visuManagerObjectGuid)?.Object as IVisualManagerObject5;
            IVisuUserManagement userMgmt = visuManagerObject?.CreateVisuUserManagement();

            if (userMgmt == null)
            {
                throw new NullReferenceException(Resources.Resources.Error_CouldNotCreate_Message + " IVisualManagerObject5");
            }

            // Create default administrator group and user
            IVisuGroup admins = userMgmt.GetGroups().Create(Common.VISU_DEFAULT_GROUP_ADMIN_NAME);
            userMgmt.GetGroups().AddGroupToObject(admins, -1, userMgmt);
            // The group's name is passed when the user is created, and AddMember below links the
            // user to the group object as well.
            IVisuUser defaultAdmin = userMgmt.GetUser().Create(Common.VISU_DEFAULT_USER_ADMIN_NAME, Common.VISU_DEFAULT_USER_ADMIN_FULLNAME, Common.VISU_DEFAULT_USER_ADMIN_PWD, admins.Name, "", false, true);
            userMgmt.GetUser().AddUserToObject(defaultAdmin, -1, userMgmt);
            admins.AddMember(defaultAdmin);

            // Create default service group and user
            IVisuGroup service = userMgmt.GetGroups().Create(Common.VISU_DEFAULT_GROUP_SERVICE_NAME);
            userMgmt.GetGroups().AddGroupToObject(service, -1, userMgmt);
            IVisuUser defaultService = userMgmt.GetUser().Create(Common.VISU_DEFAULT_USER_SERVICE_NAME, Common.VISU_DEFAULT_USER_SERVICE_FULLNAME, Common.VISU_DEFAULT_USER_SERVICE_PWD, service.Name, "", false, true);
            userMgmt.GetUser().AddUserToObject(defaultService, -1, userMgmt);
            service.AddMember(defaultService);

            // Create default operator group and user
            IVisuGroup operators = userMgmt.GetGroups().Create(Common.VISU_DEFAULT_GROUP_OPERATOR_NAME);
            userMgmt.GetGroups().AddGroupToObject(operators, -1, userMgmt);
            IVisuUser defaultOperator = userMgmt.GetUser().Create(Common.VISU_DEFAULT_USER_OPERATOR_NAME, Common.VISU_DEFAULT_USER_OPERATOR_FULLNAME, Common.VISU_DEFAULT_USER_OPERATOR_PWD, operators.Name, "", false, true);
            userMgmt.GetUser().AddUserToObject(defaultOperator, -1, userMgmt);
            operators.AddMember(defaultOperator);

            // Create default none group
            IVisuGroup none = userMgmt.GetGroups().Create(Common.VISU_DEFAULT_GROUP_NONE_NAME, false, 0, _3S.ElreVia.VisualObject.TimeUnit.Minute, false, "");
            userMgmt.GetGroups().AddGroupToObject(none, -1, userMgmt);

            // Stores the changed visual manager before the group names are added to the text list.
            APEnvironment.ObjectMgr.SetObject(visuManagerObject.MetaObject, true, null);

            // Each returned index is stored on its group, so the group name can be found again in
            // the global text list.
            admins.GroupNameIndex = userMgmt.GetGroups().AddGroupNameToGlobalTextList(visuManagerObjectGuid, admins.Name);
            service.GroupNameIndex = userMgmt.GetGroups().AddGroupNameToGlobalTextList(visuManagerObjectGuid, service.Name);
            operators.GroupNameIndex = userMgmt.GetGroups().AddGroupNameToGlobalTextList(visuManagerObjectGuid, operators.Name);
            none.GroupNameIndex = userMgmt.GetGroups().AddGroupNameToGlobalTextList(visuManagerObjectGuid, none.Name);
        }

        /// <summary>
        /// Builds a frame element that shows the visualization named stVisuName, sized from 0,0 to
        /// width by height, and appends it to the element list of vo. The frame is given a new
        /// identification guid and, when both types support it, the visual's unique id.
        /// </summary>
        private static void CreateFrameAndAddToVisu(int projectHandle, Guid objectGuid, string stVisuName, IVisualObject vo, int width, int height)
        {
            IFrameCreator2 frameCreator = (IFrameCreator2)Helper.ElreViaHelper.VisualElemFactory.CreateInstance("VisuFbFrame");
            frameCreator.ScaleType = VisuEnumIsotropicType.ANISOTROPIC;
            // The contained visualization is resolved against the given project and object guid.
            frameCreator.SetContainedVisualizations(new string[] { stVisuName }, projectHandle, objectGuid);
            IVisualElem frame = frameCreator.CreateVisualElement("MyFrame");
            frame.Identification = Guid.NewGuid();

            frame.SetRect(0, 0, width, height);

            IVisualElem6 newElem6 = frame as IVisualElem6;
            IVisualObject3 vo3 = vo as IVisualObject3;
            // The id is copied only when the frame is an IVisualElem6 and the visual is an
            // IVisualObject3, and is left unchanged otherwise.
            if (newElem6 != null && vo3 != null)
            {
                newElem6.Id = vo3.UniqueId;
            }
            vo.VisualElemList.Add(frame);
        }

        /// <summary>
        /// Builds an unsaved program POU for the named robot: a declaration with six BOOL inputs
        /// and an FR_Update instance, and an ST body that calls that instance with the inputs and
        /// Robot := name. It returns null when the component manager or either component cannot be
        /// created.
        /// </summary>
        private IPOUObject CreateRobotPRG(string name)
        {
            var iPOUObject = ComponentManager.Singleton?.TryCreateInstance<IPOUObject>(POUOBJECT_GUID);
            if (iPOUObject == null)
            {
                return null;
            }

            var variableDeclarations = new StringBuilder();
            // For name "Robot" the header reads "PROGRAM Robot_PRG", matching the program name
            // chosen by the caller.
            variableDeclarations.AppendFormat("PROGRAM {0}" + "\r\n", name + "_PRG");
            variableDeclarations.AppendLine("VAR");
            variableDeclarations.AppendLine("\txEnable_T1\t\t: BOOL;");
            variableDeclarations.AppendLine("\txEnable_T2\t\t: BOOL;");
            variableDeclarations.AppendLine("\txEnable_Auto\t: BOOL;");
            variableDeclarations.AppendLine("\txEnableSwitch\t: BOOL;");
            variableDeclarations.AppendLine("\txEmergencyStop\t: BOOL;");
            variableDeclarations.AppendLine("\txPowerApplied\t: BOOL;");
            variableDeclarations.AppendLine("\tfbUpdate\t\t: FR_Update;");
            // Append rather than AppendLine, so the declaration ends at END_VAR with no trailing
            // line break.
            variableDeclarations.Append("END_VAR");
            ((ITextVarDeclObject)iPOUObject.Interface).TextDocument.Text = variableDeclarations.ToString();

            var iSTImplementationObject = ComponentManager.Singleton?
                .TryCreateInstance<_3S.ElreVia.ImplementationObject.IImplementationObject>(ST_IMPLEMENTATION_OBJECT_GUID);
            if (iSTImplementationObject == null)
            {
                return null;
            }

            // The same builder is reused for the body once the declaration text has been copied
            // out.
            variableDeclarations.Clear();
            variableDeclarations.AppendLine("fbUpdate(");
            variableDeclarations.AppendLine("\tEnable_T1 := xEnable_T1,");
            variableDeclarations.AppendLine("\tEnable_T2 := xEnable_T2,");
            variableDeclarations.AppendLine("\tEnable_Auto := xEnable_Auto,");
            variableDeclarations.AppendLine("\tEnableSwitch := xEnableSwitch,");
            variableDeclarations.AppendLine("\tEmergencyStop := xEmergencyStop,");
            variableDeclarations.AppendLine("\tPowerApplied := xPowerApplied,");
            // Output parameters are left unconnected by writing "=>" with nothing after it.
            variableDeclarations.AppendLine("\tT1 => ,");
            variableDeclarations.AppendLine("\tT2 => ,");
            variableDeclarations.AppendLine("\tEmergencyStop => ,");
            variableDeclarations.AppendLine("\tAuto => ,");
            // For name "Robot" this writes "Robot := Robot", passing the robot object of that name
            // to the function block.
            variableDeclarations.AppendFormat("\tRobot := {0}" + "\r\n", name);
            variableDeclarations.AppendLine(");");

            // The implementation must be attached before the cast, because the text is set through
            // the POU's Implementation property.
            iPOUObject.Implementation = iSTImplementationObject;
            ((ISTImplementationObject)iPOUObject.Implementation).TextDocument.Text = variableDeclarations.ToString();
            return iPOUObject;
        }

        #endregion

	}
}
