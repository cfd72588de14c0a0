/*
 * Collects, for the primary project, every item that each project archive category offers, and
 * keeps them in ArchiveOptions for ArchiveService.Archive to read. Init must run before archiving,
 * otherwise the list stays empty and nothing is archived unless the project file is requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.ProjectArchive;
using Zallevia.ElreVia.Contract.View;

namespace Zallevia.FunctionTool.ElreViaService
{
    public class ArchiveOptionsView : IArchiveOptionsView
    {
        /// <summary>
        /// Each instance gets its own pair of fresh identifiers.
        /// </summary>
        public ArchiveOptionsView()
        {
            this.ContentViewGuid = Guid.NewGuid();
            this.InstanceGuid = Guid.NewGuid();
        }
        
        /// <summary>
        /// Settable, so a caller may replace or trim the list between Init and archiving; Archive
        /// reads whatever list is here at that moment.
        /// </summary>
        public List<IProjectArchiveItem> ArchiveOptions { get; set; } = new List<IProjectArchiveItem>();
        
        public Guid InstanceGuid { get; }
        
        public Guid ContentViewGuid { get; }
        
        public void Init()
        {
            ElreVia.Singleton.Invoke(
                () =>
            {
                // Clearing first makes a repeated Init replace the items instead of adding
                // duplicates; with no primary project the list is simply left empty.
                this.ArchiveOptions.Clear();

                IProject iProject = APEnvironment.Engine?.Projects?.PrimaryProject;

                if (iProject == null)
                {
                    return;
                }

                int handle = iProject.Handle;
                foreach (IProjectArchiveCategory category in APEnvironment.CreateProjectArchiveCategories())
                {
                    List<string> source = category.GetArchiveItemIds(handle).ToList<string>();
                    if (source.Count<string>() != 0)
                    {
                        foreach (string str in source)
                        {
                            ProjectArchiveItem projectArchiveItem = new ProjectArchiveItem(category, str);
                            this.ArchiveOptions.Add(projectArchiveItem);
                        }
                    }
                }
            });
        }
    }
}
