using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Defines the min/max value as variable or constant.
	/// </summary>
	[ReleasedEnum]
	[TypeGuid("{FA9B754E-C9FC-41c3-8AF4-AEED962A49E7}")]
	[StorageVersion("3.5.2.0")]
	public enum EXYVariableAttrib
	{
		[ReleasedEnumMember]
		VARATTRIB_CONSTANT = 0,
		[ReleasedEnumMember]
		VARATTRIB_VARIABLE = 1
	}
}
