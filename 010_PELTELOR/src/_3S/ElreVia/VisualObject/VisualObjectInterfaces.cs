/*
 * Declares interface contracts only, with no implementation, for visualization objects and their
 * target and HMI settings, hotkey configuration and editing, visualization users and groups,
 * language fonts, and constraint checking. Contracts grow by inheritance: each numbered interface,
 * such as ITargetVisualizationViewSettings4 or IVisualConstraintCheckerCache7, extends the one
 * before it, so implementing the highest one means supplying every earlier member too. The hotkey
 * types connect through shared types: a configuration provider yields an IHotkeysConfiguration for
 * an IObject, and each hotkey input holds an IHotkey plus an int ElementId of the kind the element
 * provider takes. Users and groups connect through IVisuUserManagement, which hands out both
 * lists.
 */
using System;
using System.Collections.Generic;

namespace _3S.ElreVia.VisualObject
{

	// ###########################################################
	// IHMIVisualizationObject

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IHMIVisualizationObject : _3S.ElreVia.VisualObject.IVisualizationClientObject2, _3S.ElreVia.VisualObject.IVisualizationClientObject,
		_3S.ElreVia.Core.Objects.IObject, _3S.ElreVia.Core.Objects.IGenericObject, _3S.ElreVia.Core.Objects.IArchivable, System.ICloneable, System.IComparable
	{
		/// <summary>
		/// Both communication settings are get-only and typed as different interfaces,
		/// ICommunicationSettings and IHMISourceCommunicationSettings, so one cannot stand in for
		/// the other. Any change has to go through members of the returned objects.
		/// </summary>
		_3S.ElreVia.VisualObject.ICommunicationSettings HMICommunicationSettings { get; }
		/// <summary>
		/// Only the device identification has a setter here; HMIDeviceGuid offers no way to write a
		/// Guid directly.
		/// </summary>
		_3S.ElreVia.Core.Device.IDeviceIdentification HMIDeviceIdentification { get; set; }
		System.Guid HMIDeviceGuid { get; }
		_3S.ElreVia.VisualObject.IHMISourceCommunicationSettings HMI2PlcCommunicationSettings { get; }
		/// <summary>
		/// BuildType is read-only, while BuildTime can be set and is typed as HMIBuildTime rather
		/// than as an interface.
		/// </summary>
		_3S.ElreVia.VisualObject.IHMIBuildType BuildType { get; }
		_3S.ElreVia.VisualObject.HMIBuildTime BuildTime { get; set; }
	}



	// ###########################################################
	// IHMIVisualizationObject2

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IHMIVisualizationObject2 : _3S.ElreVia.VisualObject.IHMIVisualizationObject
	{
		/// <summary>
		/// IHMIVisualizationObject2 adds only this plain string, so its implementers supply it on
		/// top of every IHMIVisualizationObject member; the type puts no limit on its values.
		/// </summary>
		string VisualizationStyle { get; set; }
	}


	// ###########################################################
	// IHotkey

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IHotkey
	{
		/// <summary>
		/// The three settable members together describe one key combination.
		/// IHotkeysConfiguration.CreateHotkey takes a canonical key name, HotkeyModifiers and a
		/// key-down flag that match these by type and name.
		/// </summary>
		_3S.ElreVia.VisualObject.HotkeyModifiers Modifiers { get; set; }
		bool ReactToKeyDown { get; set; }
		string CanonicalKeyName { get; set; }
	}


	// ###########################################################
	// IHotkeyActionFactory

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IHotkeyActionFactory
	{
		/// <summary>
		/// IHotkeysConfiguration.ActionFactory hands out an instance of this factory. The standard
		/// action is built from an IInputAction, while the mouse action takes no input at all.
		/// </summary>
		_3S.ElreVia.VisualObject.IExecuteMouseAction CreateMouseAction();
		_3S.ElreVia.VisualObject.IExecuteStandardAction CreateStandardAction(_3S.ElreVia.VisualElem.IInputAction inputAction);
	}


	// ###########################################################
	// IHotkeyInput

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IHotkeyInput : _3S.ElreVia.Core.Objects.IGenericObject, _3S.ElreVia.Core.Objects.IArchivable, ICloneable, IComparable
	{
		/// <summary>
		/// Id has no setter, so the only member in these contracts that writes an id is
		/// IHotkeysConfiguration.SetHotkeyInputId. The id is a long, the same type that GetHotkey,
		/// GetPositionText and RemoveHotkeyInput take.
		/// </summary>
		long Id { get; }
		/// <summary>
		/// Hotkey is get-only, but IHotkey's own members are all settable, so the key combination
		/// is edited on the returned object; this interface offers no way to swap in another
		/// IHotkey.
		/// </summary>
		_3S.ElreVia.VisualObject.IHotkey Hotkey { get; }
		_3S.ElreVia.VisualObject.IHotkeyAction InputAction { get; set; }
		/// <summary>
		/// ElementId is an int, the same type IVisualElementForHotkeysProvider.GetElementById
		/// takes. CreateHotkey calls its matching parameter optional.
		/// </summary>
		int ElementId { get; set; }
	}



	// ###########################################################
	// IHotkeyInput2

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IHotkeyInput2 : _3S.ElreVia.VisualObject.IHotkeyInput, _3S.ElreVia.Core.Objects.IGenericObject, _3S.ElreVia.Core.Objects.IArchivable, ICloneable, IComparable
	{
		/// <summary>
		/// The List type matches what IInputHelperAccessRightsDialog.InitializeForHotkeys takes and
		/// what GetEntriesForHotkeyDialog returns, so entries pass between the dialog and a hotkey
		/// input without conversion. Because List&lt;T&gt; is mutable, a caller holding the
		/// getter's result can add or remove entries on it.
		/// </summary>
		System.Collections.Generic.List<_3S.ElreVia.VisualObject.IVisuAccessRightHotkeyInfo> AccessRights { get; set; }
	}


