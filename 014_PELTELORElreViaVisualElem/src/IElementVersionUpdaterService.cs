/*
 * Declares a service that takes an old and a new profile version and returns a boolean decision.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IElementVersionUpdaterService 
	{

		bool IsToUpdate(System.Version oldVisuProfileVersion, System.Version newVisuProfileVersion);
	}

}
