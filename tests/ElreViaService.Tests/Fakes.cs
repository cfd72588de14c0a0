using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Commands;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Core.Views;
using _3S.ElreVia.DeviceObject;
using Zallevia.ApplicationModel.Contract;
using Zallevia.FunctionTool.ElreViaService;
using Zallevia.ToolSuite.SDK.Data;

namespace ElreViaService.Tests
{
    /// <summary>An ElreVia service on the calling thread, with the host services it is given.</summary>
    internal static class TestElreVia
    {
        private class HostServices : IHostServiceProvider
        {
            private readonly object[] _services;

            public HostServices(object[] services) => _services = services;

            public Task<IEnumerable<T>> GetServicesAsync<T>() => Task.FromResult(_services.OfType<T>());
        }

        public static ElreVia Create(string profileName = "Test", params object[] hostServices) =>
            new ElreVia(Dispatcher.CurrentDispatcher, profileName, new Version(1, 0), true, new object[0], true, new HostServices(hostServices), false, null);

        public static void Release(ElreVia elreVia) => ((IDisposable)elreVia.DataService).Dispose();
    }

    internal class MemoryBuffer : IBuffer
    {
        private readonly byte[] _data;

        public MemoryBuffer(byte[] data) => _data = data;

        public Stream Open() => new MemoryStream(_data);

        public string Name => "buffer";

        public bool IsDisposed { get; private set; }

        public long Length => _data.Length;

        public void Dispose() => IsDisposed = true;
    }

    internal class FakeIdentification : IDeviceIdentification
    {
        public int Type { get; set; }

        public string Id { get; set; }

        public string Version { get; set; }
    }

    internal class FakeDescription : IDeviceDescription
    {
        private class Info : IDeviceInfo
        {
            public string Name { get; set; }
            public string Description => null;
            public string Vendor => null;
            public string OrderNumber => null;
            public int[] Categories => null;
            public string[] Families => null;
            public string Custom => null;
        }

        public FakeDescription(string name, string version, int type = 4096)
        {
            DeviceInfo = new Info { Name = name };
            DeviceIdentification = new FakeIdentification { Type = type, Id = name, Version = version };
        }

        public IDeviceIdentification DeviceIdentification { get; }
        public IDeviceInfo DeviceInfo { get; }
        public bool AllowTopLevel => true;
        public bool HideInCatalogue => false;
        public IList Connectors => new ArrayList();
        public IList CustomItems => new ArrayList();
        public IParameterSet DeviceParameterSet => null;
    }

    /// <summary>A service tag: a data tag reads its values in order, a complex tag lists its sub tags.</summary>
    internal class FakeTag : IServiceTagReader, IServiceReader
    {
        private readonly Queue<object> _values;
        private readonly List<IServiceTagReader> _tags;

        public FakeTag(ushort tagId, params object[] values)
        {
            TagId = tagId;
            IsDataTag = true;
            _values = new Queue<object>(values);
        }

        public FakeTag(ushort tagId, params FakeTag[] tags)
        {
            TagId = tagId;
            _tags = tags.Cast<IServiceTagReader>().ToList();
        }

        public bool IsDataTag { get; }
        public ushort TagId { get; }
        public ByteOrder ByteOrder => ByteOrder.LittleEndian;
        public ushort ReadUShort() => (ushort)_values.Dequeue();
        public int ReadInt() => (int)_values.Dequeue();
        public byte[] ReadBytes() => (byte[])_values.Dequeue();
        public IEnumerator<IServiceTagReader> GetEnumerator() => (_tags ?? new List<IServiceTagReader>()).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The language model's scanner: "IF" is a keyword, everything else an identifier.</summary>
    [TypeGuid("{5A0B6C1E-2F3D-4E5A-9B8C-7D6E5F4A3B2C}")]
    public class FakeLanguageModel : ILanguageModelManager17
    {
        private class Token : IToken
        {
            public TokenType Type { get; set; }
        }

        private class Scanner : IScanner
        {
            private readonly string _text;