	// ###########################################################
	// IHotkeysConfiguration

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IHotkeysConfiguration
	{
		_3S.ElreVia.VisualObject.IHotkeyActionFactory ActionFactory { get; }
		/// <summary>
		/// ConfiguredHotkeys is typed as ICollection, which has no indexer, while InsertHotkeyAt
		/// and RemoveHotkeyAt work by int position.
		/// </summary>
		System.Collections.Generic.ICollection<_3S.ElreVia.VisualObject.IHotkeyInput> ConfiguredHotkeys { get; }

		/// <summary>
		/// Hotkeys are addressed in two ways here: by long id through GetHotkey, GetPositionText
		/// and RemoveHotkeyInput, and by int position through InsertHotkeyAt and RemoveHotkeyAt.
		/// Ids and positions are separate values and must not be mixed.
		/// </summary>
		_3S.ElreVia.VisualObject.IHotkeyInput AddHotkeyInput(_3S.ElreVia.VisualObject.IHotkeyInput input);

		_3S.ElreVia.VisualObject.IHotkeyInput InsertHotkeyAt(int iIndex, _3S.ElreVia.VisualObject.IHotkeyInput input);

		/// <summary>
		/// The parameters line up with IHotkey (CanonicalKeyName, Modifiers, ReactToKeyDown) and
		/// IHotkeyInput (InputAction, ElementId), so one call covers every settable value of both.
		/// The id is not among them; it is written separately through SetHotkeyInputId.
		/// </summary>
		_3S.ElreVia.VisualObject.IHotkeyInput CreateHotkey(string stCanonicalKeyName, _3S.ElreVia.VisualObject.HotkeyModifiers modifiers,
			bool bReactToDown, _3S.ElreVia.VisualObject.IHotkeyAction inputAction, int iOptionalElementId);

		void SetHotkeyInputId(_3S.ElreVia.VisualObject.IHotkeyInput input, long lId);

		_3S.ElreVia.VisualObject.IHotkeyInput GetHotkey(long lId);

		string GetPositionText(long lId);

		void RemoveHotkeyInput(long lId);

		_3S.ElreVia.VisualObject.IHotkeyInput RemoveHotkeyAt(int iIndex);

		/// <summary>
		/// Both the start value and the mask are longs, the same type as IHotkeyInput.Id.
		/// IdRangeMask exposes a mask read-only after this call.
		/// </summary>
		void Initialize(long lIdsStart, long lIdRangeMask);

		long IdRangeMask { get; }

		/// <summary>
		/// Position and length are both passed by ref, so one call can read them and write new
		/// values back. A caller can then pass the updated pair straight into the next call.
		/// </summary>
		string GetContentString(ref long nPosition, ref int Length, bool bWord);
	}


	// ###########################################################
	// IHotkeysConfigurationEditor

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IHotkeysConfigurationEditor
	{
		/// <summary>
		/// Initialize receives the editor, the configuration provider and the available-hotkeys
		/// provider. None of the other members take these objects again.
		/// </summary>
		void Initialize(_3S.ElreVia.Core.Objects.IEditor editor, _3S.ElreVia.VisualObject.IHotkeysConfigurationProvider hotkeysProvider,
			_3S.ElreVia.VisualObject.IAvailableHotkeysProvider availableHotkeys);

		void Reload();

		/// <summary>
		/// A plain EventHandler, so subscribers get only the sender and an EventArgs and no detail
		/// of what changed.
		/// </summary>
		event EventHandler ModificationDone;

		/// <summary>
		/// CanExecuteStandardCommand and ExecuteStandardCommand take the same command Guid, so a
		/// command is queried and run under one identifier.
		/// </summary>
		bool CanExecuteStandardCommand(Guid commandGuid);

		void ExecuteStandardCommand(Guid commandGuid);

		/// <summary>
		/// Typed as System.Windows.Forms.Control, which ties every implementer to Windows Forms.
		/// </summary>
		System.Windows.Forms.Control Control { get; }

		/// <summary>
		/// Select takes the same long-position and int-length pair that GetSelection returns
		/// through out parameters and that GetContentString passes by ref.
		/// </summary>
		void Select(long nPosition, int nLength);

		int ComparePositions(long nPosition1, long nPosition2);

		void GetSelection(out long nPosition, out int nLength);
	}


	// ###########################################################
	// IHotkeysConfigurationEditor2

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IHotkeysConfigurationEditor2 : _3S.ElreVia.VisualObject.IHotkeysConfigurationEditor
	{
		bool ReadOnly { get; set; }
	}


	// ###########################################################
	// IHotkeysConfigurationProvider

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IHotkeysConfigurationProvider
	{
		/// <summary>
		/// GetHotkeysConfiguration takes an IObject, the same type the element provider's methods
		/// take, so a configuration and its elements are both looked up from one object.
		/// </summary>
		_3S.ElreVia.VisualObject.IHotkeysConfiguration GetHotkeysConfiguration(_3S.ElreVia.Core.Objects.IObject obj);
		_3S.ElreVia.VisualObject.IVisualElementForHotkeysProvider ElementProvider { get; }
	}

