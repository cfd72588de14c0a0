/*
 * Describes one paste progress step: the pasted object's name and GUID, its wrapped node and
 * parent node, each possibly null, and the message of the exception raised for this object, or
 * null when there was none.
 */
using System;
using Zallevia.ElreVia.Contract;

namespace Zallevia.FunctionTool.ElreViaService
{
    public class CdsPSPasteEventArgs : ICdsPSPasteEventArgs
    {
        public CdsPSPasteEventArgs(string name, Guid objectGuid, ICdsPSNode node, ICdsPSNode parentNode, string exceptionMessage)
        {
            Name = name;
            ObjectGuid = objectGuid;
            Node = node;
            ParentNode = parentNode;
            ExceptionMessage = exceptionMessage;
        }

        public string ExceptionMessage { get; }
        public string Name { get; }
        public Guid ObjectGuid { get; }
        public ICdsPSNode Node { get; }
        public ICdsPSNode ParentNode { get; }
    }
}
