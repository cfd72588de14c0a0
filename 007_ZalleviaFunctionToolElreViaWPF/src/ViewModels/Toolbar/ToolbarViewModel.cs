/*
 * Builds the toolbar for one workspace: a single popup menu filtered from the application frame's
 * menu configuration, plus two button groups, one for offline editing and building and one for
 * online debugging. The constructor builds the menu and then adjusts which items each submenu
 * shows. Login and logout events switch OnlineVisibility and OfflineVisibility so that one group
 * shows at a time. Only applications under the workspace's root object count, or any application
 * when that root is Guid.Empty. Handlers attached to the online manager, the project list and the
 * primary project's selection are detached when the workspace raises Disposed.
 */
namespace Zallevia.FunctionTool.ElreViaWPF.ViewModels.Toolbar
{
    using Zallevia.FunctionTool.ElreViaService;
    using ElreVia = Zallevia.FunctionTool.ElreViaService.ElreVia;
    using Zallevia.FunctionTool.ElreViaService.Commands;
    using Zallevia.FunctionTool.ElreViaService.View;
    using Zallevia.FunctionTool.ElreViaWPF.ViewModels.Menu;
    using Zallevia.ToolSuite.SDK;
    using log4net;
    using ACE = _3S.ElreVia.Core;
    using ACO = _3S.ElreVia.Core.Objects;
    using ACV = _3S.ElreVia.Core.Views;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Threading;

    /// <summary>
    /// View model bound by the toolbar view: the view picks OfflineButtons or OnlineButtons through
    /// the two complementary visibility properties, and MenuItems feeds the popup menu.
    /// </summary>
    public class ToolbarViewModel : BindableBase
    {
        /// <summary>
        /// Each button collection receives exactly one GroupViewModel in the constructor, and the
        /// same ElreviaMenu instance sits at the head of both groups.
        /// </summary>
        private readonly ObservableCollection<object> _offlineButtons;
        private readonly ObservableCollection<object> _onlineButtons;
        private readonly ListCommandMenuItemViewModel _addObjectMenuItemViewModel;
        /// <summary>
        /// The two visibility fields are kept opposite by UpdateOnlineState(bool): one is Visible
        /// while the other is Hidden.
        /// </summary>
        private Visibility _onlineVisibility;
        private Visibility _offlineVisibility;

