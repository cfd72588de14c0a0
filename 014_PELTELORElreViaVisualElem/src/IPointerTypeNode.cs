namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// A pointer type node.
	/// </summary>
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IPointerTypeNode : ITypeNode, System.Collections.IEnumerable
	{
		/// <summary>
		/// True if the pointer points to an animation.
		/// </summary>
		bool IsPointerToAnimation
		{
			get;
		}
	}
}
