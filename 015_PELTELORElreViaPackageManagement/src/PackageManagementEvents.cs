using System;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.PackageManagement
{
	/// <summary>
	/// Arguments for the <see cref="IExternalCode2.PathChanged"/> event.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedClassAttribute"/>.
	/// </remarks>
	[ReleasedClass]
	public class PathChangedEventArgs : EventArgs
	{
		public object Item { get { return _item; } }
		public IPath OldPath { get { return _oldPath; } }
		public IPath NewPath { get { return _newPath; } }

		object _item;
		IPath _oldPath;
		IPath _newPath;

		/// <summary />
		public PathChangedEventArgs(object item, IPath oldPath, IPath newPath)
		{
			_item = item;
			_oldPath = oldPath;
			_newPath = newPath;
		}
	}

	/// <summary>
	/// Represents the arguments for the <see cref="PackageInstallationContext.ComponentProgress"/> event.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedClassAttribute"/>.
	/// </remarks>
	[ReleasedClass]
    public class ComponentProgressEventArgs : System.ComponentModel.CancelEventArgs
	{
        /// <summary>
        /// Creates a new list with the arguments to pass to an <see cref="PackageInstallationContext.ComponentProgress"/> event.
        /// </summary>
        /// <param name="stCurrentComponent">The name of the component currently being installed</param>
        /// <param name="nFinishedComponents">The number of finished components</param>
        /// <param name="nTotalComponents">The total number of components</param>
        public ComponentProgressEventArgs(
            string stCurrentComponent, 
            int nFinishedComponents, 
            int nTotalComponents)
        {
            _stCurrentComponent = stCurrentComponent;
            _nFinishedComponents = nFinishedComponents;
            _nTotalComponents = nTotalComponents;
        }
		/// <summary>
		/// The component name currently being installed
		/// </summary>
		public string CurrentComponent
		{
			get { return _stCurrentComponent; }
		}
		/// <summary>
		/// The number of finished components.
		/// </summary>
		public int FinishedComponents
		{
			get { return _nFinishedComponents; }
		}
		/// <summary>
		/// The total number of components
		/// </summary>
		public int TotalComponents
		{
			get { return _nTotalComponents; }
		}

		string _stCurrentComponent;
		int _nFinishedComponents;
		int _nTotalComponents;
	}

	/// <summary>
	/// Represents the parameters for an event registered at <see cref="PackageInstallationContext.ItemProgress"/>.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedClassAttribute"/>.
	/// </remarks>
	[ReleasedClass]
	public class ItemProgressEventArgs : System.ComponentModel.CancelEventArgs
	{
        /// <summary>
        /// Creates a new list with the arguments to pass to an event registered at <see cref="PackageInstallationContext.ItemProgress">Package Installation Context</see>.
        /// </summary>
        /// <param name="stCurrentComponent">The name of the component currently being installed</param>
        /// <param name="stCurrentItem">The name of item in the component currently being installed</param>
        /// <param name="nFinishedItems">The number of finished items</param>
        /// <param name="nTotalItems">The total number of items</param>
        public ItemProgressEventArgs(
            string stCurrentComponent, 
            string stCurrentItem, 
            int nFinishedItems, 
            int nTotalItems)
        {
            _stCurrentComponent = stCurrentComponent;
            _stCurrentItem = stCurrentItem;
            _nFinishedItems = nFinishedItems;
            _nTotalItems = nTotalItems;
        }
		/// <summary>
		/// The component name currently being installed
		/// </summary>
		public string CurrentComponent
		{
			get { return _stCurrentComponent; }
		}
		/// <summary>
		/// The name of item currently being installed.
		/// </summary>
		public string CurrentItem
		{
			get { return _stCurrentItem; }
		}
		/// <summary>
		/// The number of finished items.
		/// </summary>
		public int FinishedItems
		{
			get { return _nFinishedItems; }
		}
		/// <summary>
		/// The total number of items.
		/// </summary>
		public int TotalItems
		{
			get { return _nTotalItems; }
		}

		string _stCurrentComponent;
		string _stCurrentItem;
		int _nFinishedItems;
		int _nTotalItems;
	}

	/// <summary>
	/// Represents the parameters for an event registered at <see cref="PackageInstallationContext.PostInstallActionProgress"/>.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedClassAttribute"/>.
	/// </remarks>
	[ReleasedClass]
	public class PostInstallActionProgressEventArgs : System.ComponentModel.CancelEventArgs
	{
        /// <summary>
        /// Creates a new list with the arguments to pass to an event registered at <see cref="PackageInstallationContext.PostInstallActionProgress">Package Installation Context</see>.
        /// </summary>
        /// <param name="stCurrentComponent">The name of the component currently being installed</param>
        /// <param name="nFinishedComponents">The number of finished components</param>
        /// <param name="nTotalComponents">The total number of components</param>
        /// <param name="stCurrentAction">The name of the PostInstallAction in the component currently being installed</param>
        /// <param name="nFinishedActions">The number of finished PostInstallActions in the current component</param>
        /// <param name="nTotalActions">The total number of PostInstallActions in the current component</param>
        public PostInstallActionProgressEventArgs(
            string stCurrentComponent, 
            int nFinishedComponents, 
            int nTotalComponents,
			string stCurrentAction,
			int nFinishedActions,
			int nTotalActions)
        {
            _stCurrentComponent = stCurrentComponent;
            _nFinishedComponents = nFinishedComponents;
            _nTotalComponents = nTotalComponents;
			_stCurrentAction = stCurrentAction;
			_nFinishedActions = nFinishedActions;
			_nTotalActions = nTotalActions;
        }
		/// <summary>
		/// The component name currently being installed
		/// </summary>
		public string CurrentComponent
		{
			get { return _stCurrentComponent; }
		}
		/// <summary>
		/// The number of finished components.
		/// </summary>
		public int FinishedComponents
		{
			get { return _nFinishedComponents; }
		}
		/// <summary>
		/// The total number of components
		/// </summary>
		public int TotalComponents
		{
			get { return _nTotalComponents; }
		}
		/// <summary>
		/// The name of action currently being installed.
		/// </summary>
		public string CurrentAction
		{
			get { return _stCurrentAction; }
		}
		/// <summary>
		/// The number of finished action.
		/// </summary>
		public int FinishedActions
		{
			get { return _nFinishedActions; }
		}
		/// <summary>
		/// The total number of actions.
		/// </summary>
		public int TotalActions
		{
			get { return _nTotalActions; }
		}

		string _stCurrentComponent;
		int _nFinishedComponents;
		int _nTotalComponents;
		string _stCurrentAction;
		int _nFinishedActions;
		int _nTotalActions;
	}

	/// <summary>
	///  Represents the parameters of a <see cref="PackageInstallationContext.LogItemInstalling"/>,\n 
	/// <see cref="PackageInstallationContext.LogItemInstalled"/>, \n 
	/// <see cref="PackageInstallationContext.LogItemUninstalling"/> or, \n 
	/// <see cref="PackageInstallationContext.LogItemUninstalled"/>event.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedClassAttribute"/>.
	/// </remarks>
	[ReleasedClass]
	public class LogItemEventArgs : EventArgs
	{
        /// <summary>
        /// Creates a new list with the arguments to pass to an event registered at LogItemInstalling, LogItemInstalled, LogItemUninstalling, or LogItemUninstalled.
        /// </summary>
		/// <param name="item">The currently (un)installed package item</param>
        /// <param name="stCurrentTargetProfile">The name of the target profile for the (un)installation source</param>
        public LogItemEventArgs(
			IItem item,
			string stCurrentTargetProfile)
        {
			_item = item;
            _stCurrentTargetProfile = stCurrentTargetProfile;
        }
		/// <summary>
		/// The item from the package that is (un)installed or was already (un)installed
		/// </summary>
		public IItem Item
		{
			get { return _item; }
		}
		/// <summary>
		/// The name of the target profile for the (un)installation source.
		/// </summary>
		public string CurrentTargetProfile
		{
			get { return _stCurrentTargetProfile; }
		}

		IItem _item;
		string _stCurrentTargetProfile;
	}

	/// <summary>
	///  Represents the parameters of a <see cref="PackageInstallationContext.LogItemInfo"/>event.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedClassAttribute"/>.
	/// </remarks>
	[ReleasedClass]
	public class LogItemInfoEventArgs : EventArgs
	{
        /// <summary>
        /// Creates a new list with the arguments to pass to an event registered at <see cref="PackageInstallationContext.LogItemInfo">Package Installation Context</see>.
        /// </summary>
		/// <param name="item">The currently (un)installed package item</param>
        /// <param name="stCurrentTargetProfile">The name of the target profile for the (un)installation source</param>
		/// <param name="stPattern">A pattern for formatting the event log output. See 'LogItemInfo' for more details.</param>
		/// <param name="args">An optional array of parameters to pass to <see cref="LogItemInfo">LogItemInfo</see></param>
		public LogItemInfoEventArgs(
			IItem item,
			string stCurrentTargetProfile,
			string stPattern,
			object[] args)
        {
			_item = item;
            _stCurrentTargetProfile = stCurrentTargetProfile;
			_stPattern = stPattern;
			_args = args;
        }
		/// <summary>
		/// The item from the package that is (un)installed or was already (un)installed
		/// </summary>
		public IItem Item
		{
			get { return _item; }
		}
		/// <summary>
		/// The name of the target profile for the (un)installation source.
		/// </summary>
		public string CurrentTargetProfile
		{
			get { return _stCurrentTargetProfile; }
		}
		/// <summary>
		/// The pattern for formatting the log output
		/// </summary>
		public string Pattern 
		{
			get { return _stPattern; }
		}
		/// <summary>
		/// The optional arguments given to the event
		/// </summary>
		public object[] Args 
		{
			get { return _args; }
		}

		IItem _item;
		string _stCurrentTargetProfile;
		string _stPattern;
		object[] _args;
	}

	/// <summary>
	///  Represents the parameters of a <see cref="PackageInstallationContext.LogItemException"/>event.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedClassAttribute"/>.
	/// </remarks>
	[ReleasedClass]
	public class LogItemExceptionEventArgs : System.ComponentModel.CancelEventArgs
	{
        /// <summary>
        /// Creates a new list with the arguments to pass to an event registered at <see cref="PackageInstallationContext.LogItemException">Package Installation Context</see>.
        /// </summary>
		/// <param name="item">The currently (un)installed package item that caused an exception</param>
		/// <param name="ex">The thrown exception</param>
		public LogItemExceptionEventArgs(
			IItem item,
			Exception ex)
        {
			_item = item;
			_exception = ex;
        }
		/// <summary>
		/// The item the exception was thrown for
		/// </summary>
		public IItem Item
		{
			get { return _item; }
		}
		/// <summary>
		/// The thrown exception
		/// </summary>
		public Exception Exception
		{
			get { return _exception; }
		}

		IItem _item;
		Exception _exception;
	}

	/// <summary>
	///  Represents the parameters of a <see cref="PackageInstallationContext.LogHandledItemException"/>event.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedClassAttribute"/>.
	/// </remarks>
	[ReleasedClass]
	public class LogHandledItemExceptionEventArgs : System.ComponentModel.CancelEventArgs
	{
		/// <summary>
        /// Creates a new list with the arguments to pass to an event registered at <see cref="PackageInstallationContext.LogHandledItemException">Package Installation Context</see>.
		/// </summary>
		/// <param name="stItemName">The name of the currently (un)installed package item that caused an exception</param>
        /// <param name="ex">The thrown exception</param>
        public LogHandledItemExceptionEventArgs(
			string stItemName,
			Exception ex)
        {
			_stItemName = stItemName;
			_exception = ex;
        }
		/// <summary>
		/// The item the exception was thrown for
		/// </summary>
		public string ItemName
		{
			get { return _stItemName; }
		}
		/// <summary>
		/// The thrown exception
		/// </summary>
		public Exception Exception
		{
			get { return _exception; }
		}

		string _stItemName;
		Exception _exception;
	}

	/// <summary>
	/// Delegate for the <see cref="PackageInstallationContext.Finalization"/> event.
	/// </summary>
	/// <seealso cref="IPackageEngine.Install"/>
	[ReleasedDelegate]
	public delegate void FinalizationDelegate(object finalizationData, out bool bNeedRestart);

	/// <summary>
	/// Represents exception that is thrown if a component requirement is not fulfilled.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedClassAttribute"/>.
	/// </remarks>
    [ReleasedClass]
    public abstract class ComponentRequirementNotFulfilledException : System.ApplicationException
	{
		/// <summary>
		/// Gets the context in which the exception occurred.
		/// </summary>
        public abstract IPackageInstallationContext Context
        {
            get;
        }

		/// <summary>
		/// Gets the id of the required component.
		/// </summary>
        public abstract int Deselected
        {
            get;
        }
		/// <summary>
		/// Gets the id of the requiring component.
		/// </summary>
        public abstract int RequiredBy
        {
            get;
        }
    }

	/// <summary>
	/// Represents the exit conditions of <see cref="IExternalCallItem.Installation"/> and <see cref="IExternalCallItem.Uninstallation"/>.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedEnumAttribute"/>.
	/// </remarks>
	public enum ExitSeverity
	{
		/// <summary>
		/// The external code returned successfully.
		/// </summary>
		[ReleasedEnumMember]
		Success = 0,
		/// <summary>
		/// The external code returned an error.
		/// </summary>
		[ReleasedEnumMember]
		Error = 1,
		/// <summary>
		/// The external code could not return.
		/// </summary>
		[ReleasedEnumMember]
		FatalError = 2
	}

	/// <summary>
	/// Designates the category of an <see cref="IElementFactory"/>.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedEnumAttribute"/>.
	/// </remarks>
	public enum FactoryCategory
	{
		/// <summary>
		/// Corresponds to the <em>Components</em> menu of the <em>Project-&gt;Configuration</em> tab.
		/// </summary>
		[ReleasedEnumMember]
		Components = 0,

		/// <summary>
		/// Corresponds to the <em>Items</em> popup menu of the <em>Project-&gt;Configuration</em> tab.
		/// </summary>
		[ReleasedEnumMember]
		Items = 1,

		/// <summary>
		/// Corresponds to the <em>Dependencies</em> popup menu of the <em>Project-&gt;Configuration</em> tab.
		/// </summary>
		[ReleasedEnumMember]
		Dependencies = 2,

		/// <summary>
		/// Corresponds to the additional popup menu of the <em>Project-&gt;Configuration</em> tab.
		/// </summary>
		[ReleasedEnumMember]
		None = 3,

		/// <summary>
		/// Corresponds to the <em>PostInstallActions</em> popup menu of the <em>Project-&gt;Configuration</em> tab.
		/// </summary>
		[ReleasedEnumMember]
		PostInstallActions = 4
	}

	/// <summary>
	/// Represents the execution mode of <see cref="IPackageEngine.Install"/>, <see cref="IPackageEngine.Uninstall"/> and the respective startup actions.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedEnumAttribute"/>.
	/// </remarks>
	public enum ExecutionMode
	{
		/// <summary>
		/// Encompasses all execution modes.
		/// </summary>
		[ReleasedEnumMember]
		All = 0,
		/// <summary>
		/// Acknowledges execution modes for which the respective package items have been added internally.
		/// </summary>
		[ReleasedEnumMember]
		InternalOnly = 1
	}

	/// <summary>
	/// Designates the type of customization selection to use.
	/// </summary>
	/// <remarks>
	/// For details about the release process, see <see cref="N:_3S.ElreVia.Core.Components.ReleasedEnumAttribute"/>.
	/// </remarks>
	public enum CustomizationSelectionMode
	{
		/// <summary>
		/// Specifies deferred customization activation by displaying a popup command in the ElreVia status line.
		/// </summary>
		[ReleasedEnumMember]
		Popup = 0,

		/// <summary>
		/// Specifies customization activation by reacting to the <see cref="PluginEvents.IEventEngine.EngineStarting">EngineStarting</see> event.
		/// </summary>
		[ReleasedEnumMember]
		Command = 1
	}
}
