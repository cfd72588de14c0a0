using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// CID_CO_ntt_node
	/// Enhancement of ntt_node, which allows to use lib-id, display-text-id and is-localizable
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITypeNode3
	{
		string LibraryId 
		{ get; }

		/// <summary>
		/// Text id  - always occupied with 'Visu.String#' + itoa(hash(as-cannonical(uri))) (not a hash value, but a CRC-ID-number).
		/// Used for translation
		/// </summary>
		string DisplayTextId
		{ get; }
		/// <summary>
		/// Localizable - used for libraries, eg. c3s - not localizable; 
		/// why text is decided by the display-text-id (1..6 - language IDs).
		/// </summary>
		bool IsLocalizable
		{ get; }

		/// <summary>
		/// Methods is called by visu control, when property dialog is created under version ElreVia_V3.
		/// Prefix is of the order of element index, eg. '5'.
		/// </summary>
		/// <param name="stPrefix">Prefix is of the order of element index, eg. '5'.</param>
		void UpdateCRCIdNumberWithPrefix(string stPrefix);
	}
}
