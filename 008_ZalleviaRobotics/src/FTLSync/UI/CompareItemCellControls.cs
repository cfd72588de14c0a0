/*
 * Provides two WPF content controls used as cells in the comparison grid. CompareItemBaseControl
 * only carries dependency properties for its template to bind to: the item's sync action,
 * comparison state, text, source side and three images. Its add and delete images are filled from
 * resources when the template is applied. SyncActionAndStateControl holds the action chosen for
 * one item and steps it forward or backward through the SyncAction values when the dialog forwards
 * a left or right mouse release. Items compared as equal keep their action, and the control's
 * template must contain an element named MainGrid.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Zallevia.Robotics.FTLSync.Model;

namespace Zallevia.Robotics.FTLSync.UI
{
    public class CompareItemBaseControl : ContentControl
    {
        /// <summary>
        /// With these defaults, a cell that has no binding shows no action, an unchecked state and
        /// the local source.
        /// </summary>
        public static readonly DependencyProperty SyncActionProperty =
            DependencyProperty.Register(nameof(SyncAction),
                typeof(SyncAction), typeof(CompareItemBaseControl),
                new PropertyMetadata(SyncAction.None));

        public static readonly DependencyProperty ComparisonStateProperty =
            DependencyProperty.Register(nameof(ComparisonState),
                typeof(ComparisonState), typeof(CompareItemBaseControl),
                new PropertyMetadata(ComparisonState.Unchecked));

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register(nameof(Text),
                typeof(string), typeof(CompareItemBaseControl));

        public static readonly DependencyProperty CompareItemSourceProperty =
            DependencyProperty.Register(nameof(CompareItemSource),
                typeof(CompareItemSourceEnum), typeof(CompareItemBaseControl),
                new PropertyMetadata(CompareItemSourceEnum.Local));

        public static readonly DependencyProperty DefaultImageSourceProperty =
            DependencyProperty.Register(nameof(DefaultImageSource),
                typeof(ImageSource), typeof(CompareItemBaseControl));

        public static readonly DependencyProperty AddImageSourceProperty =
            DependencyProperty.Register(nameof(AddImageSource),
                typeof(ImageSource), typeof(CompareItemBaseControl));

        public static readonly DependencyProperty DeleteImageSourceProperty =
            DependencyProperty.Register(nameof(DeleteImageSource),
                typeof(ImageSource), typeof(CompareItemBaseControl));

        public SyncAction SyncAction
        {
            get => (SyncAction)GetValue(SyncActionProperty);
            set => SetValue(SyncActionProperty, value);
        }

        public ComparisonState ComparisonState
        {
            get => (ComparisonState)GetValue(ComparisonStateProperty);
            set => SetValue(ComparisonStateProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public CompareItemSourceEnum CompareItemSource
        {
            get => (CompareItemSourceEnum)GetValue(CompareItemSourceProperty);
            set => SetValue(CompareItemSourceProperty, value);
        }

        public ImageSource DefaultImageSource
        {
            get => (ImageSource)GetValue(DefaultImageSourceProperty);
            set => SetValue(DefaultImageSourceProperty, value);
        }

        public ImageSource AddImageSource
        {
            get => (ImageSource)GetValue(AddImageSourceProperty);
            set => SetValue(AddImageSourceProperty, value);
        }

        public ImageSource DeleteImageSource
        {
            get => (ImageSource)GetValue(DeleteImageSourceProperty);
            set => SetValue(DeleteImageSourceProperty, value);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // TryFindResource searches up the element tree and the application resources and
            // returns null for a missing key, so a missing image leaves the previous value in
            // place instead of clearing it.
            var addImage = this.TryFindResource("SyncAddDrawingImage");
            if (addImage != null)
            {
                AddImageSource = (ImageSource)addImage;
            }

            var deleteImage = this.TryFindResource("SyncDeleteDrawingImage");
            if (deleteImage != null)
            {
                DeleteImageSource = (ImageSource)deleteImage;
            }
        }
    }

    public class SyncActionAndStateControl : ContentControl
    {
        public static readonly DependencyProperty SelectedActionProperty =
            DependencyProperty.Register(nameof(SelectedAction),
                typeof(SyncAction), typeof(SyncActionAndStateControl),
                new PropertyMetadata(SyncAction.None));

        public static readonly DependencyProperty ComparisonStateProperty =
            DependencyProperty.Register(nameof(ComparisonState),
                typeof(ComparisonState), typeof(SyncActionAndStateControl),
                new PropertyMetadata(ComparisonState.Unchecked));

        public SyncAction SelectedAction
        {
            get => (SyncAction)GetValue(SelectedActionProperty);
            set => SetValue(SelectedActionProperty, value);
        }

        public ComparisonState ComparisonState
        {
            get => (ComparisonState)GetValue(ComparisonStateProperty);
            set => SetValue(ComparisonStateProperty, value);
        }

        protected internal void HandleMouseLeftButtonUpEvent()
        {
            // Equal items have nothing to sync, so clicks leave their action unchanged.
            if (ComparisonState == ComparisonState.Equal)
            {
                return;
            }
            // The numeric value of SelectedAction is used directly as an index into the GetValues
            // array, so the cycle relies on the SyncAction members being numbered 0, 1, 2 and so
            // on without gaps.
            var actions = System.Enum.GetValues(SelectedAction.GetType());
            int nextAction = (int)SelectedAction;
            // Steps forward with wrap-around: for an enum of three values, 2 becomes 3, which
            // equals the length, so it wraps to 0.
            nextAction = (++nextAction == actions.Length) ? 0 : nextAction;
            SelectedAction = (SyncAction)actions.GetValue(nextAction);
        }

        protected internal void HandleMouseRightButtonUpEvent()
        {
            if (ComparisonState == ComparisonState.Equal)
            {
                return;
            }
            var actions = System.Enum.GetValues(SelectedAction.GetType());
            int nextAction = (int)SelectedAction;
            // Steps backward with wrap-around: for three values, 0 becomes -1 and wraps to 2, the
            // last value.
            nextAction = (--nextAction == -1) ? actions.Length - 1 : nextAction;
            SelectedAction = (SyncAction)actions.GetValue(nextAction);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // A template without an element named MainGrid throws as soon as it is applied, so a
            // mismatched style fails at load time rather than later.
            var MainGrid = (UIElement)GetTemplateChild("MainGrid");
            if (MainGrid == null)
            {
                throw new System.Exception("Template does not contain an element with name MainGrid");
            }
        }
    }
}
