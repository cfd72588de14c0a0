// Stands in for the ElreVia IDE's API (_3S.ElreVia.Core, .Core.Components, .Core.Objects, .Core.Views, .Core.Commands):
// the engine, object manager, object factories, editors, frame and commands that Zallevia.Robotics (008) calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;

namespace _3S.ElreVia.Core
{
	public interface IEngine
	{
		IProjectManager Projects { get; }

		IFrame Frame { get; }

		IMessageService MessageService { get; }

		IProgressCallback StartLengthyOperation();
	}

	public interface IMessageService
	{
		void Error(string stMessage);

		void Warning(string stMessage);

		void Information(string stMessage);
	}

	public partial interface IProjectManager
	{
		IProject[] Projects { get; }
	}

	public interface IProgressCallback
	{
		bool Aborting { get; }

		void NextTask(string task, int totalSteps, string unit);

		void TaskProgress(string step);

		void TaskProgress(string step, int steps);

		void Finish();
	}
}

namespace _3S.ElreVia.Core.Components
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class SystemInterfaceAttribute : Attribute
	{
		public SystemInterfaceAttribute(string interfaceName)
		{
			InterfaceName = interfaceName;
		}

		public string InterfaceName { get; }
	}

	public interface ISystemInstanceRequiresInitialization
	{
		void OnAllSystemInstancesAvailable();
	}

	public partial interface IInstanceFactory
	{
		T TryGetSystemInstance<T>();
	}

	public partial class ComponentManager
	{
		/// <summary>Creates the loaded component whose TypeGuid is <paramref name="typeGuid"/>, or default when there is none.</summary>
		public T TryCreateInstance<T>(Guid typeGuid)
		{
			foreach (var type in LoadedTypes.Implementing<T>(typeGuid))
				return (T)Activator.CreateInstance(type);
			return default;
		}
	}
}