	// ###########################################################
	// IHotkeysDiffSnippetProvider

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IHotkeysDiffSnippetProvider : _3S.ElreVia.ProjectCompare.IDiffGenericSnippetProvider, _3S.ElreVia.ProjectCompare.IDiffGenericContentProviderBase
	{

		/// <summary>
		/// Initialized with the same IHotkeysConfigurationProvider type that
		/// IHotkeysConfigurationEditor.Initialize takes.
		/// </summary>
		void Initialize(_3S.ElreVia.VisualObject.IHotkeysConfigurationProvider provider);

	}


	// ###########################################################
	// IHotkeysNameChecker

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IHotkeysNameChecker
	{
		bool Check(string stCanonicalName, bool bThrowException);
	}


	// ###########################################################
	// IInputHelperAccessRightsDialog

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputHelperAccessRightsDialog
	{
		/// <summary>
		/// InitializeForHotkeys takes the typed hotkey access-right list, a parent Guid and a
		/// property-view flag. Results come back either as that typed list through
		/// GetEntriesForHotkeyDialog or as an untyped ArrayList through
		/// GetEntriesForPropertyDialog, whose element type the signature does not state.
		/// </summary>
		void InitializeForHotkeys(System.Collections.Generic.List<_3S.ElreVia.VisualObject.IVisuAccessRightHotkeyInfo> nodeGroupsAndRights, Guid ParentGuid, bool FromPropView);
		bool NoUserMgmtConfigured { get; }
		bool ShowErrorProvider { get; }
		System.Collections.Generic.List<_3S.ElreVia.VisualObject.IVisuAccessRightHotkeyInfo> GetEntriesForHotkeyDialog();
		System.Collections.ArrayList GetEntriesForPropertyDialog();
	}


	// ###########################################################
	// IInputHelperAccessRightsDialog2

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputHelperAccessRightsDialog2 : _3S.ElreVia.VisualObject.IInputHelperAccessRightsDialog
	{
		/// <summary>
		/// Like InitializeForHotkeys, this takes the parent Guid directly.
		/// </summary>
		bool UserMgmtExistsToUse(Guid ParentGuid);
	}


	// ###########################################################
	// IJoinableHotkeysProvider

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IJoinableHotkeysProvider
	{
		/// <summary>
		/// Join takes the same IAvailableHotkeysProvider type that
		/// IHotkeysConfigurationEditor.Initialize accepts.
		/// </summary>
		void Join(_3S.ElreVia.VisualObject.IAvailableHotkeysProvider provider);
	}

	// ###########################################################
	// ILanguageFontsConfiguration

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ILanguageFontsConfiguration
	{
		/// <summary>
		/// Configuration is only an IEnumerable, so changes go through AddLanguage, DeleteLanguage
		/// and ClearConfiguration. Every lookup here (ContainsLanguage, GetLanguageSetting,
		/// DeleteLanguage) identifies a language by a string.
		/// </summary>
		System.Collections.Generic.IEnumerable<_3S.ElreVia.VisualObject.ISingleLanguageFont> Configuration { get; }

		void AddLanguage(string stLanguage);

		/// <summary>
		/// This overload takes a whole ISingleLanguageFont, which carries its own Language string,
		/// font name and float SizeFactor, instead of a bare language string.
		/// </summary>
		void AddLanguage(_3S.ElreVia.VisualObject.ISingleLanguageFont LanguageFontSetting);

		bool ContainsLanguage(string stLanguage);

		_3S.ElreVia.VisualObject.ISingleLanguageFont GetLanguageSetting(string stLanguage);

		void DeleteLanguage(string stLanguage);

		void ClearConfiguration();
	}


	// ###########################################################
	// INativeElementDescription

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface INativeElementDescription
	{
		Int32 InitMethodsCount { get; }
		Int32 UpdateMethodsCount { get; }
		IEnumerable<_3S.ElreVia.VisualObject.INativeElementMethod> InitMethods { get; }
		IEnumerable<_3S.ElreVia.VisualObject.INativeElementMethod> UpdateMethods { get; }
	}

	// ###########################################################
	// INativeElementMethod

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface INativeElementMethod
	{
		string Name { get; }
		IEnumerable<string> Parameters { get; }
		bool UsingInstanceLazies { get; }
	}

	// ###########################################################
	// INativeElementVisitor

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface INativeElementVisitor : _3S.ElreVia.VisualElem.ITypeNodeVisitor
	{
		/// <summary>
		/// The element is passed to GetNativeElementDescription explicitly, even though the same
		/// visitor also has a settable CurrentElement.
		/// </summary>
		INativeElementDescription GetNativeElementDescription(_3S.ElreVia.VisualElem.IVisualElem elem);

		_3S.ElreVia.VisualElem.IVisualElem CurrentElement { get; set; }
	}

	// ###########################################################
	// IObjectInfoWithImageSize

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IObjectInfoWithImageSize
	{
		System.Drawing.Size Size { get; }
		_3S.ElreVia.VisualElem.ScaleType ScaleType { get; }
	}


