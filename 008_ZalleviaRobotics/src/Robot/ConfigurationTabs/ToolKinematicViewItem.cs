/*
 * List item carrying a fixed Count and Name plus an IsAvailable flag. The flag starts as true and
 * raises a change notification on every assignment, even when the value stays the same.
 */
namespace Zallevia.Robotics.Robot.ConfigurationTabs
{
    public class ToolKinematicViewItem : ObservableBase
    {
        private bool _isAvailable = true;

        public uint Count { get; }

        public string Name { get; }

        public bool IsAvailable
        {
            get => _isAvailable;
            set
            {
                _isAvailable = value;
                OnPropertyChanged(nameof(IsAvailable));
            }
        }

        public ToolKinematicViewItem(uint count, string name)
        {
            Count = count;
            Name = name;
        }
    }
}
