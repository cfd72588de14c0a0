/*
 * Immutable record of one paste conflict: the GUID of the node already present, the clashing name,
 * and the GUIDs of the pasted object and its intended parent. The parent GUID is Guid.Empty when
 * the wrapper finds no new parent node.
 */
using System;
using Zallevia.ElreVia.Contract;

namespace Zallevia.FunctionTool.ElreViaService
{
    public class CdsPSPasteConflict : ICdsPSPasteConflict
    {
        public CdsPSPasteConflict(Guid existingNodeGuid, string conflictingName,
            Guid newObjectGuid, Guid newParentObjectGuid)
        {
            ExistingNodeGuid = existingNodeGuid;
            ConflictingName = conflictingName;
            NewObjectGuid = newObjectGuid;
            NewParentObjectGuid = newParentObjectGuid;
        }

        public Guid ExistingNodeGuid { get; }
        public string ConflictingName { get; }
        public Guid NewObjectGuid { get; }
        public Guid NewParentObjectGuid { get;}
    }
}
