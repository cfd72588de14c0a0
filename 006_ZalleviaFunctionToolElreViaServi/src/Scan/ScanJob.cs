/*
 * Runs one device scan over an online connection and turns the reply into a list of scanned
 * devices. The static RunAsync builds a job and sends a scan-root request through the base job's
 * service execution. The reply goes to the ProcessServiceResult override, which either lets a
 * factory that implements IScanResultProvider parse it or walks the tagged reply itself. A
 * successful tagged reply is accepted only after a second scan returns the same device list; until
 * then the code sets CMPERR_VALUE_CHANGED, so CheckRetry asks for another run. SetError keeps
 * ErrorCode and ErrorMessage in step, and RunAsync may finally reshape the devices into a tree
 * before packing them into a ScanResult.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.DeviceScan;
using System;
using System.Collections.Generic;
using System.Linq;
using Zallevia.ElreVia.Contract.Runtime;
using System.Threading;
using System.Threading.Tasks;
using Zallevia.ElreVia.Contract.Scan;
using Zallevia.FunctionTool.ElreViaService.Properties;

namespace Zallevia.FunctionTool.ElreViaService.Scan
{
    /// <summary>
    /// Holds the state of one scan: ErrorCode and ErrorMessage from OnlineJob, the devices of the
    /// current pass, the previous pass kept for comparison, and connectors from a result provider.
    /// Instances are created only by the static RunAsync.
    /// </summary>
    public class ScanJob : OnlineJob
    {
        /// <summary>
        /// Devices found in the current pass, in reply order; the order matters because
        /// VerifyScannedDevices compares the two passes by index.
        /// </summary>
        public List<ScannedDevice> ScannedDevices { get; } = new List<ScannedDevice>();
        /// <summary>
        /// Null until the first successful tagged reply; afterwards it holds the previous pass's
        /// devices, so null means there is no pass to compare against yet.
        /// </summary>
        private List<ScannedDevice> _lastScannedDevices = null;

        /// <summary>
        /// Filled only on the IScanResultProvider path and never cleared, so connectors from every
        /// reply with result 0 accumulate here and are all passed to ReadResult.
        /// </summary>
        public List<IScanConnector> ScanConnectors { get; } = new List<IScanConnector>();

        private ScanJob(IOnlineDevice onlineDevice, IDeviceScannerFactory factory) : base(onlineDevice)
        {
            Factory = factory;
        }

        /// <summary>
        /// The factory matched to the scan root's device type; it may be null when no factory
        /// matched, which is why its uses below test for null or go through "is" checks.
        /// </summary>
        public IDeviceScannerFactory Factory { get; }

        /// <summary>
        /// Sets ErrorCode from a raw code and derives a message that names the failing function;
        /// CMPERR_OK clears the message. Example: CMPERR_COMMAND_NOT_ALLOWED yields the same
        /// not-supported text as CMPERR_FUNCTION_NOT_SUPPORTED, while a code with no case, such as
        /// CMPERR_VALUE_CHANGED, gets the generic unknown-error text with the code itself formatted
        /// in.
        /// </summary>
        public void SetError(int errorCode, string function)
        {
            ErrorCode = (CmpError)errorCode;
            switch (ErrorCode)
            {
                case CmpError.CMPERR_OK:
                    ErrorMessage = null;
                    break;

                case CmpError.CMPERR_FAILED:
                    ErrorMessage = string.Format(ScanStrings.ErrorFailed, function);
                    break;

                case CmpError.CMPERR_TIMEOUT:
                    ErrorMessage = string.Format(ScanStrings.ErrorTimeout, function);
                    break;

                case CmpError.CMPERR_FUNCTION_LOGIN:
                    ErrorMessage = string.Format(ScanStrings.ErrorFunctionLogin, function);
                    break;

                case CmpError.CMPERR_FUNCTION_NOT_SUPPORTED:
                case CmpError.CMPERR_COMMAND_NOT_ALLOWED:
                    ErrorMessage = string.Format(ScanStrings.ErrorCommmandNotSupported, function);
                    break;

                default:
                    ErrorMessage = string.Format(ScanStrings.UnknownError, ErrorCode);
                    break;
            }
        }

        /// <summary>
        /// Runs a scan for one root and returns its result, or null when the token was cancelled.
        /// Scan errors are not thrown but carried in the result's code and message.
        /// </summary>
        public static async Task<ScanResult> RunAsync(IOnlineDevice onlineDevice, ScanRoot scanRoot, IDeviceScannerFactory factory, CancellationToken token)
        {
            ScanJob scanResult = new ScanJob(onlineDevice, factory);
            await scanResult.RunAsync(scanRoot, token);
            // Checked after the run so that a cancelled scan yields null instead of a partly
            // filled result.
            if (token.IsCancellationRequested)
            {
                return null;
            }

            IEnumerable<ScannedDevice> scanData = scanResult.ScannedDevices;
            // A factory that also implements IDeviceScannerTree gets the flat list to rearrange
            // into a tree, and OfType keeps only entries that are ScannedDevice instances. Without
            // such a factory the flat list is returned as it is.
            if (scanResult.Factory is IDeviceScannerTree deviceScannerTree)
            {
                List<IScannedDevice> scannedDevices = scanResult.ScannedDevices.Cast<IScannedDevice>().ToList();
                try
                {
                    scanData = deviceScannerTree.ScanDevicesToTree(scannedDevices).OfType<ScannedDevice>();
                }
                catch 
                {
                    // Any exception from the tree conversion leaves the result with no devices and
                    // CMPERR_FAILED, replacing whatever code the scan itself ended with.
                    scanData = Enumerable.Empty<ScannedDevice>();
                    scanResult.SetError((int)CmpError.CMPERR_FAILED, ScanStrings.FunctionScan);
                }
            }

            return new ScanResult(scanRoot, scanData, scanResult.ErrorCode, scanResult.ErrorMessage);
        }

        /// <summary>
        /// Builds the scan request for the root: a SCAN_ROOT complex tag whose data tag carries the
        /// root device type as a ushort, the module instance, then the fixed values 1u and
        /// (ushort)1, padded with zero bytes to the alignment. It runs with a 30,000 ms timeout,
        /// and the reply reaches ProcessServiceResult.
        /// </summary>
        private Task RunAsync(ScanRoot scanRoot, CancellationToken token)
        {
            var writer = OnlineDevice.CreateService(11L, 1);
            var scanRootWriter = writer.AddComplexTag((UInt16)ServiceTags.SCAN_ROOT).AddDataTag(4, ContentAlignment.Align40);
            scanRootWriter.Write((ushort)scanRoot.DeviceType);
            scanRootWriter.Write (scanRoot.ModuleInstance);
            scanRootWriter.Write(1u);
            scanRootWriter.Write((ushort)1);
            scanRootWriter.AlignWithFillByte(0);
            return ExecuteServiceAsync(writer, 30 * 1000, token);
        }

        /// <summary>
        /// Requests another run only when the last reply ended with CMPERR_VALUE_CHANGED. That code
        /// is either reported by the device or set by ProcessServiceResult to force the
        /// verification scan.
        /// </summary>
        protected override bool CheckRetry()
        {
            return ErrorCode == CmpError.CMPERR_VALUE_CHANGED;
        }

        /// <summary>
        /// Records the timeout code and message before the base handling runs, so the result shows
        /// the timeout rather than an earlier state.
        /// </summary>
        protected override void OnTimeout()
        {
            SetError((int)CmpError.CMPERR_TIMEOUT, ScanStrings.FunctionScan);
            base.OnTimeout();
        }

        /// <summary>
        /// Compares the current pass with the previous one position by position, matching only
        /// DeviceType and DeviceID; fields such as Revision or VendorId are not compared. The same
        /// devices in a different order count as a change. Requires _lastScannedDevices to be
        /// non-null, which the only caller ensures.
        /// </summary>
        private bool VerifyScannedDevices()
        {
            if (_lastScannedDevices.Count != ScannedDevices.Count)
            {
                return false;
            }
            for (int i = 0; i < ScannedDevices.Count; i++)
            {
                ScannedDevice dev1 = ScannedDevices[i];
                ScannedDevice dev2 = _lastScannedDevices[i];
                if (dev1.DeviceType != dev2.DeviceType ||
                    dev1.DeviceID != dev2.DeviceID)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Parses one scan reply; a null reader leaves the job state unchanged. Any exception
        /// during parsing sets CMPERR_FAILED, and devices added before the exception stay in
        /// ScannedDevices.
        /// </summary>
        protected override void ProcessServiceResult(IServiceReader serviceReader)
        {
            if (serviceReader != null)
            {
                try
                {
                    // Provider path: the factory reads the raw reply through ScanResultParser and
                    // builds devices from connectors. The tagged parsing below is skipped
                    // entirely, including the repeat-scan verification.
                    if (Factory is IScanResultProvider resultProvider)
                    {
                        var parser = new ScanResultParser(serviceReader);
                        List<IScanConnector> list = parser.ReadData(out var result);
                        // A nonzero result sets the error, and CMPERR_VALUE_CHANGED returns at
                        // once, so CheckRetry starts another run without reading devices from this
                        // reply. Other nonzero codes still go on to ReadResult with the connectors
                        // gathered so far.
                        if (result != 0)
                        {
                            SetError(result, ScanStrings.FunctionScan);
                            if (ErrorCode == CmpError.CMPERR_VALUE_CHANGED)
                            {
                                // topolgy changed - mark as retry
                                return;
                            }
                        }
                        else
                        {
                            ScanConnectors.AddRange(list);
                        }

                        // Copies each provider entry into a ScannedDevice; the device type string
                        // serves both as the display name and as DeviceID.
                        var scannedDevices = resultProvider.ReadResult(ScanConnectors);
                        foreach (var scannedDevice in scannedDevices)
                        {
                            ScannedDevice device = new ScannedDevice
                            {
                                VendorId = scannedDevice.iVendorId,
                                ProductID = scannedDevice.iProductID,
                                Revision = scannedDevice.iRevision,
                                Slotnumber = scannedDevice.iSlotnumber,
                                DeviceTypeName = scannedDevice.DeviceType,
                                DeviceID = scannedDevice.DeviceType,
                                ConverterType = scannedDevice.ConverterType,
                                AdditionalParams = scannedDevice.AdditionalParams,
                                DeviceType = scannedDevice.iDeviceType,
                            };
                            ScannedDevices.Add(device);
                        }

                        return;
                    }

                    // Tagged path: data tags carry the scan outcome or an error code, and each
                    // SCAN_DEVICE complex tag carries one device. Any other tag is only logged.
                    var enumerator = serviceReader.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        var serviceTagReader = enumerator.Current;
                        if (serviceTagReader.IsDataTag)
                        {
                            switch ((ServiceTags)serviceTagReader.TagId)
                            {
                                case ServiceTags.SCAN_RESULT:
                                    {
                                        var errorCode = serviceTagReader.ReadUShort();
                                        _logger.Debug(() => $"ELREVIA Scan: result '{(CmpError)errorCode}'");
                                        // An OK result is accepted only when two consecutive
                                        // passes agree. Trace: pass one finds A,B;
                                        // _lastScannedDevices is null, so it becomes [A,B],
                                        // ScannedDevices is cleared and the code turns into
                                        // CMPERR_VALUE_CHANGED, which causes a retry. Pass two
                                        // finds A,B again, VerifyScannedDevices returns true and
                                        // OK stands. Had pass two found only A, the counts 2 and 1
                                        // would differ, [A] would become the new reference and
                                        // another pass would follow.
                                        if (errorCode == (ushort)CmpError.CMPERR_OK)
                                        {
                                            if (_lastScannedDevices == null)
                                            {
                                                _logger.Debug(() => "ELREVIA Scan: >>>>> repeat scan for verification <<<<< ");
                                                _lastScannedDevices = new List<ScannedDevice>(ScannedDevices);
                                                ScannedDevices.Clear();
                                                errorCode = (ushort)CmpError.CMPERR_VALUE_CHANGED;
                                            }
                                            else if (!VerifyScannedDevices())
                                            {
                                                _logger.Error(() => "ELREVIA Scan: ###### verify failed - restart scan ###### ");
                                                _lastScannedDevices.Clear();
                                                _lastScannedDevices.AddRange(ScannedDevices);
                                                ScannedDevices.Clear();
                                                errorCode = (ushort)CmpError.CMPERR_VALUE_CHANGED;
                                            }
                                        }
                                        // Runs for every SCAN_RESULT, so the stored code is the
                                        // device's own non-OK code, the substituted VALUE_CHANGED,
                                        // or OK with the message cleared.
                                        SetError(errorCode, ScanStrings.FunctionScan);
                                    }
                                    break;

                                case ServiceTags.ERROR_DATA:
                                    {
                                        // An error tag overwrites any earlier result with its own
                                        // code; a later SCAN_RESULT in the same reply would
                                        // overwrite it again.
                                        var errorCode = serviceTagReader.ReadUShort();
                                        _logger.Error(() => $"ELREVIA Scan: error tag '{(CmpError)errorCode}'");
                                        SetError(errorCode, ScanStrings.FunctionScan);
                                    }
                                    break;

                                default:
                                    _logger.Error(() => $"ELREVIA Scan: unprocessed data tag ID '{serviceTagReader.TagId}'");
                                    break;
                            }
                        }
                        else if (serviceTagReader.TagId == (ushort)ServiceTags.SCAN_DEVICE)
                        {
                            // Builds one device from the nested tags of this SCAN_DEVICE tag; any
                            // field without a matching parameter keeps its default.
                            ScannedDevice scannedDevice = new ScannedDevice();
                            var enumerator2 = serviceTagReader.GetEnumerator();
                            while (enumerator2.MoveNext())
                            {
                                var tagReader = enumerator2.Current;
                                if (tagReader.IsDataTag)
                                {
                                    switch ((CmpIoMgrTag)tagReader.TagId)
                                    {
                                        // Reads the device type and discards the ushort that
                                        // follows it. The name is set to empty as the marker that
                                        // no parameter 4 has named the device yet.
                                        case CmpIoMgrTag.SCANDEV_DEVICE_TYPE:
                                            scannedDevice.DeviceType = tagReader.ReadUShort();
                                            scannedDevice.DeviceTypeName = string.Empty;
                                            tagReader.ReadUShort();
                                            break;
                                        case CmpIoMgrTag.SCANDEV_PARAMETER:
                                            {
                                                // Each parameter is an int id, a ushort length and a
                                                // ushort type class, followed by the value, which
                                                // GetStringFromService turns into text. That call
                                                // looks at scannedDevice.DeviceType, so the
                                                // device-type tag must come before the parameter
                                                // tags for the factory conversion to apply.
                                                int parameterId = tagReader.ReadInt ();
                                                var length = tagReader.ReadUShort();
                                                var type = tagReader.ReadUShort();
                                                string text = GetStringFromService(tagReader,  (TypeClass)type, scannedDevice, parameterId);
                                                // Errors while storing a parameter are swallowed, so
                                                // that parameter is skipped and parsing continues
                                                // with the next tag.
                                                try
                                                {
                                                    // A null or empty value is ignored for every id. The
                                                    // numeric ids use TryParse, so unparsable text
                                                    // stores 0; for example, "12a" for id 1 gives
                                                    // VendorId 0.
                                                    if (!string.IsNullOrEmpty(text))
                                                    {
                                                        switch (parameterId)
                                                        {
                                                            case 1:
                                                                int.TryParse(text, out var vendorId);
                                                                scannedDevice.VendorId = vendorId;
                                                                break;
                                                            case 2:
                                                                int.TryParse(text, out var productionCode);
                                                                scannedDevice.ProductID = productionCode;
                                                                break;
                                                            case 3:
                                                                int.TryParse(text, out var revisionNumber);
                                                                scannedDevice.Revision = revisionNumber;
                                                                break;
                                                            case 4:
                                                                scannedDevice.DeviceTypeName = text;
                                                                scannedDevice.DeviceID = text;
                                                                break;
                                                            case 5:
                                                                int.TryParse(text, out var slotNumber);
                                                                scannedDevice.Slotnumber = slotNumber;
                                                                break;
                                                            case 6:
                                                                scannedDevice.ConverterType = text;
                                                                break;

                                                            case 8:
                                                                uint.TryParse(text, out var moduleType);
                                                                scannedDevice.ModuleType = moduleType;
                                                                break;

                                                            // Ids without a case, such as 7 or 9, are kept as
                                                            // additional parameters with their declared length,
                                                            // type and text, and are later passed to the
                                                            // factory's GetDeviceType.
                                                            default:

                                                                DeviceScanAdditionalParameters item = new DeviceScanAdditionalParameters
                                                                {
                                                                    lParameterID = parameterId,
                                                                    wLen = length,
                                                                    wType = type,
                                                                    stValue = text
                                                                };
                                                                scannedDevice.AdditionalParams.Add(item);
                                                                break;
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }
                                            break;
                                        default:
                                            _logger.Error(() => $"ELREVIA Scan: unprocessed device scan tag ID '{tagReader.TagId}'");
                                            break;
                                    }
                                }
                            }
                            // When parameter 4 supplied no name, the factory derives one from the
                            // type, vendor, product, revision and additional parameters, and that
                            // name also becomes DeviceID.
                            if (scannedDevice.DeviceTypeName == string.Empty && Factory != null)
                            {
                                scannedDevice.DeviceTypeName = Factory.GetDeviceType(scannedDevice.DeviceType, scannedDevice.VendorId, scannedDevice.ProductID, scannedDevice.Revision, scannedDevice.AdditionalParams);
                                scannedDevice.DeviceID = scannedDevice.DeviceTypeName;
                            }
                            // A device still unnamed at this point is dropped, so it neither
                            // appears in the result nor counts in the verification comparison.
                            if (scannedDevice.DeviceTypeName != string.Empty)
                            {
                                _logger.Debug(() => $"ELREVIA Scan: adding device #{ScannedDevices.Count + 1}, Type={scannedDevice.DeviceType} ID='{scannedDevice.DeviceID}'");
                                ScannedDevices.Add(scannedDevice);
                            }
                        }
                        else
                        {
                            _logger.Error(() => $"ELREVIA Scan: unprocessed complex tag ID '{serviceTagReader.TagId}'");
                        }
                    }
                }
                catch
                {
                    SetError((int)CmpError.CMPERR_FAILED, ScanStrings.FunctionScan);
                }
            }
        }

        /// <summary>
        /// Decodes one parameter value. A factory that matches the device type is consulted first
        /// through ConvertStringFromParameter, and the base job's decoding by type class is the
        /// fallback.
        /// </summary>
        private string GetStringFromService(IServiceTagReader serviceTagReader, TypeClass type, ScannedDevice item, long parameterId)
        {
            if (Factory != null && item != null && Factory.GetMatch(item.DeviceType))
            {
                bool success = true;
                string result = Factory.ConvertStringFromParameter(item.DeviceType, parameterId, serviceTagReader, ref success);
                if (!success)
                {
                    return result;
                }
            }
            return OnlineJob.GetStringFromService(serviceTagReader, type);
        }

        private readonly static Log _logger = new Log(typeof(ScanJob));
    }
}
