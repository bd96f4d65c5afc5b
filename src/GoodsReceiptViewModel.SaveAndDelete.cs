/*
 * Saves goods receipt edits and deletes unloading lines for the goods receipt screen. Each save
 * path puts the current header row, a filtered set of indent-wise lines, unloading rows and a
 * workflow activity collection into a returndbmlGoodsReceipt bundle and sends it to
 * AgentCommodity.GoodsReceiptEdit. A status id of 1 counts as success, after which the receipt is
 * reloaded through GoodsReceiptGetByGoodsReceiptId with GoodsReceiptGetByGoodsReceiptIdCompleted.
 * The methods work on shared view-model state, so rowGoodsReceipt, rowGoodsReceiptUnloading,
 * listGoodsReceiptIndentWiseView, listGoodsReceiptROWiseDetail and objdbmlWorkFlowActivityView
 * must be filled before they are called. A delete removes the unloading on the server first and
 * then resaves the receipt with the remaining lines renumbered.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Common;
using Common.CustomControls;
using Common.ServiceAgent.CommodityWCFAgent;
using Common.SmartePDSService;
using Microsoft.Practices.Prism.Regions;

namespace CommodityModule.ViewModels
{
    public partial class GoodsReceiptViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Header

        /// <summary>
        /// Asks the user to confirm, then saves the header together with its indent-wise lines and
        /// no unloading rows. If the user answers No, nothing is saved: the unloading detail is
        /// re-enabled and the receipt is reloaded instead.
        /// </summary>
        private void EditHeader()
        {
            ObservableCollection<dbmlGoodsReceipt> rowHeader = new ObservableCollection<dbmlGoodsReceipt>();
            ObservableCollection<dbmlGoodsReceiptUnloading> listUnloading = new ObservableCollection<dbmlGoodsReceiptUnloading>();
            ObservableCollection<dbmlGoodsReceiptIndentWiseView> listIndentWise = new ObservableCollection<dbmlGoodsReceiptIndentWiseView>();
            dbmlGoodsReceipt GoodsReceipt = new dbmlGoodsReceipt();

            returndbmlGoodsReceipt objreturndbmlGoodsReceipt = new returndbmlGoodsReceipt();

            ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();

            if (commonStatic.MessageBoxConfirmation("Do you want to Save") == MessageBoxResult.Yes)
            {
                // GoodsReceipt is set to the view model's current header row, so the instance
                // created above is not used and the update stamps below go onto rowGoodsReceipt.
                GoodsReceipt = rowGoodsReceipt;

                GoodsReceipt.UpdateId = SecurityInfoClient.UserId;
                GoodsReceipt.UpdateDate = DateTime.Now;

                if (listGoodsReceiptIndentWiseView != null && listGoodsReceiptIndentWiseView.Count > 0)
                {
                    // Existing lines are sent only when they have both a positive received
                    // quantity and a saved detail id.
                    List<dbmlGoodsReceiptIndentWiseView> objList = listGoodsReceiptIndentWiseView.Where(item1 => item1.ReceivedQuantity > 0 &&
                        item1.GoodsReceiptDetailId > 0)
                        .ToList();

                    foreach (dbmlGoodsReceiptIndentWiseView item in objList)
                    {
                        dbmlGoodsReceiptIndentWiseView objIndentWiseView = item;
                        objIndentWiseView.GoodsReceiptId = rowGoodsReceipt.GoodsReceiptId;
                        listIndentWise.Add(objIndentWiseView);
                    }

                    // Lines with zero quantity and no detail id are sent as well. A line where
                    // only one of the two is positive is in neither list and is left out. For
                    // example, quantity 5 with detail id 0 is dropped.
                    List<dbmlGoodsReceiptIndentWiseView> objListNew = listGoodsReceiptIndentWiseView.Where(item1 => item1.ReceivedQuantity == 0 &&
                    item1.GoodsReceiptDetailId == 0)
                    .ToList();

                    foreach (dbmlGoodsReceiptIndentWiseView item in objListNew)
                    {
                        dbmlGoodsReceiptIndentWiseView objIndentWiseView = item;
                        objIndentWiseView.GoodsReceiptId = rowGoodsReceipt.GoodsReceiptId;
                        listIndentWise.Add(objIndentWiseView);
                    }
                }


                // The view model's own workflow collection is reused, and it must hold at least
                // one entry. The first entry gets WorkFlowActivityId and AuditId cleared to 0 and
                // is stamped with the current office, the current user and the edit activity
                // property id.
                objdbmlWorkFlowActivityView = this.objdbmlWorkFlowActivityView;
                objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowActivityId = 0;
                objdbmlWorkFlowActivityView.FirstOrDefault().AuditId = 0;
                objdbmlWorkFlowActivityView.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                objdbmlWorkFlowActivityView.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetEditActivityId();
                objdbmlWorkFlowActivityView.FirstOrDefault().Active = true;
                objdbmlWorkFlowActivityView.FirstOrDefault().UserId = SecurityInfoClient.UserId;

                rowHeader.Add(GoodsReceipt);
                objreturndbmlGoodsReceipt.objdbmlGoodsReceipt = rowHeader;
                objreturndbmlGoodsReceipt.objdbmlGoodsReceiptIndentWiseView = listIndentWise;
                // listUnloading is still empty at this point, so a header save carries no
                // unloading rows.
                objreturndbmlGoodsReceipt.objdbmlGoodsReceiptUnloading = listUnloading;
                objreturndbmlGoodsReceipt.objdbmlWorkFlowActivityView = objdbmlWorkFlowActivityView;

                // On failure the busy flag is cleared at once. On success it stays set while the
                // reload is requested.
                isBusy = true;
                returndbmlGoodsReceipt objret = AgentCommodity.GoodsReceiptEdit(objreturndbmlGoodsReceipt);
                if (objret.objdbmlStatus.StatusId == 1)
                {
                    // The button bar is switched to its post-save state before the receipt is
                    // fetched again by intPKGoodsReceiptId, so the screen shows what the service
                    // stored.
                    objucButtonControl.EnableDisableActions("save");
                    AgentCommodity.GoodsReceiptGetByGoodsReceiptId(intPKGoodsReceiptId, GoodsReceiptGetByGoodsReceiptIdCompleted);
                    commonStatic.MessageBoxInformation("Data Saved Successfully!");
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(objret.objdbmlStatus.Status);
                    return;
                }
            }
            else
            {
                // Declining the save turns category-wise search back on, enables the unloading
                // detail again and reloads the receipt from the service.
                blnSearchCategorywise = true;
                this.IsEnabledGoodsIssueUnLoadingDetail = true;
                AgentCommodity.GoodsReceiptGetByGoodsReceiptId(intPKGoodsReceiptId, GoodsReceiptGetByGoodsReceiptIdCompleted);
                return;
            }
        }
        #endregion

        #region UnLoading Detail

        /// <summary>
        /// Saves the header, the indent-wise lines, the single unloading row being edited and that
        /// unloading's RO-wise lots in one GoodsReceiptEdit call. This path has no confirmation
        /// prompt.
        /// </summary>
        private void EditUnLoadingDetail()
        {
            ObservableCollection<dbmlGoodsReceipt> rowHeader = new ObservableCollection<dbmlGoodsReceipt>();
            ObservableCollection<dbmlGoodsReceiptUnloading> listUnloading = new ObservableCollection<dbmlGoodsReceiptUnloading>();
            ObservableCollection<dbmlGoodsReceiptIndentWiseView> listIndentWise = new ObservableCollection<dbmlGoodsReceiptIndentWiseView>();
            dbmlGoodsReceipt GoodsReceipt = new dbmlGoodsReceipt();

            returndbmlGoodsReceipt objreturndbmlGoodsReceipt = new returndbmlGoodsReceipt();

            ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();

            GoodsReceipt = rowGoodsReceipt;

            GoodsReceipt.UpdateId = SecurityInfoClient.UserId;
            GoodsReceipt.UpdateDate = DateTime.Now;

            if (listGoodsReceiptIndentWiseView != null && listGoodsReceiptIndentWiseView.Count > 0)
            {
                // This filter uses OR, unlike the AND filter in EditHeader. A line goes out if it
                // has a positive quantity or a saved detail id, and lines with both at zero are
                // left out. For example, quantity 0 with detail id 7 is sent.
                List<dbmlGoodsReceiptIndentWiseView> objList = listGoodsReceiptIndentWiseView.Where(item1 => item1.ReceivedQuantity > 0 ||
                    item1.GoodsReceiptDetailId > 0)
                    .ToList();

                foreach (dbmlGoodsReceiptIndentWiseView item in objList)
                {
                    item.GoodsReceiptId = rowGoodsReceipt.GoodsReceiptId;
                    listIndentWise.Add(item);
                }
            }

            int intMaxSerialNo = 0;

            // A row being added gets the next serial number, one past the highest positive SrNo.
            // For example, existing numbers 1, 2 and 4 give 5, and an empty or null list gives 1.
            // When a row is being edited rather than added, its SrNo is kept.
            if (IsAddUnLoadingDetail)
            {
                if (listGoodsReceiptUnloading != null && listGoodsReceiptUnloading.Count > 0)
                {
                    intMaxSerialNo = listGoodsReceiptUnloading.Where(a => a.SrNo > 0).Max(a => a.SrNo);
                    if (intMaxSerialNo > 0)
                    {
                        rowGoodsReceiptUnloading.SrNo = intMaxSerialNo + 1;
                    }
                }
                else
                {
                    rowGoodsReceiptUnloading.SrNo = 1;
                }
            }
            // The unloading row is linked to the header's GoodsReceiptId and stamped with the
            // current user and time before it is queued.
            rowGoodsReceiptUnloading.GoodsReceiptId = rowGoodsReceipt.GoodsReceiptId;
            rowGoodsReceiptUnloading.UpdateId = SecurityInfoClient.UserId;
            rowGoodsReceiptUnloading.UpdateDate = DateTime.Now;

            // Only the current unloading row is sent, not the whole listGoodsReceiptUnloading.
            listUnloading.Add(rowGoodsReceiptUnloading);
            
            objdbmlWorkFlowActivityView = this.objdbmlWorkFlowActivityView;
            objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowActivityId = 0;
            objdbmlWorkFlowActivityView.FirstOrDefault().AuditId = 0;
            objdbmlWorkFlowActivityView.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
            objdbmlWorkFlowActivityView.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetEditActivityId();
            objdbmlWorkFlowActivityView.FirstOrDefault().Active = true;
            objdbmlWorkFlowActivityView.FirstOrDefault().UserId = SecurityInfoClient.UserId;

            rowHeader.Add(GoodsReceipt);
            objreturndbmlGoodsReceipt.objdbmlGoodsReceipt = rowHeader;
            objreturndbmlGoodsReceipt.objdbmlGoodsReceiptIndentWiseView = listIndentWise;
            objreturndbmlGoodsReceipt.objdbmlGoodsReceiptUnloading = listUnloading;
            objreturndbmlGoodsReceipt.objdbmlWorkFlowActivityView = objdbmlWorkFlowActivityView;


            // How RO-wise lots are filled depends on the number of indent-wise lines. With exactly
            // one line, the unloading's whole NetWeight goes to that line's detail id. With
            // several lines, the lots that already exist are linked to the unloading instead. With
            // zero lines, no lots are touched.
            if (listGoodsReceiptIndentWiseView.Count == 1)
            {
                // An UnloadingId of 0 means the unloading is not saved yet. The new lot keeps
                // UnloadingId 0, which still matches the filter at the end of this method, so it
                // is sent with this save.
                if (rowGoodsReceiptUnloading.UnloadingId == 0)
                {
                    dbmlGoodsReceiptROWiseDetail objResult = new dbmlGoodsReceiptROWiseDetail();
                    objResult.GoodsReceiptId = rowHeader[0].GoodsReceiptId;
                    objResult.ReceivedQuantity = rowGoodsReceiptUnloading.NetWeight;
                    objResult.GoodsReceiptDetailId = listGoodsReceiptIndentWiseView.FirstOrDefault().GoodsReceiptDetailId;
                    listGoodsReceiptROWiseDetail.Add(objResult);
                }
                else
                {
                    // For a saved unloading, a lot is created when none exist. Otherwise every lot
                    // with no unloading, or with this one, is claimed and its quantity is
                    // overwritten with NetWeight.
                    if (listGoodsReceiptROWiseDetail != null)
                    {
                        if (listGoodsReceiptROWiseDetail.Count == 0)
                        {
                            dbmlGoodsReceiptROWiseDetail objResult = new dbmlGoodsReceiptROWiseDetail();
                            objResult.GoodsReceiptId = rowHeader[0].GoodsReceiptId;
                            objResult.UnloadingId = rowGoodsReceiptUnloading.UnloadingId;
                            objResult.ReceivedQuantity = rowGoodsReceiptUnloading.NetWeight;
                            objResult.GoodsReceiptDetailId=listGoodsReceiptIndentWiseView.FirstOrDefault().GoodsReceiptDetailId; 
                            listGoodsReceiptROWiseDetail.Add(objResult);
                        }
                        else
                        {
                            foreach (dbmlGoodsReceiptROWiseDetail item in listGoodsReceiptROWiseDetail )
                            {
                                dbmlGoodsReceiptROWiseDetail objdbmlGoodsReceiptROWiseDetail = item;

                                if (objdbmlGoodsReceiptROWiseDetail.UnloadingId == 0 || objdbmlGoodsReceiptROWiseDetail.UnloadingId == rowGoodsReceiptUnloading.UnloadingId)
                                {
                                    objdbmlGoodsReceiptROWiseDetail.UnloadingId = rowGoodsReceiptUnloading.UnloadingId;
                                    objdbmlGoodsReceiptROWiseDetail.ReceivedQuantity = rowGoodsReceiptUnloading.NetWeight;
                                }
                            }
                        }
                    }
                }
            }
            else if (listGoodsReceiptIndentWiseView.Count > 1)
            {
                // With several indent-wise lines, unclaimed lots and this unloading's lots are
                // linked to it, but a quantity is filled only while it is still 0, so quantities
                // already entered are kept. For example, lots holding 0 and 300 with a NetWeight
                // of 1000 end up as 1000 and 300.
                foreach (dbmlGoodsReceiptROWiseDetail item in listGoodsReceiptROWiseDetail)
                {
                    dbmlGoodsReceiptROWiseDetail objdbmlGoodsReceiptROWiseDetail = item;

                    if (objdbmlGoodsReceiptROWiseDetail.UnloadingId == 0 || objdbmlGoodsReceiptROWiseDetail.UnloadingId == rowGoodsReceiptUnloading.UnloadingId)
                    {
                        objdbmlGoodsReceiptROWiseDetail.UnloadingId = rowGoodsReceiptUnloading.UnloadingId;
                        if (objdbmlGoodsReceiptROWiseDetail.ReceivedQuantity == 0)
                        {
                            objdbmlGoodsReceiptROWiseDetail.ReceivedQuantity = rowGoodsReceiptUnloading.NetWeight;
                        }
                    }
                }
            }
            // Only lots whose UnloadingId equals the current row's are sent, placed in a new
            // collection. Lots belonging to other unloadings stay in listGoodsReceiptROWiseDetail
            // but are not part of this save.
            objreturndbmlGoodsReceipt.listGoodsReceiptROWiseDetail = new ObservableCollection<dbmlGoodsReceiptROWiseDetail>
            (listGoodsReceiptROWiseDetail.Where(i => i.UnloadingId == rowGoodsReceiptUnloading.UnloadingId));

            // The busy flag is set before the save call. NetWeight is already net of the empty bags
            // (CalculateNetWeight), so the unloading and its lots are sent as they stand.
            isBusy = true;

            // Same success and failure handling as the header save: on status 1 the buttons are
            // updated, the receipt is reloaded and a message is shown; otherwise the busy flag is
            // cleared and the service's status text is displayed.
            returndbmlGoodsReceipt objret = AgentCommodity.GoodsReceiptEdit(objreturndbmlGoodsReceipt);
            if (objret.objdbmlStatus.StatusId == 1)
            {
                objucButtonControl.EnableDisableActions("save");
                AgentCommodity.GoodsReceiptGetByGoodsReceiptId(intPKGoodsReceiptId, GoodsReceiptGetByGoodsReceiptIdCompleted);
                commonStatic.MessageBoxInformation("Data Saved Successfully!");
            }
            else
            {
                isBusy = false;
                commonStatic.MessageBoxError(objret.objdbmlStatus.Status);
                return;
            }
        }

        /// <summary>
        /// Deletes the selected unloading line, but only while the receipt's workflow type is the
        /// create workflow type. It does nothing if any of the four collections checked below is
        /// null. After the server delete succeeds, the receipt is resaved with the remaining
        /// unloading lines.
        /// </summary>
        private void DeleteUnLoadingDetail()
        {
            ObservableCollection<dbmlGoodsReceipt> rowHeader = null;
            ObservableCollection<dbmlGoodsReceiptUnloading> listUnloading = null;
            ObservableCollection<dbmlGoodsReceiptIndentWiseView> listIndentWise = null;
            dbmlGoodsReceipt GoodsReceipt = null;

            returndbmlGoodsReceipt objreturndbmlGoodsReceipt = null;

            ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView = null;

            if (this.objdbmlWorkFlowActivityView != null
                && objdbmlWorkFlow != null
                && listGoodsReceiptUnloading != null
                && listGoodsReceiptIndentWiseView != null)
            {
                // The workflow type is read from the workflow whose WorkFlowId matches the first
                // activity's WorkFlowId, using that workflow's PropertyId value. It is stored in
                // the intWFTypeId field.
                intWFTypeId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;
                if (intWFTypeId == CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                {
                    // The selected unloading line is the one removed.
                    int intUnloadingId = rowGoodsReceiptUnloading.UnloadingId;
                    // The commodity of the selected row is kept in intCommodityId before the
                    // prompt. The No branch clears it again.
                    intCommodityId = rowGoodsReceiptUnloading.CommodityId;
                    if (commonStatic.MessageBoxConfirmation("Do you want to Delete.") == MessageBoxResult.Yes)
                    {
                        rowHeader = new ObservableCollection<dbmlGoodsReceipt>();
                        listUnloading = new ObservableCollection<dbmlGoodsReceiptUnloading>();
                        listIndentWise = new ObservableCollection<dbmlGoodsReceiptIndentWiseView>();
                        GoodsReceipt = new dbmlGoodsReceipt();

                        objreturndbmlGoodsReceipt = new returndbmlGoodsReceipt();

                        objdbmlWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();

                        // The server delete happens before any local change. If it fails, only the
                        // error is shown and the local lists stay as they were.
                        returndbmlStatus objret = AgentCommodity.GoodsReceiptUnLoadingDelete(intUnloadingId);

                        if (objret.objdbmlStatus.StatusId == 1)
                        {
                            commonStatic.MessageBoxInformation("Delete Successfully!");

                            // Matches are copied with ToList first so that
                            // listGoodsReceiptUnloading is not modified while a query over it is
                            // being enumerated. Every entry with the deleted id is removed.
                            List<dbmlGoodsReceiptUnloading> listRemove = listGoodsReceiptUnloading.Where(a => a.UnloadingId == intUnloadingId).ToList();
                            foreach (dbmlGoodsReceiptUnloading item in listRemove)
                            {
                                listGoodsReceiptUnloading.Remove(item);
                            }

                            // This runs before the indent-wise lines are gathered below, so the OR
                            // filter sees the list as this call leaves it.
                            SetGoodReceiptIndentWiseAfterDelete();

                            GoodsReceipt = rowGoodsReceipt;

                            GoodsReceipt.UpdateId = SecurityInfoClient.UserId;
                            GoodsReceipt.UpdateDate = DateTime.Now;

                            if (listGoodsReceiptIndentWiseView != null && listGoodsReceiptIndentWiseView.Count > 0)
                            {
                                List<dbmlGoodsReceiptIndentWiseView> objList = listGoodsReceiptIndentWiseView.Where(item1 => item1.ReceivedQuantity > 0 ||
                                    item1.GoodsReceiptDetailId > 0)
                                    .ToList();

                                foreach (dbmlGoodsReceiptIndentWiseView item in objList)
                                {
                                    item.GoodsReceiptId = rowGoodsReceipt.GoodsReceiptId;
                                    listIndentWise.Add(item);
                                }
                            }

                            // The remaining rows are renumbered 1..n in list order. For example,
                            // rows 1, 2 and 3 with row 2 deleted become 1 and 2.
                            int i = 1;
                            if (listGoodsReceiptUnloading != null && listGoodsReceiptUnloading.Count > 0)
                            {
                                foreach (dbmlGoodsReceiptUnloading item in listGoodsReceiptUnloading)
                                {
                                    item.SrNo = i++;
                                }
                            }

                            rowHeader.Add(GoodsReceipt);
                            objreturndbmlGoodsReceipt.objdbmlGoodsReceipt = rowHeader;
                            objreturndbmlGoodsReceipt.objdbmlGoodsReceiptIndentWiseView = listIndentWise;
                            // Unlike EditUnLoadingDetail, the whole remaining unloading list is
                            // sent so the new serial numbers are saved. The workflow collection
                            // sent is the new empty one, not the view model's.
                            objreturndbmlGoodsReceipt.objdbmlGoodsReceiptUnloading = listGoodsReceiptUnloading;
                            objreturndbmlGoodsReceipt.objdbmlWorkFlowActivityView = objdbmlWorkFlowActivityView;

                            // No success message follows this resave because the delete message
                            // has already been shown. On success only the reload is requested.
                            returndbmlGoodsReceipt ret = AgentCommodity.GoodsReceiptEdit(objreturndbmlGoodsReceipt);

                            if (ret.objdbmlStatus.StatusId == 1)
                            {
                                AgentCommodity.GoodsReceiptGetByGoodsReceiptId(intPKGoodsReceiptId, GoodsReceiptGetByGoodsReceiptIdCompleted);
                            }
                            else
                            {
                                isBusy = false;
                                commonStatic.MessageBoxError(ret.objdbmlStatus.Status);
                                return;
                            }
                        }
                        else
                        {
                            commonStatic.MessageBoxError(objret.objdbmlStatus.Status);
                        }
                    }
                    else
                    {
                        // Declining the delete resets the commodity filter, disables the inputs,
                        // starts a blank unloading row and re-enables the unloading detail with
                        // its button state reset.
                        intCommodityId = 0;
                        FilterCommodity();
                        DisableControls();
                        rowGoodsReceiptUnloading = new dbmlGoodsReceiptUnloading();
                        IsEnabledGoodsIssueUnLoadingDetail = true;
                        EnableDisableUnLoadingDetailButtonControl(true, false, false, false, false);
                    }
                }
            }
        }
        #endregion
    }
}
