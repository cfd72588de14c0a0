/*
 * Supplies the suite's data repository with the disabled object commands as one dataset under a
 * fixed identifier. The stream comes from the command manager's serializer, inside
 * ElreVia.Singleton.Invoke at normal dispatcher priority.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Threading;
using Zallevia.ToolData.Contract;

namespace Zallevia.FunctionTool.ElreViaService
{
    internal class DisabledObjectCommandsDataSet : IDataSet
    {
        public const string DefaultIdentifier = "DisabledObjectCommands.json";

        private static readonly IEnumerable<KeyValuePair<string, string>> _defaultMetaData = new KeyValuePair<string, string>[0];

        public string Identifier => DefaultIdentifier;

        public string DataType => string.Empty;

        /// <summary>
        /// A new Guid is built on each read, but it always has the same value.
        /// </summary>
        public Guid TargetGuid => new Guid("{C9655C1B-8870-45EA-9E4D-B2DA706A4BFF}");

        public DataScope DataScope => DataScope.DataRepository;

        public Stream CreateDataStream()
        {
            return ElreVia.Singleton.Invoke<Stream>(() => ElreVia.Singleton.CommandManager.SerializeDisabledObjectCommands(), DispatcherPriority.Normal);
        }

        public IEnumerable<KeyValuePair<string, string>> Metadata => _defaultMetaData;

        /// <summary>
        /// This class holds nothing to release.
        /// </summary>
        public void Dispose()
        { }
    }
}
