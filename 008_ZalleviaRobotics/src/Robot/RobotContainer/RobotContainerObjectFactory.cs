/*
 * Supplies the robot container object to the object manager and finishes each new container in
 * three steps. First it creates a child global variable list through that list's own factory and
 * attaches it. Next it makes the parent application reference the newest installed robotics
 * library, respecting any placeholder resolution. Last it adds a popup holding the synchronisation
 * command to the user's menu configuration. One lazily built wizard page is shared by every wizard
 * and name-control property. Batch creation ignores its arguments and takes the same path as
 * interactive creation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _3S.ElreVia;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.IECTextEditor;
using _3S.ElreVia.LibManObject;
using _3S.ElreVia.ObjectManagerUtilities;
using _3S.ElreVia.TextDocument;
using _3S.ElreVia.VarDeclObject;
using Zallevia.Robotics.Helper;
using Zallevia.Robotics.Resources;
using Zallevia.Robotics.Robot.FtlGvl;
using Zallevia.Robotics.Robot.RobotContainer;

namespace Zallevia.Robotics.Robot.RobotContainer
{
    [TypeGuid("76D309EA-A4A6-4434-B9DF-301CC415FC48")]
    public class RobotContainerObjectFactory : IObjectFactory3
    {
        /// <summary>
        /// Library queries and the installed-library search accept any of these three vendor
        /// strings, so a library published under any of them counts as the required one.
        /// </summary>
        private const string COMPANY_NAME = "Zallevia SE & Co. KG";
        private const string COMPANY_NAME_PLAIN = "Zallevia";
        private const string COMPANY_NAME_OLD = "Zallevia AG & Co. KG";

        /// <summary>
        /// Used both as the library title to match and as the prefix ("title,") that marks
        /// placeholder entries for this library.
        /// </summary>
        private const string ROBOTIC_REQUIRED_ZALLEVIA_LIB_NAME = "Zallevia_Robotics_3";

        private static readonly Guid MANAGEDLIBRARYMANAGER_GUID = new Guid("{2846AD45-4AB1-4511-8FB7-FA0376C588D6}");

        private RobotObjectWizardDialogPage _robotWizardPage;

        /// <summary>
        /// Created on first access, so WizardPage, ObjectNameControl and GetWizardPage all return
        /// the same page instance and the same name text box.
        /// </summary>
        private RobotObjectWizardDialogPage RobotWizardPage => _robotWizardPage ?? (_robotWizardPage = new RobotObjectWizardDialogPage());

        public IObject Create()
        {
            return new RobotContainerObject();
        }

        public IObject Create(string[] stBatchArguments)
        {
            return Create();
        }

        /// <summary>
        /// Order matters: the list is added under the new container before its factory is notified,
        /// and the libraries go to the container's parent application rather than the container
        /// itself.
        /// </summary>
        public void ObjectCreated(int projectHandle, Guid guidObject)
        {
            var ftlGvlObjectFactory = APEnvironment.ObjectMgr.ObjectFactoryManager.GetFactory(new Guid("46ED1888-08EF-46A8-9512-61C299550DF9"));
            // The cast requires that the factory found under this GUID produces an
            // IFTLGlobalVarList; the list's constructor already fills in its default declaration
            // text.
            var ftlGlobalVarList = (IFTLGlobalVarList) ftlGvlObjectFactory.Create();
            Guid global = APEnvironment.ObjectMgr.AddObject(projectHandle, guidObject, Guid.NewGuid(), ftlGlobalVarList, FTLGlobalVarList.DefaultName, -1);
            // The list's factory is told about the object only after it exists in the project,
            // using the GUID the object manager returned.
            ftlGvlObjectFactory.ObjectCreated(projectHandle, global);

            IMetaObjectStub parentApplication = ElreViaHelper.GetParentApplication(projectHandle, guidObject);
            LoadRoboticLibraries(projectHandle, parentApplication.ObjectGuid);

            AddFTLCommandMenuEntries();
        }

        public bool AcceptsParentObject(IObject parentObject)
        {
            return RobotContainerObject.AcceptsParent(parentObject);
        }

        public Guid Namespace => Common.GUID_POU_NAMESPACE;

        public string Name => RobotContainerObject.DefaultName;

        public string Description => Resources.Resources.RobotContainerFactoryDescription;

        /// <summary>
        /// A new 16x16 icon is built on every call, and LargeIcon reuses it, so both sizes are
        /// identical.
        /// </summary>
        public Icon SmallIcon => new Icon(Resources.Resources.robotcontainer, new Size(16, 16));

        public Icon LargeIcon => SmallIcon;

        public Control WizardPage => RobotWizardPage;

        public Control ObjectNameControl => RobotWizardPage.NameEditControl;

        public string ObjectBaseName => Name;

        public Type ObjectType => typeof(RobotContainerObject);

        public Type[] EmbeddedObjectTypes => null;

        /// <summary>
        /// No batch arguments are produced, which matches AssignBatchArgumentsToWizardPage and the
        /// three-argument ObjectCreated ignoring them.
        /// </summary>
        public string[] CreateBatchArgumentsFromWizardPage(Control wizardPage) => null;

        public void AssignBatchArgumentsToWizardPage(Control wizardPage, string[] stsArguments)
        {
            // supports batch creation without args
        }

        public void ObjectCreated(int projectHandle, Guid guidObject, string[] unusedStsArguments)
        {
            ObjectCreated(projectHandle, guidObject);
        }

        public Control GetWizardPage(int projectHandle, Guid optParentObjectGuid) => RobotWizardPage;

        /// <summary>
        /// Edits the menu configuration stored per active profile and per user, and saves it back.
        /// Any exception becomes a warning, so a menu failure never aborts object creation.
        /// </summary>
        private static void AddFTLCommandMenuEntries()
        {
            try
            {
                IMenuConfiguration menuConfiguration = (APEnvironment.Engine?.Frame as IFrame7)?.Configuration?.LoadMenuConfiguration(ComponentManager.Singleton.ActiveProfileName, Environment.UserName);
                // Creating a second container finds the command already present and stops here, so
                // the entry is never duplicated; a missing configuration also ends the method.
                if (menuConfiguration?.FindCommandMenuItem(Common.GUID_SYNC_DIALOG_COMMAND) != null || menuConfiguration == null)
                {
                    return;
                }

                IPopupMenuItem robotAppProxyMenuItem = menuConfiguration.CreatePopupMenuItem(Common.FTL_MENU_ITEM_TEXT);
                ICommandMenuItem ftlSyncDialogMenuItem = menuConfiguration.CreateCommandMenuItem(Common.GUID_SYNC_DIALOG_COMMAND);
                robotAppProxyMenuItem.Items.Add(ftlSyncDialogMenuItem);
                int numberOfMenuEntries = menuConfiguration.Items?.Count ?? 0;
                // Caps the position at 5. With 8 top-level entries the popup goes to index 5 and
                // becomes the sixth entry; with 3 entries it lands at index 3, the end.
                int indexForRobotMenuItem = numberOfMenuEntries > 5 ? 5 : numberOfMenuEntries;
                menuConfiguration.Items?.Insert(indexForRobotMenuItem, robotAppProxyMenuItem);
                ((IFrame7) APEnvironment.Engine.Frame).Configuration.SaveMenuConfiguration(ComponentManager.Singleton.ActiveProfileName, Environment.UserName, menuConfiguration);

                // Reached only after a successful save, so the user is told only when the menu
                // really changed.
                APEnvironment.Engine?.MessageService?.Information(Resources.Resources.Information_AddedFTLMenuEntry_Message);
            }
            catch (Exception)
            {
                APEnvironment.Engine?.MessageService?.Warning(Resources.Resources.Error_CouldNotAddMenuEntry_Message);
            }
        }

        /// <summary>
        /// Collects existing references to the required library under all three vendor names, both
        /// without and with the placeholder flag. It then picks the newest installed copy. If a
        /// placeholder exists, the library is resolved through it; otherwise it is referenced
        /// directly, and nothing is loaded when that exact display name is already present.
        /// </summary>
        private void LoadRoboticLibraries(int projectHandle, Guid applicationGuid)
        {
            var managedLibraryManager = ComponentManager.Singleton?.TryCreateInstance<IManagedLibraryManager>(MANAGEDLIBRARYMANAGER_GUID);
            // Without the managed library manager the method returns silently; a missing
            // ILibraryLoader14 below throws instead.
            if (managedLibraryManager == null)
            {
                return;
            }

            var allAvailableLibraries = managedLibraryManager.GetAllLibraries(true);

            if (!(ComponentManager.Singleton?.InstanceFactory.TryGetSystemInstance<ILibraryLoader>() is ILibraryLoader14
                libraryLoader))
            {
                throw new NullReferenceException($"{Resources.Resources.Error_CouldNotCreate_Message} ILibraryLoader14");
            }

            var alreadyReferencedLibs = new List<string>();

            string[] referencedLibs = libraryLoader.GetReferencedLibraries(projectHandle, applicationGuid,
                ROBOTIC_REQUIRED_ZALLEVIA_LIB_NAME, COMPANY_NAME_OLD, true, false);
            string[] referencedLibsNew = libraryLoader.GetReferencedLibraries(projectHandle, applicationGuid,
                ROBOTIC_REQUIRED_ZALLEVIA_LIB_NAME, COMPANY_NAME, true, false);
            string[] referencedLibsNew2 = libraryLoader.GetReferencedLibraries(projectHandle, applicationGuid,
                ROBOTIC_REQUIRED_ZALLEVIA_LIB_NAME, COMPANY_NAME_PLAIN, true, false);

            // Merged across the three vendor names, so a reference counts no matter which vendor
            // string it was made under.
            alreadyReferencedLibs.AddRange(referencedLibs);
            alreadyReferencedLibs.AddRange(referencedLibsNew);
            alreadyReferencedLibs.AddRange(referencedLibsNew2);

            // We need libraries with placeholders too
            var referencedLibsPlaceholders = new List<string>();
            string[] referencedLibsPlaceholder = libraryLoader.GetReferencedLibraries(projectHandle, applicationGuid,
                ROBOTIC_REQUIRED_ZALLEVIA_LIB_NAME, COMPANY_NAME_OLD, true, true);
            string[] referencedLibsPlaceholderNew = libraryLoader.GetReferencedLibraries(projectHandle, applicationGuid,
                ROBOTIC_REQUIRED_ZALLEVIA_LIB_NAME, COMPANY_NAME, true, true);
            string[] referencedLibsPlaceholderNew2 = libraryLoader.GetReferencedLibraries(projectHandle, applicationGuid,
                ROBOTIC_REQUIRED_ZALLEVIA_LIB_NAME, COMPANY_NAME_PLAIN, true, true);
            referencedLibsPlaceholders.AddRange(referencedLibsPlaceholder);
            referencedLibsPlaceholders.AddRange(referencedLibsPlaceholderNew);
            referencedLibsPlaceholders.AddRange(referencedLibsPlaceholderNew2);

            // Keeps only entries that appear when the last flag is true and not when it is false;
            // only these are inspected for placeholders below.
            var allPLaceholderLibsExceptFromAlreadyReferenced = referencedLibsPlaceholders.Except(alreadyReferencedLibs).ToList();

            // Sorting by descending Version before FirstOrDefault means that when several matching
            // copies are installed, the highest version is chosen.
            IManagedLibrary lib = 
                allAvailableLibraries.OrderByDescending(v => v.Version).FirstOrDefault(l =>
                    l.Title == ROBOTIC_REQUIRED_ZALLEVIA_LIB_NAME &&
                    (l.Company == COMPANY_NAME_OLD || l.Company == COMPANY_NAME || l.Company == COMPANY_NAME_PLAIN));

            if (lib == null)
            {
                // The container and its variable list stay created; only the library reference is
                // skipped.
                APEnvironment.Engine?.MessageService?.Warning(
                    string.Format(Resources.Resources.Error_FailedToLoadLibrary_Message, ROBOTIC_REQUIRED_ZALLEVIA_LIB_NAME));
                return;
            }

            // Check if there are any placeholder resolutions on the required lib

            if (allPLaceholderLibsExceptFromAlreadyReferenced
                .Any(displayName => displayName.StartsWith(lib.Title + ","))) // check if there are any placeholders attached to the required lib
            {
                // Runs only when a placeholder for this title exists. It re-resolves unless some
                // entry already equals the chosen display name.
                if (allPLaceholderLibsExceptFromAlreadyReferenced
                    .All(x => x != lib.DisplayName)) // check if the correct version was pre-resolved
                {
                    // The library title serves as the placeholder name and the newest copy's
                    // display name as its resolution, using the loader's default resolver type.
                    libraryLoader.LoadPlaceholderLibrary(ROBOTIC_REQUIRED_ZALLEVIA_LIB_NAME, lib.DisplayName, projectHandle,
                        applicationGuid, libraryLoader.DefaultPlaceholderResolverTypeGuid, false);
                }
            }
            else
            {
                if (alreadyReferencedLibs
                    .All(x => x != lib.DisplayName)) // check if the correct version is already referenced - we must not load two identical libs
                {
                    libraryLoader.LoadLibrary(lib.DisplayName, projectHandle, applicationGuid, false);
                }
            }
        }
    }
}
