namespace PELTELOR.ElreVia.VisualElem
{

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputActionCreator
	{
		IInputAction CreateInputAction();
	}
}
