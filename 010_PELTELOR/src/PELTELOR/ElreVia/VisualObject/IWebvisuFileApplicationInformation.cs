using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core.Objects;

namespace PELTELOR.ElreVia.VisualObject {
	[ReleasedInterface]
	public interface IWebvisuFileApplicationInformation {
		IWebvisuFile GetWebvisuFile(string fileName);
		IWebvisuFile GetWebvisuMainHtmFile(IWebvisuMainHtmArguments args);
	}
}
