using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Core.Online.GwClient;
using _3S.ElreVia.DeviceObject;
using Xunit;
using Zallevia.ElreVia.Contract.Runtime;
using Zallevia.ElreVia.Contract.Scan;
using Zallevia.FunctionTool.ElreViaService;
using Zallevia.FunctionTool.ElreViaService.Scan;

namespace ElreViaService.Tests
{
    public class ScanTests
    {
        /// <summary>A connected gateway that finds one device for any address.</summary>
        private class Gateway : IGateway2, ITargetDescription3, IDeviceAddress
        {
            public bool IsConnected { get; private set; } = true;
            public Guid GatewayGuid => Guid.Empty;
            public string Name => "Gateway";
            public Guid DriverGuid => Guid.Empty;
            public GatewayFlags Flags => GatewayFlags.None;
            public IDeviceAddress Address => this;
            public void Connect() => IsConnected = true;
            public void Disconnect() => IsConnected = false;
            public void EndResolveBlockDriverAddress(IAsyncResult asyncResult) { }

            public IAsyncResult BeginResolveBlockDriverAddress(BlockDriverType type, byte flags, byte timeout, byte[] address, TargetFoundCallback targetFound, AsyncCallback callback, object state)
            {
                var done = new TaskCompletionSource<object>(state);
                done.SetResult(null);
                targetFound(this, done.Task);
                callback(done.Task);
                return done.Task;
            }
        }

        /// <summary>A device that answers every service with the tag it is given.</summary>
        private class Device : IOnlineDevice, IServiceWriter, IComplexTagWriter, IDataTagWriter
        {
            private readonly FakeTag _answer;

            public Device(FakeTag answer) => _answer = answer;

            public bool IsConnected => true;
            public void Connect() { }
            public void Disconnect() { }
            public IServiceWriter CreateService(long serviceGroup, int service) => this;
            public IServiceReader ExecuteService(IServiceWriter writer) => _answer;
            public IComplexTagWriter AddComplexTag(ushort tagId) => this;
            public IDataTagWriter AddDataTag(int tagId, ContentAlignment alignment) => this;
            public void Write(ushort value) { }
            public void Write(uint value) { }
            public void AlignWithFillByte(byte fillByte) { }
        }

        [Fact]
        public async Task Resolving_an_address_leaves_an_already_connected_gateway_connected()
        {
            var gateway = new Gateway();

            var address = await OnlineHelper.GetDeviceAddressForIpAddressAsync(IPAddress.Loopback, 11740, gateway, CancellationToken.None);

            Assert.Same(gateway, address);
            Assert.True(gateway.IsConnected);
        }

        [Fact]
        public async Task A_truncated_scan_answer_is_reported_as_failed()
        {
            var answer = new FakeTag(0, new FakeTag(0x81, new FakeTag(3, new object[0])));

            var result = await ScanJob.RunAsync(new Device(answer), new ScanRoot(1, 0), null, CancellationToken.None);

            Assert.Equal(CmpError.CMPERR_FAILED, result.ErrorCode);
        }

        [Fact]
        public void Parser_reads_the_error_code_and_the_connectors_with_their_parameters()
        {
            var answer = new FakeTag(0,
                new FakeTag(1, (ushort)0),
                new FakeTag(129,
                    new FakeTag(2, (ushort)0x40, (ushort)1),
                    new FakeTag(3, 7, (ushort)2, (ushort)0, new byte[] { 1, 2 })));

            var connectors = new ScanResultParser(answer).ReadData(out var errorCode);

            Assert.Equal(0, errorCode);
            var connector = (ScanConnector)connectors.Single();
            Assert.Equal(0x40, connector.DeviceType);
            var parameter = (ScanParameter)connector.Parameters.Single();
            Assert.Equal(7, parameter.ParameterID);
            Assert.Equal(new byte[] { 1, 2 }, ((ByteData)parameter.Data).Data);
        }

        [Fact]
        public void A_scanned_device_takes_its_identification_from_the_matching_description()
        {
            var device = new ScannedDevice { DeviceTypeName = "Drive" };
            device.AddMultiDevDesc(new List<IDeviceDescription> { new FakeDescription("Other", "1.0"), new FakeDescription("Drive", "2.0") });

            Assert.Equal("2.0", device.DevIdentification.Version);
            Assert.Equal("2.0", ((ICdsScannedDevice)device).DevIdentification.Version);
            Assert.Equal(2, ((ICdsScannedDevice)device).DeviceDescriptions.Count());
        }
    }
}
