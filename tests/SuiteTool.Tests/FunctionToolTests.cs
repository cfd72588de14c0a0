using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Xunit;
using Zallevia.FunctionTool.ElreVia;
using Zallevia.Tool.Contract;
using Zallevia.ToolSuite.SDK.Threading;

// The function tool shuts log4net down when it is disposed: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SuiteTool.Tests
{
    public class FunctionToolTests
    {
        internal class HostWithoutServices : IHost
        {
            public Guid InstanceGuid => Guid.Empty;

            public Task<IEnumerable<IServiceToken<TService>>> GetServicesAsync<TService>() =>
                Task.FromResult(Enumerable.Empty<IServiceToken<TService>>());

            public Task<IEnumerable<IServiceToken<TService>>> GetServicesAsync<TService>(Guid sourceInstanceGuid) => GetServicesAsync<TService>();

            public Task<ILogger> CreateLoggerAsync() => Task.FromResult<ILogger>(null);
        }

        private static FieldInfo Field(string name) =>
            typeof(ElreViaFunctionTool).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);

        [Fact]
        public void DisposingASessionThatNeverOpenedElreviaCreatesNoElreviaControl()
        {
            // Its constructor needs WPF's Application, which Mono lacks: the test sets up the static part and what Dispose reads.
            RuntimeHelpers.RunClassConstructor(typeof(ElreViaFunctionTool).TypeHandle);
            var tool = (ElreViaFunctionTool)FormatterServices.GetUninitializedObject(typeof(ElreViaFunctionTool));
            Field("_loggerRunner").SetValue(tool, new SynchronizedTaskRunner());
            Field("_host").SetValue(tool, new HostWithoutServices());

            tool.Dispose();

            Assert.Null(Field("_elreviaControl").GetValue(tool));
        }
    }
}
