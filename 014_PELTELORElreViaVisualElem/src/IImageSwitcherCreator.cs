/*
 * Declares a switch element creator holding three bitmap identifier strings, one each for the on,
 * off and pushed states.
 */
namespace _3S.ElreVia.VisualElem
{
	using _3S.ElreVia.Core.Objects;

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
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
