using PELTELOR.ElreVia.Core;
using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core.Objects;

namespace PELTELOR.ElreVia.VisualObject {
	[ReleasedInterface]
	public interface IWebvisuMainHtmArguments {
		string FileName {
			get;
		}
		bool ScaleToDisplay {
			get;
		}
		int Width {
			get;
		}
		int Height {
			get;
		}
	}
}
