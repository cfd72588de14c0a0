using System;
using System.Linq;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Views;
using Zallevia.ElreVia.Contract.View;

namespace Zallevia.FunctionTool.ElreViaService.View
{
    /// <summary>
    /// Hosts an IDE editor view in a suite workspace.
    /// </summary>
    public class CdsEditorView : CdsView, ICdsEditorView
    {
        public CdsEditorView(IEditorView innerView, Guid factoryGuid, string instanceData)
            : base(innerView, factoryGuid, instanceData)
        {
        }

        public IEditor Editor => ((IEditorView)InnerView).Editor;

        /// <summary>Closes the view through the frame, which saves and closes its editor.</summary>
        public void Close()
        {
            Close(false);
        }

        /// <summary>Closes the view; when silent, only this outer view goes and the inner one stays with the IDE.</summary>
        public void Close(bool silent)
        {
            if (!silent)
            {
                ElreVia.Singleton.Frame.CloseView(InnerView);
                return;
            }

            foreach (var workspace in ElreVia.Singleton.WorkspaceManager.Workspaces)
            {
                if (workspace.Views.Contains(this))
                {
                    workspace.RemoveView(this);
                }
            }
        }
    }
}
