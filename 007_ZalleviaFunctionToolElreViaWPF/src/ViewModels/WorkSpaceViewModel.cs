using System;
using Zallevia.FunctionTool.ElreViaService.View;

namespace Zallevia.FunctionTool.ElreViaWPF.ViewModels
{
	/// <summary>
	/// The page of a workspace: its navigator, and the view's way to put the focus into it.
	/// </summary>
	public class WorkSpaceViewModel
	{
		public WorkSpaceViewModel(Workspace workspace, ViewActivationService viewActivationService)
		{
			Workspace = workspace;
			ViewActivationService = viewActivationService;
			Navigator = new NavigatorViewModel(workspace);
		}

		public Workspace Workspace { get; }

		public ViewActivationService ViewActivationService { get; }

		public NavigatorViewModel Navigator { get; }

		/// <summary> set by the view: puts the focus into the navigator, true when it took it </summary>
		public Func<bool> SetFocusToNavigator { get; set; }
	}
}
