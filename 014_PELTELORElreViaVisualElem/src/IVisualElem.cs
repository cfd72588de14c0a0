using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.VisualPaintCommands;

namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Visual interface for VisualElems
	/// </summary>
	[ReleasedInterfaceAttribute]
	public partial interface IVisualElem : IGenericObject
	{
        /// <summary>
        /// Element name
        /// </summary>
        string ElementName
        { get; }

		/// <summary>
		/// Instance name
		/// </summary>
		string InstanceName
		{ get; set;}

		/// <summary>
		/// Text displayed on the element
		/// </summary>
		string Text
		{ get; set;}

		/// <summary>
		/// Tooltip displayed for the element
		/// </summary>
		string Tooltip
		{ get;}

		/// <summary>
		/// Type name of the instance
		/// </summary>
		string TypeName
		{ get; }

		/// <summary>
		/// Owning object
		/// </summary>
		Guid OwningObjectGuid
		{ get; set; }

		/// <summary>
		/// Duplicates the current element
		/// </summary>
		/// <returns>A clone of the current element</returns>
		IVisualElem Duplicate();

		/// <summary>
		/// Gets the geometry of the element.
		/// </summary>
		/// <param name="rect">The rectangle to fill</param>
		/// <param name="bOriginal">Determines whether the original values are requested (e.g. the user has currently changed the values but the user requests not modified values otherwise)</param>
		/// <param name="bNormalize">Determines whether the range of the rectangle should be normalized</param>
		void GetRect(ref Rectangle rect, bool bOriginal, bool bNormalize);

		/// <summary>
		/// Offsets the current element by extents
		/// </summary>
		/// <param name="xOffset">Offset on X degree</param>
		/// <param name="yOffset">Offset on Y degree</param>
		void Offset(int xOffset, int yOffset);

		/// <summary>
		/// Gets the most probable modify point and its position
		/// </summary>
		/// <param name="nModifyPoint">The index of the most probable modify point</param>
		/// <param name="pElemPoint">The most probable modify point</param>
		void GetModifyPoint(out int nModifyPoint, out Point pElemPoint);

		/// <summary>
		/// Modifies a given modify point by X and Y extent (when having no value, the element was cancelled)
		/// </summary>
		/// <param name="nModifyPoint">Index of the modify point to change</param>
		/// <param name="xOffset">Extents on the X degree</param>
		/// <param name="yOffset">Extents on the Y degree</param>
		/// <param name="pElemPoint">Fixedpoint</param>
		void ModifyPoint(
			int nModifyPoint,
			int xOffset,
			int yOffset,
			Point pElemPoint,
			ModifyPointAction modifyPointAction);

		/// <summary>
		/// Sets position and extents of the element
		/// </summary>
		/// <param name="x">Left side of the extents</param>
		/// <param name="y">Upper side of the extents</param>
		/// <param name="width">Width</param>
		/// <param name="height">Height</param>
		void SetRect(int x, int y, int width, int height);

		/// <summary>
		/// Determines whether the element is selected
		/// </summary>
		bool Selected
		{ get; set; }

		/// <summary>
		/// Determines whether the element has been clicked at given position
		/// </summary>
		/// <param name="x">X position to hitpoint</param>
		/// <param name="y">Y position to hitpoint</param>
		/// <returns>True, when the element was clicked at position</returns>
		bool IsClicked(int x, int y);

		/// <summary>
		/// Determines whether the element has been clicked to edit it
		/// </summary>
		/// <param name="x">X position to hitpoint</param>
		/// <param name="y">Y position to hitpoint</param>
		/// <param name="rect">Rectangle to change</param>
		/// <returns>True, when the element was clicked with edit intention</returns>
		bool IsClickedToEdit(int x, int y, ref Rectangle rect);

		/// <summary>
		/// Determines whether the element has been clicked to modify it
		/// </summary>
		/// <param name="x">X position to hitpoint</param>
		/// <param name="y">Y position to hitpoint</param>
		/// <returns>True, when the element has was clicked with modify intention</returns>
		bool IsClickedToModify(int x, int y);

		/// <summary>
		/// Gets the cursor which should be displayed when the mouse cursor is located at x and y position
		/// </summary>
		/// <param name="x">X position to hitpoint</param>
		/// <param name="y">Y position to hitpoint</param>
		/// <param name="nState">State of the editor</param>
		/// <returns>A cursor to represent the function at the position</returns>
		Cursor GetCursor(int x, int y, ref CursorState nState);

		/// <summary>
		/// Handles mouse events of the editor
		/// </summary>
		/// <param name="cControl">Source control of the event</param>
		/// <param name="mtType">Event type</param>
		/// <param name="x">X position of the hitpoint</param>
		/// <param name="y">Y position of the hitpoint</param>
		/// <returns>True when something has changed and the image has to be renewed</returns>
		bool HandleMouse(Control cControl, MessageType mtType, int x, int y);

		/// <summary>
		/// Handles mouse events of the editor while creating the element
		/// </summary>
		/// <param name="cControl">Source control of the event</param>
		/// <param name="mtType">Event type</param>
		/// <param name="x">X position of the hitpoint</param>
		/// <param name="y">Y position of the hitpoint</param>
		/// <returns>True when something has changed and the image has to be renewed</returns>
		bool HandleMouseOnCreate(Control cControl, MessageType mtType, int x, int y);

		/// <summary>
		/// Paints the selections rectangles for the current element
		/// </summary>
		/// <param name="g">Graphics object to draw on</param>
		void PaintSelection(Graphics g);

		/// <summary>
		/// Initializes the current element
		/// </summary>
		/// <param name="signature">Signature of the element that represents the data type</param>
		/// <param name="stIdentifier">Identifier of this element in the parent visualization</param>
		/// <param name="owningObjectGuid">Owning Guid</param>
		void Init(ISignature signature, string stIdentifier, Guid owningObjectGuid);

		/// <summary>
		/// Initializes this element
		/// </summary>
		/// <param name="initData">Initializing data</param>
		void Init(IVisualElemInitData initData);

		/// <summary>
		/// Retrieves to node which represents the properties of the current element
		/// </summary>
		/// <returns>The root node of the visual element properties</returns>
		object GetPropertyRootNode();

		/// <summary>
		/// Notifies the current element about changed property nodes
		/// </summary>
		/// <param name="changedNodes">Changed nodes</param>
		/// <param name="values">The values before the change</param>
		/// <returns>List of changed properties</returns>
		ArrayList PropertiesChanged(object[] changedNodes, ArrayList values);

		/// <summary>
		/// Updates changes on all elements
		/// </summary>
		void UpdateChanges();

		/// <summary>
		/// Type node tree for description
		/// </summary>
		ITypeNodeTree DescriptionTree
		{ get; }

		/// <summary>
		/// Merges the element with data out of a language model
		/// </summary>
		void MergeWithLanguageModel(ISignature newRootSign);

		/// <summary>
		/// Returns information about this element if it is a frame element
		/// </summary>
		IVisualFrameInfo FrameInformation
		{ get; }
		
		/// <summary>
		/// Determines wether this element is a frame element or not
		/// </summary>
		bool IsFrame
		{get;}

		/// <summary>
		/// Event that will be called by the element immediately before it is changed.
		/// </summary>
		event VisualElementChangedHandler ElementChanged;

		/// <summary>
		/// Returns the configuration object used to configure the input behaviour of the element.
		/// Returns null if this element does not support input behaviour.
		/// </summary>
		IInputConfiguration InputConfiguration
		{get;}

		/// <summary>
		/// Gets or sets the offline draw commands for this element (Will become obsolete and be provided by
		/// <see cref="_3S.ElreVia.VisualPaintCommands.IVisuElementBehavior"/>
		/// </summary>
		[Obsolete("This property is obsolete and should no longer be used. Editors that want to display visualization elements have to derive those paintcommands on the fly and not use stored information.")]
		IOfflinePaintCommandStream OfflinePaintCommands
		{ get; set; }

		/// <summary>
		/// Gets or sets the unique identification GUID for this element
		/// </summary>
		Guid Identification
		{ get; set; } 

		/// <summary>
		/// Returns an object from the property node
		/// </summary>
		object GetPropertyNodeAsObject(object obj);

		/// <summary>
		/// True, if element has to be repainted (i.e. properties have been modified)
		/// </summary>
		bool Repaint { get; set; }

		/// <summary>
		/// Determines whether the element has to be updated with the given flag
		/// </summary>
		bool IsToUpdate(VisualUpdateFlags updateFlags);

		/// <summary>
		/// Updates the element with the certain update flags
		/// </summary>
		void Update(VisualUpdateFlags updateFlags);

		/// <summary>
		/// Gets the value of the desired visu element member (path like: "Programm.abc.def")
		/// </summary>
		IVisualElemMember GetVisualElemMember(string stPath);

	}
}
