/*
 * Keeps an application model, a tree of elements with parameters served by host services, in step
 * with the objects of the primary ElreVia project, in both directions. An ApplicationUpdated event
 * refreshes the application, ensures a symbol configuration and the AFWG_Sourcecode base folder
 * under the device application, and reloads the element definitions. A Generate event removes
 * previously generated content and recreates each rendered element: libraries, plugin objects,
 * POUs, tasks, global variable lists and imported export files. It then clears empty folders and
 * rebuilds the map from project object GUIDs to application element ids. That map drives the other
 * direction: renames and edits of mapped project objects are written back to the model, and
 * element change and rename events are written into the project objects. Definitions must be
 * loaded by an ApplicationUpdated event before Generate or any element event can use them, and the
 * map stays empty until a Generate has run.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.LibManObject;
using _3S.ElreVia.ObjectCommands;
using _3S.ElreVia.POUEditor;
using _3S.ElreVia.POUObject;
using _3S.ElreVia.STObject;
using _3S.ElreVia.TaskConfig;
using _3S.ElreVia.VarDeclObject;
using Zallevia.ApplicationModel.Contract;
using Zallevia.Common.Contract;
using Zallevia.ElreVia.Contract;
using Zallevia.FunctionTool.ElreVia;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using static Zallevia.ToolSuite.SDK.Threading.TaskExtensions;

namespace Zallevia.FunctionTool.ElreViaService
{
    /// <summary>
    /// Hooks into the host's application and element events and into the project object manager's
    /// rename, modify, load and close events during Init. Most project tree access goes through the
    /// ElreVia.Singleton.Invoke wrapper at normal dispatcher priority. Generated folders and
    /// objects are recognised by the AFWG_ prefix.
    /// </summary>
    public class ApplicationModelManager : ManagerBase
    {
        /// <summary>
        /// Identifies this generator. AddElement only generates rendered elements whose GeneratorId
        /// equals this value.
        /// </summary>
        private Guid ElreviaGeneratorGuid = Guid.Parse("{3862FE7A-08A6-4212-85CB-967770B8B7C9}");
        ICtrApplicationNotificationManager _notificationManager;
        /// <summary>
        /// Maps each definition Id to its definition. It is null until LoadElementDefinitionsAsync
        /// has run. Readers use TryGetValue to skip unknown ids, except DeleteOldElements and
        /// AddElement, whose indexer throws KeyNotFoundException for an id that is not loaded.
        /// </summary>
        Dictionary<string, CtrElementDefinitionData> _elementDefinitions;
        /// <summary>
        /// Formatted with the element definition name and the template name. For definition "Motor"
        /// and template "Export" it gives "AFWG_Motor_Export", the folder an ExportFile template is
        /// imported into.
        /// </summary>
        const string ImportFileTemplate = "AFWG_{0}_{1}";
        /// <summary>
        /// Folder created directly under the device application. Every per-element generation
        /// folder lives below it, and DeleteOldElements empties it at the start of each Generate.
        /// </summary>
        const string BaseImportFolderName = "AFWG_Sourcecode";
        /// <summary>
        /// Marks generated content. FindPluginObjects only returns objects whose names start with
        /// it, DeleteOldElements only removes task POU calls that start with it, and the rename
        /// handler strips it before writing a name back to the model.
        /// </summary>
        const string GenerationPrefix = "AFWG_";
        /// <summary>
        /// Set when a project load finishes and cleared when the project closes. OnElementUpdated
        /// ignores every model event while it is false.
        /// </summary>
        private bool _loaded;
        /// <summary>
        /// Maps a project object GUID to the id of the application element that produced it.
        /// UpdateElreviaObjectToApplicationElement rebuilds it after each Generate. The rename and
        /// modify handlers read it from thread-pool tasks, and OnElementUpdated reads it in reverse
        /// to find an element's objects.
        /// </summary>
        private Dictionary<Guid, Guid> _mappingElreviaObjectToApplicationElement = new Dictionary<Guid, Guid>();
        private ICtrCatalog _ctrCatalog;
        private ICtrApplicationElement _application;
        private ICtrApplicationContext _applicationContext;
        private ICtrApplicationElementService _applicationElementService;
        private ICdsNameHelper _nameHelper;

        /// <summary>
        /// Runs the base initialisation first, then wires this manager up. A failure in InnerInit
        /// is logged and swallowed. In that case any services or handlers after the failing step
        /// stay unset, and the manager reacts to nothing that was not yet subscribed.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            try
            {
                _logger.Info("Starting Application Framework");
                InnerInit();
            }
            catch (Exception exception)
            {
                _logger.Error("Unable to use Application Model", exception);
            }
        }

        /// <summary>
        /// Fetches the host services and takes their results synchronously with ResultEx.
        /// FirstOrDefault yields null when a service is not offered. A null application context
        /// makes the GetApplicationAsync call throw, which Init catches. Both model event handlers
        /// are subscribed through ?., so they are skipped without a notification manager. The four
        /// project events are subscribed unconditionally once this point is reached.
        /// </summary>
        private void InnerInit()
        {
            _nameHelper = ElreVia.Singleton.GetInstance<ICdsNameHelper>();
            _notificationManager = ElreVia.Singleton.GetHostServicesAsync<ICtrApplicationNotificationManager>().ResultEx().ToArray().FirstOrDefault();
            _applicationContext = ElreVia.Singleton.GetHostServicesAsync<ICtrApplicationContext>().ResultEx().FirstOrDefault();
            _application = _applicationContext.GetApplicationAsync().ResultEx();
            _applicationElementService = ElreVia.Singleton.GetHostServicesAsync<ICtrApplicationElementService>().ResultEx().FirstOrDefault();
            _notificationManager?.CtrApplicationEventsAsync.AddHandler(GenerateElreviaProject);
            _notificationManager?.CtrApplicationElementEventsAsync.AddHandler(OnElementUpdated);
            APEnvironment.ObjectMgr.ProjectClosed += OnProjectClosed;
            APEnvironment.ObjectMgr.ProjectLoadFinished += OnProjectLoadedFinished;
            APEnvironment.ObjectMgr.ObjectRenamed += ObjectMgr_ObjectRenamed;
            APEnvironment.ObjectMgr.ObjectModified += ObjectMgr_ObjectModified;
        }

        /// <summary>
        /// Depth-first search that checks a node before its children and returns the first element
        /// whose UniqueInstanceName matches, or null for a null root or no match. For a root "Line"
        /// with children "Pump1" and "Pump2", searching "Pump2" checks Line, then Pump1 and its
        /// subtree, then returns Pump2.
        /// </summary>
        private CtrApplicationElementData FindElementByInstanceName(CtrApplicationElementData root, string instanceName)
        {
            if (root == null)
            {
                return null;
            }
            if (root.UniqueInstanceName == instanceName)
            {
                return root;
            }
            else
            {
                foreach (var child in root.Children)
                {
                    CtrApplicationElementData foundElement = FindElementByInstanceName(child, instanceName);
                    if (foundElement != null)
                    {
                        return foundElement;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Walks the element tree from root and records in the map which generated plugin objects
        /// under the PLC named plc_name belong to which element. The object's name must equal the
        /// name getGenericObjectName builds from the element's instance name. When a definition is
        /// missing, the warning is logged and the whole subtree below that element is skipped,
        /// because the recursion into children comes after the lookup.
        /// </summary>
        private void FindElreviaObjects(string plc_name, CtrApplicationElementData root)
        {
            if (!_elementDefinitions.TryGetValue(root.DefinitionID, out CtrElementDefinitionData elementDefinition))
            {
                _logger.Warn("Definition with key: " + root.DefinitionID + " not found in definitions map");
                return;
            }
            if (root == null)
            {
                return;
            }
            if (elementDefinition.ElreviaDefinitions.Objects != null && elementDefinition.ElreviaDefinitions.Objects.Count > 0)
            {
                foreach (CtrElreviaObjectData elreviaObject in elementDefinition.ElreviaDefinitions.Objects)
                {
                    if (elreviaObject.Type == CtrElreviaObjectType.Default)
                    {
                        CtrElreviaGenericObjectData elreviaGenericObject = (CtrElreviaGenericObjectData)elreviaObject;

                        string objectName = getGenericObjectName(root.UniqueInstanceName, elreviaGenericObject);

                        // FindPluginObjects already restricts the candidates to AFWG_-prefixed
                        // objects of this type GUID under the PLC. The name comparison then picks
                        // the one made for this element.
                        foreach (var actualObject in FindPluginObjects(plc_name, elreviaGenericObject.ElreviaTypeGuid))
                        {
                            if (objectName == actualObject.GetName(true))
                            {
                                // When one object GUID matches several elements, the element
                                // visited last in the tree walk owns it, because an existing entry
                                // is overwritten.
                                if (!this._mappingElreviaObjectToApplicationElement.ContainsKey(actualObject.ObjectGuid))
                                {
                                    this._mappingElreviaObjectToApplicationElement.Add(actualObject.ObjectGuid, root.Id);
                                }
                                else
                                {
                                    this._mappingElreviaObjectToApplicationElement[actualObject.ObjectGuid] = root.Id;
                                }
                            }
                        }
                    }
                }
            }
            foreach (var child in root.Children)
            {
                FindElreviaObjects(plc_name, child);
            }
        }
        /// <summary>
        /// Exports the current application tree, clears the map, and refills it from each device
        /// node's name and the exported tree. The clear happens before the Invoke call, so rename
        /// or modify handlers running in between find no mapping and return early.
        /// </summary>
        private async Task UpdateElreviaObjectToApplicationElement()
        {
            CtrApplicationElementData ctrApplication = await this._application.ExportDataAsync();
            this._mappingElreviaObjectToApplicationElement.Clear();
            ElreVia.Singleton.Invoke(() => {
                int projectHandle = APEnvironment.Engine.Projects.PrimaryProject.Handle;
                var projectStructure = APEnvironment.ObjectMgr.GetProjectStructure(projectHandle);
                // Only nodes whose object type name is "DeviceObject" count as PLCs. Each one's
                // unconverted name is passed on, and FindPlcNodeBasedOnPlcName later normalises
                // it.
                List<IPSNode> deviceObjects = projectStructure?.GetNodes()?.ToList().FindAll(node => node.ObjectType.Name == ElreviaHelperFunctions.DEVICE_OBJECT_TYPE_NAME);
                if (deviceObjects == null)
                {
                    return;
                }
                foreach (IPSNode deviceObject in deviceObjects)
                {
                    this.FindElreviaObjects(deviceObject.GetName(false), ctrApplication);
                }
            }, DispatcherPriority.Normal);
        }

        /// <summary>
        /// Replaces the definition dictionary with the definitions used in the application, keyed
        /// by Id. Add throws ArgumentException on a duplicate Id. The field has already been
        /// reassigned by then, so it keeps the entries added before the duplicate, and the
        /// exception reaches GenerateElreviaProject, which logs and rethrows it.
        /// </summary>
        private async Task LoadElementDefinitionsAsync()
        {
            var result = await this._applicationContext.GetElementDefinitionsUsedInApplicationAsync();
            this._elementDefinitions = new Dictionary<string, CtrElementDefinitionData>();
            foreach (var element in result)
            {
                this._elementDefinitions.Add(element.Id, element);
            }
        }

        /// <summary>
        /// Runs the sync on a thread-pool task so the object manager's event returns at once, and
        /// errors are only logged. The handler skips unchanged names, objects missing from the map,
        /// and elements whose definition is not loaded. Otherwise it renames the mapped element in
        /// the model.
        /// </summary>
        private void ObjectMgr_ObjectRenamed(object sender, ObjectRenamedEventArgs e)
        {
            Task.Run(async () =>
            {
                try
                {
                    string oldName = e.OldName;
                    string newName = e.NewName;
                    if (oldName == newName)
                    {
                        return;
                    }
                    int projectHandle = e.ProjectHandle;
                    Guid objectGuid = e.ObjectGuid;
                    if (!this._mappingElreviaObjectToApplicationElement.TryGetValue(objectGuid, out Guid applicationElementGuid))
                    {
                        return;
                    }
                    var applicationElement = this._application.GetChildApplicationElementByIdAsync(applicationElementGuid).ResultEx();
                    if (!this._elementDefinitions.TryGetValue(applicationElement.DefinitionID, out CtrElementDefinitionData elementDefinition))
                    {
                        return;
                    }
                    // Removes every occurrence of AFWG_, not only a leading one.
                    // "AFWG_Pump1_Valve" becomes "Pump1_Valve" and "X_AFWG_Y" becomes "X_Y". The
                    // prefix contains no regex metacharacters, so it matches literally.
                    newName = Regex.Replace(newName, GenerationPrefix, string.Empty);
                    await this._applicationElementService.UpdateNameAsync(applicationElement, newName);
                }
                catch (Exception ex)
                {
                    _logger.Error("Error in renaming object", ex);
                }
            });
        }

        /// <summary>
        /// Pushes an edited plugin object's value back into the mapped element's parameter on a
        /// thread-pool task. The object is read inside InvokeAsync, and the comparison and model
        /// update happen after it returns.
        /// </summary>
        private void ObjectMgr_ObjectModified(object sender, ObjectModifiedEventArgs e)
        {
            _ = Task.Run(async () =>
            {
                try
                {
                    int projectHandle = e.ProjectHandle;
                    Guid objectGuid = e.ObjectGuid;
                    if (!this._mappingElreviaObjectToApplicationElement.TryGetValue(objectGuid, out Guid applicationElementToModifyGuid))
                    {
                        return;
                    }

                    var applicationElementToModify = this._application.GetChildApplicationElementByIdAsync(applicationElementToModifyGuid).ResultEx();
                    if (!this._elementDefinitions.TryGetValue(applicationElementToModify.DefinitionID, out CtrElementDefinitionData definition))
                    {
                        return;
                    }
                    ICtrParameter currentParameter = null;
                    object value = null;
                    await
                        ElreVia.Singleton.InvokeAsync(() =>
                        {
                            IMetaObject actualMetaObject = APEnvironment.ObjectMgr.GetObjectToRead(projectHandle, objectGuid);
                            IObject actualObject = actualMetaObject?.Object;
                            if (actualObject == null)
                            {
                                return;
                            }
                            // Finds the Default definition entry whose generated name equals this
                            // object's name. It then reads the serialized value for each
                            // Value-type mapping. The variables are overwritten on every such
                            // mapping, so only the last Value mapping found is compared and
                            // pushed.
                            if (definition.ElreviaDefinitions.Objects != null && definition.ElreviaDefinitions.Objects.Count > 0)
                            {
                                foreach (CtrElreviaObjectData elreviaObject in definition.ElreviaDefinitions.Objects)
                                {
                                    if (elreviaObject.Type == CtrElreviaObjectType.Default)
                                    {
                                        CtrElreviaGenericObjectData genericObjectData = (CtrElreviaGenericObjectData)elreviaObject;
                                        if (this.getGenericObjectName(applicationElementToModify.UniqueInstanceName, genericObjectData) == actualMetaObject.Name)
                                        {
                                            foreach (CtrParameterMappingData parameterMapping in genericObjectData.ParameterMapping)
                                            {
                                                if (parameterMapping.MappingType == CtrMappingElreviaType.Value)
                                                {
                                                    currentParameter = applicationElementToModify.GetParameterByIdAsync(parameterMapping.ParameterId).ResultEx();
                                                    value = actualObject.GetSerializableValue(parameterMapping.ElreviaName);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }, DispatcherPriority.Normal);

                    // Stops when no Value mapping matched, the mapped parameter was not found, or
                    // the object returned no value.
                    if (currentParameter == null || value == null)
                    {
                        return;
                    }
                    // Compares by string form, so an int 10 against the string "10" counts as
                    // equal and is not written. 10 against "12" triggers UpdateParameterAsync with
                    // the object's value.
                    if (value.ToString() != currentParameter.Value?.ToString())
                    {
                        await this._applicationElementService.UpdateParameterAsync(currentParameter, value);
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error("Error in synchronizing model to plugin object", ex);
                }
            });
        }
        /// <summary>
        /// Marks the project as loaded so later model element events are applied. A repeated
        /// load-finished event while already loaded changes nothing.
        /// </summary>
        private void OnProjectLoadedFinished(object sender, ProjectLoadFinishedEventArgs e)
        {
            if (this._loaded == false)
            {
                try
                {
                    this._loaded = true;
                }
                catch (Exception ex)
                {
                    _logger.Error("Error in loading project", ex);
                }
            }
        }

        private void OnProjectClosed(object sender, ProjectClosedEventArgs e)
        {
            this._loaded = false;
        }

        /// <summary>
        /// Creates the AFWG_Sourcecode folder under the device application of plc_name unless a
        /// folder with that name already exists somewhere in its folder tree.
        /// </summary>
        private void initGenerationFolder(string plc_name)
        {
            ElreVia.Singleton.Invoke(() => {
                int projectHandle = APEnvironment.Engine.Projects.PrimaryProject.Handle;
                if (getBaseGenerationFolder(projectHandle, plc_name) == null)
                {
                    addBaseGenerationFolder(plc_name);
                }
            }, DispatcherPriority.Normal);
        }

        /// <summary>
        /// Applies model changes to the generated project objects, but only while a project is
        /// loaded and the element's definition is known. The sender is the changed element and must
        /// be an ICtrApplicationElement. ElementChanged copies differing parameter values into the
        /// mapped objects, and NameChanged renames them. Any error is logged and not rethrown.
        /// </summary>
        private async Task OnElementUpdated(object sender, CtrApplicationElementEventArgs e)
        {
            try
            {
                Guid generatorGuid = e.GeneratorIds.ToList().Find(gId => gId == ElreviaGeneratorGuid);

                if (this._loaded)
                {
                    string plc_name = e.PlcName;
                    int projectHandle = APEnvironment.Engine.Projects.PrimaryProject.Handle;
                    ICtrApplicationElement element = (ICtrApplicationElement)sender;
                    var elementData = await element.ExportDataAsync();

                    if (!this._elementDefinitions.TryGetValue(element.DefinitionID, out CtrElementDefinitionData elementDefinition))
                    {
                        return;
                    }

                    // Reverse lookup over the map. With {G1→E, G2→E, G3→F} and element E it yields
                    // [G1, G2]. Before the first Generate the map is empty, so nothing is updated.
                    List<Guid> mappingElreviaGuids = this._mappingElreviaObjectToApplicationElement.Where(kvp => kvp.Value.Equals(element.Id)).Select(kvp => kvp.Key).ToList();

                    if (e.Action == CtrApplicationElementEventAction.ElementChanged)
                    {
                        foreach (Guid elreviaObjectGuid in mappingElreviaGuids)
                        {
                            if (elementDefinition.ElreviaDefinitions.Objects != null && elementDefinition.ElreviaDefinitions.Objects.Count > 0)
                            {
                                foreach (CtrElreviaObjectData elreviaObject in elementDefinition.ElreviaDefinitions.Objects)
                                {

                                    if (elreviaObject.Type == CtrElreviaObjectType.Default)
                                    {
                                        CtrElreviaGenericObjectData elreviaGenericObject = (CtrElreviaGenericObjectData)elreviaObject;
                                        ElreVia.Singleton.Invoke(() =>
                                        {
                                            IMetaObject actualFile = APEnvironment.ObjectMgr.GetObjectToRead(projectHandle, elreviaObjectGuid);
                                            IObject actualObject = actualFile?.Object;
                                            // An element can own several objects. Comparing the
                                            // name rebuilt from this definition entry with the
                                            // object's real name makes only the matching entry's
                                            // mappings apply to this object.
                                            if (this.getGenericObjectName(element.UniqueInstanceName, elreviaObject) == actualFile.Name)
                                            {
                                                List<(CtrParameterData, CtrParameterMappingData)> currentParametersToUpdate = new List<(CtrParameterData, CtrParameterMappingData)>();
                                                foreach (CtrParameterMappingData parameterMapping in elreviaGenericObject.ParameterMapping)
                                                {
                                                    object actualValue = null;
                                                    // A mapping whose serialized value does not exist on
                                                    // the object is logged and leaves actualValue null.
                                                    // That mapping is then not queued.
                                                    try
                                                    {
                                                        actualValue = actualObject.GetSerializableValue(parameterMapping.ElreviaName);
                                                    }
                                                    catch (Exception )
                                                    {
                                                        _logger.Warn("Serializable Value " + parameterMapping.ElreviaName + " not found in elrevia object " + actualFile.Name + ".");
                                                    }
                                                    CtrParameterData actualParameter = elementData.Parameters.ToList().Find(p => p.Id == parameterMapping.ParameterId);
                                                    // Queues a mapping only when the parameter exists,
                                                    // both values are non-null and their string forms
                                                    // differ. This means null model values are never
                                                    // written into the object.
                                                    if (actualParameter != null && actualValue != null && actualParameter.Value != null && actualValue.ToString() != actualParameter.Value.ToString())
                                                    {
                                                        currentParametersToUpdate.Add((actualParameter, parameterMapping));
                                                    }
                                                }
                                                if (currentParametersToUpdate.Count > 0)
                                                {
                                                    // Inside ModifyObject each value is read again from
                                                    // the modifiable copy, so conversions and axis
                                                    // replacement work on the object that gets
                                                    // committed.
                                                    ElreviaHelperFunctions.ModifyObject<IObject>(APEnvironment.Engine.Projects.PrimaryProject.Handle, elreviaObjectGuid, genericObject =>
                                                    {
                                                        foreach ((CtrParameterData actualParameter, CtrParameterMappingData parameterMapping) in currentParametersToUpdate)
                                                        {
                                                            object actualValue = genericObject.GetSerializableValue(parameterMapping.ElreviaName);
                                                            object newValue = actualValue;
                                                            if (parameterMapping.MappingType == CtrMappingElreviaType.Value)
                                                            {
                                                                var type = actualValue.GetType();
                                                                // Converts the model value to the runtime type of
                                                                // the current object value, using invariant culture.
                                                                // A parameter "2.5" becomes the double 2.5 whatever
                                                                // the user's locale. A value that cannot be
                                                                // converted throws and abandons this object's
                                                                // update.
                                                                newValue = Convert.ChangeType(actualParameter.Value, actualValue.GetType(), CultureInfo.InvariantCulture);
                                                            }
                                                            else if (parameterMapping.MappingType == CtrMappingElreviaType.AxisReference)
                                                            {
                                                                // For an axis reference the parameter holds a device
                                                                // name. The name is trimmed, normalised with
                                                                // BuildValidDeviceName and resolved under the PLC
                                                                // with findSoftmotionObject. The result is then
                                                                // matched by CustomName against the SM_Drive axes of
                                                                // the PLC's application.
                                                                var listOfSoftmotionObjects = MotionPluginHelper.GetAllAxisReferenceItems(FindApplicationGuidBasedOnPlcName(plc_name));
                                                                if (actualParameter.Value != null && actualParameter.Value != string.Empty)
                                                                {
                                                                    string valueAsStr = (string)actualParameter.Value;
                                                                    valueAsStr = valueAsStr.Trim();
                                                                    valueAsStr = this._nameHelper.BuildValidDeviceName(valueAsStr);
                                                                    var referenceMetaObject = findSoftmotionObject(valueAsStr, plc_name);
                                                                    MotionPluginHelper.SingleAxisReference selectedSoftmotionObjectInSelector = null;
                                                                    // When several axes have the same CustomName, the
                                                                    // last one in the sorted list is used.
                                                                    foreach (var current in listOfSoftmotionObjects)
                                                                    {
                                                                        if (referenceMetaObject != null && current.CustomName == referenceMetaObject.Name)
                                                                        {
                                                                            selectedSoftmotionObjectInSelector = current;
                                                                        }
                                                                    }
                                                                    // The matching axis's properties are copied into the
                                                                    // existing reference value, and that same instance
                                                                    // is written back. With no match, newValue remains
                                                                    // the unchanged current value.
                                                                    if (selectedSoftmotionObjectInSelector != null)
                                                                    {
                                                                        this.ReplaceValues(selectedSoftmotionObjectInSelector, actualValue);
                                                                        newValue = actualValue;
                                                                    }
                                                                }
                                                            }

                                                            // Runs for every queued mapping. For a mapping type
                                                            // other than Value or AxisReference it writes back
                                                            // the value just read.
                                                            genericObject.SetSerializableValue(parameterMapping.ElreviaName, newValue);

                                                        }
                                                        // Returning the modified MetaObject makes
                                                        // ModifyObject commit the change with SetObject.
                                                        return genericObject.MetaObject;
                                                    });
                                                }
                                            }
                                        }, DispatcherPriority.Normal);
                                    }
                                }
                            }

                        }
                    }
                    else if (e.Action == CtrApplicationElementEventAction.NameChanged)
                    {
                        // The event args are expected to be the name-changed subtype for this
                        // action.
                        CtrApplicationElementNameChangedEventArgs eventArgs = (CtrApplicationElementNameChangedEventArgs)e;
                        if (eventArgs.NewInstanceName == eventArgs.PreInstanceName)
                        {
                            return;
                        }
                        foreach (Guid elreviaObjectGuid in mappingElreviaGuids)
                        {
                            if (elementDefinition.ElreviaDefinitions.Objects != null && elementDefinition.ElreviaDefinitions.Objects.Count > 0)
                            {
                                foreach (CtrElreviaObjectData elreviaObject in elementDefinition.ElreviaDefinitions.Objects)
                                {
                                    // There is no Default-type check here. Each definition entry's
                                    // old name is rebuilt, and only an object whose current name
                                    // matches it is renamed. For a ParentNodeOnly entry "Valve"
                                    // and instance "Axis1" renamed to "Axis2", "AFWG_Axis1_Valve"
                                    // becomes "AFWG_Axis2_Valve". The object GUID stays the same,
                                    // so the map remains valid.
                                    ElreVia.Singleton.Invoke(() =>
                                    {
                                        IPSNode actualNode = APEnvironment.ObjectMgr.GetProjectStructure(projectHandle).FindNode(elreviaObjectGuid, true);
                                        IMetaObject actualMetaObject = APEnvironment.ObjectMgr.GetObjectToRead(projectHandle, elreviaObjectGuid);
                                        if (this.getGenericObjectName(eventArgs.PreInstanceName, elreviaObject) == actualMetaObject.Name)
                                        {
                                            actualNode.Rename(getGenericObjectName(eventArgs.NewInstanceName, elreviaObject));
                                        }
                                    }, DispatcherPriority.Normal);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Error in updating element from model to elrevia", ex);
            }
        }

        /// <summary>
        /// Handles application-level events. ApplicationUpdated prepares the project and the
        /// definitions. Generate rebuilds all generated content in this order: delete, add each
        /// rendered element, clear empty folders, remap. Generate relies on ApplicationUpdated
        /// having loaded the definitions and created the base folder, because DeleteOldElements
        /// indexes the definitions and enumerates that folder.
        /// </summary>
        private async Task GenerateElreviaProject(object sender, CtrApplicationEventArgs e)
        {
            try
            {
                if (e.Action == CtrApplicationEventAction.ApplicationUpdated)
                {
                    Guid generatorGuid = e.GeneratorIds.ToList().Find(gId => gId == ElreviaGeneratorGuid);

                    var applicationContext = await ElreVia.Singleton.GetHostServicesAsync<ICtrApplicationContext>();
                    // Replaces the cached application with a freshly fetched one, so later exports
                    // and element lookups use the updated model.
                    _application = await applicationContext.FirstOrDefault().GetApplicationAsync();
                    // Each of these steps resolves the device application through
                    // FindApplicationGuidBasedOnPlcName, which throws when the PLC or its
                    // application cannot be found.
                    addEmptySymbolConfiguration(e.PlcName);
                    await this.LoadElementDefinitionsAsync();
                    initGenerationFolder(e.PlcName);
                    await ((ICtrApplicationContext)sender).GetApplicationAsync();
                }
                else if (e.Action == CtrApplicationEventAction.Generate)
                {
                    Guid generatorGuid = e.GeneratorIds.ToList().Find(gId => gId == ElreviaGeneratorGuid);

                    // The host supplies the elements rendered for this PLC. The same array drives
                    // both the removal of old plugin objects and the recreation.
                    CtrRenderedElementData[] renderedElements = await ((ICtrApplicationContext)sender).GetRenderedElementsAsync(e.PlcName);
                    DeleteOldElements(e.PlcName, renderedElements);
                    foreach (CtrRenderedElementData renderedElement in renderedElements)
                    {
                        AddElement(renderedElement, e.PlcName);
                    }
                    ClearEmptyFolders(e.PlcName);

                    // Rebuilding the map last lets it see the objects that AddElement has just
                    // created.
                    await this.UpdateElreviaObjectToApplicationElement();
                }
            }
            catch (Exception ex)
            {
                // A CtrApplicationFrameworkGeneratorException, such as a missing plugin type from
                // addGenericPluginObject, is logged and rethrown unwrapped when it arrives as the
                // inner exception. Any other error is logged and rethrown as it is.
                if (ex.InnerException != null && ex.InnerException.GetType() == typeof(CtrApplicationFrameworkGeneratorException))
                {
                    _logger.Error("Error in generating elrevia project", ex.InnerException);
                    throw ex.InnerException;
                }
                else
                {
                    _logger.Error("Error in generating elrevia project", ex);
                    throw ex;
                }

            }

        }

        /// <summary>
        /// Removes empty folders in and below the base generation folder, including the base folder
        /// itself when it is empty. The next ApplicationUpdated recreates it. Folders are listed
        /// parent first, so a folder that only becomes empty after its empty subfolders are removed
        /// survives until the next run.
        /// </summary>
        private void ClearEmptyFolders(string plc_name)
        {
            IEnumerable<IPSNode> foldersIPS = new List<IPSNode>();
            int projectHandle = APEnvironment.Engine.Projects.PrimaryProject.Handle;

            ElreVia.Singleton.Invoke(() =>
            {
                // The query matches every folder, and GetFoldersRecursively tests the start node
                // too, so the base folder heads the list.
                foldersIPS = ElreviaHelperFunctions.GetFoldersRecursively(getBaseGenerationFolder(projectHandle, plc_name), node => node.IsFolder);
            }, DispatcherPriority.Normal);
            foreach (IPSNode folderIPS in foldersIPS)
            {
                ElreVia.Singleton.Invoke(() =>
                {
                    if (folderIPS.GetNodes().Length == 0)
                    {
                        folderIPS.Remove();
                    }
                }, DispatcherPriority.Normal);
            }
        }

        /// <summary>
        /// Clears all earlier generated output for this PLC inside one Invoke call. It empties the
        /// base folder, strips AFWG_ calls from every task under the application, and removes the
        /// generated plugin objects of every type used by the rendered elements' definitions.
        /// </summary>
        private void DeleteOldElements(string plc_name, CtrRenderedElementData[] renderedElements)
        {
            List<IPSNode> objectsToRemove = new List<IPSNode>();
            int projectHandle = APEnvironment.Engine.Projects.PrimaryProject.Handle;
            IPSNode baseGenerationFolder = null;

            ElreVia.Singleton.Invoke(() =>
            {
                baseGenerationFolder = getBaseGenerationFolder(projectHandle, plc_name);

                // Removes every child of the base folder, generated or not. The per-element
                // folders and import folders are rebuilt afterwards.
                foreach (IPSNode child in baseGenerationFolder.GetNodes())
                {
                    child.Remove();
                }

                var pouObjectsInDeviceApplication = ElreviaHelperFunctions.GetChildrenOfType<ITaskObject>(projectHandle, FindApplicationGuidBasedOnPlcName(plc_name));
                foreach (IMetaObjectStub metaStub in pouObjectsInDeviceApplication)
                {
                    // The matching POUs are collected first and removed afterwards, because
                    // removing from POUs while enumerating it would break the enumeration.
                    ElreviaHelperFunctions.ModifyObject<ITaskObject>(projectHandle, metaStub.ObjectGuid, taskToModifiy =>
                    {
                        List<IPouObject> pouList = new List<IPouObject>();
                        foreach (IPouObject pou in taskToModifiy.POUs)
                        {
                            if (pou.Name.StartsWith(GenerationPrefix))
                            {
                                pouList.Add(pou);
                            }
                        }
                        pouList.ForEach(pou => {
                            taskToModifiy.POUs.Remove(pou);
                        });

                        return taskToModifiy.MetaObject;
                    });
                }

                foreach (CtrRenderedElementData renderedElement in renderedElements)
                {

                    CtrApplicationElementData element = renderedElement.Element;
                    CtrElementDefinitionData elementDefinition = this._elementDefinitions[element.DefinitionID];
                    if (elementDefinition.ElreviaDefinitions.Objects != null && elementDefinition.ElreviaDefinitions.Objects.Count > 0)
                    {
                        foreach (CtrElreviaObjectData elreviaObject in elementDefinition.ElreviaDefinitions.Objects)
                        {
                            if (elreviaObject.Type == CtrElreviaObjectType.Default)
                            {
                                CtrElreviaGenericObjectData elreviaGenericObject = (CtrElreviaGenericObjectData)elreviaObject;

                                // Removes every AFWG_ object of this type GUID under the PLC,
                                // including those of elements that are not rendered this time.
                                // Only this type's generated objects are touched.
                                foreach (var actualObject in FindPluginObjects(plc_name, elreviaGenericObject.ElreviaTypeGuid))
                                {
                                    actualObject.Remove();
                                }
                            }
                        }
                    }
                }
            }, DispatcherPriority.Normal);
        }

        /// <summary>
        /// Returns the project tree nodes of all AFWG_-named objects under the PLC whose type
        /// carries a TypeGuidAttribute equal to elreviaTypeGuid, searched at every depth. The list
        /// is empty when there is no project structure or no PLC node. It does not call Invoke
        /// itself, and its callers run it inside Invoke.
        /// </summary>
        private List<IPSNode> FindPluginObjects(string plc_name, Guid elreviaTypeGuid)
        {
            List<IPSNode> actualObjects = new List<IPSNode>();
            int projectHandle = APEnvironment.Engine.Projects.PrimaryProject.Handle;
            IProjectStructure projectStructure = APEnvironment.ObjectMgr.GetProjectStructure(projectHandle);
            if (projectStructure == null)
            {
                return actualObjects;
            }
            IPSNode plC_NODE = FindPlcNodeBasedOnPlcName(plc_name);
            if (plC_NODE == null)
            {
                return actualObjects;
            }
            IEnumerable<IMetaObjectStub> metaObjectStubs = ElreviaHelperFunctions.GetChildrenOfTypeByGuid<IObject>(projectHandle, plC_NODE.ObjectGuid, elreviaTypeGuid);
            if (metaObjectStubs != null)
            {
                foreach (IMetaObjectStub metaStub in metaObjectStubs)
                {
                    if (metaStub.Name.StartsWith(GenerationPrefix))
                    {
                        IPSNode plugInObjectNode = projectStructure.FindNode(metaStub.ObjectGuid, true);
                        actualObjects.Add(plugInObjectNode);
                    }
                }
            }
            return actualObjects;
        }

        /// <summary>
        /// Resolves a PLC device node. It first compares device node names against plc_name
        /// normalised with BuildValidDeviceName. If nothing matches, it falls back to position. For
        /// example, with model children "PLC_B" and "PLC_A" sorted to A, B, the name "PLC_B" gives
        /// index 1 and the second device node. An index beyond the device node count throws
        /// ArgumentOutOfRangeException, and an unknown name returns null.
        /// </summary>
        private IPSNode FindPlcNodeBasedOnPlcName(string plc_name)
        {
            IPSNode plc_node = null;
            string plc_name_converted = this._nameHelper.BuildValidDeviceName(plc_name);
            ElreVia.Singleton.Invoke(() =>
            {
                int projectHandle = APEnvironment.Engine.Projects.PrimaryProject.Handle;
                var projectStructure = APEnvironment.ObjectMgr.GetProjectStructure(projectHandle);
                List<IPSNode> nodeList = projectStructure.GetNodes().ToList().FindAll(node => node.ObjectType.Name == ElreviaHelperFunctions.DEVICE_OBJECT_TYPE_NAME);
                plc_node = nodeList.Find(node => node.GetName(false) == plc_name_converted);
                if (plc_node == null)
                {
                    int index = -1;
                    int curIndex = 0;
                    List<ICtrApplicationElement> deviceApplicationlist = this._application.Children.ToList();
                    // Sorts with string.CompareTo, which is culture-sensitive. The fallback
                    // therefore assumes the device nodes are listed in that same order.
                    deviceApplicationlist.Sort((x, y) => x.Name.CompareTo(y.Name));
                    deviceApplicationlist.ForEach(element =>
                    {
                        if (element.Name == plc_name)
                        {
                            index = curIndex;
                        }
                        curIndex++;
                    });
                    if (index != -1)
                    {
                        plc_node = nodeList[index];
                    }
                }
            }, DispatcherPriority.Normal);
            return plc_node;
        }

        /// <summary>
        /// Follows PLC node, then its PlcLogicObject child, then that child's ApplicationObject
        /// child, and returns the application's GUID. When any step finds nothing, application
        /// stays null and reading ObjectGuid throws NullReferenceException, which every caller
        /// passes on.
        /// </summary>
        private Guid FindApplicationGuidBasedOnPlcName(string plc_name)
        {
            IPSNode application = null;
            IPSNode plc_node = FindPlcNodeBasedOnPlcName(plc_name);
            ElreVia.Singleton.Invoke(() =>
            {
                if (plc_node == null)
                {
                    application = null;
                    return;
                }
                List<IPSNode> subNodes = plc_node.GetNodes().ToList();
                IPSNode plcLogicNode = subNodes.Find(node => node.ObjectType.Name == ElreviaHelperFunctions.PLCLOGIC_TYPE_NAME);
                if (plcLogicNode != null)
                {
                    subNodes = plcLogicNode.GetNodes().ToList();
                    application = subNodes.Find(node => node.ObjectType.Name == ElreviaHelperFunctions.APPLICATION_TYPE_NAME);
                }
            }, DispatcherPriority.Normal);
            return application.ObjectGuid;
        }

        /// <summary>
        /// Resolves {{...}} placeholders first, then splits on the "#-#-#" marker. Part 0 is the
        /// declaration text and part 1 is the implementation text. "VAR x:INT; END_VAR#-#-#x := x +
        /// 1;" gives two parts. Text without the marker gives one part, so only the declaration is
        /// set.
        /// </summary>
        private string[] PreprocessTemplateContent(string template_text, string plc_name)
        {
            template_text = this.ResolveTemplate(template_text, plc_name);
            return template_text.Split(new[] { "#-#-#" }, StringSplitOptions.None);
        }
        /// <summary>
        /// Writes the declaration into a text variable declaration interface and the implementation
        /// into a structured text implementation, each only when that kind of object and that part
        /// are present. Parts after the second are ignored.
        /// </summary>
        private void AssignPou(IPOUObject elementToModify, string[] templateTextSplitResult)
        {
            if (elementToModify.Interface is ITextVarDeclObject && templateTextSplitResult.Length > 0 && templateTextSplitResult[0] != null)
            {
                ((ITextVarDeclObject)elementToModify.Interface).TextDocument.Text = templateTextSplitResult[0];
            }
            if (elementToModify.Implementation is ISTImplementationObject && templateTextSplitResult.Length > 1 && templateTextSplitResult[1] != null)
            {
                ((ISTImplementationObject)elementToModify.Implementation).TextDocument.Text = templateTextSplitResult[1];
            }
        }
        /// <summary>
        /// Same assignment as the POU overload, for method objects added under a function block.
        /// </summary>
        private void AssignPou(IPOUMethodObject elementToModify, string[] templateTextSplitResult)
        {
            if (elementToModify.Interface is ITextVarDeclObject && templateTextSplitResult.Length > 0 && templateTextSplitResult[0] != null)
            {
                ((ITextVarDeclObject)elementToModify.Interface).TextDocument.Text = templateTextSplitResult[0];
            }
            if (elementToModify.Implementation is ISTImplementationObject && templateTextSplitResult.Length > 1 && templateTextSplitResult[1] != null)
            {
                ((ISTImplementationObject)elementToModify.Implementation).TextDocument.Text = templateTextSplitResult[1];
            }
        }

        /// <summary>
        /// Generates one rendered element. It ensures the element's AFWG_&lt;instance&gt; folder,
        /// installs and loads the definition's libraries, creates or updates its plugin objects,
        /// then builds each rendered template by type. Elements rendered for another generator are
        /// ignored.
        /// </summary>
        private void AddElement(CtrRenderedElementData renderedElement, string plc_name)
        {
            if (renderedElement.GeneratorId != ElreviaGeneratorGuid)
            {
                return;
            }
            int project = APEnvironment.Engine.Projects.PrimaryProject.Handle;
            var element = renderedElement.Element;
            var elementDefinition = this._elementDefinitions[element.DefinitionID];
            var templateList = elementDefinition.ElreviaDefinitions.Templates;
            IPSNode elementFolderObject = null;

            ElreVia.Singleton.Invoke(() =>
            {
                elementFolderObject = getElementGenerationFolder(project, element, plc_name);
                if (elementFolderObject == null)
                {
                    addElementGenerationFolder(element, plc_name);
                }
            }, DispatcherPriority.Normal);

            // Read again after the Invoke call because addElementGenerationFolder reports only
            // success, not the created node.
            elementFolderObject = getElementGenerationFolder(project, element, plc_name);
            foreach (var library in elementDefinition.ElreviaDefinitions.Libraries)
            {
                ElreVia.Singleton.Invoke(() =>
                {
                    Version version = null;
                    if (library.Version != string.Empty)
                    {
                        version = Version.Parse(library.Version);
                    }
                    ElreviaHelperFunctions.InstallAndLoadLibrary(library.AbsolutePath, library.Name, library.Vendor, version, this.FindApplicationGuidBasedOnPlcName(plc_name));
                }, DispatcherPriority.Normal);
            }

            foreach (var elreviaObject in elementDefinition.ElreviaDefinitions.Objects)
            {
                if (elreviaObject.Type == CtrElreviaObjectType.Default)
                {
                    CtrElreviaGenericObjectData elreviaGenericObject = (CtrElreviaGenericObjectData)elreviaObject;
                    // An existing object with the expected name only gets its Value mappings
                    // refreshed. A missing one is created by addGenericPluginObject, which also
                    // resolves axis references.
                    IMetaObjectStub actualObject = this.findGenericObjectWithNameAndTypeGuid(plc_name, elreviaGenericObject.ElreviaTypeGuid, element, elreviaObject);
                    if (actualObject == null)
                    {
                        ElreVia.Singleton.Invoke(() =>
                        {
                            this.addGenericPluginObject(plc_name, elreviaGenericObject, element);
                        }, DispatcherPriority.Normal);
                    }
                    else
                    {
                        ElreVia.Singleton.Invoke(() =>
                        {
                            ElreviaHelperFunctions.ModifyObject<IObject>(project, actualObject.ObjectGuid, genericObject =>
                            {
                                foreach (CtrParameterMappingData parameterMapping in elreviaGenericObject.ParameterMapping)
                                {
                                    CtrParameterData actualParameter = element.Parameters.ToList().Find(p => p.Id == parameterMapping.ParameterId);
                                    if (parameterMapping.MappingType == CtrMappingElreviaType.Value)
                                    {
                                        object elreviaParameterObject = genericObject.GetSerializableValue(parameterMapping.ElreviaName);
                                        object newValue = Convert.ChangeType(actualParameter.Value, elreviaParameterObject.GetType(), CultureInfo.InvariantCulture);
                                        genericObject.SetSerializableValue(parameterMapping.ElreviaName, newValue);
                                    }
                                }
                                return genericObject.MetaObject;
                            });
                        }, DispatcherPriority.Normal);
                    }
                }
            }

            foreach (CtrRenderedTemplateData renderedTemplate in renderedElement.RenderedTemplates)
            {
                CtrElreviaFileTemplateBaseData template = templateList.Find(t => t.Name == renderedTemplate.Name);
                switch (template.FileTemplateType)
                {
                    // A Program template becomes a structured text POU in the element folder under
                    // the rendered file name. A cyclic task named by TaskDefinition.Assignment is
                    // then ensured under the application, and a call of the POU is added to it.
                    case CtrElreviaTemplateType.Program:
                        {
                            CtrElreviaFileTemplateProgramData programTemplate = (CtrElreviaFileTemplateProgramData)template;
                            string[] templateTextSplitResult = this.PreprocessTemplateContent(renderedTemplate.RenderedTemplateText, plc_name);
                            ElreVia.Singleton.Invoke(() =>
                            {
                                string element_filename = renderedTemplate.ActualFileName;

                                elementFolderObject = getElementGenerationFolder(project, element, plc_name);

                                if (elementFolderObject == null)
                                {
                                    addElementGenerationFolder(element, plc_name);
                                    elementFolderObject = getElementGenerationFolder(project, element, plc_name);
                                }

                                IPOUObject pouImplementation = ComponentManager.Singleton.CreateInstance<IPOUObject>(TypeGuids.PouObject);
                                _3S.ElreVia.ImplementationObject.IImplementationObjectFactory st2 = ComponentManager.Singleton.CreateInstance<_3S.ElreVia.ImplementationObject.IImplementationObjectFactory>(TypeGuids.StImplementationObjectFactory);
                                pouImplementation.Implementation = st2.Create();
                                AssignPou(pouImplementation, templateTextSplitResult);
                                elementFolderObject.AddNode(Guid.NewGuid(), pouImplementation, element_filename);

                                IMetaObjectStub taskMeta = ElreviaHelperFunctions.GetChildOfTypeWithName<ITaskObject>(project, FindApplicationGuidBasedOnPlcName(plc_name), programTemplate.TaskDefinition.Assignment);
                                // When the task does not exist, it is created in the application's
                                // "Task Configuration" object with the template's interval and
                                // priority, then looked up again by name to get its stub.
                                if (taskMeta == null)
                                {
                                    IMetaObjectStub taskConfigMeta = ElreviaHelperFunctions.GetChildOfTypeWithName<IObject>(project, FindApplicationGuidBasedOnPlcName(plc_name), "Task Configuration");
                                    ITaskObject newTask = ComponentManager.Singleton.CreateInstance<ITaskObject>(TypeGuids.TaskObject);
                                    // The template interval is turned into IEC time text, so 100
                                    // milliseconds becomes "T#100MS".
                                    newTask.Interval = ElreviaHelperFunctions.ToElreViaTimeFormat(programTemplate.TaskDefinition.Interval);
                                    newTask.Priority = programTemplate.TaskDefinition.Priority.ToString() ?? "";
                                    newTask.KindOf = KindOfTask.Cyclic;
                                    APEnvironment.ObjectMgr.AddObject(project, taskConfigMeta.ObjectGuid, Guid.NewGuid(), newTask, programTemplate.TaskDefinition.Assignment);

                                    taskMeta = ElreviaHelperFunctions.GetChildOfTypeWithName<ITaskObject>(project, FindApplicationGuidBasedOnPlcName(plc_name), programTemplate.TaskDefinition.Assignment);
                                }
                                ElreviaHelperFunctions.ModifyObject<ITaskObject>(project, taskMeta.ObjectGuid, taskToModifiy =>
                                {
                                    // The name check stops a second call of the same POU being
                                    // added to the task. DeleteOldElements has already removed
                                    // earlier AFWG_ calls.
                                    if (!taskToModifiy.POUs.Contains(element_filename))
                                    {
                                        taskToModifiy.POUs.Add(taskToModifiy.CreatePOU(element_filename));
                                    }
                                    return taskToModifiy.MetaObject;
                                });

                            }, DispatcherPriority.Normal);
                            break;
                        }
                    // An ExportFile template is imported from an export file, either into a
                    // per-definition import folder or directly into the PLC device node.
                    case CtrElreviaTemplateType.ExportFile:
                        {
                            CtrElreviaExportFileData exportTemplate = (CtrElreviaExportFileData)template;
                            string objectDefinitionId = element.DefinitionID;
                            if (exportTemplate.ParentObject.ParentNodeType == CtrParentNodeType.ElementDefinition)
                            {

                                // AddFolderByName returns false when the
                                // AFWG_{definition}_{template} folder already exists. Because the
                                // base folder is emptied first, only the first element of a
                                // definition imports this template per Generate, and later ones
                                // skip it with continue, which moves to the next rendered
                                // template.
                                if (!this.addFolderForElementDefinition(getBaseGenerationFolder(project, plc_name), this._elementDefinitions[element.DefinitionID], template.Name, out IPSNode folderNode))
                                {
                                    continue;
                                }

                                ElreviaHelperFunctions.LoadExportFile(renderedTemplate.RenderedTemplateText, folderNode);
                            }
                            else if (exportTemplate.ParentObject.ParentNodeType == CtrParentNodeType.DeviceObject)
                            {
                                IPSNode deviceNode = null;
                                ElreVia.Singleton.Invoke(() =>
                                {
                                    IPSNode deleteNode = null;
                                    // Before a device-level import, the first direct child of the
                                    // PLC whose full name contains ParentObjectName is removed. An
                                    // empty ParentObjectName removes nothing.
                                    if (exportTemplate.ParentObject.ParentObjectName != string.Empty)
                                    {
                                        deleteNode = this.findDeviceObject(exportTemplate.ParentObject.ParentObjectName, plc_name);
                                    }
                                    if (deleteNode != null)
                                    {
                                        deleteNode.Remove();
                                    }
                                }, DispatcherPriority.Normal);

                                deviceNode = FindPlcNodeBasedOnPlcName(plc_name);
                                if (deviceNode == null)
                                {
                                    continue;
                                }

                                ElreviaHelperFunctions.LoadExportFile(renderedTemplate.RenderedTemplateText, deviceNode);
                            }

                            break;
                        }
                    // A GlobalVariables template uses only the declaration part and is added as a
                    // global variable list to the element folder that was fetched after the folder
                    // setup.
                    case CtrElreviaTemplateType.GlobalVariables:
                        {
                            string[] templateTextSplitResult = this.PreprocessTemplateContent(renderedTemplate.RenderedTemplateText, plc_name);
                            ElreVia.Singleton.Invoke(() =>
                            {
                                _3S.ElreVia.GVLObject.IGVLObject gvlObject = ComponentManager.Singleton.CreateInstance<_3S.ElreVia.GVLObject.IGVLObject>(ElreviaHelperFunctions.GvlGuid);
                                ((ITextVarDeclObject)gvlObject.Interface).TextDocument.Text = templateTextSplitResult[0];
                                elementFolderObject.AddNode(Guid.NewGuid(), gvlObject, renderedTemplate.ActualFileName);
                            }, DispatcherPriority.Normal);
                            break;
                        }
                    // A FunctionBlock template becomes one POU from the main template, with a
                    // method under it for each sub-template, named by the sub-template's Name. For
                    // sub-templates "Start" and "Stop" the POU gets methods Start and Stop. The
                    // entry at index 0 must run first, because it sets methodParentNode for the
                    // methods.
                    case CtrElreviaTemplateType.FunctionBlock:
                        List<string[]> preprocessedTemplates = new List<string[]>();
                        List<string> elementNames = new List<string>();
                        {
                            string[] templateTextSplitResult = this.PreprocessTemplateContent(renderedTemplate.RenderedTemplateText, plc_name);
                            preprocessedTemplates.Add(templateTextSplitResult);
                            elementNames.Add(renderedTemplate.Name);
                        }
                        if (renderedTemplate.SubTemplates != null)
                        {
                            foreach (var subTemplate in renderedTemplate.SubTemplates)
                            {
                                string[] templateTextSplitResult = this.PreprocessTemplateContent(subTemplate.RenderedTemplateText, plc_name);
                                preprocessedTemplates.Add(templateTextSplitResult);
                                elementNames.Add(subTemplate.Name);
                            }
                        }
                        ElreVia.Singleton.Invoke(() =>
                        {
                            string element_filename = renderedTemplate.ActualFileName;
                            elementFolderObject = getElementGenerationFolder(project, element, plc_name);
                            if (elementFolderObject == null)
                            {
                                addElementGenerationFolder(element, plc_name);
                                elementFolderObject = getElementGenerationFolder(project, element, plc_name);
                            }
                            List<IPOUObject> pouList = new List<IPOUObject>();
                            IPSNode methodParentNode = null;
                            for (int i = 0; i < preprocessedTemplates.Count; i++)
                            {
                                string[] pouTemplate = preprocessedTemplates[i];
                                if (i == 0)
                                {
                                    IPOUObject pouImplementation = ComponentManager.Singleton.CreateInstance<IPOUObject>(TypeGuids.PouObject);
                                    _3S.ElreVia.ImplementationObject.IImplementationObjectFactory st2 = ComponentManager.Singleton.CreateInstance<_3S.ElreVia.ImplementationObject.IImplementationObjectFactory>(TypeGuids.StImplementationObjectFactory);
                                    pouImplementation.Implementation = st2.Create();
                                    AssignPou(pouImplementation, pouTemplate);
                                    methodParentNode = elementFolderObject.AddNode(Guid.NewGuid(), pouImplementation, element_filename);
                                }
                                else
                                {
                                    element_filename = elementNames[i];
                                    // The method object is created from the type GUID given in
                                    // this call and gets a structured text implementation like the
                                    // POU.
                                    IPOUMethodObject methodImplementation = ComponentManager.Singleton.CreateInstance<IPOUMethodObject>(Guid.Parse("f8a58466-d7f6-439f-bbb8-d4600e41d099"));
                                    _3S.ElreVia.ImplementationObject.IImplementationObjectFactory st2 = ComponentManager.Singleton.CreateInstance<_3S.ElreVia.ImplementationObject.IImplementationObjectFactory>(TypeGuids.StImplementationObjectFactory);
                                    methodImplementation.Implementation = st2.Create();
                                    AssignPou(methodImplementation, pouTemplate);
                                    APEnvironment.ObjectMgr.AddObject(project, methodParentNode.ObjectGuid, Guid.NewGuid(), methodImplementation, element_filename);
                                }
                            }
                        }, DispatcherPriority.Normal);
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Replaces each {{ name }} placeholder. The captured text is trimmed, because the greedy
        /// class also takes trailing spaces, and then normalised with BuildValidDeviceName. If
        /// findSoftmotionObject finds an object for that name, the object's name is used, otherwise
        /// the normalised name. A placeholder name cannot contain "}".
        /// </summary>
        private string ResolveTemplate(string unresolvedTemplate, string plc_name)
        {
            string resolvedTemplate = unresolvedTemplate;
            Dictionary<string, object> extractedData = new Dictionary<string, object>();
            string variablePattern = @"\{\{\s*([^}]+)\s*\}\}";
            MatchCollection matches = Regex.Matches(unresolvedTemplate, variablePattern);

            foreach (Match match in matches)
            {
                string oldVariableName = match.Groups[1].Value;
                oldVariableName = oldVariableName.Trim();
                oldVariableName = this._nameHelper.BuildValidDeviceName(oldVariableName);
                var softMotionObject = findSoftmotionObject(oldVariableName, plc_name);
                string newVariableName = oldVariableName;
                if (softMotionObject != null)
                {
                    newVariableName = softMotionObject.Name;
                }
                // Escaping makes the braces match literally. Regex.Replace swaps every identical
                // placeholder at once, so later matches of the same text find nothing left to
                // replace.
                string replace = Regex.Escape(match.Value);
                resolvedTemplate = Regex.Replace(resolvedTemplate, replace, newVariableName);
            }
            return resolvedTemplate;
        }
        /// <summary>
        /// Finds the first descendant of the PLC, checking each node before its children, whose
        /// name contains nameOfDevice as a substring. It then returns that object's first
        /// descendant IObject, not the matched object itself. The result is null without a PLC node
        /// or a match. A search for "Axis" can match "Axis1" or "Axis10", whichever comes first.
        /// </summary>
        private IMetaObjectStub findSoftmotionObject(string nameOfDevice, string plc_name)
        {
            IMetaObjectStub softmotionObject = null;
            var plC_NODE = FindPlcNodeBasedOnPlcName(plc_name);
            ElreVia.Singleton.Invoke(() =>
            {
                if (plC_NODE == null)
                {
                    softmotionObject = null;
                    return;
                }
                int project = APEnvironment.Engine.Projects.PrimaryProject.Handle;
                IMetaObjectStub deviceNodeMeta = ElreviaHelperFunctions.GetChildOfType<IObject>(project, plC_NODE.ObjectGuid, c => c.Name.Contains(nameOfDevice));
                if (deviceNodeMeta != null)
                {
                    softmotionObject = ElreviaHelperFunctions.GetChildOfTypeWithName<IObject>(project, deviceNodeMeta.ObjectGuid);
                }
            }, DispatcherPriority.Normal);
            return softmotionObject;
        }
        /// <summary>
        /// Returns the first direct child of the PLC node whose full name contains nameOfDevice, or
        /// null.
        /// </summary>
        private _3S.ElreVia.Core.Objects.IPSNode findDeviceObject(string nameOfDevice, string plc_name)
        {
            IPSNode device = null;
            var plC_NODE = FindPlcNodeBasedOnPlcName(plc_name);
            ElreVia.Singleton.Invoke(() =>
            {
                if (plC_NODE == null)
                {
                    device = null;
                    return;
                }
                device = plC_NODE.GetNodes().ToList().Find(node => node.GetFullName().Contains(nameOfDevice));
            }, DispatcherPriority.Normal);
            return device;
        }
        /// <summary>
        /// Ensures an AFWG_Imports folder directly under parent and, inside it, the
        /// AFWG_{definition}_{template} folder, which is returned through folderNode. It returns
        /// true only when that inner folder was newly created.
        /// </summary>
        private bool addFolderForElementDefinition(IPSNode parent, CtrElementDefinitionData elementDef, string templateName, out IPSNode folderNode)
        {
            folderNode = null;
            int project = APEnvironment.Engine.Projects.PrimaryProject.Handle;
            var projectStructure = APEnvironment.ObjectMgr.GetProjectStructure(project);
            var deviceNode = parent;
            var nodesChilds = deviceNode.GetNodes();
            ElreviaHelperFunctions.AddFolderByName("AFWG_Imports", deviceNode, out IPSNode exportsFolderNode);
            return ElreviaHelperFunctions.AddFolderByName(String.Format(ImportFileTemplate, elementDef.Name, templateName), exportsFolderNode, out folderNode);
        }
        /// <summary>
        /// Adds a "Symbol Configuration" object with SupportOPCUA set to true under the PLC's
        /// application, unless a symbol configuration already exists anywhere below it. An existing
        /// one is left as it is.
        /// </summary>
        private void addEmptySymbolConfiguration(string plc_name)
        {
            ElreVia.Singleton.Invoke(() =>
            {
                int projectHandle = APEnvironment.Engine.Projects.PrimaryProject.Handle;
                var projectStructure = APEnvironment.ObjectMgr.GetProjectStructure(projectHandle);
                IMetaObjectStub symbolConfigMeta = ElreviaHelperFunctions.GetChildOfTypeByGuid(projectHandle, FindApplicationGuidBasedOnPlcName(plc_name), ElreviaHelperFunctions.SymbolConfigGuid);
                if (symbolConfigMeta == null)
                {
                    IPSNode deviceApplicationNode = projectStructure.FindNode(FindApplicationGuidBasedOnPlcName(plc_name), true);
                    IObject symbolConfig = ComponentManager.Singleton.CreateInstance<IObject>(ElreviaHelperFunctions.SymbolConfigGuid);
                    ((IArchivable)symbolConfig).SetSerializableValue("SupportOPCUA", true);
                    deviceApplicationNode.AddNode(Guid.NewGuid(), symbolConfig, "Symbol Configuration");
                }
            }, DispatcherPriority.Normal);
        }
        /// <summary>
        /// Adds the AFWG_Sourcecode folder directly under the PLC's application. It returns true
        /// when the folder was created and false when it already existed.
        /// </summary>
        private bool addBaseGenerationFolder(string plc_name)
        {
            bool success = false;
            ElreVia.Singleton.Invoke(() =>
            {
                int projectHandle = APEnvironment.Engine.Projects.PrimaryProject.Handle;
                var projectStructure = APEnvironment.ObjectMgr.GetProjectStructure(projectHandle);
                IPSNode deviceApplicationNode = projectStructure.FindNode(FindApplicationGuidBasedOnPlcName(plc_name), true);
                success = ElreviaHelperFunctions.AddFolderByName(BaseImportFolderName, deviceApplicationNode, out IPSNode addedPSNode);
            }, DispatcherPriority.Normal);
            return success;
        }

        /// <summary>
        /// Adds the AFWG_&lt;instance&gt; folder under the base generation folder, which must
        /// already exist. An instance name that already starts with the prefix gets it twice, as in
        /// "AFWG_AFWG_Pump1". getElementGenerationFolder builds the name the same way, so lookups
        /// still match.
        /// </summary>
        private bool addElementGenerationFolder(CtrApplicationElementData element, string plc_name)
        {
            bool success = false;

            ElreVia.Singleton.Invoke(() =>
            {
                int projectHandle = APEnvironment.Engine.Projects.PrimaryProject.Handle;
                var projectStructure = APEnvironment.ObjectMgr.GetProjectStructure(projectHandle);
                IPSNode plcNode = projectStructure.FindNode(FindApplicationGuidBasedOnPlcName(plc_name), true);
                IPSNode deviceApplicationNode = projectStructure.FindNode(getBaseGenerationFolder(projectHandle, plc_name).ObjectGuid, true);
                string folderName = GenerationPrefix + element.UniqueInstanceName;
                success = ElreviaHelperFunctions.AddFolderByName(folderName, deviceApplicationNode, out IPSNode addedPSNode);
            }, DispatcherPriority.Normal);
            return success;
        }

        /// <summary>
        /// Searches the application's folder subtree, descending only into folders, and returns the
        /// first folder named AFWG_&lt;instance&gt;, or null.
        /// </summary>
        private IPSNode getElementGenerationFolder(int projectHandle, CtrApplicationElementData element, string plc_name)
        {
            var projectStructure = APEnvironment.ObjectMgr.GetProjectStructure(projectHandle);
            IPSNode plcNode = projectStructure.FindNode(FindApplicationGuidBasedOnPlcName(plc_name), true);
            string folderName = GenerationPrefix + element.UniqueInstanceName;
            var folderNodes = ElreviaHelperFunctions.GetFoldersRecursively(plcNode, node => node.IsFolder == true && node.GetName(false) == folderName);
            if (folderNodes.Count == 0)
            {
                return null;
            }
            else
            {
                return folderNodes[0];
            }
        }

        /// <summary>
        /// Returns the first folder named AFWG_Sourcecode in the application's folder subtree, or
        /// null when it has not been created yet.
        /// </summary>
        private IPSNode getBaseGenerationFolder(int projectHandle, string plc_name)
        {
            var projectStructure = APEnvironment.ObjectMgr.GetProjectStructure(projectHandle);
            IPSNode plcNode = projectStructure.FindNode(FindApplicationGuidBasedOnPlcName(plc_name), true);
            var folderNodes = ElreviaHelperFunctions.GetFoldersRecursively(plcNode, node => node.IsFolder == true && node.GetName(false) == BaseImportFolderName);
            if (folderNodes.Count == 0)
            {
                return null;
            }
            else
            {
                return folderNodes[0];
            }
        }

        /// <summary>
        /// Copies each public property of source onto the writable public property of target with
        /// the same name, changing target in place. From a SingleAxisReference this copies
        /// CustomName, ReferenceName and ObjectGuid wherever target has them. Properties with the
        /// same name but unrelated types make SetValue throw.
        /// </summary>
        private void ReplaceValues(object source, object target)
        {
            PropertyInfo[] sourceProperties = source.GetType().GetProperties();
            PropertyInfo[] targetProperties = target.GetType().GetProperties();

            foreach (var sourceProp in sourceProperties)
            {
                var targetProp = targetProperties.FirstOrDefault(p => p.Name == sourceProp.Name && p.CanWrite);
                if (targetProp != null)
                {
                    var sourceValue = sourceProp.GetValue(source);

                    targetProp.SetValue(target, sourceValue);
                }
            }
        }

        /// <summary>
        /// Creates a plugin object under the first descendant of the PLC whose type GUID equals
        /// ParentGuid, naming it with getGenericObjectName. ParentNodeOnly always creates a new
        /// object and handles Value and AxisReference mappings. GlobalSingleton creates one only
        /// when no object of that type exists under the PLC, and converts every mapping as a value.
        /// </summary>
        private void addGenericPluginObject(string plc_name, CtrElreviaGenericObjectData elreviaObject, CtrApplicationElementData element)
        {
            IGenericObject genericObject = null;
            int project = APEnvironment.Engine.Projects.PrimaryProject.Handle;
            var projectStructure = APEnvironment.ObjectMgr.GetProjectStructure(project);
            IPSNode deviceNode = FindPlcNodeBasedOnPlcName(plc_name);
            IMetaObjectStub parentMetaObject = ElreviaHelperFunctions.GetChildOfTypeByGuid(project, deviceNode.ObjectGuid, elreviaObject.ParentGuid);
            IPSNode parentObjectNode = projectStructure.FindNode(parentMetaObject.ObjectGuid, true);
            var scope = elreviaObject.Scope;
            switch (scope)
            {
                case CtrGenerationScope.ParentNodeOnly:
                    {
                        try
                        {
                            // A type GUID that cannot be instantiated is reported as
                            // CtrApplicationFrameworkGeneratorException, which
                            // GenerateElreviaProject logs and rethrows.
                            genericObject = ComponentManager.Singleton.CreateInstance<IGenericObject>(elreviaObject.ElreviaTypeGuid);
                        }
                        catch (Exception)
                        {
                            throw new CtrApplicationFrameworkGeneratorException("Plugin object " + elreviaObject.Name + " not found. Please make sure, that you installed the correct elrevia package.");
                        }
                        foreach (CtrParameterMappingData parameterMapping in elreviaObject.ParameterMapping)
                        {
                            CtrParameterData actualParameter = element.Parameters.ToList().Find(p => p.Id == parameterMapping.ParameterId);
                            if (parameterMapping.MappingType == CtrMappingElreviaType.Value)
                            {
                                object elreviaParameterObject = ((IArchivable)genericObject).GetSerializableValue(parameterMapping.ElreviaName);
                                object newValue = Convert.ChangeType(actualParameter.Value, elreviaParameterObject.GetType(), CultureInfo.InvariantCulture);
                                ((IArchivable)genericObject).SetSerializableValue(parameterMapping.ElreviaName, newValue);
                            }
                            else if (parameterMapping.MappingType == CtrMappingElreviaType.AxisReference)
                            {
                                object elreviaParameterObject = ((IArchivable)genericObject).GetSerializableValue(parameterMapping.ElreviaName);
                                var listOfSoftmotionObjects = MotionPluginHelper.GetAllAxisReferenceItems(FindApplicationGuidBasedOnPlcName(plc_name));
                                if (actualParameter.Value != null && actualParameter.Value != string.Empty)
                                {
                                    string valueAsStr = (string)actualParameter.Value;
                                    valueAsStr = valueAsStr.Trim();
                                    valueAsStr = this._nameHelper.BuildValidDeviceName(valueAsStr);
                                    var referenceMetaObject = findSoftmotionObject(valueAsStr, plc_name);
                                    MotionPluginHelper.SingleAxisReference selectedSoftmotionObjectInSelector = null;
                                    foreach (var current in listOfSoftmotionObjects)
                                    {
                                        if (referenceMetaObject != null && current.CustomName == referenceMetaObject.Name)
                                        {
                                            selectedSoftmotionObjectInSelector = current;
                                        }
                                    }
                                    if (selectedSoftmotionObjectInSelector != null)
                                    {
                                        // The axis details are copied into the object's current
                                        // reference value, which is then written back.
                                        this.ReplaceValues(selectedSoftmotionObjectInSelector, elreviaParameterObject);
                                        ((IArchivable)genericObject).SetSerializableValue(parameterMapping.ElreviaName, elreviaParameterObject);
                                    }
                                }
                            }
                        }
                        // This name is the one findGenericObjectWithNameAndTypeGuid,
                        // FindElreviaObjects and the sync handlers use to recognise the object
                        // later.
                        parentObjectNode.AddNode(Guid.NewGuid(), (IObject)genericObject, getGenericObjectName(element.UniqueInstanceName, elreviaObject));
                        break;
                    }
                case CtrGenerationScope.GlobalSingleton:
                    {
                        if (ElreviaHelperFunctions.GetChildOfTypeByGuid(project, deviceNode.ObjectGuid, elreviaObject.ElreviaTypeGuid) == null)
                        {
                            try
                            {
                                genericObject = ComponentManager.Singleton.CreateInstance<IGenericObject>(elreviaObject.ElreviaTypeGuid);
                            }
                            catch (Exception)
                            {
                                throw new CtrApplicationFrameworkGeneratorException("Plugin object " + elreviaObject.Name + " not found. Please make sure, that you installed the correct elrevia package.");
                            }
                            foreach (CtrParameterMappingData parameterMapping in elreviaObject.ParameterMapping)
                            {
                                CtrParameterData actualParameter = element.Parameters.ToList().Find(p => p.Id == parameterMapping.ParameterId);
                                object elreviaParameterObject = ((IArchivable)genericObject).GetSerializableValue(parameterMapping.ElreviaName);
                                object newValue = Convert.ChangeType(actualParameter.Value, elreviaParameterObject.GetType(), CultureInfo.InvariantCulture);
                                ((IArchivable)genericObject).SetSerializableValue(parameterMapping.ElreviaName, newValue);
                            }
                            parentObjectNode.AddNode(Guid.NewGuid(), (IObject)genericObject, getGenericObjectName(element.UniqueInstanceName, elreviaObject));
                        }

                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }
        /// <summary>
        /// Returns the last object of the given type GUID under the PLC whose name equals the
        /// generated name for this element and definition entry, or null.
        /// </summary>
        private IMetaObjectStub findGenericObjectWithNameAndTypeGuid(string plc_name, Guid typeguid, CtrApplicationElementData element, CtrElreviaObjectData elreviaObject)
        {
            IMetaObjectStub returnObject = null;
            ElreVia.Singleton.Invoke(() =>
            {
                int project = APEnvironment.Engine.Projects.PrimaryProject.Handle;
                var projectStructure = APEnvironment.ObjectMgr.GetProjectStructure(project);
                var plC_NODE = FindPlcNodeBasedOnPlcName(plc_name);
                IEnumerable<IMetaObjectStub> deviceObjects = ElreviaHelperFunctions.GetChildrenOfTypeByGuid<IObject>(project, plC_NODE.ObjectGuid, typeguid);
                if (deviceObjects == null)
                {
                    returnObject = null;
                    return;
                }
                foreach (IMetaObjectStub meta in deviceObjects)
                {
                    if (meta.Name == getGenericObjectName(element.UniqueInstanceName, elreviaObject))
                    {
                        returnObject = meta;
                    }
                }
            }, DispatcherPriority.Normal);
            return returnObject;
        }

        /// <summary>
        /// Builds the generated object name. With instance "Pump1" and name "Valve", ParentNodeOnly
        /// gives "AFWG_Pump1_Valve", or "AFWG_Pump1" when the name is empty. GlobalSingleton gives
        /// "AFWG_Valve" and throws when the name is empty. An instance already starting with AFWG_
        /// suppresses the extra prefix, so "AFWG_Pump1" with GlobalSingleton gives plain "Valve".
        /// Any other scope yields an empty string.
        /// </summary>
        private string getGenericObjectName(string uniqueInstanceName, CtrElreviaObjectData elreviaObject)
        {
            string objectName = string.Empty;
            String generationPrefixForObject = "";
            if (!uniqueInstanceName.StartsWith(GenerationPrefix))
            {
                generationPrefixForObject = GenerationPrefix;
            }

            if (elreviaObject.Scope == CtrGenerationScope.GlobalSingleton)
            {
                if (elreviaObject.Name != string.Empty)
                {
                    objectName = generationPrefixForObject + elreviaObject.Name;
                }
                else
                {
                    throw new Exception("Name for elrevia object not provided.");
                }
            }
            if (elreviaObject.Scope == CtrGenerationScope.ParentNodeOnly)
            {
                if (elreviaObject.Name != string.Empty)
                {
                    objectName = generationPrefixForObject + uniqueInstanceName + "_" + elreviaObject.Name;
                }
                else
                {
                    objectName = generationPrefixForObject + uniqueInstanceName;
                }
            }
            return objectName;
        }

        private static readonly Log _logger = new Log(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Collects the SoftMotion drives that an axis reference parameter can point to.
        /// </summary>
        private static class MotionPluginHelper
        {
            public class SingleAxisReference
            {
                public string CustomName { get; set; }
                public string ReferenceName { get; set; }
                public Guid ObjectGuid { get; set; }
            }

            /// <summary>
            /// Reads every object in the project and keeps device objects whose device info name
            /// starts with "SM_Drive" and whose outermost device ancestor is the PLC that holds
            /// applicationGuid. These are returned sorted by name. The query is lazy, so each
            /// enumeration scans the project again, and without a PLC device nothing matches.
            /// </summary>
            public static IEnumerable<SingleAxisReference> GetAllAxisReferenceItems(Guid applicationGuid)
            {
                int projectHandle = APEnvironment.Engine.Projects.PrimaryProject.Handle;
                var plcDevice = ElreviaHelperFunctions.GetLastParentOfType<IDeviceObject>(projectHandle, applicationGuid);
                var items = APEnvironment.ObjectMgr.GetAllObjects(projectHandle).Select(objectGuid => APEnvironment.ObjectMgr.GetObjectToRead(projectHandle, objectGuid)).Where(metaObject => (metaObject.Object as IDeviceObject)?.DeviceInfo?.Name?.StartsWith("SM_Drive") == true && ElreviaHelperFunctions.GetLastParentOfType<IDeviceObject>(projectHandle, metaObject.ObjectGuid)?.ObjectGuid.Equals(plcDevice?.ObjectGuid) == true).Select(smDrive => new SingleAxisReference { CustomName = smDrive.Name, ReferenceName = (smDrive.Object as IDeviceObject)?.DeviceInfo?.Name, ObjectGuid = smDrive.ObjectGuid }).OrderBy(singleAxisReference => singleAxisReference.CustomName);
                return items;
            }
        }

        /// <summary>
        /// Static helpers for walking and changing the project tree, matching objects by type GUID,
        /// importing export files and loading libraries.
        /// </summary>
        private static class ElreviaHelperFunctions
        {
            public static readonly Guid SymbolConfigGuid = new Guid("{21d4fe94-4123-4e23-9091-ead220afbd1f}");
            public static readonly Guid GvlGuid = new Guid("{ffbfa93a-b94d-45fc-a329-229860183b1d}");
            public static readonly Guid PLCNodeGuid = new Guid("{225bfe47-7336-4dbc-9419-4105a7c831fa}");
            public static readonly string DEVICE_OBJECT_TYPE_NAME = "DeviceObject";
            public static readonly string APPLICATION_TYPE_NAME = "ApplicationObject";
            public static readonly string PLCLOGIC_TYPE_NAME = "PlcLogicObject";
            /// <summary>
            /// Returns Guid.Empty when there is no engine, project collection or primary project.
            /// </summary>
            public static Guid GetActiveApplicationGuid()
            {
                return APEnvironment.Engine?.Projects?.PrimaryProject?.ActiveApplication ?? Guid.Empty;
            }

            /// <summary>
            /// Formats a span as IEC time text, leaving out zero parts. 1 min 30.5 s gives
            /// "T#1M30S500MS", 20 ms gives "T#20MS" and zero gives "T#0S". A negative span has no
            /// positive part and gives "T#".
            /// </summary>
            public static string ToElreViaTimeFormat(TimeSpan timeSpan)
            {

                if (timeSpan == TimeSpan.Zero)
                {
                    return "T#0S";
                }

                StringBuilder result = new StringBuilder("T#");

                if (timeSpan.Days > 0)
                {
                    result.Append($"{timeSpan.Days}D");
                }

                if (timeSpan.Hours > 0)
                {
                    result.Append($"{timeSpan.Hours}H");
                }

                if (timeSpan.Minutes > 0)
                {
                    result.Append($"{timeSpan.Minutes}M");
                }

                if (timeSpan.Seconds > 0)
                {
                    result.Append($"{timeSpan.Seconds}S");
                }

                if (timeSpan.Milliseconds > 0)
                {
                    result.Append($"{timeSpan.Milliseconds}MS");
                }

                return result.ToString();
            }
            /// <summary>
            /// Walks up from the object to the root and keeps the last ancestor assignable to T,
            /// which is the one farthest from the object. The object itself is not considered. It
            /// returns null for Guid.Empty, an object that does not exist, or no such ancestor.
            /// </summary>
            public static IMetaObjectStub GetLastParentOfType<T>(int projectHandle, Guid objectGuid)
            {
                if (objectGuid == Guid.Empty)
                {
                    return null;
                }
                IMetaObjectStub foundParentMeta = null;
                if (APEnvironment.ObjectMgr.ExistsObject(projectHandle, objectGuid))
                {
                    IMetaObjectStub objectMeta = APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, objectGuid);
                    while (objectMeta.ParentObjectGuid != Guid.Empty)
                    {
                        objectMeta = APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, objectMeta.ParentObjectGuid);
                        if (typeof(T).IsAssignableFrom(objectMeta.ObjectType))
                        {
                            foundParentMeta = objectMeta;
                        }
                    }
                }

                return foundParentMeta;
            }
            /// <summary>
            /// Without a name it returns the first descendant of type T. With a name, the first one
            /// with exactly that name.
            /// </summary>
            public static IMetaObjectStub GetChildOfTypeWithName<T>(int projectHandle, Guid objectGuid, string name = null)
            {
                if (name == null)
                {
                    return GetChildOfType<T>(projectHandle, objectGuid);
                }
                return GetChildOfType<T>(projectHandle, objectGuid, c => name == c.Name);
            }
            /// <summary>
            /// Depth-first search over sub-objects. Each child is tested before its own subtree and
            /// before the next sibling, and the first one that is assignable to T and passes the
            /// predicate is returned. Guid.Empty throws ArgumentNullException.
            /// </summary>
            public static IMetaObjectStub GetChildOfType<T>(int projectHandle, Guid objectGuid, Func<IMetaObjectStub, bool> predicate = null)
            {
                if (objectGuid == Guid.Empty)
                {
                    throw new ArgumentNullException(paramName: "objectGuid");
                }
                IEnumerable<Guid> subObjectGuids = APEnvironment.ObjectMgr.GetObjectToRead(projectHandle, objectGuid).SubObjectGuids;
                foreach (Guid guid in subObjectGuids)
                {
                    IMetaObjectStub objectMeta = APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, guid);
                    if (typeof(T).IsAssignableFrom(objectMeta?.ObjectType))
                    {
                        if (predicate == null || predicate(objectMeta))
                        {
                            return objectMeta;
                        }
                    }
                    IMetaObjectStub foundGuid = GetChildOfType<T>(projectHandle, guid, predicate);
                    if (foundGuid != null)
                    {
                        return foundGuid;
                    }
                }
                return null;
            }

            /// <summary>
            /// Collects every matching descendant in that same order into a list that is built in
            /// full before it is returned.
            /// </summary>
            public static IEnumerable<IMetaObjectStub> GetChildrenOfType<T>(int projectHandle, Guid objectGuid, Func<IMetaObjectStub, bool> predicate = null)
            {
                if (objectGuid == Guid.Empty)
                {
                    throw new ArgumentNullException(paramName: "objectGuid");
                }
                IEnumerable<Guid> subObjectGuids = APEnvironment.ObjectMgr.GetObjectToRead(projectHandle, objectGuid).SubObjectGuids;
                List<IMetaObjectStub> metaStubsOfType = new List<IMetaObjectStub>();
                foreach (Guid guid in subObjectGuids)
                {
                    IMetaObjectStub objectMeta = APEnvironment.ObjectMgr.GetMetaObjectStub(projectHandle, guid);
                    if (typeof(T).IsAssignableFrom(objectMeta?.ObjectType))
                    {
                        if (predicate == null || predicate(objectMeta))
                        {
                            metaStubsOfType.Add(objectMeta);
                        }
                    }
                    metaStubsOfType.AddRange(GetChildrenOfType<T>(projectHandle, guid, predicate));
                }
                return metaStubsOfType;
            }
            /// <summary>
            /// Matches by the TypeGuidAttribute on the object's type, comparing the attribute type
            /// name and parsing the attribute's first constructor argument as a GUID.
            /// </summary>
            public static IMetaObjectStub GetChildOfTypeByGuid(int projectHandle, Guid objectGuid, Guid typeGuid)
            {
                return ElreviaHelperFunctions.GetChildOfType<IObject>(projectHandle, objectGuid, o => o.ObjectType.CustomAttributes.Any(c => c.AttributeType.Name == typeof(TypeGuidAttribute).Name && Guid.Parse((string)c.ConstructorArguments.First().Value) == typeGuid));
            }

            public static IEnumerable<IMetaObjectStub> GetChildrenOfTypeByGuid<T>(int projectHandle, Guid objectGuid, Guid typeGuid)
            {
                return ElreviaHelperFunctions.GetChildrenOfType<T>(projectHandle, objectGuid, o => o.ObjectType.CustomAttributes.Any(c => c.AttributeType.Name == typeof(TypeGuidAttribute).Name && Guid.Parse((string)c.ConstructorArguments.First().Value) == typeGuid));
            }

            /// <summary>
            /// Writes the export text to a temporary ".export" file, imports it below folderNode
            /// keeping every entry, and deletes the file afterwards even when the import fails.
            /// ChangeExtension(path, null) turns "tmpX.tmp.export" back into "tmpX.tmp", the empty
            /// file GetTempFileName created, so both files are removed.
            /// </summary>
            public static void LoadExportFile(string exportContent, IPSNode folderNode)
            {
                _3S.ElreVia.ObjectCommands.INativeXmlImportService2 importService = APEnvironment.CreateNativeXmlImportService();
                string tmpFile = FileHelper.CreateTmpExportFile();
                try
                {
                    FileHelper.UpdateTmpFile(tmpFile, exportContent);
                    ElreVia.Singleton.Invoke(() =>
                    {
                        importService.Import(folderNode, new[]
                        {
                            tmpFile
                        }, (ISVObjectStreamEntry[] entries) => entries, null);
                    }, DispatcherPriority.Normal);
                }
                finally
                {
                    File.Delete(tmpFile);
                    File.Delete(Path.ChangeExtension(tmpFile, null));
                }
            }

            /// <summary>
            /// Opens the object for modification and passes it to modifyFunc as TObj. A missing
            /// object returns silently. The wrong type releases the object and throws
            /// NullReferenceException.
            /// </summary>
            public static void ModifyObject<TObj>(int projectHandle, Guid objectGuid, Func<TObj, IMetaObject> modifyFunc) where TObj : class
            {
                if (!APEnvironment.ObjectMgr.ExistsObject(projectHandle, objectGuid))
                {
                    return;
                }
                IMetaObject metaToSet = null;
                IMetaObject metaToModify = APEnvironment.ObjectMgr.GetObjectToModify(projectHandle, objectGuid);
                TObj objectToSet = metaToModify.Object as TObj;
                if (objectToSet == null)
                {
                    APEnvironment.ObjectMgr.SetObject(metaToModify);
                    throw new NullReferenceException();
                }
                try
                {
                    metaToSet = modifyFunc(objectToSet);
                }
                finally
                {
                    // A returned meta object still open for modification is committed. A null
                    // result, including the case where modifyFunc threw, hands the original back
                    // with SetObject(metaToModify, false). Any other returned meta object triggers
                    // neither call.
                    if (metaToSet != null && metaToSet.IsToModify)
                    {
                        APEnvironment.ObjectMgr.SetObject(metaToSet);
                    }
                    else if (metaToSet == null)
                    {
                        APEnvironment.ObjectMgr.SetObject(metaToModify, false);
                    }
                }
            }

            /// <summary>
            /// Chooses and loads a library into the application, and does nothing when no
            /// repository exists. libByName is the highest installed version with this title and
            /// vendor. usedLibInProject is the highest version the application already references,
            /// looked up in the repository. A requested version that is installed wins unless the
            /// project uses a different major or a higher minor. When none is found, a given path
            /// is installed into the first repository.
            /// </summary>
            public static void InstallAndLoadLibrary(string path, string title, string company, Version version, Guid applicationObjectGuid)
            {
                IManagedLibraryManager libraryMgr = APEnvironment.ManagedLibraryMgr;
                ILibraryLoader8 libraryLoader = APEnvironment.LibraryLoader;
                int repositoryCount = libraryMgr.RepositoryCount;
                if (repositoryCount > 0)
                {
                    IManagedLibrary[] managedLibraries = libraryMgr.GetAllLibraries(true);
                    IManagedLibrary libByName = managedLibraries.OrderByDescending(l => l.Version).FirstOrDefault(l => l.Title == title && l.Company == company);
                    IManagedLibrary usedLibInProject = null;
                    string[] referencedLibraries = libraryLoader.GetReferencedLibraries(APEnvironment.Engine.Projects.PrimaryProject.Handle, applicationObjectGuid, title, company);
                    foreach (string referencedLib in referencedLibraries)
                    {
                        string curTitle;
                        string curCompany;
                        string curVersionString;
                        libraryLoader.ParseDisplayName(referencedLib, out curTitle, out curVersionString, out curCompany);
                        // Each referenced library's display name is split into title, version and
                        // vendor. The version part must parse with Version.Parse.
                        Version curVersion = Version.Parse(curVersionString);
                        if (usedLibInProject != null)
                        {
                            if (!(usedLibInProject?.Version < curVersion))
                            {
                                continue;
                            }
                        }
                        // The loop keeps the highest referenced version. With references 1.0 and
                        // 1.2 it ends at 1.2. If that version is not installed the result becomes
                        // null.
                        usedLibInProject = managedLibraries.FirstOrDefault(l => l.Title == curTitle && l.Company == curCompany && l.Version == curVersion);
                    }
                    IManagedLibrary libToLoad;
                    if (version != null)
                    {
                        libToLoad = managedLibraries.FirstOrDefault(l => l.Title == title && l.Company == company && l.Version == version);
                        if (libToLoad == null)
                        {
                            libToLoad = libByName;
                        }
                        else
                        {
                            // With requested 2.4 and used 2.3, 2.4 is loaded. With requested 2.1
                            // and used 2.3, 2.3 is loaded. With requested 3.0 and used 2.3, 2.3 is
                            // loaded and a warning is logged.
                            if (usedLibInProject != null && libToLoad.Version != usedLibInProject.Version)
                            {
                                if (libToLoad.Version.Major != usedLibInProject.Version.Major)
                                {
                                    _logger.Warn(string.Format("Lib {0} of Vendor {1} with Version {2} is not same major as {3}. The higher version is set in project.", libToLoad.Title, libToLoad.Company, libToLoad.Version, usedLibInProject.Version));
                                    libToLoad = usedLibInProject;
                                }
                                else if (libToLoad.Version.Minor < usedLibInProject.Version.Minor)
                                {
                                    _logger.Warn(string.Format("Lib {0} of Vendor {1} with Version {2} is not same minor as {3}. The higher version is set in project.", libToLoad.Title, libToLoad.Company, libToLoad.Version, usedLibInProject.Version));
                                    libToLoad = usedLibInProject;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (usedLibInProject != null)
                        {
                            libToLoad = usedLibInProject;
                        }
                        else
                        {
                            libToLoad = libByName;
                        }
                    }
                    // Installs from the given path only when no installed candidate was found and
                    // the path is neither empty nor null.
                    if (libToLoad == null && path != string.Empty && path != null)
                    {
                        libToLoad = libraryMgr.InstallLibrary(libraryMgr.GetRepository(0), path);
                    }
                    if (libToLoad != null)
                    {
                        libraryLoader.LoadLibrary(libToLoad.DisplayName, ElreVia.Singleton.ProjectManager.ProjectHandle, applicationObjectGuid);
                    }
                    else
                    {
                        _logger.Warn("Lib " + title + " of Vendor " + company + " not found");
                    }
                }
            }

            /// <summary>
            /// Checks only the direct child folders of parentNode. It returns true with the new
            /// node when it created one, and false with the first existing folder of that name.
            /// </summary>
            public static bool AddFolderByName(string folderName, IPSNode parentNode, out IPSNode newFolderNode)
            {
                List<IPSNode> matches = parentNode.GetNodes().Where(c => c.IsFolder && c.GetName(false) == folderName).ToList();
                if (!matches.Any())
                {
                    IFolderObject folderObj = ComponentManager.Singleton.CreateInstance<IFolderObject>(TypeGuids.FolderObject);
                    IPSNode tempFolderNode = null;
                    ElreVia.Singleton.Invoke(() =>
                    {
                        tempFolderNode = parentNode.AddNode(Guid.NewGuid(), folderObj, folderName);
                    }, DispatcherPriority.Normal);
                    newFolderNode = tempFolderNode;
                    return true;
                }
                newFolderNode = matches.First();
                return false;
            }

            /// <summary>
            /// Tests parentNode itself and then descends only into child folders, adding matches
            /// parent first. Non-folder children and their subtrees are never visited.
            /// </summary>
            public static List<IPSNode> GetFoldersRecursively(IPSNode parentNode, Func<IPSNode, bool> query)
            {
                List<IPSNode> psNodes = new List<IPSNode>();

                if (query(parentNode))
                {
                    psNodes.Add(parentNode);
                }

                foreach (var child in parentNode.GetNodes())
                {
                    if (child.IsFolder)
                    {
                        psNodes.AddRange(GetFoldersRecursively(child, query));
                    }
                }

                return psNodes;
            }
        }

        /// <summary>
        /// Manages the temporary files that export text is imported from.
        /// </summary>
        private static class FileHelper
        {
            /// <summary>
            /// AppendText creates the file when it does not exist, so the first write creates the
            /// ".export" file. Any error is rethrown as FileLoadException carrying only the
            /// original message.
            /// </summary>
            public static void UpdateTmpFile(string tmpFile, string content)
            {
                StreamWriter sw = null;
                try
                {
                    sw = File.AppendText(tmpFile);
                    sw.Write(content);
                    sw.Flush();
                }
                catch (Exception e)
                {
                    throw new FileLoadException(e.Message);
                }
                finally
                {
                    if (sw != null)
                    {
                        sw.Close();
                    }
                }
            }

            /// <summary>
            /// GetTempFileName creates an empty file, which is marked Temporary. The returned path
            /// adds ".export" to it, naming a second file that does not exist yet. LoadExportFile
            /// later deletes both.
            /// </summary>
            public static string CreateTmpExportFile()
            {
                string tmpFile;
                try
                {
                    tmpFile = Path.GetTempFileName();
                    FileInfo fileInfo = new FileInfo(tmpFile)
                    {
                        Attributes = FileAttributes.Temporary
                    };
                }
                catch (Exception ex)
                {
                    throw new FileLoadException("Unable to create TEMP file or set its attributes: " + ex.Message);
                }
                return tmpFile + ".export";
            }
        }
    }
}
