/*
 * Extends the trace packet contract with a method that creates a default packet instance.
 */
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
	[ReleasedInterfaceAttribute]
	public interface ITraceMgrPacket3 : ITraceMgrPacket2
	{
		ITraceMgrPacket CreateDefaultInstance();
	}
}
