using PELTELOR.ElreVia.Core;
using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.VisualObject {
	[ReleasedInterface]
	public interface IWebvisuFile {
		string FileName {
			get;
		}
		object GetContent();
	}
}
