/*
 * Creates an input action creator from a type name string.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputActionCreatorFactory
	{
		IInputActionCreator CreateInstance(string stInputActionTypeName); 
	}
}
