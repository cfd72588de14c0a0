using PELTELOR.ElreVia.Core.Objects;

namespace PELTELOR.ElreVia.VisualElem
{
	/// <summary>
	/// Summary description for ISelectableInputAction.
	/// </summary>
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ISelectableInputAction: IInputAction, IGenericObject
	{
		void Select(long lPosition);
		string GetPositionText(long nPosition);
		string GetContentString(ref long nPosition, ref int nLength, bool bWord);
	}
}
