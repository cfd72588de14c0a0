using _3S.ElreVia.OnlineExpressionInterpreter;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Delegate interface for the visu element 'TableComplex', eg. TableComplexGridElem
	/// Interface is used to make decisions external the presentation library
	/// </summary>
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute]
	public interface ITableComplexElementDelegate
	{
		/// <summary>
		/// The initialize method will fill all fields of the delegate object and must be called before any other method.
		/// </summary>
		/// <param name="visualElem">Visualization element of the 'TableComplex'. With this element,
		/// visualization specific properties (like project etc.) can be determined.</param>
		void Initialize(IVisualElem visualElem);

		/// <summary>
		/// Returns the number of columns.
		/// </summary>
		int GetColumnCount();

		/// <summary>
		/// Returns the number of visible/displayed rows.
		/// </summary>
		int GetVisibleRowCount();

		/// <summary>
		/// Returns a new template structured node
		/// which has the same identifier (eg. _3S.ElreVia.Vis.TableComplexGrid.Refresh) as tnColumn
		/// and is from the same library version (real local used identifier eg. _3S.ElreVia.Vis.1.ElreVia_V3.KeyRect).
		/// </summary>
		/// <param name="columnNode">One of 'GetColumnCount" child nodes of node-tree.</param>
		IStructuredTypeNode GetTemplateNode(ITypeNode columnNode);

		/// <summary>
		/// Initializes and returns the CRC-id of the string referenced by stPath.
		///  * Calls tnTemplate.UpdateCRCIdNumberWithPrefix with prefix "Display1.";
		///  * Current representation: Display1.Display1.1.1.visu_layout_page._1. 
		/// </summary>
		/// <param name="stPath">Path which represents the node, eg. "Display1.FirstLevel".
		/// This path corresponds to the node path representation that is available over , eg. the member 'Refresh' should
		/// get the path representation of "_3S.ElreVia.Vis.TableComplexGrid.Refresh".CRCIDNumber.</param>
		/// <returns>CRCIDNumber of the string referenced by stPath.</returns>
		long CalculateCRCId( string stPath);

		int GetNextSelectedColumnIndex(int iCurSelectedColumnIndex);

		/// <summary>
		/// Gets a column related member value.
		/// Used for: GetColumnMemberValue
		///           GetMinWidthColumn
		///           GetMaxWidthColumn
		///           GetResizableColumn
		///           GetContentModeFixedColumn
		/// </summary>
		int GetVisualElemMemberIntValue(string sMember, int iDefaultValue);

		/// <summary>
		/// Check if a token is contained in a string
		/// Backward compatibility (eg. for Version V3.4.4)
		/// </summary>
		/// <param name="stOrg">The string in which to search for</param>
		/// <param name="stToken">The string to search for</param>
		/// <returns>true: token is contained; false: token is not contained</returns>
		bool ContainsTokenInString(string stOrg, string stToken);

		/// <summary>
		/// Replace a token in a string with a replacement
		/// Backward compatibility (eg. for Version V3.4.4)
		/// </summary>
		/// <param name="stOrg">The string in which replacement should take place</param>
		/// <param name="stToReplace">The token to be replaced</param>
		/// <param name="stReplacement">The string to replace with</param>
		/// <returns>The new string</returns>
		string ReplaceTokenInString(string stOrg, string stToReplace, string stReplacement);

	}

}
