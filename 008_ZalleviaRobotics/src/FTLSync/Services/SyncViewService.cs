/*
 * Opens the synchronization dialog for a project handle, object GUID and compare mode, and waits
 * for the user to close it.
 */
using Zallevia.Robotics.FTLSync.Interface;
using Zallevia.Robotics.FTLSync.UI;
using _3S.ElreVia.Core.Components;
using System;

namespace Zallevia.Robotics.FTLSync.Services
{
    [TypeGuidAttribute("{6D292818-8DAF-4F8F-AD6A-310DB16D9CC9}")]
    public class SyncViewService : IFTLSyncViewService
    {
        public void ShowSyncView(int projectHandle, Guid elreviaObjectGuid, CompareMode compareMode)
        {
            SynchronizationDialogContainer syncDialog = new SynchronizationDialogContainer(projectHandle, elreviaObjectGuid, compareMode);
            // ShowDialog is modal, so this call returns only after the dialog closes.
            syncDialog.ShowDialog();
        } // !ShowSyncView
    } // !class
} // !namespace
