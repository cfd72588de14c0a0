using System;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.OnlineExpressionInterpreter;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Delegate interface for the visu element 'TableComplex', eg. TableComplexGridElem
	/// Interface is used to make decisions external the presentation library
	/// This interface contains following newer methods:
	/// * IsTemplateSelected
	/// * CollectAssignments
	/// * ContainsTokenInString
	/// * GetResolvedIndexExpression
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ITableComplexElementDelegate2 : ITableComplexElementDelegate
	{
		/// <summary>
		/// Tests if template has already been selected by constructor-child.Index.
		/// </summary>
		/// <param name="iColIndex">Child index of protected ConstructorChildren collection.
		/// == Visible column index.</param>
		/// <returns>true: Column already selected; false: Column not allready selected.</returns>
		bool IsTemplateSelected(int iColIndex);

		void CollectAssignments(ITypeNode columnRootNode, int iColIndex, out object initializeAssignments, out object updateAssignments, object initParams, ITableComplexElementDelegate tableComplexElementDelegate);

		/// <summary>
		/// Check if a token is contained in a string
		/// Backward compatibility (for Version V3.4.5)
		/// </summary>
		/// <param name="stOrg">The string in which to search for</param>
		/// <param name="stToken">The string to search for</param>
		/// <returns>true: token is contained; false: token is not contained</returns>
		bool ContainsTokenInString(string stOrg, string stToken, object visualObject);

		string GetResolvedIndexExpression(IOnlineVarRefCreateArguments expression, string stCurrRowIndex, object visualObject);
		IOnlineVarRefCreateArguments GetResolvedIndexExpression(IOnlineVarRefCreateArguments expression, string stCurrRowIndex, IOnlineVarRefCreateArgumentsFactory onlineVarRefCreateArgumentsFactory, object visualObject, out bool bReplacementPerformed);
	}
}