namespace _3S.ElreVia.Core.Objects
{
	public enum DuplicationMethod
	{
		Deep,
		Copy,
		ByValue,
		Reference,
		TakeReference,
	}

	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public sealed class DefaultSerializationAttribute : Attribute
	{
		public DefaultSerializationAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; }
	}

	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public sealed class DefaultDuplicationAttribute : Attribute
	{
		public DefaultDuplicationAttribute(DuplicationMethod method)
		{
			Method = method;
		}

		public DuplicationMethod Method { get; }
	}

	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
	public sealed class StorageDefaultValueAttribute : Attribute
	{
		public StorageDefaultValueAttribute(object value)
		{
			Value = value;
		}

		public object Value { get; }
	}

	/// <summary>Base of the serialisable objects: keeps the values set by name.</summary>
	[Serializable]
	public abstract class GenericObject2 : IGenericObject, ICloneable, IComparable
	{
		public virtual object Clone()
		{
			return MemberwiseClone();
		}

		public virtual int CompareTo(object obj)
		{
			return ReferenceEquals(this, obj) ? 0 : 1;
		}

		private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

		public object GetSerializableValue(string name)
		{
			return _values.TryGetValue(name, out var value) ? value : null;
		}

		public void SetSerializableValue(string name, object value)
		{
			_values[name] = value;
		}
	}

	public interface IObject2 : IObject
	{
	}

	public interface IEmbeddedObject
	{
	}

	public interface IUniqueIdGenerator
	{
		void Reset();

		long GetNext(bool bMarkAsUsed);

		void Use(long nId);

		bool IsUsed(long nId);

		void RestoreFromString(string st);

		string StoreToString();
	}

	public interface IOrderedSubObjects
	{
		bool AcceptsChildObject(Type childObjectType, int nIndex);

		int GetChildIndex(Guid subObjectGuid);
	}

	public interface IOrderedSubObjects2 : IOrderedSubObjects
	{
		void ClearChildren();

		void AddChild(Guid subObjectGuid, int nIndex);

		void RemoveChild(IMetaObject moRemoved);
	}

	public partial interface IObjectFactory
	{
		Guid Namespace { get; }

		string Name { get; }

		string Description { get; }

		Icon SmallIcon { get; }

		Icon LargeIcon { get; }

		Control WizardPage { get; }

		Control ObjectNameControl { get; }

		string ObjectBaseName { get; }

		Type ObjectType { get; }

		Type[] EmbeddedObjectTypes { get; }

		bool AcceptsParentObject(IObject parentObject);

		IObject Create();

		void ObjectCreated(int projectHandle, Guid guidObject);
	}

	public interface IObjectFactory3 : IObjectFactory
	{
		string[] CreateBatchArgumentsFromWizardPage(Control wizardPage);

		void AssignBatchArgumentsToWizardPage(Control wizardPage, string[] stsArguments);

		void ObjectCreated(int projectHandle, Guid guidObject, string[] stsArguments);

		Control GetWizardPage(int projectHandle, Guid optParentObjectGuid);
	}

	public partial class ObjectAddingEventArgs
	{
		/// <summary>The object being added.</summary>
		public IObject Object { get; set; }
	}

	public partial class ProjectLoadFinishedEventArgs
	{
		public ProjectLoadFinishedEventArgs(int projectHandle)
		{
			ProjectHandle = projectHandle;
		}

		public int ProjectHandle { get; }
	}

	public interface IPSNodeCollection3
	{
		IPSNode[] GetAllNodes();

		IPSNode FindNode(Guid objectGuid, bool recursive);
	}

	public interface IObjectManager3
	{
		Guid AddObjectUnchecked(int projectHandle, Guid parentObjectGuid, Guid objectGuid, IObject obj, string name, int index);
	}

	public interface IObjectManager18 : IObjectManager3
	{
		event EventHandler<ProjectLoadFinishedEventArgs> ProjectLoadFinished;

		event EventHandler<ObjectAddingEventArgs> ObjectAdding;

		event EventHandler<ObjectEventArgs> ObjectAdded;

		event EventHandler<ObjectCancelEventArgs> ObjectRemoving;

		event EventHandler<ObjectRemovedEventArgs> ObjectRemoved;

		IObjectFactoryManager ObjectFactoryManager { get; }

		bool IsLoadProjectFinished(int projectHandle, ref int nObjectsRemaining);

		bool ExistsObject(int projectHandle, Guid objectGuid);

		Guid[] GetAllObjects(int projectHandle);

		IMetaObject GetObjectToRead(int projectHandle, Guid objectGuid);

		IMetaObject GetObjectToModify(int projectHandle, Guid objectGuid);

		IMetaObjectStub GetMetaObjectStub(int projectHandle, Guid objectGuid);

		void SetObject(IMetaObject metaObject, bool commit, object editor);

		Guid AddObject(int projectHandle, Guid parentObjectGuid, Guid objectGuid, IObject obj, string name, int index);

		void RemoveObject(int projectHandle, Guid objectGuid);

		void RenameObject(int projectHandle, Guid objectGuid, string newName);

		string GetFullName(int projectHandle, Guid objectGuid);

		IPSNodeCollection3 GetProjectStructure(int projectHandle);
	}

	public partial interface ISVNode
	{
		IMetaObjectStub GetMetaObjectStub();

		IMetaObject GetObjectToRead();
	}

	public partial interface IMetaObjectStub
	{
		Guid[] SubObjectGuids { get; }
	}

	public partial interface IEditor
	{
		IMetaObject GetObjectToRead();

		IMetaObject GetObjectToModify();
	}

	public class ObjectNameNotUniqueException : Exception
	{
	}

	public class ObjectNameNotUniqueException2 : ObjectNameNotUniqueException
	{
	}

	public class MoveObjectConstraintException : Exception
	{
	}

	public class ObjectAlreadyInUseException : Exception
	{
	}

	public class AddObjectConstraintException : Exception
	{
	}

	public class DeleteObjectConstraintException : Exception
	{
		public DeleteObjectConstraintException(int projectHandle, Guid objectGuid)
		{
			ProjectHandle = projectHandle;
			ObjectGuid = objectGuid;
		}

		public int ProjectHandle { get; }

		public Guid ObjectGuid { get; }
	}

	public class InvalidObjectGuidException : Exception
	{
	}

	public class InvalidProjectHandleException : Exception
	{
	}
}

namespace _3S.ElreVia.Core.Views
{
	[Flags]
	public enum DockingPosition
	{
		Document = 1,
		FloatingWindow = 2,
	}

	public partial interface IFrame
	{
		void UpdateCaption(IView view);
	}

	public interface IFrame7 : IFrame
	{
		IFrameConfiguration Configuration { get; }
	}

	public partial interface IFrameConfiguration
	{
		IMenuConfiguration LoadMenuConfiguration(string profileName, string user);

		void SaveMenuConfiguration(string profileName, string user, IMenuConfiguration menuConfiguration);
	}

	public partial interface IMenuConfiguration
	{
		IList Items { get; }

		ICommandMenuItem FindCommandMenuItem(Guid commandGuid);

		IPopupMenuItem CreatePopupMenuItem(string text);

		ICommandMenuItem CreateCommandMenuItem(Guid commandGuid);
	}

	public partial interface IPopupMenuItem
	{
		IList Items { get; }
	}

	public partial interface IWinFormWrapper
	{
		void Invoke(Delegate method, object[] args);
	}
}

namespace _3S.ElreVia.Core.Commands
{
	public partial interface ICommand
	{
		bool Enabled { get; }

		void AddedToUI();

		void RemovedFromUI();

		bool IsVisible(bool isContextMenu);

		void ExecuteBatch(string[] arguments);
	}

	public interface ICustomizedStandardCommand
	{
		Guid OriginalCommandGuid { get; }

		bool GetEnabled(ICommand originalCommand);
	}

	public class BatchTooFewArgumentsException : Exception
	{
		public BatchTooFewArgumentsException(string[] arguments, int given, int expected)
		{
		}
	}

	public class BatchTooManyArgumentsException : Exception
	{
		public BatchTooManyArgumentsException(string[] arguments, int given, int expected)
		{
		}
	}
}
