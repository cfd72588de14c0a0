namespace _3S.ElreVia.VisualElem
{
	using System.Collections.Generic;
	using _3S.ElreVia.ProjectCompare;

	/// <summary>
	/// Provides an interface which one InputActionFactory should implement, if it wants to provide its own DiffGeneric Nodes
	/// </summary>
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute]
	public interface IInputActionFactoryProvidingDiffGeneric : _3S.ElreVia.VisualElem.IInputActionFactory
	{
		IEnumerable<IDiffGenericNode> ProvideDiffNodes(IDiffGenericContentProviderBase provider, IDiffGenericSnippetContext ctx, IInputAction action);
	}	
}
