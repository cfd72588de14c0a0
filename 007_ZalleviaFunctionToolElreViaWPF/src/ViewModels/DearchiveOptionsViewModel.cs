/*
 * Follows the same flow as the archive options model, applied to DearchiveOptions. Options are
 * grouped into categories by name, and each category's PropertyChanged is tracked while it is in
 * Categories. Any change rewrites DearchiveOptions with the selected items.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Zallevia.FunctionTool.ElreViaService;
using _3S.ElreVia.ProjectArchive;

namespace Zallevia.FunctionTool.ElreViaWPF.ViewModels
{
	public class DearchiveOptionsViewModel
	{
		public ObservableCollection<ArchiveCategoryViewModel> Categories { get; } = new ObservableCollection<ArchiveCategoryViewModel>();

		private readonly DearchiveOptionsView _archiveOptionsView;

		public DearchiveOptionsViewModel(DearchiveOptionsView archiveOptionsView)
		{
			_archiveOptionsView = archiveOptionsView;
			// Hooked before Init so that categories added during Init are tracked.
			Categories.CollectionChanged += ItemsOnCollectionChanged;
			Init();
		}

		private void Init()
		{
			ClearCategories();
			foreach (var archiveItem in _archiveOptionsView.DearchiveOptions)
			{
				var categoryViewModel = Categories.FirstOrDefault(c => c.Name == archiveItem.Category.Name);
				if (categoryViewModel == null)
				{
					categoryViewModel = new ArchiveCategoryViewModel(archiveItem.Category.Name, false);
					Categories.Add(categoryViewModel);
				}
				var idItem = new ArchiveCategoryItemViewModel(archiveItem.Category, archiveItem.Id);
				categoryViewModel.Items.Add(idItem);
				// Each item overwrites its category's flag, so the last item with that name
				// decides it.
				categoryViewModel.IsSelected = archiveItem.Category.SelectByDefault;
				idItem.IsSelected = archiveItem.Category.SelectByDefault;
			}
			// Replaces the full option list with only the items selected so far.
			_archiveOptionsView.DearchiveOptions = ArchiveItems;
		}

		/// <summary>
		/// Removes entries one by one from copied lists, so each Remove raises a Remove action that
		/// unhooks the category, which a Clear with its Reset would skip.
		/// </summary>
		private void ClearCategories()
		{
			foreach (var category in Categories.ToList())
			{
				foreach (var item in category.Items.ToList())
				{
					category.Items.Remove(item);
				}
				Categories.Remove(category);
			}
		}

		private void ItemsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					foreach (ArchiveCategoryViewModel categoryViewModel in e.NewItems.Cast<ArchiveCategoryViewModel>())
					{
						categoryViewModel.PropertyChanged += CategoryOnPropertyChanged;
					}
					break;

				case NotifyCollectionChangedAction.Remove:
					foreach (ArchiveCategoryViewModel categoryViewModel in e.OldItems.Cast<ArchiveCategoryViewModel>())
					{
						categoryViewModel.PropertyChanged -= CategoryOnPropertyChanged;
					}
					break;
			}
		}

		private List<IProjectArchiveItem> ArchiveItems
		{
			get
			{
				// Selected items across all categories, in category then item order, each copied
				// into a new ProjectArchiveItem; with nothing selected the list is empty.
				return Categories
					.SelectMany(c => c.Items)
					.Where(i => i.IsSelected)
					.ToList()
					.Select(archiveCategoryItemViewModel => new ProjectArchiveItem(archiveCategoryItemViewModel.Category, archiveCategoryItemViewModel.Id))
					.Cast<IProjectArchiveItem>()
					.ToList();
			}
		}

		private void CategoryOnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Republishes the whole selection on any category property change, whatever the
			// property name.
			_archiveOptionsView.DearchiveOptions = ArchiveItems;
		}
	}
}
