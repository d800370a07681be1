/*
 * Runs a room and area parameter sync as a Revit external event, taking the direction, options and
 * checked mappings from the view model. Execute shows a progress dialog and calls the sync service
 * inside one transaction. It then refreshes the view model's mappings and reports any error or
 * warning lines in message boxes. Progress reaches the dialog through a handler on the service's
 * ProgressChanged event that forwards to whichever dialog is current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.Localization;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.Services;
using JALRANIX.DALTATRO.RoomAndAreaSync.Core.ViewModel.Execute;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.Revit.ExternalEvents
{
    public class EventSync : IExternalEventHandler
    {
        public SyncVM ActiveVM { get; set; }
        public List<ParameterSetting> OtherParameters { get; }

        public IRoomAndAreaSyncService RoomAndAreaSyncSyncService { get; set; }

        /// <summary>
        /// Target of progress callbacks while a sync runs; set to null afterwards so later
        /// callbacks do nothing.
        /// </summary>
        private Dlg_Progress currentProgressDialog;
        /// <summary>
        /// Service that already has a progress handler attached, so repeated runs with the same
        /// service do not stack duplicate handlers.
        /// </summary>
        private IRoomAndAreaSyncService progressSubscribedService;

        public EventSync()
        {
            OtherParameters = new List<ParameterSetting>();
        }

        public void Execute(UIApplication app)
        {
            // This check sits outside the try block, so a missing dependency throws to the caller
            // instead of showing a message box.
            if (ActiveVM == null || OtherParameters == null || RoomAndAreaSyncSyncService == null)
            {
                throw new InvalidOperationException("VM, Sync Service and Config must be set to sync");
            }

            Dlg_Progress progressDialog = new Dlg_Progress(string.Format(CommonResources.Label_DialogTitleFormat, CommonResources.Application_Title_RAS_Short));

            try
            {
                currentProgressDialog = progressDialog;
                // A handler is added once per service instance; because every handler reads the
                // shared field, it always reaches the dialog of the current run.
                if (progressSubscribedService != RoomAndAreaSyncSyncService)
                {
                    RoomAndAreaSyncSyncService.ProgressChanged += (percent, description) =>
                    {
                        currentProgressDialog?.UpdateProgress(percent, description);
                    };
                    progressSubscribedService = RoomAndAreaSyncSyncService;
                }

                progressDialog.Show();

                List<string> errorLines;
                List<string> warningLines;

                // Both directions run in one transaction; if the sync call throws, the transaction
                // is disposed without Commit and Revit rolls its changes back.
                using (Transaction t = new Transaction(app.ActiveUIDocument.Document, RoomAndAreaSyncResources.TransactionName_SyncRoomAndAreaSync))
                {
                    t.Start();

                    // PushToRooms true copies values from areas to rooms; false copies from rooms
                    // to areas. Only checked mappings are passed.
                    if (ActiveVM.PushToRooms)
                    {
                        RoomAndAreaSyncSyncService.SyncFromAreasToRooms(ActiveVM.Mappings.Where(x => x.IsChecked).Select(x => x.Mapping), OtherParameters, ActiveVM.BlanksOnly, ActiveVM.SyncOtherValues, out errorLines, out warningLines);
                    }
                    else
                    {
                        RoomAndAreaSyncSyncService.SyncFromRoomsToAreas(ActiveVM.Mappings.Where(x => x.IsChecked).Select(x => x.Mapping), OtherParameters, ActiveVM.BlanksOnly, ActiveVM.SyncOtherValues, out errorLines, out warningLines);
                    }

                    t.Commit();
                }

                ActiveVM.UpdateRoomAndAreaSyncMappings();

                // Cleared before closing so a late progress callback cannot update a closed
                // dialog.
                currentProgressDialog = null;
                progressDialog.Close();

                // Errors and warnings each get their own message box, errors first.
                if (errorLines.Any())
                {
                    AutodeskMessagebox.Show(CommonResources.Application_Title_RAS_Short, RoomAndAreaSyncResources.Error_SyncFailed_Title, string.Format(RoomAndAreaSyncResources.Error_SyncFailed_Description, string.Join("\\n", errorLines)));
                }

                if (warningLines.Any())
                {
                    AutodeskMessagebox.Show(CommonResources.Application_Title_RAS_Short, RoomAndAreaSyncResources.Warning_SyncIncomplete_Title, string.Format(RoomAndAreaSyncResources.Warning_SyncIncomplete_Description, string.Join("\\n", warningLines)));
                }
            }
            catch (Exception ex)
            {
                currentProgressDialog = null;
                // A failure while closing the dialog is swallowed so the error message below is
                // still shown.
                try
                {
                    progressDialog.Close();
                }
                catch { }

                AutodeskMessagebox.Show(CommonResources.Application_Title_RAS_Short, RoomAndAreaSyncResources.Error_SyncDataFailed_Title, string.Format(RoomAndAreaSyncResources.Error_SyncDataFailed_Description, ex.Message));
            }
        }

        public string GetName()
        {
            return RoomAndAreaSyncResources.TransactionName_SyncRoomAndAreaSync;
        }
    }
}
