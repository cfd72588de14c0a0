/*
 * Holds a code string, a byte tag, and whether the code is a statement.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputCodeSnippet
	{
		string Code
		{
			get;
		}
		byte Tag
		{
			get;
		}
		bool IsStatement
		{
			get;
		}
	}
}
