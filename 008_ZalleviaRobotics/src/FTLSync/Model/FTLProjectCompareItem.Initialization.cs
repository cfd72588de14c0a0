using System.Collections.Generic;
using System.ComponentModel;

namespace Zallevia.Robotics.FTLSync.Model
{
    using Zallevia.Robotics.FTLFileSystem;

    public partial class FTLProjectCompareItem
    {
        /// <summary>
        /// Builds the children (project variables and programs of both sides), follows their changes and sets names and state.
        /// </summary>
        private void InitializeCompareItem()
        {
            var noPrograms = new List<FTLProgram>();

            ProjectVariablesCompareItem = CreateProjectVariablesCompareItem(_localProject?.FTLProjectVariables, _remoteProject?.FTLProjectVariables, _compareMode);
            if (ProjectVariablesCompareItem != null)
            {
                ProjectVariablesCompareItem.PropertyChanged += ProjectVariablesCompareItemOnPropertyChanged;
            }

            ProgramCompareItems = new AdvancedObservableCollection<FTLProgramCompareItem>();
            ProgramCompareItems.CollectionChanged += ProgramCompareItemsOnCollectionChanged;
            ProgramCompareItems.Add(CreateProgramCompareItems(_localProject?.FTLPrograms ?? noPrograms, _remoteProject?.FTLPrograms ?? noPrograms, _compareMode));

            if (ExistsLocal)
            {
                LocalName = _localProject.Path;
            }

            if (ExistsRemote)
            {
                RemoteName = _remoteProject.Path;
            }

            ComparisonState = GetComparisonState();
        }
    }
}
