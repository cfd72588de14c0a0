using System;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Interface for the member of a visu element specifying the
	/// variable type which will be displayed including all possible values
	/// containing included libraries
	/// </summary>
	[ReleasedInterfaceAttribute]
	public interface ISubElementType
	{
		/// <summary>
		/// Name of the enum member
		/// </summary>
		string EnumMemberName
		{ get;}

		/// <summary>
		/// Enum member names separated by semicolons
		/// </summary>
		string EnumValue
		{ get;}
	}
}
