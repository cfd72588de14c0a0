// The IDE's part for the robotics plug-in: an in-memory project tree with its object manager, the engine, the language
// model manager and the few IDE objects (application, task configuration, tasks, POUs, libraries) that the plug-in's
// factories create or look up. The plug-in finds these classes through the IDE stand-in's component model (TypeGuid).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using _3S.ElreVia.ApplicationObject;
using _3S.ElreVia.AxisGroupObject;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.ImplementationObject;
using _3S.ElreVia.LibManObject;
using _3S.ElreVia.ObjectManagerUtilities;
using _3S.ElreVia.OnlineUI;
using _3S.ElreVia.POUObject;
using _3S.ElreVia.STObject;
using _3S.ElreVia.TaskConfig;
using _3S.ElreVia.TextDocument;
using _3S.ElreVia.VarDeclObject;

namespace Robotics.Example
{
    /// <summary>The IDE: one project with its object tree, the messages shown and the libraries referenced.</summary>
    public static class Ide
    {
        internal static readonly Dictionary<Guid, Meta> Objects = new Dictionary<Guid, Meta>();
        public static readonly List<string> Messages = new List<string>();
        public static readonly List<string> LoadedLibraries = new List<string>();
        public static readonly Dictionary<object, string> LanguageModels = new Dictionary<object, string>();
        public static Project Project { get; } = new Project();

        static Ide()
        {
            ComponentManager.Singleton.InstanceFactory = new InstanceFactory();
        }

        public static Guid AddApplication(string name)
        {
            return new ObjectManager().AddObject(Project.Handle, Guid.Empty, Guid.NewGuid(), new ApplicationObject(), name, -1);
        }

        /// <summary>Adds what the factory <paramref name="factoryGuid"/> creates under <paramref name="parent"/>, as the IDE's "Add Object" does.</summary>
        public static Guid AddObject(Guid factoryGuid, Guid parent, string name)
        {
            var factory = new ObjectFactoryManager().GetFactory(factoryGuid);
            var guid = new ObjectManager().AddObject(Project.Handle, parent, Guid.NewGuid(), factory.Create(), name, -1);
            factory.ObjectCreated(Project.Handle, guid);
            return guid;
        }

        public static T Get<T>(Guid guid) => (T)Objects[guid].Object;

        public static Guid Find(string name) => Objects.Values.First(m => m.Name == name).ObjectGuid;

        public static IEnumerable<Meta> Children(Guid parent) => Objects.Values.Where(m => m.ParentObjectGuid == parent);

        public static string Tree(Guid guid, string indent = "")
        {
            var meta = Objects[guid];
            return indent + meta.Name + " (" + meta.ObjectType.Name + ")\n" + string.Concat(Children(guid).Select(c => Tree(c.ObjectGuid, indent + "  ")));
        }
    }

    /// <summary>An object in the tree: the meta object and the stub of one entry.</summary>
    public class Meta : IMetaObject, IMetaObjectStub
    {
        public int ProjectHandle => Ide.Project.Handle;
        public Guid ObjectGuid { get; set; }
        public Guid ParentObjectGuid { get; set; }
        public Guid Namespace => Guid.Empty;
        public string Name { get; set; }
        public int Index => 0;
        public IObject Object { get; set; }
        public Guid[] SubObjectGuids => Ide.Children(ObjectGuid).Select(c => c.ObjectGuid).ToArray();
        public bool OrderedSubObjects => false;
        public bool IsToModify => true;
        public Type ObjectType => Object.GetType();
        public Type[] EmbeddedObjectTypes => null;
        public object[] Properties => null;
    }

    public class Node : IPSNode
    {
        private readonly Meta _meta;

        public Node(Meta meta)
        {
            _meta = meta;
        }

        public int ProjectHandle => _meta.ProjectHandle;
        public Guid ObjectGuid => _meta.ObjectGuid;
        public Type ObjectType => _meta.ObjectType;
        public Type[] EmbeddedObjectTypes => null;
        public IPSNode ParentNode => Ide.Objects.TryGetValue(_meta.ParentObjectGuid, out var parent) ? new Node(parent) : null;
        public int Index => 0;
        public bool IsFolder => false;
        public bool OrderedSubObjects => false;
        public string GetName(bool resolveLocalizedDisplayName) => _meta.Name;
        public string GetFullName() => _meta.Name;
        public IPSNode[] GetNodes() => Ide.Children(ObjectGuid).Select(c => (IPSNode)new Node(c)).ToArray();
        public IObject GetObject(bool toModify) => _meta.Object;
        public IPSNode AddNode(Guid objectGuid, IObject obj, string name) => throw new NotSupportedException();
        public void Move(IPSNode newParentNode, int newIndex) => throw new NotSupportedException();
        public void Remove() => throw new NotSupportedException();
        public void Rename(string newName) => throw new NotSupportedException();
        public IPSNode FindNode(Guid objectGuid, bool recursive) => new ProjectStructure().FindNode(objectGuid, recursive);
        public void PasteFromStream(Stream stream, EventHandler<PSPasteEventArgs> pasteHandler, EventHandler<PSPasteConflictEventArgs> pasteConflictHandler) => throw new NotSupportedException();
    }