            public Scanner(string text) => _text = text;

            public TokenType GetNext(out IToken token) => (token = new Token { Type = _text == "IF" ? (TokenType)1 : TokenType.Identifier }).Type;

            public Operator GetOperator(IToken token) => Operator.Unknown;
        }

        public bool IsExcludedFromBuild(int projectHandle, Guid objectGuid) => false;
        public IScanner CreateScanner(string text) => new Scanner(text);
        public IScanner CreateScanner(string text, bool a, bool b, bool c, bool d) => new Scanner(text);
    }
    /// <summary>The IDE's object manager: the project holds no objects; it tells when the project has finished loading.</summary>
    [TypeGuid("{5A0B6C1E-2F3D-4E5A-9B8C-7D6E5F4A3B2D}")]
    public class FakeObjectManager : IObjectManager19
    {
        public event EventHandler<ObjectAddingEventArgs> ObjectAdding;
        public event EventHandler<ObjectEventArgs> ObjectAdded;
        public event EventHandler<ObjectCancelEventArgs> ObjectRemoving;
        public event EventHandler<ObjectRemovedEventArgs> ObjectRemoved;
        public event EventHandler<ObjectMovingEventArgs> ObjectMoving;
        public event EventHandler<ObjectMovedEventArgs> ObjectMoved;
        public event EventHandler<ObjectRenamingEventArgs> ObjectRenaming;
        public event EventHandler<ObjectRenamedEventArgs> ObjectRenamed;
        public event EventHandler<ObjectCancelEventArgs> ObjectModificationRequested;
        public event EventHandler<ObjectEventArgs> ObjectModifying;
        public event EventHandler<ObjectModifiedEventArgs> ObjectModified;
        public event EventHandler<ObjectEventArgs> ObjectLoaded;
        public event EventHandler<ProjectClosedEventArgs> ProjectClosed;
        public event EventHandler<PromptEncryptionPasswordEventArgs> ProvideEncryptionPassword;
        public event EventHandler<ProjectLoadFinishedEventArgs> ProjectLoadFinished;
        public void FinishLoading() => ProjectLoadFinished?.Invoke(this, new ProjectLoadFinishedEventArgs(1));
        public IObjectFactoryManager ObjectFactoryManager => null;
        public bool IsObjectLoaded(int projectHandle, Guid objectGuid) => false;
        public bool ExistsObject(int projectHandle, Guid objectGuid) => false;
        public Guid[] GetAllObjects(int projectHandle) => new Guid[0];
        public Guid[] GetAllObjects(int projectHandle, string name) => new Guid[0];
        public IMetaObject GetObjectToRead(int projectHandle, Guid objectGuid) => throw new NotSupportedException();
        public IMetaObject GetObjectToModify(int projectHandle, Guid objectGuid) => throw new NotSupportedException();
        public IMetaObjectStub GetMetaObjectStub(int projectHandle, Guid objectGuid) => throw new NotSupportedException();
        public void SetObject(IMetaObject metaObject, bool commit = true, object reserved = null) => throw new NotSupportedException();
        public Guid AddObject(int projectHandle, Guid parentObjectGuid, Guid objectGuid, IObject obj, string name, int index = -1) => throw new NotSupportedException();
        public void RenameObject(int projectHandle, Guid objectGuid, string newName) => throw new NotSupportedException();
        public string GetUniqueName(int projectHandle, Guid parentObjectGuid, Guid namespaceGuid, string baseName, ref Guid conflictingObjectGuid) => baseName;
        public IProjectStructure GetProjectStructure(int projectHandle) => null;
        public IStructuredView GetStructuredView(int projectHandle, Guid structuredViewGuid) => null;
        public IUndoManager GetUndoManager(int projectHandle) => null;
    }

