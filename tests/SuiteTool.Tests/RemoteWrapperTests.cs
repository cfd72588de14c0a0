using System;
using System.Threading.Tasks;
using Xunit;
using Zallevia.ElreVia.Contract.View;
using Zallevia.FunctionTool.ElreVia;
using Zallevia.SuiteUI.Contract.Dialog;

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
    }
}
