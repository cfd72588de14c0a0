using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.VisualElem;
using _3S.ElreVia.TextDocument;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Core.Messages;

namespace _3S.ElreVia.VisualObject
{
	/// <summary>
	/// Visual object interface
	/// </summary>
    [ReleasedInterface]
	public interface IVisualObject :  _3S.ElreVia.Core.Objects.IObject, ILanguageModelProvider
	{
		/// <summary>
		/// Returns the list of visual elements
		/// </summary>
		IVisualElemList VisualElemList { get; }

		/// <summary>
		/// Updates the underlying datapool interface model
		/// Must be called after all visual elems were constructed in order to block the correct datapool
		/// </summary>
		[Obsolete("This method is no longer needed and should no longer be called")]
		void UpdateLanguageModel();

		/// <summary>
		/// returns the guid of the underlying applcation  obect
		/// </summary>
		Guid ApplicationGuid { get; }
			
		/// <summary>
		/// returns the unique identifier of this object
		/// </summary>
		string UniqueIdentifier { get; }

		/// <summary>
		/// returns the size of the visu
		/// </summary>
		Size Size { get; }

		/// <summary>
		/// gets the interface object
		/// </summary>
		ITextDocument Interface { get; }
	}

    [ReleasedInterface]
    public interface IVisualObject2 : IVisualObject
    {
        /// <summary>
        /// Gets or sets the profile compatibility id of the visualization
        /// </summary>
        long ProfileCompatibilityId { get; set; }        
    }

    [ReleasedInterface]
    public interface IVisualObject3 : IVisualObject2
    {
        /// <summary>
        /// Directly change MajorLanguageModelVersion
        /// </summary>
        int MajorLanguageModelVersion { get; set; }
        /// <summary>
        /// Directly change MinorLangageModelVersion
        /// </summary>
        int MinorLangageModelVersion { get; set; }
        /// <summary>
        /// Create new Guid for all VisuElements
        /// </summary>
        void UpdateLanguageModelGuids();

        /// <summary>
        /// Runtime object id (there are no 0 xor negative Ids.)
        /// The Id is unique during the runtime lifetime of the VirtualObject
        /// but it is not unique, when VisualObjects are created dynamically during runtime.
        /// Dynamically created VisualObjects can get the same Id.
        /// </summary>
        int UniqueId { get; }

    }

    [ReleasedInterface]
    public interface IVisualObject4 : IVisualObject3
    {
        IHotkeysConfiguration Hotkeys { get; }
    }

    [ReleasedInterface]
    public interface IVisualObject5 : IVisualObject4
    {
        IVisualizationLanguageModelGuidInfo LanguageModelGuidInfo { get; }
    }

    [ReleasedInterface]
    public interface IVisualObject6 : IVisualObject5
    {
        /// <returns>All VisualElems, all VisualElems in dialogs or when only VisualElems inside the size of the VisualObject are wished</returns>
        IEnumerable<IVisualElem> GetVisualElems(EVisualElemType whichElems);
    }
    
    [ReleasedInterface]
    public interface IVisualObject7 : IVisualObject6
    {
        bool PrepareForGenericDiff { get; set; }
    }
    
    [ReleasedInterface]
    public interface IVisualObject8 : IVisualObject7
    {
        int VisuSizeAlgorithmVersion { get; set; }
        int EffectiveVisuSizeAlgorithmVersion { get; }
        void BeforeSetObject(bool bCommit);
    }
}
