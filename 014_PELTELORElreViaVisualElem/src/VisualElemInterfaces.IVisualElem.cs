using System;
using System.Collections;

using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;

using System.Collections.Generic;

using _3S.ElreVia;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.LanguageModel;

using _3S.ElreVia.LanguageModelUtilities;
using _3S.ElreVia.PropertyView;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.InputAssistant;
using _3S.ElreVia.ProjectCompare;
using _3S.ElreVia.VisualElem;
using _3S.ElreVia.VisualStyles;

namespace _3S.ElreVia.VisualElem
{
	#region IVisualElemInitData
	/// <summary>
	/// Interface to hold init data of a visu element.
	/// This information is used to create VisualElems based on this initial infos.
	/// </summary>
	[ReleasedInterface]
	public interface IVisualElemInitData
	{
		/// <summary>
		/// returns the signature of this element
		/// Is used as a key to identify visual elements
		/// Name i.e. PB, button
		/// </summary>
		ISignature Signature { get; }

		/// <summary>
		/// returns the identifier of this element
		/// Name i.E. PB in Visu, button in Visu
		/// </summary>
		string Identifier { get; }

		/// <summary>
		/// returns the guid of the object the visu element is attached to
		/// </summary>
		Guid OwningObjectGuid { get; }

		/// <summary>
		/// Indicates if this element is the default choice for the create button
		/// </summary>
		bool InitByDefault { get; }

		/// <summary>
		/// returns the SubrElementType if this element is a sub element
		/// </summary>
		ISubElementType SubElementType { get; }
	}
	/// <summary>
	/// Interface to extend IVisualElemInitData by access to the visu elem type name
	/// </summary>
	[ReleasedInterface]
	public interface IVisualElemInitData2 : IVisualElemInitData
	{
		/// <summary>
		/// Returns the to be instantiated type name
		/// </summary>
		string TypeName { get; }
	}

	/// <summary>
	/// Interface to extend IVisuElemInitData by access to the element ID
	/// </summary>
	[ReleasedInterface]
	public interface IVisualElemInitData3 : IVisualElemInitData2
	{
		/// <summary>
		/// Returns the to be instantiated element ID
		/// </summary>
		int Id { get; }
	}
	#endregion IVisualElemInitData

	#region IVisualElemInitData4

	/// <summary>
	/// Extended interface to hold init data of a visu element
	/// </summary>
	[ReleasedInterface]
	public interface IVisualElemInitData4 : IVisualElemInitData3
	{
		/// <summary>
		/// Provides access to the available hotkeys
		/// </summary>
		Object AvailableHotkeysProvider { get; }

		/// <summary>
		/// Provides access to the persisted structure containing the hotkey definition
		/// </summary>
		Object HotkeysConfiguration { get; }

	}
	#endregion IVisualElemInitData4

	#region IVisualElemInitData5
	/// <summary>
	/// Interface to get the project handle of the parent visualization
	/// </summary>
	[ReleasedInterface]
	public interface IVisualElemInitData5 : IVisualElemInitData4
	{
		/// <summary>
		/// Returns the project handle
		/// </summary>
		Int32 ProjectHandle { get; }
	}
	#endregion IVisualElemInitData5

	#region IVisualElemCreator
	/// <summary>
	/// returns the list of available VisualElems
	/// </summary>
	[ReleasedInterface]
	public partial interface IVisualElemCreator
	{
		/// <summary>
		/// creates an instance of IVisualElem with a given name
		/// </summary>
		/// <param name="stInstanceName">Name of the instance to create</param>
		/// <returns>instance with given name</returns>
		IVisualElem CreateVisualElement(string stInstanceName);

		/// <summary>
		/// returns the list of available direct input actions for a given event applicable for this VisualElem
		/// </summary>
		/// <param name="stEventName">name of the event</param>
		/// <returns>list of available direct input actions</returns>
		List<IInputActionCreator> GetInputActions(string stEventName);

		/// <summary>
		/// adds a complex input
		/// </summary>
		/// <param name="complexInputCreator">complex input</param>
		void AddComplexInput(IComplexInputCreator complexInputCreator);

		/// <summary>
		/// removes a complex input
		/// </summary>
		/// <param name="stImplementationName">name of the complex input</param>
		void RemoveComplexInput(string stImplementationName);
	}
	#endregion IVisualElemCreator

	#region IVisualElemCreator2
	/// <summary>
	/// IVisualElemCreator enhanced by AddInputAction method
	/// </summary>	
	[ReleasedInterface]
	public interface IVisualElemCreator2 : IVisualElemCreator
	{
        /// <summary>
        /// add a new (direct) input action
        /// </summary>
        /// <param name="inputAction">input action</param>
        /// <param name="stEventName">name of the event</param>
		void AddInputAction(IInputActionCreator inputAction, string stEventName);
	}
	#endregion IVisualElemCreator2

	#region IVisualElemCreator3
	/// <summary>
	/// IVisualElemCreator enhanced by SetEditorContext method
	/// </summary>
	[ReleasedInterface]
	public interface IVisualElemCreator3 : IVisualElemCreator2
	{
		/// <summary>
		/// Provides the editor context information to the creator (especially target constraints)
		/// </summary>
		IVisualElemEditiorContext EditorContext
		{
			set;
		}
    }
    #endregion IVisualElemCreator3

	#region IVisualElemEditiorContext
	/// <summary>
	/// Editor context information handed over to visu elements and their creators
	/// </summary>
	[ReleasedInterface]
	public interface IVisualElemEditiorContext
	{
		/// <summary>
		/// the target constraints of the editor
		/// </summary>
		IVisualElemTargetConstraint[] TargetConstraints { get; }

		/// <summary>
		/// the handle of the project
		/// </summary>
		Int32 ProjectHandle { get; }

		/// <summary>
		/// the guid of the edited object
		/// </summary>
		Guid ObjectGuid { get; }

		/// <summary>
		/// the currently active visualization style
		/// </summary>
		IVisualizationStyle CurrentlyActiveStyle { get; }

		/// <summary>
		/// Provides access to the available hotkeys
		/// </summary>
		Object AvailableHotkeysProvider { get; }

		/// <summary>
		/// Provides access to the persisted structure containing the hotkey definition
		/// </summary>
		Object HotkeysConfiguration { get; }
	}
	#endregion IVisualElemEditiorContext

    #region IVisualElemCreatorFactory
    /// <summary>
	/// Creates IVisualElemCreator
	/// </summary>
	[ReleasedInterface]
	public interface IVisualElemCreatorFactory
	{
		/// <summary>
		/// Creates a visual elem of the given element type
		/// </summary>
		/// <param name="stElementTypeName">Name of the element type to create</param>
		/// <returns>IVisualElemCreator of given element type; null in error case</returns>
		IVisualElemCreator CreateInstance(string stElementTypeName);

		/// <summary>
		/// Creates a visual elem for a generic object
		/// </summary>
		/// <param name="visualElem">visu element the creator is to created for</param>
		/// <returns>IVisualElemCreator of given generic object; null in case of an error</returns>
		IVisualElemCreator CreateInstance(IVisualElem visualElem);

	}
	#endregion IVisualElemCreatorFactory

	#region IVisualElemSpecialPainting

	/// <summary>
	/// interface to tell for which painting state (SpecialPaintMode) the IVisualElemSpecialPaint should be invoked
	/// </summary>
	[ReleasedInterface]
	public interface IVisualElemSpecialPainting
	{
		/// <summary>
		/// tells forwhich painting state (SpecialPaintMode) the IVisualElemSpecialPaint should be invoked
		/// </summary>
		SpecialPaintMode PaintMode { get; }

