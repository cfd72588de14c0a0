using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
    /// <summary>Define the download behaviour for all referenced fonts
    /// </summary>
    /// <exclude />
    [ReleasedInterface]
    public interface IFontDownloadConfig
    {
        /// <summary>Define the download behaviour for all referenced fonts
        /// </summary>
        FontDownloadSetting FontDownloadSetting { get; set; }

        /// <summary>Behaviour for limited set of characters (unicode ranges, only for eFontDownloadLimited)
        ///  This is a string of specifications. Each of the specifications is of the form: firstCodePoint+NumberOfCharacters. First code point has to
        ///  be in the form xsomething, e.g. x9ABC. The different specifications are separated with comma.
        ///  E.g. x0000+1044, x280+12, xE000+1111
        /// </summary>
        string FontDownloadRange { get; set; }
    }

    /// <summary>Interface to create the download data for a certian font
    /// </summary>
    /// <exclude />
    [ReleasedInterface]
    public interface IFontDownloadDataCreator
    {
        /// <summary>Initializes the creator with the passed font.
        /// </summary>
        /// <param name="stFontname"></param>
        /// <param name="iFontsize"></param>
        /// <param name="eFontStyle"></param>
        /// <param name="stCharacterRangesToDownload"></param>
        void Initialize(string stFontname, int iFontsize, System.Drawing.FontStyle eFontStyle, string stCharacterRangesToDownload);

        /// <summary>Dump downloaddata of any kind to given binary stream.
        /// </summary>
        /// <param name="binWriter">
        /// </param>
        void Dump(System.IO.BinaryWriter binWriter);
    }

}
