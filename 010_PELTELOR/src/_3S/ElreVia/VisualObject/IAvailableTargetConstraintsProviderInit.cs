using _3S.ElreVia.Core.Device;
using _3S.ElreVia.Core.Components;
namespace _3S.ElreVia.VisualObject
{
    /// <summary>This interface initializes the available target list manually if it was not already initialized using InitAvailableTargetVisuConstraintsList(void * hErrorChannel).
    /// </summary>
    [ReleasedInterface]
    public interface IAvailableTargetConstraintsProviderInit
    {
        /// <summary>This function initializes the available target list manually. It has to be called if
        /// only the Workspace file of the project was read. Then if should be called first.
        /// </summary>
        /// <param name="deviceId">IDeviceIdDef reference to get supplied by device.
        /// This parameter is again passed to all methods of ITargetConstraint and IAvailableTargetProvider interfaces.</param>
        /// <param name="bSupportAllEditorTargets">If true, all available targets from the editor will be supported in the project.
        /// If true it means that target support for the project should only be limited by using
        /// IAvailableTargetVisuConstraintsList::AppendApplicationTargetLimit(...) method.
        /// Only if deviceId != NULL, this parameter is relevant.</param>
        void Initialize(IDeviceIdentification deviceId, bool bSupportAllEditorTargets);
    }
}
