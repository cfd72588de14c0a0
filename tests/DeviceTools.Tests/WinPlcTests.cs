using System;
using System.Linq;
using Xunit;
using Zallevia.Common.Contract.Log;
using Zallevia.ComponentData.Contract;
using Zallevia.DeviceTool.ElreVia.WinPlc;
using Zallevia.DeviceTool.ElreVia.WinPlc.Master;
using Zallevia.ElreVia.Contract;
using Zallevia.Tool.ToolToToolContractAgreements;

namespace DeviceTools.Tests
{
    public class WinPlcTests
    {
        static WinPlcTests()
        {
            // The suite hands its log manager to the tools before they run.
            if (LogInstances.Manager == null)
                LogInstances.Init(Fake<ILogManager>.Of((m, a) => Fake<ILogAdapter>.Of()));
        }

        [Fact]
        public void Device_identification_is_read_from_type_id_and_version()
        {
            var identification = DeviceIdentificationFactory.Parse("4096;0000 0001;1.0.0.0");

            Assert.Equal(4096, identification.Type);
            Assert.Equal("0000 0001", identification.Id);
            Assert.Equal("1.0.0.0", identification.Version);
        }

        [Fact]
        public void A_malformed_identification_is_refused()
        {
            Assert.False(DeviceIdentificationFactory.TryParse("PLC;0000 0001", out _));
            Assert.Throws<FormatException>(() => DeviceIdentificationFactory.Parse("4096"));
        }

        [Fact]
        public void A_master_that_cannot_be_added_gives_an_error_result()
        {
            var repository = Fake<ICdsDeviceRepository>.Of((m, a) => new ICdsDeviceDescription[0]);
            var elrevia = Fake<IGenericElreVia>.Of((m, a) => m.GetGenericArguments()[0] == typeof(ICdsDeviceRepository) ? repository : null);
            var parameters = Fake<IParameterSet>.Of((m, a) => m.Name == "GetValue" ? "64;0000 0002" : null);
            var connector = Fake<IConnector>.Of((m, a) => m.Name == "get_ParameterSet" ? parameters : null);

            var result = new FieldbusManager(new Lazy<IGenericElreVia>(() => elrevia)).AddMaster(Guid.NewGuid(), connector);

            Assert.True(result.HasErrors);
        }

        [Fact]
        public void A_connector_without_device_identification_is_named_missing()
        {
            var parameters = Fake<IParameterSet>.Of((m, a) => null);
            var connector = Fake<IConnector>.Of((m, a) => m.Name == "get_ParameterSet" ? parameters : null);

            var error = Assert.Throws<CdsException>(() => new FieldbusManager(null).AddMaster(Guid.NewGuid(), connector));

            Assert.Contains("Missing ElreviaDeviceIdentification parameter", error.Message);
        }

        [Fact]
        public void An_unknown_fieldbus_type_is_named_in_its_error()
        {
            var factory = new FieldbusMasterManagerFactory(null);
            factory.GetMasterManager(1);

            var error = Assert.Throws<NotImplementedException>(() => factory.GetMasterManager(2).AddMasterNode(Guid.Empty, default));

            Assert.EndsWith("type: 2", error.Message);
        }

        [Fact]
        public void The_manifest_describes_the_tool_and_its_catalogue()
        {
            var manifest = new WinPlcManifest(null);

            Assert.Equal("WinPLC", manifest.Id);
            Assert.Equal(WinPlcManifest.WinPlcToolGuid, manifest.ToolGuid);
            Assert.Equal("true", manifest.Metadata["EmbeddedDeviceTool"]);
            Assert.Equal("2", manifest.Metadata["MajorCompatibility_V2"]);
            Assert.Equal(0x89, Convert.FromBase64String(manifest.Metadata["ToolImage_V0.1"])[0]);
            Assert.Contains("WinPLC device tool", manifest.Metadata[WinPlcManifest.ReleaseNotesName]);
            var product = manifest.CatalogData.CatalogItems.Single().MainEngineeringComponent.Product;
            var identification = product.ParameterSet.Single(p => p.Name == ParameterName.ElreviaDeviceIdentification).GetValue<string>();
            Assert.Equal(4096, DeviceIdentificationFactory.Parse(identification).Type);
        }
    }
}
