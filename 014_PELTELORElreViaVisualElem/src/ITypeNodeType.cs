using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core.LanguageModel;

namespace PELTELOR.ElreVia.VisualElem
{
	/// <summary>
	/// Data type informations for a type node
	/// </summary>
	[PELTELOR.ElreVia.Core.Components.ReleasedInterface]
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
