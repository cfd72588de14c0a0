/*
 * Holds one scanned parameter's identifier, declared length, data type code and typed byte data;
 * only this assembly can set values.
 */
using _3S.ElreVia.DeviceScan;

namespace Zallevia.FunctionTool.ElreViaService.Scan
{
	public class ScanParameter : IScanParameter
	{
		#region IScanParameter Members

		public long ParameterID { get; internal set; }
		public ushort Length { get; internal set; }
		public ushort DataType { get; internal set; }
		public IByteData Data { get; internal set; }

		#endregion
	}
}
