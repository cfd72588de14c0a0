/*
 * Republishes the platform object manager's lifecycle events (adding, removing, moving, renaming,
 * modification and loading) through the contract's ICdsObjectEvents interface. The constructor
 * creates one EventSource per event, Init subscribes a handler to each matching
 * APEnvironment.ObjectMgr event, and the read-only properties expose those same sources as
 * IEventSource. Each handler forwards to its source with this manager as sender and a factory that
 * wraps the platform arguments in the matching Cds event-args type. The sources exist before Init
 * runs because the constructor creates them, and the subscriptions are anonymous lambdas that this
 * class does not remove.
 */
using _3S.ElreVia.Core.Objects;
using Zallevia.ElreVia.Contract;
using Zallevia.Common.Contract;

namespace Zallevia.FunctionTool.ElreViaService
{
    public class ObjectManager : ManagerBase, ICdsObjectEvents
    {
        /// <summary>
        /// One source per forwarded event; each field is assigned once in the constructor and
        /// handed out unchanged by the property of the same name.
        /// </summary>
        readonly EventSource<ICdsObjectEvents, ICdsObjectAddingEventArgs> _objectAdding;
        readonly EventSource<ICdsObjectEvents, ICdsObjectEventArgs> _objectAdded;
        /// <summary>
        /// Removing shares ICdsObjectCancelEventArgs with ModificationRequested, so both are built
        /// from CdsObjectCancelEventArgs.
        /// </summary>
        readonly EventSource<ICdsObjectEvents, ICdsObjectCancelEventArgs> _objectRemoving;
        readonly EventSource<ICdsObjectEvents, ICdsObjectRemovedEventArgs> _objectRemoved;
        readonly EventSource<ICdsObjectEvents, ICdsObjectMovingEventArgs> _objectMoving;
        readonly EventSource<ICdsObjectEvents, ICdsObjectMovedEventArgs> _objectMoved;
        readonly EventSource<ICdsObjectEvents, ICdsObjectRenamingEventArgs> _objectRenaming;
        readonly EventSource<ICdsObjectEvents, ICdsObjectRenamedEventArgs> _objectRenamed;
        readonly EventSource<ICdsObjectEvents, ICdsObjectCancelEventArgs> _objectModificationRequested;
        /// <summary>
        /// Modifying, like Added and Loaded, uses the plain ICdsObjectEventArgs, while Modified has
        /// its own args type.
        /// </summary>
        readonly EventSource<ICdsObjectEvents, ICdsObjectEventArgs> _objectModifying;
        readonly EventSource<ICdsObjectEvents, ICdsObjectModifiedEventArgs> _objectModified;
        readonly EventSource<ICdsObjectEvents, ICdsObjectEventArgs> _objectLoaded;

        /// <summary>
        /// Builds all twelve sources up front, so Init and the properties never see a null field.
        /// </summary>
        public ObjectManager()
        {
            _objectAdding = new EventSource<ICdsObjectEvents, ICdsObjectAddingEventArgs>();
            _objectAdded = new EventSource<ICdsObjectEvents, ICdsObjectEventArgs>();
            _objectRemoving = new EventSource<ICdsObjectEvents, ICdsObjectCancelEventArgs>();
            _objectRemoved = new EventSource<ICdsObjectEvents, ICdsObjectRemovedEventArgs>();
            _objectMoving = new EventSource<ICdsObjectEvents, ICdsObjectMovingEventArgs>();
            _objectMoved = new EventSource<ICdsObjectEvents, ICdsObjectMovedEventArgs>();
            _objectRenaming = new EventSource<ICdsObjectEvents, ICdsObjectRenamingEventArgs>();
            _objectRenamed = new EventSource<ICdsObjectEvents, ICdsObjectRenamedEventArgs>();
            _objectModificationRequested = new EventSource<ICdsObjectEvents, ICdsObjectCancelEventArgs>();
            _objectModifying = new EventSource<ICdsObjectEvents, ICdsObjectEventArgs>();
            _objectModified = new EventSource<ICdsObjectEvents, ICdsObjectModifiedEventArgs>();
            _objectLoaded = new EventSource<ICdsObjectEvents, ICdsObjectEventArgs>();
        }

