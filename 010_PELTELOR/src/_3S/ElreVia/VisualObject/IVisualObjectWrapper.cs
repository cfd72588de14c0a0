using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;
using Environment = System.Environment;

namespace _3S.ElreVia.VisualObject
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
