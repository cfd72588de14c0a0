// Stands in for the ElreVia IDE's API (_3S.ElreVia.Core.Objects): the object manager, project structure and object events that 006 calls.
using System;
using System.Collections.Generic;

namespace _3S.ElreVia.Core.Objects
{
	public class ObjectEventArgs : EventArgs
	{
		public ObjectEventArgs(int projectHandle, Guid objectGuid)
		{
			ProjectHandle = projectHandle;
			ObjectGuid = objectGuid;
		}

		public int ProjectHandle { get; }

		public Guid ObjectGuid { get; }

		public int Index { get; set; }
	}

	public class ObjectCancelEventArgs : ObjectEventArgs
	{
		public ObjectCancelEventArgs(int projectHandle, Guid objectGuid)
			: base(projectHandle, objectGuid)
		{
		}

		public Exception Exception { get; private set; }

		public void Cancel(Exception exception)
		{
			Exception = exception;
		}
	}

	public partial class ObjectAddingEventArgs : EventArgs
	{
		public ObjectAddingEventArgs(int projectHandle, Guid parentObjectGuid, string name, int index)
		{
			ProjectHandle = projectHandle;
			ParentObjectGuid = parentObjectGuid;
			Name = name;
			Index = index;
		}

		public int ProjectHandle { get; }

		public Guid ParentObjectGuid { get; }

		public string Name { get; }

		public int Index { get; }

		public Exception Exception { get; private set; }

		public void Cancel(Exception exception)
		{
			Exception = exception;
		}
	}

	public class ObjectAddingEventArgs3 : ObjectAddingEventArgs
	{
		public ObjectAddingEventArgs3(int projectHandle, Guid parentObjectGuid, string name, int index, Guid newGuid)
			: base(projectHandle, parentObjectGuid, name, index)
		{
			NewGuid = newGuid;
		}

		public Guid NewGuid { get; }
	}

	public class ObjectModifiedEventArgs : ObjectEventArgs
	{
		public ObjectModifiedEventArgs(int projectHandle, Guid objectGuid)
			: base(projectHandle, objectGuid)
		{
		}
	}

	public class ObjectRemovedEventArgs : ObjectEventArgs
	{
		public ObjectRemovedEventArgs(int projectHandle, Guid objectGuid, IMetaObject metaObject)
			: base(projectHandle, objectGuid)
		{
			MetaObject = metaObject;
		}

		public IMetaObject MetaObject { get; set; }
	}

	public class ObjectMovingEventArgs : ObjectCancelEventArgs
	{
		public ObjectMovingEventArgs(int projectHandle, Guid objectGuid, Guid oldParentObjectGuid, int oldIndex, Guid newParentObjectGuid, int newIndex)
			: base(projectHandle, objectGuid)
		{
			OldParentObjectGuid = oldParentObjectGuid;
			OldIndex = oldIndex;
			NewParentObjectGuid = newParentObjectGuid;
			NewIndex = newIndex;
		}

		public Guid OldParentObjectGuid { get; }

		public int OldIndex { get; }

		public Guid NewParentObjectGuid { get; }

		public int NewIndex { get; }
	}

	public class ObjectMovedEventArgs : ObjectEventArgs
	{
		public ObjectMovedEventArgs(int projectHandle, Guid objectGuid, Guid oldParentObjectGuid, int oldIndex, Guid newParentObjectGuid, int newIndex)
			: base(projectHandle, objectGuid)
		{
			OldParentObjectGuid = oldParentObjectGuid;
			OldIndex = oldIndex;
			NewParentObjectGuid = newParentObjectGuid;
			NewIndex = newIndex;
		}

		public Guid OldParentObjectGuid { get; }

		public int OldIndex { get; }

		public Guid NewParentObjectGuid { get; }

		public int NewIndex { get; }
	}

	public class ObjectRenamingEventArgs : ObjectCancelEventArgs
	{
		public ObjectRenamingEventArgs(int projectHandle, Guid objectGuid, string oldName, string newName)
			: base(projectHandle, objectGuid)
		{
			OldName = oldName;
			NewName = newName;
		}

		public string OldName { get; }

		public string NewName { get; }
	}

