/*
 * Bridges the environment's paste progress event to a contract callback, looking the pasted node
 * up again and wrapping it and its parent in PSNode.
 */
using System;
using _3S.ElreVia.Core.Objects;
using Zallevia.ElreVia.Contract;

namespace Zallevia.FunctionTool.ElreViaService
{
    public class CdsPasteEventHandlerWrapper
    {
        private readonly Action<ICdsPSPasteEventArgs> _pasteProgressAction;
        private readonly IProjectStructure _pS;

        public CdsPasteEventHandlerWrapper(Action<ICdsPSPasteEventArgs> pasteProgressAction,
            IProjectStructure projectStructure)
        {
            _pasteProgressAction = pasteProgressAction;
            _pS = projectStructure;
        }

        public EventHandler<PSPasteEventArgs> Handler => OnProgress;

        private void OnProgress(object sender, PSPasteEventArgs args)
        {
            // The lookup uses the structure given at construction; when the GUID is not found
            // there, Node is null in the forwarded args.
            var node = _pS.FindNode(args.ObjectGuid, true);
            var wrapperNode = node != null ? new PSNode(node) : null;
            var wrapperParentNode = args.ParentNode != null ? new PSNode(args.ParentNode) : null;

            _pasteProgressAction.Invoke(new CdsPSPasteEventArgs(
                args.Name, args.ObjectGuid, wrapperNode, wrapperParentNode, args.Exception?.Message));
        }
    }
}
