namespace PELTELOR.ElreVia.VisualElem
{
	using System.Collections.Generic;
	using PELTELOR.ElreVia.ProjectCompare;

	/// <summary>
	/// Provides an interface which one InputActionFactory should implement, if it wants to provide its own DiffGeneric Nodes
	/// </summary>
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute]
	public interface IInputActionFactoryProvidingDiffGeneric : PELTELOR.ElreVia.VisualElem.IInputActionFactory
	{
		IEnumerable<IDiffGenericNode> ProvideDiffNodes(IDiffGenericContentProviderBase provider, IDiffGenericSnippetContext ctx, IInputAction action);
	}	
}
