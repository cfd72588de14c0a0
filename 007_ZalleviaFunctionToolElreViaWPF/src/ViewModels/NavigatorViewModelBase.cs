using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Data;
using _3S.ElreVia.Core.Objects;
using Zallevia.FunctionTool.ElreViaService.View;
using Zallevia.FunctionTool.ElreViaWPF.Annotations;

namespace Zallevia.FunctionTool.ElreViaWPF.ViewModels
{
	/// <summary>
	/// A level of the navigator tree: the child items, kept in the project structure's order and shown sorted by
	/// <see cref="NavigatorItemComparer"/>.
	/// </summary>
	public abstract class NavigatorViewModelBase : INotifyPropertyChanged
	{
		protected NavigatorViewModelBase(Workspace workspace)
		{
			Workspace = workspace;
			Items = new ObservableCollection<NavigatorItemViewModel>();
			((ListCollectionView)CollectionViewSource.GetDefaultView(Items)).CustomSort = NavigatorItemComparer.Default;
		}

		public Workspace Workspace { get; }

		public ObservableCollection<NavigatorItemViewModel> Items { get; }

		/// <summary> adds an item for the node at the index, or at the end when the index lies beyond it </summary>
		public NavigatorItemViewModel Add(IPSNode node, int index)
		{
			var item = new NavigatorItemViewModel(node, Workspace);
			Items.Insert(Math.Max(0, Math.Min(index, Items.Count)), item);
			return item;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		[NotifyPropertyChangedInvocator]
		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
