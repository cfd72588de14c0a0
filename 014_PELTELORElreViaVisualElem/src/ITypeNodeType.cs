using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Data type informations for a type node
	/// </summary>
	[_3S.ElreVia.Core.Components.ReleasedInterface]
	public interface ITypeNodeType
	{
		/// <summary>
		/// The data class
		/// </summary>
		TypeClass Class
		{ get; }

		/// <summary>
		/// Qualified name like Lib.ST 
		/// </summary>
		string QualifiedName
		{ get; }

		/// <summary>
		/// Display name
		/// </summary>
		string Name
		{ get; }
	}
}