        /// <summary>
        /// Run once per instance: every call adds another handler to each platform event, and each
        /// event would then be forwarded again per extra call. base.Init() runs before any
        /// subscription.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            // The platform sender is dropped and this manager is passed instead; the platform args
            // are captured in a lambda, so the Cds wrapper is built by the factory rather than
            // before the call.
            APEnvironment.ObjectMgr.ObjectAdding += (sender, args) => _objectAdding.Invoke(this, () => new CdsObjectAddingEventArgs(args));
            APEnvironment.ObjectMgr.ObjectAdded += (sender, args) => _objectAdded.Invoke(this, () => new CdsObjectEventArgs(args));
            APEnvironment.ObjectMgr.ObjectRemoving += (sender, args) => _objectRemoving.Invoke(this, () => new CdsObjectCancelEventArgs(args));
            APEnvironment.ObjectMgr.ObjectRemoved += (sender, args) => _objectRemoved.Invoke(this, () => new CdsObjectRemovedEventArgs(args));
            APEnvironment.ObjectMgr.ObjectMoving += (sender, args) => _objectMoving.Invoke(this, () => new CdsObjectMovingEventArgs(args));
            APEnvironment.ObjectMgr.ObjectMoved += (sender, args) => _objectMoved.Invoke(this, () => new CdsObjectMovedEventArgs(args));
            APEnvironment.ObjectMgr.ObjectRenaming += (sender, args) => _objectRenaming.Invoke(this, () => new CdsObjectRenamingEventArgs(args));
            APEnvironment.ObjectMgr.ObjectRenamed += (sender, args) => _objectRenamed.Invoke(this, () => new CdsObjectRenamedEventArgs(args));
            // A modification request is forwarded with the same cancel args wrapper as
            // ObjectRemoving.
            APEnvironment.ObjectMgr.ObjectModificationRequested += (sender, args) => _objectModificationRequested.Invoke(this, () => new CdsObjectCancelEventArgs(args));
            APEnvironment.ObjectMgr.ObjectModifying += (sender, args) => _objectModifying.Invoke(this, () => new CdsObjectEventArgs(args));
            APEnvironment.ObjectMgr.ObjectModified += (sender, args) => _objectModified.Invoke(this, () => new CdsObjectModifiedEventArgs(args));
            // Loaded is the only event here without a paired before/after counterpart.
            APEnvironment.ObjectMgr.ObjectLoaded += (sender, args) => _objectLoaded.Invoke(this, () => new CdsObjectEventArgs(args));
        }
        /// <summary>
        /// Getter-only properties return the fields as IEventSource, so consumers subscribe through
        /// the interface and cannot replace a source.
        /// </summary>
        public IEventSource<ICdsObjectEvents, ICdsObjectAddingEventArgs> ObjectAdding => _objectAdding;
        public IEventSource<ICdsObjectEvents, ICdsObjectEventArgs> ObjectAdded => _objectAdded;
        public IEventSource<ICdsObjectEvents, ICdsObjectCancelEventArgs> ObjectRemoving => _objectRemoving;
        public IEventSource<ICdsObjectEvents, ICdsObjectRemovedEventArgs> ObjectRemoved => _objectRemoved;
        public IEventSource<ICdsObjectEvents, ICdsObjectMovingEventArgs> ObjectMoving => _objectMoving;
        public IEventSource<ICdsObjectEvents, ICdsObjectMovedEventArgs> ObjectMoved => _objectMoved;
        public IEventSource<ICdsObjectEvents, ICdsObjectRenamingEventArgs> ObjectRenaming => _objectRenaming;
        public IEventSource<ICdsObjectEvents, ICdsObjectRenamedEventArgs> ObjectRenamed => _objectRenamed;
        public IEventSource<ICdsObjectEvents, ICdsObjectCancelEventArgs> ObjectModificationRequested => _objectModificationRequested;
        public IEventSource<ICdsObjectEvents, ICdsObjectEventArgs> ObjectModifying => _objectModifying;
        public IEventSource<ICdsObjectEvents, ICdsObjectModifiedEventArgs> ObjectModified => _objectModified;
        public IEventSource<ICdsObjectEvents, ICdsObjectEventArgs> ObjectLoaded => _objectLoaded;
    }
}
