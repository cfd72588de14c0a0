using System;
using System.Linq;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.DeviceObject;
using Xunit;
using Zallevia.FunctionTool.ElreViaService;

namespace ElreViaService.Tests
{
    public class DeviceTests
    {
        [Theory]
        [InlineData("4096;0000 0001;1.0", true)]
        [InlineData("4102", true)]
        [InlineData("64;0000 0002;1.0", false)]
        [InlineData(null, false)]
        public void PLCs_are_the_device_types_4096_and_4102(string identification, bool isPlc)
        {
            Assert.Equal(isPlc, new DeviceRepository().IsPLC(identification));
        }

        [Fact]
        public void Devices_sort_by_name_then_by_version_number()
        {
            var devices = new IDeviceDescription[] { new FakeDescription("B", "1.0"), new FakeDescription("A", "1.10"), new FakeDescription("A", "1.9") };

            var sorted = new DeviceRepository().SortDevicesByNameAndVersion(devices);

            Assert.Equal(new[] { "A 1.9", "A 1.10", "B 1.0" }, sorted.Select(d => d.DeviceInfo.Name + " " + d.DeviceIdentification.Version));
        }

        [Theory]
        [InlineData("1 my-device", "_1_my_device")]
        [InlineData("IF", "IF_")]
        [InlineData(" ", "Device")]
        public void Device_names_become_valid_identifiers(string name, string expected)
        {
            Assert.Equal(expected, new NameHelper().BuildValidDeviceName(name));
        }

        [Fact]
        public void Event_adapters_read_through_and_forward_a_cancel()
        {
            var adding = new ObjectAddingEventArgs3(1, Guid.NewGuid(), "Dev", 2, Guid.NewGuid());
            var args = new CdsObjectAddingEventArgs(adding);
            Assert.Equal(adding.NewGuid, args.ObjectGuid);
            Assert.False(args.Canceled);

            args.Cancel("no");

            Assert.True(args.Canceled);
            Assert.Equal("no", adding.Exception.Message);
            Assert.Equal("no", args.CancelReason);

            var moving = new CdsObjectMovingEventArgs(new ObjectMovingEventArgs(1, Guid.NewGuid(), Guid.Empty, 0, Guid.NewGuid(), 3));
            Assert.Equal(3, moving.NewIndex);
        }
    }
}
