namespace Zallevia.FunctionTool.ElreViaService.Scan
{
    /// <summary>
    /// The tags of the device scan service: the scan root sent, and the result, error and device tags answered.
    /// </summary>
    public enum ServiceTags : ushort
    {
        SCAN_RESULT = 0x01,
        SCAN_ROOT = 0x80,
        SCAN_DEVICE = 0x81,
        ERROR_DATA = 0xFF7F,
    }

    /// <summary>
    /// The tags inside a scanned device.
    /// </summary>
    public enum CmpIoMgrTag : ushort
    {
        SCANDEV_DEVICE_TYPE = 0x02,
        SCANDEV_PARAMETER = 0x03,
    }
}
