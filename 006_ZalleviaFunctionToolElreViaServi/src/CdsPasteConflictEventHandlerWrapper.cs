/*
 * Bridges the environment's paste-conflict event to a contract callback: Handler is attached to
 * the environment event, and each raise converts every conflict into a CdsPSPasteConflict and
 * invokes the callback once with all of them.
 */
using System;
using System.Collections.Generic;
using _3S.ElreVia.Core.Objects;
using Zallevia.ElreVia.Contract;

namespace Zallevia.FunctionTool.ElreViaService
{
    public class CdsPasteConflictEventHandlerWrapper
    {
        private readonly Action<ICdsPSPasteConflictEventArgs> _pasteConflictAction;
        private readonly IProjectStructure _pS;

        public CdsPasteConflictEventHandlerWrapper(Action<ICdsPSPasteConflictEventArgs> pasteConflictAction,
            IProjectStructure projectStructure)
        {
            _pasteConflictAction = pasteConflictAction;
            _pS = projectStructure;
        }

        /// <summary>
        /// Each read creates a new delegate, but delegates with the same target and method compare
        /// equal, so one read can attach and another can detach.
        /// </summary>
        public EventHandler<PSPasteConflictEventArgs> Handler => OnConflict;

        private void OnConflict(object sender, PSPasteConflictEventArgs args)
        {
            var conflicts = new List<ICdsPSPasteConflict>();
            foreach (var conflict in args.Conflicts)
            {
                // A conflict without a new parent node is reported with Guid.Empty as its parent
                // GUID.
                var newParentObjectGuid = conflict.NewParentNode?.ObjectGuid ?? Guid.Empty;
                conflicts.Add(new CdsPSPasteConflict(
                    conflict.ExistingNode.ObjectGuid,
                    conflict.Name,
                    conflict.NewObjectGuid,
                    newParentObjectGuid));
            }
            _pasteConflictAction.Invoke(new CdsPSPasteConflictEventArgs(conflicts.ToArray()));
        }
    }
}
