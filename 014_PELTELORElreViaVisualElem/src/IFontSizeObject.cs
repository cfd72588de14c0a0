/*
 * Declares a font size held as two settable strings, an expression and a unit.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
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