	public class ObjectRenamedEventArgs : ObjectEventArgs
	{
		public ObjectRenamedEventArgs(int projectHandle, Guid objectGuid, string oldName, string newName)
			: base(projectHandle, objectGuid)
		{
			OldName = oldName;
			NewName = newName;
		}

		public string OldName { get; }

		public string NewName { get; }
	}

	public class ProjectClosedEventArgs : EventArgs
	{
	}

	public partial class ProjectLoadFinishedEventArgs : EventArgs
	{
	}

	public enum PSChangeAction
	{
		Add,
		Remove,
		Move,
		UpdatePropValue,
	}

	public interface IPSChange
	{
		IPSNode AffectedNode { get; }

		PSChangeAction Action { get; }
	}

	public class PSChangedEventArgs : EventArgs
	{
		public PSChangedEventArgs(IPSChange[] changes)
		{
			Changes = changes;
		}

		public IPSChange[] Changes { get; }
	}

	public class PSPasteEventArgs : EventArgs
	{
		public PSPasteEventArgs(string name, Guid objectGuid, IPSNode parentNode, Exception exception)
		{
			Name = name;
			ObjectGuid = objectGuid;
			ParentNode = parentNode;
			Exception = exception;
		}

		public string Name { get; }

		public Guid ObjectGuid { get; }

		public IPSNode ParentNode { get; }

		public Exception Exception { get; }
	}

	public class PSPasteConflictEventArgs : EventArgs
	{
		public PSPasteConflictEventArgs(IPSPasteConflict[] conflicts)
		{
			Conflicts = conflicts;
		}

		public IPSPasteConflict[] Conflicts { get; }
	}

	public interface IPSPasteConflict
	{
		IPSNode ExistingNode { get; }

		string Name { get; }

		Guid NewObjectGuid { get; }

		IPSNode NewParentNode { get; }
	}

	public interface IPSNode
	{
		int ProjectHandle { get; }

		Guid ObjectGuid { get; }

		Type ObjectType { get; }

		Type[] EmbeddedObjectTypes { get; }

		IPSNode ParentNode { get; }

		int Index { get; }

		bool IsFolder { get; }

		bool OrderedSubObjects { get; }

		string GetName(bool resolveLocalizedDisplayName);

		string GetFullName();

		IPSNode[] GetNodes();

		IPSNode FindNode(Guid objectGuid, bool recursive);

		IObject GetObject(bool toModify);

		IPSNode AddNode(Guid objectGuid, IObject obj, string name);

		void Move(IPSNode newParentNode, int newIndex);

		void Remove();

		void Rename(string newName);

		void PasteFromStream(System.IO.Stream stream, EventHandler<PSPasteEventArgs> pasteHandler, EventHandler<PSPasteConflictEventArgs> pasteConflictHandler);
	}

	public interface IProjectStructure
	{
		int ProjectHandle { get; }

		event EventHandler<PSChangedEventArgs> Changed;

		IPSNode[] GetNodes();

		IPSNode FindNode(Guid objectGuid, bool recursive);

		IPSNode[] GetAllNodes();

		void RemoveNodes(IPSNode[] nodes);

		void CopyToStream(IPSNode[] nodes, System.IO.Stream stream, bool recursive);

		bool CanPasteFromStream(System.IO.Stream stream);

		void PasteFromStream(System.IO.Stream stream, EventHandler<PSPasteEventArgs> pasteHandler, EventHandler<PSPasteConflictEventArgs> pasteConflictHandler);
	}

	public partial interface ISVNode
	{
		int ProjectHandle { get; }

		Guid ObjectGuid { get; }

		string Name { get; }
	}

	public interface IStructuredView
	{
		int ProjectHandle { get; }

		ISVNode[] Children { get; }

		ISVNode GetNode(Guid objectGuid);

		void PasteFromStream(ISVNode targetNode, System.IO.Stream stream, EventHandler<PSPasteEventArgs> pasteHandler, EventHandler<PSPasteConflictEventArgs> pasteConflictHandler);
	}

	public partial interface IObjectFactory
	{
		IObject Create(string[] args);
	}

	public interface IObjectNameConflictChecker
	{
	}

	public interface IObjectFactoryManager
	{
		IObjectFactory GetFactory(Guid factoryGuid);
	}