        public ToolbarViewModel(Workspace workspace)
        {
            Workspace = workspace;
            _offlineButtons = new ObservableCollection<object>();
            _onlineButtons = new ObservableCollection<object>();

            var primaryProject = APEnvironment.Engine.Projects.PrimaryProject;

            // Handlers are attached before the logged-in applications are read, so the initial
            // state below is taken after subscription.
            APEnvironment.OnlineMgr.AfterApplicationLogin += OnlineMgr_AfterApplicationLogin;
            APEnvironment.OnlineMgr.AfterApplicationLogout += OnlineMgr_AfterApplicationLogout;

            var loggedInApplications = APEnvironment.OnlineMgr.GetLoggedInApplications(false);
            // An empty root GUID means the workspace spans the whole project, so any logged-in
            // application makes the toolbar online.
            if (Workspace.RootObjectGuid == Guid.Empty)
            {
                UpdateOnlineState(loggedInApplications.Any());
            }
            else if (primaryProject != null)
            {
                // Otherwise only applications found beneath the workspace's root node count; if
                // that root is not in the project structure, the toolbar starts offline.
                var projectStructure = APEnvironment.ObjectMgr.GetProjectStructure(primaryProject.Handle);
                var rootNode = projectStructure.FindNode(Workspace.RootObjectGuid, true);
                UpdateOnlineState(rootNode != null && loggedInApplications.Any(app => rootNode.FindNode(app.ApplicationGuid, true) != null));
            }

            // The command object comes from the shared command manager, so setting CyclicUpdate
            // here changes it for every holder of that command, not only this toolbar.
            var addObject = ((ListCommand)ElreVia.Singleton.CommandManager.GetCommand(TypeGuids.Commands.Project.AddObjectList));
            addObject.CyclicUpdate = true;
            AddObjectMenu = new ListCommandMenuItemViewModel(addObject.CommandGuid, addObject, workspace);

            // Only top-level entries that are popup menus pass OfType, and any whose DefaultName
            // is in excludeList are dropped before the menu view models are created under the
            // "ELREVIA" root.
            var menuConfiguration = ElreVia.Singleton.GetInstance<Frame>().MenuConfiguration;
            var excludeList = new HashSet<string> { "File", "Tools", "Composer", "Window", "Help" };
            var filtered = menuConfiguration.Items.OfType<ACV.IPopupMenuItem>().Where(item => !excludeList.Contains(item.DefaultName));
            ElreviaMenu = new PopupMenuItemViewModel("ELREVIA", string.Empty, MenuItemViewModelFactory.Create(filtered, workspace));

            // This is the add-object entry inside the built Project submenu, separate from
            // AddObjectMenu; it stays null when the Project submenu or that command is absent,
            // which turns PrimaryProject_SelectionChanged into a no-op.
            _addObjectMenuItemViewModel = ElreviaMenu["Project"]?.Items.OfType<ListCommandMenuItemViewModel>().FirstOrDefault(item => item.CommandGuid == TypeGuids.Commands.Project.AddObjectList);

            // Each Update method returns at once when the indexer yields null for a submenu that
            // was not built.
            UpdateEditMenu(ElreviaMenu["Edit"], workspace);
            UpdateViewMenu(ElreviaMenu["View"]);
            UpdateProjectMenu(ElreviaMenu["Project"]);
            UpdateBuildMenu(ElreviaMenu["Build"]);
            UpdateOnlineMenu(ElreviaMenu["Online"]);

            // Offline group: the menu, find and replace, the add-object list and build and clean
            // of the active application.
            _offlineButtons.Add(new GroupViewModel
            {
                Items =
                {
                    ElreviaMenu,
                    ButtonViewModelFactory.Create(TypeGuids.Commands.Edit.FindReplace.Find),
                    ButtonViewModelFactory.Create(TypeGuids.Commands.Edit.FindReplace.Replace),
                    AddObjectMenu,
                    ButtonViewModelFactory.Create(TypeGuids.Commands.Build.BuildActiveApplication),
                    ButtonViewModelFactory.Create(TypeGuids.Commands.Build.CleanActiveApplication),
                },
                IsResponsive = true
            });
            // Online group: the menu plus start, stop, stepping, write, force and unforce of
            // values and boot application creation.
            _onlineButtons.Add(new GroupViewModel
            {
                Items =
                {
                    ElreviaMenu,
                    ButtonViewModelFactory.Create(TypeGuids.Commands.Debug.StartActiveApplication),
                    ButtonViewModelFactory.Create(TypeGuids.Commands.Debug.StopActiveApplication),
                    ButtonViewModelFactory.Create(TypeGuids.Commands.Debug.StepOver),
                    ButtonViewModelFactory.Create(TypeGuids.Commands.Debug.StepInto),
                    ButtonViewModelFactory.Create(TypeGuids.Commands.Debug.StepOut),
                    ButtonViewModelFactory.Create(TypeGuids.Commands.Debug.WriteValuesActiveApplication),
                    ButtonViewModelFactory.Create(TypeGuids.Commands.Debug.ForceValuesActiveApplication),
                    ButtonViewModelFactory.Create(TypeGuids.Commands.Debug.UnforceValuesActiveApplication),
                    ButtonViewModelFactory.Create(TypeGuids.Commands.Online.CreateBootApplication),
                },
                IsResponsive = true
            });

            // Selection tracking is moved to the new project on each switch; the direct call below
            // applies the current selection at once instead of waiting for the first
            // SelectionChanged.
            APEnvironment.Engine.Projects.PrimaryProjectSwitched += OnPrimaryProjectSwitched;
            if (primaryProject != null)
            {
                primaryProject.SelectionChanged += PrimaryProject_SelectionChanged;
                PrimaryProject_SelectionChanged(primaryProject);
            }

            // Teardown is driven by the workspace's Disposed event rather than by the view model
            // itself.
            workspace.Disposed += OnWorkspaceDisposed;
        }

