using System;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
	/// <summary>
	/// Interface to gather the language model's guid prior to the export
	/// </summary>
	[ReleasedInterface]
	public interface IVisualizationLanguageModelGuidInfo
	{
		Guid VisuInputsFBGuid{ get; }
		void Update();
	}
}
