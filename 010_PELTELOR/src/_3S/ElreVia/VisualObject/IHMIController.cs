using System;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject
{
    /// <summary>
    /// This interface provides methods to authorize access to the HMI compile
    /// and package creation
    /// </summary>
    [ReleasedInterface]
    public interface IHMIController
    {
        /// <summary>
        /// Creates the necessary HMI-devices, if there are no changes to the related HMI-objects in relation to the previous status.
        /// Checks if there are some changed or new HMI-objects, tries to resolve the devices where they are connected and inserts the new devices in the devicetree. 
        /// Changed HMI-Objecs lead to new generated HMI-devices.
        /// </summary>
        /// <param name="hmiObject">The main HMI-object.</param>
        /// <param name="bErrorsOccurred">true, if errors happend.</param>
        /// <param name="optMsgHandler">
        /// The passes a new IHMIMessageHandler object to use to dispatch error messages. 
        /// - If <paramref name="optMsgHandler"/> is null, the errors are send to the normal MessageManager.
        /// - If besides the generated HmiDevices, the generation takes another instance of <see cref="IHMIMessageHandler"/>, 
        /// this HMI message handler is restored.</param>
        void CreateOrMergeHMIDevice(IHMIVisualizationObject hmiObject, out bool bErrorsOccurred, IHMIMessageHandler optMsgHandler);

        /// <summary>
        /// Creates a new HMI-Object, tries to resolve the devices where they are connected and inserts the new devices in the devicetree. 
        /// </summary>
        /// <param name="hmiObject">The HMI-object which is used to generate the independent HMI-device.</param>
        /// <param name="bErrorsOccurred">true, if errors happend.</param>
        /// <param name="optMsgHandler">
        /// The passes a new IHMIMessageHandler object to use to dispatch error messages. 
        /// - If <paramref name="optMsgHandler"/> is null, the errors are send to the normal MessageManager.
        /// - If besides the generated HmiDevices, the generation takes another instance of <see cref="IHMIMessageHandler"/>, 
        /// this HMI message handler is restored.</param>
        /// <returns>DeviceId of the independent HMI-device for the current HMI. Returns Guid.Empty if there is a general error.</returns>
        Guid CreateIndependentHMIDevice(IHMIVisualizationObject hmiObject, out bool bErrorsOccurred, IHMIMessageHandler optMsgHandler);
    }

    /// <summary>
    /// This interface provides methods to allow or decline changes in the devicetree while generating a HMI.
    /// This Service is necessary, because Project upgrades could be neccessary to generate the changes automatically, e.g. while updating the firmware of a controller.
    /// </summary>
    [ReleasedInterface]
    public interface IHMIController2 : IHMIController
    {
        /// <summary>
        /// Allows or declines changes in the devicetree during HMI generation.
        /// </summary>
        /// <param name="bAllow">If set to false, changes in the devicetree due to project upgrades are declined. If set to true, project upgrades are automatically integrated into the project.</param>
        void AllowImplicitChanges(bool bAllow);
    }
}
