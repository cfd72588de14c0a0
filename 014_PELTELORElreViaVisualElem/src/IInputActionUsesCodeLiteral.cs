namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputActionUsesCodeLiteral
	{
		System.Collections.Generic.IEnumerable<IInputCodeSnippet> STCodeObjects
		{ 
			get; 
		}

	}
}
