/*
 * Carries all conflicts of one paste notification; the array reference is stored as passed, so
 * later changes to that array show through.
 */
using Zallevia.ElreVia.Contract;

namespace Zallevia.FunctionTool.ElreViaService
{
    public class CdsPSPasteConflictEventArgs : ICdsPSPasteConflictEventArgs
    {
        public CdsPSPasteConflictEventArgs(ICdsPSPasteConflict[] conflicts)
        {
            Conflicts = conflicts;
        }

        public ICdsPSPasteConflict[] Conflicts { get; }
    }
}
