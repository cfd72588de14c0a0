// Stands in for the Zallevia suite's contracts and SDK (Zallevia.ElreVia.Contract.Scan, .Runtime, .Application): the device scan.
using System;
using System.Collections.Generic;

namespace Zallevia.ElreVia.Contract.Runtime
{
	public enum CmpError
	{
		CMPERR_OK = 0,
		CMPERR_FAILED = 1,
		CMPERR_TIMEOUT = 3,
		CMPERR_COMMAND_NOT_ALLOWED = 26,
		CMPERR_FUNCTION_NOT_SUPPORTED = 35,
		CMPERR_VALUE_CHANGED = 53,
		CMPERR_FUNCTION_LOGIN = 60,
		CMPERR_UNKNOWN = 100,
	}
}

namespace Zallevia.ElreVia.Contract.Scan
{
	public struct ScanRoot
	{
		public ScanRoot(int deviceType, uint moduleInstance)
		{
			DeviceType = deviceType;
			ModuleInstance = moduleInstance;
		}

		public int DeviceType { get; }

		public uint ModuleInstance { get; }
	}

	public interface IScanManager
	{
	}

	public interface IScanManager2 : IScanManager
	{
	}

	public interface IScanResult
	{
		IEnumerable<ICdsScannedDevice> ScannedDevices { get; }
	}

	public interface ICdsScannedDevice
	{
		IEnumerable<ICdsScannedDevice> SubDevices { get; }

		IEnumerable<ICdsDeviceDescription> DeviceDescriptions { get; }

		DeviceIdentification DevIdentification { get; }

		ICdsDeviceDescription DevDesc { get; }

		IEnumerable<IAdditionalParameter> AdditionalParams { get; }
	}

	public interface IAdditionalParameter
	{
	}
}
