using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core.Objects;

namespace PELTELOR.ElreVia.VisualElem
{
	/// <summary>
	/// Specifies a variable with a conversion
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface IVariableWithConversion : IGenericObject
	{
		/// <summary>
		/// Identifier for target CE network variable
		/// </summary>
		string Variable
		{ get; set; }

		/// <summary>
		/// Identifier for target CE network variables conversion
		/// </summary>
		string Conversion
		{ get; set; }
	}
}