		/// <summary>
		/// Paints the visu element special
		/// </summary>
		/// <param name="paintInfo">paintInfo to paint</param>
		/// <param name="g">graphic object</param>
		void Paint(SpecialPaintMode paintInfo, Graphics g);
	}
	#endregion IVisualElemSpecialPainting

	#region IVisualElemDelegate
	/// <summary>
	/// interface is used to provide access to visu elem basis methods, here used for AfterDelegation.
	/// </summary>
	[ReleasedInterface]
	public interface IVisualElemDelegate
    {
    
        /// <summary>
        /// provides a visu elem new member provider after new creation
        /// </summary>
        /// <param name="visualElemMemberProvider">visu elem's member member provider</param>
        void AfterCreate(IVisualElemMemberProvider visualElemMemberProvider);

        /// <summary>
        /// provides visu elem's type node tree and member provider after deserialization
        /// </summary>
        /// <param name="typeNodeTree">type node tree</param>
        /// <param name="visualElemMemberProvider">visu elem's member member provider</param>
        void AfterDeserialize(ITypeNodeTree typeNodeTree, IVisualElemMemberProvider visualElemMemberProvider);
 
        /// <summary>
        /// provides after property to property view (visualization editor) conversion
        /// </summary>
        /// <param name="subelements">hash table of all property items and properties serialized objects goings into the property view</param>
        /// <param name="guidOwningObject">object guid representation</param>
        /// <param name="htObject2PropertyViewNode">tthe hash table is used to provide an additional mapping between the serialized object of a sub element and its property parent node (ITypeNode => IPropertyViewNode)</param>
        /// <param name="caller">calling element</param>
        /// <returns>the (new) sub element hash (group childs to new PropertyViewGroupNode) </returns>
		Hashtable AfterCreatePropertyTree(Hashtable subelements, Guid guidOwningObject, Hashtable htObject2PropertyViewNode, IVisualElem caller);

        /// <summary>
        /// provides before getSubElement access
        /// </summary>
        /// <param name="subelements">hash table of all property items and properties serialized objects goings into the property view</param>
        /// <param name="callingElem">calling element</param>
		void BeforeGetSubElements(Hashtable subelements, IVisualElem callingElem);

        /// <summary>
        /// determines if the visu element is to invoke the AfterSerialize method while serialization 
        /// (tell before performance of serialization if the element would like to get AfterSerialize called)
        /// </summary>
        /// <returns>true if AfterSerialize method is to be invoked, else false</returns>
		bool NeedsAfterSerialize();

        /// <summary>
        /// provides visu elem's type node tree and member provider after serialization
        /// </summary>
        /// <param name="typeNodeTree">type node tree</param>
        /// <param name="visualElemMemberProvider">visu elem's member member provider</param>
        void AfterSerialize(ITypeNodeTree typeNodeTree, IVisualElemMemberProvider visualElemMemberProvider);

        /// <summary>
        /// request for additional visu element data using a string as a selector
        /// </summary>
        /// <param name="whichData">string as a selector for what is requested</param>
        /// <param name="visualElemMemberProvider">visu element's member provider</param>
        /// <returns>the requested data as object</returns>
		Object GetAdditionalData(Object whichData, IVisualElemMemberProvider visualElemMemberProvider);

        /// <summary>
        /// provides the internal input events
        /// </summary>
        /// <param name="subelements">hash table of all property items and properties serialized objects goings into the property view</param>
        /// <param name="callingElem">calling element</param>
        /// <returns>array of IInputEvent</returns>
        IInputEvent[] GetInternalInputEvents(Hashtable subelements, IVisualElem callingElem);

        /// <summary>
        /// requests if the element given is active
        /// </summary>
        /// <param name="element">sub element in which context the request takes place (element may be the delegates visual element)</param>
        /// <param name="subElement">sub element handed over that has the IsActive method called</param>
        /// <returns>true if sub element is active, else false</returns>
        bool IsSubelementActive(IVisualElem element, IVisualElem subElement);
	}

	/// <summary>
	/// visu elem dynamic array notification
	/// </summary>
	[ReleasedInterface]
	public interface IVisualElemDelegate2 : IVisualElemDelegate
	{
		/// <summary>
		/// informs visu elem delegate on changes made on the dynamic array of a visu element
		/// </summary>
		/// <param name="visualElemMemberProvider">visu elem's member provider</param>
		/// <param name="dynamicArrayNode">dynamic array type node</param>
		/// <param name="child">new added child type node</param>
		void DynamicArrayChildInserted(IVisualElemMemberProvider visualElemMemberProvider, IDynamicArrayNode dynamicArrayNode, ITypeNode child);

		/// <summary>
		/// informs visu elem delegate on changes made on the dynamic array of a visu element
		/// </summary>
		/// <param name="visualElemMemberProvider">visu elem's member member provider</param>
		/// <param name="dynamicArrayNode">dynamic array type node</param>
		/// <param name="iDeleteIndex"> index of deleted type type node</param>
		void DynamicArrayChildDeleted(IVisualElemMemberProvider visualElemMemberProvider, IDynamicArrayNode dynamicArrayNode, int iDeleteIndex);
	}
	#endregion IVisualElemDelegate

	#region IVisualElemDelegateNotifySubElements
	/// <summary>
	/// additional method to notfiy sub elements about property changes (automatic element modifycation notification only applies to main elements)
	/// </summary>
	[ReleasedInterface]
	public interface IVisualElemDelegateNotifySubElements
	{
		/// <summary>
		/// notify sub elements of member changes
		/// </summary>
		/// <param name="mainElem">visu element owning the input configuration</param>
		/// <param name="subElem">sub element to notify</param>
		/// <param name="lMemberId">changed property item ID</param>
		void NotifySubElementMemberChanged(IVisualElem mainElem, IVisualElem subElem, long lMemberId);

	}
	#endregion IVisualElemDelegateNotifySubElements

	#region IVisualElemMember
	/// <summary>
	/// Interface to a visual elem member
	/// </summary>
	[ReleasedInterface]
	public partial interface IVisualElemMember
	{
		/// <summary>
		/// Id of the member
		/// </summary>
		long Id { get; }

		/// <summary>
		/// Value of the member
		/// </summary>
		Object Value { get; set; }
	}
	#endregion IVisualElemMember

	#region IVisualElemMemberList
	/// <summary>
	/// Interface to provide visual elem member management
	/// </summary>
	[ReleasedInterface]
	public interface IVisualElemMemberList : IEnumerable
	{
		/// <summary>
		/// Gets the number of elements
		/// </summary>
		Int32 Count
		{
			get;
		}

		/// <summary>
		/// Add a new element
		/// </summary>
		/// <param name="visualElemMember">Element</param>
		/// <returns>Element index</returns>
		Int32 Add(IVisualElemMember visualElemMember);

		/// <summary>
		/// Insert a new element at defined index position
		/// </summary>
		/// <param name="nIndex">Element index position</param>
		/// <param name="visualElemMember">Element to insert</param>
		void Insert(Int32 nIndex, IVisualElemMember visualElemMember);

		/// <summary>
		/// Remove an element from the visu elem member list
		/// </summary>
		/// <param name="visualElemMember">Element to remove</param>
		void Remove(IVisualElemMember visualElemMember);

