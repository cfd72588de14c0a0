// Stands in for the ElreVia IDE's API (_3S.ElreVia.DeviceObject, _3S.ElreVia.Core.Device, _3S.ElreVia.DeviceScan,
// _3S.ElreVia.DeviceEditor, _3S.ElreVia.Device): devices, parameters, the device repository and the device scan that 006 calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using IDeviceIdentification = _3S.ElreVia.Core.Device.IDeviceIdentification;

namespace _3S.ElreVia.Core.Device
{
	public interface IDeviceInfo
	{
		string Name { get; }

		string Description { get; }

		string Vendor { get; }

		string OrderNumber { get; }

		int[] Categories { get; }

		string[] Families { get; }

		string Custom { get; }
	}

	public partial interface IDeviceIdentification
	{
		int Type { get; }

		string Id { get; }

		string Version { get; }
	}
}

namespace _3S.ElreVia.DeviceObject
{
	public enum ConnectorRole
	{
	}

	[Flags]
	public enum ModuleStatus
	{
		Running = 0x1,
		SERVICE = 0x2,
		Diagnosis = 0x8,
		Token = 0x100,
		Warning = 0x200,
		RedundancyPassive = 0x400,
		DiagnosisInDriver = 0x800,
		IsOnModule = 0x1000,
		ConfigurationOk = 0x2000,
		Enabled = 0x4000,
		BusOk = 0x8000,
		ModuleInvisible = 0x10000,
		ConfigurationMatch = 0x20000,
		NoLicense = 0x40000,
	}

	public enum DiagType
	{
	}

	public enum AlwaysMappingMode
	{
	}

	public enum AccessRight
	{
	}

	public enum ChannelType
	{
	}

	public class DeviceEventArgs : EventArgs
	{
		public DeviceEventArgs(int projectHandle, Guid objectGuid, IDeviceIdentification deviceIdentification)
		{
			ProjectHandle = projectHandle;
			ObjectGuid = objectGuid;
			DeviceIdentification = deviceIdentification;
		}

		public int ProjectHandle { get; }

		public Guid ObjectGuid { get; }

		public IDeviceIdentification DeviceIdentification { get; }
	}

	public class DeviceCancelEventArgs : DeviceEventArgs
	{
		public DeviceCancelEventArgs(int projectHandle, Guid objectGuid, IDeviceIdentification deviceIdentification)
			: base(projectHandle, objectGuid, deviceIdentification)
		{
		}

		public Exception Exception { get; private set; }

		public void Cancel(Exception exception)
		{
			Exception = exception;
		}
	}

	public class DeviceRepositoryEventArgs : EventArgs
	{
		public DeviceRepositoryEventArgs(IDeviceIdentification deviceIdentification)
		{
			DeviceIdentification = deviceIdentification;
		}

		public IDeviceIdentification DeviceIdentification { get; }
	}

	public class DeviceRepositoryCancelEventArgs : DeviceRepositoryEventArgs
	{
		public DeviceRepositoryCancelEventArgs(IDeviceIdentification deviceIdentification)
			: base(deviceIdentification)
		{
		}

		public Exception Exception { get; private set; }

		public void Cancel(Exception exception)
		{
			Exception = exception;
		}
	}

	public class DeviceConverterNotificationEventArgs : EventArgs
	{
		public DeviceConverterNotificationEventArgs(string fileName, string message)
		{
			FileName = fileName;
			Message = message;
		}

		public string FileName { get; }

		public string Message { get; }
	}

	public class ParameterEventArgs : EventArgs
	{
		public ParameterEventArgs(IParameter parameter)
		{
			Parameter = parameter;
		}

		public IParameter Parameter { get; }
	}

	public interface IModuleStatusEventArgs
	{
	}

	public interface IModuleRuntimeInfo
	{
		bool StatusAvailable { get; }

		ModuleStatus Status { get; }
	}

	public interface IDeviceController
	{
		event EventHandler<IModuleStatusEventArgs> ModuleStatusChanged;

		IModuleRuntimeInfo[] GetDeviceInfo(int projectHandle, Guid objectGuid);
	}

	public interface IDeviceManager
	{
		event EventHandler<DeviceCancelEventArgs> DevicePlugging;

		event EventHandler<DeviceEventArgs> DevicePlugged;

		event EventHandler<DeviceCancelEventArgs> DeviceUpdating;

		event EventHandler<DeviceEventArgs> DeviceUpdated;
	}

