namespace PELTELOR.ElreVia.VisualElem
{
	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IFontSizeObject
	{
		string Expression
		{
			get;
			set;
		}


		string Unit
		{
			get;
			set;
		}


  	}

}
