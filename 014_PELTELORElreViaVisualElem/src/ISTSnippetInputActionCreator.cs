/*
 * An input action creator whose settable string holds an ST snippet.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]	
	public interface ISTSnippetInputActionCreator : IInputActionCreator
	{
		string STSnippet
		{
			set;
			get;
		}
	}
}