		/// <summary>
		/// Access an visual member by index
		/// </summary>
		IVisualElemMember
			this[Int32 nIndex]
		{
			set;
			get;
		}

		/// <summary>
		/// Returns a visu elem member identified by its identifier
		/// </summary>
		/// <param name="nIndex">Index of desired visu elem member</param>
		/// <returns>VisualElemMember object</returns>
		IVisualElemMember GetVisualElemMember(Int32 nIndex);
	}
	#endregion IVisualElemMemberList

	#region IVisualElemMemberProvider
	/// <summary>
	/// interface uses as a simple provider for the programmer side. It provides access to the visual element member
	/// </summary>
	[ReleasedInterface]
	public partial interface IVisualElemMemberProvider
	{
		/// <summary>
		/// looks in the member list for a member item by a given path 
		/// </summary>
		/// <param name="id">property item id</param>
		/// <param name="stPath">instance path</param>
		/// <param name="bCreate">true if "item" has to be created when there is no, false otherwise (meaning no, null return value)</param>
		/// <param name="initValue">is used to initialize new item value field (if "item" has to be created)</param>
		/// <returns>IVisualElemMember</returns>
		IVisualElemMember GetVisualElemMember(long id, string stPath, bool bCreate, object initValue);

        /// <summary>
        /// looks in the member list for a member item by a given path 
        /// </summary>
        /// <param name="stPath">instance path</param>
        /// <param name="bCreate">true if "item" has to be created when there is no, false otherwise (meaning no, null return value)</param>
        /// <param name="initValue">is used to initialize new item value field (if "item" has to be created)</param>
        /// <returns>IVisualElemMember</returns>
        IVisualElemMember GetVisualElemMember(string stPath, bool bCreate, object initValue);

        /// <summary>
        /// Generates a sequence of object ids separated by delimiters representing the complete path to the
        /// given node in the tree
        /// </summary>
        /// <param name="node">desired node for which the path has to be returned</param>
        /// <returns>complete path of the node</returns>
        string GetCompletePath(IPropertyViewNode node);
	}
	#endregion IVisualElemMemberProvider

	#region IWebVisuXmlGeneratorHelper
	/// <summary>
	/// interface allows other visu elements to contribute additional variables and expressions to the web visualization
	/// </summary>
	[ReleasedInterface]
	public interface IWebVisuXmlGeneratorHelper
	{
        /// <summary>
        /// Allows another visu element to create additional variables together with the main variable
        /// </summary>
        /// <param name="visualElem">Visualization element</param>
        /// <param name="gdOnlineApplication">GUID of current application</param>
        /// <param name="iProjectHandle">Handle of currently opened project</param>
        /// <param name="lstErrors">Encountered document errors (out)</param>
        /// <returns>Variables to add</returns>
		ICollection<string> GetAdditionalVariables(IVisualElem visualElem, Guid gdOnlineApplication, Int32 iProjectHandle, List<string> lstErrors);

        /// <summary>
        /// Allows other visu elements to create additional expressions in &lt;PbVariables&gt;
        /// </summary>
        /// <param name="visualElem">Visualization element</param>
        /// <param name="gdOnlineApplication">GUID of current application</param>
        /// <param name="iProjectHandle">Handle of currently opened project</param>
        /// <param name="lstErrors">Encountered document errors (out)</param>
        /// <returns>Expressions to add</returns>
		ICollection<string> GetAdditionalExpressions(IVisualElem visualElem, Guid gdOnlineApplication, Int32 iProjectHandle, List<string> lstErrors);
	}

	/// <summary>
	/// Interface provides WebVisualizationXML generation functions
	/// </summary>
	[ReleasedInterface]
	public interface IWebVisualizationXmlGenerator
	{
        /// <summary>
        /// returns JAVA type for a given IEC type
        /// </summary>
        /// <param name="stIecType">iec type name</param>
        /// <param name="gdApplication">guid of application</param>
        /// <returns>java type name for given IEC type</returns>
        string GetJavaTypeForIECType(string stIecType, Guid gdApplication);

		/// <summary>
		/// Returns the ID of the application for which the web visu is currently generated
		/// </summary>
		Guid OnlineApplication { get; }

		/// <summary>
		/// determines the RPN for a given expression (other visu elements may create additional expressions)
		/// </summary>
		/// <param name="stExpression">IEC expression to resolve</param>
		/// <returns>RPN collection</returns>
		ICollection<IXmlSnippet> GetRPN(string stExpression);

		/// <summary>
		/// report error onto output window of ElreVia (and provide to programmer visu processing e.g. state machine)
		/// </summary>
		/// <param name="stMsg">message to err report</param>
		void AddError(string stMsg);

		/// <summary>
		/// report warning onto output window of ElreVia (and provide to programmer visu processing e.g. state machine)
		/// </summary>
		/// <param name="stMsg">message to warning</param>
		void AddWarning(string stMsg);
	}

	/// <summary>
	/// additional determination of the result type of an expression for visu element conversion
	/// </summary>
	[ReleasedInterface]
	public interface IWebVisualizationXmlGenerator2 : IWebVisualizationXmlGenerator
	{
        /// <summary>
        /// determines result type of the given expression
        /// </summary>
        /// <param name="stExpression">expression to extract result type</param>
        /// <returns>compiled type</returns>
        ICompiledType DetermineResultType(string stExpression);

        /// <summary>
        /// Adds a complex variable with its original file name to the list of used variables
        /// </summary>
        /// <param name="stVariable">CRC</param>
        /// <returns>Normalized variable name</returns>
		string AddNormalizedComplexVariable(string stVariable);
	}
	#endregion IWebVisuXmlGeneratorHelper

	#region IXYChartPropertiesArrayDesc
	/// <summary>
	/// Gets and sets the lower and upper bounds of a given type node
	/// </summary>
	[ReleasedInterface]
	public interface IXYChartPropertiesArrayDesc
	{
		/// <summary>
		///  LowerBorder as readable format
		/// </summary>
		String LowerBorderLit
		{
			get;
			set;
		}
		/// <summary>
		/// UpperBorder as readable format
		/// </summary>
		String UpperBorderLit
		{
			get;
			set;
		}
		/// <summary>
		/// value of the LowerBorder integer value
		/// </summary>
		int LowerBorder
		{
			get;
			set;
		}
		/// <summary>
		/// value of the UpperBorder integer value
		/// </summary>
		int UpperBorder
		{
			get;
			set;
		}

		/// <summary>
		/// Create a clone of interface itself.
		/// </summary>
		/// <returns>the clone of the interface</returns>
		IXYChartPropertiesArrayDesc CloneInterface();


	}
	#endregion IXYChartPropertiesArrayDesc

	#region IXYChartConfigurator
	/// <summary>
	///  Provides the support for IXYChart
	/// </summary>	 
	[ReleasedInterface]
	public interface IXYChartConfigurator
	{
		/// <summary>
		/// Find the availability in the position list from editor 
		/// </summary>
		/// <param name="editorPosition">position given by editor</param>
		/// <param name="auxIndex">additional info</param>
		ushort CalculatePosition(EXYCodeGenPosition editorPosition, int auxIndex);
		/// <summary>
		/// Find the availability in the position list from editor for certain curve
		/// </summary>
		ushort CalculatePositionForCurve(EXYCodeGenPosition editorPosition, int curve);
		/// <summary>
		/// Find the availability in the position list from editor for certain axis
		/// </summary>
		ushort CalculatePositionForAxis(EXYCodeGenPosition editorPosition, int axis);
		/// <summary>
		/// Check if the position is in the section of configuration 
		/// </summary>
		/// <param name="position">position need to be checked</param>
		/// <returns>the result</returns>
		bool IsInConfigPage(ushort position);
		/// <summary>
		/// Get "editor type" of visu variable based on the position.
		/// </summary>
		/// <param name="types">list that contain the variabletypes</param>
		/// <returns>the result</returns>
		/// <remarks> 
		/// <para> The result might be influenced by the points and curve settings from the editor. </para>     
		/// </remarks>
		bool GetVariableTypes(EXYCodeGenPosition position, System.Collections.ArrayList types);

