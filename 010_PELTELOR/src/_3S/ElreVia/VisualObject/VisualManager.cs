/*
 * Defines the visual manager object as a chain of interfaces, IVisualManagerObject through
 * IVisualManagerObject9, where each version inherits the one before it and adds members, so an
 * implementation of a later version also exposes every earlier member. The base version combines
 * IObject and ILanguageModelProvider with view settings. Later versions add target properties,
 * hotkeys, instantiation storage, file creation, user management, language fonts, font download
 * configuration and initialization code. Code holding an earlier interface reference has to test
 * for a later interface before it can use that interface's members.
 */
using System.Windows.Forms;
using System.Xml.Serialization;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.VisualObject
{
    [ReleasedInterface]
    public interface IVisualManagerObject : IObject, ILanguageModelProvider
	{
		IVisualManagerViewSettings ViewSettings { get; }	
	}

    [ReleasedInterface]
    public interface IVisualManagerObject2 : IVisualManagerObject
    {
        IVisualizationTargetProperties TargetProperties { get; }
        IHotkeysConfiguration Hotkeys { get; }
    }

    [ReleasedInterface]
    public interface IVisualManagerObject3 : IVisualManagerObject2
    {
        IVisualizationClientInstantiationStorage VisualizationInstantiationStorage { get; }
        IVisualizationClientInstantiationStorage CreateVisualizationInstantiationStorage();
    }

    [ReleasedInterface]
    public interface IVisualManagerObject4 : IVisualManagerObject3
    {
        bool CreateVisualizationFiles(string stPath, bool bWithSubDirectory);
    }

    [ReleasedInterface]
    public interface IVisualManagerObject5 : IVisualManagerObject4
    {
        IVisuUserManagement VisuUserMgmt { get; }
        IVisuUserManagement CreateVisuUserManagement();
        void RemoveVisuUserManagement();
        bool UseLocalUserMgmt { get; set; }
        bool UseUserMgmtInPlc { get; set; }
        string RemoteUserMgmtPath { get; set; }
    }

    [ReleasedInterface]
    public interface IVisualManagerObject6 : IVisualManagerObject5
    {
        /// <summary>
        /// This method sits in its own interface version, so implementers of IVisualManagerObject5
        /// alone do not have to provide it; it takes a user management object that already exists
        /// instead of creating one.
        /// </summary>
        void InsertVisuUserManagement(IVisuUserManagement insertUserMgmt);
    }

    [ReleasedInterface]
    public interface IVisualManagerObject7 : IVisualManagerObject6
    {
        ILanguageFontsConfiguration LanguageFontsConfig { get; set; }
        void CreateLanguageFontsConfigWithTempData(ILanguageFontsConfiguration tempData);
    }

    [ReleasedInterface]
    public interface IVisualManagerObject8 : IVisualManagerObject7
    {
        IFontDownloadConfig FontDownloadConfig { get; }
        void CreateEmptyFontDownloadConfig();
    }

    [ReleasedInterface]
    public interface IVisualManagerObject9 : IVisualManagerObject8
    {
        string VisuInitializationCode { get; set; }
    }
}
