using _3S.ElreVia.DeviceScan;
using Zallevia.ElreVia.Contract.Scan;

namespace Zallevia.FunctionTool.ElreViaService.Scan
{
    /// <summary>
    /// A scanned parameter without a fixed meaning, as the contract gives it.
    /// </summary>
    public class AdditionalParameter : IAdditionalParameter
    {
        public AdditionalParameter(DeviceScanAdditionalParameters parameter)
        {
            ParameterId = parameter.lParameterID;
            Length = parameter.wLen;
            Type = parameter.wType;
            Value = parameter.stValue;
        }

        public long ParameterId { get; }

        public ushort Length { get; }

        public ushort Type { get; }

        public string Value { get; }
    }
}
