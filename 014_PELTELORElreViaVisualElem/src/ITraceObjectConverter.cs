using System;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.TraceObject;

namespace _3S.ElreVia.VisualElem
{
    /// <summary>
    /// Converts trace objects to trace packets
    /// </summary>
    [ReleasedInterfaceAttribute]
    public interface ITraceObjectConverter
    {
        ITraceMgrPacket Convert(ITraceObject6 traceObject);
    }
}
