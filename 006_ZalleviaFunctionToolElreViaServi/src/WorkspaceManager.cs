using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.Core.Views;
using Zallevia.ElreVia.Contract;
using Zallevia.ElreVia.Contract.View;
using Zallevia.FunctionTool.ElreViaService.View;

namespace Zallevia.FunctionTool.ElreViaService
{
    /// <summary>
    /// Keeps the suite's workspaces that show IDE views, and which of them is active.
    /// </summary>
    public class WorkspaceManager : IWorkspaceManager
    {
        private readonly List<Workspace> _workspaces = new List<Workspace>();

        /// <summary>Raised with the instance of a workspace after it is destroyed.</summary>
        public event EventHandler<Guid> WorkspaceDestroyed;

        /// <summary>Raised with the object whose type display name changed.</summary>
        public event EventHandler<Guid> TypeDisplayNameChanged;

        public IEnumerable<Workspace> Workspaces => _workspaces;

        /// <summary>The workspace the user works in; null while the IDE's own main form is active.</summary>
        public Workspace ActiveWorkspace { get; set; }

        public Workspace GetWorkspace(Guid instanceGuid)
        {
            return _workspaces.FirstOrDefault(w => w.InstanceGuid == instanceGuid);
        }

        public IWorkspace CreateWorkspace(Guid instanceGuid)
        {
            var workspace = GetWorkspace(instanceGuid);
            if (workspace == null)
            {
                workspace = new Workspace(instanceGuid == Guid.Empty ? Guid.NewGuid() : instanceGuid);
                _workspaces.Add(workspace);
            }
            return workspace;
        }

        public void ActivateWorkspace(Guid instanceGuid)
        {
            ActiveWorkspace = GetWorkspace(instanceGuid);
        }

        public void DestroyWorkspace(Guid instanceGuid)
        {
            var workspace = GetWorkspace(instanceGuid);
            if (workspace == null)
            {
                return;
            }

            _workspaces.Remove(workspace);
            if (ActiveWorkspace == workspace)
            {
                ActiveWorkspace = null;
            }
            workspace.Dispose();
            WorkspaceDestroyed?.Invoke(this, instanceGuid);
        }

        /// <summary>Makes the workspace whose views hold the focus the active one.</summary>
        public void UpdateActiveWorkspace()
        {
            var focused = _workspaces.FirstOrDefault(w => w.Views.Any(v => v.Control != null && v.Control.ContainsFocus));
            if (focused != null)
            {
                ActiveWorkspace = focused;
            }
        }

        public IEnumerable<T> GetAllViews<T>() where T : CdsView
        {
            return _workspaces.SelectMany(w => w.Views.OfType<T>());
        }

        public T FindView<T>(IView innerView) where T : CdsView
        {
            return _workspaces.Select(w => w.FindView<T>(innerView)).FirstOrDefault(v => v != null);
        }

        /// <summary>Updates the caption of the workspace view that shows the given view; false when no workspace shows it.</summary>
        public bool UpdateCaption(IView innerView)
        {
            var view = FindView<CdsView>(innerView);
            view?.RaiseCaptionChanged();
            return view != null;
        }

        public void RaiseTypeDisplayNameChanged(Guid objectGuid)
        {
            TypeDisplayNameChanged?.Invoke(this, objectGuid);
        }
    }
}
