using System;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Summary description for INameGuidObject.
	/// </summary>
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface INameGuidObject
	{
		string Name
		{
			get;
			set;
		}


		Guid Guid
		{
			get;
			set;
		}

	}
}
