/*
 * Command handlers for the goods issue screen: cancelling a header add or edit, deleting, opening
 * the search popup, the workflow accept, release, change-status and submit actions, and editing,
 * saving or cancelling the category-wise distribution grid. The handlers share mode flags
 * (IsAddHeader, IsEditHeader, IsAddLoadingDetail, IsEditLoadingDetail, IsEditCategoryWise), and
 * each handler checks them before acting. The listGlobal... collections and rowGlobalGoodsIssue
 * hold snapshots that the cancel handlers copy back over the working data. The current workflow
 * step is found by matching the first activity row's WorkFlowId in objdbmlWorkFlow, and its
 * PropertyId decides which actions apply. Submitting first runs CheckValidateSubmitDoc, then picks
 * a status list and opens the submit window; every handler reports exceptions through
 * ExceptionHandleClass instead of letting them propagate.
 */
using System;
using System.ComponentModel;
using Common;
using Microsoft.Practices.Prism.Regions;
using GalaSoft.MvvmLight.Messaging;
using Common.CustomControls;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Linq;
using Common.SmartePDSService;
using Common.ServiceAgent.CommodityWCFAgent;
using Common.ServiceAgent.CommonWCFAgent;
using System.Reflection;
using Microsoft.Practices.Prism.ViewModel;
using System.Windows;
using Microsoft.Practices.Prism;

namespace CommodityModule.ViewModels
{
    public partial class GoodsIssueViewModel : VMbase, IConfirmNavigationRequest
    {
        #region Command Property
        /// <summary>
        /// Exposed for binding; these command properties return their backing fields, and the
        /// private setters leave only this class able to replace them.
        /// </summary>
        public ICommand cmdEditCategoryWise
        {
            get { return _cmdEditCategoryWise; }
            private set { _cmdEditCategoryWise = value; }
        }

        public ICommand cmdSaveCategoryWise
        {
            get { return _cmdSaveCategoryWise; }
            private set { _cmdSaveCategoryWise = value; }
        }

        public ICommand cmdCancelCategoryWise
        {
            get { return _cmdCancelCategoryWise; }
            private set { _cmdCancelCategoryWise = value; }
        }
        #endregion

        #region Command Methods


