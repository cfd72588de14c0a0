/*
 * Exposes the ST code snippet objects that an input action uses.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputActionUsesCodeLiteral
	{
		System.Collections.Generic.IEnumerable<IInputCodeSnippet> STCodeObjects
		{ 
			get; 
		}

	}
}
