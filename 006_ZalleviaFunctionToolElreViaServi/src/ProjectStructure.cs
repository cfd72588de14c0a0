/*
 * Wraps an engine IProjectStructure and mirrors its tree as PSNode wrappers, kept both as a root
 * list and a flat Guid-to-wrapper index that most lookups read. Link attaches to a structure,
 * seeds the mirror from its current root nodes, then keeps it in step through
 * _projectStructure_Changed, which applies each Add, Remove, Move or property update before
 * re-raising the same batch to this object's subscribers. Adding or replacing devices, adding
 * POUs, renaming, moving, removing, copying and pasting are handed to the engine's object manager
 * or commands, and AddDevice and AddPou then read the resulting nodes back from the mirrored tree
 * by Guid. A per-object dictionary of type display name overrides sits beside the tree, can be
 * saved to and loaded from JSON, and is consulted by GetTypeDisplayName. The explicit
 * ICdsProjectStructure members run the public ones through ElreVia.Singleton.Invoke and copy
 * sequences into lists before returning them.
 */
using Zallevia.ElreVia.Contract;
using Zallevia.ToolSuite.SDK;
using log4net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Threading;
using Zallevia.FunctionTool.ElreViaService.Properties;
using _3S.ElreVia.ApplicationObject;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.DeviceScan;
using _3S.ElreVia.ImplementationObject;
using _3S.ElreVia.POUObject;
using _3S.ElreVia.PlcLogicObject;
using _3S.ElreVia.TaskConfig;
using _3S.ElreVia.VarDeclObject;
using Contract = Zallevia.ElreVia.Contract;

namespace Zallevia.FunctionTool.ElreViaService
{  
    /// <summary>
    /// One instance serves whichever engine structure was last passed to Link; all mirror state is
    /// reset on each Link call.
    /// </summary>
    internal class ProjectStructure : BaseObject, ICdsProjectStructure
    {
        #region Constants

