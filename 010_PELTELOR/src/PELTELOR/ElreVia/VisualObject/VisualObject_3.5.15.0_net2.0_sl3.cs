using System;
using System.Collections.Generic;

namespace PELTELOR.ElreVia.VisualObject
{

	// ###########################################################
	// IHMIVisualizationObject

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IHMIVisualizationObject : PELTELOR.ElreVia.VisualObject.IVisualizationClientObject2, PELTELOR.ElreVia.VisualObject.IVisualizationClientObject,
		PELTELOR.ElreVia.Core.Objects.IObject, PELTELOR.ElreVia.Core.Objects.IGenericObject, PELTELOR.ElreVia.Core.Objects.IArchivable, System.ICloneable, System.IComparable
	{
		PELTELOR.ElreVia.VisualObject.ICommunicationSettings HMICommunicationSettings { get; }
		PELTELOR.ElreVia.Core.Device.IDeviceIdentification HMIDeviceIdentification { get; set; }
		System.Guid HMIDeviceGuid { get; }
		PELTELOR.ElreVia.VisualObject.IHMISourceCommunicationSettings HMI2PlcCommunicationSettings { get; }
		PELTELOR.ElreVia.VisualObject.IHMIBuildType BuildType { get; }
		PELTELOR.ElreVia.VisualObject.HMIBuildTime BuildTime { get; set; }
	}



	// ###########################################################
	// IHMIVisualizationObject2

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IHMIVisualizationObject2 : PELTELOR.ElreVia.VisualObject.IHMIVisualizationObject
	{
		string VisualizationStyle { get; set; }
	}


	// ###########################################################
	// IHotkey

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IHotkey
	{
		PELTELOR.ElreVia.VisualObject.HotkeyModifiers Modifiers { get; set; }
		bool ReactToKeyDown { get; set; }
		string CanonicalKeyName { get; set; }
	}


	// ###########################################################
	// IHotkeyActionFactory

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IHotkeyActionFactory
	{
		PELTELOR.ElreVia.VisualObject.IExecuteMouseAction CreateMouseAction();
		PELTELOR.ElreVia.VisualObject.IExecuteStandardAction CreateStandardAction(PELTELOR.ElreVia.VisualElem.IInputAction inputAction);
	}


	// ###########################################################
	// IHotkeyInput

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IHotkeyInput : PELTELOR.ElreVia.Core.Objects.IGenericObject, PELTELOR.ElreVia.Core.Objects.IArchivable, ICloneable, IComparable
	{
		long Id { get; }
		PELTELOR.ElreVia.VisualObject.IHotkey Hotkey { get; }
		PELTELOR.ElreVia.VisualObject.IHotkeyAction InputAction { get; set; }
		int ElementId { get; set; }
	}



	// ###########################################################
	// IHotkeyInput2

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IHotkeyInput2 : PELTELOR.ElreVia.VisualObject.IHotkeyInput, PELTELOR.ElreVia.Core.Objects.IGenericObject, PELTELOR.ElreVia.Core.Objects.IArchivable, ICloneable, IComparable
	{
		System.Collections.Generic.List<PELTELOR.ElreVia.VisualObject.IVisuAccessRightHotkeyInfo> AccessRights { get; set; }
	}


