// Stands in for the Zallevia suite's WPF contracts, theme and controls (Zallevia.SuiteUI.Contract.ToolView,
// Zallevia.SuiteUI.WPF.Contract, Zallevia.CustomWindow, Zallevia.CustomControls, Zallevia.Theme, Zallevia.ToolSuite.SDK(.Drawing),
// Zallevia.Theme.Infrastructure): what the WPF views of the ELREVIA tool (007) and of the generic ElreVia device tool (004) use.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Zallevia.SuiteUI.Contract.ToolView
{
	public interface ICustomWorkspace
	{
		event EventHandler ContentChanged;

		ViewReference Content { get; }
	}
}

namespace Zallevia.Theme.Infrastructure
{
	/// <summary>A command that runs the action it is given.</summary>
	public class RelayCommand : ICommand
	{
		private readonly Action<object> _execute;

		public RelayCommand(Action<object> execute)
		{
			_execute = execute;
		}

		public event EventHandler CanExecuteChanged;

		public bool CanExecute(object parameter) => true;

		public void Execute(object parameter) => _execute(parameter);
	}
}

namespace Zallevia.SuiteUI.WPF.Contract
{
	public interface IViewActivationService2
	{
		void ViewsActivated(IEnumerable<Guid> views);

		void ViewsDeactivated(Guid[] views);
	}
}

namespace Zallevia.CustomWindow
{
	/// <summary>The suite's main window: a plain window with an overlay flag.</summary>
	public class ZalleviaMainWindow : Window
	{
		public bool ShowFullScreenOverlay { get; set; }
	}

	public class ZalleviaDialogWindow : ZalleviaMainWindow
	{
	}
}

namespace Zallevia.CustomWindow.TabViewModels
{
	/// <summary>A tab of the suite's tab controls: it stores what it is given.</summary>
	public class TabViewModel : INotifyPropertyChanged, IDisposable
	{
		public string Title { get; set; }

		public string ToolTip { get; set; }

		public object Icon { get; set; }

		public object Content { get; set; }

		public ICommand CloseItemCommand { get; set; }

		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

		protected virtual void Dispose(bool disposing)
		{
		}

		public void Dispose() => Dispose(true);
	}
}

namespace Zallevia.CustomControls
{
	public class WorkspaceControl : TabControl
	{
	}

	public class TabRegion : TabControl
	{
	}

	public class TabSidebar : TabControl
	{
		public void Refresh() => Items.Refresh();
	}

	/// <summary>A tree view whose selected item can be bound both ways.</summary>
	public class ZalleviaTreeView : TreeView
	{
		public static new readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(nameof(SelectedItem), typeof(object),
			typeof(ZalleviaTreeView), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		public new object SelectedItem
		{
			get => GetValue(SelectedItemProperty);
			set => SetValue(SelectedItemProperty, value);
		}

		protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
		{
			SelectedItem = e.NewValue;
			base.OnSelectedItemChanged(e);
		}
	}
}

namespace Zallevia.Theme
{
	public static class ZalleviaProperties
	{
		public static readonly DependencyProperty HostedContentVisibilityProperty = DependencyProperty.RegisterAttached("HostedContentVisibility",
			typeof(Visibility), typeof(ZalleviaProperties), new FrameworkPropertyMetadata(Visibility.Visible, FrameworkPropertyMetadataOptions.Inherits));

		public enum ItemStyle
		{
		}
	}
}

namespace Zallevia.Theme.Icons
{
	public static class ControlIcons
	{
		/// <summary>The theme's icon of that name (the stand-in gives the name back).</summary>
		public static string GetIcon(string name) => name;
	}
}

namespace Zallevia.ToolSuite.SDK
{
	public abstract class BindableBase : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged([CallerMemberName] string propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}
}

namespace Zallevia.ToolSuite.SDK.Drawing
{
	public static class IconHelpers
	{
		public static ImageSource ToImageSource(System.Drawing.Icon icon) => icon.ToImageSource();
	}

	public static class ImageSourceExtensions
	{
		public static ImageSource Resize(this ImageSource source, int width, int height)
		{
			return source is BitmapSource bitmap
				? new TransformedBitmap(bitmap, new ScaleTransform(width / bitmap.Width, height / bitmap.Height))
				: source;
		}
	}
}
