using System;
using _3S.ElreVia.Core.Views;

namespace Zallevia.FunctionTool.ElreViaService.View
{
    /// <summary>
    /// A view factory of this part: it makes its views with the function it is given.
    /// </summary>
    public class ViewFactory : IViewFactory
    {
        private readonly Func<IView> _create;

        public ViewFactory(Func<IView> create)
        {
            _create = create;
        }

        public IView Create() => _create();
    }
}
