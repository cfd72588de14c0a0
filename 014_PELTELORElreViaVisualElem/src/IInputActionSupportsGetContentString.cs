/*
 * Returns content text; the position and length are passed by reference, so the implementer can
 * update them.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputActionSupportsGetContentString
	{
		string GetContentString(ref long nPosition, ref int nLength, bool bWord);
	}
}
