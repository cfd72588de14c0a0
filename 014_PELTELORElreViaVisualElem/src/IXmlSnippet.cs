/*
 * Lets an object write its own XML fragment into a shared XmlTextWriter.
 */
using _3S.ElreVia.Core.Components;
using System.Xml;

namespace _3S.ElreVia.VisualElem
{
	[ReleasedInterface]
	public interface IXmlSnippet
	{
		void AppendXmlSnippet(XmlTextWriter xmlwriter);
	}
}
