namespace _3S.ElreVia.VisualElem
{
	public enum FontStyleFlags
	{
	}
}
