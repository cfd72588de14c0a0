namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputActionTypeDefault
	{
		bool ActionTypeIsDefault
		{
			get;
		}
	}
}
