// Stands in for the Zallevia suite's contracts and SDK (Zallevia.ToolData.Contract, .Shortcuts.Contract, .ComponentData.Contract,
// .Telemetry.Contract, .Tool.ToolToToolContractAgreements, .SuiteUI.*, .ToolSuite.SDK.ElreVia): what the tools call of the suite.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using Zallevia.Common.Contract;

namespace Zallevia.ToolData.Contract
{
	public enum DataScope
	{
		Local,
		Node,
		DataRepository,
	}

	public interface IDataSetIdentifier
	{
		string Identifier { get; }
	}

	public interface IDataSet : IDataSetIdentifier, IDisposable
	{
		string DataType { get; }

		Guid TargetGuid { get; }

		DataScope DataScope { get; }

		IEnumerable<KeyValuePair<string, string>> Metadata { get; }

		Stream CreateDataStream();
	}

	public interface ITransaction
	{
		void AddDataSet(IDataSet dataSet);

		void RemoveDataSet(IDataSetIdentifier dataSet);
	}

	public class SaveRequiredEventArgs : EventArgs
	{
		public bool IsSaveRequired { get; set; }
	}

	public interface IToolDataService : IDisposable
	{
		Task SaveAsync(ITransaction transaction);

		Task LoadAsync(IEnumerable<IDataSet> dataSets);

		Task<IEnumerable<IDataSet>> CopyToAsync();

		Task PasteFromAsync(IEnumerable<IDataSet> dataSets);

		Task ResetAsync();

		bool IsSaveRequired { get; }

		event EventHandler<SaveRequiredEventArgs> IsSaveRequiredChanged;
	}

	public interface IToolDataService1 : IToolDataService
	{
		void SetProjectName(string projectName);
	}
}

namespace Zallevia.Shortcuts.Contract
{
	/// <summary>A key with its modifiers; equal when key and modifiers are.</summary>
	public struct KeyData
	{
		public KeyData(Key key, ModifierKeys modifiers)
		{
			Key = key;
			Modifiers = modifiers;
		}

		public Key Key { get; }

		public ModifierKeys Modifiers { get; }
	}

	public class KeyDataForAction : IEquatable<KeyDataForAction>
	{
		public Guid ActionId { get; set; }

		public bool IsGlobal { get; set; }

		public KeyData KeyData { get; set; }

		public bool Equals(KeyDataForAction other) => other != null && ActionId == other.ActionId && IsGlobal == other.IsGlobal && KeyData.Equals(other.KeyData);

		public override bool Equals(object obj) => Equals(obj as KeyDataForAction);

		public override int GetHashCode() => ActionId.GetHashCode() ^ KeyData.GetHashCode();
	}
}

namespace Zallevia.Shortcuts.Contract.ActionService
{
	public interface IAction
	{
	}

	public interface IActionService
	{
	}

	public interface IActionService2 : IActionService
	{
	}
}

namespace Zallevia.Telemetry.Contract
{
	public interface ITelemetry
	{
		void TrackEvent(string eventName, IDictionary<string, string> properties, IDictionary<string, double> metrics);
	}
}

namespace Zallevia.Tool.ToolToToolContractAgreements
{
	public static class ParameterName
	{
		public const string ElreviaDeviceObjectId = "ElreviaDeviceObjectId";

		public const string ElreviaDeviceIdentification = "ElreviaDeviceIdentification";

		public const string ElreviaSerializedDeviceObject = "ElreviaSerializedDeviceObject";
	}
}

namespace Zallevia.ComponentData.Contract
{
	public enum ConnectorRole
	{
		System,
		DeviceInput,
		Slave,
		EtherCat,
	}

	public interface IComponentDataService
	{
		IComponentGraph ComponentGraph { get; }

		IComponent Component { get; }
	}

	public interface IEndpointReference
	{
	}

	public interface IComponentGraph
	{
		IEnumerable<IConnection> GetInConnections(Guid componentId);

		IEventSource<IComponentGraph, IComponent> ComponentAdded { get; }

		IEventSource<IComponentGraph, IComponent> ComponentRemoved { get; }

		IEventSource<IComponentGraph, IConnection> Connected { get; }

		IEventSource<IComponentGraph, IConnection> Disconnected { get; }

		IEnumerable<IComponent> Components { get; }

		IEnumerable<IConnection> Connections { get; }
	}

	public interface IComponentGraph2 : IComponentGraph
	{
		IEnumerable<IConnection> GetInConnections(IEndpointReference endpoint);

		IEnumerable<IConnector> GetNetworkConnectors(IEndpointReference endpoint);

		IEnumerable<IConnector> GetRootPathConnectors(IEndpointReference endpoint);
	}

	public interface IItemList<T>
	{
		IEventSource<IItemList<T>, ItemListEventArgs<T>> Changed { get; }

		IEnumerable<T> Items { get; }

		T GetItem(int index);
	}

	public interface IComponent
	{
		Guid Id { get; }

		LocalizableString Name { get; }

		IItemList<IEngineeringComponent> EngineeringComponents { get; }

		IEngineeringComponent MainEngineeringComponent { get; }

		IEventSource<IComponent, string> PropertyChanged { get; }

		IImportComponents ImportComponents { get; }

		IEnumerable<IConnector> GetConnectors(ConnectorRole role);

		void AssignMainEngineeringComponent(Guid engineeringComponentId);
	}

	public interface IEngineeringComponent : IItemBase
	{
		Guid Id { get; }

		IEngineeringProduct Product { get; }

		IConnectorList Connectors { get; }
	}

	public interface IConnection
	{
		IComponent SourceComponent { get; }

		IComponent TargetComponent { get; }

		IConnector SourceConnector { get; }

		IConnector TargetConnector { get; }

		IEngineeringComponent SourceEngineeringComponent { get; }

		IEngineeringComponent TargetEngineeringComponent { get; }
	}

	public interface IConnector : IItemBase
	{
		Guid Id { get; }

		IComponent Component { get; }

		IEngineeringComponent EngineeringComponent { get; }

		Guid ConnectionType { get; }

		ConnectorRole Role { get; }
	}

	public interface IConnector2 : IConnector
	{
		IEndpointReference EndpointRef { get; }
	}

	public interface IParameterSet
	{
		IEventSource<IParameterSet, string[]> ParametersChanged { get; }

		object ParentItem { get; }

		bool ContainsParameter(string name);

		T GetValue<T>(string name);

		void SetValue(string name, object value);

		void RemoveParameters(params string[] names);
	}
}

namespace Zallevia.SuiteUI.Contract.Dialog
{
	public enum DialogIcon
	{
		Error,
		Warning,
		Information,
	}

	public interface IHostDialogService
	{
		Task ShowMessageDialogAsync(string message, string caption, DialogIcon icon, Zallevia.SuiteUI.PlugInSide.Dialog.DialogButtons buttons);

		Task ShowProgressDialogAsync(IProgressDialog progressDialog);

		Task ShowCustomDialogAsync(ICustomDialog customDialog);
	}
}

namespace Zallevia.SuiteUI.PlugInSide.Dialog
{
	public enum DialogButtons
	{
		Ok,
	}
}

namespace Zallevia.ToolSuite.SDK.ElreVia
{
	public class ElreviaInstallInfo
	{
		public string ProductCode { get; set; }

		public Version DisplayVersion { get; set; }
	}
}
