using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
    /// <summary>Download behaviour for the referenced fonts
    /// </summary>
    [TypeGuid("{5C73C5B6-6AEE-43CB-9146-19E1296E8C0F}")]
    public enum FontDownloadSetting
    {
        /// <summary>No font is downloaded
        /// </summary>
        [ReleasedEnumMember]
        NoDownload = 0,

        /// <summary>Minimal download of the fonts
        /// </summary>
        [ReleasedEnumMember]
        MinimalDownload = 1,

        /// <summary>Download limited to the configured character ranges
        /// </summary>
        [ReleasedEnumMember]
        LimitedDownload = 2,

        /// <summary>Full download of the fonts
        /// </summary>
        [ReleasedEnumMember]
        FullDownload = 3
    }
}
