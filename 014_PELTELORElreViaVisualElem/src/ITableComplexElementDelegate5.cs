using System;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core;
using _3S.ElreVia.TraceObject;


namespace _3S.ElreVia.VisualElem 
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
