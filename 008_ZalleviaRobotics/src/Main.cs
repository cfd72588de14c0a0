namespace Zallevia.Robotics
{
    using System;
    using System.Linq;
    using _3S.ElreVia;
    using _3S.ElreVia.Core;
    using _3S.ElreVia.Core.Components;
    using _3S.ElreVia.Core.LanguageModel;
    using _3S.ElreVia.Core.Objects;
    using _3S.ElreVia.Core.Online;
    using Zallevia.Robotics.Helper;
    using Zallevia.Robotics.Resources;
    using Zallevia.Robotics.Robot.RobotObjectHandle;
    using Resources_Robot = Zallevia.Robotics.Resources.Resources;

    /// <summary>
    /// system instance for ZalleviaRobotics.
    /// </summary>
    [SystemInterface("Zallevia.Robotics.ISystemInstance")]
    [TypeGuid("{EC392176-3D95-4CDA-AB0B-37087758B7A6}")]
    public class Main : ISystemInstanceRequiresInitialization
    {
        #region Static Events ------------------------------------------------------------------

        /// <inheritdoc/>
        public static event EventHandler ProjectLoadFinished;

        #endregion Static Events ---------------------------------------------------------------

        #region Static Event handling ----------------------------------------------------------

        private static void OnProjectLoadFinished() => ProjectLoadFinished?.Invoke(null, null);

        #endregion Static Event handling ----------------------------------------------------------
        
        /// <summary>
        /// <see cref="ISystemInstance.OnAllSystemInstancesAvailable"/>
        /// </summary>
        public void OnAllSystemInstancesAvailable()
        {
            this.AttachEvents();
        }

        #region Events-------------------------------------------------------------------------

        /// <summary>
        /// Attaches the events.
        /// </summary>
        private void AttachEvents()
        {
            APEnvironment.ObjectMgr.ProjectLoadFinished += OnProjectLoadFinished;
            APEnvironment.LanguageModelMgr.AfterLazyLibraryLoad += this.OnAfterLazyLibraryLoad;
            APEnvironment.ObjectMgr.ObjectAdding += this.ObjectMgrOnObjectAdding;
            APEnvironment.ObjectMgr.ObjectAdded += this.ObjectMgrOnObjectAdded;
            APEnvironment.ObjectMgr.ObjectRemoving += this.ObjectMgrOnObjectRemoving;
            APEnvironment.ObjectMgr.ObjectRemoved += this.ObjectMgrOnObjectRemoved;
        }

        private void OnAfterLazyLibraryLoad(object sender, EventArgs e)
        {
            PutLMIfLoadFinished();
        }

        private static void OnProjectLoadFinished(object sender, ProjectLoadFinishedEventArgs e)
        {
            var prj = APEnvironment.Engine?.Projects?.GetProjectByHandle(e.ProjectHandle);
            if (prj == null)
            {
                return;
            }

            // For LMs and libraries the success of the PutLM signals the completion. For normal projects it is the completion of the load of the project objects.
            if (prj.HasAttribute(ProjectAttributes.ProvidesLanguageModel))
            {
                PutLMIfLoadFinished();
            }
        }

        private static void PutLMIfLoadFinished()
        {
            if (!IsProjectLoaded())
            {
                return;
            }

            // Wait until both are finished.
            if (APEnvironment.Engine?.Projects?.PrimaryProject == null)
            {
                return;
            }

            OnProjectLoadFinished();
        }

        /// <summary>
        /// Determines whether project is loaded.
        /// </summary>
        /// <returns>true, if project is loaded; otherwise false</returns>
        private static bool IsProjectLoaded()
        {
            var objectMgr = APEnvironment.ObjectMgr;
            if (APEnvironment.Engine.Projects.PrimaryProject == null)
            {
                return false;
            }

            int nObjectsRemaining = 0;
            if (APEnvironment.Engine.Projects.Projects.Any(prj =>
                                                               prj.HasAttribute(ProjectAttributes.ProvidesLanguageModel)
                                                            && !objectMgr.IsLoadProjectFinished(prj.Handle, ref nObjectsRemaining)))
            {
                return false;
            }

            // The LM load is asynchronous. Put-LM becomes successful after the OnProjectLoadFinished event.
            return APEnvironment.LanguageModelMgr.PendingLibrariesInLoadQueue == 0;
        }

        /// <summary>
        /// Handles the ObjectAdding event of the ObjectMgr control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="objectAddingEventArgs">object containing the event data.</param>
        private void ObjectMgrOnObjectAdding(
            object sender,
            ObjectAddingEventArgs objectAddingEventArgs)
        {
            var device = ElreViaHelper.GetOnlineDevice(objectAddingEventArgs.ProjectHandle);
            if (device?.IsConnected != true)
            {
                return;
            }

            var objectToAdd = objectAddingEventArgs.Object;

            if ((objectToAdd is IFTLProgramObject) || (objectToAdd is IFTLProjectObject) || (objectToAdd is IFTLProjectVariablesObject) || (objectToAdd is IFTLGlobalVarList))
            {
                APEnvironment.OnlineUIMgr?.BeginAllowOnlineModification();
            }
        }

        /// <summary>
        /// Handles the ObjectRemoving event of the ObjectMgr control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="objectRemovingEventArgs">object containing the event data.</param>
        private void ObjectMgrOnObjectRemoving(
            object sender,
            ObjectCancelEventArgs objectRemovingEventArgs)
        {
            var device = ElreViaHelper.GetOnlineDevice(objectRemovingEventArgs.ProjectHandle);
            if (device?.IsConnected != true)
            {
                return;
            }

            var objectToRemove = APEnvironment.ObjectMgr.GetObjectToRead(objectRemovingEventArgs.ProjectHandle, objectRemovingEventArgs.ObjectGuid).Object;
            
            if ((objectToRemove is IFTLProgramObject) || (objectToRemove is IFTLProjectObject) || (objectToRemove is IFTLProjectVariablesObject) || (objectToRemove is IFTLGlobalVarList))
            {
                APEnvironment.OnlineUIMgr?.BeginAllowOnlineModification();
            }

            if (objectToRemove is IRobotObject || objectToRemove is IRobotObjectHandle || (objectToRemove is IRobotContainerObject))
            {
                // Cannot delete while logged in. ElreVia will not prevent that. Robot handles are not updated.
                objectRemovingEventArgs.Cancel(new OnlineManagerException(string.Format(Resources_Robot.Error_CouldNotDeleteWhileLoggedIn_Message, objectToRemove.MetaObject?.Name ?? "")));
                APEnvironment.OnlineUIMgr?.EndAllowOnlineModification();
            }
        }

        /// <summary>
        /// Handles the ObjectAdded event of the ObjectMgr control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">object containing the event data.</param>
        private void ObjectMgrOnObjectAdded(object sender, ObjectEventArgs e)
        {
            APEnvironment.OnlineUIMgr?.EndAllowOnlineModification();
        }
        
        /// <summary>
        /// Handles the ObjectRemoved event of the ObjectMgr control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="objectRemovedEventArgs">object containing the event data.</param>
        private void ObjectMgrOnObjectRemoved(object sender, ObjectRemovedEventArgs objectRemovedEventArgs)
        {
            APEnvironment.OnlineUIMgr?.EndAllowOnlineModification();
        }

        #endregion Events----------------------------------------------------------------------
    }
}
