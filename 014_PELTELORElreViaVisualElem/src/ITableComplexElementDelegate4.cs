using System;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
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
