using _3S.ElreVia.VisualElem;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Device;

namespace _3S.ElreVia.VisualObject
{
    /// <summary>This interface provides information about the target's supported character sets
    /// and the default character set for font usage.
    /// </summary>
    [ReleasedInterface]
    public interface ICharacterSet
    {
        /// <summary>Get the numeric identification of a character set
        /// </summary>
        int Identification
        {
            get;
        }

        /// <summary>Get the name of a character set
        /// </summary>
        string Name
        {
            get;
        }
    }
}
