// Stands in for the Zallevia suite's contracts and SDK (Zallevia.ToolSuite.SDK): reflection, binding, remoting and window helpers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Zallevia.ToolSuite.SDK
{
	/// <summary>Reaches the members of a wrapped object by reflection.</summary>
	public class ReflectBase<T>
	{
		private const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public ReflectBase(T obj)
		{
			Obj = obj;
		}

		public T Obj { get; }

		public TypeInfo ObjTypeInfo => Obj.GetType().GetTypeInfo();

		private MethodInfo FindMethod(string name) => Obj.GetType().GetMethod(name, All);

		public bool IsMethodAvail(string name) => FindMethod(name) != null;

		public object InvokeMethod(string name, object[] args) => FindMethod(name).Invoke(Obj, args);

		public TResult InvokeMethod<TResult>(string name) => (TResult)InvokeMethod(name, new object[0]);

		public object GetPropertyValue(string name) => Obj.GetType().GetProperty(name, All).GetValue(Obj);

		public void SetPropertyValue(string name, object value) => Obj.GetType().GetProperty(name, All).SetValue(Obj, value);

		public object GetFieldValue(string name) => Obj.GetType().GetField(name, All).GetValue(Obj);

		public void SetFieldValue(string name, object value) => Obj.GetType().GetField(name, All).SetValue(Obj, value);

		public bool IsPropertyGetterAvail(string name) => Obj.GetType().GetProperty(name, All)?.GetGetMethod(true) != null;

		public bool IsPropertySetterAvail(string name) => Obj.GetType().GetProperty(name, All)?.GetSetMethod(true) != null;

		public bool IsFieldAvail(string name) => Obj.GetType().GetField(name, All) != null;
	}

	public abstract class RemoteBindableBase : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected bool SetProperty<TValue>(ref TValue field, TValue value, Action onChanged = null, [CallerMemberName] string propertyName = null)
		{
			if (EqualityComparer<TValue>.Default.Equals(field, value))
				return false;
			field = value;
			onChanged?.Invoke();
			RaisePropertyChanged(propertyName);
			return true;
		}

		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}

	public static class RemotingHelper
	{
		/// <summary>Runs the action; an exception goes to the handler, which tells whether it is handled.</summary>
		public static void SafeInvoke(Action action, Func<Exception, bool> exceptionHandler, Action finallyAction)
		{
			try
			{
				action();
			}
			catch (Exception ex) when (exceptionHandler(ex))
			{
			}
			finally
			{
				finallyAction?.Invoke();
			}
		}

		public static T SafeInvoke<T>(Func<T> function, Func<T> fallback, Func<Exception, bool> exceptionHandler, Action finallyAction)
		{
			try
			{
				return function();
			}
			catch (Exception ex) when (exceptionHandler(ex))
			{
				return fallback == null ? default : fallback();
			}
			finally
			{
				finallyAction?.Invoke();
			}
		}

		public static async Task<T> SafeInvokeAsync<T>(Func<Task<T>> function, Func<T> fallback, Func<Exception, bool> exceptionHandler, Action finallyAction)
		{
			try
			{
				return await function();
			}
			catch (Exception ex) when (exceptionHandler(ex))
			{
				return fallback == null ? default : fallback();
			}
			finally
			{
				finallyAction?.Invoke();
			}
		}

		public static async Task SafeInvokeAsync(Func<Task> function, Func<Exception, bool> exceptionHandler, Action finallyAction)
		{
			try
			{
				await function();
			}
			catch (Exception ex) when (exceptionHandler(ex))
			{
			}
			finally
			{
				finallyAction?.Invoke();
			}
		}
	}

	public static class StringExtensions
	{
		public static string ToCsvString<T>(this IEnumerable<T> items, char separator, Func<T, string> toString)
		{
			return string.Join(separator.ToString(), items.Select(toString));
		}

		public static string ToShortString(this Guid guid)
		{
			return guid.ToString("N").Substring(0, 8);
		}
	}

	/// <summary>A memory stream (the SDK's keeps its bytes in segments of the given size).</summary>
	public class SegmentedMemoryStream : MemoryStream
	{
		public SegmentedMemoryStream(int segmentSize)
		{
		}
	}

	/// <summary>Window queries answered from the process's own forms.</summary>
	public static class WindowManager
	{
		public static bool IsWindowVisible(IntPtr handle) => Control.FromHandle(handle)?.Visible ?? false;

		public static IntPtr GetForegroundWindow() => Form.ActiveForm?.Handle ?? IntPtr.Zero;

		public static void ShowWindow(IntPtr handle, uint command) => Control.FromHandle(handle)?.Show();

		public static void ActivateWindow(IntPtr handle) => (Control.FromHandle(handle) as Form)?.Activate();
	}
}

namespace Zallevia.ToolSuite.SDK.Interop
{
	public enum ShowCommand : uint
	{
		Cmd_Normal = 1,
		Cmd_Maximized = 3,
	}

	public struct RectW
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;
	}

	public struct WindowPlacementW
	{
		public ShowCommand ShowCmd;
		public RectW NormalPosition;
	}

	/// <summary>Window placement answered from the process's own forms.</summary>
	public static class WindowHelper
	{
		public static bool GetWindowRect(IntPtr handle, out RectW rect)
		{
			rect = default;
			var control = Control.FromHandle(handle);
			if (control == null)
				return false;
			rect = new RectW { Left = control.Left, Top = control.Top, Right = control.Right, Bottom = control.Bottom };
			return true;
		}

		public static bool GetWindowPlacement(IntPtr handle, out WindowPlacementW placement)
		{
			placement = default;
			if (!(Control.FromHandle(handle) is Form form))
				return false;
			placement.ShowCmd = form.WindowState == FormWindowState.Maximized ? ShowCommand.Cmd_Maximized : ShowCommand.Cmd_Normal;
			GetWindowRect(handle, out placement.NormalPosition);
			return true;
		}
	}
}

namespace Zallevia.ToolSuite.SDK.Data
{
	public interface IBuffer : IDisposable
	{
		Stream Open();

		string Name { get; }

		bool IsDisposed { get; }

		long Length { get; }
	}
}

namespace Zallevia.ToolSuite.SDK.Collections
{
	/// <summary>A dictionary of value lists; it serializes as {key:[values]}.</summary>
	public class MultiDictionary<TKey, TValue> : Dictionary<TKey, List<TValue>>
	{
		public void Add(TKey key, TValue value) => Add(key, new[] { value });

		public void Add(TKey key, IEnumerable<TValue> values)
		{
			if (!TryGetValue(key, out var list))
				this[key] = list = new List<TValue>();
			list.AddRange(values);
		}

		public bool Contains(TKey key, TValue value) => TryGetValue(key, out var list) && list.Contains(value);

		public bool Remove(TKey key, TValue value)
		{
			if (!TryGetValue(key, out var list) || !list.Remove(value))
				return false;
			if (list.Count == 0)
				Remove(key);
			return true;
		}
	}
}

namespace Zallevia.ToolSuite.SDK.Drawing
{
	public static class IconExtensions
	{
		public static System.Windows.Media.ImageSource ToImageSource(this System.Drawing.Icon icon)
		{
			return System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(icon.Handle, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
		}
	}
}
