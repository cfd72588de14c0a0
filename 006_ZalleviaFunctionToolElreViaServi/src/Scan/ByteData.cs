using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.DeviceScan;

namespace Zallevia.FunctionTool.ElreViaService.Scan
{
    /// <summary>
    /// The raw bytes of a scan parameter with their type and byte order.
    /// </summary>
    public class ByteData : IByteData
    {
        public ByteData(byte[] data, TypeClass type, ByteOrder byteOrder)
        {
            Data = data;
            Type = type;
            ByteOrder = byteOrder;
        }

        public byte[] Data { get; }

        public TypeClass Type { get; }

        public ByteOrder ByteOrder { get; }
    }
}