    /// <summary>The IDE's engine, in one: its project manager with the one open project, and a command manager without commands.</summary>
    internal class FakeEngine : IEngine5, IProjectManager, IProject, ICommandManager12
    {
        public object CommandManager => this;
        public IProjectManager Projects => this;
        public IEditorManager EditorManager => null;
        public IFrame Frame { get; set; }
        public IMessageService2 MessageService => null;
        public IOEMCustomization OEMCustomization => null;
        public string SettingsFolder => null;
        public event Action UIReady;
        public void Initialize() { }
        public void Shutdown() { }
        public void ReportUIReady() { }

        public event PrimaryProjectSwitchedEventHandler PrimaryProjectSwitched;
        IProject[] IProjectManager.Projects => new IProject[] { this };
        public IProject PrimaryProject => this;
        public IProject GetProjectByHandle(int handle) => this;
        public IProject OpenProject(string path) => throw new NotSupportedException();
        public IProject CreateProject(string path) => throw new NotSupportedException();
        public void CloseProject(IProject project) { }

        public int Handle => 1;
        public string Path => "Test.project";
        public bool Dirty => false;
        public Guid ActiveApplication { get; set; }
        public ISVNode[] SelectedSVNodes { get; set; }
        public event ProjectEventHandler SelectionChanged;
        public bool HasAttribute(ProjectAttributes attribute) => false;
        public void SelectSVNode(ISVNode node, bool addToSelection) { }
        public void SelectSVNodes(ISVNode[] nodes, bool addToSelection) { }
        public void DeselectSVNode(ISVNode node) { }
        public void DeselectSVNodes(ISVNode[] nodes) { }
        public void Save() { }
        public void SaveAs(string path) { }

        public event EventHandler<CommandExecutingEventArgs> CommandExecuting;
        public event EventHandler<CommandExecutedEventArgs> CommandExecuted;
        public ICommand[] Commands => new ICommand[0];
        public ICommand GetCommand(Guid commandGuid) => null;
        public ICommand GetBatchCommand(string[] tokens) => null;
        public ICommand[] GetCommands(Guid categoryGuid) => new ICommand[0];
        public ICommandCategory GetCategory(Guid categoryGuid) => null;
        public bool GetCommandEnabled(Guid commandGuid) => false;
        public bool IsCommandVisible(Guid commandGuid, bool contextMenu) => false;
        public void ExecuteCommand(Guid commandGuid, string[] batchArguments) { }
        public void ExecuteTextCommand(Guid commandGuid, string text, bool invokedByContextMenu) { }
        public string[] CreateStandardCommandBatchArguments(Guid commandGuid, bool invokedByContextMenu) => null;
        public string[] CreateToggleCommandBatchArguments(Guid commandGuid, bool invokedByContextMenu) => null;
        public string[] CreateListCommandBatchArguments(Guid commandGuid, int index, bool invokedByContextMenu) => null;
    }

    /// <summary>The IDE's structure of the open project: raises the changes it is given.</summary>
    internal class FakeProjectStructure : IProjectStructure
    {
        private class Change : IPSChange
        {
            public IPSNode AffectedNode { get; set; }
            public PSChangeAction Action { get; set; }
        }

        public int ProjectHandle => 1;
        public event EventHandler<PSChangedEventArgs> Changed;
        public void Raise(PSChangeAction action, IPSNode node) => Changed?.Invoke(this, new PSChangedEventArgs(new IPSChange[] { new Change { Action = action, AffectedNode = node } }));
        public IPSNode[] GetNodes() => new IPSNode[0];
        public IPSNode FindNode(Guid objectGuid, bool recursive) => null;
        public IPSNode[] GetAllNodes() => new IPSNode[0];
        public void RemoveNodes(IPSNode[] nodes) { }
        public void CopyToStream(IPSNode[] nodes, Stream stream, bool recursive) { }
        public bool CanPasteFromStream(Stream stream) => false;
        public void PasteFromStream(Stream stream, EventHandler<PSPasteEventArgs> pasteHandler, EventHandler<PSPasteConflictEventArgs> pasteConflictHandler) { }
    }

