using PELTELOR.ElreVia.Core;
using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core.LanguageModel;
using PELTELOR.ElreVia.Core.Objects;
using PELTELOR.ElreVia.VisualPaintCommands;

namespace PELTELOR.ElreVia.VisualElem
{
	// VisualElem deeper interface that supports the GetMemberList() mechanism.
	[ReleasedInterfaceAttribute]
	public interface IVisualElem10 : IVisualElem9
	{
		IVisualElemMemberList GetMemberList(object createArguments, object visualObject);
	}
}
