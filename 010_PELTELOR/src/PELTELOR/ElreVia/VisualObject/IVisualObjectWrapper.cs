using System;
using PELTELOR.ElreVia.Core;
using PELTELOR.ElreVia.Core.Application;
using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core.Methods;
using PELTELOR.ElreVia.Core.Objects;
using PELTELOR.ElreVia.Core.Projects;
using PELTELOR.ElreVia.Core.Projects.Structure;
using Environment = System.Environment;

namespace PELTELOR.ElreVia.VisualObject
{			    		    		
	/// <summary>
	/// Handles a target file
	/// </summary>
    [ReleasedInterface]
	public interface IVisualObjectWrapper
	{
		/// <summary>
		/// Initialize a wrapper object with project handle, gd of target file and gd of the containing application		
		/// </summary>
		void Initialize(int iVisuContainingProjectHandle, Guid gdVisualObject, Guid gdVisuSearchApplication);

		
		/// <summary>
		/// Validates and returns the target file		
		/// </summary>
		IVisualObject VisualObject { get; }


		/// <summary>
		/// Gets the number of target visualization elements
		/// </summary>		
		int GetElementCount(IVisualObjectSearchAlgorithms2 visualObjectSearchAlgorithms2);
	}
}
