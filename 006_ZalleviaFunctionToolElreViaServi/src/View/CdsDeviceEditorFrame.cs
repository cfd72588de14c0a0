using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.DeviceEditor;
using Zallevia.ElreVia.Contract.View;

namespace Zallevia.FunctionTool.ElreViaService.View
{
    /// <summary>
    /// Hosts the IDE's device editor in a suite workspace and gives its pages to the suite one by one.
    /// </summary>
    public class CdsDeviceEditorFrame : CdsEditorView, ICdsDeviceEditorFrame
    {
        private List<CdsBaseDeviceEditor> _baseDeviceEditors;

        public CdsDeviceEditorFrame(IDeviceEditorFrame2 innerView, Guid factoryGuid, string instanceData)
            : base(innerView, factoryGuid, instanceData)
        {
            RebuildBaseDeviceEditors();
        }

        public IEnumerable<CdsBaseDeviceEditor> BaseDeviceEditors => _baseDeviceEditors;

        /// <summary>Wraps the editors the device editor holds now; pages already wrapped keep their content view.</summary>
        public void RebuildBaseDeviceEditors()
        {
            var oldPages = _baseDeviceEditors?.SelectMany(e => e.Pages).ToList() ?? new List<CdsEditorPage>();
            _baseDeviceEditors = ((IDeviceEditorFrame2)InnerView).BaseDeviceEditors
                .Select(e => new CdsBaseDeviceEditor(e, oldPages))
                .ToList();
        }

        public ICdsEditorPage GetEditorPage(string name)
        {
            return _baseDeviceEditors.SelectMany(e => e.Pages).FirstOrDefault(p => p.PageName == name);
        }
    }

    public class CdsBaseDeviceEditor
    {
        public CdsBaseDeviceEditor(IBaseDeviceEditor innerEditor, IEnumerable<CdsEditorPage> oldPages)
        {
            InnerEditor = innerEditor;
            Pages = innerEditor.Pages
                .Select(p => oldPages.FirstOrDefault(o => o.PageIdentifier == p.PageIdentifier) is { } old
                    ? new CdsEditorPage(p, old.ContentViewGuid)
                    : new CdsEditorPage(p, Guid.NewGuid()))
                .ToList();
        }

        public IBaseDeviceEditor InnerEditor { get; }

        public IEnumerable<CdsEditorPage> Pages { get; }
    }

    public class CdsEditorPage : ICdsEditorPage
    {
        public CdsEditorPage(IEditorPage innerPage, Guid contentViewGuid)
        {
            InnerPage = innerPage;
            ContentViewGuid = contentViewGuid;
        }

        public IEditorPage InnerPage { get; }

        public Guid ContentViewGuid { get; }

        public string PageName => InnerPage.PageName;

        public string PageIdentifier => InnerPage.PageIdentifier;
    }
}
