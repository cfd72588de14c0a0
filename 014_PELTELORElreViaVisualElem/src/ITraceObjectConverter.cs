using System;
using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.TraceObject;

namespace PELTELOR.ElreVia.VisualElem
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
