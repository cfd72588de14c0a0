using PELTELOR.ElreVia.Core.Components;
using System.Xml;

namespace PELTELOR.ElreVia.VisualElem
{
	[ReleasedInterface]
	public interface IXmlSnippet
	{
		void AppendXmlSnippet(XmlTextWriter xmlwriter);
	}
}
