using System.Collections.Generic;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Objects;

namespace _3S.ElreVia.VisualObject
{
    /// <summary>Interface for font download info
    /// </summary>
    [ReleasedInterface]
    public interface IFontDownloadInfo : IGenericObject
    {
        /// <summary>font name of this object
        /// </summary>
        string Fontname { get; set; }

        /// <summary>Flag for dynamic setting if the font will be downloaded for the visualization
        /// </summary>
        bool DownloadActiv { get; set; }

        /// <summary>Flag for current setting if the download settings is implied from the Fontdownload config
        /// </summary>
        bool BehaviourForDownloadDefined { get; set; }
    }

    /// <summary>Interface for a set of font download infos
    /// </summary>
    [ReleasedInterface]
    public interface IFontDownloadInfoSet : IGenericObject
    {
        /// <summary>
        /// Add a new fontdownload setting to the memory storage
        /// </summary>
        /// <param name="stFontKey"></param>
        /// <param name="info"></param>
        void AddInfo(string stFontKey, IFontDownloadInfo info);

        /// <summary>
        /// Add new fontdownload settings to the memory storage
        /// </summary>
        /// <param name="infoRange">Dictionary from font key to font download info</param>
        void AddRange(Dictionary<string, IFontDownloadInfo> infoRange);

        /// <summary>Collection interface for referenced font data.
        /// </summary>
        ICollection<IFontDownloadInfo> FontDownloadInfos { get; }

        /// <summary>Get font download info by font key.
        /// </summary>
        /// <param name="stkey">some valid font string</param>
        /// <param name="value">result interface instance if found</param>
        /// <returns></returns>
        bool TryGetValue(string stkey, out IFontDownloadInfo value);
    }
}
