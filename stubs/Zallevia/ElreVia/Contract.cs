// Stands in for the Zallevia suite's contracts and SDK (Zallevia.ElreVia.Contract): the ElreVia service contract.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Zallevia.Common.Contract;
using Zallevia.Common.Contract.IO;
using Zallevia.ElreVia.Contract.Command;
using Zallevia.ElreVia.Contract.Parameter;
using Zallevia.ElreVia.Contract.View;

namespace Zallevia.ElreVia.Contract
{
	public enum ElreViaState
	{
		Starting,
		InitializingComponentManager,
		ComponentManagerInitialized,
		InitializingEngine,
		EngineInitialized,
		DVPInterfaceInitialized,
		Initialized,
		InitCompleted,
		Started,
		Running,
		ShuttingDown,
		EngineDisposed,
		Released,
		Exception,
	}

	public enum ControlResult
	{
		Success,
		Error,
		DevSupInitNotOnlineServerInitReq,
	}

	public enum AddDeviceMode
	{
	}

	public enum CdsAlwaysMappingMode
	{
	}

	public enum CdsConnectorRole
	{
	}

	[Flags]
	public enum CdsModuleStatus
	{
	}

	public enum CdsOnlineDeviceConnectionState
	{
		Connected,
		Diagnosis,
		DiagnosisStateWarning,
		DiagnosisStateWarningDiagnosis,
		DiagnosisStateError,
		DiagnosisStateErrorDiagnosis,
		NoLicense,
		NoLicenseDiagnosis,
		StandbyState,
		StandbyDiagnosisStateError,
		ErrorUpdateIOsInStop,
	}

	public static class DeviceDescriptionConverterIds
	{
		/// <summary>Lets the installer try every converter.</summary>
		public static readonly Guid All = Guid.Empty;
	}

	public struct DeviceIdentification
	{
		public DeviceIdentification(int type, string id, string version)
		{
			Type = type;
			Id = id;
			Version = version;
		}

		public int Type { get; }

		public string Id { get; }

		public string Version { get; }
	}

	public class DeviceInfo
	{
		public static readonly DeviceInfo Unknown = new DeviceInfo(null, null, null, null, null, null, null);

		public DeviceInfo(string name, string description, string vendor, string orderNumber, int[] categories, string[] families, string custom)
		{
			Name = name;
			Description = description;
			Vendor = vendor;
			OrderNumber = orderNumber;
			Categories = categories;
			Families = families;
			Custom = custom;
		}

		public string Name { get; }

		public string Description { get; }

		public string Vendor { get; }

		public string OrderNumber { get; }

		public int[] Categories { get; }

		public string[] Families { get; }

		public string Custom { get; }
	}

	public class UniqueNameResult
	{
		public UniqueNameResult(string name, Guid conflictingObjectGuid)
		{
			Name = name;
			ConflictingObjectGuid = conflictingObjectGuid;
		}

		public string Name { get; }

		public Guid ConflictingObjectGuid { get; }
	}

	public class CdsDeviceInstallerProgress
	{
		public CdsDeviceInstallerProgress(string fileName, string message)
		{
			FileName = fileName;
			Message = message;
		}

		public string FileName { get; }

		public string Message { get; }
	}

	public interface IResult<out T>
	{
		T Value { get; }

		string[] Errors { get; }

		bool HasErrors { get; }
	}

	/// <summary>Holds a value and the errors met while getting it.</summary>
	public class Result<T> : IResult<T>
	{
		public Result(T value, params string[] errors)
		{
			Value = value;
			Errors = errors ?? new string[0];
		}

		public T Value { get; }

		public string[] Errors { get; }

		public bool HasErrors => Errors.Length > 0;

		public static Result<T> From<TOther>(IResult<TOther> other)
		{
			return new Result<T>((T)(object)other.Value, other.Errors);
		}
	}

	public class ResultVoid
	{
		public static readonly ResultVoid Default = new ResultVoid();

		public ResultVoid(params string[] errors)
		{
			Errors = errors ?? new string[0];
		}

		public string[] Errors { get; }

		public bool HasErrors => Errors.Length > 0;
	}

	public interface IBaseObject
	{
	}

	public interface ICancelDataEventArgs
	{
	}

	public interface ICdsStateService
	{
		IEventSource<ICdsStateService, ElreViaState> StateChanged { get; }
	}

	public interface IElreVia
	{
		ICdsFrame Frame { get; }

		IWorkspaceManager WorkspaceManager { get; }

		ICdsProjectManager ProjectManager { get; }

		ICdsOnlineManager OnlineManager { get; }

		ICdsCommandManager CommandManager { get; }

		ICdsDeviceRepository DeviceRepository { get; }
	}

