/*
 * Wraps an SDK editor so that the suite can reload it, save it, and read its object and project
 * identity. Every member forwards to the wrapped editor through ElreVia.Singleton.Invoke.
 */
using System;
using System.Windows.Threading;
using _3S.ElreVia.Core.Objects;
using Zallevia.ElreVia.Contract;

namespace Zallevia.FunctionTool.ElreViaService
{
    internal class Editor : BaseObject, ICdsEditor
    {
        private readonly IEditor _innerEditor;

        public Editor(IEditor innerEditor)
        {
            _innerEditor = innerEditor;
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public void Reload()
        {
            ElreVia.Singleton.Invoke(() => { _innerEditor.Reload(); });
        }

        public void Save(bool commit)
        {
            // The commit flag is passed to the wrapped editor's Save unchanged.
            ElreVia.Singleton.Invoke(() => { _innerEditor.Save(commit); });
        }

        /// <summary>
        /// Each read makes a fresh Invoke call, so the values are not cached.
        /// </summary>
        public Guid ObjectGuid => ElreVia.Singleton.Invoke(() => _innerEditor.ObjectGuid);
        public int ProjectHandle => ElreVia.Singleton.Invoke(() => _innerEditor.ProjectHandle);
    }
}
