namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputActionSupportsGetContentString
	{
		string GetContentString(ref long nPosition, ref int nLength, bool bWord);
	}
}