	public interface IGenericElreVia
	{
		ElreViaState State { get; }

		IEventSource<IElreVia, string> ActionReported { get; }

		T GetInstance<T>();
	}

	public interface IWorkspaceManager
	{
		IWorkspace CreateWorkspace(Guid instanceGuid);

		void ActivateWorkspace(Guid instanceGuid);

		void DestroyWorkspace(Guid instanceGuid);
	}

	public interface ICdsProjectManager
	{
		ICdsProjectStructure ProjectStructure { get; }
	}

	public interface ICdsOnlineManager
	{
	}

	public interface ICdsOnlineManager2 : ICdsOnlineManager
	{
		bool IsInitialized { get; }

		IEventSource<ICdsOnlineManager2, bool> InitCompleted { get; }

		ICdsOnlineDeviceHost GetDeviceConnectionStatus(Guid objectGuid);
	}

	public interface ICdsOnlineDeviceHost
	{
	}

	public interface ICdsOnlineDeviceHost2 : ICdsOnlineDeviceHost
	{
		IEventSource<ICdsOnlineDeviceHost, CdsOnlineDeviceConnectionState> ConnectionStateChanged { get; }

		CdsModuleStatus GetModuleStatus();
	}

	public interface ICdsOnlineEventArgs
	{
	}

	public interface ICdsOnlineCancelEventArgs : ICancelDataEventArgs
	{
	}

	public interface ICdsProjectStructure
	{
		void SelectObject(Guid objectGuid, bool addToSelection);

		void DeselectObject(Guid objectGuid);

		ICdsPSNode FindNode(Guid objectGuid, bool recursive = true);

		IEnumerable<ICdsPSNode> GetNodes();

		IEnumerable<ICdsPSNode> GetAllNodes();

		IEnumerable<ICdsPSNode> GetNodes(params Guid[] objectGuids);

		IEnumerable<ICdsPSNode> GetApplicationNodes(Guid parentObjectGuid);

		IEnumerable<IDevicePSNode> GetDeviceNodes(Guid parentObjectGuid);

		IEnumerable<ICdsPSNode> GetPouNodes(Guid parentObjectGuid);

		IEnumerable<ICdsPSNode> GetTaskConfigNodes(Guid parentObjectGuid);

		IEnumerable<ICdsPSNode> GetTaskNodes(Guid parentObjectGuid);

		IResult<IDevicePSNode> AddDevice(DeviceIdentification di, Guid parentObjectGuid, string name, string typeDisplayName = null, int index = -1);

		Task<IResult<IDevicePSNode>> AddDeviceAsync(DeviceIdentification di, Guid parentObjectGuid, string name, string typeDisplayName, int index);

		ResultVoid ReplaceDevice(Guid deviceObjectGuid, DeviceIdentification di, string typeDisplayName);

		bool Rename(Guid objectGuid, string newName, bool ensureUniqueName = true);

		void ChangeTypeDisplayName(Guid objectGuid, string typeDisplayName);

		ICdsPSNode AddPou(Guid deviceObjectGuid);

		void RemoveNodes(params Guid[] objectGuids);

		void CopyToStream(Guid[] objectGuids, Stream streamToCopyTo, bool recursive = false);

		void MoveNode(Guid sourceObjectGuid, Guid newParentObjectGuid, int newIndex);

		void PasteFromStream(Stream streamToPasteFrom, Guid rootNodeGuid, Action<ICdsPSPasteEventArgs> pasteActionHandler, Action<ICdsPSPasteConflictEventArgs> pasteConflictActionHandler = null);
	}

	public interface ICdsPSNode : IComparable<ICdsPSNode>
	{
		int ProjectHandle { get; }

		Guid ObjectGuid { get; }

		string Name { get; }

		ICdsPSNode Parent { get; }

		IEnumerable<ICdsPSNode> Nodes { get; }

		IEnumerable<ICdsPSNode> GetAllNodes();

		IEnumerable<ICdsPSNode> GetOrderedSubNodes();

		ICdsObject GetObject(bool toModify);

		bool ObjectExists { get; }

		ICdsPSNode FindNode(Guid objectGuid, bool recursive);
	}

	public interface IDevicePSNode : ICdsPSNode
	{
		Result<DeviceIdentification> GetDeviceIdentification();
	}

	public interface ICanBusPSNode : IDevicePSNode
	{
	}

	public interface ICdsPSPasteEventArgs
	{
		Guid ObjectGuid { get; }

		ICdsPSNode ParentNode { get; }
	}

	public interface ICdsPSPasteConflict
	{
	}

	public interface ICdsPSPasteConflictEventArgs
	{
	}

	public interface ICdsObject
	{
	}

	public interface ICdsMetaObject
	{
	}

