/*
 * Bundles the outcome of one scan: the root device, the devices found, and an error code with its
 * message. Every value is fixed at construction and exposed read-only.
 */
using System.Collections.Generic;
using System.Linq;
using Zallevia.ElreVia.Contract;
using Zallevia.ElreVia.Contract.Runtime;
using Zallevia.ElreVia.Contract.Scan;

namespace Zallevia.FunctionTool.ElreViaService.Scan
{
	public class ScanResult : IScanResult
	{
		public ScanResult(ScanRoot rootDevice, IEnumerable<ScannedDevice> scannedDevices, CmpError errorCode, string errorMessage)
		{
			RootDevice = rootDevice;
			ScannedDevices = scannedDevices;
			ErrorCode = errorCode;
			ErrorMessage = errorMessage;
		}

		public ScanRoot RootDevice { get; }
		/// <summary>
		/// The interface view keeps only entries that are ICdsScannedDevice, which drops nulls, and
		/// builds a new array on every read.
		/// </summary>
		IEnumerable<ICdsScannedDevice> IScanResult.ScannedDevices => ScannedDevices.OfType<ICdsScannedDevice>().ToArray();
		public IEnumerable<ScannedDevice> ScannedDevices { get; }
		public CmpError ErrorCode { get; }
		public string ErrorMessage { get; }
	}
}