        private void OnWorkspaceDisposed(object sender, EventArgs e)
        {
            // The whole teardown runs inside ElreVia.Singleton.Invoke, with the menu disposed
            // last, after every handler is detached.
            ElreVia.Singleton.Invoke(() =>
            {
                var primaryProject = APEnvironment.Engine.Projects.PrimaryProject;
                if (primaryProject != null)
                {
                    // Only the project that is primary at disposal time is detached; earlier
                    // projects were already detached in OnPrimaryProjectSwitched.
                    primaryProject.SelectionChanged -= PrimaryProject_SelectionChanged;
                }

                APEnvironment.OnlineMgr.AfterApplicationLogin -= OnlineMgr_AfterApplicationLogin;
                APEnvironment.OnlineMgr.AfterApplicationLogout -= OnlineMgr_AfterApplicationLogout;
                APEnvironment.Engine.Projects.PrimaryProjectSwitched -= OnPrimaryProjectSwitched;
                Workspace.Disposed -= OnWorkspaceDisposed;

                ElreviaMenu.Dispose();
            });
        }

        /// <summary>
        /// Moves the selection handler from the old project to the new one and calls it for the new
        /// project; a null project on either side is skipped.
        /// </summary>
        private void OnPrimaryProjectSwitched(ACE.IProject oldproject, ACE.IProject newproject)
        {
            if (oldproject != null)
            {
                oldproject.SelectionChanged -= PrimaryProject_SelectionChanged;
            }
            if (newproject != null)
            {
                newproject.SelectionChanged += PrimaryProject_SelectionChanged;
                PrimaryProject_SelectionChanged(newproject);
            }
        }

        /// <summary>
        /// Standalone toolbar entry wrapping the add-object ListCommand; it is placed in the
        /// offline group.
        /// </summary>
        public ListCommandMenuItemViewModel AddObjectMenu { get; set; }

        private bool? CanExecuteAddObject()
        {
            var project = APEnvironment.Engine.Projects.PrimaryProject;
            var selectedNodes = project?.SelectedSVNodes;
            var selectedObjectNode = selectedNodes != null && selectedNodes.Length == 1 ? selectedNodes[0] : null;
            if (selectedObjectNode == null)
            {
                return false;
            }

            var selectedGuid = selectedObjectNode.ObjectGuid;

            var structure = APEnvironment.ObjectMgr.GetProjectStructure(project.Handle);
            if (Workspace.RootObjectGuid == Guid.Empty)
            {
                return structure.FindNode(selectedGuid, true) != null ? (bool?)null : false;
            }

            var applicationNode = structure.FindNode(Workspace.RootObjectGuid, true).GetAllNodes().FirstOrDefault(node => node.IsApplication());
            if (applicationNode == null ||
                (applicationNode.ObjectGuid != selectedGuid && applicationNode.FindNode(selectedGuid, true) == null))
            {
                return false;
            }

            return null;
        }

        /// <summary>
        /// Hides the Project submenu's add-object entry while nothing is selected; one or more
        /// selected nodes clear the override again.
        /// </summary>
        private void PrimaryProject_SelectionChanged(ACE.IProject project)
        {
            if (_addObjectMenuItemViewModel == null)
            {
                return;
            }

            if (project.SelectedSVNodes == null || project.SelectedSVNodes.Length == 0)
            {
                _addObjectMenuItemViewModel.VisibilityOverride = Visibility.Hidden;
            }
            else
            {
                _addObjectMenuItemViewModel.VisibilityOverride = null;
            }
        }

