/*
 * Extends the visual manager interface chain by two versions: IVisualManagerObject10 adds font
 * settings and a method that creates them, and IVisualManagerObject11 adds overlay checks and two
 * compiler attribute strings.
 */
using System.Windows.Forms;
using System.Xml.Serialization;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Messages;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;

namespace _3S.ElreVia.VisualObject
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
	
    /// <summary>
    /// Result type of IsOverlayUsable; NoError is the first member, so its value is 0 and it is
    /// what an unassigned field of this type holds.
    /// </summary>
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
