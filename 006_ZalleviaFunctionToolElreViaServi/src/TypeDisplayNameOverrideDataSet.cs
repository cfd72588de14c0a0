/*
 * Describes the stored data set for the project's type display name overrides, with a fixed
 * identifier, an empty data type, a fixed target GUID, node scope and no metadata. Its stream is
 * built on demand by serializing the overrides from the project structure through the core
 * singleton's Invoke.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Threading;

using Zallevia.ToolData.Contract;

namespace Zallevia.FunctionTool.ElreViaService
{
	internal class TypeDisplayNameOverrideDataSet : IDataSet
	{
		public const string DefaultIdentifier = "TypeDisplayNameOverrides.json";

		/// <summary>
		/// Concatenation of DataType and Name (if necessary)
		/// </summary>
		public string Identifier => DefaultIdentifier;

		/// <summary>
		/// Data type identifying the contents of this data set
		/// </summary>
		public string DataType => string.Empty;

		/// <summary>
		/// Target identifier of this data set
		/// </summary>
		public Guid TargetGuid => new Guid("{C9655C1B-8870-45EA-9E4D-B2DA706A4BFF}");

		/// <summary>
		/// Persistence scope - Project, Node or Project & Node
		/// </summary>
		public DataScope DataScope => DataScope.Node;

		/// <summary>
		/// Create a read data stream that can be created and disposed multiple times
		/// </summary>
		/// <returns>Data stream</returns>
		public Stream CreateDataStream()
		{
			var core = ElreVia.Singleton;

			// The serialization sits inside a delegate so that Invoke runs it at Normal dispatcher
			// priority; the default token can never be cancelled.
			Func<Stream> serialize = () => ElreVia.Singleton.ProjectManager
				.ProjectStructure
				.SerializeTypeDisplayNameOverrides();

			return core.Invoke(serialize, DispatcherPriority.Normal, default(CancellationToken));
		}

		/// <summary>
		/// Any metadata associated with this dataset.
		/// </summary>
		public IEnumerable<KeyValuePair<string, string>> Metadata => _defaultMetaData;

		/// <summary>
		/// One shared empty array serves every instance, so Metadata yields no pairs and allocates
		/// nothing.
		/// </summary>
		private static readonly KeyValuePair<string, string>[] _defaultMetaData
			= Array.Empty<KeyValuePair<string, string>>();

		/// <summary>
		/// Ctor
		/// </summary>
		public TypeDisplayNameOverrideDataSet() { }

		/// <summary>
		/// Standard disposal pattern
		/// </summary>
		public void Dispose()
		{
		}
	}
}
