using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Interface for type node expression generators.
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITypeNodeExpressionGenerator
	{
		/// <summary>
		/// Prefix for which the expression is created.
		/// </summary>
		string Prefix
		{set; get;} // The prefix. e.g. current task

		/// <summary>
		/// The node from which the expression is created.
		/// </summary>
		ITypeNode Node
		{set;}

		/// <summary>
		/// Generated expression including the prefix.
		/// </summary>
		string Expression
		{ get; } // complete expression including taskinfo

		/// <summary>
		/// Determines if only the member expression is generated or should a typecast to the data type be added.
		/// If true, the type cast is done.
		/// </summary>
		string GenerateUpToTypeName
		{ set; get; }

	}
}
