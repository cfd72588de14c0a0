using System;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Utilities;
using Zallevia.Robotics.Helper;

namespace Zallevia.Robotics.Robot.RobotObjectHandle
{
    /// <summary>
    /// Robot object factory.
    /// </summary>
    [TypeGuid( "{52CA105B-32F9-4971-9ACC-3EF162F00CBC}" )]
        public class RobotObjectHandleFactory : IObjectFactory {

        /// <summary>
        /// Gets the Guid for this value type as a string.
        /// </summary>
        public const String ClassGuid = "{52CA105B-32F9-4971-9ACC-3EF162F00CBC}";

        /// <summary>
        /// Gets the namespace GUID of this object type.
        /// </summary>
        public Guid Namespace => Common.GUID_POU_NAMESPACE;

        /// <summary>
        /// Gets default path of this object type in the object tree.
        /// </summary>
        public String Name => RobotObjectBase.DefaultName;

        /// <summary>
        /// Gets the description.
        /// </summary>
        public String Description => Zallevia.Robotics.Resources.Resources.RobotObjectDescription;

        /// <summary>
        /// Gets the small icon for upenv explorer.
        /// </summary>
        public System.Drawing.Icon SmallIcon => new System.Drawing.Icon(Zallevia.Robotics.Resources.Resources.robot, new System.Drawing.Size(16, 16));

        /// <summary>
        /// Gets the large icon.
        /// </summary>
        public System.Drawing.Icon LargeIcon => Resources.Resources.robot;

        /// <summary>
        /// Gets the object configuration wizard page.
        /// </summary>
        public System.Windows.Forms.Control WizardPage => _wizard;

        /// <summary>
        /// Gets the control for editing the object onject with the wizard
        /// </summary>
        /// <remarks>This control should be a shared instance amond all
        /// value factories</remarks>
        public System.Windows.Forms.Control ObjectNameControl => _wizard?.NameControl;

        /// <summary>
        /// Gets the base name of the object (no postfix added).
        /// </summary>
        public String ObjectBaseName => Name;

        /// <summary>
        /// Gets the object's type.
        /// </summary>
        public Type ObjectType => typeof( Zallevia.Robotics.Robot.RobotObjectHandle.RobotObjectHandle );

        /// <summary>
        /// Gets the object's embedded types.
        /// </summary>
        public Type[] EmbeddedObjectTypes => null;

        /// <summary>
        /// Determines whether a given object can be used as a parent for the new object.
        /// </summary>
        /// <param name="parentObject">Parent object.</param>
        /// <returns>True if the factory can create an object as child of the given <paramref name="parentObject"/>.</returns>
        public Boolean AcceptsParentObject( IObject parentObject )
        {
            return RobotObjectBase.AcceptsParent( parentObject );
        }

        /// <summary>
        /// Create the object when no wizard is available.
        /// </summary>
        /// <returns>RobotObject</returns>
        public IObject Create()
        {
            return Create( new String[0] );
        }

        /// <summary>
        /// Creates a new Robot Object when states are passed.
        /// </summary>
        /// <param name="stBatchArguments">Any initialization state.</param>
        /// <returns>RobotObject</returns>
        public IObject Create( String[] stBatchArguments )
        {
            return new RobotObjectHandle();
        }

        /// <summary>
        /// Called after a new robot object is created.
        /// Create an FTL Project, add a RobotObject tho this handle and set additional props on that RobotObject.
        /// </summary>
        /// <param name="projectHandle">Opened project bearing the new dataunit object.</param>
        /// <param name="guidObject">Guid of the new object.</param>
        public void ObjectCreated( int projectHandle, Guid guidObject )
        {
            LinkRobotObject( projectHandle, guidObject, true );
        }

        private static RobotObject.RobotWizard _wizard = new RobotObject.RobotWizard();

        private delegate void RemoveTempObjects( int projectHandle, Guid robotObjectHandleGuid, Guid createdRobotGuid );

