/*
 * Wraps one entry of a project archive category as a selectable item. Its display name comes from
 * the category by id, and it notifies listeners only when the selection really changes, which is
 * what the owning category view model listens for.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using _3S.ElreVia.ProjectArchive;
namespace Zallevia.FunctionTool.ElreViaWPF.ViewModels
{
  public class ArchiveCategoryItemViewModel : INotifyPropertyChanged
  {
    private bool _isSelected;

    public ArchiveCategoryItemViewModel( IProjectArchiveCategory category, string id )
    {
      Name = category.GetArchiveItemDisplayName( id );
      IsSelected = false;
      Id = id;
      Category = category;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public string Name { get; }

    public string Id { get; }

    public IProjectArchiveCategory Category { get; }

    public bool IsSelected
    {
      get { return _isSelected; }
      set
      {
        // Skipping unchanged values keeps the owning category from recomputing its tri-state on
        // redundant sets.
        if ( _isSelected == value )
          return;

        _isSelected = value;
        OnPropertyChanged();
      }
    }

    private void OnPropertyChanged( [CallerMemberName] string propertyName = null )
    {
      PropertyChanged?.Invoke( this, new PropertyChangedEventArgs( propertyName ) );
    }
  }
}
