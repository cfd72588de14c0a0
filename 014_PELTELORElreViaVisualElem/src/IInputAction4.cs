/*
 * Exposes ST code snippets and lets a snippet value be set by its byte tag.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputAction4
	{
		System.Collections.Generic.IEnumerable<IInputCodeSnippet> STSnippets
		{
			get;
		}
		bool SetSnippetValue(string stSnippet, byte btTag);
	}
}