	// ###########################################################
	// IHotkeysConfiguration

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IHotkeysConfiguration
	{
		PELTELOR.ElreVia.VisualObject.IHotkeyActionFactory ActionFactory { get; }
		System.Collections.Generic.ICollection<PELTELOR.ElreVia.VisualObject.IHotkeyInput> ConfiguredHotkeys { get; }

		PELTELOR.ElreVia.VisualObject.IHotkeyInput AddHotkeyInput(PELTELOR.ElreVia.VisualObject.IHotkeyInput input);

		PELTELOR.ElreVia.VisualObject.IHotkeyInput InsertHotkeyAt(int iIndex, PELTELOR.ElreVia.VisualObject.IHotkeyInput input);

		PELTELOR.ElreVia.VisualObject.IHotkeyInput CreateHotkey(string stCanonicalKeyName, PELTELOR.ElreVia.VisualObject.HotkeyModifiers modifiers,
			bool bReactToDown, PELTELOR.ElreVia.VisualObject.IHotkeyAction inputAction, int iOptionalElementId);

		void SetHotkeyInputId(PELTELOR.ElreVia.VisualObject.IHotkeyInput input, long lId);

		PELTELOR.ElreVia.VisualObject.IHotkeyInput GetHotkey(long lId);

		string GetPositionText(long lId);

		void RemoveHotkeyInput(long lId);

		PELTELOR.ElreVia.VisualObject.IHotkeyInput RemoveHotkeyAt(int iIndex);

		void Initialize(long lIdsStart, long lIdRangeMask);

		long IdRangeMask { get; }

		string GetContentString(ref long nPosition, ref int Length, bool bWord);
	}


	// ###########################################################
	// IHotkeysConfigurationEditor

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IHotkeysConfigurationEditor
	{
		void Initialize(PELTELOR.ElreVia.Core.Objects.IEditor editor, PELTELOR.ElreVia.VisualObject.IHotkeysConfigurationProvider hotkeysProvider,
			PELTELOR.ElreVia.VisualObject.IAvailableHotkeysProvider availableHotkeys);

		void Reload();

		event EventHandler ModificationDone;

		bool CanExecuteStandardCommand(Guid commandGuid);

		void ExecuteStandardCommand(Guid commandGuid);

		System.Windows.Forms.Control Control { get; }

		void Select(long nPosition, int nLength);

		int ComparePositions(long nPosition1, long nPosition2);

		void GetSelection(out long nPosition, out int nLength);
	}


	// ###########################################################
	// IHotkeysConfigurationEditor2

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IHotkeysConfigurationEditor2 : PELTELOR.ElreVia.VisualObject.IHotkeysConfigurationEditor
	{
		bool ReadOnly { get; set; }
	}


	// ###########################################################
	// IHotkeysConfigurationProvider

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IHotkeysConfigurationProvider
	{
		PELTELOR.ElreVia.VisualObject.IHotkeysConfiguration GetHotkeysConfiguration(PELTELOR.ElreVia.Core.Objects.IObject obj);
		PELTELOR.ElreVia.VisualObject.IVisualElementForHotkeysProvider ElementProvider { get; }
	}

	// ###########################################################
	// IHotkeysDiffSnippetProvider

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IHotkeysDiffSnippetProvider : PELTELOR.ElreVia.ProjectCompare.IDiffGenericSnippetProvider, PELTELOR.ElreVia.ProjectCompare.IDiffGenericContentProviderBase
	{

		void Initialize(PELTELOR.ElreVia.VisualObject.IHotkeysConfigurationProvider provider);

	}


	// ###########################################################
	// IHotkeysNameChecker

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IHotkeysNameChecker
	{
		bool Check(string stCanonicalName, bool bThrowException);
	}


	// ###########################################################
	// IInputHelperAccessRightsDialog

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputHelperAccessRightsDialog
	{
		void InitializeForHotkeys(System.Collections.Generic.List<PELTELOR.ElreVia.VisualObject.IVisuAccessRightHotkeyInfo> nodeGroupsAndRights, Guid ParentGuid, bool FromPropView);
		bool NoUserMgmtConfigured { get; }
		bool ShowErrorProvider { get; }
		System.Collections.Generic.List<PELTELOR.ElreVia.VisualObject.IVisuAccessRightHotkeyInfo> GetEntriesForHotkeyDialog();
		System.Collections.ArrayList GetEntriesForPropertyDialog();
	}


	// ###########################################################
	// IInputHelperAccessRightsDialog2

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IInputHelperAccessRightsDialog2 : PELTELOR.ElreVia.VisualObject.IInputHelperAccessRightsDialog
	{
		bool UserMgmtExistsToUse(Guid ParentGuid);
	}


	// ###########################################################
	// IJoinableHotkeysProvider

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IJoinableHotkeysProvider
	{
		void Join(PELTELOR.ElreVia.VisualObject.IAvailableHotkeysProvider provider);
	}

