/*
 * Declares a reference to visualization clients, giving its resulting name for a project handle,
 * its client object GUIDs, and redeclared equality and hashing.
 */
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Components;
using System;
using _3S.ElreVia.Core.Device;

namespace _3S.ElreVia.VisualObject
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
