namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IElementVersionUpdaterService 
	{

		bool IsToUpdate(System.Version oldVisuProfileVersion, System.Version newVisuProfileVersion);
	}

}
