using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Device;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.DeviceObject;
using Zallevia.FunctionTool.ElreViaService;
using Zallevia.ToolSuite.SDK.Data;

namespace ElreViaService.Tests
{
    /// <summary>An ElreVia service on the calling thread, with no host services.</summary>
    internal static class TestElreVia
    {
        private class NoHostServices : IHostServiceProvider
        {
            public Task<IEnumerable<T>> GetServicesAsync<T>() => Task.FromResult(Enumerable.Empty<T>());
        }

        public static ElreVia Create(string profileName = "Test") =>
            new ElreVia(Dispatcher.CurrentDispatcher, profileName, new Version(1, 0), true, new object[0], true, new NoHostServices(), false, null);

        public static void Release(ElreVia elreVia) => ((IDisposable)elreVia.DataService).Dispose();
    }

    internal class MemoryBuffer : IBuffer
    {
        private readonly byte[] _data;

        public MemoryBuffer(byte[] data) => _data = data;

        public Stream Open() => new MemoryStream(_data);

        public string Name => "buffer";

        public bool IsDisposed { get; private set; }

        public long Length => _data.Length;

        public void Dispose() => IsDisposed = true;
    }

    internal class FakeIdentification : IDeviceIdentification
    {
        public int Type { get; set; }

        public string Id { get; set; }

        public string Version { get; set; }
    }

    internal class FakeDescription : IDeviceDescription
    {
        private class Info : IDeviceInfo
        {
            public string Name { get; set; }
            public string Description => null;
            public string Vendor => null;
            public string OrderNumber => null;
            public int[] Categories => null;
            public string[] Families => null;
            public string Custom => null;
        }

        public FakeDescription(string name, string version, int type = 4096)
        {
            DeviceInfo = new Info { Name = name };
            DeviceIdentification = new FakeIdentification { Type = type, Id = name, Version = version };
        }

        public IDeviceIdentification DeviceIdentification { get; }
        public IDeviceInfo DeviceInfo { get; }
        public bool AllowTopLevel => true;
        public bool HideInCatalogue => false;
        public IList Connectors => new ArrayList();
        public IList CustomItems => new ArrayList();
        public IParameterSet DeviceParameterSet => null;
    }

    /// <summary>A service tag: a data tag reads its values in order, a complex tag lists its sub tags.</summary>
    internal class FakeTag : IServiceTagReader, IServiceReader
    {
        private readonly Queue<object> _values;
        private readonly List<IServiceTagReader> _tags;

        public FakeTag(ushort tagId, params object[] values)
        {
            TagId = tagId;
            IsDataTag = true;
            _values = new Queue<object>(values);
        }

        public FakeTag(ushort tagId, params FakeTag[] tags)
        {
            TagId = tagId;
            _tags = tags.Cast<IServiceTagReader>().ToList();
        }

        public bool IsDataTag { get; }
        public ushort TagId { get; }
        public ByteOrder ByteOrder => ByteOrder.LittleEndian;
        public ushort ReadUShort() => (ushort)_values.Dequeue();
        public int ReadInt() => (int)_values.Dequeue();
        public byte[] ReadBytes() => (byte[])_values.Dequeue();
        public IEnumerator<IServiceTagReader> GetEnumerator() => (_tags ?? new List<IServiceTagReader>()).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The language model's scanner: "IF" is a keyword, everything else an identifier.</summary>
    [TypeGuid("{5A0B6C1E-2F3D-4E5A-9B8C-7D6E5F4A3B2C}")]
    public class FakeLanguageModel : ILanguageModelManager17
    {
        private class Token : IToken
        {
            public TokenType Type { get; set; }
        }

        private class Scanner : IScanner
        {
            private readonly string _text;

            public Scanner(string text) => _text = text;

            public TokenType GetNext(out IToken token) => (token = new Token { Type = _text == "IF" ? (TokenType)1 : TokenType.Identifier }).Type;

            public Operator GetOperator(IToken token) => Operator.Unknown;
        }

        public bool IsExcludedFromBuild(int projectHandle, Guid objectGuid) => false;
        public IScanner CreateScanner(string text) => new Scanner(text);
        public IScanner CreateScanner(string text, bool a, bool b, bool c, bool d) => new Scanner(text);
    }
}
