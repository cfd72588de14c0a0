// Stands in for the ElreVia IDE's API (_3S.ElreVia.Core.Components, _3S.ElreVia.Core.ComponentModel): the component manager's
// start-up, plug-in cache and profiles, and the dependency injection that 006 calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using _3S.ElreVia.Core.Licensing;

namespace _3S.ElreVia.Core.Components
{
	internal static partial class LoadedTypes
	{
		/// <summary>The classes of the loaded assemblies that implement <typeparamref name="T"/> and carry a TypeGuid (<paramref name="typeGuid"/> if given).</summary>
		public static IEnumerable<Type> Implementing<T>(Guid? typeGuid = null)
		{
			return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a =>
				{
					try { return a.GetTypes(); }
					catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
				})
				.Where(t => t.IsClass && !t.IsAbstract && Implements<T>(t))
				.Where(t => t.GetCustomAttributes(typeof(TypeGuidAttribute), false).Cast<TypeGuidAttribute>()
					.Any(g => typeGuid == null || g.Guid == typeGuid));
		}
	}

	internal static partial class LoadedTypes
	{
		/// <summary>Whether <paramref name="type"/> implements <typeparamref name="T"/>; a type whose base cannot be loaded here (a WPF type under Mono) does not.</summary>
		private static bool Implements<T>(Type type)
		{
			try { return typeof(T).IsAssignableFrom(type); }
			catch (TypeLoadException) { return false; }
		}
	}

	public delegate void PlugInCacheInitCallback(string plugInDll, int currentPlugIn, int totalPlugIns);

	public delegate void CreateSystemInstancesCallback(string name, Guid typeGuid, int currentJob, int totalJobs);

	public interface IProfileList
	{
		string[] GetProfiles();
	}

	public interface IPlugInCache
	{
		PlugInInformation GetPlugInInformation(string name);

		Guid[] GetTypesFast(string interfaceName, string filter);
	}

	public partial interface IInstanceFactory
	{
		T CreateInstance<T>(Guid typeGuid);
	}

	/// <summary>Version 5 of the component manager; creating it starts it.</summary>
	public class ComponentManager5
	{
	}

	public partial class ComponentManager
	{
		/// <summary>Whether plug-ins are loaded from shadow copies (set by the host).</summary>
		public static bool ShadowCopyFiles { get; private set; }

		public static void SetSetShadowCopyFiles(bool shadowCopy)
		{
			ShadowCopyFiles = shadowCopy;
		}

		public string ActiveProfileName { get; set; }

		public IProfileList ProfileList { get; set; }

		public IPlugInCache PlugInCache { get; set; }

		public IInstanceFactory InstanceFactory { get; set; }

		/// <summary>Loads the plug-in cache; the stand-in has no plug-ins, so there is nothing to load or to licence.</summary>
		public void InitializePlugInCache(PlugInCacheInitCallback callback, ILicensingInitializationReporter reporter, out bool serverInitRequired)
		{
			serverInitRequired = false;
		}

		/// <summary>Creates the system instances; the stand-in has none.</summary>
		public void CreateSystemInstances(CreateSystemInstancesCallback callback)
		{
		}

		/// <summary>The system instance of the given type: a loaded component that implements it.</summary>
		public T GetSystemInstance<T>()
		{
			var type = LoadedTypes.Implementing<T>().FirstOrDefault();
			return type == null ? default : (T)Activator.CreateInstance(type);
		}
	}
}

namespace _3S.ElreVia.Core.ComponentModel
{
	/// <summary>Fills the [Inject…] properties of an object with providers of the loaded components that implement the wanted type.</summary>
	public class ComponentModel
	{
		public static ComponentModel Singleton { get; } = new ComponentModel();

		private class Provider<T> : ISharedSingleInstanceProvider<T>, ISingleInstanceProvider<T>, ISharedMultipleInstancesProvider<T>, IMultipleInstancesProvider<T>
		{
			private readonly Func<IEnumerable<T>> _create;
			private T _value;
			private IEnumerable<T> _values;

			public Provider(Func<IEnumerable<T>> create)
			{
				_create = create;
			}

			T ISharedSingleInstanceProvider<T>.Value => _value == null ? (_value = Create()) : _value;

			public T Create() => _create().FirstOrDefault();

			IEnumerable<T> ISharedMultipleInstancesProvider<T>.Value => _values ?? (_values = _create().ToList());

			IEnumerable<T> IMultipleInstancesProvider<T>.Create() => _create().ToList();
		}

		public void InjectDependencies(object target, Type type)
		{
			foreach (var property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!property.PropertyType.IsGenericType)
				{
					continue;
				}
				var serviceType = property.PropertyType.GetGenericArguments()[0];
				var specific = property.GetCustomAttribute<InjectSpecificInstanceAttribute>();
				var provider = typeof(ComponentModel).GetMethod(nameof(CreateProvider), BindingFlags.NonPublic | BindingFlags.Static)
					.MakeGenericMethod(serviceType).Invoke(null, new object[] { specific?.TypeGuid });
				property.SetValue(target, provider);
			}
			(target as IDependencyInjectable)?.InjectionComplete();
		}

		private static object CreateProvider<T>(Guid? typeGuid)
		{
			return new Provider<T>(() => Components.LoadedTypes.Implementing<T>(typeGuid).Select(t => (T)Activator.CreateInstance(t)));
		}
	}
}
