using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;
using Environment = System.Environment;

namespace _3S.ElreVia.VisualObject
{
	/// <summary>
	/// Provides search methods needed to handle target files
	/// </summary>
    [ReleasedInterface]
    public interface IVisualObjectSearchAlgorithms
	{
	    [Obsolete("This Method is obsolete; use IVisualObjectSearchAlgorithms2.FindVisualization instead")]
        bool FindVisualization(string stPath, out int iProjectHandle, out Guid gdObject);        

        [Obsolete("This Method is obsolete; use IVisualObjectSearchAlgorithms2.GetVisualizationPathWithContext instead")]
        string GetVisualizationPath(int iProjectHandle, Guid gdVisualization);
	    
        [Obsolete("This Method is obsolete; use IVisualObjectSearchAlgorithms2.GetVisualizationPathWithContext instead")]
        string GetVisualizationPath(int iProjectHandle, Guid gdVisualization, int iProjectHandleApp, Guid gdApp);
       
        string GetLibraryDisplayName(int iProjectHandle);
    }

    /// <summary>
    /// Allows to search for visualizations using an "application context".    
    /// Use this interface on the same object as IVisualObjectSearchAlgorithms 
    /// (cast using as operator) to get access to this new method.
    /// </summary>
    [ReleasedInterface]
    public interface IVisualObjectSearchAlgorithms2 : IVisualObjectSearchAlgorithms        
    {
        bool FindVisualization(string stPath, int iSearchingProjectHandle, Guid gdSearchingApplication, out int iProjectHandle, out Guid gdObject);
        bool FindVisualization(string stPath, int iSearchingProjectHandle, out int iProjectHandle, out Guid gdObject);

        string GetVisualizationPathWithContext(int iProjectHandle, Guid gdVisualization, int iProjectHandleApp, Guid gdApp);
    }

    /// <summary>
    /// Allows to search for objects using an "application context".    
    /// Use this interface on the same object as IVisualObjectSearchAlgorithms 
    /// (cast using as operator) to get access to this new method.
    /// </summary>
    [ReleasedInterface]
    public interface IVisualObjectSearchAlgorithms3 : IVisualObjectSearchAlgorithms2, IVisualObjectSearchAlgorithms
    {        
        string GetObjectPathWithContext(int iProjectHandle, Guid gdObject, int iProjectHandleApp, Guid gdApp);
    }
}
