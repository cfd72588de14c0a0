using System;
using _3S.ElreVia.Core.Components;


namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Delegate interface for the visu element 'TableComplex', eg. TableComplexGridElem
	/// * All methods of ITableComplexElementDelegate
	/// * All methods of ITableComplexElementDelegate2
	/// * IsGEV3_4_4_0
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITableComplexElementDelegate3 :  ITableComplexElementDelegate2
	{
		/// <summary>
		/// Tests if version of used local lib version is V3.4.4.0 or greater.
		/// </summary>
		/// <returns>true: Version is V3.4.4.0 or greater.; false: Version is less than V3.4.4.0.</returns>
		bool IsGEV3_4_4_0();
	}
}
