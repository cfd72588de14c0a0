using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xunit;
using Zallevia.Common.Contract;
using Zallevia.ComponentData.Contract;
using Zallevia.ElreVia.Contract;
using Zallevia.ElreVia.Contract.Command;
using Zallevia.ElreVia.Contract.View;
using Zallevia.EngineeringTool.GenericElreviaDevice.GenericElreviaDeviceServices;
using Zallevia.EngineeringTool.GenericElreviaDevice.ServiceProviders;
using Zallevia.Tool.Contract;

namespace DeviceTools.Tests
{
    public class GenericElreviaDeviceTests
    {
        /// <summary>A host that offers the given services: the first whose type is asked for.</summary>
        private static IHost Host(params object[] services) => Fake<IHost>.Of((m, a) =>
        {
            if (!m.IsGenericMethod)
                return null;
            var type = m.GetGenericArguments()[0];
            var tokenType = typeof(IServiceToken<>).MakeGenericType(type);
            Func<MethodInfo, object[], object> answer = (tm, ta) => tm.Name == "get_Service" ? services.First(type.IsInstanceOfType) : null;
            var token = typeof(Fake<>).MakeGenericType(tokenType).GetMethod("Of", BindingFlags.Static | BindingFlags.Public).Invoke(null, new object[] { answer });
            var tokens = Array.CreateInstance(tokenType, 1);
            tokens.SetValue(token, 0);
            return typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(typeof(IEnumerable<>).MakeGenericType(tokenType)).Invoke(null, new object[] { tokens });
        });

        [Fact]
        public void The_device_node_is_renamed_after_the_component_with_invalid_characters_replaced()
        {
            var nodeGuid = Guid.NewGuid();
            string newName = null;
            var slaveParameters = Fake<IParameterSet>.Of((m, a) =>
                m.Name == "get_ParametersChanged" ? new EventSource<IParameterSet, string[]>()
                : m.Name == "ContainsParameter" ? true
                : m.Name == "GetValue" && m.ReturnType == typeof(Guid) ? (object)nodeGuid
                : m.Name == "GetValue" ? "65;0000 0003;1.0" : null);
            var slave = Fake<IConnector>.Of((m, a) =>
                m.Name == "get_Role" ? ConnectorRole.EtherCat
                : m.Name == "get_ConnectionType" ? ElreviaStatus.EtherCatConnectionGuid
                : m.Name == "get_ParameterSet" ? (object)slaveParameters : null);
            var connectors = Fake<IConnectorList>.Of((m, a) => new[] { slave });
            var mainParameters = Fake<IParameterSet>.Of((m, a) => m.Name == "ContainsParameter" ? true : (object)"GenericElreviaEtherCatSlave");
            var main = Fake<IEngineeringComponent>.Of((m, a) => m.Name == "get_Connectors" ? connectors : (object)mainParameters);
            var component = Fake<IComponent>.Of((m, a) =>
                m.Name == "get_Name" ? new LocalizableString { DefaultValue = "1st Motor-A" }
                : m.Name == "get_PropertyChanged" ? new EventSource<IComponent, string>()
                : m.Name == "get_MainEngineeringComponent" ? (object)main : null);
            var node = Fake<ICdsPSNode>.Of((m, a) => m.Name == "get_Name" ? "Motor" : (object)nodeGuid);
            var projectStructure = Fake<ICdsProjectStructure>.Of((m, a) => m.Name == "Rename" ? (newName = (string)a[1]) != null : (object)node);
            var elrevia = Fake<IElreVia>.Of((m, a) =>
                m.Name == "get_WorkspaceManager" ? Fake<IWorkspaceManager>.Of((wm, wa) => Fake<IWorkspace>.Of())
                : m.Name == "get_DeviceRepository" ? Fake<ICdsDeviceRepository>.Of((rm, ra) => new ICdsDeviceDescription[0])
                : m.Name == "get_OnlineManager" ? Fake<ICdsOnlineManager2>.Of((om, oa) => om.Name == "get_IsInitialized" ? true
                    : (object)Fake<ICdsOnlineDeviceHost2>.Of((hm, ha) => hm.Name == "GetModuleStatus" ? null : new EventSource<ICdsOnlineDeviceHost, CdsOnlineDeviceConnectionState>()))
                : m.Name == "get_CommandManager" ? Fake<ICdsCommandManager>.Of()
                : m.Name == "get_ProjectManager" ? (object)Fake<ICdsProjectManager>.Of((pm, pa) => projectStructure) : null);
            var genericElrevia = Fake<IGenericElreVia>.Of((m, a) => m.GetGenericArguments()[0] == typeof(ICdsDeviceRepositoryEvents)
                ? Fake<ICdsDeviceRepositoryEvents>.Of((em, ea) => new EventSource<ICdsDeviceRepositoryEvents, ICdsDeviceRepositoryEventArgs>())
                : null);
            var host = Host(Fake<IComponentDataService>.Of((m, a) => component), elrevia, genericElrevia);

            // The tool services come after the status and build the WPF views, which Mono lacks.
            Record.Exception(() => new ServiceProvider().Initialize(host));

            Assert.Equal("st_Motor_A", newName);
        }
    }
}
