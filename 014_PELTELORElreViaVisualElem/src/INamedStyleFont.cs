/*
 * Declares a named style font that exposes its color as a plain object, with a second version that
 * can set that color.
 */
using System;

namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface INamedStyleFont : INamedStyleObject
	{
		Object FontColor {get;}
	}

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface INamedStyleFont2 : INamedStyleFont, INamedStyleObject
	{
		void SetFontColor(Object objColor);
	}
}
