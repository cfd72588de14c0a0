using System;
using _3S.ElreVia.Core.Views;

namespace Zallevia.FunctionTool.ElreViaService.View
{
    /// <summary>
    /// Registers this part's own view factories with the IDE's view factory manager.
    /// </summary>
    public class ViewFactoryManager
    {
        private readonly IViewFactoryManager _innerViewFactoryManager;

        public ViewFactoryManager(IViewFactoryManager innerViewFactoryManager)
        {
            _innerViewFactoryManager = innerViewFactoryManager;
        }

        public void AddFactory(Guid factoryGuid, ViewFactory factory)
        {
            _innerViewFactoryManager.AddViewFactory(factoryGuid, factory);
        }
    }
}