	/// <summary>
	/// Marked Obsolete with a message, so every use raises a compiler warning that carries that
	/// text.
	/// </summary>
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute(), Obsolete("This interface was used before the new implementation of the integrated visualization. It should not be used anymore.")]
	public interface IRedirectedOnlineMode
	{
		bool IsRedirected { get; }
		Guid RedirectedApplicationGuid { get; }
	}


	// ###########################################################
	// IReferencedLibrariesSearcher

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IReferencedLibrariesSearcher
	{
		/// <summary>
		/// Initialize takes an int project handle and an application Guid; the AllLibraryProjects
		/// property that follows takes neither.
		/// </summary>
		void Initialize(int iProjectHandle, Guid gdApp);

		_3S.ElreVia.Core.IProject[] AllLibraryProjects { get; }
	}


	// ###########################################################
	// IRemoteTargetVisualizationObject

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IRemoteTargetVisualizationObject : _3S.ElreVia.Core.Objects.IObject, _3S.ElreVia.Core.Objects.IGenericObject, _3S.ElreVia.Core.Objects.IArchivable, ICloneable, IComparable
	{
		/// <summary>
		/// ViewSettings here is IRemoteTargetVisualizationViewSettings. That type has only
		/// StartVisu and does not extend ITargetVisualizationViewSettings, so the two view-settings
		/// types cannot be used in place of each other.
		/// </summary>
		IRemoteTargetVisualizationViewSettings ViewSettings { get; }
	}


	// ###########################################################
	// IRemoteTargetVisualizationViewSettings

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IRemoteTargetVisualizationViewSettings
	{
		string StartVisu { get; set; }
	}


	// ###########################################################
	// ISingleFontInfo

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ISingleFontInfo : _3S.ElreVia.Core.Objects.IGenericObject, _3S.ElreVia.Core.Objects.IArchivable, ICloneable, IComparable
	{
		string Fontname { get; set; }
		int Fontsize { get; set; }
		/// <summary>
		/// System.Drawing.FontStyle is a flags enum, so Style can hold combinations such as Bold |
		/// Italic.
		/// </summary>
		System.Drawing.FontStyle Style { get; set; }
		string FontRange { get; set; }
	}


	// ###########################################################
	// ISingleHtml5ControlInfo

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ISingleHtml5ControlInfo
	{
		string TypeName { get; set; }
	}


	// ###########################################################
	// ISingleLanguageFont

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ISingleLanguageFont : _3S.ElreVia.Core.Objects.IGenericObject, _3S.ElreVia.Core.Objects.IArchivable, ICloneable, IComparable
	{
		string Language { get; set; }
		string Fontname { get; set; }
		float SizeFactor { get; set; }
	}


	// ###########################################################
	// ISymbolLibraryInfo

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ISymbolLibraryInfo
	{
		_3S.ElreVia.LibManObject.IManagedLibrary SymbolLibrary { get; }
		bool Selected { get; set; }
	}


	// ###########################################################
	// ITargetVisuLight