	public interface IUndoManager
	{
		void BeginCompoundAction(string description);

		void EndCompoundAction();

		void Undo();
	}

	public interface IMetaObjectStub4 : IMetaObjectStub
	{
		bool DeserializedIncompletely { get; }
	}

	public interface IBuildProperty
	{
		bool External { get; }
	}

	public interface IUnknownObject
	{
	}

	public interface IFolderObject : IObject
	{
	}

	public interface ISVObjectStreamEntry
	{
	}

	public partial interface IObject : IArchivable
	{
		IMetaObject MetaObject { get; set; }

		bool CanRename { get; }

		bool CheckName(string name);
	}

	public partial interface IArchivable
	{
		object GetSerializableValue(string name);

		void SetSerializableValue(string name, object value);
	}

	public partial interface IMetaObject
	{
		int ProjectHandle { get; }

		Guid ObjectGuid { get; }

		Guid ParentObjectGuid { get; }

		Guid Namespace { get; }

		string Name { get; }

		int Index { get; }

		IObject Object { get; }

		Guid[] SubObjectGuids { get; }

		bool OrderedSubObjects { get; }

		bool IsToModify { get; }
	}

	public partial interface IMetaObjectStub
	{
		int ProjectHandle { get; }

		Guid ObjectGuid { get; }

		Guid ParentObjectGuid { get; }

		Guid Namespace { get; }

		string Name { get; }

		int Index { get; }

		Type ObjectType { get; }

		Type[] EmbeddedObjectTypes { get; }

		object[] Properties { get; }
	}

	public partial interface IEditor
	{
		int ProjectHandle { get; }

		Guid ObjectGuid { get; }

		void SetObject(int projectHandle, Guid objectGuid);

		void Reload();

		void Save(bool commit);
	}

	public interface IObjectManager19
	{
		event EventHandler<ObjectAddingEventArgs> ObjectAdding;

		event EventHandler<ObjectEventArgs> ObjectAdded;

		event EventHandler<ObjectCancelEventArgs> ObjectRemoving;

		event EventHandler<ObjectRemovedEventArgs> ObjectRemoved;

		event EventHandler<ObjectMovingEventArgs> ObjectMoving;

		event EventHandler<ObjectMovedEventArgs> ObjectMoved;

		event EventHandler<ObjectRenamingEventArgs> ObjectRenaming;

		event EventHandler<ObjectRenamedEventArgs> ObjectRenamed;

		event EventHandler<ObjectCancelEventArgs> ObjectModificationRequested;

		event EventHandler<ObjectEventArgs> ObjectModifying;

		event EventHandler<ObjectModifiedEventArgs> ObjectModified;

		event EventHandler<ObjectEventArgs> ObjectLoaded;

		event EventHandler<ProjectClosedEventArgs> ProjectClosed;

		event EventHandler<ProjectLoadFinishedEventArgs> ProjectLoadFinished;

		event EventHandler<PromptEncryptionPasswordEventArgs> ProvideEncryptionPassword;

		bool IsObjectLoaded(int projectHandle, Guid objectGuid);

		IObjectFactoryManager ObjectFactoryManager { get; }

		bool ExistsObject(int projectHandle, Guid objectGuid);

		Guid[] GetAllObjects(int projectHandle);

		Guid[] GetAllObjects(int projectHandle, string name);

		IMetaObject GetObjectToRead(int projectHandle, Guid objectGuid);

		IMetaObject GetObjectToModify(int projectHandle, Guid objectGuid);

		IMetaObjectStub GetMetaObjectStub(int projectHandle, Guid objectGuid);

		void SetObject(IMetaObject metaObject, bool commit = true, object reserved = null);

		Guid AddObject(int projectHandle, Guid parentObjectGuid, Guid objectGuid, IObject obj, string name, int index = -1);

		void RenameObject(int projectHandle, Guid objectGuid, string newName);

		string GetUniqueName(int projectHandle, Guid parentObjectGuid, Guid namespaceGuid, string baseName, ref Guid conflictingObjectGuid);

		IProjectStructure GetProjectStructure(int projectHandle);

		IStructuredView GetStructuredView(int projectHandle, Guid structuredViewGuid);

		IUndoManager GetUndoManager(int projectHandle);
	}
}
