/*
 * Declares a provider with calls to assure web visualization information exists for an application
 * GUID and to get that information.
 */
using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.VisualObject {
	[ReleasedInterface]
	public interface IWebvisuFileProvider {
		void AssureInformationAvailable(Guid application);
		IWebvisuFileApplicationInformation GetInformation(Guid application);
	}
}
