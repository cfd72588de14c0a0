/*
 * Extends the FTL sync file repository with a way to choose the online device it works against.
 */
using _3S.ElreVia.Core.Online;
using Zallevia.Robotics.FTLSync.Interface;

namespace Zallevia.Robotics.FTLSync.Interface
{
    public interface IFTLRemoteSyncFileRepository : IFTLSyncFileRepository
    {
        void SetDevice(IOnlineDevice3 onlineDevice);
    }
}
