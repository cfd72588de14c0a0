using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.NavigatorControl;
using Zallevia.ElreVia.Contract.View;

namespace Zallevia.FunctionTool.ElreViaService.View
{
    /// <summary>
    /// A suite workspace: its views, the object it is rooted at and the suite views that show its content, navigator and toolbar.
    /// </summary>
    public class Workspace : ViewManager, IWorkspace
    {
        public Workspace(Guid instanceGuid)
            : base(instanceGuid)
        {
        }

        public Guid RootObjectGuid { get; set; }

        public Guid ContentViewGuid { get; } = Guid.NewGuid();

        public Guid NavigatorViewGuid { get; } = Guid.NewGuid();

        public Guid ToolbarViewGuid { get; } = Guid.NewGuid();

        /// <summary>
        /// The objects selected in the active navigator, else the object of the editor in front, else the root object.
        /// </summary>
        public IEnumerable<Guid> SelectedObjects
        {
            get
            {
                if (ActiveView?.InnerView is INavigatorControl3 navigator)
                {
                    return navigator.SelectedSVNodes.Select(n => n.ObjectGuid);
                }
                if (EditorViewInFront != null)
                {
                    return new[] { EditorViewInFront.Editor.ObjectGuid };
                }
                return RootObjectGuid == Guid.Empty ? Enumerable.Empty<Guid>() : new[] { RootObjectGuid };
            }
        }

        public string GetTypeDisplayName(IPSNode psNode)
        {
            return ElreVia.Singleton.ProjectManager.ProjectStructure.GetTypeDisplayName(psNode);
        }

        public void NextEditor()
        {
            BringEditorToFront(1);
        }

        public void PreviousEditor()
        {
            BringEditorToFront(-1);
        }

        private void BringEditorToFront(int step)
        {
            var editors = Views.OfType<CdsEditorView>().ToList();
            if (editors.Count == 0)
            {
                return;
            }

            var index = editors.IndexOf(EditorViewInFront);
            var next = editors[((index + step) % editors.Count + editors.Count) % editors.Count];
            ActiveView = next;
            next.Control?.Focus();
        }
    }
}
