using System;
using System.Collections.ObjectModel;
using System.Linq;
using Zallevia.FunctionTool.ElreViaService.View;
using Zallevia.ToolSuite.SDK;

namespace Zallevia.FunctionTool.ElreViaWPF.ViewModels
{
	/// <summary>
	/// The page of a workspace: its navigator, one tab per view of the workspace with the active view's tab selected,
	/// and the view's way to put the focus into the navigator.
	/// </summary>
	public class WorkSpaceViewModel : BindableBase
	{
		public WorkSpaceViewModel(Workspace workspace, ViewActivationService viewActivationService)
		{
			Workspace = workspace;
			ViewActivationService = viewActivationService;
			Navigator = new NavigatorViewModel(workspace);
			Tabs = new ObservableCollection<CdsTabViewModel>(workspace.Views.Select(view => new CdsTabViewModel(view)));
			workspace.ViewAdded += Workspace_ViewAdded;
			workspace.ViewRemoved += Workspace_ViewRemoved;
			workspace.ActiveViewChanged += Workspace_ActiveViewChanged;
		}

		public Workspace Workspace { get; }

		public ViewActivationService ViewActivationService { get; }

		public NavigatorViewModel Navigator { get; }

		public ObservableCollection<CdsTabViewModel> Tabs { get; }

		/// <summary> the tab of the workspace's active view; selecting a tab makes its view the active one </summary>
		public CdsTabViewModel SelectedTab
		{
			get => Tabs.FirstOrDefault(tab => tab.View == Workspace.ActiveView);
			set => Workspace.ActiveView = value?.View;
		}

		/// <summary> set by the view: puts the focus into the navigator, true when it took it </summary>
		public Func<bool> SetFocusToNavigator { get; set; }

		private void Workspace_ViewAdded(object sender, CdsView view)
		{
			Tabs.Add(new CdsTabViewModel(view));
			OnPropertyChanged(nameof(SelectedTab));
		}

		private void Workspace_ViewRemoved(object sender, CdsView view)
		{
			var tab = Tabs.First(t => t.View == view);
			Tabs.Remove(tab);
			tab.Dispose();
			OnPropertyChanged(nameof(SelectedTab));
		}

		private void Workspace_ActiveViewChanged(object sender, CdsView view)
		{
			OnPropertyChanged(nameof(SelectedTab));
		}
	}
}
