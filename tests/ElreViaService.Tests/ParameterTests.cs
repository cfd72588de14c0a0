using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using _3S.ElreVia.DeviceObject;
using Xunit;
using Zallevia.ElreVia.Contract.Parameter;
using Zallevia.FunctionTool.ElreViaService.Parameter;

namespace ElreViaService.Tests
{
    public class ParameterTests
    {
        private class Sect : IParameterSection3
        {
            public Sect(int id, params IParameterSection[] subSections)
            {
                Id = id;
                SubSections = subSections;
            }

            public int Id { get; }
            public IEnumerable<IParameterSection> SubSections { get; }
            public string Name => "S" + Id;
            public string Description => null;
            public IParameterSection Section => null;
            public void SetName(IStringRef name) { }
            public void SetDescription(IStringRef description) { }
            public IParameterSection AddSubSection(IStringRef name, IStringRef description, int index) => null;
            public void RemoveSubSection(IParameterSection section) { }
        }

        private class Set5 : IParameterSet5
        {
            public IParameterSection[] Sections = { new Sect(1, new Sect(2)) };

            public event EventHandler<ParameterEventArgs> ParameterRemoved;
            public IDataElement this[string identifier] => null;
            public IEnumerator GetEnumerator() => Enumerable.Empty<IParameter>().GetEnumerator();
            public IParameter GetParameter(long id) => null;
            public IParameter AddParameter(long id, string name, AccessRight onlineAccess, AccessRight offlineAccess, ChannelType channelType, string type) => null;
            public void RemoveParameter(long id) { }
            public string EditorName => "Editor";
            public bool AlwaysMapping { get; set; }
            public AlwaysMappingMode AlwaysMappingMode { get; set; }
            public IStringTable StringTable => null;
            public IParameter AddParameter(long id, IStringRef name, IStringRef description, AccessRight onlineAccess, AccessRight offlineAccess, ChannelType channelType, string type, IParameterSection section) => null;
            public IParameterSection[] GetTopLevelSections() => Sections;
            public IParameterSection AddParameterSection(IStringRef name, IStringRef description, int index) => null;
            public void RemoveParameterSection(IParameterSection section) { }
            public void BeginUpdate() { }
            public void EndUpdate() { }
        }

        private class Set6 : Set5, IParameterSet6
        {
            public IParameter AddParameter(XmlElement xmlElement, IParameterSection section) => null;
            public IParameterSection AddParameterSection(XmlElement xmlElement) => null;
        }

        private static ParameterSet2 Wrap(IParameterSet set) => (ParameterSet2)set.Wrap();

        [Fact]
        public void Sections_are_found_at_the_top_level_and_below()
        {
            var set = Wrap(new Set6());

            Assert.Equal("S1", set.GetSection(1).Name);
            Assert.Equal("S2", set.GetSection(2).Name);
            Assert.Null(set.GetSection(null));
        }

        [Fact]
        public void Sets_of_version_5_and_6_are_wrapped_alike_but_only_6_adds_from_XML()
        {
            var set5 = Wrap(new Set5());
            var set6 = Wrap(new Set6());

            Assert.False(set5.SupportsAddXml);
            Assert.True(set6.SupportsAddXml);
            Assert.Equal("Editor", set5.EditorName);
        }
    }
}
