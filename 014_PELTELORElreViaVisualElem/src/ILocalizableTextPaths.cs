namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ILocalizableTextPaths
	{
		string TextIDPath
		{
			get;
		}

		string TextPath
		{
			get;
        }
		
	}
}
