/*
 * Adds a member-list lookup to the visual element contract, driven by arguments the caller
 * supplies.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.VisualPaintCommands;

namespace _3S.ElreVia.VisualElem
{
	// VisualElem deeper interface that supports the GetMemberList() mechanism.
	[ReleasedInterfaceAttribute]
	public interface IVisualElem10 : IVisualElem9
	{
		/// <summary>
		/// Both arguments are typed as object, so the compiler does not check what callers pass.
		/// </summary>
		IVisualElemMemberList GetMemberList(object createArguments, object visualObject);
	}
}