		/// <summary>
		/// Set default value for the package that is used by XYChart visu element.
		/// </summary>
		/// <remarks> the result might be influenced by the points from editor. </remarks>
		void SetDefaultPackageValues(IXYChartPropertiesPacket packet, IVisualizationStyle visualizationStyle);
	}
	#endregion IXYChartConfigurator

	#region IXYChartConfigurator2
	/// <summary>
	///  Provides extended support for IXYChart
	/// </summary>	 
	[ReleasedInterface]
	public interface IXYChartConfigurator2 : IXYChartConfigurator
	{
        /// <summary>
        /// Get the editor position position and index used in xy chart dialog
        /// </summary>
        /// <param name="position">position based on configurator</param>
        /// <param name="auxIndex">additional index e.g axis or curve index</param>
		EXYCodeGenPosition DetermineEditorPosition(ushort position, out int auxIndex);

        /// <summary>
        /// The position marked by editor with error. it can be used to mark the variable with icon="error".
        /// </summary>
        /// <param name="position">the configurator position where the error happen</param>
		void SetPositionError(ushort position);


		/// <summary>
		/// Get the path of the variable with given position. The path is used to let visu compiler link the variable.
		/// </summary>
		/// <remarks> 
		/// <para>1. The method only determine path of the complex variable (e.g from online application or from active visu frame)</para>
		/// <para>2. The path might be influenced by the points from editor. </para>     
		/// </remarks>
		/// <param name="packet">packet</param>
		/// <param name="position">position based on configurator</param>
		String GetVariablePositionPath(IXYChartPropertiesPacket packet, ushort position);

        /// <summary>
        /// Extension for the member path implementation in XYChart container. The XYChart container can
        /// have dynamic array of axis / include and axis / exclude ranges. The dynamic array usually
        /// needs to be adapted in the path of the variable of the visu element. 
        /// </summary>
        /// <param name="packet">packet</param>
        /// <param name="iElemIndexOrID">either the index or the ID of the configuration array</param>
        /// <returns>searchable list of the variables</returns>
        System.Collections.Generic.IList<SearchableTextBlock> GetSearchableVariables(IXYChartPropertiesPacket packet, int iElemIndexOrID);

        /// <summary>
		///  Get the visu variable name (IEC String) with given position. It might used at the command: Copy variables path etc.
		/// <para> 1. The path is not applied for e.g. const/min/max variables.  </para>     
		/// <para> 2. The path might be influenced by the points from editor. </para>     
		/// </summary>
		/// <param name="packet">packet</param>
		/// <param name="position">position based on configurator</param>
		/// <returns>Variable</returns>
		String GetVariableNameFromPosition(IXYChartPropertiesPacket packet, ushort position); 

        /// <summary>
        /// Replaces a variable by a new variable name in a given position. 
        /// For normal variables the whole path is replaced, for
        /// constant variables the const value is replaced. The variable sign ("::=") should be omitted.
        /// </summary>
        /// <param name="packet">packet</param>
        /// <param name="position">position based on configurator</param>
        /// <param name="positionOffset">offset in visu variable name (IEC String)</param>
        /// <param name="length"> Length </param>
        /// <param name="replacement"> Replacement string </param>
        void ReplaceVariableNameFromPosition(IXYChartPropertiesPacket packet, ushort position, int positionOffset, int length, String replacement); 
        
        /// <summary>
        /// Get all used Fonts of the Packet   
        /// </summary>
        /// <param name="packet">packet</param>
        /// <returns>List of IGenericObjects</returns>
        System.Collections.Generic.ICollection<IGenericObject> GetFontUsed(IXYChartPropertiesPacket packet);

        /// <summary>
		/// Convers a variable name, if it is a constant, to a constant number.
		/// </summary>
		/// <param name="variableName">Variable Name</param>
		/// <param name="guidApplication">Application Id</param>
		/// <param name="guidVisualization">Visu manager Id</param>
		/// <param name="value">Const value</param>
		/// <returns>True if it is a constant, false if it is a variable</returns>
		bool GetConstValue(String variableName, Guid guidApplication, Guid guidVisualization, out int value);
         
	}
	#endregion IXYChartConfigurator2


	#region IXYChartElementInitialization
    /// <summary>
    /// Provide the XYChart Element Static Initialization information
    /// </summary>
	[ReleasedInterface]
	public interface IXYChartElementInitialization
	{
		/// <summary>
		/// Variable type name of the packet
		/// </summary>
		string ElemName { get; } 

		/// <summary>
		/// The Element type name in IEC.
		/// </summary>
		string ElemStructName { get; } 

		/// <summary>
		/// The axis type name in IEC.
		/// </summary>
		string AxisStructName { get; } 

		/// <summary>
		/// The curve type name in IEC.
		/// </summary>
		string CurveStructName { get; } 

		/// <summary>
		/// Return the enum value in run time which based on user in edictor definition.
		/// </summary>
		/// <param name="useEnum">enum to convert</param>
		/// <param name="value">editor value</param>
		/// <returns>the result</returns>
		int GetEnumValueRT(EXYEnumForConversion useEnum, int value);

		/// <summary>
		/// The number of available axis options in IXYChart runtime.
		/// </summary>
		int GetNumAxisOption();
	}
	#endregion IXYChartElementInitialization

	#region IXYChartPacketDiffGenericContentProvider
	/// <summary>
	/// Will be given to GetDiffGenericObjectInfo method of IObject.
	/// </summary>
	[ReleasedInterface]
	public interface IXYChartPacketDiffGenericContentProvider : IDiffGenericContentProviderBase
	{
		/// <summary>
		/// Access to the underlying XYChart packet
		/// </summary>
		/// <param name="modifiableObject">original or model object</param>
		/// <returns>the XYChart packet</returns>
		IXYChartPropertiesPacket GetXYCharPacket(IObject modifiableObject);
	}
	#endregion IXYChartPacketDiffGenericContentProvider
	
	#region IXYChartPacketDiffGenericSnippetContext
	/// <summary>
	/// Is given through ciDiffIDiffGenericSnippetContext call to the property item tree compare method
	/// </summary>
	[ReleasedInterface]
	public interface IXYChartPacketDiffGenericSnippetContext : IDiffGenericSnippetContext
	{
		/// <summary>
		/// Access to the XYChart property item packet during the xml serialize
		/// </summary>
		IXYChartPropertiesPacket Packet { get; set;}

		/// <summary>
		/// Access to the XYChart packet diff generic content provider (XYChart equavalent)
		/// </summary>
		IXYChartPacketDiffGenericContentProvider DiffGenericContentProvider { get; set;}
	}
    #endregion IXYChartPacketDiffGenericSnippetContext


