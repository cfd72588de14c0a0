using System;
using PELTELOR.ElreVia.Core;
using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core.Objects;

namespace PELTELOR.ElreVia.VisualObject {
	[ReleasedInterface]
	public interface IWebvisuFileProvider {
		void AssureInformationAvailable(Guid application);
		IWebvisuFileApplicationInformation GetInformation(Guid application);
	}
}
