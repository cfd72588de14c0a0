using System;
using System.Collections;
using System.Linq;
using _3S.ElreVia.Visualization;
using _3S.ElreVia.VisualElem;
using Xunit;

namespace IdeApi.Tests
{
    public class VisualElemTests
    {
        class GroupRight : IVisuAccessRightInfo
        {
            public string GroupName { get; set; }
            public int GroupId { get; set; }
            public VisuAccessRightType AccessRight { get; set; }
        }

        // The host has its visualization components loaded.
        static VisualElemTests() => typeof(VisuAccessRightInHotkey).GetHashCode();

        [Fact]
        public void HotkeyChangeIsDecodedIntoItsField()
        {
            Assert.Equal("F5", new VisualElementHotkeyConfigurationChangedEventArgs(VisualElementHotkeyConfigurationChangedValue.Keyname, "F5", 7).KeyName);
            var e = new VisualElementHotkeyConfigurationChangedEventArgs(VisualElementHotkeyConfigurationChangedValue.RaisedEvents, HotkeyRaiseEvents.MouseUp, 7);
            Assert.Equal(HotkeyRaiseEvents.MouseUp, e.HotkeyEvents);
            Assert.False(e.Shift);
            Assert.Equal(7, e.ElementId);
        }

        [Fact]
        public void HotkeyChangeWithoutValueThrows() =>
            Assert.Throws<ArgumentNullException>(() => new VisualElementHotkeyConfigurationChangedEventArgs(VisualElementHotkeyConfigurationChangedValue.ModifierAlt, null, 1));

        [Fact]
        public void ElementAccessRightsBecomeHotkeyAccessRights()
        {
            var rights = new ArrayList
            {
                new GroupRight { GroupId = 1, GroupName = "Operators", AccessRight = VisuAccessRightType.Operable },
                new GroupRight { GroupId = 2, GroupName = "Guests", AccessRight = VisuAccessRightType.OnlyVisible },
            };
            var e = new VisualElementHotkeyConfigurationChangedEventArgsWithAccessRights(VisualElementHotkeyConfigurationChangedValue.AccessRightsFromElem, rights, 3, rights);
            var hotkeyRights = e.HotkeyAccessRightsFromElement.ToList();
            Assert.Equal(new[] { "Operators:1:True", "Guests:2:False" }, hotkeyRights.Select(r => r.GroupName + ":" + r.GroupId + ":" + r.IsOperable));
        }

        [Fact]
        public void NoElementAccessRightsGiveNull() =>
            Assert.Null(new VisualElementHotkeyConfigurationChangedEventArgsWithAccessRights(VisualElementHotkeyConfigurationChangedValue.AccessRightsFromElem, new ArrayList(), 3, new ArrayList()).HotkeyAccessRightsFromElement);

        [Fact]
        public void ElementChangedArgsCarryTheChangedNodes()
        {
            var nodes = new ITypeNode[0];
            VisualElementChangedEventArgs seen = null;
            VisualElementChangedHandler handler = (sender, args) => seen = args;
            handler(this, new VisualElementChanged2EventArgs(nodes));
            Assert.Same(nodes, seen.ChangedNodes);
            Assert.False(((VisualElementChanged2EventArgs)seen).ResizeOnly);
        }
    }
}
