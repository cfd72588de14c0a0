/*
 * Extends input actions with selecting a long position, getting text for a position, and reading
 * content where the position and length are passed by reference.
 */
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Summary description for ISelectableInputAction.
	/// </summary>
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ISelectableInputAction: IInputAction, IGenericObject
	{
		void Select(long lPosition);
		string GetPositionText(long nPosition);
		string GetContentString(ref long nPosition, ref int nLength, bool bWord);
	}
}
