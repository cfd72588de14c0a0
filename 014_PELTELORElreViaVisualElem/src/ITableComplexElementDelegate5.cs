using System;
using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core;
using PELTELOR.ElreVia.TraceObject;


namespace PELTELOR.ElreVia.VisualElem 
{
	/// <summary>
	/// Delegate interface for the visu element 'TableComplex', eg. TableComplexGridElem
	/// * All methods of ITableComplexElementDelegate4
	/// * FirstRowIndexExpression
	/// * VisibleRowCountExpression
	/// * MaxVisibleRowCount
	/// * TotalRowCountExpression
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITableComplexElementDelegate5 : ITableComplexElementDelegate4
	{
		string FirstRowIndexExpression
		{ get;}

		string VisibleRowCountExpression
		{ get; }

		int MaxVisibleRowCount
		{ get; }

		string TotalRowCountExpression
		{ get; }
	}
}
