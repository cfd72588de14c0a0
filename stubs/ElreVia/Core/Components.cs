// Stands in for the ElreVia IDE's API (_3S.ElreVia.Core.Components): the attributes its released
// assemblies carry and the component manager that creates a component from its TypeGuid.
using System;
using System.Linq;
using System.Reflection;

namespace _3S.ElreVia.Core.Components
{
	[AttributeUsage(AttributeTargets.Interface)]
	public sealed class ReleasedInterfaceAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class ReleasedEnumMemberAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Enum)]
	public sealed class ReleasedEnumAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ReleasedClassAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Delegate)]
	public sealed class ReleasedDelegateAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Enum | AttributeTargets.Interface | AttributeTargets.Class | AttributeTargets.Struct)]
	public sealed class TypeGuidAttribute : Attribute
	{
		public TypeGuidAttribute(string stGuid)
		{
			Guid = new Guid(stGuid);
		}

		public Guid Guid { get; }
	}

	[AttributeUsage(AttributeTargets.Enum | AttributeTargets.Interface | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Property | AttributeTargets.Field)]
	public sealed class StorageVersionAttribute : Attribute
	{
		public StorageVersionAttribute(string stVersion)
		{
			Version = new Version(stVersion);
		}

		public Version Version { get; }
	}

	public partial class ComponentManager
	{
		public static ComponentManager Singleton { get; } = new ComponentManager();

		/// <summary>The IDE's common folder (set by the host).</summary>
		public string CommonFolder { get; set; }

		/// <summary>Creates an instance of the loaded class whose TypeGuid is <paramref name="typeGuid"/>.</summary>
		public T CreateInstance<T>(Guid typeGuid)
		{
			// The components are in this API and in the loaded assemblies that build on it.
			Assembly api = typeof(ComponentManager).Assembly;
			Type type = AppDomain.CurrentDomain.GetAssemblies()
				.Where(a => a == api || a.GetReferencedAssemblies().Any(r => r.Name == api.GetName().Name))
				.SelectMany(a =>
				{
					// A part with WPF types (which Mono lacks) still gives its other types.
					try { return a.GetTypes(); }
					catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
				})
				.FirstOrDefault(t => t.IsClass && !t.IsAbstract
					&& t.GetCustomAttributes(typeof(TypeGuidAttribute), false).Cast<TypeGuidAttribute>().Any(g => g.Guid == typeGuid));
			if (type == null)
				throw new ArgumentException("No component with TypeGuid " + typeGuid.ToString("B"), "typeGuid");
			return (T)Activator.CreateInstance(type);
		}
	}
}
