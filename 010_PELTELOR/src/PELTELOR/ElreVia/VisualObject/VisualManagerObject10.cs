using System.Windows.Forms;
using System.Xml.Serialization;
using PELTELOR.ElreVia.Core.Components;
using PELTELOR.ElreVia.Core.LanguageModel;
using PELTELOR.ElreVia.Core.Messages;
using PELTELOR.ElreVia.Core.Objects;
using PELTELOR.ElreVia.Core.Online;

namespace PELTELOR.ElreVia.VisualObject
{
    [ReleasedInterface]
    public interface IVisualManagerFontSettings : IGenericObject
    {
        bool AutoFontSizeReduction { get; set; }
    }

	/// <summary>
	/// Gets and controls the settings for visual object (= target file at present)
	/// created by visual manager
	/// </summary>
    [ReleasedInterface]
    public interface IVisualManagerObject10 :  IVisualManagerObject9
    {
        IVisualManagerFontSettings FontSettings { get; }
        void CreateFontSettings();
    }
	
    public enum EOverlayNotUsableReason
    {
        NoError,
        DefineNotExists,
        NoDefineDeclaration,
        NoValidDefineDeclaration
    }
	
    [ReleasedInterface]
    public interface IVisualManagerObject11 : IVisualManagerObject10
    {
        bool IsOverlayVisuDefineSet();

        EOverlayNotUsableReason IsOverlayUsable();

        string OverlayCompilerAttribute { get; }
        string UnicodeCompilerAttribute { get; }
    }	
}
