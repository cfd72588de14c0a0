/*
 * Extends the FTL sync service with a setter for the online device.
 */
using _3S.ElreVia.Core.Online;

namespace Zallevia.Robotics.FTLSync.Interface
{
    public interface IFTLRemoteSyncService : IFTLSyncService
    {
        void SetDevice(IOnlineDevice3 onlineDevice);
    }
}