	// ###########################################################
	// ILanguageFontsConfiguration

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ILanguageFontsConfiguration
	{
		System.Collections.Generic.IEnumerable<PELTELOR.ElreVia.VisualObject.ISingleLanguageFont> Configuration { get; }

		void AddLanguage(string stLanguage);

		void AddLanguage(PELTELOR.ElreVia.VisualObject.ISingleLanguageFont LanguageFontSetting);

		bool ContainsLanguage(string stLanguage);

		PELTELOR.ElreVia.VisualObject.ISingleLanguageFont GetLanguageSetting(string stLanguage);

		void DeleteLanguage(string stLanguage);

		void ClearConfiguration();
	}


	// ###########################################################
	// INativeElementDescription

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface INativeElementDescription
	{
		Int32 InitMethodsCount { get; }
		Int32 UpdateMethodsCount { get; }
		IEnumerable<PELTELOR.ElreVia.VisualObject.INativeElementMethod> InitMethods { get; }
		IEnumerable<PELTELOR.ElreVia.VisualObject.INativeElementMethod> UpdateMethods { get; }
	}

	// ###########################################################
	// INativeElementMethod

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface INativeElementMethod
	{
		string Name { get; }
		IEnumerable<string> Parameters { get; }
		bool UsingInstanceLazies { get; }
	}

	// ###########################################################
	// INativeElementVisitor

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface INativeElementVisitor : PELTELOR.ElreVia.VisualElem.ITypeNodeVisitor
	{
		INativeElementDescription GetNativeElementDescription(PELTELOR.ElreVia.VisualElem.IVisualElem elem);

		PELTELOR.ElreVia.VisualElem.IVisualElem CurrentElement { get; set; }
	}

	// ###########################################################
	// IObjectInfoWithImageSize

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IObjectInfoWithImageSize
	{
		System.Drawing.Size Size { get; }
		PELTELOR.ElreVia.VisualElem.ScaleType ScaleType { get; }
	}


	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute(), Obsolete("This interface was used before the new implementation of the integrated visualization. It should not be used anymore.")]
	public interface IRedirectedOnlineMode
	{
		bool IsRedirected { get; }
		Guid RedirectedApplicationGuid { get; }
	}


	// ###########################################################
	// IReferencedLibrariesSearcher

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IReferencedLibrariesSearcher
	{
		void Initialize(int iProjectHandle, Guid gdApp);

		PELTELOR.ElreVia.Core.IProject[] AllLibraryProjects { get; }
	}


	// ###########################################################
	// IRemoteTargetVisualizationObject

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IRemoteTargetVisualizationObject : PELTELOR.ElreVia.Core.Objects.IObject, PELTELOR.ElreVia.Core.Objects.IGenericObject, PELTELOR.ElreVia.Core.Objects.IArchivable, ICloneable, IComparable
	{
		IRemoteTargetVisualizationViewSettings ViewSettings { get; }
	}


	// ###########################################################
	// IRemoteTargetVisualizationViewSettings

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IRemoteTargetVisualizationViewSettings
	{
		string StartVisu { get; set; }
	}


	// ###########################################################
	// ISingleFontInfo

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ISingleFontInfo : PELTELOR.ElreVia.Core.Objects.IGenericObject, PELTELOR.ElreVia.Core.Objects.IArchivable, ICloneable, IComparable
	{
		string Fontname { get; set; }
		int Fontsize { get; set; }
		System.Drawing.FontStyle Style { get; set; }
		string FontRange { get; set; }
	}


	// ###########################################################
	// ISingleHtml5ControlInfo

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ISingleHtml5ControlInfo
	{
		string TypeName { get; set; }
	}


	// ###########################################################
	// ISingleLanguageFont

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ISingleLanguageFont : PELTELOR.ElreVia.Core.Objects.IGenericObject, PELTELOR.ElreVia.Core.Objects.IArchivable, ICloneable, IComparable
	{
		string Language { get; set; }
		string Fontname { get; set; }
		float SizeFactor { get; set; }
	}


	// ###########################################################
	// ISymbolLibraryInfo

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ISymbolLibraryInfo
	{
		PELTELOR.ElreVia.LibManObject.IManagedLibrary SymbolLibrary { get; }
		bool Selected { get; set; }
	}


	// ###########################################################
	// ITargetVisuLight

