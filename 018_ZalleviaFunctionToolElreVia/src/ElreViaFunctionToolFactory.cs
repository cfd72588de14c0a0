using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Zallevia.Tool.Contract;

namespace Zallevia.FunctionTool.ElreVia
{
    /// <summary>
    ///   The public start through which the suite creates the ELREVIA function tool: the tool lives on a dispatcher
    ///   thread of its own, which holds the WPF application.
    /// </summary>
    public class ElreViaFunctionToolFactory : IToolFactory
    {
        public ITool CreateInstance()
        {
            var toolCreated = new TaskCompletionSource<ElreViaFunctionTool>();
            var thread = new Thread(() =>
            {
                try
                {
                    if (System.Windows.Application.Current == null)
                    {
                        new System.Windows.Application();
                    }

                    toolCreated.SetResult(new ElreViaFunctionTool(Dispatcher.CurrentDispatcher));
                }
                catch (Exception ex)
                {
                    toolCreated.SetException(ex);
                    return;
                }

                Dispatcher.Run();
            }) { Name = "ELREVIA", IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();

            var tool = toolCreated.Task.GetAwaiter().GetResult();
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) => tool.ResolveAssembly(args);
            return tool;
        }
    }
}