        /// <summary>
        /// Whitelist pattern: every command item in Edit is hidden, the listed commands are shown
        /// again, and then Undo, Redo and a separator are prepended. Because each is inserted at
        /// index 0, the final top order is Undo, Redo, separator.
        /// </summary>
        private void UpdateEditMenu(PopupMenuItemViewModel editMenu, Workspace workspace)
        {
            if (editMenu == null)
            {
                return;
            }

            // Only CdsCommandMenuItemViewModel entries are hidden here; submenus and separators
            // keep their visibility.
            foreach (var viewModel in editMenu.Items.Where(mnu => mnu is CdsCommandMenuItemViewModel))
            {
                viewModel.VisibilityOverride = Visibility.Hidden;
            }

            ShowItem(TypeGuids.Commands.Edit.SelectAll, editMenu.Items);
            ShowItem(TypeGuids.Commands.Edit.InsertFileAsText, editMenu.Items);
            ShowItem(TypeGuids.Commands.Edit.InputAssistant, editMenu.Items);
            ShowItem(TypeGuids.Commands.Edit.AutoDeclare, editMenu.Items);
            ShowItem(TypeGuids.Commands.Edit.ImplementInterfaces, editMenu.Items);
            ShowItem(TypeGuids.Commands.Edit.NextMessage, editMenu.Items);
            ShowItem(TypeGuids.Commands.Edit.PreviousMessage, editMenu.Items);
            ShowItem(TypeGuids.Commands.Edit.GoToSourcePosition, editMenu.Items);

            editMenu.Insert(0, new SeparatorMenuItemViewModel());
            editMenu.Insert(0, MenuItemViewModelFactory.Create(TypeGuids.Commands.Edit.Redo, workspace));
            editMenu.Insert(0, MenuItemViewModelFactory.Create(TypeGuids.Commands.Edit.Undo, workspace));
        }

        /// <summary>
        /// Blacklist pattern: items stay as they are except the listed commands and the "Choose
        /// Perspective" entry, which is found by name because it is matched without a command GUID.
        /// </summary>
        private void UpdateViewMenu(PopupMenuItemViewModel viewMenu)
        {
            if (viewMenu == null)
            {
                return;
            }

            HideItem(TypeGuids.Commands.View.Devices, viewMenu.Items);
            HideItem(TypeGuids.Commands.View.POUs, viewMenu.Items);
            HideItem(TypeGuids.Commands.View.Modules, viewMenu.Items);
            HideItem(TypeGuids.Commands.View.ElementProperties, viewMenu.Items);
            HideItem(TypeGuids.Commands.View.ToolBox, viewMenu.Items);
            HideItem(TypeGuids.Commands.View.VisualizationToolBox, viewMenu.Items);
            HideItem(TypeGuids.Commands.View.Memory, viewMenu.Items);
            HideItem(TypeGuids.Commands.View.StartPage, viewMenu.Items);
            HideItem(TypeGuids.Commands.View.Store, viewMenu.Items);
            HideItem("Choose Perspective", viewMenu.Items);
            HideItem(TypeGuids.Commands.View.FullScreen, viewMenu.Items);
        }

        /// <summary>
        /// Same whitelist pattern as the Edit menu: hide all command items, then re-show the
        /// object, mapping and import/export commands, with no items inserted.
        /// </summary>
        private void UpdateProjectMenu(PopupMenuItemViewModel projectMenu)
        {
            if (projectMenu == null)
            {
                return;
            }

            foreach (var viewModel in projectMenu.Items.Where(mnu => mnu is CdsCommandMenuItemViewModel))
            {
                viewModel.VisibilityOverride = Visibility.Hidden;
            }

            ShowItem(TypeGuids.Commands.Project.AddObjectList, projectMenu.Items);
            ShowItem(TypeGuids.Commands.Project.AddFolder, projectMenu.Items);
            ShowItem(TypeGuids.Commands.Project.EditObject, projectMenu.Items);
            ShowItem(TypeGuids.Commands.Project.EditObjectOffline, projectMenu.Items);
            ShowItem(TypeGuids.Commands.Project.EditIOMapping, projectMenu.Items);
            ShowItem(TypeGuids.Commands.Project.ImportMappingsFromCSV, projectMenu.Items);
            ShowItem(TypeGuids.Commands.Project.ExportMappingsToCSV, projectMenu.Items);
            ShowItem(TypeGuids.Commands.Project.Export, projectMenu.Items);
            ShowItem(TypeGuids.Commands.Project.Import, projectMenu.Items);
            ShowItem(TypeGuids.Commands.Project.ExportPLCopenXML, projectMenu.Items);
            ShowItem(TypeGuids.Commands.Project.ImportPLCopenXML, projectMenu.Items);
        }

