using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using _3S.ElreVia.Core.Objects;
using Zallevia.ElreVia.Contract;
using Zallevia.ElreVia.Contract.View;
using Zallevia.FunctionTool.ElreViaService;
using Zallevia.FunctionTool.ElreViaService.View;
using Zallevia.Theme.Infrastructure;

namespace Zallevia.FunctionTool.ElreViaWPF.ViewModels
{
	using ElreVia = Zallevia.FunctionTool.ElreViaService.ElreVia;

	/// <summary>
	/// The navigator of a workspace: the workspace's root object (or, without one, the top level of the project),
	/// the selected item, which is also selected in the project, and the commands of the tree.
	/// </summary>
	public class NavigatorViewModel : NavigatorViewModelBase
	{
		private NavigatorItemViewModel _selectedItem;

		public NavigatorViewModel(Workspace workspace)
			: base(workspace)
		{
			var primaryProject = APEnvironment.Engine.Projects.PrimaryProject;
			if (primaryProject != null)
			{
				var projectStructure = APEnvironment.ObjectMgr.GetProjectStructure(primaryProject.Handle);
				IEnumerable<IPSNode> rootNodes = workspace.RootObjectGuid == Guid.Empty
					? projectStructure.GetNodes()
					: new[] { projectStructure.FindNode(workspace.RootObjectGuid, true) }.Where(node => node != null);
				foreach (var node in rootNodes.OrderBy(n => n, PSNodeComparer.Default).ToList())
				{
					Add(node, node.Index);
				}
			}

			OpenEditorViewCommand = new RelayCommand(item => OpenEditorView((NavigatorItemViewModel)item));
		}

		public ICommand OpenEditorViewCommand { get; }

		public NavigatorItemViewModel SelectedItem
		{
			get => _selectedItem;
			set
			{
				if (value == _selectedItem)
				{
					return;
				}
				_selectedItem = value;
				if (value != null)
				{
					((IElreVia)ElreVia.Singleton).ProjectManager.ProjectStructure.SelectObject(value.PsNode.ObjectGuid, false);
				}
				OnPropertyChanged(nameof(SelectedItem));
			}
		}

		private void OpenEditorView(NavigatorItemViewModel item)
		{
			((IElreVia)ElreVia.Singleton).Frame.OpenEditorView<ICdsView>(item.PsNode.ObjectGuid, Guid.Empty, null, Workspace.InstanceGuid);
		}

		/// <summary> moves the selected node by delta places among its ordered siblings; false when it can't move </summary>
		public bool MoveSelectedItem(int delta)
		{
			var node = SelectedItem?.PsNode;
			var parent = node?.ParentNode;
			if (parent == null || !parent.OrderedSubObjects)
			{
				return false;
			}

			var newIndex = node.Index + delta;
			if (newIndex < 0 || newIndex >= parent.GetNodes().Length)
			{
				return false;
			}

			ElreVia.Singleton.Invoke(() => node.Move(parent, newIndex));
			return true;
		}

		/// <summary> the navigator taking the keyboard focus makes its workspace the active one </summary>
		public void GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			ElreVia.Singleton.WorkspaceManager.ActiveWorkspace = Workspace;
		}
	}
}