#pragma warning disable 612

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ITargetVisuLight
	{
		void Initialize(int nProjectHandle, Guid objectGuid);
		bool IsTargetVisuLight();
		bool IsSupportedElementMember(PELTELOR.ElreVia.VisualElem.IVisualElem elem, Int64 Id, bool bForPropertyView);
		bool IsSupportedElement(string stElementName);
		PELTELOR.ElreVia.VisualObject.IVisualTargetColors GetTargetColors();
	}


	// ###########################################################
	// ITargetVisuLight2

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ITargetVisuLight2 : PELTELOR.ElreVia.VisualObject.ITargetVisuLight
	{
		PELTELOR.ElreVia.VisualObject.IVisualTargetFonts TargetFonts { get; }
		System.Drawing.Size DisplaySize { get; }
		bool ActiveRestrictionProvider { get; }
	}


	// ###########################################################
	// ITargetVisualizationObject

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ITargetVisualizationObject : PELTELOR.ElreVia.Core.Objects.IObject, PELTELOR.ElreVia.Core.Objects.IGenericObject, PELTELOR.ElreVia.Core.Objects.IArchivable, System.ICloneable, System.IComparable
	{
		PELTELOR.ElreVia.VisualObject.ITargetVisualizationViewSettings ViewSettings { get; }
	}


	// ###########################################################
	// ITargetVisualizationViewSettings

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ITargetVisualizationViewSettings
	{
		string StartVisu { get; set; }
		int UpdateRate { get; set; }
		int CommBufferSize { get; set; }
		bool BestFit { get; set; }
		PELTELOR.ElreVia.VisualObject.VisualClientSizeMode ClientSizeMode { get; set; }
		System.Drawing.Size ClientSize { get; set; }
	}


	// ###########################################################
	// ITargetVisualizationViewSettings2

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ITargetVisualizationViewSettings2 : PELTELOR.ElreVia.VisualObject.ITargetVisualizationViewSettings
	{
		int VisuTaskCycleTime { get; set; }
		int VisuTaskPriority { get; set; }
	}


	// ###########################################################
	// ITargetVisualizationViewSettings3

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ITargetVisualizationViewSettings3 : PELTELOR.ElreVia.VisualObject.ITargetVisualizationViewSettings2
	{
		eDefaultInputSetting ClientOperationType { get; set; }
	}


	// ###########################################################
	// ITargetVisualizationViewSettings4

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface ITargetVisualizationViewSettings4 : PELTELOR.ElreVia.VisualObject.ITargetVisualizationViewSettings3
	{
		bool ScaleTypeIsotropic { get; set; }
	}


	// ###########################################################
	// IValidFlagHelper

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IValidFlagHelper
	{
		[Obsolete("This method should be no longer used. It has been replaced by IValidFlagHelper2.OptionalCalculateFlagValue(IBasicTypeNode, IComplexInput[])")]
		void OptionalCalculateFlagValue(PELTELOR.ElreVia.VisualElem.IBasicTypeNode node);

		int GetCurrentFlagValue(PELTELOR.ElreVia.VisualElem.IBasicTypeNode node);
	}


	// ###########################################################
	// IValidFlagHelper2

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IValidFlagHelper2 : PELTELOR.ElreVia.VisualObject.IValidFlagHelper
	{
		void OptionalCalculateFlagValue(PELTELOR.ElreVia.VisualElem.IBasicTypeNode node, PELTELOR.ElreVia.VisualElem.IComplexInput[] complexInputs);
	}


	// ###########################################################
	// IVisuAccessRightHotkeyInfo

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisuAccessRightHotkeyInfo
	{
		string GroupName { get; set; }
		int GroupId { get; set; }
		bool IsOperable { get; set; }
	}


	// ###########################################################
	// IVisuGroup

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisuGroup : PELTELOR.ElreVia.Core.Objects.IGenericObject, PELTELOR.ElreVia.Core.Objects.IArchivable, System.ICloneable, System.IComparable
	{
		int Id { get; set; }
		string Name { get; set; }
		bool AutoLogOff { get; set; }
		int LogOffTimeValue { get; set; }
		PELTELOR.ElreVia.VisualObject.TimeUnit LogOffTimeUnit { get; set; }
		bool RightToChangeUser { get; set; }
		string Description { get; set; }
		string GroupNameIndex { get; set; }

		void AddMember(PELTELOR.ElreVia.VisualObject.IVisuUser user);
		void RemoveMember(int userId);
		bool IsMember(int userId);
		PELTELOR.ElreVia.VisualObject.IVisuUser[] GetAllUserMembers(PELTELOR.ElreVia.VisualObject.IVisuUserList userList);
		bool HasUserMembers();
		void DeleteAllUserMember();
		bool IsEmpty { get; }
	}


	// ###########################################################
	// IVisuGroupList

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisuGroupList : System.Collections.IEnumerable
	{
		PELTELOR.ElreVia.VisualObject.IVisuGroup Create(string stName);

		PELTELOR.ElreVia.VisualObject.IVisuGroup Create(string stName, bool bAutoLogOff, int iLogOffTime, PELTELOR.ElreVia.VisualObject.TimeUnit eTimeUnit, bool bRightChangeUser, string stDescription);

		PELTELOR.ElreVia.VisualObject.IVisuGroup this[int id]
		{ get; }
		PELTELOR.ElreVia.VisualObject.IVisuGroup this[string stName]
		{ get; }

		void RemoveGroupById(int id);

		void RemoveGroupByIndex(int index);

		void AddGroupToObject(PELTELOR.ElreVia.VisualObject.IVisuGroup group, int Index, PELTELOR.ElreVia.VisualObject.IVisuUserManagement userMgmt);

		string AddGroupNameToGlobalTextList(Guid searchingObject, string name);

		void MoveGroup(int iOldIndex, int iNewIndex);

		PELTELOR.ElreVia.VisualObject.IVisuGroup[] GetAll();

		void ClearGroupList();
	}


	// ###########################################################
	// IVisuUsageChecker

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisuUsageChecker
	{
		bool IsInCallTreeOfStartVisu(PELTELOR.ElreVia.VisualObject.IVisualObjectSearchAlgorithms2 searchHelper, string stStartVisu, int nProjectHandleVisuManager, Guid gdAppl, Guid gdVisu, int nProjectHandleVisu, bool bIgnoreLibraries);
	}


	// ###########################################################
	// IVisuUsageCheckerCached

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisuUsageCheckerCached
	{
		bool IsInCallTreeOfStartVisu(string stStartVisu, int nProjectHandleVisuManager, Guid gdAppl, Guid gdVisu, int nProjectHandleVisu, bool bIgnoreLibraries);
	}


	// ###########################################################
	// IVisuUser

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisuUser : PELTELOR.ElreVia.Core.Objects.IGenericObject, PELTELOR.ElreVia.Core.Objects.IArchivable, ICloneable, IComparable
	{
		int Id { get; set; }
		string Name { get; set; }
		string FullName { get; set; }
		string Password { get; set; }
		string Group { get; set; }
		bool IsDeactivated { get; set; }
		string Description { get; set; }
		bool IsEmpty { get; }
	}


	// ###########################################################
	// IVisuUser2

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisuUser2 : IVisuUser
	{
		System.Collections.Generic.IEnumerable<string> Groups { get; set; }
	}


	// ###########################################################
	// IVisuUserList

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisuUserList : System.Collections.IEnumerable
	{
		IVisuUser Create(string stName, bool bCreateDefaultPW);

		IVisuUser Create(string stName, string stFullName, string stPassword, string stGroup, string stDescription, bool bDeactive, bool bEncryptPW);

		IVisuUser this[int id]
		{ get; }
		IVisuUser this[string stName]
		{ get; }

		void RemoveUserByUserid(int id);

		void ChangeGroupNameInUser(int id, string newGroup);

		void AddUserToObject(IVisuUser user, int index, IVisuUserManagement UserMgmt);

		void MoveUser(int iOldIndex, int iNewIndex);

		IVisuUser[] GetAll();

		void Dump(System.IO.TextWriter writer, IVisuGroupList groups, IVisuUserManagement UserMgmt);

		void ClearUserList();
	}


	// ###########################################################
	// IVisuUserList2

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisuUserList2 : IVisuUserList
	{
		IVisuUser Create(string stName, string stFullName, string stPassword, System.Collections.Generic.IEnumerable<string> stGroups, string stDescription, bool bDeactive, bool bEncryptPW);

		void ChangeGroupNameInUser(int id, string oldGroup, string newGroup);
	}

	// ###########################################################
	// IVisuUserManagement

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisuUserManagement : PELTELOR.ElreVia.Core.Objects.IGenericObject, PELTELOR.ElreVia.Core.Objects.IArchivable, ICloneable, IComparable
	{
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

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisuUserManagement2 : IVisuUserManagement
	{
		bool ChangeToStartVisuAtLogout { get; set; }
	}

	// ###########################################################
	// IVisuUserManagement3

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisuUserManagement3 : PELTELOR.ElreVia.VisualObject.IVisuUserManagement2
	{
		bool ApplyLoginRestrictions { get; set; }
		int MaxNumberOfAutenthicationAttempts { get; set; }
		int UserLockout { get; set; }
	}


	// ###########################################################
	// IVisuUserMgmtLibraryInserter

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisuUserMgmtLibraryInserter
	{
		void TryToInsertVisuUserMgmtLibrary(Int32 nProjectHandle, Guid visualManagerObjectGuid);
	}

	// ###########################################################
	// IVisuUserMgmtUtilities

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisuUserMgmtUtilities
	{
		bool CheckRemoteUserMgmtsSettings(PELTELOR.ElreVia.VisualObject.IVisualManagerObject5 visManObjParent, out IVisuUserManagement visuUserMgmtToUse);
	}

	// ###########################################################
	// IVisualConstraintChecker

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualConstraintChecker
	{
		void Init(PELTELOR.ElreVia.VisualObject.IAvailableTargetProvider[] targetProviders, PELTELOR.ElreVia.VisualObject.IVisualErrorHandler errorHandler);
		bool CheckOnlyElement();
		void Check(PELTELOR.ElreVia.VisualElem.ITypeNode node, PELTELOR.ElreVia.VisualElem.IVisualElem elem, Int32 iElemIndex);
	}


	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualConstraintChecker2 : PELTELOR.ElreVia.VisualObject.IVisualConstraintChecker
	{
		void Init(PELTELOR.ElreVia.VisualObject.IAvailableTargetProvider[] targetProviders, PELTELOR.ElreVia.VisualObject.IVisualErrorHandler errorHandler,
			PELTELOR.ElreVia.VisualObject.IVisualConstraintCheckerCache constraintCheckerCache, PELTELOR.ElreVia.Core.Objects.IMetaObject metaObject,
			PELTELOR.ElreVia.VisualStyles.IVisualizationStyle activeStyle);
	}


	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualConstraintChecker3 : PELTELOR.ElreVia.VisualObject.IVisualConstraintChecker2
	{
		void Init(PELTELOR.ElreVia.VisualObject.IAvailableTargetProvider[] targetProviders, PELTELOR.ElreVia.VisualObject.IVisualErrorHandler errorHandler,
			PELTELOR.ElreVia.VisualObject.IVisualConstraintCheckerCache constraintCheckerCache, PELTELOR.ElreVia.Core.Objects.IMetaObject metaObject,
			PELTELOR.ElreVia.VisualStyles.IVisualizationStyle activeStyle, int nProjectHandle, Guid gdApplication, Guid gdVisuManager);
	}


	// ###########################################################
	// IVisualConstraintCheckerCache

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualConstraintCheckerCache
	{
		int GetRefCountFromImagePoolItem(PELTELOR.ElreVia.Core.Objects.IMetaObject mo, string stID);
		void ClearAllFromRefCounter(PELTELOR.ElreVia.VisualObject.IObjectInfo refObjectInfo);
		void AddToRefCounter(PELTELOR.ElreVia.VisualObject.IItemObjectInfo objectInfo, PELTELOR.ElreVia.VisualObject.IObjectInfo refObjectInfo);
	}

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualConstraintCheckerCache2 : PELTELOR.ElreVia.VisualObject.IVisualConstraintCheckerCache
	{
		int ProjectHandle { get; }
		Guid ApplicationGuid { get; }
	}

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualConstraintCheckerCache3 : PELTELOR.ElreVia.VisualObject.IVisualConstraintCheckerCache2
	{
		System.Collections.Generic.IEnumerable<PELTELOR.ElreVia.VisualObject.IObjectInfo> GetReferencesFromImagePoolItem(PELTELOR.ElreVia.Core.Objects.IMetaObject mo, string stID);
	}

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualConstraintCheckerCache4 : PELTELOR.ElreVia.VisualObject.IVisualConstraintCheckerCache3
	{
		void StoreTextlistinfo(PELTELOR.ElreVia.VisualObject.IComboboxTextlistInfo info);
		System.Collections.Generic.IEnumerable<PELTELOR.ElreVia.VisualObject.IComboboxTextlistInfo> GetTextlistInfos
		{ get; }
	}

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualConstraintCheckerCache5 : PELTELOR.ElreVia.VisualObject.IVisualConstraintCheckerCache4
	{
		[Obsolete("AddToUsedFontInfos from interface IVisualConstraintCheckerCache5 should not be used anymore. Use AddToUsedFontAndRangesInfos from interface IVisualConstraintCheckerCache6!")]
		void AddToUsedFontInfos(PELTELOR.ElreVia.VisualObject.ISingleFontInfo fontinfo);

		[Obsolete("ClearUsedFontInfos from interface IVisualConstraintCheckerCache5 should not be used anymore. Use ClearUsedFontAndRangesInfos from interface IVisualConstraintCheckerCache6!")]
		void ClearUsedFontInfos();

		[Obsolete("UsedFontInfos from interface IVisualConstraintCheckerCache5 should not be used anymore. Use UsedFontAndRangesInfos from interface IVisualConstraintCheckerCache6!")]
		System.Collections.Generic.ICollection<PELTELOR.ElreVia.VisualObject.ISingleFontInfo> UsedFontInfos
		{ get; }
	}

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualConstraintCheckerCache6 : PELTELOR.ElreVia.VisualObject.IVisualConstraintCheckerCache5
	{
		void AddToUsedFontAndRangesInfos(PELTELOR.ElreVia.VisualObject.ISingleFontAndRangeInfo fontinfo);

		void ClearUsedFontAndRangesInfos();

		System.Collections.Generic.ICollection<PELTELOR.ElreVia.VisualObject.ISingleFontAndRangeInfo> UsedFontAndRangesInfos
		{ get; }

		void UpdateUsedSignsForVisu(Guid VisuGuid, System.Collections.Generic.ICollection<Char> Signs);

		void UpdateUsedFontsForVisu(Guid VisuGuid, System.Collections.Generic.ICollection<PELTELOR.ElreVia.VisualObject.ISingleFontAndRangeInfo> FontInfo);

		System.Collections.Generic.IEnumerable<PELTELOR.ElreVia.VisualObject.ISingleFontAndRangeInfo> GetUsedFontsForVisus
		{ get; }

		System.Collections.Generic.IEnumerable<char> GetUsedSignsForVisus
		{ get; }
	}

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualConstraintCheckerCache7 : PELTELOR.ElreVia.VisualObject.IVisualConstraintCheckerCache6
	{
		void AddToUsedHtml5Controls(PELTELOR.ElreVia.VisualObject.ISingleHtml5ControlInfo singleHtml5ControlInfo);

		void ClearUsedHtml5Controls();

		System.Collections.Generic.ICollection<PELTELOR.ElreVia.VisualObject.ISingleHtml5ControlInfo> UsedHtml5Controls
		{ get; }
	}

	// ###########################################################
	// IVisualConstraintCheckerUpdateObject

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualConstraintCheckerUpdateObject
	{
		void UpdateObjectAfterLastCheck();
	}

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualConstraintCheckerUpdateObject2 : PELTELOR.ElreVia.VisualObject.IVisualConstraintCheckerUpdateObject
	{
		void CheckOfSingleVisualObjectCompleted();
	}


	// ###########################################################
	// IVisualEditorRestrictionProvider

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualEditorRestrictionProvider
	{
		void Initialize(Int32 nProjectHandle, Guid objectGuid);
		System.Drawing.Size DisplaySize { get; }
		bool Active { get; }
		bool IsSupportedElementMember(PELTELOR.ElreVia.VisualElem.IVisualElem elem, Int64 Id, bool bForPropertyView);
		bool IsSupportedElement(string stElementName);
		PELTELOR.ElreVia.VisualObject.IVisualTargetColors TargetColors { get; }
		PELTELOR.ElreVia.VisualObject.IVisualTargetFonts TargetFonts { get; }
	}


	// ###########################################################
	// IVisualElemAdditionalCheck

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualElemAdditionalCheck
	{
		void Initialize(string CheckInformation, PELTELOR.ElreVia.VisualElem.IVisualElem elem, PELTELOR.ElreVia.VisualObject.IVisualObject visObj);
		PELTELOR.ElreVia.Core.Messages.IMessage Check();
	}


	// ###########################################################
	// IVisualElementForHotkeysProvider

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualElementForHotkeysProvider
	{
		PELTELOR.ElreVia.VisualElem.IVisualElem GetElementById(PELTELOR.ElreVia.Core.Objects.IObject obj, int nElementId);
		System.Collections.Generic.ICollection<PELTELOR.ElreVia.VisualElem.IVisualElem> GetAllElements(PELTELOR.ElreVia.Core.Objects.IObject obj);
	}


	// ###########################################################
	// IVisualError

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualError
	{
		string GetErrorString(PELTELOR.ElreVia.VisualElem.VisualTargetType targetType);
	}


	// ###########################################################
	// IVisualErrorHandler

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualErrorHandler
	{
		void AddError(PELTELOR.ElreVia.VisualObject.VisualErrorSeverity severity, string stError, Int64 ulPosition);
	}


	// ###########################################################
	// IVisualInformationService

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualInformationService
	{
		bool UsesIntegratedVisualization(Int32 iProjectHandle, Guid gdApplication);
	}


	// ###########################################################
	// IVisualInformationService2

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualInformationService2 : IVisualInformationService
	{
		PELTELOR.ElreVia.VisualObject.EDisplayVariant GetCurrentDisplayVariants(Int32 iProjectHandle, Guid gdApplication);
		bool ExistsOnlyTargetVisu(Int32 iProjectHandle, Guid gdApplication);
	}


	// ###########################################################
	// IVisualInstanceObject

	[PELTELOR.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IVisualInstanceObject : PELTELOR.ElreVia.Core.Objects.IObject, PELTELOR.ElreVia.Core.Objects.IGenericObject, PELTELOR.ElreVia.Core.Objects.IArchivable, System.ICloneable, System.IComparable, PELTELOR.ElreVia.Core.LanguageModel.ILanguageModelProvider
	{
		bool ExistsVisualObject();
		PELTELOR.ElreVia.Core.Objects.IMetaObjectStub VisualObjectStub { get; }
		PELTELOR.ElreVia.VisualObject.IVisualObjectIdentification VisualizationIdentification { get; set; }
		string VisualizationName { get; }
		string QualifiedVisualizationName { get; }
	}



}
