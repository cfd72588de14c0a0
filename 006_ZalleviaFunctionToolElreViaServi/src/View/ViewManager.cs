using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.Core.Views;

namespace Zallevia.FunctionTool.ElreViaService.View
{
    /// <summary>
    /// Holds the views opened in one place of the suite, the active one and the editor in front.
    /// </summary>
    public class ViewManager : BaseObject, IDisposable
    {
        private readonly List<CdsView> _views = new List<CdsView>();
        private CdsView _activeView;
        private CdsEditorView _editorViewInFront;

        public ViewManager()
        {
        }

        public ViewManager(Guid instanceGuid)
            : base(instanceGuid)
        {
        }

        public event EventHandler<CdsView> ViewAdded;

        public event EventHandler<CdsView> ViewRemoved;

        public event EventHandler<CdsView> ActiveViewChanged;

        public event EventHandler Disposed;

        public IEnumerable<CdsView> Views => _views;

        public CdsView ActiveView
        {
            get => _activeView;
            set
            {
                var changed = _activeView != value;
                _activeView = value;
                if (value is CdsEditorView editorView)
                {
                    _editorViewInFront = editorView;
                }
                if (changed)
                {
                    ActiveViewChanged?.Invoke(this, value);
                }
            }
        }

        public CdsEditorView EditorViewInFront
        {
            get => _editorViewInFront;
            set => _editorViewInFront = value;
        }

        /// <summary>Makes the view whose control has the focus the active one.</summary>
        public void UpdateActiveView()
        {
            var focusedView = _views.FirstOrDefault(v => v.Control != null && v.Control.ContainsFocus);
            if (focusedView != null)
            {
                ActiveView = focusedView;
            }
        }

        public T FindView<T>(IView innerView) where T : CdsView
        {
            return _views.OfType<T>().FirstOrDefault(v => ReferenceEquals(v.InnerView, innerView));
        }

        public T FindView<T>(Guid factoryGuid, string instanceData, Func<T, bool> predicate = null) where T : CdsView
        {
            return _views.OfType<T>().FirstOrDefault(v => v.FactoryGuid == factoryGuid
                                                       && v.InstanceData == instanceData
                                                       && (predicate == null || predicate(v)));
        }

        public void AddView(CdsView view)
        {
            _views.Add(view);
            ActiveView = view;
            ViewAdded?.Invoke(this, view);
        }

        public void RemoveView(CdsView view)
        {
            if (!_views.Remove(view))
            {
                return;
            }

            if (_activeView == view)
            {
                _activeView = null;
            }
            if (_editorViewInFront == view)
            {
                _editorViewInFront = _views.OfType<CdsEditorView>().LastOrDefault();
            }

            ViewRemoved?.Invoke(this, view);
        }

        public virtual void Dispose()
        {
            foreach (var view in _views.ToArray())
            {
                RemoveView(view);
            }

            Disposed?.Invoke(this, EventArgs.Empty);
        }
    }
}
