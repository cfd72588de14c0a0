using Zallevia.SuiteUI.Contract.Navigation;
using System;
using System.Threading.Tasks;

namespace Zallevia.FunctionTool.ElreVia
{
    /// <summary>
    /// This INavigationService - wrapper handles remote object whose remote counterparts will be disposed without warning.
    /// If an appropriate exception is caught nothing happens.
    /// </summary>
    public class RemoteNavigationServiceWrapper : RemoteObjectWrapper, INavigationService, IDisposable
    {
        private readonly INavigationService _navigationService;

        public RemoteNavigationServiceWrapper(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        public void Dispose()
        {
            SafeInvoke(() => ((IDisposable)_navigationService).Dispose());
        }

        public Task NavigateToAsync(Uri uri) => 
            SafeInvoke(() => _navigationService.NavigateToAsync(uri) ?? Task.CompletedTask) ?? Task.CompletedTask;
    }
}
