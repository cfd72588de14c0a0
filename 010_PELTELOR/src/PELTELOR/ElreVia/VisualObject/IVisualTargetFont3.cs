using System.Collections.Generic;
using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.VisualObject
{
	[ReleasedInterface]
	public interface IVisualTargetFont3 : IVisualTargetFont2
	{
		IEnumerable<ICharacterSet> CharacterSets { get; }
		bool ShowCharacterSets { get; }
		bool ShowEffects { get; }
	}
}