        /// <summary>
        /// Two separate checks rather than an else: the add branch resets IsEditHeader to false, so
        /// at most one branch runs in a single call.
        /// </summary>
        private void oncmdCancel(object obj)
        {
            try
            {
                if(IsAddHeader)
                {
                    ClearAll();
                    IsAddHeader = false; IsEditHeader = false;
                    IsEnabledCOMPort = false; IsEnabledSecondWeight = false; IsEnabledFirstWeight = false;
                    DisableControls();
                    // The "addcancel" and "editcancel" action strings tell the shared button
                    // control which state to restore.
                    objucButtonControl.EnableDisableActions("addcancel");
                    // After a cancelled add there is no saved document, so all category-wise and
                    // loading-detail buttons are switched off; the edit cancel below turns the
                    // first of each back on.
                    EnableDisableCategoryWiseButtonControl(false, false, false);
                    EnableDisableLoadingDetailButtonControl(false,false,false,false);
                }

                if (IsEditHeader)
                {
                    IsAddHeader = false; IsEditHeader = false;
                    IsEnabledCOMPort = false; IsEnabledSecondWeight = false; IsEnabledFirstWeight = false;
                    DisableControls();
                    objucButtonControl.EnableDisableActions("editcancel");

                    // Copies run from the Global snapshots into the working row and lists, so
                    // anything changed during the edit is overwritten; this relies on the
                    // snapshots holding the state from before editing began.
                    GeneralColl<dbmlGoodsIssue>.CopyObject(rowGlobalGoodsIssue, rowGoodsIssue);
                    GeneralColl<dbmlGoodsIssueLoadingSummary>.CopyCollection(listGlobalGoodsIssueLoadingSummary, listGoodsIssueLoadingSummary);
                    GeneralColl<dbmlGoodsIssueLoadingDetail>.CopyCollection(listGlobalGoodsIssueLoadingDetail, listGoodsIssueLoadingDetail);
                    GeneralColl<dbmlGoodsIssueCommodityCategoryWise>.CopyCollection(listGlobalGoodsIssueCommodityCategoryWise, listGoodsIssueCommodityCategoryWise);

                    // Same button pattern as the category-wise cancel: the first button on, save
                    // and cancel off.
                    EnableDisableCategoryWiseButtonControl(true, false, false);
                    EnableDisableLoadingDetailButtonControl(true, false, false, false);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Deletion is refused with a message while a loading detail is being added or edited, and
        /// is only attempted at a create-type workflow step for a loaded goods issue with a nonzero
        /// key, after the user confirms.
        /// </summary>
        private void oncmdDelete(object obj)
        {
            try
            {
                if (IsAddLoadingDetail || IsEditLoadingDetail)
                {
                    commonStatic.MessageBoxInformation("Document is in loading mode.");
                    return;
                }

                // Looks up the workflow definition for the first activity row's WorkFlowId and
                // stores its PropertyId (the workflow type) in the shared intWFTypeId field, which
                // CheckValidateSubmitDoc also writes; an empty activity list or no matching
                // workflow ends in the catch block.
                intWFTypeId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;

                // At any other workflow type the method does nothing and shows no message.
                if (intWFTypeId == CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                {
                    // A zero intPkGoodsIssueId is treated as nothing to delete, and no message is
                    // shown.
                    if (rowGoodsIssue != null && intPkGoodsIssueId != 0)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do you want to Delete.") == System.Windows.MessageBoxResult.Yes)
                        {
                            isBusy = true;
                            // Unlike the workflow calls below, which pass a completion callback,
                            // GoodsIssueDelete is called directly and its result is read at once.
                            returndbmlStatus objreturndbmlStatus = AgentCommodity.GoodsIssueDelete(intPkGoodsIssueId);

                            // StatusId 1 is taken as success; any other value shows the Status
                            // text returned by the service.
                            if (objreturndbmlStatus.objdbmlStatus.StatusId == 1)
                            {
                                isBusy = false;
                                objucButtonControl.EnableDisableActions("delete");
                                ClearAll();
                                commonStatic.MessageBoxInformation("Delete Successfully!");
                            }
                            else
                            {
                                isBusy = false;
                                commonStatic.MessageBoxError(objreturndbmlStatus.objdbmlStatus.Status);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // isBusy is cleared here too, so a service call that throws does not leave the
                // busy indicator on.
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Leaves header edit mode, loads the open and closed token lists, asks the view to show
        /// the token search tab, switches the popup to FPS search and shows it.
        /// </summary>
        private void oncmdSearch(object obj)
        {


            try
            {
                IsAddHeader = false; IsEditHeader = false;
                DisableControls();

                txtTitleSearch = "Goods Issue";

                GoodsIssueGetOpenToken();
                GoodsIssueGetClosedToken();

                IsVisibilitybtnClosePopUp = Visibility.Visible;

                // With MVVM Light, the string is the message and "GoodsIssueViewModel" is the
                // token, so only recipients registered for that token receive it.
                Messenger.Default.Send<string>("dxTabOpenTokenSearch", "GoodsIssueViewModel");
                IsSearchByFPSNo = true;

                // The FPS panel is shown while the MDM and ICDS panels are collapsed, matching
                // IsSearchByFPSNo being true.
                stkPanelFPS = Visibility.Visible;
                stkPanelMDM = Visibility.Collapsed;
                stkPanelICDS = Visibility.Collapsed;

                // Assigning null first makes the later assignment of today's date a real change
                // even when the property already held today's date.
                SearchByDocumentMonth = null;
                SearchByDocumentMonth = DateTime.Now.Date;

                ShowPopUpWindow(true);
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region WorkFlow Command Methods

        /// <summary>
        /// Toggles a user's claim on the current activity. Pending or revert-pending rows with no
        /// user (UserId 0) are accepted by the current user through WorkFlowActivityEdit. Open rows
        /// held by the current user are released through WorkFlowActivityInsert, which adds a
        /// release row and a new unassigned pending row. Any other state does nothing.
        /// </summary>
        private void oncmdAccept(object obj)
        {
            try
            {
                ObservableCollection<Common.SmartePDSService.dbmlWorkFlowActivityView> objdbmlWorkFlowActivityViewInsert = new ObservableCollection<Common.SmartePDSService.dbmlWorkFlowActivityView>();
                if (objdbmlWorkFlowActivityView != null)
                {
                    Common.SmartePDSService.dbmlWorkFlowActivityView rowdbmlWorkFlowActivityView = new Common.SmartePDSService.dbmlWorkFlowActivityView();
                    Common.SmartePDSService.dbmlWorkFlowActivityView rowdbmlWorkFlowActivityViewPending = new Common.SmartePDSService.dbmlWorkFlowActivityView();
                    // Both working rows start from the values of the first activity row, through
                    // GeneralColl.CopyObject; only the copies are changed below.
                    GeneralColl<Common.SmartePDSService.dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), rowdbmlWorkFlowActivityView);
                    GeneralColl<Common.SmartePDSService.dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), rowdbmlWorkFlowActivityViewPending);

                    if ((objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetPendingStatus()
                        || objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetRevertPendingStatus())
                        && objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Accept?") == System.Windows.MessageBoxResult.Yes)
                        {
                            // strSubmitOperation records which operation is being started before
                            // the service call, whose completion callback is passed along with it.
                            strSubmitOperation = "accept";
                            rowdbmlWorkFlowActivityView.OfficeId = Common.SecurityInfoClient.OfficeId;
                            rowdbmlWorkFlowActivityView.ActivityPropId = CommonHardCodeFunctions.GetAcceptActivityId();
                            rowdbmlWorkFlowActivityView.StatusPropertyId = CommonHardCodeFunctions.GetOpenStatus();
                            // Accepting marks the activity open and active and assigns it to the
                            // signed-in user and office.
                            rowdbmlWorkFlowActivityView.Active = true; rowdbmlWorkFlowActivityView.UserId = Common.SecurityInfoClient.UserId;
                            objdbmlWorkFlowActivityViewInsert.Add(rowdbmlWorkFlowActivityView);

                            AgentCommon.WorkFlowActivityEdit(objdbmlWorkFlowActivityViewInsert, WorkFlowActivityEditCompleted);
                        }
                    }
                    else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus()
                        && objdbmlWorkFlowActivityView.FirstOrDefault().UserId == Common.SecurityInfoClient.UserId)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Release?") == System.Windows.MessageBoxResult.Yes)
                        {
                            strSubmitOperation = "release";
                            // WorkFlowActivityId and AuditId are set to 0 on both rows because
                            // they are sent to an insert call rather than an edit.
                            rowdbmlWorkFlowActivityView.WorkFlowActivityId = 0;
                            rowdbmlWorkFlowActivityView.AuditId = 0;
                            rowdbmlWorkFlowActivityView.OfficeId = Common.SecurityInfoClient.OfficeId;
                            rowdbmlWorkFlowActivityView.ActivityPropId = CommonHardCodeFunctions.GetReleaseActivityId();
                            rowdbmlWorkFlowActivityView.StatusPropertyId = CommonHardCodeFunctions.GetReleaseStatus();
                            rowdbmlWorkFlowActivityView.Active = false; rowdbmlWorkFlowActivityView.UserId = Common.SecurityInfoClient.UserId;

                            // The pending row is built from the same source as the release row, so
                            // both carry the same WorkFlowId and other copied values.
                            rowdbmlWorkFlowActivityViewPending.WorkFlowActivityId = 0;
                            rowdbmlWorkFlowActivityViewPending.AuditId = 0;
                            rowdbmlWorkFlowActivityViewPending.OfficeId = Common.SecurityInfoClient.OfficeId;
                            rowdbmlWorkFlowActivityViewPending.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                            rowdbmlWorkFlowActivityViewPending.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                            // UserId 0 on the new pending row matches the unassigned test in the
                            // accept branch, so the activity can be accepted again after the
                            // release.
                            rowdbmlWorkFlowActivityViewPending.Active = true; rowdbmlWorkFlowActivityViewPending.UserId = 0;

                            objdbmlWorkFlowActivityViewInsert.Add(rowdbmlWorkFlowActivityView);
                            objdbmlWorkFlowActivityViewInsert.Add(rowdbmlWorkFlowActivityViewPending);

                            // The list goes to the service with the release row first and the
                            // pending row second.
                            AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityViewInsert, WorkFlowActivityInsertCompleted);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Loads the hold status list and clears any previous hold action and remark before showing
        /// the window, so earlier choices are not carried over.
        /// </summary>
        private void oncmdChangeStatus(object obj)
        {
            try
            {
                lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListHold();
                HoldActionId = null; HoldRemark = null;

                ShowChangeStatusWindow(true);
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Builds the submit dialog: it silently returns while a loading detail is in add or edit
        /// mode, runs CheckValidateSubmitDoc, picks the status list for the workflow type,
        /// preselects its first status and opens the window.
        /// </summary>
        private void oncmdSubmit(object obj)
        {
            int flag;
            try
            {
                if (objdbmlWorkFlowActivityView != null)
                {
                    // Unlike delete, this returns without any message.
                    if (IsAddLoadingDetail || IsEditLoadingDetail)
                    {
                        return;
                    }

                    // intWFSequence and flag come from the same workflow definition lookup used by
                    // delete and by CheckValidateSubmitDoc.
                    intWFSequence = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().Sequence.Value;

                    flag = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;

                    // Validation runs before the status list is chosen; when it fails the submit
                    // window is not opened.
                    if (!CheckValidateSubmitDoc()) { return; }

                    // Create type gets the create list, approve or final type gets the approve
                    // list, and any other type gets the general list.
                    if (flag == CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListCreate();
                    }
                    else if (flag == CommonHardCodeFunctions.GetApproveWorkTypeFlowId() || flag == CommonHardCodeFunctions.GetFinalWorkFlowTypeId())
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListApprove();
                    }
                    else 
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusList();
                    }

                    // WorkFlowId and Remark are cleared and ActionId defaults to the first status
                    // of the chosen list, so the dialog opens with a fresh selection.
                    WorkFlowId = null; Remark = null; ActionId = lstActivityStatus.FirstOrDefault().StatusId;
                    ShowSubmitWindow(true);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Only passes the "close" action to the shared button control.
        /// </summary>
        private void oncmdClose(object obj)
        {
            try
            {
                objucButtonControl.EnableDisableActions("close");
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #endregion

        #region Commodity Distribution - Category Wise Command Methods

        /// <summary>
        /// Ignored while the header or a loading detail is in add or edit mode, so category-wise
        /// editing never starts alongside another edit mode.
        /// </summary>
        private void oncmdEditCategoryWise(object obj)
        {
            try
            {
                if (IsAddHeader == true || IsEditHeader == true || IsAddLoadingDetail == true || IsEditLoadingDetail == true)
                {
                    return;
                }

                IsAddHeader = false; IsEditHeader = false;
                DisableControls();

                // IsEditCategoryWise and AllowEditingCategoryWise are set together here and
                // cleared together by oncmdCancelCategoryWise.
                IsEditCategoryWise = true;

                AllowEditingCategoryWise = true;

                // Turns the first category-wise button off and the other two on, the reverse of
                // the cancel pattern.
                EnableDisableCategoryWiseButtonControl(false, true, true);
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Saves only when every commodity in the loading summary has category-wise rows whose
        /// LoadingQuantity adds up exactly to the summary's LoadingQuantity. Example: summary 50
        /// for commodity 7 with category rows 20 and 30 gives 50 and passes; rows 20 and 25 give
        /// 45, so the message shows and nothing is saved. If any of the three lists is null or
        /// empty, nothing is saved and no message is shown.
        /// </summary>
        private void oncmdSaveCategoryWise(object obj)
        {
            try
            {
                decimal decLoadingQuantity = 0, decTotalCategoryWiseQuantity = 0;

                if (listGoodsIssueLoadingSummary != null && listGoodsIssueLoadingSummary.Count > 0
                    && listGoodsIssueLoadingDetail != null && listGoodsIssueLoadingDetail.Count > 0
                    && listGoodsIssueCommodityCategoryWise != null && listGoodsIssueCommodityCategoryWise.Count > 0)
                {
                    decimal decZZIndentQuantity = 0, decZZIssuedQuantity = 0;
                    foreach (var item in listGoodsIssueLoadingSummary)
                    {
                        decLoadingQuantity = item.LoadingQuantity;
                        // Category rows are matched to the summary row by CommodityId equal to the
                        // summary's CommodityDetailId.
                        decTotalCategoryWiseQuantity = listGoodsIssueCommodityCategoryWise.Where(itm => itm.CommodityId == item.CommodityDetailId).Sum(b => b.LoadingQuantity);
                        decZZIndentQuantity = listGoodsIssueCommodityCategoryWise.Where(itm => itm.CommodityId == item.CommodityDetailId).FirstOrDefault().ZZIndentQuantity;
                        decZZIssuedQuantity = listGoodsIssueCommodityCategoryWise.Where(itm => itm.CommodityId == item.CommodityDetailId).FirstOrDefault().ZZIssuedQuantity;

                        // The first mismatch stops the loop and the method, so later commodities
                        // are not checked.
                        if (decLoadingQuantity != decTotalCategoryWiseQuantity)
                        {
                            commonStatic.MessageBoxInformation("Loding quantity not match !");
                            return;
                        }
                    }
                    // Reached only after every summary commodity has matched.
                    InsertCategoryWise();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Ends category-wise editing and restores the grid's list from its Global snapshot,
        /// discarding unsaved category changes.
        /// </summary>
        private void oncmdCancelCategoryWise(object obj)
        {
            try
            {
                IsEditCategoryWise = false;
                AllowEditingCategoryWise = false;

                EnableDisableCategoryWiseButtonControl(true, false, false);
                EnableDisableLoadingDetailButtonControl(true, false, false, false);

                GeneralColl<dbmlGoodsIssueCommodityCategoryWise>.CopyCollection(listGlobalGoodsIssueCommodityCategoryWise, listGoodsIssueCommodityCategoryWise);
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #endregion

        #region Submit Document Methods
        /*validation*/
        private bool CheckValidateSubmitDoc()
        {
            // Starts as true and becomes false only when the category check finds mismatches or an
            // exception is caught. The check runs only at a create-type step for schemes other
            // than the MDM and ICDS ones; in every other case header edit mode is ended and true
            // is returned.
            bool blnValidate = true;
            string strResult = string.Empty;
            int intCommodityCount = 0;
            decimal decLoadingQuantity = 0, decCategoryQuantityTotal = 0;

            try
            {
                // Writes the shared intWFTypeId field with the same lookup that oncmdDelete uses.
                intWFTypeId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;

                // The MDM and ICDS scheme identifiers come from CommonHardCodeFunctions and are
                // converted to int before the comparison.
                if (intWFTypeId == CommonHardCodeFunctions.GetCreateWorkFlowTypeId()
                    &&
                    rowGoodsIssue.SchemeId != Convert.ToInt32(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsMDM())
                    &&
                    rowGoodsIssue.SchemeId != Convert.ToInt32(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsICDS()))
                {
                    if (listGoodsIssueLoadingSummary != null && listGoodsIssueLoadingSummary.Count > 0
                        && listGoodsIssueCommodityCategoryWise != null 
                        && listGoodsIssueCommodityCategoryWise.Count > 0)
                    {
                        intCommodityCount = 0;

                        foreach (var item in listGoodsIssueLoadingSummary)
                        {
                            // Both quantities pass through Convert.ToInt32, which rounds a decimal
                            // to the nearest whole number with ties to even, so 10.4 and 10
                            // compare as equal and 2.5 becomes 2.
                            decLoadingQuantity = Convert.ToInt32(listGoodsIssueLoadingSummary.Where(itm => itm.CommodityDetailId == item.CommodityDetailId).FirstOrDefault().LoadingQuantity);

                            // The commodity's category rows are added up, as the category-wise
                            // save does, since one commodity can have rows for several categories.
                            decCategoryQuantityTotal = Convert.ToInt32(listGoodsIssueCommodityCategoryWise.Where(itm => itm.CommodityId == item.CommodityDetailId).Sum(b => b.LoadingQuantity));

                            // Each commodity whose totals differ adds one to the count, so every
                            // commodity is checked instead of stopping at the first failure.
                            if (decCategoryQuantityTotal != decLoadingQuantity)
                            {
                                intCommodityCount = intCommodityCount + 1;
                            }
                        }

                        // Example: with three commodities of which one mismatches, the count is 1,
                        // so the category buttons are reset, the message is shown and false is
                        // returned.
                        if (intCommodityCount > 0)
                        {
                            EnableDisableCategoryWiseButtonControl(true, false, false);
                            strResult = strResult + "Indent marking is not ok.\n";
                            blnValidate = false;
                            commonStatic.MessageBoxInformation(strResult);
                        }

                        // The tab index is set whenever the lists were checked, whether validation
                        // passed or failed.
                        TabControlMainIndex = 1;
                    }
                }
                else
                {
                    // No quantity check on this path, so blnValidate stays true.
                    IsAddHeader = false; IsEditHeader = false;
                    DisableControls();
                }
            }
            catch (Exception ex)
            {
                // The method also returns false when an exception is caught; the exception message
                // is shown to the user.
                blnValidate = false;
                commonStatic.MessageBoxInformation(ex.Message);
            }

            return blnValidate;
        }

        #endregion

        #region Submit Document Command Property

        /// <summary>
        /// Command property for the submit dialog; the getter returns the backing field.
        /// </summary>
        public ICommand cmdSubmitDoc
        {
            get { return _cmdSubmitDoc; }
            private set { _cmdSubmitDoc = value; }
        }

        #endregion

        #region Submit Document Methods
        /// <summary>
        /// true shows the submit dialog and false hides it; oncmdSubmit calls it with true after
        /// preparing the status list and defaults.
        /// </summary>
        private void ShowSubmitWindow(bool blnShow)
        {
            try
            {
                if (blnShow == true)
                {
                    objucSubmitWindow.ShowHandlerDialog();
                }
                else
                {
                    objucSubmitWindow.HideHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion
    }
}
