using System;
using PELTELOR.ElreVia.Core;
using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.VisualElem
{
	/// <summary>
	/// Delegate interface for the visu element 'TableComplex', eg. TableComplexGridElem
	/// * All methods of ITableComplexElementDelegate
	/// * All methods of ITableComplexElementDelegate2
	/// * All methods of ITableComplexElementDelegate3
	/// * GetVariableDeclarationInfo
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITableComplexElementDelegate4 : ITableComplexElementDelegate3
	{
		string GetVariableDeclarationInfo(string sVariable, int iProjectHandleVisualization, Guid gdVisualization, Guid gdApplication, Guid gdLanguageModelContext);
	}
}
