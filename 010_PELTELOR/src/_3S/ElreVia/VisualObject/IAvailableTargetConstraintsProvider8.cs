/*
 * Extends the numbered target-constraint provider chain by one step, adding a read-only flag for
 * real paint commands; the listed base interfaces are already inherited through version 7, so
 * repeating them changes nothing.
 */
using _3S.ElreVia.VisualElem;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.Device;
namespace _3S.ElreVia.VisualObject
{
    /// <summary>This interface provides information about the available target list
    /// </summary>
    /// <exclude/>
    [ReleasedInterface]
    public interface IAvailableTargetConstraintsProvider8
        : IAvailableTargetConstraintsProvider7, IAvailableTargetConstraintsProvider6, IAvailableTargetConstraintsProvider5, IAvailableTargetConstraintsProvider4, IAvailableTargetConstraintsProvider3, IAvailableTargetConstraintsProvider2, IAvailableTargetConstraintsProvider, IAvailableTargetProvider
    {
        /// <summary>true/false accordingly
        /// </summary>
        bool SupportRealPaintCommands
        {
            // Only a getter is declared, so callers can read the flag through this interface but
            // cannot set it here.
            get;
        }
    }
}