    public class ProjectStructure : IPSNodeCollection3
    {
        public IPSNode[] GetAllNodes() => Ide.Objects.Values.Select(m => (IPSNode)new Node(m)).ToArray();

        public IPSNode FindNode(Guid objectGuid, bool recursive) => Ide.Objects.TryGetValue(objectGuid, out var meta) ? new Node(meta) : null;
    }

    public class ObjectFactoryManager : IObjectFactoryManager
    {
        public IObjectFactory GetFactory(Guid factoryGuid) => ComponentManager.Singleton.CreateInstance<IObjectFactory>(factoryGuid);
    }

    [TypeGuid("{2A4C93E1-0B7D-4C1E-9E3A-6F5D8B2C1A01}")]
    public class ObjectManager : IObjectManager18
    {
        private static EventHandler<ObjectRemovedEventArgs> _objectRemoved;

        public event EventHandler<ProjectLoadFinishedEventArgs> ProjectLoadFinished { add { } remove { } }
        public event EventHandler<ObjectAddingEventArgs> ObjectAdding { add { } remove { } }
        public event EventHandler<ObjectEventArgs> ObjectAdded { add { } remove { } }
        public event EventHandler<ObjectCancelEventArgs> ObjectRemoving { add { } remove { } }
        public event EventHandler<ObjectRemovedEventArgs> ObjectRemoved { add { _objectRemoved += value; } remove { _objectRemoved -= value; } }

        public IObjectFactoryManager ObjectFactoryManager { get; } = new ObjectFactoryManager();

        public bool IsLoadProjectFinished(int projectHandle, ref int nObjectsRemaining) => true;

        public bool ExistsObject(int projectHandle, Guid objectGuid) => Ide.Objects.ContainsKey(objectGuid);

        public Guid[] GetAllObjects(int projectHandle) => Ide.Objects.Keys.ToArray();

        public IMetaObject GetObjectToRead(int projectHandle, Guid objectGuid) => Ide.Objects[objectGuid];

        public IMetaObject GetObjectToModify(int projectHandle, Guid objectGuid) => Ide.Objects[objectGuid];

        public IMetaObjectStub GetMetaObjectStub(int projectHandle, Guid objectGuid) => Ide.Objects[objectGuid];

        public void SetObject(IMetaObject metaObject, bool commit, object editor)
        {
        }

        public Guid AddObject(int projectHandle, Guid parentObjectGuid, Guid objectGuid, IObject obj, string name, int index)
        {
            if (Ide.Objects.Values.Any(m => m.ParentObjectGuid == parentObjectGuid && m.Name == name))
                throw new ObjectNameNotUniqueException2();
            var meta = new Meta { ObjectGuid = objectGuid, ParentObjectGuid = parentObjectGuid, Name = name, Object = obj };
            obj.MetaObject = meta;
            Ide.Objects.Add(objectGuid, meta);
            return objectGuid;
        }

        public Guid AddObjectUnchecked(int projectHandle, Guid parentObjectGuid, Guid objectGuid, IObject obj, string name, int index)
        {
            return AddObject(projectHandle, parentObjectGuid, objectGuid, obj, name, index);
        }

        public void RemoveObject(int projectHandle, Guid objectGuid)
        {
            foreach (var child in Ide.Children(objectGuid).ToList())
                RemoveObject(projectHandle, child.ObjectGuid);
            var meta = Ide.Objects[objectGuid];
            Ide.Objects.Remove(objectGuid);
            _objectRemoved?.Invoke(this, new ObjectRemovedEventArgs(projectHandle, objectGuid, meta));
        }

        public void RenameObject(int projectHandle, Guid objectGuid, string newName) => Ide.Objects[objectGuid].Name = newName;

        public string GetFullName(int projectHandle, Guid objectGuid) => Ide.Objects[objectGuid].Name;

        public IPSNodeCollection3 GetProjectStructure(int projectHandle) => new ProjectStructure();
    }