	public interface ICdsEditor
	{
	}

	public interface ICdsDeviceObject : ICdsObject
	{
	}

	public interface ICdsDeviceObject3 : ICdsDeviceObject
	{
	}

	public interface ICdsDeviceObject4 : ICdsDeviceObject3
	{
	}

	public interface ICdsSlotDeviceObject
	{
		void PlugDevice(DeviceIdentification id, string name);

		void UnplugDevice();

		ICdsDeviceObject GetPluggedDeviceObject();

		string[] GetPossibleInterfacesForPlug();

		bool HasDevice { get; }
	}

	public interface ICdsObjectEvents
	{
	}

	public interface ICdsObjectEventArgs
	{
	}

	public interface ICdsObjectCancelEventArgs : ICancelDataEventArgs
	{
	}

	public interface ICdsObjectAddingEventArgs : ICancelDataEventArgs
	{
	}

	public interface ICdsObjectModifiedEventArgs
	{
	}

	public interface ICdsObjectMovedEventArgs
	{
	}

	public interface ICdsObjectMovingEventArgs : ICancelDataEventArgs
	{
	}

	public interface ICdsObjectRemovedEventArgs
	{
	}

	public interface ICdsObjectRenamedEventArgs
	{
	}

	public interface ICdsObjectRenamingEventArgs : ICancelDataEventArgs
	{
	}

	public interface ICdsDeviceEventArgs
	{
		Guid ObjectGuid { get; }

		DeviceIdentification? Device { get; }
	}

	public interface ICdsDeviceCancelEventArgs : ICdsDeviceEventArgs, ICancelDataEventArgs
	{
		void Cancel(string reason);
	}

	public interface ICdsDeviceEvents
	{
		IEventSource<ICdsDeviceEvents, ICdsDeviceCancelEventArgs> DeviceUpdating { get; }

		IEventSource<ICdsDeviceEvents, ICdsDeviceEventArgs> DeviceUpdated { get; }

		IEventSource<ICdsDeviceEvents, ICdsDeviceCancelEventArgs> DevicePlugging { get; }

		IEventSource<ICdsDeviceEvents, ICdsDeviceEventArgs> DevicePlugged { get; }
	}

	public interface ICdsDeviceRepositoryEventArgs
	{
		DeviceIdentification DeviceIdentification { get; }
	}

	public interface ICdsDeviceRepositoryCancelEventArgs : ICdsDeviceRepositoryEventArgs, ICancelDataEventArgs
	{
	}

	public interface ICdsDeviceRepositoryEvents
	{
		IEventSource<ICdsDeviceRepositoryEvents, ICdsDeviceRepositoryEventArgs> DescriptionInstalled { get; }

		IEventSource<ICdsDeviceRepositoryEvents, ICdsDeviceRepositoryEventArgs> DescriptionUninstalled { get; }
	}

	public interface ICdsDeviceRepository
	{
		IEnumerable<ICdsDeviceDescription> GetAllDevices(bool useCache, int? type = null, string id = null, string version = null);
	}

	public interface ICdsDeviceRepository3 : ICdsDeviceRepository
	{
	}

	public interface ICdsDeviceDescription
	{
		DeviceIdentification DeviceIdentification { get; }

		DeviceInfo DeviceInfo { get; }
	}

	public interface ICdsDeviceDescription2 : ICdsDeviceDescription
	{
	}

	public interface ICdsAdapter
	{
	}

	public interface ICdsCustomItem
	{
	}

	public interface ICdsDeviceInstaller
	{
	}

	public interface ICdsDeviceInstallerSession : IDisposable
	{
	}

	public interface ICdsNameHelper
	{
		string BuildValidDeviceName(string baseName);

		bool CheckName(int projectHandle, Guid objectGuid, string name);

		UniqueNameResult GetUniqueDeviceName(int projectHandle, Guid parentObjectGuid, Guid namespaceGuid, string baseName);

		UniqueNameResult GetUniqueName(int projectHandle, Guid parentObjectGuid, Guid namespaceGuid, string baseName);
	}

	public interface ICdsLibraryLoader
	{
		ResultVoid LoadLibrary(Guid applicationObjectGuid, string title, string company, Version version);
	}

	public interface ICdsManagedLibrary
	{
	}

	public interface ICdsManagedLibraryManager
	{
		ICdsManagedLibrary GetLibrary(string title, string company, Version version);

		IEnumerable<ICdsManagedLibrary> GetLibraries(string title, string company, Version version);
	}

	public interface IArchiveService
	{
		IArchiveOptionsView ArchiveOptionsView { get; }

		IDearchiveOptionsView DearchiveOptionsView { get; }
	}

	public interface IArchiveService2 : IArchiveService
	{
	}
}