        private static void LinkRobotObject( int projectHandle, Guid robotObjectHandleGuid, bool addFtlProjectsContainer )
        {
            // delegate to remove objects that are created anyway
            var RemoveCreatedObjects = new RemoveTempObjects( ( _projectHandle, _robotObjectHandleGuid, _createdRobotGuid ) =>
                            {
                                if ( _createdRobotGuid != Guid.Empty ) // delete created robot if guid is set
                                {
                                    try
                                    {
                                        APEnvironment.ObjectMgr.RemoveObject( _projectHandle, _createdRobotGuid );
                                    }
                                    catch
                                    {
                                        // object could not be removed yet, but we don't care as we cannot handle such possible errors
                                    }
                                }
                                try
                                {
                                    APEnvironment.ObjectMgr.RemoveObject( _projectHandle, _robotObjectHandleGuid ); // delete always
                                }
                                catch
                                {
                                    // object could not be removed yet, but we don't care as we cannot handle such possible errors
                                }
                            } );

            IObjectFactory ofac = APEnvironment.ObjectMgr.ObjectFactoryManager.GetFactory( new Guid( "{41DCE9A6-742B-4C07-BAA3-91EA2E9F94F7}" ) );
            // create robot object first, to catch robot exceptions BEFORE handle objects are created and become referencable from ftl project (#694855)
            var robotObject = (IRobotObject) ofac.Create();

            // Get the real application
            IMetaObjectStub handleObjectParent = ElreViaHelper.GetParentApplication( projectHandle, robotObjectHandleGuid );

            // prevent open document from renaming acutal object (#694085)
            string ModifiedHandleName = APEnvironment.ObjectMgr.GetMetaObjectStub( projectHandle, robotObjectHandleGuid ).Name;

            var createdRobotGuid = System.Guid.Empty;
            try {
                createdRobotGuid = ( (IObjectManager3) APEnvironment.ObjectMgr ).AddObjectUnchecked( projectHandle,
                                    handleObjectParent.ObjectGuid, // parent Guid
                                    System.Guid.NewGuid(),
                                    (IObject) robotObject,
                                    ModifiedHandleName, //baseName of the object
                                    -1 );
                ofac.ObjectCreated( projectHandle, createdRobotGuid );
            }
            catch ( Exception e ) {
                RemoveCreatedObjects( projectHandle, robotObjectHandleGuid, createdRobotGuid );
                APEnvironment.Engine?.MessageService.Error(
                    String.Format( Zallevia.Robotics.Resources.Resources.Error_FailedToCreateLinkedRobotObject_Message, createdRobotGuid, robotObjectHandleGuid )
                    + "\n\n"
                    + e.Message );
                return;
            }

            if (addFtlProjectsContainer) {
                // Create FTL projects container
                IObjectFactory containerFactory = APEnvironment.ObjectMgr.ObjectFactoryManager.GetFactory( new Guid( "{44A299CB-E504-424B-9EA7-B0FF38C53FA9}" ) );
                IFTLProjectContainerObject containerImpl = (IFTLProjectContainerObject) containerFactory.Create();
                try
                {
                    Guid guidContainer = APEnvironment.ObjectMgr.AddObject( projectHandle,
                                        robotObjectHandleGuid, //The GUID of the parent object
                                        System.Guid.NewGuid(), //a generated GUID
                                        containerImpl,
                                        Zallevia.Robotics.FTLProjectsContainer.FTLProjectsContainerObject.DefaultName, //baseName of the object
                                        -1 ); //index
                    containerFactory.ObjectCreated( projectHandle, guidContainer );
                }
                catch ( ObjectNameNotUniqueException2 ) // ok, this object already exists (download project)
                {
                }
            }

            // IMPORTANT: modify the created robotobject only if the event was fired by the Wizard
            Helper.ElreViaHelper.ModifyObject<IRobotObject>(projectHandle, createdRobotGuid, (robotObjectToModify) =>
            {                
                if ( _wizard == null ) throw new System.NullReferenceException( (Zallevia.Robotics.Resources.Resources.Error_CouldNotCreate_Message + " RobotWizard" ) );

                // this must be called before enabling wizard
                if (_wizard.Enabled == false) throw new System.NotSupportedException( "The object with the Guid " + createdRobotGuid + " was not created with the wizard." );

                robotObjectToModify.MainKinematics = _wizard.MainKinematic;
                robotObjectToModify.ToolKinematics = _wizard.ToolKinematic;
                robotObjectToModify.Limits.ReducedAxisSpeed = _wizard.ReducedAxisSpeedSettings;

                if ( _wizard.MainKinematic?.FBName != null ) {
                    string RepModeOut = "";
                    if ( _wizard.MainKinematic.FBName.Equals( Common.ZALLEVIA_IDENTIFIER_TRIPOD ) )
                    {
                        RepModeOut = Common.RepositionModeType.Linear.ToString();
                    }
                    else if (_wizard.MainKinematic.FBName.StartsWith( Common.ZALLEVIA_IDENTIFIER ))
                    {
                        RepModeOut = Common.RepositionModeType.PTP.ToString();
                    }
                    // write to limits
                    robotObjectToModify.Limits.RepositionMode = RepModeOut;
                }
                return robotObjectToModify.MetaObject;
            } );

            Helper.ElreViaHelper.ModifyObject<IRobotObjectHandle>(projectHandle, robotObjectHandleGuid, (handleObject) => {
                handleObject.SetLinkedRobotObject( createdRobotGuid, robotObject ); // must be called before OnlineCreate (Download)
                return handleObject.MetaObject;
            });
            
            // Create new wizard page for the next robot object
            _wizard = new RobotObject.RobotWizard();
        }
    }
}
