/*
 * Adapts a PSNode comparer to sort navigator item view models by their PsNode values, with a
 * non-generic overload for APIs that take IComparer.
 */
using System.Collections;
using System.Collections.Generic;
using Zallevia.FunctionTool.ElreViaService;

namespace Zallevia.FunctionTool.ElreViaWPF.ViewModels
{
    public class NavigatorItemComparer : IComparer<NavigatorItemViewModel>, IComparer
    {
        /// <summary>
        /// Setting SortByType or SortAscending on this shared instance changes the
        /// PSNodeComparer.Default object it wraps, which every user of that object sees.
        /// </summary>
        public static NavigatorItemComparer Default = new NavigatorItemComparer(PSNodeComparer.Default);
        private readonly PSNodeComparer _nodeComparer;

        public NavigatorItemComparer(PSNodeComparer nodeComparer)
        {
            _nodeComparer = nodeComparer;
        }

        public bool SortByType
        {
            get => _nodeComparer.SortByType;
            set => _nodeComparer.SortByType = value;
        }

        public bool SortAscending
        {
            get => _nodeComparer.SortAscending;
            set => _nodeComparer.SortAscending = value;
        }

        public int Compare(NavigatorItemViewModel x, NavigatorItemViewModel y) => _nodeComparer.Compare(x?.PsNode, y?.PsNode);

        /// <summary>
        /// Values that are not view models become null, and null items pass a null node to the node
        /// comparer.
        /// </summary>
        public int Compare(object x, object y) => Compare(x as NavigatorItemViewModel, y as NavigatorItemViewModel);
    }
}
