/*
 * Groups archive items under a named category with a tri-state check. Setting true or false pushes
 * that value to every item. Each item selection change recomputes the category: true when all
 * items are selected, false when none are, and null when mixed. Item handlers are attached and
 * detached through the collection's add and remove notifications.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
namespace Zallevia.FunctionTool.ElreViaWPF.ViewModels
{
  public class ArchiveCategoryViewModel : INotifyPropertyChanged
  {
    private bool? _isSelected;
    public ObservableCollection<ArchiveCategoryItemViewModel> Items { get; } = new ObservableCollection<ArchiveCategoryItemViewModel>();

    public ArchiveCategoryViewModel( string name, bool? isSelected = false )
    {
      Items.CollectionChanged += ItemsOnCollectionChanged;
      Name = name;
      IsSelected = isSelected;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public string Name { get; }

    public bool? IsSelected
    {
      get { return _isSelected; }
      set
      {
        if ( _isSelected == value )
          return;

        // Items are updated before the field is stored, so each item change re-enters this setter
        // with intermediate states. For two cleared items set to true, the first change gives
        // null, the second gives true, and the outer call then stores true again.
        UpdateSelection( value );
        _isSelected = value;
        OnPropertyChanged( nameof( IsSelected ) );
      }
    }

    private void UpdateSelection( bool? value )
    {
      if ( !value.HasValue )
        return;

      foreach (var item in Items )
        item.IsSelected = value.Value;
    }

    private void RecalculateSelection()
    {
      if ( Items.All( f => f.IsSelected ) )
        IsSelected = true;
      else if ( Items.All( f => !f.IsSelected ) )
        IsSelected = false;
      else
        IsSelected = null;
    }

    private void CategoryItemOnPropertyChanged( object sender, PropertyChangedEventArgs e )
    {
      if ( e.PropertyName == nameof( ArchiveCategoryItemViewModel.IsSelected ) )
      {
        RecalculateSelection();
        // Forwards the item's IsSelected notification as the category's own, so listeners are told
        // even when the category state did not change.
        OnPropertyChanged( e );
      }
    }

    private void ItemsOnCollectionChanged( object sender, NotifyCollectionChangedEventArgs e )
    {
      switch ( e.Action )
      {
        case NotifyCollectionChangedAction.Add:
          foreach ( var vm in e.NewItems.Cast<ArchiveCategoryItemViewModel>() )
            vm.PropertyChanged += CategoryItemOnPropertyChanged;
          break;
        case NotifyCollectionChangedAction.Remove:
          foreach ( var vm in e.OldItems.Cast<ArchiveCategoryItemViewModel>() )
            vm.PropertyChanged -= CategoryItemOnPropertyChanged;
          break;
      }
    }

    private void OnPropertyChanged( PropertyChangedEventArgs e )
    {
      PropertyChanged?.Invoke( this, e );
    }

    private void OnPropertyChanged( string propertyName = null )
    {
      PropertyChanged?.Invoke( this, new PropertyChangedEventArgs( propertyName ) );
    }
  }
}
