using System;
using System.Threading.Tasks;
using System.Windows.Threading;
using Xunit;
using Zallevia.ElreVia.Contract.View;
using Zallevia.FunctionTool.ElreVia;
using Zallevia.FunctionTool.ElreViaService;
using Zallevia.SuiteUI.Contract;
using Zallevia.SuiteUI.Contract.Dialog;
using Zallevia.SuiteUI.PlugInSide.Dialog;

namespace SuiteTool.Tests
{
    public class RemoteWrapperTests
    {
        /// <summary>A suite window in an AppDomain that was unloaded: every call throws.</summary>
        private class UnloadedWindow : ICdsWinFormWrapper
        {
            public int Calls { get; private set; }

            private T Fail<T>()
            {
                Calls++;
                throw new AppDomainUnloadedException();
            }

            public IntPtr Handle => Fail<IntPtr>();

            public string Text { get => Fail<string>(); set => Fail<string>(); }

            public string Cursor { get => Fail<string>(); set => Fail<string>(); }

            public WindowState WindowState { get => Fail<WindowState>(); set => Fail<WindowState>(); }

            public void Activate() => Fail<int>();

            public void BringToFront() => Fail<int>();

            public void Close() => Fail<int>();

            public void Focus() => Fail<int>();
        }

        /// <summary>The suite's dialog service: writes down the messages it shows.</summary>
        private class SuiteDialogs : IHostDialogService2
        {
            public string Shown { get; private set; }

            public event EventHandler DialogOpening;
            public event EventHandler DialogClosed;

            public Task ShowMessageDialogAsync(string message, string caption, DialogIcon icon, DialogButtons buttons)
            {
                Shown = $"{caption}: {message}";
                return Task.CompletedTask;
            }

            public Task<int> ShowMessageDialogAsync(string text, string caption, DialogIcon icon, params DialogButton[] buttons) => throw new NotSupportedException();
            public Task ShowCustomDialogAsync(ICustomDialog customDialog) => throw new NotSupportedException();
            public Task<DialogResult> ShowOpenFileDialogAsync(IFileDialog openFileDialog) => throw new NotSupportedException();
            public Task<DialogResult> ShowSaveFileDialogAsync(IFileDialog saveFileDialog) => throw new NotSupportedException();
            public Task<DialogResult> ShowFolderBrowserDialogAsync(IFolderBrowserDialog folderBrowserDialog) => throw new NotSupportedException();
            public Task ShowProgressDialogAsync(IProgressDialog progressDialog) => throw new NotSupportedException();
            public Task ShowOverlayPageAsync(ViewReference view) => throw new NotSupportedException();
            public Task HideOverlayPageAsync() => throw new NotSupportedException();
            public void Dispose() { }
        }

        [Fact]
        public void AWindowThatIsGoneGivesTheDefaultsAndIsNotCalledAgain()
        {
            var window = new UnloadedWindow();
            var wrapper = new RemoteWinFormWrapper(window);

            Assert.Equal("ELREVIA", wrapper.Text);
            wrapper.Activate();
            Assert.True(wrapper.Handle == IntPtr.Zero);
            Assert.Equal(1, window.Calls);
        }

        [Fact]
        public async Task TheDialogWrapperWithoutHostDialogServiceReturnsCompletedTasks()
        {
            var wrapper = new RemoteHostDialogServiceWrapper(null);

            Assert.Equal(0, await wrapper.ShowMessageDialogAsync("text", "caption", DialogIcon.Warning));
            Assert.Equal(DialogResult.None, await wrapper.ShowOpenFileDialogAsync(null));
            await wrapper.ShowCustomDialogAsync(null);
        }

        [Fact]
        public void TheEngineShowsItsMessagesInTheSuitesDialogThatTheToolHandsIn()
        {
            // As ElreViaControl creates the engine: the suite's dialog service in the wrapper among the services.
            var suite = new SuiteDialogs();
            var elrevia = new ElreVia(Dispatcher.CurrentDispatcher, "Test", new Version(1, 0), true, new object[] { new RemoteHostDialogServiceWrapper(suite) },
                false, new HostServiceProvider(new FunctionToolTests.HostWithoutServices()), false, null);
            try
            {
                new MessageService(null).Error("The project cannot be opened");

                Assert.Equal("Error: The project cannot be opened", suite.Shown);
            }
            finally
            {
                ((IDisposable)elrevia.DataService).Dispose();
            }
        }
    }
}