    #region IVisualElemTransformation
    /// <summary>
    /// Interface used to provide external transformation convertion
    /// </summary>
    [ReleasedInterface]
    public interface IVisualElemTransformation
    {
        /// <summary>
        /// determines if there is a rotation (to be able to escape by determination that no rotation is part)
        /// </summary>
        bool IsRotation { get; }

        /// <summary>
        /// rotates a given point (internal determine which direction e.g. conversion of 90 degrees rotation)
        /// </summary>
        /// <param name="pt">reference to the point to convert</param>
        void RotatePoint(ref Point pt);
    }
    #endregion IVisualElemTransformation

    #region IVisualElem
    /// <summary>
    /// Interface for all VisualSymbols. This interface should be implemented by all new
    /// symbols. It can be useful to make it base on GenericObject and Archivable.
    /// </summary>
    public partial interface IVisualElem : IGenericObject, IArchivable
	{
	}
	#endregion IVisualElem

    #region IVisualFrameInfo
    /// <summary>
    /// Interface to handle visu manager information
    /// </summary>
    [ReleasedInterface]
    public interface IVisualFrameInfo
    {
        /// <summary>
        /// Get/Sets the contained visualizations
        /// </summary>
        /// <remarks>
        /// Note: This property is deprecated since version 3 --> use ReferencedVisualizations
        /// </remarks>
        String[] ContainedVisualizations { get; set;}
    }
    #endregion IVisualFrameInfo

    #region IVisualFrameInfo2
    /// <summary>
    /// Provides access to visu frame info references
    /// </summary>
    [ReleasedInterface]
    public interface IVisualFrameInfo2 : IVisualFrameInfo
    {
        /// <summary>
        /// re-set the references with new names
        /// </summary>
        /// <param name="stsNewNames">new names to references</param>
        void UpdateReferenceNames(string[] stsNewNames);        
    }
    #endregion IVisualFrameInfo2

    #region IVisualFrameInfo3
    /// <summary>
    /// Interface to handle visu manager information
    /// </summary>
    [ReleasedInterface]
    public interface IVisualFrameInfo3: IVisualFrameInfo2
    {
        /// <summary>
        /// Sets the contained visualizations
        /// </summary>
        /// <param name="stsNewVisus">Visu manager information to set</param>
        /// <param name="nProjectHandle">The current project</param>
        /// <param name="gdUsingApplication">The current application to get device specific</param>
        void SetContainedVisualizations(String[] stsNewVisus, Int32 nProjectHandle, Guid gdUsingApplication);
    }
    #endregion IVisualFrameInfo3

    #region IVisualFrameInfo4
    /// <summary>
    /// Interface to handle visu manager information
    /// </summary>
    [ReleasedInterface]
    public interface IVisualFrameInfo4 : IVisualFrameInfo3
    {
        /// <summary>
        /// Returns the referenced visualizations
        /// </summary>
        IEnumerable<IVisualFrameReference> ReferencedVisualizations { get; }

        /// <summary>
        /// Sets the referenced visualizations
        /// </summary>
        /// <param name="newReferencedVisualizations">New referenced visualizations</param>
        /// <param name="projectHandle">Object may not exist in memory during invocation</param>
        /// <param name="usingApplication">Object may not exist in memory during invocation</param>
        void SetReferencedVisualizations(IEnumerable<IVisualFrameReference> newReferencedVisualizations, Int32 projectHandle, Guid usingApplication);
    }
    #endregion IVisualFrameInfo4

    #region IVisualFrameInfo5
    /// <summary>
    /// Interface to handle visu manager information
    /// </summary>
    [ReleasedInterface]
    public interface IVisualFrameInfo5 : IVisualFrameInfo4
    {
        /// <summary>
        /// Sets the contained visualizations
        /// </summary>
        /// <param name="stsNewVisus">Visu manager information to set</param>
        void OnlySetContainedVisualizations(String[] stsNewVisus);
    }
    #endregion IVisualFrameInfo5

    #region IVisualFrameReference
    /// <summary>
    /// Interface so visu frame references
    /// </summary>
    [ReleasedInterface]
    public interface IVisualFrameReference
    {
        /// <summary>
        /// Name of the referenced visualization
        /// </summary>
        String ReferencedVisualization { get; }

        /// <summary>
        /// Parameters of the reference
        /// </summary>
        IVisualFrameReferenceParameters Parameters { get; }
    }
    #endregion IVisualFrameReference

    #region IVisualFrameReferenceParameters2
    /// <summary>
    /// Parameters for visu frame references [extended 2]
    /// </summary>
    [ReleasedInterface]
    public interface IVisualFrameReferenceParameters2 : IVisualFrameReferenceParameters
    {
        /// <summary>
        /// Get the visualization node
        /// </summary>
        IVisualizationNode VisualizationNode { get; }
    }
    #endregion IVisualFrameReferenceParameters2

    #region IVisualFrameReferenceParameters3
    /// <summary>
    /// Parameters for visu frame references [extended 3]
    /// </summary>
    [ReleasedInterface]
    public interface IVisualFrameReferenceParameters3 : IVisualFrameReferenceParameters2
    {
        /// <summary>
        /// Sets the tab for visualization node
        /// </summary>
        /// <param name="node">Node to be duplicated</param>
        void SetNodeTab(ITypeNode node);
    }
    #endregion IVisualFrameReferenceParameters3

    #region IVisualizationNode
    /// <summary>
    /// Type node referencing a visualization
    /// </summary>
    [ReleasedInterface]
    public interface IVisualizationNode : ITypeNode, IEnumerable
    {
        /// <summary>
        /// Name of the referenced visualization
        /// </summary>
        String ReferencedVisualization { get; set; }
    }

    /// <summary>
    /// Type node referencing a visualization [extended 2]
    /// </summary>
    [ReleasedInterface]
    public interface IVisualizationNode2 : IVisualizationNode
    {
        /// <summary>
        /// Returns a duplicate of the node with the recent children
        /// </summary>
        [Obsolete("This Method is obsolete; use IVisualizationNode4.GetDuplicateWithRecentChildren instead")]
        IVisualizationNode2 GetDuplicateWithRecentChildren();

        /// <summary>
        /// Updates the children according to a new node
        /// </summary>
        /// <param name="accordingNewNode">node providing the new children</param>
        /// <param name="owningElem">element owning the node</param>
        void UpdateChildren(IVisualizationNode2 accordingNewNode, IVisualElem owningElem);
    }

    /// <summary>
    /// Type node referencing a visualization [extended 3]
    /// </summary>
    [ReleasedInterface]
    public interface IVisualizationNode3 : IVisualizationNode2
    {
        /// <summary>
        /// Renames the referenced visualization
        /// </summary>
        /// <param name="stNewName">new name</param>
        void UpdateReferencedVisualization(string stNewName);
    }

    /// <summary>
    /// Type node referencing a visualization [extended 4]
    /// </summary>
    [ReleasedInterface]
    public interface IVisualizationNode4 : IVisualizationNode3
    {
        /// <summary>
        /// Returns a duplicate of the node with the recent children
        /// </summary>
        /// <param name="nProjectHandleContext">project handle of the context</param>
        /// <param name="gdAppContext">application of the context</param>
        IVisualizationNode4 GetDuplicateWithRecentChildren(Int32 nProjectHandleContext, Guid gdAppContext);
    }