	public interface IDeviceRepository
	{
		IDeviceDescription[] GetAllDevices();

		IDeviceDescription GetDevice(IDeviceIdentification deviceIdentification);

		IDeviceIdentification ImportDevice(Stream stream, string fileName, string fullName);
	}

	public interface IDeviceRepository5 : IDeviceRepository
	{
		IDeviceIdentification ImportDevice(Stream stream, string fileName, string fullName, bool saveCache);

		void SaveDeviceCache();
	}

	public interface IDeviceRepository7 : IDeviceRepository5
	{
		event EventHandler<DeviceRepositoryCancelEventArgs> DescriptionInstalling;

		event EventHandler<DeviceRepositoryEventArgs> DescriptionInstalled;

		event EventHandler<DeviceRepositoryCancelEventArgs> DescriptionUpdating;

		event EventHandler<DeviceRepositoryEventArgs> DescriptionUpdated;

		event EventHandler<DeviceRepositoryCancelEventArgs> DescriptionUninstalling;

		event EventHandler<DeviceRepositoryEventArgs> DescriptionUninstalled;
	}

	public interface IDeviceDescription
	{
		IDeviceIdentification DeviceIdentification { get; }

		_3S.ElreVia.Core.Device.IDeviceInfo DeviceInfo { get; }

		bool AllowTopLevel { get; }

		bool HideInCatalogue { get; }

		IList Connectors { get; }

		IList CustomItems { get; }

		IParameterSet DeviceParameterSet { get; }
	}

	public interface IDeviceDescriptionConverter
	{
		bool Import(Stream stream, string fullName);

		int DeviceDescriptionCount { get; }

		void GetDeviceDescription(int index, Stream stream);
	}

	public interface IDeviceDescriptionConverter2 : IDeviceDescriptionConverter
	{
		bool Import(Stream stream, string fullName, EventHandler<DeviceConverterNotificationEventArgs> notificationHandler);

		void CleanUp();
	}

	public interface IDeviceDescriptionConverterFactory
	{
		string Name { get; }

		IDeviceDescriptionConverter Create();
	}

	public interface IDriverInfo
	{
	}

	public interface IDriverInfo4 : IDriverInfo
	{
		Guid IoApplication { get; }

		bool UpdateIOsInStop { get; }
	}

	public interface IDriverInfo11 : IDriverInfo4
	{
		bool PlcAlwaysMapping { get; set; }

		AlwaysMappingMode PlcAlwaysMappingMode { get; set; }
	}

	public interface IDeviceObject : _3S.ElreVia.Core.Objects.IObject
	{
		IDeviceIdentification DeviceIdentification { get; }

		_3S.ElreVia.Core.Device.IDeviceInfo DeviceInfo { get; }

		IList Connectors { get; }

		bool Disable { get; set; }

		bool Exclude { get; }

		Guid Namespace { get; }
	}

	public interface IDeviceObject2 : IDeviceObject
	{
		IDriverInfo DriverInfo { get; }
	}

	public interface IDeviceObject4 : IDeviceObject2
	{
		bool SimulationMode { get; set; }
	}

	public interface IDeviceObject8 : IDeviceObject4
	{
		void PlugDevice(Guid slotGuid, IDeviceIdentification deviceIdentification, string name);

		void UnplugDeviceFromSlot(Guid slotGuid);
	}

	public interface IDeviceObject13 : IDeviceObject8
	{
		bool InheritedDisable { get; }
	}

	public interface IStringTable
	{
	}

	public interface ISlotDeviceObject2 : _3S.ElreVia.Core.Objects.IObject
	{
		bool HasDevice { get; }

		IDeviceObject GetDeviceObject();

		string[] GetPossibleInterfacesForPlug();
	}

	public interface IExplicitConnector
	{
	}

	public interface IConnector
	{
		int ConnectorId { get; }

		int ModuleType { get; }

		string Interface { get; }

		string VisibleInterfaceName { get; }

		int HostPath { get; }

		ConnectorRole ConnectorRole { get; }

		bool IsExplicit { get; }

		bool NeedsBusCycle { get; set; }

		Guid BusCycleTaskGuid { get; set; }

		IList Adapters { get; }

		IList CustomItems { get; }

		IParameterSet HostParameterSet { get; }
	}

	public interface IConnector8 : IConnector
	{
		IDeviceIdentification[] AllowOnlyDevices { get; }
	}

