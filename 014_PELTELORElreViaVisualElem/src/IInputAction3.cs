/*
 * Appends configuration XML for an element through the given generator and writer, and returns a
 * collection of strings.
 */
namespace _3S.ElreVia.VisualElem
{
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputAction3 
	{
		System.Collections.Generic.ICollection<string> AppendConfigurationXmlSnippet(IVisualElem visualElem, IWebVisualizationXmlGenerator xmlGenerator, System.Xml.XmlTextWriter xmlwriter);
		
	}
}
