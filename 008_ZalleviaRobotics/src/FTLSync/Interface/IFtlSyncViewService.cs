/*
 * Opens the sync view for one object of a project in the given compare mode.
 */
using System;

namespace Zallevia.Robotics.FTLSync.Interface
{
    public interface IFTLSyncViewService
    {
        void ShowSyncView(int projectHandle, Guid elreviaObjectGuid, CompareMode compareMode);
    }
}