        private static readonly Log _logger = new Log(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Member Variables

        /// <summary>
        /// Shared by every instance and resolved only on the first Link with a non-null structure;
        /// AddPou reads _addObjectListCommand directly, so Link must have run with a structure
        /// before AddPou is called.
        /// </summary>
        private static IListCommand _addObjectListCommand;
        private static IStandardCommand _addDeviceCommand;

        /// <summary>Custom type display names in format &lt;object guid, type display name&gt;</summary>
        private readonly Dictionary<Guid, string> _typeDisplayNameOverrides = new Dictionary<Guid, string>();

        /// <summary>
        /// The engine structure currently linked; null before Link and after Link(null), in which
        /// case FindNode returns null and ProjectHandle reports -1.
        /// </summary>
        private IProjectStructure _projectStructure;
        private IProject _project;
        /// <summary>
        /// Root-level wrappers only, in the order they were added; children are held inside each
        /// PSNode, not here.
        /// </summary>
        private readonly List<PSNode> _nodes = new List<PSNode>();
        /// <summary>
        /// Flat index of every mirrored wrapper by object Guid, roots included; AddNode and
        /// RemoveNode keep it in step with _nodes and the per-node child lists, and each Guid may
        /// appear only once.
        /// </summary>
        private readonly Dictionary<Guid, PSNode> _allNodes = new Dictionary<Guid, PSNode>();
        /// <summary>
        /// Cached structured views, refetched by DevicesStructuredView and POUsStructuredView
        /// whenever missing or when their project handle no longer matches ProjectHandle.
        /// </summary>
        private IStructuredView _devicesStructuredView;
        private IStructuredView _pousStructuredView;

        private readonly ProjectManager _projectManager;

        #endregion

        public ProjectStructure(
            ProjectManager projectManager)
        {            
            _projectManager = projectManager;

            // If the singleton's state equals Initialized the constructor returns without
            // subscribing anything; if it is still below InitCompleted, Init is deferred to the
            // InitCompleted event; otherwise Init runs at once.
            if (ElreVia.Singleton.State == ElreViaState.Initialized)
            {
                return;
            }

            if (ElreVia.Singleton.State < ElreViaState.InitCompleted)
            {
                ElreVia.Singleton.InitCompleted += ElreViaInitialized;
                return;
            }

            Init();
        }

        /// <summary>
        /// Runs Init and then unsubscribes, so a later InitCompleted raise cannot attach a second
        /// ObjectAdding handler.
        /// </summary>
        private void ElreViaInitialized(object sender, EventArgs e)
        {
            Init();
            ElreVia.Singleton.InitCompleted -= ElreViaInitialized;
        }

        private void Init()
        {
            // Hooks object creation so ObjectMgr_ObjectAdding can veto additions under devices;
            // Dispose removes this same handler.
            APEnvironment.ObjectMgr.ObjectAdding += ObjectMgr_ObjectAdding;
        }

        /// <summary>
        /// Switches to a new engine structure or, with null, detaches: it drops the old Changed
        /// handler and clears both indexes and the overrides, then seeds the mirror from the new
        /// structure's roots and subscribes for later changes.
        /// </summary>
        public void Link(IProjectStructure projectStructure)
        {
            _logger.Debug(() => @projectStructure != null
                                    ? @"ProjectStructure.Link()"
                                    : @"ProjectStructure.Link(null)");

            // Unsubscribing before clearing ensures no notification from the previous structure is
            // applied to the emptied indexes.
            if (_projectStructure != null)
            {
                _projectStructure.Changed -= _projectStructure_Changed;
                _nodes.Clear();
                _allNodes.Clear();
                _typeDisplayNameOverrides.Clear();
            }

            _projectStructure = projectStructure;

            if (_projectStructure != null)
            {
                _project = APEnvironment.Engine.Projects.GetProjectByHandle(_projectStructure.ProjectHandle);

                // Commands are looked up once and kept in static fields, so later instances and
                // later Link calls reuse the first lookup.
                if (_addObjectListCommand == null)
                {
                    _addObjectListCommand = (IListCommand) APEnvironment.CommandManager.GetCommand(TypeGuids.Commands.Project.AddObjectList);
                }
                if (_addDeviceCommand == null)
                {
                    _addDeviceCommand = (IStandardCommand)APEnvironment.CommandManager.GetCommand(TypeGuids.Commands.Project.AddDevice);
                }

                // Only root nodes are fetched; AddNode indexes the root plus whatever descendants
                // the new wrapper reports through GetAllNodes. Each root also raises one Add
                // change of its own to this object's subscribers, so listeners attached before
                // Link see the initial tree arrive node by node.
                foreach (var node in _projectStructure.GetNodes())
                {
                    AddNode(null, PSNodeFactory.CreateNode(node));
                    Changed?.Invoke(this, new PSChangedEventArgs(new[] { new PSChange { AffectedNode = node, Action = PSChangeAction.Add } }));
                }

                // Subscribed after seeding, so later engine changes are applied on top of the
                // already seeded roots.
                _projectStructure.Changed += _projectStructure_Changed;
            }

            _logger.Debug(() => @projectStructure != null
                                    ? @"ProjectStructure.Link() finished"
                                    : @"ProjectStructure.Link(null) finished");
        }

        /// <summary>
        /// Vetoes adding any object under a device whose AddDevice command is disabled for that
        /// device, unless OmitDisabledCommandCheck is set; objects added with an empty parent Guid
        /// and objects under non-device parents pass unchecked.
        /// </summary>
        private void ObjectMgr_ObjectAdding(object sender, ObjectAddingEventArgs e)
        {
            if (e.ParentObjectGuid == Guid.Empty)
                return;
            // FindNode yields null for a parent that is not mirrored or when nothing is linked,
            // and the type test below then lets the addition through.
            var parent = FindNode((e.ParentObjectGuid));

            if (parent is DevicePSNode)
            {
                // Prohibit adding devices to devices whose add-device command is disabled.
                if (!ElreVia.Singleton.CommandManager.OmitDisabledCommandCheck && ElreVia.Singleton.CommandManager.IsObjectCommandDisabled(e.ParentObjectGuid, TypeGuids.Commands.Project.AddDevice))
                {
                    // Cancel receives an exception whose message is the Resources format string
                    // filled with the parent's name.
                    e.Cancel(new InvalidOperationException(String.Format(Resources.ElreVia_AddingDevicesNotPossible, parent.Name)));
                }
            }
        }
        #region ICdsProjectStructure Implementation

        /// <summary>
        /// Serializes <see cref="_typeDisplayNameOverrides"/>
        /// </summary>
        /// <returns>The created stream containing the data of <see cref="_typeDisplayNameOverrides"/>.</returns>
        public Stream SerializeTypeDisplayNameOverrides()
        {
            // Writes the overrides as indented JSON keyed by the Guid strings and rewinds the
            // MemoryStream to position 0 so the caller can read it at once. The StreamWriter is
            // only flushed, not disposed, because disposing it would also close the returned
            // stream.
            ElreVia.Singleton.VerifyAccess();

            var stream = new MemoryStream();
            var writer = new StreamWriter(stream);
            writer.Write(JsonConvert.SerializeObject(_typeDisplayNameOverrides, Newtonsoft.Json.Formatting.Indented));
            writer.Flush();
            stream.Position = 0;

            return stream;
        }

        /// <summary>
        /// Deserializes the given stream into <see cref="_typeDisplayNameOverrides"/>
        /// </summary>
        /// <param name="stream">The stream containing the data.</param>
        public void DeserializeTypeDisplayNameOverrides(Stream stream)
        {
            // Replaces all overrides with the stream's content and raises a type display name
            // change for every affected object; the using block disposes the reader and with it
            // the caller's stream.
            ElreVia.Singleton.VerifyAccess();

            try
            {
                using (var reader = new StreamReader(stream))
                {
                    // Keys present before loading are remembered so objects that lose their
                    // override are also notified; the loaded keys are then added, giving the union
                    // of old and new.
                    var guidsToRaiseDisplayNameChanged = _typeDisplayNameOverrides.Keys.ToHashSet();
                    _typeDisplayNameOverrides.Clear();

                    // Text that is not a JSON object of Guid to string throws, and text that
                    // deserializes to null makes the loop below throw; both land in the catch with
                    // the overrides left empty.
                    var deserializedDictionary = (Dictionary<Guid, string>)JsonConvert.DeserializeObject(
                        reader.ReadToEnd(),
                        typeof(Dictionary<Guid, string>));

                    foreach (var pair in deserializedDictionary)
                    {
                        _typeDisplayNameOverrides.Add(pair.Key, pair.Value);
                        guidsToRaiseDisplayNameChanged.Add(pair.Key);
                    }

                    // Example: old keys {A, B} and loaded keys {B, C} raise notifications for A, B
                    // and C, one each since the set holds no duplicates.
                    foreach (var guid in guidsToRaiseDisplayNameChanged)
                    {
                        ElreVia.Singleton.WorkspaceManager.RaiseTypeDisplayNameChanged(guid);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one partway through adding entries, ends with an empty
                // dictionary; notifications already raised are not repeated or reverted.
                _logger.Error(() => "Unable to load type display name overrides: " + ex.Message);
                _typeDisplayNameOverrides.Clear();
            }
        }

        /// <summary>
        /// Raised after the mirror has applied each engine batch, with the engine's own event args,
        /// and once per root during Link.
        /// </summary>
        public event EventHandler<PSChangedEventArgs> Changed;

        /// <summary>
        /// Minimal IPSChange used only by Link to announce each seeded root as an Add.
        /// </summary>
        private class PSChange : IPSChange
        {
            public IPSNode AffectedNode { get; set; }
            public PSChangeAction Action { get; set; }
        }

        /// <summary>
        /// Applies every change in order to the mirror and then forwards the whole batch unchanged,
        /// so subscribers see wrappers that already reflect it.
        /// </summary>
        private void _projectStructure_Changed(object sender, PSChangedEventArgs e)
        {
            ElreVia.Singleton.VerifyAccess();

            foreach (var change in e.Changes)
            {
                var node = change.AffectedNode;
                // The parent is an engine node; it is mapped to its wrapper through FindNode by
                // Guid, and a parent with no wrapper resolves to null so the new node is placed
                // among the roots.
                var parentNode = node.ParentNode;
                var guid = node.ObjectGuid;

                switch (change.Action)
                {
                    case PSChangeAction.Add:
                        if (parentNode != null)
                        {
                            _logger.Debug(() => @"PSChangeAction.Add '" + node.GetNameEx(false) + @"' to node '" +
                                                parentNode.GetNameEx(false) + @"' ");
                        }
                        else
                        {
                            _logger.Debug(() => @"PSChangeAction.Add '" + node.GetNameEx(false) + @"'");
                        }
                        AddNode(parentNode != null ? FindNode(parentNode.ObjectGuid) : null, PSNodeFactory.CreateNode(node));
                        break;
                    case PSChangeAction.Remove:
                        // A Guid with no wrapper is tolerated; the override entry for that Guid is
                        // dropped whether or not a wrapper existed.
                        PSNode removedNode = FindNode(guid);
                        if (removedNode != null)
                        {
                            RemoveNode(removedNode);
                        }
                        _typeDisplayNameOverrides.Remove(guid);
                        break;
                    case PSChangeAction.Move:
                        // The same wrapper instance is detached and re-attached, so references
                        // held by callers stay valid; RemoveNode drops its subtree from the index
                        // and AddNode indexes it again under the new parent.
                        PSNode nodeToMove = FindNode(guid);
                        RemoveNode(nodeToMove);
                        PSNode newParentNode = parentNode != null ? FindNode(parentNode.ObjectGuid) : null;
                        AddNode(newParentNode, nodeToMove);
                        break;
                    case PSChangeAction.UpdatePropValue:
                        // Only the wrapper's cached properties are refreshed; the tree shape is
                        // unchanged.
                        FindNode(guid)?.RefreshProperties();
                        break;
                }
            }

            Changed?.Invoke(this, e);
        }

        /// <summary>
        /// Removes the node and every descendant it reports from the flat index, then detaches it
        /// from its parent wrapper or from the root list; the subtree stays attached to the removed
        /// wrapper itself.
        /// </summary>
        private void RemoveNode(PSNode nodeToRemove)
        {
            foreach (var descendant in nodeToRemove.GetAllNodes())
            {
                if (_allNodes.ContainsKey(descendant.ObjectGuid))
                {
                    _allNodes.Remove(descendant.ObjectGuid);
                }
            }
            _allNodes.Remove(nodeToRemove.ObjectGuid);

            // A null Parent marks a root, which lives in _nodes rather than in a parent's child
            // list.
            if (nodeToRemove.Parent == null)
            {
                _logger.Debug(() => @"RemoveNode " + nodeToRemove.GetDisplayName() + @" from project structure (root)");
                _nodes.Remove(nodeToRemove);
            }
            else
            {
                _logger.Debug(
                    () =>
                    @"RemoveNode " + nodeToRemove.GetDisplayName() + @" from " + nodeToRemove.Parent.GetDisplayName());
                nodeToRemove.Parent.RemoveNode(nodeToRemove);
            }
        }

        /// <summary>
        /// Attaches the wrapper under its parent or among the roots, then indexes it and its
        /// descendants. The node itself goes in with Dictionary.Add, so a Guid already indexed
        /// throws ArgumentException; descendants already present are skipped.
        /// </summary>
        private void AddNode(PSNode parentNode, PSNode nodeToAdd)
        {
            if (parentNode != null)
            {
                _logger.Debug(() => $"AddNode '{nodeToAdd.GetDisplayName()}'/{nodeToAdd.ObjectGuid} to '{parentNode.GetDisplayName()}'");
                parentNode.AddNode(nodeToAdd);
            }
            else
            {
                _logger.Debug(() => $"AddNode '{nodeToAdd.GetDisplayName()}'/{nodeToAdd.ObjectGuid} to project structure (root)");
                _nodes.Add(nodeToAdd);
            }

            _allNodes.Add(nodeToAdd.ObjectGuid, nodeToAdd);
            // The Where filter is evaluated lazily while items are added, so a Guid that occurs
            // twice in the same subtree is indexed only for its first occurrence.
            foreach (var descendant in nodeToAdd.GetAllNodes().Where(node => !_allNodes.ContainsKey(node.ObjectGuid)))
            {
                _allNodes.Add(descendant.ObjectGuid, descendant);
            }
        }

        /// <summary>
        /// Returns an empty string for null or non-device nodes; for a device the stored override
        /// wins, otherwise the device's DeviceInfo.Name. Example: with overrides {G: "Drive"}, node
        /// G yields "Drive" and any other device its own DeviceInfo.Name.
        /// </summary>
        public string GetTypeDisplayName(IPSNode psNode)
        {
            if (psNode is null || !typeof(IDeviceObject).IsAssignableFrom(psNode.GetObjectType()))
            {
                return String.Empty;
            }

            var deviceObject = (IDeviceObject)psNode.GetObject(false);

            _typeDisplayNameOverrides.TryGetValue(psNode.ObjectGuid, out string overriddenDisplayName);
            return overriddenDisplayName ?? deviceObject.DeviceInfo.Name;
        }

        /// <summary>
        /// Gives all nodes in this project structure.
        /// </summary>
        public IEnumerable<PSNode> GetAllNodes()
        {
            // Returns the live value collection of the index, not a snapshot; the explicit
            // interface version copies it with ToList.
            return _allNodes.Values;
        }

        public IEnumerable<PSNode> GetNodes(params Guid[] objectGuids)
        {
            // Linear scan over all wrappers; results follow the index order rather than the order
            // of objectGuids, unknown Guids are simply absent, and an empty argument list yields
            // nothing.
            return _allNodes.Values.Where(n => objectGuids.Contains(n.ObjectGuid));
        }

        /// <summary>
        /// An empty parent Guid means the whole mirrored project; a known parent yields the
        /// wrappers its GetAllNodes reports, and an unknown parent yields an empty sequence. The
        /// optional predicate filters lazily.
        /// </summary>
        private IEnumerable<PSNode> GetAllNodes(Guid parentObjectGuid, Predicate<PSNode> filterPredicate = null)
        {
            var allNodesOfParent = parentObjectGuid != Guid.Empty
                                       ? (FindNode(parentObjectGuid) != null ? FindNode(parentObjectGuid).GetAllNodes() : new PSNode[] { })
                                       : GetAllNodes();

            if (filterPredicate != null)
            {
                return allNodesOfParent.Where(node => filterPredicate(node));
            }
            return allNodesOfParent;
        }


        /// <summary>
        /// Built from the root list and each root's GetAllNodes rather than from the index, so the
        /// array lists all roots first and then each root's descendants in root order; it is a
        /// snapshot.
        /// </summary>
        public Guid[] GetAllNodesAsGuidArray()
        {
            var gObjectsInProject =
                _nodes
                .Concat(_nodes.SelectMany(node => node.GetAllNodes()))
                .Select(node => node.ObjectGuid)
                .ToArray();

            return gObjectsInProject;
        }



        /// <summary>
        /// Returns the root nodes of this project structure.
        /// </summary>
        public IEnumerable<PSNode> Nodes
        {
            get
            {
                // Hands out the internal list itself, typed as IEnumerable.
                return _nodes;
            }
        }

        public IEnumerable<PSNode> AllNodes
        {
            get
            {
                // Same live collection as GetAllNodes().
                return _allNodes.Values;
            }
        }
        /// <summary>
        /// Looks the Guid up in the flat index and, on a hit, asks the engine for its current node;
        /// if that differs from the wrapper's InnerNode the wrapper is repointed, so a wrapper
        /// keeps working after the engine replaces its node instance. Returns null when nothing is
        /// linked or the Guid is not mirrored, without querying the engine.
        /// </summary>
        public PSNode FindNode(Guid objectGuid)
        {
            if (_projectStructure == null)
            {
                return null;
            }

            PSNode psNode;
            _allNodes.TryGetValue(objectGuid, out psNode);
            if (psNode != null)
            {
                // Recursive search, so nested engine nodes are found as well as roots.
                IPSNode innerPsNode = _projectStructure.FindNode(objectGuid, true);
                if (innerPsNode != null && !innerPsNode.Equals(psNode.InnerNode))
                {
                    psNode.InnerNode = innerPsNode;
                }
            }

            return psNode;
        }

        /// <summary>
        /// These helpers search the descendants of parentObjectGuid, or the whole project for
        /// Guid.Empty, and filter by the wrapper's flags; GetDeviceNodes filters by the runtime
        /// type DevicePSNode instead.
        /// </summary>
        public IEnumerable<PSNode> GetApplicationNodes(Guid parentObjectGuid)
        {
            return GetAllNodes(parentObjectGuid, node => node.IsApplication);
        }
        public IEnumerable<DevicePSNode> GetDeviceNodes(Guid parentObjectGuid)
        {
            return GetAllNodes(parentObjectGuid).OfType<DevicePSNode>();
        }
        public IEnumerable<PSNode> GetPouNodes(Guid parentObjectGuid)
        {
            return GetAllNodes(parentObjectGuid, node => node.IsPou);
        }
        public IEnumerable<PSNode> GetTaskConfigNodes(Guid parentObjectGuid)
        {
            return GetAllNodes(parentObjectGuid, node => node.IsTaskConfiguration);
        }
        public IEnumerable<PSNode> GetTaskNodes(Guid parentObjectGuid)
        {
            return GetAllNodes(parentObjectGuid, node => node.IsTask);
        }

        /// <summary>
        /// Maps the primary project's selected structured-view nodes back to wrappers by Guid and
        /// drops those without a wrapper; the result is lazy, so FindNode runs when the caller
        /// enumerates it.
        /// </summary>
        public IEnumerable<PSNode> GetSelectedNodes()
        {
            ElreVia.Singleton.VerifyAccess();

            var selectedNodes = _projectManager.PrimaryProject?.SelectedSVNodes;
            if (selectedNodes == null || !selectedNodes.Any())
            {
                return new PSNode[] { };
            }

            return selectedNodes
                .Select(svNode => FindNode(svNode.ObjectGuid))
                .Where(psNode => psNode != null);
        }

        /// <summary>
        /// The node is looked up only in the devices structured view, so a node absent from that
        /// view is ignored, as are a null node and a missing primary project.
        /// </summary>
        public void SelectNode(PSNode node, bool addToSelection)
        {
            if (node == null || _projectManager.PrimaryProject == null)
            {
                return;
            }

            var svNodeToSelect = DevicesStructuredView.GetNode(node.ObjectGuid);

            if (svNodeToSelect != null)
            {
                _logger.Debug(() => @"Selecting node '" + svNodeToSelect.Name + @"' (ProjectStructure.SelectNode)");
                _projectManager.PrimaryProject.SelectSVNode(svNodeToSelect, addToSelection);
            }
        }

        /// <summary>
        /// Counterpart of SelectNode, with the same devices-view lookup and the same silent return
        /// on null input, no primary project or no matching view node.
        /// </summary>
        public void DeselectNode(PSNode node)
        {
            if (node == null || _projectManager.PrimaryProject == null)
            {
                return;
            }

            var svNodeToDeselect = DevicesStructuredView.GetNode(node.ObjectGuid);

            if (svNodeToDeselect != null)
            {
                _logger.Debug(() => @"Deselecting node '" + svNodeToDeselect.Name + @"' (ProjectStructure.SelectNode)");
                _projectManager.PrimaryProject.DeselectSVNode(svNodeToDeselect);
            }
        }

        /// <summary>
        /// Deselects the current selected nodes.
        /// </summary>
        public void DeselectNodes()
        {
            // Snapshots the current selection with ToArray before passing it to be deselected;
            // with no primary project nothing happens.
            _projectManager.PrimaryProject?.DeselectSVNodes(_projectManager.PrimaryProject.SelectedSVNodes.ToArray());
        }

        /// <summary>
        /// Creates the device object through the device factory, adds it under parentObjectGuid
        /// inside one compound undo action, applies the optional type display name, and then
        /// ensures the device has an application, PLC_PRG program and task. The body runs through
        /// InvokeHelper.SafeInvoke, and the first error of the returned result, if any, is logged.
        /// </summary>
        public Contract.Result<PSNode> AddDevice(DeviceIdentification di, Guid parentObjectGuid, string name = null, string typeDisplayName = null, int index = -1)
        {
            ElreVia.Singleton.VerifyAccess();

            _logger.Debug(() => $"ProjectStructure.AddDevice({{'{di.Id}', {di.Type}, {di.Version}}}, {parentObjectGuid}, {name}, {index})");
            var result = InvokeHelper.SafeInvoke<PSNode>(
                    () =>
                    {
                        var deviceObjectFactory =
                            APEnvironment.ObjectMgr.ObjectFactoryManager.GetFactory(TypeGuids.DeviceObjectFactory);

                        var deviceObject = CreateDevice(di, deviceObjectFactory, ProjectHandle, parentObjectGuid);

                        // Build name
                        name = ElreVia.Singleton.GetInstance<NameHelper>().BuildValidDeviceName(name);

                        var undoManager = APEnvironment.ObjectMgr.GetUndoManager(ProjectHandle);
                        // success is set only after every step; if one throws, finally closes the
                        // compound action and then undoes it, and a failing Undo is swallowed so
                        // the original exception is the one that propagates.
                        bool success = false;
                        Guid objectGuid;
                        try
                        {   // device manipulation is also executed in TE, therefore a flag has to be set - TE is listens to modification events of project with this flag
                            ElreVia.Singleton.DeviceManipulationInTopologyEditor = true;
                            // Workaround, some Zallevia device have optional component, which can and should not be controlled by the end user - disabled in project tree 
                            ElreVia.Singleton.CommandManager.OmitDisabledCommandCheck = true;
                            // Everything between BeginCompoundAction and EndCompoundAction forms
                            // one undo step; the description passed is empty.
                            undoManager.BeginCompoundAction(String.Empty);
                            // The name is made unique among objects under the same parent and
                            // namespace, so the name actually stored can differ from the one
                            // requested.
                            var uniqueName = ElreVia.Singleton.GetInstance<NameHelper>().GetUniqueDeviceName(ProjectHandle, parentObjectGuid, deviceObject.Namespace, name).Name;
                            objectGuid = APEnvironment.ObjectMgr.AddObject(ProjectHandle, parentObjectGuid, Guid.NewGuid(), deviceObject, uniqueName, index);
                            // The factory is told about the object only after it exists in the
                            // project under its final Guid.
                            deviceObjectFactory.ObjectCreated(ProjectHandle, objectGuid);
                            // A null typeDisplayName leaves the device without an override.
                            ChangeTypeDisplayName(objectGuid, typeDisplayName);
                            success = true;
                        }
                        finally
                        {
                            undoManager.EndCompoundAction();
                            // Both flags are reset in finally so a failure cannot leave them
                            // switched on for later operations.
                            ElreVia.Singleton.DeviceManipulationInTopologyEditor = false;
                            ElreVia.Singleton.CommandManager.OmitDisabledCommandCheck = false;

                            if (!success)
                            {
                                try
                                {
                                    undoManager.Undo();
                                }
                                catch
                                { }
                            }
                        }

                        // The node is found only if the engine's Add change has already been
                        // mirrored; otherwise no application objects are added and the result
                        // holds null.
                        var deviceNode = FindNode(objectGuid);
                        if (deviceNode != null)
                        {
                            AddApplicationObjects(deviceNode);
                        }

                        return deviceNode;
                    }, null);

            if (result.Errors != null && result.Errors.Any())
            {
                _logger.Error(() => @"ProjectStructure.AddDevice() finished with error " + result.Errors[0]);
            }
            else
            {
                _logger.Debug(() => @"ProjectStructure.AddDevice() finished");
            }
            return result;
        }

        /// <summary>
        /// Ensures a default program setup under the device's first direct child whose type is a
        /// PLC logic object: an application, a program named PLC_PRG, a task configuration and, if
        /// that has no task, a cyclic task calling PLC_PRG. Existing pieces are reused, so a device
        /// that already has all of them gets nothing new. All additions form one compound undo
        /// action; any exception undoes them and is only logged.
        /// </summary>
        private void AddApplicationObjects(PSNode deviceNode)
        {
            var undoManager = APEnvironment.ObjectMgr.GetUndoManager(ProjectHandle);
            bool success = false;
            try
            {
                undoManager.BeginCompoundAction(String.Empty);
                // Only direct children of the device are checked; a device with no such child gets
                // no objects and the method still counts as successful.
                var plc = deviceNode.Nodes.FirstOrDefault(node => typeof(IPlcLogicObject).IsAssignableFrom(node.ObjectType));
                if (plc != null)
                {
                    // Application nodes are searched among all descendants of the PLC logic node,
                    // so a nested application also counts.
                    var application = GetApplicationNodes(plc.ObjectGuid).FirstOrDefault();
                    if (application == null)
                    {
                        var newApplication = ComponentManager.Singleton.CreateInstance<IApplicationObject>(TypeGuids.ApplicationObject);
                        APEnvironment.ObjectMgr.AddObject(ProjectHandle, plc.ObjectGuid, Guid.NewGuid(), newApplication, newApplication.MetaObject.Name, -1);

                        // Re-read from the mirror after adding; if the wrapper has not arrived,
                        // application stays null and the next access throws, which the catch turns
                        // into an undo of the whole compound action.
                        application = GetApplicationNodes(plc.ObjectGuid).FirstOrDefault();
                    }

                    // The program is recognised only by the exact name PLC_PRG among the
                    // application's POU descendants.
                    if (GetPouNodes(application.ObjectGuid).FirstOrDefault(node => node.Name == "PLC_PRG") == null)
                    {
                        // The declaration text is set on the interface and a fresh implementation
                        // from StImplementationObjectFactory is attached before the object is
                        // added.
                        var plcPrgPou = ComponentManager.Singleton.CreateInstance<IPOUObject>(TypeGuids.PouObject);
                        ((ITextVarDeclObject)plcPrgPou.Interface).TextDocument.Text = "PROGRAM PLC_PRG\r\nVAR\r\nEND_VAR";
                        var stImplementationFactory = ComponentManager.Singleton.CreateInstance<IImplementationObjectFactory>(TypeGuids.StImplementationObjectFactory);
                        plcPrgPou.Implementation = stImplementationFactory.Create();
                        APEnvironment.ObjectMgr.AddObject(ProjectHandle, application.ObjectGuid, Guid.NewGuid(), plcPrgPou, "PLC_PRG", -1);
                    }

                    // Only the first task configuration under the application is used; when none
                    // exists, one named "Task Configuration" is added and its Guid is taken from
                    // AddObject, so no wrapper lookup is needed.
                    var taskConfigNode = GetTaskConfigNodes(application.ObjectGuid).FirstOrDefault();

                    Guid taskConfigGuid;
                    if (taskConfigNode == null)
                    {
                        var taskConfigObject = ComponentManager.Singleton.CreateInstance<IObject>(TypeGuids.TaskConfigObject);
                        taskConfigGuid = APEnvironment.ObjectMgr.AddObject(ProjectHandle, application.ObjectGuid, Guid.NewGuid(), taskConfigObject, "Task Configuration", -1);
                    }
                    else
                    {
                        taskConfigGuid = taskConfigNode.ObjectGuid;
                    }

                    // A task is created only when the configuration has no task at all; an
                    // existing task that does not call PLC_PRG is left unchanged.
                    if (!GetTaskNodes(taskConfigGuid).Any())
                    {
                        var task = ComponentManager.Singleton.CreateInstance<ITaskObject>(TypeGuids.TaskObject);
                        // The interval is an IEC time literal for a 20 millisecond cycle, matching
                        // the cyclic kind set next.
                        task.Interval = "T#20ms";
                        task.KindOf = KindOfTask.Cyclic;
                        task.POUs.Add(task.CreatePOU("PLC_PRG"));
                        var taskGuid = APEnvironment.ObjectMgr.AddObject(ProjectHandle, taskConfigGuid, Guid.NewGuid(), task, "MainTask", -1);
                       
                        // As in AddDevice, the task factory is notified only after the task has
                        // been added under its Guid.
                        APEnvironment.ObjectMgr.ObjectFactoryManager.GetFactory(TypeGuids.TaskObjectFactory).
                            ObjectCreated(ProjectHandle, taskGuid);
                    }
                }
                success = true;
            }
            catch (Exception ex)
            {
                // Failures are logged at Debug level and not rethrown, so AddDevice still returns
                // the device node after the undo.
                _logger.Debug(() => @"Exception in AddApplicationObjects(): '" + ex.Message + @"'");
            }
            finally
            {
                undoManager.EndCompoundAction();
                if (!success)
                {
                    try
                    {
                        undoManager.Undo();
                    }
                    catch
                    { }
                }
            }
        }

        /// <summary>
        /// Replaces a device in place by temporarily selecting it in the devices view and running
        /// the UpdateDevice command with the project handle, device type, id, version and device
        /// Guid as strings, then updates the override. The cleanup delegate resets both flags and
        /// restores the previous selection, leaving out nodes whose objects no longer exist.
        /// </summary>
        public Contract.ResultVoid ReplaceDevice(Guid deviceObjectGuid, DeviceIdentification di, string typeDisplayName)
        {
            IProject project = null;
            ISVNode[] selectedNodes = null;
            var result = InvokeHelper.SafeInvoke(
                () =>
                    {
                        ElreVia.Singleton.DeviceManipulationInTopologyEditor = true;

                        // Temporarily select the node
                        project = APEnvironment.Engine.Projects.GetProjectByHandle(ProjectHandle);
                        // The prior selection is captured before it is changed so the cleanup
                        // delegate can restore it.
                        selectedNodes = project.SelectedSVNodes;
                        var deviceSvNode = APEnvironment.ObjectMgr.GetStructuredView(ProjectHandle, TypeGuids.StructuredViews.Devices).GetNode(deviceObjectGuid);
                        project.SelectSVNode(deviceSvNode, false);

                        // Perform the real replacement
                        string[] commandArguments = new[] { ProjectHandle.ToString(), di.Type.ToString(CultureInfo.InvariantCulture), di.Id, di.Version, deviceObjectGuid.ToString() };
                        // As in ObjectMgr_ObjectAdding, this flag bypasses the disabled-command
                        // check so the update is not blocked.
                        ElreVia.Singleton.CommandManager.OmitDisabledCommandCheck = true;
                        APEnvironment.CommandManager.ExecuteCommand(TypeGuids.Commands.Project.UpdateDevice, commandArguments);
                        ChangeTypeDisplayName(deviceObjectGuid, typeDisplayName);
                    },
                null,
                () =>
                    {
                        // Restore node
                        ElreVia.Singleton.CommandManager.OmitDisabledCommandCheck = false;
                        ElreVia.Singleton.DeviceManipulationInTopologyEditor = false;
                        // If the project lookup failed, project is still null and no selection is
                        // restored.
                        project?.SelectSVNodes(selectedNodes.Where(node => APEnvironment.ObjectMgr.ExistsObject(node.ProjectHandle, node.ObjectGuid)).ToArray(), false);
                    });

            return result;
        }

        /// <summary>
        /// Passes the factory its arguments as strings in a fixed positional order: type in
        /// invariant culture, id, version, two fixed placeholder values, project handle and parent
        /// Guid; the positions must match what the device factory reads.
        /// </summary>
        private static IDeviceObject CreateDevice(DeviceIdentification di, IObjectFactory deviceObjectFactory, int projectHandle, Guid parentObjectGuid)
        {
            return (IDeviceObject)deviceObjectFactory.Create(new[] {
                                                di.Type.ToString(CultureInfo.InvariantCulture),
                                                di.Id,
                                                di.Version,
                                                string.Empty, // Used by InfoBusDevice for ProtocolGuid -> Never used in practice by anyone (ElreVia)
                                                "0",          // Used by InfoBusDevice for ProtocolDependency -> Never used in practice by anyone (ElreVia)
                                                projectHandle.ToString(CultureInfo.InvariantCulture),
                                                parentObjectGuid.ToString()
                                            });
        }

        /// <summary>
        /// Refetched whenever the project handle differs from the cached view's, so a view cached
        /// for an earlier project is not returned.
        /// </summary>
        internal IStructuredView DevicesStructuredView
        {
            get
            {
                if (_devicesStructuredView == null || _devicesStructuredView.ProjectHandle != ProjectHandle)
                {
                    _devicesStructuredView = APEnvironment.ObjectMgr.GetStructuredView(ProjectHandle,
                                                                         TypeGuids.StructuredViews.Devices);
                }

                return _devicesStructuredView;
            }
        }
        internal IStructuredView POUsStructuredView
        {
            get
            {
                if (_pousStructuredView == null || _pousStructuredView.ProjectHandle != ProjectHandle)
                {
                    _pousStructuredView = APEnvironment.ObjectMgr.GetStructuredView(ProjectHandle,
                                                                          TypeGuids.StructuredViews.POUs);
                }

                return _pousStructuredView;
            }
        }

        /// <summary>
        /// Adds a POU by selecting a target in the UI and running the POU entry of the add-object
        /// list command, then returns the first object Guid reported as added while that command
        /// ran. With a device Guid it selects the device's first application descendant; with
        /// Guid.Empty it selects the children of the POUs view.
        /// </summary>
        public Contract.Result<PSNode> AddPou(Guid deviceNodeGuid)
        {
            // Detect whether a project has been opened or not
            if (_projectManager.PrimaryProject == null)
            {
                return new Contract.Result<PSNode>(null, "Unable to add POU - no ELREVIA project loaded!");
            }

            // If creating POU for certain device, find the node for device and select it's application
            if (deviceNodeGuid != Guid.Empty)
            {
                // All descendants of the device are searched, not only its direct children.
                var app = FindNode(deviceNodeGuid)?.GetAllNodes().FirstOrDefault(node => node.IsApplication);
                if (app == null)
                {
                    return new Contract.Result<PSNode>(null, "Unable to add POU - no application found for given device");
                }
                _projectManager.PrimaryProject.SelectedSVNodes = DevicesStructuredView != null ? new ISVNode[]
                                                                     {
                                                                         DevicesStructuredView.GetNode(
                                                                             app.ObjectGuid)
                                                                     }
                                                                     : new ISVNode[] { };
            }
            else
            {
                // If creating POU docked underneath POU folder in project structure, select it
                _projectManager.PrimaryProject.SelectedSVNodes = POUsStructuredView != null
                                                                     ? POUsStructuredView.Children
                                                                     : new ISVNode[] { };
            }

            // Find POU subcommand
            var subCommands = _addObjectListCommand.Subcommands;
            // Matched by substring, so the first subcommand string containing "POU" is used.
            var addPOUCommand = subCommands.FirstOrDefault(subCommand => subCommand.Contains(@"POU"));
            if (addPOUCommand == null)
            {
                return new Contract.Result<PSNode>(null, "Unable to find the AddObject command for POUs!");
            }

            // Create POU
            var addedObjectGuids = new List<Guid>();
            // The temporary handler collects the Guids of every Add change raised while the
            // command runs; it is removed in finally so it never outlives this call.
            EventHandler<PSChangedEventArgs> handler = (sender, e) => addedObjectGuids.AddRange(e.Changes.Where(change => change.Action == PSChangeAction.Add).Select(change => change.AffectedNode.ObjectGuid));
            Changed += handler;
            try
            {
                // Array.FindIndex supplies the subcommand's position, which the batch arguments
                // take instead of the string itself.
                _addObjectListCommand.ExecuteBatch(_addObjectListCommand.CreateBatchArguments(Array.FindIndex(subCommands, subCommand => subCommand == addPOUCommand)));
            }
            finally
            {
                Changed -= handler;
            }

            // If nothing was added, the list is empty and Guid.Empty is looked up instead, giving
            // a result whose value is whatever FindNode returns for it.
            return new Contract.Result<PSNode>(FindNode(addedObjectGuids.FirstOrDefault()));            
        }

        /// <summary>
        /// Resolves each Guid through the engine structure with a recursive search, discards
        /// unknown ones and removes the rest in one call; the mirror then follows through the
        /// Remove changes handled in _projectStructure_Changed.
        /// </summary>
        public void RemoveNodes(params Guid[] objectGuids)
        {
            ElreVia.Singleton.DeviceManipulationInTopologyEditor = true;
            try
            {
                IPSNode[] internalNodes = objectGuids
                        .Select(objectGuid => _projectStructure?.FindNode(objectGuid, true))
                        .Where(node => node != null)
                        .ToArray();

                // With nothing to remove the engine is not called; finally still resets the flag.
                if (internalNodes.Length == 0)
                {
                    return;
                }

                _projectStructure?.RemoveNodes(internalNodes);
            }
            finally
            {
                ElreVia.Singleton.DeviceManipulationInTopologyEditor = false;
            }
        }

        /// <summary>
        /// Saves open editor views of the source and moves its engine node under the new parent, or
        /// with no parent when newParentNode is null. The index is adjusted for parents with
        /// ordered sub nodes and replaced by -1 otherwise; OmitDisabledCommandCheck is on for the
        /// move and reset after SafeInvoke returns.
        /// </summary>
        public void MoveNode(PSNode sourceNode, PSNode newParentNode, int newIndex)
        {
            if (sourceNode == null)
            {
                throw new ArgumentException("sourceNode");
            }
            ElreVia.Singleton.CommandManager.OmitDisabledCommandCheck = true;

            InvokeHelper.SafeInvoke(() =>
            {
                if (newParentNode != null && newParentNode.HasOrderedSubNodes)
                {
                    // Moving down within the same parent increments the index by one: a node at
                    // index 1 moved to index 3 is passed as 4; moving up or to another parent uses
                    // newIndex as given.
                    if (newParentNode == sourceNode.Parent && newIndex > sourceNode.Index)
                    {
                        ++newIndex;
                    }
                }
                else
                {
                    // Parents without ordered sub nodes, and a missing parent, take no position,
                    // so -1 is passed.
                    newIndex = -1;
                }
                APEnvironment.Frame.SaveEditorViews(sourceNode.ProjectHandle, sourceNode.ObjectGuid);
                sourceNode.InnerNode.Move(newParentNode?.InnerNode, newIndex);
            }, null);
            ElreVia.Singleton.CommandManager.OmitDisabledCommandCheck = false;
        }

        /// <summary>
        /// Resolves the Guids, saves every open editor on those nodes and all their descendants
        /// that still exist so pending edits are included, then lets the engine write the nodes
        /// into the stream. Unknown Guids are skipped, and any exception is shown through the
        /// message service instead of being thrown.
        /// </summary>
        public void CopyToStream(Guid[] objecGuids, Stream streamToCopyTo, bool recursive)
        {
            ElreVia.Singleton.Invoke(() =>
                {
                    try
                    {
                        var projectNodes = objecGuids.Select(objectGuid => _projectStructure?.FindNode(objectGuid, true))
                             .Where(node => node != null)
                             .ToArray();

                        // save the changes which were done in open editors,
                        // The affected nodes are the nodes and their children
                        foreach (var node in projectNodes
                            .Concat(projectNodes.SelectMany(n => n.GetAllNodes()))
                            .ToArray()
                            .Where(n=> APEnvironment.ObjectMgr.ExistsObject(n.ProjectHandle,n.ObjectGuid)))
                        {
                            // Objects without open editors are skipped.
                            var editors = APEnvironment.Engine.EditorManager.GetEditors(node.ProjectHandle, node.ObjectGuid);
                            if (editors == null || !editors.Any())
                            {
                                continue;
                            }
                            foreach (var editor in editors)
                            {
                                editor.Save(true);
                            }
                        }

                        _projectStructure.CopyToStream(projectNodes, streamToCopyTo, recursive);
                    }
                    catch (Exception ex)
                    {
                        APEnvironment.Frame.MessageService.Error(ex.Message);                        
                    }
                });
        }

        public bool CanPasteFromStream(Stream streamToPasteFrom)
        {
            return ElreVia.Singleton.Invoke(() => _projectStructure.CanPasteFromStream(streamToPasteFrom));
        }

        /// <summary>
        /// Pastes from a private copy of the stream into the given node, or into the structure
        /// itself when rootNodeGuid is empty. Null handlers become no-ops and are wrapped together
        /// with the engine structure; allowAddingDevice is applied to OmitDisabledCommandCheck for
        /// the call and cleared in finally, and errors are logged rather than rethrown.
        /// </summary>
        public void PasteFromStream(
            Stream streamToPasteFrom, Guid rootNodeGuid,
            Action<ICdsPSPasteEventArgs> pasteActionHandler, Action<ICdsPSPasteConflictEventArgs> pasteConflictActionHandler, bool allowAddingDevice = false)
        {
            try
            {
                // We need to create a copy of our stream in order to prevent it from being disposed by ELREVIA.
                var tempStream = new SegmentedMemoryStream(65536);
                // Copies from the source stream's current position onward; the copy is rewound so
                // the engine reads it from the start.
                streamToPasteFrom.CopyTo(tempStream);
                tempStream.Position = 0;

                // allow device manipulation in TE only if pasting to topology editor
                // otherwise it's not possible to paste into device
                ElreVia.Singleton.CommandManager.OmitDisabledCommandCheck = allowAddingDevice;

                var pPasteHandler = pasteActionHandler ?? (args => { });
                var pasteHandlerWrapper = new CdsPasteEventHandlerWrapper(pPasteHandler, _projectStructure);

                var pPasteConflictHandler = pasteConflictActionHandler ?? (args => { });
                var pasteConflictHandlerWrapper = new CdsPasteConflictEventHandlerWrapper(pPasteConflictHandler, _projectStructure);

                if (!rootNodeGuid.Equals(Guid.Empty))
                {
                    // If the target node is nested, find it first.
                    var node = _projectStructure.FindNode(rootNodeGuid, true);
                    if (node != null)
                    {
                        node.PasteFromStream(tempStream, pasteHandlerWrapper.Handler, pasteConflictHandlerWrapper.Handler);
                    }
                    else
                    {
                        // An unknown target is reported through the message service, and nothing
                        // is pasted.
                        APEnvironment.Frame.MessageService.Error(
                            $"ProjectStructure.PasteFromStream(): unable to find node '{rootNodeGuid}'");
                    }
                }
                else
                {
                    _projectStructure.PasteFromStream(tempStream, pasteHandlerWrapper.Handler,
                        pasteConflictHandlerWrapper.Handler);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(() => "ProjectStructure.PasteFromStream(): " + ex.Message);
            }
            finally
            {
                ElreVia.Singleton.CommandManager.OmitDisabledCommandCheck = false;
            }
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// -1 when no structure is linked; the structured view properties compare their cached
        /// handle against this value.
        /// </summary>
        public int ProjectHandle
        {
            get
            {
                return _projectStructure?.ProjectHandle ?? -1;
            }
        }

        /// <summary>
        /// The object guid of the currently active application.
        /// </summary>
        public Guid ActiveApplication
        {
            get
            {
                // Any exception while reading the active application, like a missing primary
                // project, yields Guid.Empty.
                try
                {
                    return _projectManager.PrimaryProject?.ActiveApplication ?? Guid.Empty;
                }
                catch
                {
                    return Guid.Empty;
                }
            }
            set
            {
                // The new value is ignored when no primary project is loaded.
                if (_projectManager.PrimaryProject != null)
                {
                    _projectManager.PrimaryProject.ActiveApplication = value;
                }
            }
        }
        #endregion

        #region IDisposable Support

        /// <summary>
        /// Removes the ObjectAdding handler and detaches through Link(null), which unsubscribes
        /// from Changed and clears the indexes and overrides.
        /// </summary>
        public void Dispose()
        {
            APEnvironment.ObjectMgr.ObjectAdding -= ObjectMgr_ObjectAdding;
            Link(null);
            _devicesStructuredView = null; // structured view is not diposable
            _pousStructuredView = null; // structured view is not diposable
        }

        #endregion

        /// <summary>
        /// Returns true only when RenameObject was called. With ensureUniqueName, CheckNewName
        /// skips its uniqueness test and the name is made unique among siblings in the same
        /// namespace instead; without it, a name that is not already unique makes CheckNewName
        /// fail. Exceptions are logged and yield false.
        /// </summary>
        public bool Rename(Guid objectGuid, string newName, bool ensureUniqueName = true)
        {
            ElreVia.Singleton.VerifyAccess();
            try
            {
                if (!CheckNewName(objectGuid, newName, !ensureUniqueName))
                {
                    return false;
                }

                if (ensureUniqueName)
                {
                    var metaObject = APEnvironment.ObjectMgr.GetMetaObjectStub(ProjectHandle, objectGuid);
                    if (metaObject.Name == newName)
                    {
                        return false;
                    }

                    // Devices and other objects use different NameHelper methods, the same split
                    // as in CheckNewName.
                    if (typeof(IDeviceObject).IsAssignableFrom(metaObject.ObjectType))
                    {
                        newName = ElreVia.Singleton.GetInstance<NameHelper>().GetUniqueDeviceName(ProjectHandle,
                            metaObject.ParentObjectGuid, metaObject.Namespace, newName).Name;
                    }
                    else
                    {
                        newName = ElreVia.Singleton.GetInstance<NameHelper>().GetUniqueName(ProjectHandle,
                            metaObject.ParentObjectGuid, metaObject.Namespace, newName).Name;
                    }
                }
                APEnvironment.ObjectMgr.RenameObject(ProjectHandle, objectGuid, newName);
                return true;
            }
            catch (Exception e)
            {
                _logger.Error($"Failed to rename object '{objectGuid}' to '{newName}'", e);
            }
            return false;
        }

        /// <summary>
        /// null removes the override and any other string, including an empty one, is stored;
        /// WorkspaceManager is notified only when the value actually changes.
        /// </summary>
        public void ChangeTypeDisplayName(Guid objectGuid, string typeDisplayName)
        {
            ElreVia.Singleton.VerifyAccess();

            _typeDisplayNameOverrides.TryGetValue(objectGuid, out string oldValue);

            // Example: stored "A" and new "A" return here without an event; with no entry, null
            // also returns here because TryGetValue yields null; stored "A" and new null remove
            // the entry and raise one event.
            if (oldValue == typeDisplayName)
            {
                return;
            }

            if (typeDisplayName == null)
            {
                _typeDisplayNameOverrides.Remove(objectGuid);
            }
            else
            {
                _typeDisplayNameOverrides[objectGuid] = typeDisplayName;
            }

            ElreVia.Singleton.WorkspaceManager.RaiseTypeDisplayNameChanged(objectGuid);
        }

        public UniqueNameResult GetUniqueName(Guid parentObjectGuid, Guid namespaceGuid, string baseName)
        {
            return ElreVia.Singleton
                          .GetInstance<NameHelper>()
                          .GetUniqueName(ProjectHandle,
                                        parentObjectGuid,
                                        namespaceGuid,
                                        baseName);
        }

        /// <summary>
        /// Returns false for an unchanged name, an object that cannot be renamed, a name its
        /// CheckName rejects, or, when checkIfNameUnique is set, a name NameHelper reports as
        /// conflicting or would alter; any exception also yields false. Example: a name already
        /// used by a sibling comes back with a ConflictingObjectGuid or a different Name, so the
        /// check fails.
        /// </summary>
        private bool CheckNewName(Guid objectGuid, string newName, bool checkIfNameUnique)
        {
            try
            {
                var metaObject = APEnvironment.ObjectMgr.GetObjectToRead(ProjectHandle, objectGuid);
                if (metaObject.Name == newName)
                {
                    return false;
                }

                if (!metaObject.Object.CanRename)
                {
                    return false;
                }

                if (!metaObject.Object.CheckName(newName))
                {
                    return false;
                }

                if (checkIfNameUnique)
                {
                    UniqueNameResult uniqueNameResult;
                    // Devices use GetUniqueDeviceName, all other objects GetUniqueName.
                    if (metaObject.Object is IDeviceObject)
                    {
                        uniqueNameResult = ElreVia.Singleton
                                                   .GetInstance<NameHelper>()
                                                   .GetUniqueDeviceName(ProjectHandle,
                                                                          metaObject.ParentObjectGuid,
                                                                          metaObject.Namespace,
                                                                          newName);
                    }
                    else
                    {
                        uniqueNameResult = ElreVia.Singleton
                                                   .GetInstance<NameHelper>()
                                                   .GetUniqueName(ProjectHandle,
                                                                      metaObject.ParentObjectGuid,
                                                                      metaObject.Namespace,
                                                                      newName);
                    }

                    if (uniqueNameResult.ConflictingObjectGuid != Guid.Empty || newName != uniqueNameResult.Name)
                    {
                        return false;
                    }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The explicit interface members from here on run the public implementations through
        /// ElreVia.Singleton.Invoke and, for sequences, copy them with ToList so no lazy query over
        /// the live index escapes the call.
        /// </summary>
        void ICdsProjectStructure.SelectObject(Guid objectGuid, bool addToSelection)
        {
            ElreVia.Singleton.Invoke(() => SelectNode(FindNode(objectGuid), addToSelection));
        }

        void ICdsProjectStructure.DeselectObject(Guid objectGuid)
        {
            ElreVia.Singleton.Invoke(() => DeselectNode(FindNode(objectGuid)));
        }

        ICdsPSNode ICdsProjectStructure.FindNode(Guid objectGuid, bool recursive)
        {
            return ElreVia.Singleton.Invoke(
                  () =>
                      {
                          _logger.Debug(() => string.Format("ProjectStructure.FindNode({0})", objectGuid));
                          // A non-recursive lookup scans only root wrappers; a recursive one uses
                          // the flat index through FindNode, which also refreshes the wrapper's
                          // InnerNode.
                          if (!recursive)
                          {
                              return
                                  Nodes.FirstOrDefault(node => node.ObjectGuid == objectGuid);
                          }
                          return FindNode(objectGuid);
                      });
        }

        IEnumerable<ICdsPSNode> ICdsProjectStructure.GetNodes()
        {
            return ElreVia.Singleton.Invoke(
                  () =>
                  {
                      _logger.Debug(() => @"ProjectStructure.GetNodes()");
                      return Nodes.ToList();
                  });
        }

        IEnumerable<ICdsPSNode> ICdsProjectStructure.GetAllNodes()
        {
            return ElreVia.Singleton.Invoke(
                  () =>
                  {
                      _logger.Debug(() => @"ProjectStructure.GetAllNodes()");
                      return GetAllNodes().ToList();
                  });
        }

        IEnumerable<ICdsPSNode> ICdsProjectStructure.GetNodes(params Guid[] objectGuids)
        {
            return ElreVia.Singleton.Invoke(
                  () =>
                  {
                      _logger.Debug(() => @"ProjectStructure.GetNodes(" + objectGuids.ToCsvString(','
                                                                                                  , guid =>
                                                                                                  guid.ToShortString
                                                                                                      ()) + @")");
                      return GetNodes(objectGuids).ToList();
                  });
        }

        IEnumerable<ICdsPSNode> ICdsProjectStructure.GetApplicationNodes(Guid parentObjectGuid)
        {
            return ElreVia.Singleton.Invoke(() => GetApplicationNodes(parentObjectGuid).ToList());
        }

        IEnumerable<IDevicePSNode> ICdsProjectStructure.GetDeviceNodes(Guid parentObjectGuid)
        {
            return ElreVia.Singleton.Invoke(() => GetDeviceNodes(parentObjectGuid).ToList());
        }

        IEnumerable<ICdsPSNode> ICdsProjectStructure.GetPouNodes(Guid parentObjectGuid)
        {
            return ElreVia.Singleton.Invoke(() => GetPouNodes(parentObjectGuid).ToList());
        }

        IEnumerable<ICdsPSNode> ICdsProjectStructure.GetTaskConfigNodes(Guid parentObjectGuid)
        {
            return ElreVia.Singleton.Invoke(() => GetTaskConfigNodes(parentObjectGuid).ToList());
        }

        IEnumerable<ICdsPSNode> ICdsProjectStructure.GetTaskNodes(Guid parentObjectGuid)
        {
            return ElreVia.Singleton.Invoke(() => GetTaskNodes(parentObjectGuid).ToList());
        }

        IResult<IDevicePSNode> ICdsProjectStructure.AddDevice(DeviceIdentification di, Guid parentObjectGuid, string name, string typeDisplayName, int index)
        {
            _logger.Debug(() => $"ICdsProjectStructure.AddDevice({{'{di.Id}', {di.Type}, {di.Version}}}, {parentObjectGuid}, {Log.GetLogString(name)}, {index})");
            // Converts Result<PSNode> into Result<IDevicePSNode> through From; the inner AddDevice
            // logs its own outcome as well, under a different prefix.
            var result = ElreVia.Singleton.Invoke(() => Contract.Result<IDevicePSNode>.From<PSNode>(AddDevice(di, parentObjectGuid, name, typeDisplayName, index)));

            if (result.Errors != null && result.Errors.Any())
            {
                _logger.Error(() => @"ICdsProjectStructure.AddDevice() finished with error " + result.Errors[0]);
            }
            else
            {
                _logger.Debug(() => @"ICdsProjectStructure.AddDevice() finished");
            }
            return result;
        }

        Task<IResult<IDevicePSNode>> ICdsProjectStructure.AddDeviceAsync(DeviceIdentification di, Guid parentObjectGuid, string name, string typeDisplayName, int index)
        {
            _logger.Debug(() => $"ICdsProjectStructure.AddDeviceAsync({{'{di.Id}', {di.Type}, {di.Version}}}, {parentObjectGuid}, {name}, {index})");
            // Same conversion as the synchronous version, but the work goes through InvokeAsync
            // and the task is handed back to the caller.
            var task = ElreVia.Singleton.InvokeAsync(() => (IResult<IDevicePSNode>)Contract.Result<IDevicePSNode>.From<PSNode>(AddDevice(di, parentObjectGuid, name, typeDisplayName, index)));

            _logger.Debug(() => @"ICdsProjectStructure.AddDeviceAsync() finished");
            return task;
        }

        Contract.ResultVoid ICdsProjectStructure.ReplaceDevice(
            Guid deviceObjectGuid, DeviceIdentification di, string typeDisplayName)
        {
            return ElreVia.Singleton.Invoke(() => ReplaceDevice(deviceObjectGuid, di, typeDisplayName));
        }

        bool ICdsProjectStructure.Rename(Guid objectGuid, string newName, bool ensureUniqueName)
        {
            return ElreVia.Singleton.Invoke(() => Rename(objectGuid, newName, ensureUniqueName));
        }

        void ICdsProjectStructure.ChangeTypeDisplayName(Guid objectGuid, string typeDisplayName)
        {
            ElreVia.Singleton.Invoke(() => ChangeTypeDisplayName(objectGuid, typeDisplayName));
        }

        ICdsPSNode ICdsProjectStructure.AddPou(Guid deviceObjectGuid)
        {
            // Only Value crosses the interface; when AddPou fails the caller receives null and its
            // error messages are not passed on.
            return ElreVia.Singleton.Invoke<ICdsPSNode>(() => Contract.Result<ICdsPSNode>.From<PSNode>(AddPou(deviceObjectGuid)).Value);
        }

        void ICdsProjectStructure.RemoveNodes(params Guid[] objectGuids)
        {
            ElreVia.Singleton.Invoke(() => RemoveNodes(objectGuids));
        }

        void ICdsProjectStructure.MoveNode(Guid sourceObjectGuid, Guid newParentObjectGuid, int newIndex)
        {
            // Both Guids resolve through the mirror; an unknown new parent becomes null and is
            // passed to MoveNode as no parent, while an unknown source makes MoveNode throw
            // ArgumentException.
            ElreVia.Singleton.Invoke(() => MoveNode(FindNode(sourceObjectGuid), FindNode(newParentObjectGuid), newIndex));
        }

        void ICdsProjectStructure.PasteFromStream(
            Stream streamToPasteFrom, Guid rootNodeGuid,
            Action<ICdsPSPasteEventArgs> pasteActionHandler, Action<ICdsPSPasteConflictEventArgs> pasteConflictActionHandler)
        {
            // Interface callers always paste with allowAddingDevice set to true.
            ElreVia.Singleton.Invoke(() => PasteFromStream(streamToPasteFrom, rootNodeGuid, pasteActionHandler, pasteConflictActionHandler, true));
        }
    }
}
