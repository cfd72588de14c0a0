// Stands in for the Zallevia suite's contracts and SDK (Zallevia.ElreVia.Contract.Parameter, Zallevia.ElreVia.Common): device parameters.
using System;
using System.Collections.Generic;
using Zallevia.ElreVia.Contract.Parameter;

namespace Zallevia.ElreVia.Contract.Parameter
{
	public enum CdsAccessRight
	{
	}

	public enum CdsChannelType
	{
	}

	public enum CdsDiagType
	{
	}

	public struct StringRef
	{
		public StringRef(string ns, string identifier, string defaultText)
		{
			Namespace = ns;
			Identifier = identifier;
			Default = defaultText;
		}

		public string Namespace { get; }

		public string Identifier { get; }

		public string Default { get; }
	}

	public struct EnumerationValue
	{
		public EnumerationValue(string identifier, string visibleName, string description)
		{
			Identifier = identifier;
			VisibleName = visibleName;
			Description = description;
		}

		public string Identifier { get; }

		public string VisibleName { get; }

		public string Description { get; }
	}

	public class ValueRef
	{
		public string Identifier { get; set; }

		public string Value { get; set; }

		public string DefaultValue { get; set; }

		public string MinValue { get; set; }

		public string MaxValue { get; set; }

		public EnumerationValue? EnumerationValue { get; set; }
	}

	public interface ICdsConnector
	{
	}

	public interface ICdsParameterSet
	{
	}

	public interface ICdsParameterSet2 : ICdsParameterSet
	{
	}

	public interface ICdsParameterSection
	{
	}

	public interface ICdsDataElement
	{
	}

	public interface ICdsDataElement2 : ICdsDataElement
	{
	}

	public interface ICdsParameter : ICdsDataElement
	{
	}

	public interface ICdsParameter2 : ICdsParameter
	{
	}

	public interface ICdsStringTable
	{
	}
}

namespace Zallevia.ElreVia.Common
{
	public class ParameterData
	{
		public long Id { get; set; }

		public StringRef Name { get; set; }

		public StringRef Description { get; set; }

		public CdsAccessRight OnlineAccess { get; set; }

		public CdsAccessRight OfflineAccess { get; set; }

		public CdsChannelType ChannelType { get; set; }

		public string Type { get; set; }

		public int? Section { get; set; }

		public string DefaultValue { get; set; }

		public string MinValue { get; set; }

		public string MaxValue { get; set; }

		public bool? AlwaysMapping { get; set; }

		public string IecType { get; set; }

		public Zallevia.ElreVia.Contract.CdsAlwaysMappingMode? AlwaysMappingMode { get; set; }

		public string Value { get; set; }

		public List<ValueRef> SubElementValues { get; set; }
	}
}