    /// <summary>
    /// Type node referencing a visualization [extended 5]
    /// </summary>
    [ReleasedInterface]
    public interface IVisualizationNode5 : IVisualizationNode4
    {
        /// <summary>
        /// Updates a referenced declaration
        /// </summary>
        /// <param name="cRCIdNumber">id of the declaration</param>
        /// <param name="stReplacedExpression">replacing expression</param>
        /// <param name="owningElem">element owning the node</param>
        void UpdateReferencedDeclaration(long cRCIdNumber, string stReplacedExpression, IVisualElem owningElem);
    }
    #endregion IVisualizationNode


    /// <summary>
	/// returns a GenericObject for a given argument
	/// </summary>
	[ReleasedInterface]
	public interface IVisualElemProvider
	{
		IVisualElem GetVisualElem(IObject obj);
	}

	#region IUIVisualElemEditMode
	[ReleasedInterface]
	public interface IUIVisualElemEditMode
	{
		void PaintElement(Graphics g);
	}
	#endregion IUIVisualElemEditMode

	/// <summary>
	/// interface for visu element target contraints
	/// </summary>
	[ReleasedInterface]
	public interface IVisualElemTargetConstraint : ICloneable
	{
		/// <summary>
		/// name of the target constraints
		/// </summary>
		String Name { get; }

		/// <summary>
		/// tag to reference from outside application
		/// </summary>
		Object Tag { get; }
        /// <summary>
        /// the list of the elements (semicolon seperated) that this constraint influences
        /// </summary>
        String ElementList { get; }

		/// <summary>
		/// flags describing the influence of this constraint
		/// </summary>
		VisualElemTargetContraintFlags Flag { get; }

        /// <summary>
		/// active state
		/// </summary>
		bool Active { get; set; }
	}

	#region IVisualElemList
	/// <summary>
	/// Interface to provide visual element list managemant
	/// </summary>
	[ReleasedInterface]
    public interface IVisualElemList : IEnumerable
	{
		/// <summary>
		/// Gets the number of elements
		/// </summary>
		Int32 Count { get; }

		/// <summary>
		/// Add a new element
		/// </summary>
		/// <param name="visualElem">Element</param>
		/// <returns>Element index</returns>
		Int32 Add(IVisualElem visualElem);

		/// <summary>
		/// Insert a new element at defined index position
		/// </summary>
		/// <param name="nIndex">Element index position</param>
		/// <param name="visualElem">Element to insert</param>
		void Insert(Int32 nIndex, IVisualElem visualElem);

		/// <summary>
		/// Remove an element from the visu elem list
		/// </summary>
		/// <param name="visualElem">Element to remove</param>
		void Remove(IVisualElem visualElem);

		/// <summary>
		/// Access a visual elem by index
		/// </summary>
		IVisualElem
			this[Int32 nIndex] { get; set; }

		/// <summary>
		/// provide access to visu element list item
		/// </summary>
		/// <param name="nIndex">index of the item</param>
		IVisualElem GetVisualElem(Int32 nIndex);

		/// <summary>
		/// Find any selected visual to edit
		/// </summary>
		/// <param name="x">horizontal coordinate</param>
		/// <param name="y">vertical coordinate</param>
        /// <returns>Index of element found at given position</returns>
		Int32 FindToModify(Int32 x, Int32 y);

		/// <summary>
		/// Get if click point is at the resize handles inside any elem
		/// </summary>
		/// <param name="x">horizontal coordinate</param>
		/// <param name="y">vertical coordinate</param>
		/// <param name="rect">returns the rectangle of the elem</param>
        /// <returns>Index of element found at given position</returns>
		Int32 FindToEdit(Int32 x, int y, ref Rectangle rect);

		Boolean Select(Control cControl, Int32 x, Int32 y, Boolean bShift, Boolean bCtrl);
		void SelectAll(Boolean b);
		Boolean SelectRect(ref Rectangle rectArea, Boolean bShift);
		IVisualElem GetVisualElemToModify(Int32 i);
		Int32 FindElement(Int32 x, Int32 y);
		Int32 FindElement(IVisualElem visualElem);

		void OffsetSelection(Int32 xOffset, Int32 yOffset);
		Int32 GetSelectionRect(ref Rectangle rect);

		/// <summary>
		/// Get the selected visu elems in an array
		/// </summary>
		IVisualElem[] SelectedElements { get; }

		/// <summary>
		/// Get the number of selected elements
		/// </summary>
		Int32 SelectionCount { get; }

		/// <summary>
		/// Paint selection symbol of selected element
		/// </summary>
		/// <param name="g">target Graphics</param>
		void PaintSelection(Graphics g);

		/// <summary>
		/// Get cursor for vector and screen point
		/// </summary>
		/// <param name="x">horizontal coordinate</param>
		/// <param name="y">vertical coordinate</param>
		/// <param name="nState">cursor state</param>
		Cursor GetCursor(Int32 x, Int32 y, ref CursorState nState);

		Boolean IsToUpdate(VisualUpdateFlags updateFlags);
		void Update(VisualUpdateFlags updateFlags);

		[Obsolete("The property BackgroundBitmapId does not allow to disable the background bitmap. It has been replaced by the property Background of IVisualElemList3 due to this reason. Use this property instead")]
		String BackgroundBitmapId { get; set;}
		[Obsolete("The property BackgroundColor does not allow to disable the background color. It has  been replaced by the property Background of IVisualElemList3 due to this reason. Use this property instead")]
		Int32 BackgroundColor { get; set;}
    }
    #endregion IVisualElemList

    #region IVisualElemList2
    /// <summary>
    /// Interface to provide visual element list managemant
    /// </summary>
    [ReleasedInterface]
    public interface IVisualElemList2 : IVisualElemList
    {
        /// <summary>
        /// informs visual element about changes which may affect resource id resolution
        /// </summary>
        void UpdateGlobalTextList(Object globalTextList);
    }
    #endregion IVisualElemList2

    #region IVisualElemList3
    /// <summary>
    /// Interface to provide visual element list managemant
    /// </summary>
    [ReleasedInterface]
    public interface IVisualElemList3 : IVisualElemList2
    {
        /// <summary>
        /// Background settings
        /// </summary>
        IBackgroundSettings Background { get; }
    }
    #endregion IVisualElemList3

    #region IVisualElemList4
    /// <summary>
    /// Interface to provide visual element list managemant
    /// </summary>
    [ReleasedInterface]
    public interface IVisualElemList4 : IVisualElemList3
    {
        /// <summary>
        /// paint additional feature
        /// </summary>
        /// <param name="graphics">graphics</param>
        void DoAdditionalPainting(Graphics graphics);
    }
    #endregion IVisualElemList4

    #region IVisualElemList5
    /// <summary>
    /// Interface to provide visual element list managemant
    /// </summary>
    [ReleasedInterface]
    public interface IVisualElemList5 : IVisualElemList4
    {
        /// <summary>
        /// Find any selected visual to edit
        /// </summary>
        /// <param name="x">horizontal coordinate</param>
        /// <param name="y">vertical coordinate</param>
        /// <returns>Id of element found</returns>
        Int32 FindToModifyId(Int32 x, Int32 y);

        /// <summary>
        /// Get if click point is at the resize handles inside any elem
        /// </summary>
        /// <param name="x">horizontal coordinate</param>
        /// <param name="y">vertical coordinate</param>
        /// <param name="rect">returns the rectangle of the elem</param>
        /// <returns>Id of element found</returns>
        Int32 FindToEditId(Int32 x, int y, ref Rectangle rect);

        /// <summary>
        /// Finds the Id of element at given point
        /// </summary>
        /// <param name="x">x coordinate</param>
        /// <param name="y">y coordinate</param>
        /// <returns>id of the element</returns>
        int FindElementId(int x, int y);

    }
    #endregion IVisualElemList5