        /// <summary>
        /// Build keeps every item except CleanAll.
        /// </summary>
        private void UpdateBuildMenu(PopupMenuItemViewModel buildMenu)
        {
            if (buildMenu == null)
            {
                return;
            }

            HideItem(TypeGuids.Commands.Build.CleanAll, buildMenu.Items);
        }

        /// <summary>
        /// Whitelist pattern again: only boot application creation, start and stop, download,
        /// online change, the reset variants and simulation stay visible among the command items.
        /// </summary>
        private void UpdateOnlineMenu(PopupMenuItemViewModel onlineMenu)
        {
            if (onlineMenu == null)
            {
                return;
            }

            foreach (var viewModel in onlineMenu.Items.Where(mnu => mnu is CdsCommandMenuItemViewModel))
            {
                viewModel.VisibilityOverride = Visibility.Hidden;
            }

            ShowItem(TypeGuids.Commands.Online.CreateBootApplication, onlineMenu.Items);
            ShowItem(TypeGuids.Commands.Online.StopSelectedApplication, onlineMenu.Items);
            ShowItem(TypeGuids.Commands.Online.StartSelectedApplication, onlineMenu.Items);
            ShowItem(TypeGuids.Commands.Online.DownloadActiveApplication, onlineMenu.Items);
            ShowItem(TypeGuids.Commands.Online.OnlineChangeActiveApplication, onlineMenu.Items);
            ShowItem(TypeGuids.Commands.Online.ResetWarmActiveApplication, onlineMenu.Items);
            ShowItem(TypeGuids.Commands.Online.ResetColdActiveApplication, onlineMenu.Items);
            ShowItem(TypeGuids.Commands.Online.ResetOriginActiveApplication, onlineMenu.Items);
            ShowItem(TypeGuids.Commands.Online.ResetWarmAllApplications, onlineMenu.Items);
            ShowItem(TypeGuids.Commands.Online.SimulationActiveApplication, onlineMenu.Items);
        }

        /// <summary>
        /// GUID lookup touches every matching command item in the collection, not only the first,
        /// and ignores entries of other types; a null override removes the forced hiding.
        /// </summary>
        private void ShowItem(Guid commandGuid, IEnumerable<MenuItemViewModelBase> lookupCollection)
        {
            foreach (var o in lookupCollection)
            {
                if (o is CdsCommandMenuItemViewModel item && item.CommandGuid == commandGuid)
                {
                    o.VisibilityOverride = null;
                }
            }
        }

