using System;
using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.VisualObject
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
