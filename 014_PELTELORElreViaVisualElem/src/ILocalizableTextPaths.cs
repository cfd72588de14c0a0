/*
 * Exposes two read-only path strings, one for text IDs and one for texts.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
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
