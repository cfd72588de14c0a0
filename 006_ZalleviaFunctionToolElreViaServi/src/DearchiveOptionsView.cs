/*
 * Holds the item list of a project archive for choosing dearchive options. ContentViewGuid is the
 * same for every instance, while each instance gets a new InstanceGuid. LoadArchive runs on
 * ElreVia through Invoke: it gets the archive service from the component manager by its GUID,
 * reads the stream and keeps only the archive items, discarding the other outputs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Threading;
using _3S.ElreVia.ProjectArchive;
using Zallevia.ElreVia.Contract;
using Zallevia.ElreVia.Contract.View;
using _3S.ElreVia.Core.Components;

namespace Zallevia.FunctionTool.ElreViaService
{
    /// <summary>
    /// Implements <see cref="IDearchiveOptionsView"/>
    /// </summary>
    public class DearchiveOptionsView : IDearchiveOptionsView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DearchiveOptionsView()
        {
            ContentViewGuid = new Guid(@"7F4E234C-7DED-45F1-9B2B-F86D78B63DCE");

            InstanceGuid = Guid.NewGuid();
        }

        /// <summary>
        /// <see cref="IBaseObject.InstanceGuid"/>
        /// </summary>
        public Guid InstanceGuid
        {
            get;
        }

        /// <summary>
        /// <see cref="IContentViewReference.ContentViewGuid "/>
        /// </summary>
        public Guid ContentViewGuid
        {
            get;
        }

        /// <summary>
        /// <see cref="IDearchiveOptionsView.DearchiveOptions"/>
        /// </summary>
        public List<IProjectArchiveItem> DearchiveOptions
        {
            get;
            set;
        } = new List<IProjectArchiveItem>();

        /// <summary>
        /// <see cref="IDearchiveOptionsView.LoadArchive(Stream)"/>
        /// </summary>
        public void LoadArchive(Stream archiveFile)
        {
            ElreVia.Singleton.Invoke(() =>
            {
                // The old list is cleared before a new list replaces it, so a caller still holding
                // the previous list sees it empty.
                DearchiveOptions.Clear();
                var service = ComponentManager.Singleton.CreateInstance<IProjectArchiveService5>(new Guid("F23B52AD-F5EC-4785-BC13-F1FB7F998DB5"));
                service.LoadArchiveFile(archiveFile, out _, out var archiveItems, out _, out _);
                DearchiveOptions = archiveItems.ToList();
            });
        }
    }
}
