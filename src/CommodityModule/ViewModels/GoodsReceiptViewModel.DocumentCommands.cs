/*
 * Drives the goods receipt screen's document life cycle: Add builds a new receipt from the pending
 * release-order lines picked in a pop-up, Edit opens a loaded receipt's grid, and Save inserts or
 * updates it according to which of IsAddHeader and IsEditHeader is set. Cancel and Search clear or
 * restore those modes, and Delete removes the loaded receipt through the commodity agent and
 * rereads the open tokens. Accept and release post work-flow activity rows for the signed-in user.
 * CheckValidate gathers every missing header or unloading field into one message, and
 * FilterCommodity narrows the unloading editor's commodities to the receipt's lines while an
 * unloading is added.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Services.Client;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Common;
using Common.SmartePDSService;
using GalaSoft.MvvmLight.Command;

namespace CommodityModule.ViewModels
{
    /// <summary>
    /// The members GoodsReceiptViewModel's pieces call and none of them holds: the document commands the view model
    /// creates (add, edit, save, cancel, delete, search, accept, change status), its checks, the commodity filter of
    /// the unloading editor, the look-ups its constructor starts, and the commands' backing fields.
    /// </summary>
    public partial class GoodsReceiptViewModel
    {
        #region Command backing fields
        private ICommand _cmdSubmitDoc;
        private RelayCommand<RoutedEventArgs> _cmdGDLoadGoodReceiptSearchView;
        private ICommand _cmdClosePopUp;
        private RelayCommand<RoutedEventArgs> _cmdGDLoadSearchPendingReleaseOrder;
        private ICommand _cmdMouseDoubleClick;
        #endregion

        #region Look-ups
        /// <summary>
        /// The godown and vendor look-ups each replace the shared DSClient with the agent's client
        /// before storing their query; the as cast leaves DSQueryGodown null when the agent returns
        /// anything other than a DataServiceQuery.
        /// </summary>
        private void GodownGetAll()
        {
            DSClient = Agent.GetDataServiceClient();
            DSQueryGodown = Agent.DSGodownGetAll() as DataServiceQuery;
        }

        /// <summary>
        /// The vendor query comes from FPSAgent while the client still comes from Agent; a result
        /// that is not a DataServiceQuery leaves DSQueryVendor null.
        /// </summary>
        private void GetVendorRegistrationRecord()
        {
            DSClient = Agent.GetDataServiceClient();
            DSQueryVendor = FPSAgent.VendorRegistrationViewGetApprovedRecord() as DataServiceQuery;
        }

        /// <summary>
        /// Unlike the two look-ups above, the categories come back through the
        /// CommodityCategoryGetAllCompleted callback, so this method itself sets nothing.
        /// </summary>
        private void CategoryGetAll()
        {
            Agent.CommodityCategoryGetAll(CommodityCategoryGetAllCompleted);
        }
        #endregion

        #region Document commands
        /// <summary>A new receipt: the vendor's pending release-order lines chosen in the pop-up become its lines.</summary>
        private void oncmdAdd(object obj)
        {
            try
            {
                // Without add rights nothing further runs here and the receipt on screen stays as
                // it is.
                if (IsRightsForAdd())
                {
                    // The screen is cleared and add mode entered before the pop-up opens, so
                    // whatever the pop-up returns, the previous receipt is gone.
                    ClearAll();
                    DisableControls();
                    IsAddHeader = true;
                    blnSearchCategorywise = false;
                    // The pop-up returns once the user has chosen; closing it leaves add mode (cmdClosePopUp).
                    ShowSearchWindowPendingReleaseOrder(true);
                    // Checked again because the pop-up can end add mode; only a completed choice
                    // copies godown, vendor and the up-to date into the header, where the up-to
                    // date becomes the receipt's application date.
                    if (IsAddHeader)
                    {
                        rowGoodsReceipt.GodownId = objcwPendingReleaseOrderForGoodsReceiptSearchView.intGodownId;
                        rowGoodsReceipt.VendorId = objcwPendingReleaseOrderForGoodsReceiptSearchView.intVendorId;
                        rowGoodsReceipt.ApplicationDate = objcwPendingReleaseOrderForGoodsReceiptSearchView.dtUpToDate;
                        AddTimeCalculation(objcwPendingReleaseOrderForGoodsReceiptSearchView.listPendingReleaseOrderView);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is reported with the assembly, class and method names and its
                // message and is not rethrown, so the command simply ends; the other handlers
                // below follow the same pattern.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>Editing a loaded receipt: its lines' received quantities become editable in the grid.</summary>
        private void oncmdEdit(object obj)
        {
            try
            {
                // Both conditions must hold; with no receipt loaded (id 0) the rights check is not
                // reached and nothing happens.
                if (intPKGoodsReceiptId > 0 && IsRightsForEdit())
                {
                    DisableControls();
                    // IsEditHeader is the flag oncmdSave and oncmdCancel test to choose the update
                    // and restore paths.
                    IsEditHeader = true;
                    AllowGridEdit = true;
                    objucButtonControl.EnableDisableActions("edit");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        private void oncmdSave(object obj)
        {
            try
            {
                // Save needs a mode and a valid header; only the header checks run, and
                // CheckValidate shows the missing fields itself, so a failed check just returns.
                if ((IsAddHeader || IsEditHeader) && CheckValidate(true, false))
                {
                    // Add mode wins if both flags are set: the receipt is then inserted, otherwise
                    // the loaded one is updated.
                    if (IsAddHeader)
                        InsertHeader();
                    else
                        EditHeader();
                }
            }
            catch (Exception ex)
            {
                // The busy flag is cleared so a failure during insert or update does not leave the
                // screen marked busy.
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        private void oncmdCancel(object obj)
        {
            try
            {
                // A new, unsaved receipt is dropped by clearing; with neither mode set, Cancel
                // does nothing.
                if (IsAddHeader)
                {
                    ClearAll();
                    DisableControls();
                    objucButtonControl.EnableDisableActions("addcancel");
                }
                else if (IsEditHeader)
                {
                    DisableControls();
                    objucButtonControl.EnableDisableActions("editcancel");
                    // The receipt and its lines go back to the copies kept when it was loaded.
                    GeneralColl<dbmlGoodsReceipt>.CopyObject(rowGlobalGoodsReceipt, rowGoodsReceipt);
                    GeneralColl<dbmlGoodsReceiptIndentWiseView>.CopyCollection(listGlobalGoodsReceiptIndentWiseView, listGoodsReceiptIndentWiseView);
                    // After an edit is cancelled the unloading-detail section is enabled again,
                    // with only the first of its five button flags on.
                    IsEnabledGoodsIssueUnLoadingDetail = true;
                    EnableDisableUnLoadingDetailButtonControl(true, false, false, false, false);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>Deletes the loaded receipt, at whichever step the bar enables Delete, as the other document screens do.</summary>
        private void oncmdDelete(object obj)
        {
            try
            {
                // A receipt whose unloading is being added or edited cannot be deleted; the user
                // is told and nothing else runs.
                if (IsAddUnLoadingDetail || IsEditUnLoadingDetail)
                {
                    commonStatic.MessageBoxInformation("Document is in Unloading mode.");
                    return;
                }
                // Id 0 means no receipt is loaded, so Delete is ignored without a message.
                if (intPKGoodsReceiptId != 0)
                {
                    if (commonStatic.MessageBoxConfirmation("Do you want to Delete.") == MessageBoxResult.Yes)
                    {
                        // The delete call returns its status directly, so the busy flag wraps it
                        // and is cleared before the result is read; if it throws, the handler
                        // below clears it.
                        isBusy = true;
                        returndbmlStatus objreturndbmlStatus = AgentCommodity.GoodsReceiptDelete(intPKGoodsReceiptId);
                        isBusy = false;
                        // Status id 1 is success; any other id shows the service's own Status text
                        // as an error and leaves the receipt loaded.
                        if (objreturndbmlStatus.objdbmlStatus.StatusId == 1)
                        {
                            objucButtonControl.EnableDisableActions("delete");
                            ClearAll();
                            DisableControls();
                            // With the id reset, a later Edit or Delete does nothing until another
                            // receipt is loaded.
                            intPKGoodsReceiptId = 0;
                            AgentCommodity.GetDataServiceClient(); // a new context: the old one keeps the tokens as it first read them
                            GoodsIssueGetOpenToken();
                            commonStatic.MessageBoxInformation("Delete Successfully!");
                        }
                        else
                        {
                            commonStatic.MessageBoxError(objreturndbmlStatus.objdbmlStatus.Status);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>Reads the open tokens and opens the search pop-up; a double click there loads the receipt.</summary>
        private void oncmdSearch(object obj)
        {
            try
            {
                // Both modes are left before searching, so Save does nothing until Add or Edit is
                // chosen again; unsaved changes are not restored here.
                IsAddHeader = false;
                IsEditHeader = false;
                DisableControls();
                GoodsIssueGetOpenToken();
                ShowSearchWindow(true);
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region Work flow commands
        /// <summary>Accepts a pending document for the signed-in user, or releases the user's open document to the next step.</summary>
        private void oncmdAccept(object obj)
        {
            try
            {
                // Collects the rows sent to the service: one edited row for accept, or a release
                // row plus a new pending row for release.
                ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityViewInsert = new ObservableCollection<dbmlWorkFlowActivityView>();
                if (objdbmlWorkFlowActivityView != null)
                {
                    // Both rows are filled from the first activity row: one becomes the accept or
                    // release row, the other the new pending row, which only release uses.
                    dbmlWorkFlowActivityView rowdbmlWorkFlowActivityView = new dbmlWorkFlowActivityView();
                    dbmlWorkFlowActivityView rowdbmlWorkFlowActivityViewPending = new dbmlWorkFlowActivityView();
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), rowdbmlWorkFlowActivityView);
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), rowdbmlWorkFlowActivityViewPending);

                    // Accept applies to a pending or revert-pending row that no user holds (UserId
                    // 0); a release below creates exactly such a row, so a released document can
                    // be accepted again through this branch.
                    if ((objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetPendingStatus()
                        || objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetRevertPendingStatus())
                        && objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Accept?") == MessageBoxResult.Yes)
                        {
                            // The operation name is stored before the asynchronous call is made.
                            strSubmitOperation = "accept";
                            // Accept edits the existing row, keeping its id, and turns it open and
                            // active under the signed-in user and office.
                            rowdbmlWorkFlowActivityView.OfficeId = SecurityInfoClient.OfficeId;
                            rowdbmlWorkFlowActivityView.ActivityPropId = CommonHardCodeFunctions.GetAcceptActivityId();
                            rowdbmlWorkFlowActivityView.StatusPropertyId = CommonHardCodeFunctions.GetOpenStatus();
                            rowdbmlWorkFlowActivityView.Active = true;
                            rowdbmlWorkFlowActivityView.UserId = SecurityInfoClient.UserId;
                            objdbmlWorkFlowActivityViewInsert.Add(rowdbmlWorkFlowActivityView);
                            AgentCommon.WorkFlowActivityEdit(objdbmlWorkFlowActivityViewInsert, WorkFlowActivityEditCompleted);
                        }
                    }
                    else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus()
                        && objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Release?") == MessageBoxResult.Yes)
                        {
                            strSubmitOperation = "release";
                            // Both rows go to WorkFlowActivityInsert as new records, so their
                            // activity and audit ids are reset to 0.
                            rowdbmlWorkFlowActivityView.WorkFlowActivityId = 0;
                            rowdbmlWorkFlowActivityView.AuditId = 0;
                            rowdbmlWorkFlowActivityView.OfficeId = SecurityInfoClient.OfficeId;
                            rowdbmlWorkFlowActivityView.ActivityPropId = CommonHardCodeFunctions.GetReleaseActivityId();
                            rowdbmlWorkFlowActivityView.StatusPropertyId = CommonHardCodeFunctions.GetReleaseStatus();
                            // Example: user 12 releases an open row of theirs; an inactive release
                            // row under user 12 and an active pending row with UserId 0 are
                            // inserted, and the pending one then matches the accept branch for any
                            // user.
                            rowdbmlWorkFlowActivityView.Active = false;
                            rowdbmlWorkFlowActivityView.UserId = SecurityInfoClient.UserId;

                            rowdbmlWorkFlowActivityViewPending.WorkFlowActivityId = 0;
                            rowdbmlWorkFlowActivityViewPending.AuditId = 0;
                            rowdbmlWorkFlowActivityViewPending.OfficeId = SecurityInfoClient.OfficeId;
                            rowdbmlWorkFlowActivityViewPending.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                            rowdbmlWorkFlowActivityViewPending.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                            rowdbmlWorkFlowActivityViewPending.Active = true;
                            rowdbmlWorkFlowActivityViewPending.UserId = 0;

                            objdbmlWorkFlowActivityViewInsert.Add(rowdbmlWorkFlowActivityView);
                            objdbmlWorkFlowActivityViewInsert.Add(rowdbmlWorkFlowActivityViewPending);
                            AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityViewInsert, WorkFlowActivityInsertCompleted);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        private void oncmdChangeStatus(object obj)
        {
            try
            {
                // The hold status list is reloaded and the previous action and remark cleared, so
                // the window opens with nothing chosen.
                lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListHold();
                HoldActionId = null;
                HoldRemark = null;
                ShowChangeStatusWindow(true);
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region Checks
        /// <summary>The receipt's required fields (header) and the unloading's (child); the missing ones are shown together.</summary>
        private bool CheckValidate(bool blnSaveHeader, bool blnSaveChild)
        {
            // Each failed check appends one line, so all missing fields appear together in one
            // box.
            string strValidationMessage = string.Empty;

            if (blnSaveHeader)
            {
                // A null header row fails all three header field checks at once.
                if (rowGoodsReceipt == null || rowGoodsReceipt.GodownId == 0)
                    strValidationMessage += "Goods Receipt Header -> Please select Godown.\n";
                if (rowGoodsReceipt == null || rowGoodsReceipt.VendorId == 0)
                    strValidationMessage += "Goods Receipt Header -> Please select Vendor.\n";
                if (rowGoodsReceipt == null || commonStatic.IsDateNull(rowGoodsReceipt.ApplicationDate))
                    strValidationMessage += "Goods Receipt Header -> Please enter Date.\n";
                // At least one release-order line is required; a null list counts as empty.
                if (listGoodsReceiptIndentWiseView == null || listGoodsReceiptIndentWiseView.Count == 0)
                    strValidationMessage += "Goods Receipt Header -> Please select Release Order.\n";
            }

            if (blnSaveChild)
            {
                if (rowGoodsReceiptUnloading == null || rowGoodsReceiptUnloading.CommodityId == 0)
                    strValidationMessage += "Goods Receipt Unloading Detail -> Please select commodity.\n";
                if (rowGoodsReceiptUnloading == null || rowGoodsReceiptUnloading.FirstWeight == 0)
                    strValidationMessage += "Goods Receipt Unloading Detail -> Please enter first weight.\n";
                // The net weight is checked only when a row exists and a second weight was
                // entered, so with no second weight only the second-weight line appears.
                if (rowGoodsReceiptUnloading == null || rowGoodsReceiptUnloading.SecondWeight == 0)
                    strValidationMessage += "Goods Receipt Unloading Detail -> Please enter second weight.\n";
                else if (rowGoodsReceiptUnloading.NetWeight <= 0)
                    strValidationMessage += "Goods Receipt Unloading Detail -> Net weight must be greater than zero.\n";
            }

            // Any message makes the check fail; an empty message means every requested check
            // passed, which is also the result when both flags are false.
            if (strValidationMessage.Length > 0)
            {
                commonStatic.MessageBoxInformation(strValidationMessage);
                return false;
            }
            return true;
        }

        /// <summary>At the create step a receipt is submitted only once goods have been unloaded against it.</summary>
        private bool CheckValidateSubmitDoc()
        {
            bool blnValidate = true;
            try
            {
                // The work-flow type is the PropertyId of the work flow matching the first
                // activity row's WorkFlowId; no match or a null PropertyId throws and is caught
                // below, which blocks the submit.
                intWFTypeId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;
                // Only the create work-flow type requires at least one unloading row.
                if (intWFTypeId == CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                {
                    if (listGoodsReceiptUnloading == null || listGoodsReceiptUnloading.Count == 0)
                    {
                        blnValidate = false;
                        commonStatic.MessageBoxInformation("Goods Receipt -> Please enter Unloading Detail.");
                    }
                }
                else
                {
                    // For other work-flow types the add and edit modes are cleared, controls
                    // disabled, and the check passes.
                    IsAddHeader = false;
                    IsEditHeader = false;
                    DisableControls();
                }
            }
            catch (Exception ex)
            {
                // Any exception shows its message and returns false.
                blnValidate = false;
                commonStatic.MessageBoxInformation(ex.Message);
            }
            return blnValidate;
        }
        #endregion

        #region Commodity filter
        /// <summary>While an unloading is added, only the commodities of the receipt's lines are offered; else all.</summary>
        private void FilterCommodity()
        {
            try
            {
                // Narrowing needs both add-unloading mode and a line list; otherwise the full list
                // is copied.
                if (IsAddUnLoadingDetail && listGoodsReceiptIndentWiseView != null)
                {
                    var CommodityList = listGoodsReceiptIndentWiseView.Select(r => r.CommodityId);
                    // A commodity is kept if any line carries its id, so lines with commodity ids
                    // 5, 5 and 7 offer commodities 5 and 7, each at most once, in
                    // listCommodityAll's order.
                    listCommodity = new ObservableCollection<dbmlCommodity>(listCommodityAll.Where(r1 => CommodityList.Contains(r1.CommodityId)));
                }
                else
                {
                    listCommodity = new ObservableCollection<dbmlCommodity>();
                    GeneralColl<dbmlCommodity>.CopyCollection(listCommodityAll, listCommodity);
                }
            }
            catch (Exception ex)
            {
                // Clearing isBusy keeps a failed filter from leaving the screen marked busy.
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion
    }
}
