using System;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// The declaration of one or more variables	
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface IVariableToDeclare
	{
		/// <summary>
		/// The type of the variables
		/// </summary>
		string Type
		{ get; set; }

		/// <summary>
		/// The count of placeholding variables
		/// </summary>
		int Count
		{ get; set; }

		/// <summary>
		/// Indicates if the type is an implicitly declared type
		/// </summary>
		bool Implicit
		{ get; set; }

		/// <summary>
		/// An array of unique names of variables. The count of array entries must be one or equal to Count
		/// </summary>
		string[] VariableNames
		{ get; set; }

        /// <summary>
        /// An array of initial values of variables.
        /// </summary>
        string[] InitialValues
        { get; }

		/// <summary>
		/// ArrayDeclaration for this variable
		/// </summary>
		IArrayDeclaration ArrayDeclaration
		{ get; set; }
	}
}