	public interface IAdapter
	{
		int ModulesCount { get; }

		Guid[] Modules { get; }

		Guid GetDeviceGuid(int index);
	}

	public interface ICustomItem
	{
		string Name { get; }

		string Data { get; }
	}

	public interface IStringRef
	{
		string Namespace { get; }

		string Identifier { get; }

		string Default { get; }
	}

	public interface IEnumerationValue
	{
		string Identifier { get; }

		string VisibleName { get; }

		string Description { get; }
	}

	public interface IDataElementCollection : IEnumerable
	{
		IDataElement this[string identifier] { get; }
	}

	public interface IDataElement
	{
		string Identifier { get; }

		string VisibleName { get; }

		string Description { get; }

		string Unit { get; }

		string Value { get; set; }

		string DefaultValue { get; }

		string MinValue { get; }

		string MaxValue { get; }

		string UserComment { get; set; }

		IDataElement this[string identifier] { get; }

		string[] FilterFlags { get; }

		bool IsRangeType { get; }

		bool IsEnumeration { get; }

		bool HasSubElements { get; }

		IDataElementCollection SubElements { get; }

		IEnumerationValue EnumerationValue { get; set; }

		long GetBitSize();

		string GetTypeString();
	}

	public interface IDataElement2 : IDataElement
	{
		bool HasBaseType { get; }
	}

	public interface IDataElement4 : IDataElement
	{
		long GetBitOffset();
	}

	public interface IDataElement5 : IDataElement
	{
		bool IsUnion { get; }
	}

	public interface IDataElement7 : IDataElement
	{
		void SetDescription(IStringRef description);

		void SetDefaultValue(string value);

		void SetMinValue(string value);

		void SetMaxValue(string value);
	}

	public interface IDataElement10 : IDataElement
	{
		string WatchFbInstanceVariable { get; }
	}

	public interface IDataElement11 : IDataElement
	{
		string DescriptionDefault { get; }

		string UnitDefault { get; }

		string VisibleNameDefault { get; }
	}

	public interface IDataElement12 : IDataElement
	{
		IStringRef DescriptionStringRef { get; }

		IStringRef UnitStringRef { get; }

		IStringRef VisibleNameStringRef { get; }
	}

	public interface IEnumerationDataElement : IDataElement
	{
		IEnumerationValue[] EnumerationValues { get; }
	}

	public interface IParameter : IDataElement
	{
		long Id { get; }

		bool Download { get; }

		ChannelType ChannelType { get; }

		IParameterSection Section { get; }

		AccessRight GetAccessRight(bool online);
	}

	public interface IParameter2 : IParameter
	{
		DiagType DiagType { get; set; }

		void SetParameterId(long id);
	}

	public interface IParameter3 : IParameter
	{
		void SetName(IStringRef name);

		void SetDescription(IStringRef description);

		void MoveToSection(IParameterSection section);
	}

	public interface IParameter4 : IParameter
	{
		bool CreateDownloadStructure { get; set; }

		void SetDownload(bool download);
	}

	public interface IParameter5 : IParameter
	{
		bool AlwaysMapping { get; set; }
	}

	public interface IParameter6 : IParameter
	{
		string IecType { get; set; }

		long IndexInDevDesc { get; }

		bool OnlineParameter { get; set; }
	}

	public interface IParameter7 : IParameter
	{
		bool IsFileType { get; }
	}

	public interface IParameter8 : IParameter
	{
		IConnector GetAssociatedConnector { get; }

		bool NoManualAddress { get; }

		void SetAccessRight(bool online, AccessRight accessRight);
	}

	public interface IParameter9 : IParameter
	{
		uint LogicalMapOffset { get; }

		uint LogicalMapSize { get; }

		bool LogicalParameter { get; }

		bool MapOnlyNew { get; }
	}

	public interface IParameter10 : IParameter
	{
		string ParamType { get; }
	}

	public interface IParameter11 : IParameter
	{
		string DownloadedValue { get; }

		bool OnlineChangeEnabled { get; set; }
	}

	public interface IParameter12 : IParameter
	{
		bool TraceSystemRecord { get; }

		void SetUnit(IStringRef unit);
	}

	public interface IParameter13 : IParameter
	{
		string DriverSpecific { get; set; }
	}

	public interface IParameter14 : IParameter
	{
		void SetLogicalParameter(bool logicalParameter);
	}

	public interface IParameter15 : IParameter
	{
		bool ConstantValue { get; set; }

