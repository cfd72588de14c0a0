/*
 * Declares a project compare diff node that can act as a list member and exposes the input action
 * it holds as a read-only property.
 */
namespace _3S.ElreVia.VisualElem
{
	using _3S.ElreVia;
	using _3S.ElreVia.Core;
	using _3S.ElreVia.Core.Objects;
	using _3S.ElreVia.Core.Views;
	using _3S.ElreVia.ProjectCompare;
	using _3S.ElreVia.VisualPaintCommands;

	/// <summary>
	/// Gives interface to access Diff nodes for InputActions 
	/// </summary>
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute]
	public interface IInputActionDiffGenericNode : _3S.ElreVia.ProjectCompare.IDiffGenericListMemberNode, _3S.ElreVia.ProjectCompare.IDiffGenericNode
	{
		IInputAction InputAction 
		{
			get;
		}
	}
}