    [TypeGuid("{2A4C93E1-0B7D-4C1E-9E3A-6F5D8B2C1A02}")]
    public class ObjectManagerUtilities : IObjectManagerUtilities3
    {
        public int GetChildObjectCount(IObject parentObject, Type childObjectType) => Ide.Children(parentObject.MetaObject.ObjectGuid).Count(c => childObjectType.IsInstanceOfType(c.Object));

        public IMetaObjectStub[] GetAllMetaObjectStubs(int projectHandle, Type objectType) => Ide.Objects.Values.Where(m => objectType.IsInstanceOfType(m.Object)).ToArray();

        public IMetaObjectStub[] GetAllMetaObjectStubs(int projectHandle, Type objectType, Guid parentObjectGuid) => GetAllMetaObjectStubs(projectHandle, objectType).Where(m => IsBelow(m.ObjectGuid, parentObjectGuid)).ToArray();

        public IMetaObjectStub FindOwningObject(int projectHandle, Guid objectGuid, Type ownerType)
        {
            var meta = Ide.Objects[objectGuid];
            while (Ide.Objects.TryGetValue(meta.ParentObjectGuid, out meta) && !ownerType.IsInstanceOfType(meta.Object))
            {
            }
            return meta;
        }

        public IMetaObject FindObject(int projectHandle, Type objectType, string name) => Ide.Objects.Values.FirstOrDefault(m => m.Name == name && objectType.IsInstanceOfType(m.Object));

        private static bool IsBelow(Guid guid, Guid ancestor) => Ide.Objects.TryGetValue(guid, out var meta) && (meta.ParentObjectGuid == ancestor || IsBelow(meta.ParentObjectGuid, ancestor));
    }

    public class Messages : IMessageService
    {
        public void Error(string stMessage) => Ide.Messages.Add("Error: " + stMessage);
        public void Warning(string stMessage) => Ide.Messages.Add("Warning: " + stMessage);
        public void Information(string stMessage) => Ide.Messages.Add("Information: " + stMessage);
    }

    public class SvNode : ISVNode
    {
        public int ProjectHandle => Ide.Project.Handle;
        public Guid ObjectGuid { get; set; }
        public string Name => Ide.Objects[ObjectGuid].Name;
        public IMetaObjectStub GetMetaObjectStub() => Ide.Objects[ObjectGuid];
        public IMetaObject GetObjectToRead() => Ide.Objects[ObjectGuid];
    }

    public class Project : IProject
    {
        public event ProjectEventHandler SelectionChanged { add { } remove { } }
        public int Handle => 1;
        public string Path => "Example.project";
        public bool Dirty => false;
        public Guid ActiveApplication { get; set; }
        public ISVNode[] SelectedSVNodes { get; set; } = new ISVNode[0];
        public bool HasAttribute(ProjectAttributes attribute) => false;
        public void SelectSVNode(ISVNode node, bool addToSelection) => SelectedSVNodes = new[] { node };
        public void SelectSVNodes(ISVNode[] nodes, bool addToSelection) => SelectedSVNodes = nodes;
        public void DeselectSVNode(ISVNode node) => SelectedSVNodes = new ISVNode[0];
        public void DeselectSVNodes(ISVNode[] nodes) => SelectedSVNodes = new ISVNode[0];
        public void Save() { }
        public void SaveAs(string path) { }
    }

    public class ProjectManager : IProjectManager
    {
        public event PrimaryProjectSwitchedEventHandler PrimaryProjectSwitched { add { } remove { } }
        public IProject PrimaryProject => Ide.Project;
        public IProject[] Projects => new IProject[] { Ide.Project };
        public IProject GetProjectByHandle(int handle) => handle == Ide.Project.Handle ? Ide.Project : null;
        public IProject OpenProject(string path) => throw new NotSupportedException();
        public IProject CreateProject(string path) => throw new NotSupportedException();
        public void CloseProject(IProject project) => throw new NotSupportedException();
    }

    [TypeGuid("{2A4C93E1-0B7D-4C1E-9E3A-6F5D8B2C1A03}")]
    public class Engine : IEngine
    {
        public IProjectManager Projects { get; } = new ProjectManager();
        public IFrame Frame => null;
        public IMessageService MessageService { get; } = new Messages();
        public IProgressCallback StartLengthyOperation() => null;
    }

