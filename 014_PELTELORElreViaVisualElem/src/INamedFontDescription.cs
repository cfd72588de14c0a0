namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface INamedFontDescription : IFontDescription
	{
		// A string identifying the font (e.g. a GUID) 
		string Identifier
		{
			get;
		}



		string LocalizedName
		{
			get;
		}
	}
}
