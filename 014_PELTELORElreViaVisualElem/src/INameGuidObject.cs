using System;

namespace PELTELOR.ElreVia.VisualElem
{
	/// <summary>
	/// Summary description for INameGuidObject.
	/// </summary>
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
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