		string OnlineHelpUrl { get; }
	}

	public interface IParameter16 : IParameter
	{
		AlwaysMappingMode AlwaysMappingMode { get; set; }
	}

	public interface IParameter17 : IParameter
	{
		string FbInstanceVariable { get; set; }
	}

	public interface IParameter18 : IParameter
	{
		bool PreparedValueAccess { get; set; }
	}

	public interface IParameter19 : IParameter
	{
		bool UseRefactoring { get; set; }
	}

	public interface IParameter20 : IParameter
	{
		bool DisableMapping { get; set; }
	}

	public interface IParameterSection
	{
		string Name { get; }

		string Description { get; }

		IEnumerable<IParameterSection> SubSections { get; }
	}

	public interface IParameterSection3 : IParameterSection
	{
		int Id { get; }

		IParameterSection Section { get; }

		void SetName(IStringRef name);

		void SetDescription(IStringRef description);

		IParameterSection AddSubSection(IStringRef name, IStringRef description, int index);

		void RemoveSubSection(IParameterSection section);
	}

	public interface IParameterSet : IDataElementCollection
	{
		event EventHandler<ParameterEventArgs> ParameterRemoved;

		IParameter GetParameter(long id);

		IParameter AddParameter(long id, string name, AccessRight onlineAccess, AccessRight offlineAccess, ChannelType channelType, string type);

		void RemoveParameter(long id);
	}

	public interface IParameterSet5 : IParameterSet
	{
		string EditorName { get; }

		bool AlwaysMapping { get; set; }

		AlwaysMappingMode AlwaysMappingMode { get; set; }

		IStringTable StringTable { get; }

		IParameter AddParameter(long id, IStringRef name, IStringRef description, AccessRight onlineAccess, AccessRight offlineAccess, ChannelType channelType, string type, IParameterSection section);

		IParameterSection[] GetTopLevelSections();

		IParameterSection AddParameterSection(IStringRef name, IStringRef description, int index);

		void RemoveParameterSection(IParameterSection section);

		void BeginUpdate();

		void EndUpdate();
	}

	public interface IParameterSet6 : IParameterSet5
	{
		IParameter AddParameter(System.Xml.XmlElement xmlElement, IParameterSection section);

		IParameterSection AddParameterSection(System.Xml.XmlElement xmlElement);
	}
}

namespace _3S.ElreVia.DeviceScan
{
	public class DeviceScanAdditionalParameters
	{
		public long lParameterID;

		public ushort wLen;

		public ushort wType;

		public string stValue;
	}

	/// <summary>A device as a scan result provider reads it from the scan connectors.</summary>
	public class ScanResultDevice
	{
		public int iVendorId;

		public int iProductID;

		public int iRevision;

		public int iSlotnumber;

		public int iDeviceType;

		public string DeviceType;

		public string ConverterType;

		public List<DeviceScanAdditionalParameters> AdditionalParams;
	}

	public interface IScanResultProvider
	{
		IEnumerable<ScanResultDevice> ReadResult(List<IScanConnector> scanConnectors);
	}

	public interface IDeviceScannerTree
	{
		IEnumerable<IScannedDevice> ScanDevicesToTree(List<IScannedDevice> scannedDevices);
	}

	public interface IDeviceScannerFactory
	{
		bool GetMatch(int deviceType);

		string GetDeviceType(int deviceType, int vendorId, int productId, int revision, List<DeviceScanAdditionalParameters> additionalParameters);

		string ConvertStringFromParameter(int deviceType, long parameterId, _3S.ElreVia.Core.Online.IServiceTagReader reader, ref bool success);
	}

	public interface IScannedDevice
	{
	}

	public interface IScannedDevice2 : IScannedDevice
	{
	}

	public interface IScanConnector
	{
	}

	public interface IScanParameter
	{
	}

	public interface IByteData
	{
	}
}

namespace _3S.ElreVia.DeviceEditor
{
	public interface IEditorPage
	{
		string PageName { get; }

		string PageIdentifier { get; }

		System.Windows.Forms.Control Control { get; }
	}

	public interface IBaseDeviceEditor
	{
		IEnumerable<IEditorPage> Pages { get; }
	}

	public interface IDeviceEditorFrame2 : _3S.ElreVia.Core.Views.IEditorView
	{
		IEnumerable<IBaseDeviceEditor> BaseDeviceEditors { get; }
	}
}
