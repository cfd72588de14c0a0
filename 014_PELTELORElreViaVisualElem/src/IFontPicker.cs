namespace _3S.ElreVia.VisualElem
{
	// interface for controls that allow the selection of a font
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IFontPicker
	{
		// the initialization must not be part of the constructor, because they anyway get constructed through the CreateControl() method which
		// takes zero arguments
		void Initialize(System.Collections.Generic.IEnumerable<INamedFontDescription> availableFonts);
		
			
		IFontDescription ExplicitFontSelection 
		{
			get;
			set;
		}
		
		INamedFontDescription NamedFontSelection
		{
			get;
			set;
		}

		event  System.EventHandler SelectedFontChanged;
	}
}
