/*
 * Code-behind that hands the WorkSpaceViewModel a delegate for moving keyboard focus to the
 * navigator. It attaches the delegate at once if the DataContext is already that model, or else on
 * the next DataContextChanged.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Zallevia.CustomControls;
using Zallevia.FunctionTool.ElreViaWPF.ViewModels;
using Zallevia.FunctionTool.ElreViaService;

namespace Zallevia.FunctionTool.ElreViaWPF.Views
{
	using ElreVia = Zallevia.FunctionTool.ElreViaService.ElreVia;

	/// <summary>
	/// Interaction logic for WorkspaceView.xaml
	/// </summary>
	public partial class WorkspaceView : UserControl
	{
		public WorkspaceView()
		{
			InitializeComponent();

			if (DataContext != null && DataContext is WorkSpaceViewModel)
			{
				AttachFocusDelegate((WorkSpaceViewModel)DataContext);
			}
			else
			{
				// Only subscribed when no model was present at construction.
				DataContextChanged += OnDataContextChanged;
			}

			NavigatorControl.GotFocus += OnNavigatorControlGotFocus;
		}

		private void OnNavigatorControlGotFocus(object sender, RoutedEventArgs e)
		{
			
		}

		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
		{
			if (dependencyPropertyChangedEventArgs.NewValue != null && dependencyPropertyChangedEventArgs.NewValue is WorkSpaceViewModel)
			{
				AttachFocusDelegate((WorkSpaceViewModel)dependencyPropertyChangedEventArgs.NewValue);
			}
		}

		private void AttachFocusDelegate(WorkSpaceViewModel dataContext)
		{
			dataContext.SetFocusToNavigator = SetFocusToNavigator;
		}

		public bool SetFocusToNavigator()
		{
			// Runs synchronously at Input priority; if the navigator refuses focus, the workspace
			// control is tried, and the result tells whether either one took it.
			return ElreVia.Singleton.Invoke(() => NavigatorControl.Focus() || WorkspaceControl.Focus(), DispatcherPriority.Input);
		}

		private void Selector_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			TabSidebar.Refresh();
		}
	}
}