    #region IVisualElem2
    /// <summary>
    /// Interface for all VisualElems. This interface should be implemented by all new VisualElems.
    /// </summary>
	[ReleasedInterface]
    public interface IVisualElem2 : IVisualElem
    {
		/// <summary>
		/// Gets the type node which generated the given propertyNode
		/// </summary>
		/// <param name="propertyNode">The property node which is generated by the calling IPSPropertyProviderOwner!</param>
		/// <returns>The corresponding type node or null</returns>
		ITypeNode GetTypeNodeByObject(Object propertyNode);
    }
    #endregion IVisualElem2

    #region IVisualElem3
    /// <summary>
    /// Interface for all VisualElems. This interface should be implemented by all new VisualElems.
    /// </summary>
	[ReleasedInterface]
    public interface IVisualElem3 : IVisualElem2
    {
        /// <summary>
        /// Get/Sets the used language model guids of this element
        /// </summary>
		Guid [] GetElementSpecificLanguageModelGuids ();
    }
    #endregion IVisualElem3

    #region IVisualElem4
    /// <summary>
    /// Interface for all VisualElems. This interface should be implemented by all new VisualElems.
    /// </summary>
	[ReleasedInterface]
    public interface IVisualElem4 : IVisualElem3
    {
        /// <summary>
        /// delivers the description list of the symbol
        /// </summary>
		IInputConfiguration GetInputConfiguration(ITypeNodeTree tntAccording);

       /// <summary>
        /// Updates a sepcific visualelem's language model guids
        /// </summary>
        void UpdateElementSpecificLanguageModelGuids();
    }
    #endregion IVisualElem4

    #region IVisualElem5
    /// <summary>
    /// Interface for all VisualElems. This interface should be implemented by all new VisualElems.
    /// </summary>
	[ReleasedInterface]
    public interface IVisualElem5 : IVisualElem4
    {
        [Obsolete("No longer used. Was replaced by IVisualElem8.HandleMouse(Control, MessageType, int, int, ref bool)")]
        IUndoableAction[] HandleMouse(MessageType mtType, Int32 x, Int32 y, ref Boolean bProcessed);

        /// <summary>
        /// Paints additional stuff, not only working on member-coordinates
        /// </summary>
        /// <param name="graphics">target graphics</param>
        void DoAdditionalPainting(Graphics graphics);

        /// <summary>
        /// Gets or sets the nested elements of the visual element. All nested elements have
        /// to store the member id and the parent member id to together with the common transformation.
        /// </summary>
        IVisualElem[] NestedElements { set; get; }

        /// <summary>
        /// requests the update of the center of the visu elem
        /// </summary>
        void UpdateCenter();

        /// <summary>
        /// request for additional visu element data using a string as a selector
        /// </summary>
        /// <param name="whichData">string as a selector for what is requested</param>
        /// <returns>the requested data as object</returns>
        object GetAdditionalData(object whichData);

        /// <summary>
        /// request to access visu element as a responsable for stretching a visu element
        /// </summary>
        /// <param name="ptRef">reference point for stretching</param>
        /// <param name="dFactorHorizontal">horizontal stretching factor</param>
        /// <param name="dFactorVertical">vertical stretching factor</param>
        void StretchElement(Point ptRef, double dFactorHorizontal, double dFactorVertical);

        /// <summary>
        /// provides all (visualization manager existing) input events (config and instance)
        /// </summary>
        IInputEvent[] InternalInputEvents { get;}

        /// <summary>
        /// Access to the visual elem member list 
        /// </summary>
        IVisualElemMemberList MemberList { get;}

    }
    #endregion IVisualElem5

	#region IVisualElem6
	/// <summary>
	/// Interface for all VisualElems. This interface should be implemented by all new VisualElems.
	/// </summary>
	[ReleasedInterface]
	public interface IVisualElem6 : IVisualElem5
	{
		/// <summary>
		/// Gets and Sets the element edit state
		/// </summary>
		IVisualElemEditState EditState { get; set; }

		/// <summary>
		/// Gets and Sets unique id for visu element instance
		/// </summary>
		Int32 Id { set; get; }
    }
    #endregion IVisualElem6

    #region IVisualElem7
    /// <summary>
    /// Interface to provide visual element hotkey information
    /// </summary>
    [ReleasedInterface]
    public interface IVisualElem7 : IVisualElem6
    {
        /// <summary>
        /// sets keyboard hotkey information
        /// </summary>
        /// <param name="availableKeysProvider">provides access to persisted stuff</param>
        /// <param name="hotkeysConfig">Provides access to the hotkeys configuration</param>
        [Obsolete("This method has been replaced by the more generic method IVisualElem12.SetEditorContext")]
        void SetHotkeysInformation(object availableKeysProvider, object hotkeysConfig);

        /// <summary>
        /// hotkeys information changed
        /// </summary>
        event VisualElementHotkeyConfigurationChangedEventHandler HotkeysChanged;
    }
    #endregion IVisualElem7

    #region IVisualElem8
    /// <summary>
    /// Interface to provide visual element hotkey information
    /// </summary>
    [ReleasedInterface]
    public interface IVisualElem8 : IVisualElem7
    {
        /// <summary>
		/// Gets the visual elem member object identified by its path e.g. 2.0.0.0.0.
		/// Object must be of type VisualElemMember or VisuElNotReferenced...
		/// Is used for the serialization of the object.
		/// </summary>
        /// <param name="stPath">path of the property item</param>
        /// <param name="bCreate">true if "item" has to be created when there is no, false otherwise (meaning no, null return value)</param>
        /// <param name="initValue">is used to initialize new item value field (if "item" has to be created)</param>
        /// <returns>IVisualElemMember</returns>
		IVisualElemMember GetVisualElemMember(string stPath, bool bCreate, object initValue);

		/// <summary>
		/// Gets all elements of the visu element (all subelements)
		/// </summary>
		/// <returns>IVisualElemList</returns>
		IVisualElemList GetSubElements();

		/// <summary>
		/// delivers all available keyboard input events (improved implementation over IInputEventProvider for hotkeys)
		/// </summary>
		IInputEvent[] InputEvents { get;}

		/// <summary>
		/// Keyboard event to be handled by visu element
		/// </summary>
		/// <param name="bDown">press true, release false key</param>
		/// <param name="key">key to press</param>
		/// <param name="modifiers">modifiers</param>
		/// <param name="iMouseX">Mouse position in visu editor</param>
		/// <param name="iMouseY">Mouse position in visu editor</param>
		void HandleKeyboardEvent(Boolean bDown, Keys key, Keys modifiers, Int32 iMouseX, Int32 iMouseY);

		/// <summary>
		/// Sets the target constraints of the visu element
		/// </summary>
        [Obsolete("This method has been replaced by the more generic method IVisualElem12.SetEditorContext")]
        void SetTargetConstraints(IVisualElemTargetConstraint[] targetConstraints);

        /// <summary>
        /// Mouse events to be handled by visu element
        /// </summary>
        /// <param name="mtType">mouse message</param>
        /// <param name="x">position x</param>
        /// <param name="y">position y</param>
        /// <param name="bProcessed">determines if the element has processed the event</param>
        /// <returns>Undoable Actions</returns>
        /// <param name="control">The control that raised the message</param>
        IUndoableAction[] HandleMouse(Control control, MessageType mtType, Int32 x, Int32 y, ref Boolean bProcessed);

