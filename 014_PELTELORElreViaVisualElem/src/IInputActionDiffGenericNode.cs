namespace PELTELOR.ElreVia.VisualElem
{
	using PELTELOR.ElreVia;
	using PELTELOR.ElreVia.Core;
	using PELTELOR.ElreVia.Core.Control;
	using PELTELOR.ElreVia.Core.Objects;
	using PELTELOR.ElreVia.Core.Platform;
	using PELTELOR.ElreVia.Core.Text;
	using PELTELOR.ElreVia.Core.Utilities;
	using PELTELOR.ElreVia.Core.Views;
	using PELTELOR.ElreVia.ProjectCompare;
	using PELTELOR.ElreVia.VisualPaintCommands;

	/// <summary>
	/// Gives interface to access Diff nodes for InputActions 
	/// </summary>
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute]
	public interface IInputActionDiffGenericNode : PELTELOR.ElreVia.ProjectCompare.IDiffGenericListMemberNode, PELTELOR.ElreVia.ProjectCompare.IDiffGenericNode
	{
		IInputAction InputAction 
		{
			get;
		}
	}
}