        private void HideItem(Guid commandGuid, IEnumerable<MenuItemViewModelBase> lookupCollection)
        {
            foreach (var o in lookupCollection)
            {
                if (o is CdsCommandMenuItemViewModel item && item.CommandGuid == commandGuid)
                {
                    o.VisibilityOverride = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Name lookup works on any menu item type, compares names case-insensitively and changes
        /// only the first match.
        /// </summary>
        private void ShowItem(string name, IEnumerable<MenuItemViewModelBase> lookupCollection)
        {
            var viewModelBase = lookupCollection.FirstOrDefault(i => string.Equals(i.Name, name, StringComparison.InvariantCultureIgnoreCase));
            if (viewModelBase != null)
            {
                viewModelBase.VisibilityOverride = null;
            }
        }

        private void HideItem(string name, IEnumerable<MenuItemViewModelBase> lookupCollection)
        {
            var viewModelBase = lookupCollection.FirstOrDefault(i => string.Equals(i.Name, name, StringComparison.InvariantCultureIgnoreCase));
            if (viewModelBase != null)
            {
                viewModelBase.VisibilityOverride = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Logout and login events carry the application's object GUID, which decides whether the
        /// event concerns this workspace.
        /// </summary>
        private void OnlineMgr_AfterApplicationLogout(object sender, ACE.Online.OnlineEventArgs e)
        {
            UpdateOnlineState(false, e.GuidObject);
        }

        private void OnlineMgr_AfterApplicationLogin(object sender, ACE.Online.OnlineEventArgs e)
        {
            UpdateOnlineState(true, e.GuidObject);
        }

        /// <summary>
        /// Always sets both properties so that exactly one button group is visible.
        /// </summary>
        private void UpdateOnlineState(bool online)
        {
            if (online)
            {
                OnlineVisibility = Visibility.Visible;
                OfflineVisibility = Visibility.Hidden;
            }
            else
            {
                OnlineVisibility = Visibility.Hidden;
                OfflineVisibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Events for applications outside the workspace are ignored: the node is searched beneath
        /// the root node, or in the whole project when the root GUID is empty or not found. For
        /// example, with applications A and B under the root both logged in, a logout of A keeps
        /// the toolbar online because B remains.
        /// </summary>
        private void UpdateOnlineState(bool online, Guid applicationObjectGuid)
        {
            var hasRootObjectGuid = Workspace.RootObjectGuid != Guid.Empty;
            var projectStructure = APEnvironment.ObjectMgr.GetProjectStructure(APEnvironment.Engine.Projects.PrimaryProject.Handle);
            var rootNode = hasRootObjectGuid ? projectStructure.FindNode(Workspace.RootObjectGuid, true) : null;
            var node = (rootNode == null ? projectStructure.GetAllNodes() : rootNode.GetAllNodes()).FirstOrDefault(n => n.ObjectGuid == applicationObjectGuid);
            if (node == null)
            {
                return;
            }

            if (!online)
            {
                // The application just logged out is excluded by GUID in case the manager still
                // lists it; with no root node, any other logged-in application counts.
                online = APEnvironment.OnlineMgr.GetLoggedInApplications(false).Any(app => app.ApplicationGuid != applicationObjectGuid && (rootNode == null || rootNode.FindNode(app.ApplicationGuid, true) != null));
            }

            UpdateOnlineState(online);
        }

        public Workspace Workspace { get; }

        public IEnumerable<object> OfflineButtons => _offlineButtons;

        public IEnumerable<object> OnlineButtons => _onlineButtons;

        /// <summary>
        /// Both visibility setters raise PropertyChanged only when the value actually changes, so
        /// repeated login events do not cause redundant view updates.
        /// </summary>
        public Visibility OnlineVisibility
        {
            get => _onlineVisibility;
            set
            {
                if (value == _onlineVisibility)
                {
                    return;
                }

                _onlineVisibility = value;
                OnPropertyChanged(nameof(OnlineVisibility));
            }
        }

        public Visibility OfflineVisibility
        {
            get => _offlineVisibility;
            set
            {
                if (value == _offlineVisibility)
                {
                    return;
                }

                _offlineVisibility = value;
                OnPropertyChanged(nameof(OfflineVisibility));
            }
        }

        /// <summary>
        /// Exposes the filtered top-level popups under the ELREVIA root so the view can bind to
        /// them directly.
        /// </summary>
        public IEnumerable<MenuItemViewModelBase> MenuItems => ElreviaMenu.Items;

        public PopupMenuItemViewModel ElreviaMenu { get; }
        private static readonly ILog _logger = new Log(typeof(ToolbarViewModel));
    }
}