    /// <summary>An object at the top of the IDE's project structure.</summary>
    internal class FakeNode : IPSNode
    {
        public int ProjectHandle => 1;
        public Guid ObjectGuid { get; set; }
        public Type ObjectType => typeof(object);
        public Type[] EmbeddedObjectTypes => new Type[0];
        public IPSNode ParentNode => null;
        public int Index => 0;
        public bool IsFolder => false;
        public bool OrderedSubObjects => false;
        public string GetName(bool resolveLocalizedDisplayName) => "Object";
        public string GetFullName() => "Object";
        public IPSNode[] GetNodes() => new IPSNode[0];
        public IPSNode FindNode(Guid objectGuid, bool recursive) => null;
        public IObject GetObject(bool toModify) => null;
        public IPSNode AddNode(Guid objectGuid, IObject obj, string name) => throw new NotSupportedException();
        public void Move(IPSNode newParentNode, int newIndex) => throw new NotSupportedException();
        public void Remove() => throw new NotSupportedException();
        public void Rename(string newName) => throw new NotSupportedException();
        public void PasteFromStream(Stream stream, EventHandler<PSPasteEventArgs> pasteHandler, EventHandler<PSPasteConflictEventArgs> pasteConflictHandler) => throw new NotSupportedException();
    }

    /// <summary>An IDE editor view with no control.</summary>
    internal class FakeEditorView : IEditorView
    {
        public System.Windows.Forms.Control Control => null;
        public System.Windows.Forms.Control[] Panes => null;
        public string Caption => "Editor";
        public string Description => null;
        public System.Drawing.Icon SmallIcon => null;
        public System.Drawing.Icon LargeIcon => null;
        public IEditor Editor => null;
        public bool CanExecuteStandardCommand(Guid commandGuid) => false;
        public void ExecuteStandardCommand(Guid commandGuid) { }
        public void GetSelection(out long position, out int length) { position = 0; length = 0; }
        public void Select(long position, int length) { }
    }

    /// <summary>The suite's application model: raises the element events it is given.</summary>
    internal class FakeApplicationModel : ICtrApplicationNotificationManager, ICtrApplicationContext
    {
        internal class Events<T> : IAsyncEventSource<T>
        {
            private Func<object, T, Task> _handlers;

            public void AddHandler(Func<object, T, Task> handler) => _handlers += handler;

            public Task Raise(object sender, T args) => _handlers?.Invoke(sender, args) ?? Task.CompletedTask;
        }

        public FakeApplicationElement Application { get; } = new FakeApplicationElement();
        public Events<CtrApplicationElementEventArgs> ElementEvents { get; } = new Events<CtrApplicationElementEventArgs>();
        public IAsyncEventSource<CtrApplicationEventArgs> CtrApplicationEventsAsync { get; } = new Events<CtrApplicationEventArgs>();
        public IAsyncEventSource<CtrApplicationElementEventArgs> CtrApplicationElementEventsAsync => ElementEvents;
        public Task<ICtrApplicationElement> GetApplicationAsync() => Task.FromResult<ICtrApplicationElement>(Application);
        public Task<IEnumerable<CtrElementDefinitionData>> GetElementDefinitionsUsedInApplicationAsync() => throw new NotSupportedException();
        public Task<CtrRenderedElementData[]> GetRenderedElementsAsync(string plcName) => throw new NotSupportedException();
    }

    /// <summary>An element of the suite's application: notes when its data is read.</summary>
    internal class FakeApplicationElement : ICtrApplicationElement
    {
        public bool DataRead { get; private set; }
        public Guid Id => Guid.Empty;
        public string DefinitionID => "Element";
        public string Name => "Element";
        public string UniqueInstanceName => "Element";
        public IEnumerable<ICtrApplicationElement> Children => new ICtrApplicationElement[0];
        public Task<ICtrApplicationElement> GetChildApplicationElementByIdAsync(Guid id) => throw new NotSupportedException();
        public Task<ICtrParameter> GetParameterByIdAsync(string id) => throw new NotSupportedException();

        public Task<CtrApplicationElementData> ExportDataAsync()
        {
            DataRead = true;
            return Task.FromResult(new CtrApplicationElementData());
        }
    }
}
