using System.ComponentModel;

namespace Zallevia.Robotics
{
    /// <summary>
    /// Base of the view models and sync models: raises PropertyChanged.
    /// </summary>
    public abstract class ObservableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
