using System;

namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface INamedStyleFont : INamedStyleObject
	{
		Object FontColor {get;}
	}

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface INamedStyleFont2 : INamedStyleFont, INamedStyleObject
	{
		void SetFontColor(Object objColor);
	}
}
