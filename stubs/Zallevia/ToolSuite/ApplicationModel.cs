// Stands in for the Zallevia suite's contracts and SDK (Zallevia.ApplicationModel.Contract): the application model
// whose elements the ElreVia code generator turns into project objects.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zallevia.ApplicationModel.Contract
{
	/// <summary>An event whose handlers are awaited.</summary>
	public interface IAsyncEventSource<TArgs>
	{
		void AddHandler(Func<object, TArgs, Task> handler);
	}

	public enum CtrApplicationEventAction
	{
		ApplicationUpdated,
		Generate,
	}

	public enum CtrApplicationElementEventAction
	{
		ElementChanged,
		NameChanged,
	}

	public enum CtrElreviaObjectType
	{
		Default,
	}

	public enum CtrGenerationScope
	{
		ParentNodeOnly,
		GlobalSingleton,
	}

	public enum CtrMappingElreviaType
	{
		Value,
		AxisReference,
	}

	public enum CtrElreviaTemplateType
	{
		Program,
		GlobalVariables,
		FunctionBlock,
		ExportFile,
	}

	public enum CtrParentNodeType
	{
		ElementDefinition,
		DeviceObject,
	}

	public class CtrApplicationFrameworkGeneratorException : Exception
	{
		public CtrApplicationFrameworkGeneratorException(string message)
			: base(message)
		{
		}
	}

	public class CtrApplicationEventArgs : EventArgs
	{
		public CtrApplicationEventAction Action { get; set; }

		public Guid[] GeneratorIds { get; set; }

		public string PlcName { get; set; }
	}

	public class CtrApplicationElementEventArgs : EventArgs
	{
		public CtrApplicationElementEventAction Action { get; set; }

		public Guid[] GeneratorIds { get; set; }

		public string PlcName { get; set; }
	}

	public class CtrApplicationElementNameChangedEventArgs : CtrApplicationElementEventArgs
	{
		public string PreInstanceName { get; set; }

		public string NewInstanceName { get; set; }
	}

	public interface ICtrApplicationNotificationManager
	{
		IAsyncEventSource<CtrApplicationEventArgs> CtrApplicationEventsAsync { get; }

		IAsyncEventSource<CtrApplicationElementEventArgs> CtrApplicationElementEventsAsync { get; }
	}

	public interface ICtrParameter
	{
		object Value { get; }
	}

	public interface ICtrApplicationElement
	{
		Guid Id { get; }

		string DefinitionID { get; }

		string Name { get; }

		string UniqueInstanceName { get; }

		IEnumerable<ICtrApplicationElement> Children { get; }

		Task<CtrApplicationElementData> ExportDataAsync();

		Task<ICtrApplicationElement> GetChildApplicationElementByIdAsync(Guid id);

		Task<ICtrParameter> GetParameterByIdAsync(string id);
	}

	public interface ICtrApplicationContext
	{
		Task<ICtrApplicationElement> GetApplicationAsync();

		Task<IEnumerable<CtrElementDefinitionData>> GetElementDefinitionsUsedInApplicationAsync();

		Task<CtrRenderedElementData[]> GetRenderedElementsAsync(string plcName);
	}

	public interface ICtrApplicationElementService
	{
		Task UpdateNameAsync(ICtrApplicationElement element, string newName);

		Task UpdateParameterAsync(ICtrParameter parameter, object value);
	}

	public interface ICtrCatalog
	{
	}

	public class CtrParameterData
	{
		public string Id { get; set; }

		public object Value { get; set; }
	}

	public class CtrApplicationElementData
	{
		public Guid Id { get; set; }

		public string DefinitionID { get; set; }

		public string UniqueInstanceName { get; set; }

		public List<CtrApplicationElementData> Children { get; set; } = new List<CtrApplicationElementData>();

		public List<CtrParameterData> Parameters { get; set; } = new List<CtrParameterData>();
	}

	public class CtrParameterMappingData
	{
		public CtrMappingElreviaType MappingType { get; set; }

		public string ParameterId { get; set; }

		public string ElreviaName { get; set; }
	}

	public class CtrElreviaObjectData
	{
		public CtrElreviaObjectType Type { get; set; }

		public CtrGenerationScope Scope { get; set; }

		public string Name { get; set; }
	}

	public class CtrElreviaGenericObjectData : CtrElreviaObjectData
	{
		public Guid ElreviaTypeGuid { get; set; }

		public Guid ParentGuid { get; set; }

		public List<CtrParameterMappingData> ParameterMapping { get; set; } = new List<CtrParameterMappingData>();
	}

	public class CtrElreviaFileTemplateBaseData
	{
		public string Name { get; set; }

		public CtrElreviaTemplateType FileTemplateType { get; set; }
	}

	public class CtrTaskDefinitionData
	{
		public string Assignment { get; set; }

		public TimeSpan Interval { get; set; }

		public int Priority { get; set; }
	}

	public class CtrElreviaFileTemplateProgramData : CtrElreviaFileTemplateBaseData
	{
		public CtrTaskDefinitionData TaskDefinition { get; set; }
	}

	public class CtrParentObjectData
	{
		public CtrParentNodeType ParentNodeType { get; set; }

		public string ParentObjectName { get; set; }
	}

	public class CtrElreviaExportFileData : CtrElreviaFileTemplateBaseData
	{
		public CtrParentObjectData ParentObject { get; set; }
	}

	public class CtrElreviaLibraryData
	{
		public string Name { get; set; }

		public string Vendor { get; set; }

		public string Version { get; set; }

		public string AbsolutePath { get; set; }
	}

	public class CtrElreviaDefinitionsData
	{
		public List<CtrElreviaObjectData> Objects { get; set; } = new List<CtrElreviaObjectData>();

		public List<CtrElreviaFileTemplateBaseData> Templates { get; set; } = new List<CtrElreviaFileTemplateBaseData>();

		public List<CtrElreviaLibraryData> Libraries { get; set; } = new List<CtrElreviaLibraryData>();
	}

	public class CtrElementDefinitionData
	{
		public string Id { get; set; }

		public string Name { get; set; }

		public CtrElreviaDefinitionsData ElreviaDefinitions { get; set; } = new CtrElreviaDefinitionsData();
	}

	public class CtrRenderedTemplateData
	{
		public string Name { get; set; }

		public string ActualFileName { get; set; }

		public string RenderedTemplateText { get; set; }

		public List<CtrRenderedTemplateData> SubTemplates { get; set; }
	}

	public class CtrRenderedElementData
	{
		public Guid GeneratorId { get; set; }

		public CtrApplicationElementData Element { get; set; }

		public List<CtrRenderedTemplateData> RenderedTemplates { get; set; } = new List<CtrRenderedTemplateData>();
	}
}