    [TypeGuid("{2A4C93E1-0B7D-4C1E-9E3A-6F5D8B2C1A04}")]
    public class LanguageModelManager : ILanguageModelManager22
    {
        public event EventHandler<CompileEventArgs> BeforeCompile { add { } remove { } }
        public event EventHandler AfterLazyLibraryLoad { add { } remove { } }
        public int PendingLibrariesInLoadQueue => 0;
        public void PutLanguageModel(ILanguageModelProvider provider, bool bSynchronous) => Ide.LanguageModels[provider] = ((IStructuredLanguageModelProvider)provider).GetLanguageModel();
        public IParser CreateParser(string text) => new DeclarationParser(text);
    }

    [TypeGuid("{2A4C93E1-0B7D-4C1E-9E3A-6F5D8B2C1A05}")]
    public class OnlineUIServices : IOnlineUIServices5
    {
        public bool SelectOnlineState(int projectHandle, Guid objectGuid, out OnlineState onlineState)
        {
            onlineState = new OnlineState();
            return false;
        }

        public void BeginAllowOnlineModification() { }
        public void EndAllowOnlineModification() { }
    }

    [TypeGuid("{2A4C93E1-0B7D-4C1E-9E3A-6F5D8B2C1A06}")]
    public class OnlineManager : IOnlineManager12
    {
        public IOnlineDevice GetOnlineDevice(Guid deviceObjectGuid) => null;
    }

    /// <summary>Base of the IDE's own objects in the tree.</summary>
    public abstract class HostObject : GenericObject2, IObject
    {
        public IMetaObject MetaObject { get; set; }
        public bool CanRename => true;
        public bool CheckName(string name) => !string.IsNullOrEmpty(name);
    }

    public class TextDocument : ITextDocument
    {
        public string Text { get; set; } = "";
    }

    [TypeGuid("{a9ed5b7e-75c5-4651-af16-d2c27e98cb94}")]
    public class VarDeclObject : HostObject, ITextVarDeclObject, IVarDeclObject
    {
        public ITextDocument TextDocument { get; } = new TextDocument();
        public IObject OwnerObject { get; set; }
        public string GetDeclarationSnippet() => TextDocument.Text;
    }

    public class ApplicationObject : HostObject, IApplicationObject
    {
    }

    [TypeGuid("{AE1DE277-A207-4a28-9EFB-456C06BD52F3}")]
    public class TaskConfigObject : HostObject, ITaskConfigObject7
    {
        public ITaskObject[] Tasks => Ide.Children(MetaObject.ObjectGuid).Select(c => c.Object).OfType<ITaskObject>().ToArray();
        public ITargetTaskInfo GetITargetTaskInfo() => null;
        public ITaskGroup GetTaskGroup(string groupName) => null;
        public ITaskGroup CreateTaskGroup() => null;
        public void SetTaskGroups(ITaskGroup[] taskGroups) { }
    }

    public class Watchdog : ITaskWatchdog
    {
        public bool Enabled { get; set; }
        public string Time { get; set; }
        public string TimeUnit { get; set; }
        public string Sensitivity { get; set; }
    }

    public class Pou : IPouObject
    {
        public string Name { get; set; }
    }

    public class PouList : List<IPouObject>, IPouList
    {
        public bool Contains(string name) => this.Any(p => p.Name == name);
    }

    public class TaskObject : HostObject, ITaskObject6
    {
        public string Name => MetaObject.Name;
        public string Interval { get; set; }
        public string IntervalUnit { get; set; }
        public string Priority { get; set; }
        public KindOfTask KindOf { get; set; }
        public ITaskWatchdog Watchdog { get; } = new Watchdog();
        public IPouList POUs { get; } = new PouList();
        public IPouObject CreatePOU(string name) => new Pou { Name = name };
        public bool Implicit { get; set; }
        public bool WithinSPSTimeSlicing { get; set; }
        public int Core { get; set; }
        public string TaskGroup { get; set; }
    }

    [TypeGuid("{EBBE0F73-C9FF-42e3-9DF9-113EF094F267}")]
    public class TaskFactory : IObjectFactory
    {
        public Guid Namespace => Guid.Empty;
        public string Name => "Task";
        public string Description => Name;
        public System.Drawing.Icon SmallIcon => null;
        public System.Drawing.Icon LargeIcon => null;
        public System.Windows.Forms.Control WizardPage => null;
        public System.Windows.Forms.Control ObjectNameControl => null;
        public string ObjectBaseName => Name;
        public Type ObjectType => typeof(TaskObject);
        public Type[] EmbeddedObjectTypes => null;
        public bool AcceptsParentObject(IObject parentObject) => parentObject is ITaskConfigObject;
        public IObject Create() => new TaskObject();
        public IObject Create(string[] args) => Create();
        public void ObjectCreated(int projectHandle, Guid guidObject) { }
    }