#pragma warning disable 612

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ITargetVisuLight
	{
		void Initialize(int nProjectHandle, Guid objectGuid);
		bool IsTargetVisuLight();
		bool IsSupportedElementMember(_3S.ElreVia.VisualElem.IVisualElem elem, Int64 Id, bool bForPropertyView);
		bool IsSupportedElement(string stElementName);
		/// <summary>
		/// Here the colors come from a method, while IVisualEditorRestrictionProvider exposes the
		/// same IVisualTargetColors type as the TargetColors property.
		/// </summary>
		_3S.ElreVia.VisualObject.IVisualTargetColors GetTargetColors();
	}


	// ###########################################################
	// ITargetVisuLight2

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ITargetVisuLight2 : _3S.ElreVia.VisualObject.ITargetVisuLight
	{
		/// <summary>
		/// TargetFonts, DisplaySize and ActiveRestrictionProvider mirror
		/// IVisualEditorRestrictionProvider's TargetFonts, DisplaySize and Active. Neither
		/// interface inherits from the other, so an object of one type does not convert to the
		/// other.
		/// </summary>
		_3S.ElreVia.VisualObject.IVisualTargetFonts TargetFonts { get; }
		System.Drawing.Size DisplaySize { get; }
		bool ActiveRestrictionProvider { get; }
	}


	// ###########################################################
	// ITargetVisualizationObject

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ITargetVisualizationObject : _3S.ElreVia.Core.Objects.IObject, _3S.ElreVia.Core.Objects.IGenericObject, _3S.ElreVia.Core.Objects.IArchivable, System.ICloneable, System.IComparable
	{
		/// <summary>
		/// ViewSettings returns the base settings interface. Reaching members of
		/// ITargetVisualizationViewSettings2 to 4 needs a cast, which throws InvalidCastException,
		/// or yields null with "as", when the object implements only an earlier interface.
		/// </summary>
		_3S.ElreVia.VisualObject.ITargetVisualizationViewSettings ViewSettings { get; }
	}


	// ###########################################################
	// ITargetVisualizationViewSettings

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ITargetVisualizationViewSettings
	{
		string StartVisu { get; set; }
		int UpdateRate { get; set; }
		int CommBufferSize { get; set; }
		bool BestFit { get; set; }
		_3S.ElreVia.VisualObject.VisualClientSizeMode ClientSizeMode { get; set; }
		System.Drawing.Size ClientSize { get; set; }
	}


	// ###########################################################
	// ITargetVisualizationViewSettings2

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ITargetVisualizationViewSettings2 : _3S.ElreVia.VisualObject.ITargetVisualizationViewSettings
	{
		/// <summary>
		/// Each later settings interface only adds members, so an ITargetVisualizationViewSettings4
		/// carries the base settings, the task cycle time and priority, ClientOperationType and
		/// ScaleTypeIsotropic.
		/// </summary>
		int VisuTaskCycleTime { get; set; }
		int VisuTaskPriority { get; set; }
	}


	// ###########################################################
	// ITargetVisualizationViewSettings3

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ITargetVisualizationViewSettings3 : _3S.ElreVia.VisualObject.ITargetVisualizationViewSettings2
	{
		eDefaultInputSetting ClientOperationType { get; set; }
	}


	// ###########################################################
	// ITargetVisualizationViewSettings4

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ITargetVisualizationViewSettings4 : _3S.ElreVia.VisualObject.ITargetVisualizationViewSettings3
	{
		bool ScaleTypeIsotropic { get; set; }
	}


	// ###########################################################
	// IValidFlagHelper

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IValidFlagHelper
	{
		/// <summary>
		/// Obsolete with a message that names IValidFlagHelper2's overload as the replacement.
		/// Since IValidFlagHelper2 inherits this method, its implementers still provide both
		/// overloads, and the arguments at the call site decide which one runs.
		/// </summary>
		[Obsolete("This method should be no longer used. It has been replaced by IValidFlagHelper2.OptionalCalculateFlagValue(IBasicTypeNode, IComplexInput[])")]
		void OptionalCalculateFlagValue(_3S.ElreVia.VisualElem.IBasicTypeNode node);

		int GetCurrentFlagValue(_3S.ElreVia.VisualElem.IBasicTypeNode node);
	}


	// ###########################################################
	// IValidFlagHelper2

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IValidFlagHelper2 : _3S.ElreVia.VisualObject.IValidFlagHelper
	{
		/// <summary>
		/// The extra IComplexInput[] parameter makes this an overload of the inherited method
		/// rather than a replacement at the language level.
		/// </summary>
		void OptionalCalculateFlagValue(_3S.ElreVia.VisualElem.IBasicTypeNode node, _3S.ElreVia.VisualElem.IComplexInput[] complexInputs);
	}


	// ###########################################################
	// IVisuAccessRightHotkeyInfo

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisuAccessRightHotkeyInfo
	{
		/// <summary>
		/// Each entry names a group both by an int id and by a string name, the same types as
		/// IVisuGroup.Id and IVisuGroup.Name.
		/// </summary>
		string GroupName { get; set; }
		int GroupId { get; set; }
		bool IsOperable { get; set; }
	}


	// ###########################################################
	// IVisuGroup

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisuGroup : _3S.ElreVia.Core.Objects.IGenericObject, _3S.ElreVia.Core.Objects.IArchivable, System.ICloneable, System.IComparable
	{
		/// <summary>
		/// Id and Name are both settable, and IVisuGroupList has an indexer for each.
		/// </summary>
		int Id { get; set; }
		string Name { get; set; }
		bool AutoLogOff { get; set; }
		int LogOffTimeValue { get; set; }
		_3S.ElreVia.VisualObject.TimeUnit LogOffTimeUnit { get; set; }
		bool RightToChangeUser { get; set; }
		string Description { get; set; }
		string GroupNameIndex { get; set; }

		/// <summary>
		/// AddMember takes a whole IVisuUser, while RemoveMember and IsMember take only an int user
		/// id, the type of IVisuUser.Id.
		/// </summary>
		void AddMember(_3S.ElreVia.VisualObject.IVisuUser user);
		void RemoveMember(int userId);
		bool IsMember(int userId);
		/// <summary>
		/// The caller supplies an IVisuUserList, such as the one IVisuUserManagement.GetUser
		/// returns, to get user objects back from a group.
		/// </summary>
		_3S.ElreVia.VisualObject.IVisuUser[] GetAllUserMembers(_3S.ElreVia.VisualObject.IVisuUserList userList);
		bool HasUserMembers();
		void DeleteAllUserMember();
		bool IsEmpty { get; }
	}


	// ###########################################################
	// IVisuGroupList

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisuGroupList : System.Collections.IEnumerable
	{
		/// <summary>
		/// One overload takes only the name. The other takes every settable group field except Id
		/// and GroupNameIndex: iLogOffTime matches LogOffTimeValue and eTimeUnit matches
		/// LogOffTimeUnit.
		/// </summary>
		_3S.ElreVia.VisualObject.IVisuGroup Create(string stName);

		_3S.ElreVia.VisualObject.IVisuGroup Create(string stName, bool bAutoLogOff, int iLogOffTime, _3S.ElreVia.VisualObject.TimeUnit eTimeUnit, bool bRightChangeUser, string stDescription);

		/// <summary>
		/// The int indexer's parameter is an id, while RemoveGroupByIndex, MoveGroup and
		/// AddGroupToObject work with positions. RemoveGroupById and RemoveGroupByIndex choose
		/// between the two, so passing a position to the indexer looks up the wrong thing.
		/// </summary>
		_3S.ElreVia.VisualObject.IVisuGroup this[int id]
		{ get; }
		_3S.ElreVia.VisualObject.IVisuGroup this[string stName]
		{ get; }

		void RemoveGroupById(int id);

		void RemoveGroupByIndex(int index);

		void AddGroupToObject(_3S.ElreVia.VisualObject.IVisuGroup group, int Index, _3S.ElreVia.VisualObject.IVisuUserManagement userMgmt);

		string AddGroupNameToGlobalTextList(Guid searchingObject, string name);

		void MoveGroup(int iOldIndex, int iNewIndex);

		_3S.ElreVia.VisualObject.IVisuGroup[] GetAll();

		void ClearGroupList();
	}


	// ###########################################################
	// IVisuUsageChecker

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisuUsageChecker
	{
		bool IsInCallTreeOfStartVisu(_3S.ElreVia.VisualObject.IVisualObjectSearchAlgorithms2 searchHelper, string stStartVisu, int nProjectHandleVisuManager, Guid gdAppl, Guid gdVisu, int nProjectHandleVisu, bool bIgnoreLibraries);
	}


	// ###########################################################
	// IVisuUsageCheckerCached

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisuUsageCheckerCached
	{
		bool IsInCallTreeOfStartVisu(string stStartVisu, int nProjectHandleVisuManager, Guid gdAppl, Guid gdVisu, int nProjectHandleVisu, bool bIgnoreLibraries);
	}


	// ###########################################################
	// IVisuUser

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisuUser : _3S.ElreVia.Core.Objects.IGenericObject, _3S.ElreVia.Core.Objects.IArchivable, ICloneable, IComparable
	{
		int Id { get; set; }
		string Name { get; set; }
		string FullName { get; set; }
		string Password { get; set; }
		/// <summary>
		/// Group is a single string here. IVisuUser2 adds Groups, a settable sequence of strings,
		/// alongside it.
		/// </summary>
		string Group { get; set; }
		bool IsDeactivated { get; set; }
		string Description { get; set; }
		bool IsEmpty { get; }
	}


	// ###########################################################
	// IVisuUser2

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisuUser2 : IVisuUser
	{
		System.Collections.Generic.IEnumerable<string> Groups { get; set; }
	}


	// ###########################################################
	// IVisuUserList

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisuUserList : System.Collections.IEnumerable
	{
		/// <summary>
		/// Both Create overloads take the user name; the longer one takes the group as one string.
		/// IVisuUserList2 adds an overload that takes several group strings.
		/// </summary>
		IVisuUser Create(string stName, bool bCreateDefaultPW);

		IVisuUser Create(string stName, string stFullName, string stPassword, string stGroup, string stDescription, bool bDeactive, bool bEncryptPW);

		/// <summary>
		/// As with groups, the int indexer takes an id, while MoveUser and AddUserToObject take
		/// positions.
		/// </summary>
		IVisuUser this[int id]
		{ get; }
		IVisuUser this[string stName]
		{ get; }

		/// <summary>
		/// Removal here is only by user id; unlike IVisuGroupList, this list has no removal by
		/// position.
		/// </summary>
		void RemoveUserByUserid(int id);

		/// <summary>
		/// Takes a user id and the new group string. IVisuUserList2 adds an overload that also
		/// takes the old group name.
		/// </summary>
		void ChangeGroupNameInUser(int id, string newGroup);

		void AddUserToObject(IVisuUser user, int index, IVisuUserManagement UserMgmt);

		void MoveUser(int iOldIndex, int iNewIndex);

		IVisuUser[] GetAll();

		/// <summary>
		/// Dump writes to any TextWriter and is also handed the group list and the user management.
		/// </summary>
		void Dump(System.IO.TextWriter writer, IVisuGroupList groups, IVisuUserManagement UserMgmt);

		void ClearUserList();
	}


	// ###########################################################
	// IVisuUserList2

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisuUserList2 : IVisuUserList
	{
		IVisuUser Create(string stName, string stFullName, string stPassword, System.Collections.Generic.IEnumerable<string> stGroups, string stDescription, bool bDeactive, bool bEncryptPW);

		void ChangeGroupNameInUser(int id, string oldGroup, string newGroup);
	}

	// ###########################################################
	// IVisuUserManagement

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisuUserManagement : _3S.ElreVia.Core.Objects.IGenericObject, _3S.ElreVia.Core.Objects.IArchivable, ICloneable, IComparable
	{
		/// <summary>
		/// GetUser and GetGroups hand out the two lists. The id members come in matching sets for
		/// groups and for users: GetNew…, GetActual… and SetActual….
		/// </summary>
		IVisuUserList GetUser();
		IVisuGroupList GetGroups();
		int GetNumberofGroups();
		int GetNumberofUsers();
		int GetNewGroupId();
		int GetActualGroupId();
		void SetActualGroupId(int SetId);
		int GetNewUserId();
		int GetActualUserId();
		void SetActualUserId(int SetId);
		string GetMD5Hash(string stToEncrypt);
	}


	// ###########################################################
	// IVisuUserManagement2

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisuUserManagement2 : IVisuUserManagement
	{
		bool ChangeToStartVisuAtLogout { get; set; }
	}

	// ###########################################################
	// IVisuUserManagement3

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisuUserManagement3 : _3S.ElreVia.VisualObject.IVisuUserManagement2
	{
		bool ApplyLoginRestrictions { get; set; }
		int MaxNumberOfAutenthicationAttempts { get; set; }
		int UserLockout { get; set; }
	}


	// ###########################################################
	// IVisuUserMgmtLibraryInserter

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisuUserMgmtLibraryInserter
	{
		void TryToInsertVisuUserMgmtLibrary(Int32 nProjectHandle, Guid visualManagerObjectGuid);
	}

	// ###########################################################
	// IVisuUserMgmtUtilities

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisuUserMgmtUtilities
	{
		/// <summary>
		/// visuUserMgmtToUse is an out parameter, so C# requires the implementation to assign it
		/// before any normal return, whatever bool it returns.
		/// </summary>
		bool CheckRemoteUserMgmtsSettings(_3S.ElreVia.VisualObject.IVisualManagerObject5 visManObjParent, out IVisuUserManagement visuUserMgmtToUse);
	}

	// ###########################################################
	// IVisualConstraintChecker

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualConstraintChecker
	{
		/// <summary>
		/// Check returns void; the IVisualErrorHandler passed to Init is the only reporting object
		/// this contract supplies.
		/// </summary>
		void Init(_3S.ElreVia.VisualObject.IAvailableTargetProvider[] targetProviders, _3S.ElreVia.VisualObject.IVisualErrorHandler errorHandler);
		bool CheckOnlyElement();
		void Check(_3S.ElreVia.VisualElem.ITypeNode node, _3S.ElreVia.VisualElem.IVisualElem elem, Int32 iElemIndex);
	}


	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualConstraintChecker2 : _3S.ElreVia.VisualObject.IVisualConstraintChecker
	{
		/// <summary>
		/// Each later Init overload repeats the earlier parameters and appends more, so an
		/// implementer of IVisualConstraintChecker3 must provide all three Init overloads.
		/// </summary>
		void Init(_3S.ElreVia.VisualObject.IAvailableTargetProvider[] targetProviders, _3S.ElreVia.VisualObject.IVisualErrorHandler errorHandler,
			_3S.ElreVia.VisualObject.IVisualConstraintCheckerCache constraintCheckerCache, _3S.ElreVia.Core.Objects.IMetaObject metaObject,
			_3S.ElreVia.VisualStyles.IVisualizationStyle activeStyle);
	}


	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualConstraintChecker3 : _3S.ElreVia.VisualObject.IVisualConstraintChecker2
	{
		/// <summary>
		/// The appended project handle and application Guid have the same types as the
		/// ProjectHandle and ApplicationGuid that IVisualConstraintCheckerCache2 exposes.
		/// </summary>
		void Init(_3S.ElreVia.VisualObject.IAvailableTargetProvider[] targetProviders, _3S.ElreVia.VisualObject.IVisualErrorHandler errorHandler,
			_3S.ElreVia.VisualObject.IVisualConstraintCheckerCache constraintCheckerCache, _3S.ElreVia.Core.Objects.IMetaObject metaObject,
			_3S.ElreVia.VisualStyles.IVisualizationStyle activeStyle, int nProjectHandle, Guid gdApplication, Guid gdVisuManager);
	}


	// ###########################################################
	// IVisualConstraintCheckerCache

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualConstraintCheckerCache
	{
		/// <summary>
		/// Image pool items are addressed by an IMetaObject plus a string id.
		/// IVisualConstraintCheckerCache3 adds GetReferencesFromImagePoolItem with the same key,
		/// returning the references rather than a count.
		/// </summary>
		int GetRefCountFromImagePoolItem(_3S.ElreVia.Core.Objects.IMetaObject mo, string stID);
		void ClearAllFromRefCounter(_3S.ElreVia.VisualObject.IObjectInfo refObjectInfo);
		void AddToRefCounter(_3S.ElreVia.VisualObject.IItemObjectInfo objectInfo, _3S.ElreVia.VisualObject.IObjectInfo refObjectInfo);
	}

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualConstraintCheckerCache2 : _3S.ElreVia.VisualObject.IVisualConstraintCheckerCache
	{
		int ProjectHandle { get; }
		Guid ApplicationGuid { get; }
	}

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualConstraintCheckerCache3 : _3S.ElreVia.VisualObject.IVisualConstraintCheckerCache2
	{
		System.Collections.Generic.IEnumerable<_3S.ElreVia.VisualObject.IObjectInfo> GetReferencesFromImagePoolItem(_3S.ElreVia.Core.Objects.IMetaObject mo, string stID);
	}

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualConstraintCheckerCache4 : _3S.ElreVia.VisualObject.IVisualConstraintCheckerCache3
	{
		void StoreTextlistinfo(_3S.ElreVia.VisualObject.IComboboxTextlistInfo info);
		System.Collections.Generic.IEnumerable<_3S.ElreVia.VisualObject.IComboboxTextlistInfo> GetTextlistInfos
		{ get; }
	}

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualConstraintCheckerCache5 : _3S.ElreVia.VisualObject.IVisualConstraintCheckerCache4
	{
		/// <summary>
		/// These three members are Obsolete with messages that name
		/// IVisualConstraintCheckerCache6's font-and-range members as replacements. Because
		/// IVisualConstraintCheckerCache6 extends this interface, implementers still carry both
		/// sets; the old set uses ISingleFontInfo, the new one ISingleFontAndRangeInfo.
		/// </summary>
		[Obsolete("AddToUsedFontInfos from interface IVisualConstraintCheckerCache5 should not be used anymore. Use AddToUsedFontAndRangesInfos from interface IVisualConstraintCheckerCache6!")]
		void AddToUsedFontInfos(_3S.ElreVia.VisualObject.ISingleFontInfo fontinfo);

		[Obsolete("ClearUsedFontInfos from interface IVisualConstraintCheckerCache5 should not be used anymore. Use ClearUsedFontAndRangesInfos from interface IVisualConstraintCheckerCache6!")]
		void ClearUsedFontInfos();

		[Obsolete("UsedFontInfos from interface IVisualConstraintCheckerCache5 should not be used anymore. Use UsedFontAndRangesInfos from interface IVisualConstraintCheckerCache6!")]
		System.Collections.Generic.ICollection<_3S.ElreVia.VisualObject.ISingleFontInfo> UsedFontInfos
		{ get; }
	}

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualConstraintCheckerCache6 : _3S.ElreVia.VisualObject.IVisualConstraintCheckerCache5
	{
		void AddToUsedFontAndRangesInfos(_3S.ElreVia.VisualObject.ISingleFontAndRangeInfo fontinfo);

		void ClearUsedFontAndRangesInfos();

		System.Collections.Generic.ICollection<_3S.ElreVia.VisualObject.ISingleFontAndRangeInfo> UsedFontAndRangesInfos
		{ get; }

		/// <summary>
		/// The updates are keyed by a visualization Guid, while the GetUsedFontsForVisus and
		/// GetUsedSignsForVisus properties take no Guid.
		/// </summary>
		void UpdateUsedSignsForVisu(Guid VisuGuid, System.Collections.Generic.ICollection<Char> Signs);

		void UpdateUsedFontsForVisu(Guid VisuGuid, System.Collections.Generic.ICollection<_3S.ElreVia.VisualObject.ISingleFontAndRangeInfo> FontInfo);

		System.Collections.Generic.IEnumerable<_3S.ElreVia.VisualObject.ISingleFontAndRangeInfo> GetUsedFontsForVisus
		{ get; }

		System.Collections.Generic.IEnumerable<char> GetUsedSignsForVisus
		{ get; }
	}

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualConstraintCheckerCache7 : _3S.ElreVia.VisualObject.IVisualConstraintCheckerCache6
	{
		/// <summary>
		/// HTML5 control tracking follows the same add, clear and collection pattern as font
		/// tracking in IVisualConstraintCheckerCache6.
		/// </summary>
		void AddToUsedHtml5Controls(_3S.ElreVia.VisualObject.ISingleHtml5ControlInfo singleHtml5ControlInfo);

		void ClearUsedHtml5Controls();

		System.Collections.Generic.ICollection<_3S.ElreVia.VisualObject.ISingleHtml5ControlInfo> UsedHtml5Controls
		{ get; }
	}

	// ###########################################################
	// IVisualConstraintCheckerUpdateObject

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualConstraintCheckerUpdateObject
	{
		void UpdateObjectAfterLastCheck();
	}

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualConstraintCheckerUpdateObject2 : _3S.ElreVia.VisualObject.IVisualConstraintCheckerUpdateObject
	{
		void CheckOfSingleVisualObjectCompleted();
	}


	// ###########################################################
	// IVisualEditorRestrictionProvider

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualEditorRestrictionProvider
	{
		void Initialize(Int32 nProjectHandle, Guid objectGuid);
		System.Drawing.Size DisplaySize { get; }
		bool Active { get; }
		/// <summary>
		/// A member is identified by an Int64 id together with a flag for the property view, the
		/// same parameters as ITargetVisuLight.IsSupportedElementMember.
		/// </summary>
		bool IsSupportedElementMember(_3S.ElreVia.VisualElem.IVisualElem elem, Int64 Id, bool bForPropertyView);
		bool IsSupportedElement(string stElementName);
		_3S.ElreVia.VisualObject.IVisualTargetColors TargetColors { get; }
		_3S.ElreVia.VisualObject.IVisualTargetFonts TargetFonts { get; }
	}


	// ###########################################################
	// IVisualElemAdditionalCheck

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualElemAdditionalCheck
	{
		/// <summary>
		/// Initialize receives the check information string, the element and the visual object;
		/// Check then takes no arguments and returns an IMessage.
		/// </summary>
		void Initialize(string CheckInformation, _3S.ElreVia.VisualElem.IVisualElem elem, _3S.ElreVia.VisualObject.IVisualObject visObj);
		_3S.ElreVia.Core.Messages.IMessage Check();
	}


	// ###########################################################
	// IVisualElementForHotkeysProvider

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualElementForHotkeysProvider
	{
		_3S.ElreVia.VisualElem.IVisualElem GetElementById(_3S.ElreVia.Core.Objects.IObject obj, int nElementId);
		System.Collections.Generic.ICollection<_3S.ElreVia.VisualElem.IVisualElem> GetAllElements(_3S.ElreVia.Core.Objects.IObject obj);
	}


	// ###########################################################
	// IVisualError

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualError
	{
		/// <summary>
		/// The text is requested per VisualTargetType, so one error can give different strings for
		/// different targets.
		/// </summary>
		string GetErrorString(_3S.ElreVia.VisualElem.VisualTargetType targetType);
	}


	// ###########################################################
	// IVisualErrorHandler

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualErrorHandler
	{
		/// <summary>
		/// Each error carries a severity, its text and a signed 64-bit position.
		/// </summary>
		void AddError(_3S.ElreVia.VisualObject.VisualErrorSeverity severity, string stError, Int64 ulPosition);
	}


	// ###########################################################
	// IVisualInformationService

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualInformationService
	{
		bool UsesIntegratedVisualization(Int32 iProjectHandle, Guid gdApplication);
	}


	// ###########################################################
	// IVisualInformationService2

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualInformationService2 : IVisualInformationService
	{
		/// <summary>
		/// Both queries take the same project handle and application Guid pair as
		/// UsesIntegratedVisualization.
		/// </summary>
		_3S.ElreVia.VisualObject.EDisplayVariant GetCurrentDisplayVariants(Int32 iProjectHandle, Guid gdApplication);
		bool ExistsOnlyTargetVisu(Int32 iProjectHandle, Guid gdApplication);
	}


	// ###########################################################
	// IVisualInstanceObject

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualInstanceObject : _3S.ElreVia.Core.Objects.IObject, _3S.ElreVia.Core.Objects.IGenericObject, _3S.ElreVia.Core.Objects.IArchivable, System.ICloneable, System.IComparable, _3S.ElreVia.Core.LanguageModel.ILanguageModelProvider
	{
		/// <summary>
		/// The visualization identification is settable, while both names are read-only.
		/// </summary>
		bool ExistsVisualObject();
		_3S.ElreVia.Core.Objects.IMetaObjectStub VisualObjectStub { get; }
		_3S.ElreVia.VisualObject.IVisualObjectIdentification VisualizationIdentification { get; set; }
		string VisualizationName { get; }
		string QualifiedVisualizationName { get; }
	}



}
