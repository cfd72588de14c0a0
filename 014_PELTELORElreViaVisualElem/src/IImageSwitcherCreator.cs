namespace PELTELOR.ElreVia.VisualElem
{
	using PELTELOR.ElreVia.Core.Objects;

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IImageSwitcherCreator : IBooleanElementCreator, ISimpleRectangularElementCreator, IScalingElementCreator, ISwitchElementCreator, IVisualElemCreator
	{
		string BitmapIDOn
		{
			get;
			set;
		}

		string BitmapIDOff
		{
			get;
			set;
		}

		string BitmapIDPushed
		{
			get;
			set;
		}
	}
}