        /// <summary>
		/// allows access if visu element supports text
		/// </summary>
		/// <returns>true if supports text</returns>
		Boolean SupportsText();
    }
    #endregion IVisualElem8

    #region IVisualElem9
    /// <summary>
    /// Interface for all VisualElems. This interface should be implemented by all new VisualElems.
    /// </summary>
	[ReleasedInterface]
    public interface IVisualElem9 : IVisualElem8
    {
        /// <summary>
        /// delivers the description list of the symbol
        /// </summary>
        ITypeNodeTree GetDescriptionTree(VisualTargetType targetType);
    }
    #endregion IVisualElem9

    #region IVisualElem11
    /// <summary>
    /// Interface for all VisualSymbols.
    /// </summary>
	[ReleasedInterface]
	public interface IVisualElem11 : IVisualElem10
	{
		/// <summary>
		/// Gets the element delegate
		/// </summary>
		IVisualElemDelegate ElemDelegate {get;}

		/// <summary>
		/// delivers the description list of the symbol without variable and description prefixes
		/// </summary>
		/// <param name="targetType">visualization target type</param>
		/// <param name="stPrefix">prefix for leaf names</param>
		/// <returns>symbol description list</returns>
		ITypeNodeTree GetDescriptionTreeWithPrefix(VisualTargetType targetType, string stPrefix);
	}
    #endregion IVisualElem11

    #region IVisualElem12
    /// <summary>
    /// Interface for all VisualSymbols.
    /// </summary>
    [ReleasedInterface]
    public interface IVisualElem12 : IVisualElem11
    {
        /// <summary>
        /// Allows the creator to handover additional information
        /// </summary>
        /// <param name="context">The editor context</param>
        void SetEditorContext(IVisualElemEditiorContext context);
    }
    #endregion IVisualElem12

    #region IVisualElem13
    /// <summary>
    /// Interface for all VisualSymbols.
    /// </summary>
	[ReleasedInterface]
	public interface IVisualElem13 : IVisualElem12
	{
        /// <summary>
        /// Parent element of a nested element
        /// </summary>
		IVisualElem NestedElementParent { get; set; }

        /// <summary>
        /// Gives party final responsibility for visual element resize
        /// </summary>
        /// <param name="rect">Source rect</param>
        /// <param name="bOriginal">resize with original</param>
        /// <param name="bNormalize">to be normalized</param>
        /// <param name="bAbsolutePosition">absolute position</param>
        void GetRect(ref Rectangle rect, bool bOriginal, bool bNormalize, Boolean bAbsolutePosition);

        /// <summary>
        /// Allows access to additional language dependent texts that are not part of a
        /// TypeNode
        /// </summary>
	    ICollection<ILocalizableTextPaths> AdditionalLocalizableTexts {get;}
	}
	#endregion IVisualElem13

	#region IVisualElem14
	/// <summary>
	/// Interface for all VisualSymbols.
	/// </summary>
	[ReleasedInterface]
    public interface IVisualElem14 : IVisualElem13
    {
        /// <summary>
        /// Provides the user management access rights of the element
        /// </summary>
        ArrayList UserMgmtAccesRights { get; }

		Int32 ElementId { get; }
    }
    #endregion IVisualElem14

    #region IVisualElem15
    /// <summary>
    /// Is implemented to provide interaction with the action selection context menu
    /// </summary>
	[ReleasedInterface]
    public interface IVisualElem15 : IVisualElem14
    {
        /// <summary>
        /// Defines and provides access if the element contains a overlappingelement of same time under mouse cursor (x|y)
        /// </summary>
		bool FirstSelected { get; set; }
    }
    #endregion IVisualElem15

    #region IVisualElem16
    /// <summary>
    /// Is implemented to provide interaction with the action selection context menu
    /// </summary>
	[ReleasedInterface]
    public interface IVisualElem16 : IVisualElem15
    {
        /// <summary>
        /// Determination if the visual element has static position
        /// </summary>
        bool HasStaticPosition();
    }
    #endregion IVisualElem16

    #region IVisualElem17
    /// <summary>
    /// Extensions on visualelem
    /// </summary>
	[ReleasedInterface]
    public interface IVisualElem17 : IVisualElem16
    {
        /// <summary>
        /// Determines the element rect takes non or all available space
        /// </summary>
		Boolean RectangleType {get;}
    }
    #endregion IVisualElem17

    #region IVisualElem18
    /// <summary>
    /// Extensions on visualelem
    /// </summary>
	[ReleasedInterface]
    public interface IVisualElem18 : IVisualElem17
    {
        #region visualizations
        /// <summary>
        /// Event used to provide access to changes the hot keys with access rights
        /// </summary>
        event EventHandler<VisualElementHotkeyConfigurationChangedEventArgsWithAccessRights> HotkeysWithAccessRightsChanged;
        #endregion visualizations

        /// <summary>
		/// Gets the visual elem member object identified by its id e.g. 0x0001|0x0003|0x0008|0x0000|0x0003.
		/// Object must be of type VisualElemMember or VisuElNotReferenced...
		/// Is used for the serialization of the object.
		/// </summary>
        /// <param name="id">long representation of the id</param>
        /// <returns>IVisualElemMember</returns>
		IVisualElemMember GetVisualElemMember(long id);

        /// <summary>
        /// Gets the PSPropertyRootNode for use in DiffGenericObjectInfo.
        /// </summary>
        /// <returns>The root node of the diff tree</returns>
        IPropertyViewNode GetPropertyRootNodeForDiff();
    }
    #endregion IVisualElem18

    #region IVisualElem19
    /// <summary>
    /// Extension on visualelem provide the parent visu element according to an type node
    /// </summary>
	[ReleasedInterface]
    public interface IVisualElem19 : IVisualElem18
    {
        /// <summary>
        /// Determine in parents which visu element owns given type node
        /// </summary>
        /// <param name="typeNode">type node</param>
        /// <returns>owning visual element</returns>
        IVisualElem GetOwningElement(ITypeNode typeNode);
    }
    #endregion IVisualElem19

    #region IVisualElem20
    /// <summary>
    /// Extension on visualelem providing access to visualelem transformation
    /// </summary>
	[ReleasedInterface]
    public interface IVisualElem20 : IVisualElem19
    {
        /// <summary>
        /// returns the element transformation
        /// </summary>
        IVisualElemTransformation Transformation { get; }
    }
    #endregion IVisualElem20

    #region IVisualElem21
    /// <summary>
    /// Extension on visualelem providing access to UpdateElementVersion
    /// </summary>
	[ReleasedInterface]
    public interface IVisualElem21 : IVisualElem20
    {
        /// <summary>
        /// Method to update the version of the visu element, i.e. to set the itemId to the actual version of the visual element.
        /// This method is called after reading or loading the visual element and compares the two versions. If the versions
        /// mismatch, a conversion of the visual element from an older version to a newer one is processed. After that, the new 
        /// version is set by tis function.
        /// </summary>
        /// <param name="visuProfileVersion">the actual version which the visual element should be converted to</param>
        void UpdateElementVersion(Version visuProfileVersion);
    }
    #endregion IVisualElem21

	#region IVisualElemUndoRedo
	[ReleasedInterface]
	public interface IVisualElemUndoRedo
	{
		Object CreatePositionInfoObject();
		void ApplyPositionInfoObject(Object positionInfo);
	}
	#endregion IVisualElemUndoRedo

}
