/*
 * Extends a target font description with its character sets and two flags for showing character
 * sets and effects.
 */
using System.Collections.Generic;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
	[ReleasedInterface]
	public interface IVisualTargetFont3 : IVisualTargetFont2
	{
		IEnumerable<ICharacterSet> CharacterSets { get; }
		bool ShowCharacterSets { get; }
		bool ShowEffects { get; }
	}
}
