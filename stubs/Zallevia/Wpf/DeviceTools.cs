// Stands in for the Zallevia suite's contracts and SDK (Zallevia.ComponentData.Contract, .ComponentData.Json, .ElreVia.Contract,
// .Tool.Contract, .Tool.ToolToToolContractAgreements.EtherCat, .ToolSuite.SDK(.Data), .SuiteUI.PlugInSide.Dialog): what the
// WinPLC device tool (003) and the generic ElreVia device tool (004) call of the suite.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Zallevia.ComponentData.Contract
{
	/// <summary>A text with its default (untranslated) value.</summary>
	public class LocalizableString
	{
		public string DefaultValue { get; set; }

		public string Value { get; set; }

		public override string ToString() => Value ?? DefaultValue;
	}

	public interface IItemBase
	{
		IParameterSet ParameterSet { get; }
	}

	public interface IEngineeringProduct : IItemBase
	{
		string OrderCode { get; }
	}

	public interface IConnectorList : IItemList<IConnector>
	{
		IEnumerable<IConnector> GetConnectors(string name, ConnectorRole role, Guid? connectionType);
	}

	public interface IImportComponents
	{
		int Count { get; }

		List<ComponentItemData> ExportData();

		void Clear();
	}

	public interface IComponentDataService2 : IComponentDataService
	{
	}

	/// <summary>Points at a connector: component, engineering component and connector id.</summary>
	public class EndpointRef : IEndpointReference
	{
		public EndpointRef(Guid componentId, Guid engineeringComponentId, Guid connectorId)
		{
			ComponentId = componentId;
			EngineeringComponentId = engineeringComponentId;
			ConnectorId = connectorId;
		}

		public Guid ComponentId { get; }

		public Guid EngineeringComponentId { get; }

		public Guid ConnectorId { get; }
	}

	/// <summary>A catalogue: the components a tool offers.</summary>
	public class CatalogData
	{
		public List<CatalogItemData> CatalogItems { get; set; } = new List<CatalogItemData>();
	}

	/// <summary>A component that a catalogue offers.</summary>
	public class CatalogItemData : ComponentItemData
	{
	}

	public class ComponentItemData
	{
		public LocalizableString Name { get; set; }

		public ProductData Product { get; set; }

		public EngineeringComponentData MainEngineeringComponent { get; set; }

		public List<ComponentItemData> Children { get; set; }
	}

	public class EngineeringComponentData
	{
		public ProductData Product { get; set; }

		public List<ConnectorData> Connectors { get; set; }
	}

	public class ProductData
	{
		public string OrderCode { get; set; }

		public List<ParameterData> ParameterSet { get; set; }
	}

	public class ConnectorData
	{
		public ConnectorRole Role { get; set; }

		public Guid ConnectionType { get; set; }

		public List<ParameterData> ParameterSet { get; set; }
	}

	public class ParameterData
	{
		public string Name { get; set; }

		public object Value { get; set; }

		public T GetValue<T>() => Value is T value ? value : (T)Convert.ChangeType(Value, typeof(T));
	}
}

namespace Zallevia.ComponentData.Json
{
	public static class ComponentDataJsonSettings
	{
		public static readonly JsonSerializerSettings Default = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
	}
}

namespace Zallevia.ElreVia.Contract
{
	public class CdsException : Exception
	{
		public CdsException(string message)
			: base(message)
		{
		}

		public CdsException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}

namespace Zallevia.Tool.Contract
{
	public interface IToolActivationService
	{
		Task ActivateAsync(IProgress<(string state, string progress)> progress, CancellationToken ct);
	}
}

namespace Zallevia.Tool.ToolToToolContractAgreements.EtherCat
{
	public static class EtherCatSlaveInConnectorParameters
	{
		public const string ElreviaEtherCatSlaveDeviceIdentificationParameter = "ElreviaEtherCatSlaveDeviceIdentification";

		public const string ElreviaEtherCatSlaveDeviceObjectIdParameter = "ElreviaEtherCatSlaveDeviceObjectId";
	}
}

namespace Zallevia.ToolSuite.SDK
{
	public static class EnumerableExtensions
	{
		/// <summary>The items and, depth first, the children of those the predicate lets through.</summary>
		public static IEnumerable<T> Flatten<T>(this IEnumerable<T> items, Func<T, IEnumerable<T>> children, Func<T, bool> predicate)
		{
			foreach (var item in items.Where(predicate))
			{
				yield return item;
				foreach (var child in Flatten(children(item), children, predicate))
					yield return child;
			}
		}
	}
}

namespace Zallevia.ToolSuite.SDK.Data
{
	/// <summary>A buffer in memory: what is written into the stream Open gives is read back by the next Open.</summary>
	public class SegmentedMemoryBuffer : IBuffer
	{
		private byte[] _data = new byte[0];

		public string Name { get; set; }

		public bool IsDisposed { get; private set; }

		public long Length => _data.Length;

		public Stream Open() => new BufferStream(this);

		public void Dispose() => IsDisposed = true;

		private class BufferStream : MemoryStream
		{
			private readonly SegmentedMemoryBuffer _buffer;

			public BufferStream(SegmentedMemoryBuffer buffer)
			{
				_buffer = buffer;
				Write(buffer._data, 0, buffer._data.Length);
				Position = 0;
			}

			protected override void Dispose(bool disposing)
			{
				if (disposing)
					_buffer._data = ToArray();
				base.Dispose(disposing);
			}
		}
	}
}

namespace Zallevia.SuiteUI.PlugInSide.Dialog
{
	/// <summary>A progress dialog's text; FireCompletedAsync tells the suite it is done.</summary>
	public class ProgressDialog : Zallevia.SuiteUI.Contract.Dialog.IProgressDialog
	{
		public string Caption { get; set; }

		public string Message { get; set; }

		public Task FireCompletedAsync() => Task.CompletedTask;
	}
}
