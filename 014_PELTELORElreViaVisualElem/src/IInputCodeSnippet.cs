namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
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
