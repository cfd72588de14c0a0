/*
 * Represents one device found by a scan, with its identity fields, its child devices and the
 * device descriptions matched to it. Public members serve IScannedDevice2, while the explicit
 * ICdsScannedDevice members wrap the same state in new DeviceDescription, DeviceIdentification and
 * AdditionalParameter objects on every read. AddMultiDevDesc picks the selected description by
 * DeviceTypeName, so that name must be set before the call. DevIdentification falls back to that
 * selection. BuildIecIdentifier turns a free-form name into an identifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.DeviceScan;
using _3S.ElreVia.Utilities;
using Zallevia.ElreVia.Contract;
using Zallevia.ElreVia.Contract.Scan;

namespace Zallevia.FunctionTool.ElreViaService.Scan
{
	public class ScannedDevice : IScannedDevice2, ICdsScannedDevice
	{
		public List<DeviceScanAdditionalParameters> AdditionalParams { get; set; } = new List<DeviceScanAdditionalParameters>();

		private readonly List<IDeviceDescription> _deviceDescriptions;
		private readonly LList<IScannedDevice> _subDevices;
		private IDeviceIdentification _devIdentification;

		public ScannedDevice()
		{
			Slotnumber = -1;
			_subDevices = new LList<IScannedDevice>();
			_deviceDescriptions = new List<IDeviceDescription>();
		}

		public uint ModuleType { get; set; }
		public string ConverterType { get; set; }

		IEnumerable<ICdsScannedDevice> ICdsScannedDevice.SubDevices => _subDevices.OfType<ICdsScannedDevice>().ToArray();
		IEnumerable<ICdsDeviceDescription> ICdsScannedDevice.DeviceDescriptions => _deviceDescriptions.Select(d => { return new DeviceDescription(d); }).ToArray();
		/// <summary>
		/// Yields default(DeviceIdentification) when no identification is available; otherwise it
		/// copies type, id and version into a new value.
		/// </summary>
		DeviceIdentification ICdsScannedDevice.DevIdentification => DevIdentification == null ? default(DeviceIdentification) : new DeviceIdentification(DevIdentification.Type, DevIdentification.Id, DevIdentification.Version);

		/// <summary>
		/// An explicitly set identification wins; otherwise the selected description's
		/// identification is used, or null when DevDesc is null.
		/// </summary>
		public IDeviceIdentification DevIdentification { get => _devIdentification ?? DevDesc?.DeviceIdentification; set => _devIdentification = value; }
		public IDeviceDescription DevDesc { get; private set; }
		
		ICdsDeviceDescription ICdsScannedDevice.DevDesc => DevDesc == null ? null : new DeviceDescription(DevDesc);
		public IEnumerable<IDeviceDescription> DeviceDescriptions => _deviceDescriptions.ToArray();

		public int ExplicitConnectorID { get; set; } = -1;

		public string DeviceID { get; set; }
		public int ParentDeviceType { get; set; }
		public int DeviceType { get; set; }
		public int VendorId { get; set; }
		public int ProductID { get; set; }
		public int Revision { get; set; }
		public string DeviceName { get; set; }
		public bool DeviceError { get; set; }
		public int Slotnumber { get; set; }
		public string DeviceTypeName { get; set; }
		public int Index { get; set; }
		IEnumerable<IAdditionalParameter> ICdsScannedDevice.AdditionalParams => AdditionalParams.Select(p => { return new AdditionalParameter(p); }).ToArray();
		public IList<IScannedDevice> SubDevices => _subDevices.ToLList().AsReadOnly();
		public void AddMultiDevDesc(List<IDeviceDescription> liDevsDesc)
		{
			// Descriptions are sorted by name, then by version key descending, so the highest
			// version of a name comes first. Batches from repeated calls are appended rather than
			// sorted together.
			_deviceDescriptions.AddRange(liDevsDesc.OrderBy(d => { return d.DeviceInfo.Name; }).ThenByDescending(GetVersionKey));
			// Takes the first entry whose name equals DeviceTypeName across the whole accumulated
			// list, or null when none matches.
			DevDesc = _deviceDescriptions.FirstOrDefault(d => { return d.DeviceInfo.Name == DeviceTypeName; });
		}

		private string GetVersionKey(IDeviceDescription devDesc)
		{
			var txt = devDesc.DeviceIdentification.Version;
			if (!Version.TryParse(txt, out var v)) return txt; //if it's not a parseable version, sort by name
			return $"{v.Major,3}.{v.Minor,3}.{v.Build,3}.{v.MajorRevision,3}.{v.MinorRevision,3}"; //sort by version.
		}

		/// <summary>
		/// stBase must be non-empty because its first character is read. Example: "3-phase motor"
		/// becomes "_3", then "_3_phase", then "_3_phase_motor".
		/// </summary>
		public string BuildIecIdentifier(string stBase)
		{
			bool bLastWasUnderscore = false;
			LStringBuilder sb = new LStringBuilder();

			// must not start with a number
			if ("0123456789".IndexOf(stBase[0]) >= 0) {
				sb.Append('_');
				bLastWasUnderscore = true;
			}

			// filter out all invalid characters
			foreach (char c in stBase) {
				// Only ASCII letters and digits are kept, and each run of any other characters,
				// including underscores, collapses to one underscore.
				if ((c >= '0' && c <= '9') // isdigit
					|| (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z')) // isalpha
				{
					sb.Append(c);
					bLastWasUnderscore = false;
				} else if (!bLastWasUnderscore) {
					sb.Append('_');
					bLastWasUnderscore = true;
				}
			}
			// Because runs collapse, at most one trailing underscore can exist, so one trim is
			// enough; an input such as "--" ends up empty.
			string retval = sb.ToString();

			// must not end with an underscore
			if (retval.EndsWith("_"))
				retval = retval.Substring(0, retval.Length - 1);

			// Consider keywords...
			var scanner = APEnvironment.LanguageModelMgr.CreateScanner(retval, false, false, false, false);
			IToken t;
			scanner.GetNext(out t);
			// Only the first token is checked.
			if (t.Type != TokenType.Identifier)
				return retval + "_"; // if token is not 'Identifier', it must be a keyword!
			return retval;
		}

		public void AddSubDevice(IScannedDevice subDevice)
		{
			_subDevices.Add(subDevice);

		}
	}
}
