using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// sets new crc-id-numbers for node tree of elements.
	/// Avoids singleton pattern. 
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITypeNode2
	{
		/// <summary>
		/// Sets the new CRC-id-numbers for the node tree.
		/// </summary>
		void UpdateCRCIdNumber();
	}
}
