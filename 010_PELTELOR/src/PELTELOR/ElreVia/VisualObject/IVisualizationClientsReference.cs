using PELTELOR.ElreVia.Core;
using PELTELOR.ElreVia.Core.Objects;
using PELTELOR.ElreVia.Core.Components;
using System;
using PELTELOR.ElreVia.Core.Device;

namespace PELTELOR.ElreVia.VisualObject
{
	[ReleasedInterface]
	public interface IVisualizationClientsReference : IGenericObject, IArchivable, ICloneable, IComparable {
		string GetResultingName (int nProjectHandle);
		Guid[] ClientObjectGuids {
			get;
		}
		int GetHashCode();
		bool Equals(object obj);
	}
}
