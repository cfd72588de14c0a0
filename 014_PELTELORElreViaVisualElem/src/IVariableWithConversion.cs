using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.VisualElem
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