    [TypeGuid("{6F9DAC99-8DE1-4efc-8465-68AC443B7D08}")]
    public class PouObject : HostObject, IPOUObject
    {
        public IVarDeclObject Interface { get; } = new VarDeclObject();
        public IObject Implementation { get; set; }
    }

    [TypeGuid("{3B83B776-FB25-43b8-99F2-3C507C9143FC}")]
    public class StImplementation : HostObject, IImplementationObject, ISTImplementationObject
    {
        public ITextDocument TextDocument { get; } = new TextDocument();
    }

    public class Library : IManagedLibrary
    {
        public string DisplayName => "Zallevia_Robotics_3, 3.5.0.0 (Zallevia)";
        public string Title => "Zallevia_Robotics_3";
        public string Company => "Zallevia";
        public Version Version => new Version(3, 5, 0, 0);
        public string DefaultNamespace => Title;
        public string[] Dependencies => new string[0];
    }

    [TypeGuid("{2846AD45-4AB1-4511-8FB7-FA0376C588D6}")]
    public class ManagedLibraryManager : IManagedLibraryManager
    {
        public int RepositoryCount => 0;
        public IManagedLibrary[] GetAllLibraries(bool includeHidden) => new IManagedLibrary[] { new Library() };
        public IManagedLibraryRepository GetRepository(int index) => throw new NotSupportedException();
        public IManagedLibrary InstallLibrary(IManagedLibraryRepository repository, string path) => throw new NotSupportedException();
    }

    public class LibraryLoader : ILibraryLoader14
    {
        public Guid DefaultPlaceholderResolverTypeGuid => Guid.Empty;
        public string[] GetReferencedLibraries(int projectHandle, Guid applicationObjectGuid, string title, string company) => new string[0];
        public string[] GetReferencedLibraries(int projectHandle, Guid applicationObjectGuid, string title, string company, bool bRecursive, bool bPlaceholders) => new string[0];
        public void ParseDisplayName(string displayName, out string title, out string version, out string company) => throw new NotSupportedException();
        public void LoadLibrary(string displayName, int projectHandle, Guid applicationObjectGuid, bool asPlaceholder = false) => Ide.LoadedLibraries.Add(displayName);
        public void LoadPlaceholderLibrary(string placeholderName, string displayName, int projectHandle, Guid applicationObjectGuid, Guid resolverTypeGuid, bool bOverwrite) => Ide.LoadedLibraries.Add(placeholderName + " = " + displayName);
    }

    public class InstanceFactory : IInstanceFactory
    {
        public T CreateInstance<T>(Guid typeGuid) => ComponentManager.Singleton.CreateInstance<T>(typeGuid);
        public T TryGetSystemInstance<T>() => new LibraryLoader() is T loader ? loader : default;
    }

    /// <summary>The axis group part of the IDE: makes no implicit code here.</summary>
    [TypeGuid("{C28F33B2-FFFC-4069-9796-1F1F6CF5A7D6}")]
    public class AxisObjectLMCreation : IAxisObjectLMCreation2
    {
        public void EnableAxisGroupImplicitCodeCreation() { }
        public void CreateImplicitCalls(IAxisGroupObject axisGroup) { }
    }

    /// <summary>The IDE's declaration parser, for "name, name : TYPE;" lines.</summary>
    public class DeclarationParser : IParser, ISequenceStatement, IVariableDeclarationListStatement
    {
        private class Declaration : IVariableDeclarationStatement, ICompiledType
        {
            public string Type;
            public List<string> Errors = new List<string>();
            public ICompiledType DeclaredType => this;
            public ICompiledType BaseType => this;
            public string[] VariableNames { get; set; }
            public void AddError(string message) => Errors.Add(message);
            public void AddWarning(string message) => Errors.Add(message);
            public override string ToString() => Type;
        }

        private readonly string _text;

        public DeclarationParser(string text)
        {
            _text = text;
        }

        public ISequenceStatement ParseDeclarations() => this;

        public IStatement[] Statements => new IStatement[] { this };

        public IVariableDeclarationStatement[] Declarations => _text.Split('\n').Where(l => l.Contains(":"))
            .Select(l => new Declaration { VariableNames = l.Split(':')[0].Split(',').Select(n => n.Trim()).ToArray(), Type = l.Split(':')[1].Trim().TrimEnd(';').Trim() })
            .ToArray();

        public void AcceptVisitor(IExprVisitor2 visitor) { }
    }
}
