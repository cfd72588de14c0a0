/*
 * Maps WPF view activation to the active workspace. Both handlers queue their work through the
 * singleton's InvokeAsync at normal priority and do nothing when there is no workspace manager.
 * Activation makes active the first workspace whose content or toolbar view Guid appears among the
 * activated views, or none if no workspace matches. Deactivation clears the active workspace only
 * if one of its two views is in the list. RaiseViewsActivatedExternaly forwards a list of Guids to
 * subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using Zallevia.FunctionTool.ElreViaService;
using Zallevia.FunctionTool.ElreViaService.View;
using Zallevia.SuiteUI.WPF.Contract;

namespace Zallevia.FunctionTool.ElreViaWPF
{
    using ElreVia = Zallevia.FunctionTool.ElreViaService.ElreVia;

    public class ViewActivationService : IViewActivationService2
    {
        public void ViewsActivated(IEnumerable<Guid> views)
        {
            var elrevia = ElreVia.Singleton;
            elrevia.InvokeAsync(() =>
            {
                var wsmgr = elrevia.WorkspaceManager;
                if (wsmgr != null)
                {
                    // The views sequence is enumerated here, inside the queued callback, not when
                    // ViewsActivated is called. The set also makes each lookup during the
                    // workspace scan cheap.
                    var activatedViews = views.ToHashSet();
                    var ws = wsmgr.Workspaces.FirstOrDefault(ws =>
                        activatedViews.Contains(ws.ContentViewGuid) || 
                        activatedViews.Contains(ws.ToolbarViewGuid));
                    wsmgr.ActiveWorkspace = ws;
                }
            }, DispatcherPriority.Normal, CancellationToken.None);
        }

        public void ViewsDeactivated(Guid[] views)
        {
            var elrevia = ElreVia.Singleton;
            elrevia.InvokeAsync(() =>
            {
                var wsmgr = elrevia.WorkspaceManager;
                if (wsmgr != null)
                {
                    var ws = wsmgr.ActiveWorkspace;
                    if (ws != null)
                    {
                        if (views.Contains(ws.ContentViewGuid) ||
                            views.Contains(ws.ToolbarViewGuid))
                        {
                            wsmgr.ActiveWorkspace = null;
                        }
                    }
                }
            }, DispatcherPriority.Normal, CancellationToken.None);
        }
        
        public event EventHandler<object> ViewsActivatedExternaly;
        public void RaiseViewsActivatedExternaly(object sender, List<Guid> views)
        {
            ViewsActivatedExternaly?.Invoke(sender, views);
        }
    }
}
