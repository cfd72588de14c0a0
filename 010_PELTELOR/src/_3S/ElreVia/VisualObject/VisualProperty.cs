using System;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.TextDocument;
using System.Drawing;

namespace _3S.ElreVia.VisualObject
{	
    [ReleasedInterface]
	public interface IVisualProperty
	{
		/// <summary>
		/// Gets or sets the usage type of the visualization
		/// </summary>
		VisualUsageType UsageType { get; set; }
	}
	
    [ReleasedInterface]
	public interface IVisualProperty2: IVisualProperty
	{
		/// <summary>
		/// Gets or sets the size of the visualization
		/// </summary>
		Size Size { get; set; }
		
		/// <summary>
		/// Gets or sets the visu size mode
		/// </summary>
		VisualVisuSizeMode VisuSizeMode { get; set; }
	}
    
    [ReleasedInterface]
	public interface IVisualProperty3: IVisualProperty2
	{
		/// <summary>
		/// Gets or sets the internal mode. 
		/// Does not need to be the same as the usage type anymore
		/// </summary>
	    bool Internal { get; set; }
	}

    [ReleasedInterface]
	public interface IVisualProperty4 : IVisualProperty3
	{
		/// <summary>
		/// Gets or sets whether the Dialog should be displayed opaque.
		/// </summary>
		bool DialogIsOpaque { get; set; }

		/// <summary>
		/// Gets whether the Dialog opaqueness has been set prior to using this property. (ELREVIA V3 only)
		/// </summary>
		bool DialogIsOpaqueIsSet { get; set; }
	}
    
	/// <summary>
	/// tells the postion in the interface
	/// on a mouse event in the visual designer
	/// </summary>
    [ReleasedInterface]
	public interface IVisualSourcePosition
	{
		long Position { get; set; }

		bool CompilePosition { get; }
		bool SettingsPosition { get; }

		[Obsolete("This property is obsolete and should not be used anymore because it does not provide any information that is relevant for the user. For that reason there is no replacement.")]
		bool VisuInitMethod { get; }
		[Obsolete("This property is obsolete and should not be used anymore because it does not provide any information that is relevant for the user. For that reason there is no replacement.")]
		bool VisuUpdateMethod { get; }

		bool VisuInputdefinition { get; }
		bool GeneratedCode { get; }
		bool ElementName { get; }

		/// <summary>
		/// to identify the element name.
		/// </summary>
		bool ConfiguredInput { get; }
		
		/// <summary>
		/// The number we uses to identify our element. We prime this which makes
		/// it a much smaller number than an id but a number which can be set anywhere.
		/// 
		/// Therefore not all instances need to have a unique entity.
		/// 
		/// If a Visual Element has children, this ElementNumber should be the same for all
		/// of them.
		/// </summary>
		short ElementNumber { get; }
		
		/// <summary>
		/// Tells whether this position represents a type node number defined in VisualManager.ElementTypeNode
		/// since the primary addresses are a (unless specified valid limited) long, it is now required to
		/// use an own interface to position
		/// </summary>
		bool IsTypeNodePosition { get; }
		
		/// <summary>
		/// the type node id of this element. Certain elements can be on the same node (like all buttons) and therefore have to have the same entity
		/// </summary>
		short TypeNodeId { get;}
	}

    [ReleasedInterface]
	public interface IVisualSourcePosition2: IVisualSourcePosition
	{
		void SetElementNumber(short elemNr);		
		void SetTypeNodeId(short elemNr);		
		void SetCompilePosition(bool bValue);
		void SetConfiguredInput(bool bValue);
		void SetElementName(bool bValue);

		/// <summary>
		/// Gets or sets the input action number 
		/// </summary>
		int ConfiguredInputActionNr { get; set; }
		
		/// <summary>
		/// Gets or sets the event number. set to -1 if invalid.
		/// </summary>
		int ConfiguredInputEventNr { get; set; }

		/// <summary>
		/// Gets ,sets additional information for an action of the input categry. See ConfiguredInputActionType enum
		/// </summary>
		int ConfiguredInputActionData { get; set; }
	}

    [ReleasedInterface]
	public interface IVisualSourcePosition3 : IVisualSourcePosition2
	{
	    bool HotkeyPosition { get; set; }
        bool IsHotkeyKeyPosition { get; set; }
        bool IsHotkeyActionPosition { get; set; }
	}

    [ReleasedInterface]
	public interface IVisualSourcePosition4 : IVisualSourcePosition3
	{
	    bool IsInstantiationPosition { get; set; }
	}

    [ReleasedInterface]
    public interface IVisualSourcePosition10 : IVisualSourcePosition9
    {
        void SetAdditionalElementPosition(ushort usPosition);
		bool IsAdditionalElementPosition();
        string PropertyViewNodeId { get; }
    }
}
