namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputActionCreatorFactory
	{
		IInputActionCreator CreateInstance(string stInputActionTypeName); 
	}
}
