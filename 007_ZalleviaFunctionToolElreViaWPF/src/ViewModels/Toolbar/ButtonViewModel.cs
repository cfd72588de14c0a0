/*
 * Builds toolbar button view models from commands looked up by Guid in the shared ElreVia command
 * manager. The factory accepts only StandardCommand results, optionally turns on their cyclic
 * update, and passes the command, name, tooltip and an icon to ButtonViewModel. That view model
 * keeps command, caption and icon fixed, while tooltip and style can change later and notify bound
 * views.
 */
using System.Drawing;
using Zallevia.FunctionTool.ElreViaService;
using Zallevia.FunctionTool.ElreViaService.Commands;
using static Zallevia.Theme.ZalleviaProperties;
using Zallevia.ToolSuite.SDK;
using Zallevia.ToolSuite.SDK.Drawing;
using System.Windows.Controls;
using System.Windows.Input;

namespace Zallevia.FunctionTool.ElreViaWPF.ViewModels.Toolbar
{
    using ElreVia = Zallevia.FunctionTool.ElreViaService.ElreVia;

    public class ButtonViewModel : BindableBase
    {
        #region private members

        private string _toolTip;
        private ItemStyle? _style;
        private readonly ICommand _command;

        #endregion

        #region constructor

        public ButtonViewModel(ICommand command, string name, string toolTip, Icon icon)
        {
            _command = command;
            // A missing icon still yields an Image object, just with no source, so Icon itself is
            // never null.
            Icon = new System.Windows.Controls.Image { Source = icon is null ? null : IconHelpers.ToImageSource(icon) };
            Content = name;
            _toolTip = toolTip;
        }

        #endregion

        #region public properties

        public string ToolTip
        {
            get => _toolTip;
            set
            {
                // Equal values return early, so bound views get no change notification for a no-op
                // assignment.
                if (value == _toolTip)
                {
                    return;
                }
                _toolTip = value;
                OnPropertyChanged();
            }
        }

        public string Content { get; }

        public ItemStyle? Style
        {
            get => _style;
            set
            {
                if (value == _style)
                {
                    return;
                }
                _style = value;
                OnPropertyChanged();
            }
        }

        public object Icon { get; }

        public ICommand Command
        {
            get
            {
                return _command;
            }
        }

        #endregion
    }

    public static class ButtonViewModelFactory
    {
        /// <summary>
        ///  Retrieves command from command manager and creates a ViewModel for it
        ///  cyclicUpdate: Indicates if the button state should be updated within a cyclic thread
        /// </summary>
        public static ButtonViewModel Create(System.Guid commandGuid, bool cyclicUpdate = false)
        {
            var commandWrapper = ElreVia.Singleton.CommandManager.GetCommand(commandGuid);
            if (commandWrapper is StandardCommand command)
            {
                // The flag is only ever set here, never cleared; passing false leaves an earlier
                // true in place.
                if (cyclicUpdate)
                {
                    command.CyclicUpdate = true;
                }

                // The large icon wins; the small one is used only when the large one is null.
                return new ButtonViewModel(commandWrapper, commandWrapper.Name, commandWrapper.ToolTipText,
                    commandWrapper.LargeIcon ?? commandWrapper.SmallIcon);
            }

            // Unknown Guids and commands of other types both end here, so callers must handle
            // null.
            return null;
        }
    }
}
