/*
 * Toolbar command handlers and their helpers for the release order screen, split by business
 * process id and gated by element rights. Add and Edit set IsAddHeader or IsEditHeader and unlock
 * the form; Save and Cancel read those flags to choose insert, update, clear or restore. Cancel
 * restores from the global snapshot copies and the temp monthly list, so those must hold the last
 * loaded state before an edit begins. Accept and Submit both work from the first row of
 * objdbmlWorkFlowActivityView. Every action reports its new mode to objucButtonControl by name.
 */
using System;
using System.Linq;
using System.Windows.Input;
using System.IO.IsolatedStorage;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Windows.Controls;
using Common;
using Common.SmartePDSService;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;



namespace CommodityModule.ViewModels
{
    public partial class NewReleaseOrderViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        /// <summary>
        /// Shows only the monthly rows that belong to the first release order detail row. For
        /// example, if the global list holds rows for detail ids 5 and 7 and the first detail row
        /// is 5, only the id 5 rows are copied into the visible list. If either list is null or
        /// empty, the visible list and the grid focus stay as they were.
        /// </summary>
        private void RefreshIndentDetail()
        {
            if (listReleaseOrderDetail != null && listReleaseOrderDetail.Count > 0)
            {
                if (listGlobalReleaseOrderMonthlyDetail != null && listGlobalReleaseOrderMonthlyDetail.Count > 0)
                {
                    // The filtered rows go into a new collection, which is then copied into the
                    // bound list, so the global list itself is never reduced.
                    ObservableCollection<dbmlReleaseOrderMonthlyDetail> objTempColl = new ObservableCollection<dbmlReleaseOrderMonthlyDetail>((from itm in listGlobalReleaseOrderMonthlyDetail where itm.ReleaseOrderDetailId == listReleaseOrderDetail.FirstOrDefault().ReleaseOrderDetailId select itm));

                    GeneralColl<dbmlReleaseOrderMonthlyDetail>.CopyCollection(objTempColl, listReleaseOrderMonthlyDetail);

                    // After the copy, row 0 is focused so the grid starts on the first monthly
                    // row.
                    propGrd.View.FocusedRowHandle = 0;
                }
            }
        }

        /// <summary>
        /// Returns true when the add-rights list holds any one of the three release order header
        /// element ids; a null list gives false. Each check can only set the result to true, never
        /// back to false, so their order does not matter.
        /// </summary>
        private bool IsRightsForAdd()
        {
            bool blnResult = false;

            if (objdbmlBPWFElementLinkViewForAdd != null && objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetReleaseOrderManifestoHeaderElementId()).ToList().Count > 0)
            {
                blnResult = true;
            }

            if (objdbmlBPWFElementLinkViewForAdd != null && objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetReleaseOrderAnnapurnaWelfareHeaderElementId()).ToList().Count > 0)
            {
                blnResult = true;
            }

            if (objdbmlBPWFElementLinkViewForAdd != null && objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetReleaseOrderMDMICDSHeaderElementId()).ToList().Count > 0)
            {
                blnResult = true;
            }

            return blnResult;
        }

        /// <summary>
        /// Same test as IsRightsForAdd, but against objdbmlBPWFElementLinkView, the list that
        /// RefreshWorkFlowElementLink replaces.
        /// </summary>
        private bool IsRightsForEdit()
        {
            bool blnResult = false;

            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetReleaseOrderManifestoHeaderElementId()).ToList().Count > 0)
            {
                blnResult = true;
            }
            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetReleaseOrderAnnapurnaWelfareHeaderElementId()).ToList().Count > 0)
            {
                blnResult = true;
            }
            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetReleaseOrderMDMICDSHeaderElementId()).ToList().Count > 0)
            {
                blnResult = true;
            }

            return blnResult;
        }

        /// <summary>
        /// Starts an asynchronous load of the order whose id came in through navigation, and the
        /// result arrives in ReleaseOrderGetByReleaseOrderIdCompleted.
        /// </summary>
        private void GetReleaseOrderDeatilByAckId()
        {
            isBusy = true;
            AgentCommodity.ReleaseOrderGetByReleaseOrderId(intNavReleaseOrderHeaderId, new EventHandler<ReleaseOrderGetByReleaseOrderIdCompletedEventArgs>(ReleaseOrderGetByReleaseOrderIdCompleted));
            // The id is cleared once it has been passed to the call, so a later pass through this
            // code does not load the same order again; isBusy is not reset here.
            intNavReleaseOrderHeaderId = 0;
        }

        /// <summary>
        /// Rebuilds the category list from the scheme-category rows whose SchemeTypeId matches the
        /// current order's SchemeId, adding one entry per matching row without removing duplicates.
        /// If the source list is empty or no order row is loaded, the existing category list is
        /// kept.
        /// </summary>
        private void BindCategory()
        {
            if (objdbmlSchemeCategoryView != null && objdbmlSchemeCategoryView.Count > 0)
            {
                if (rowReleaseOrder != null)
                {
                    objdbmlCommodityCategory = new ObservableCollection<dbmlCommodityCategory>();

                    foreach (var itm in objdbmlSchemeCategoryView.Where(scheme => scheme.SchemeTypeId == rowReleaseOrder.SchemeId).ToList())
                    {
                        objdbmlCommodityCategory.Add(new dbmlCommodityCategory() { CategoryId = itm.CategoryId.Value, Category = itm.Category });
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the scheme type id list for the current business process and sends two
        /// asynchronous requests with that same list. A business process id outside the three
        /// handled here sends nothing, which leaves the scheme and category lists unloaded.
        /// </summary>
        private void BusinessProcessWise()
        {
            if (intBusinessProcessId == 1097) //Non ICDS 
            {
                AgentCommodity.DistinctSchemeCategoryViewGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsTPDS(), new EventHandler<DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompletedEventArgs>(DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompleted));
                AgentCommodity.CommodityCategoryGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsTPDS(), new EventHandler<CommodityCategoryGetBySchemeTypeIdsInListCompletedEventArgs>(CommodityCategoryGetBySchemeTypeIdsInListCompleted));
            }
            if (intBusinessProcessId == 1226) //Anapurna Welfare
            {
                AgentCommodity.DistinctSchemeCategoryViewGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsAnnpurnaSocialWelfare(), new EventHandler<DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompletedEventArgs>(DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompleted));
                AgentCommodity.CommodityCategoryGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsAnnpurnaSocialWelfare(), new EventHandler<CommodityCategoryGetBySchemeTypeIdsInListCompletedEventArgs>(CommodityCategoryGetBySchemeTypeIdsInListCompleted));
            }
            if (intBusinessProcessId == 1100) //ICDS 
            {
                AgentCommodity.DistinctSchemeCategoryViewGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsMDMICDS(), new EventHandler<DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompletedEventArgs>(DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompleted));
                AgentCommodity.CommodityCategoryGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsMDMICDS(), new EventHandler<CommodityCategoryGetBySchemeTypeIdsInListCompletedEventArgs>(CommodityCategoryGetBySchemeTypeIdsInListCompleted));
            }
        }

        /// <summary>
        /// Reloads the edit-rights list for the workflow step of the first activity row through a
        /// call that returns its result directly. If the status is not 1, the previous rights list
        /// is kept, and the error shows the server's status text, or a fixed message when nothing
        /// came back.
        /// </summary>
        private void RefreshWorkFlowElementLink()
        {
            int wrkFlowId = objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
            returndbmlBPWFElementLinkView objdbmlBPWFElementLinkViewMsg = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, wrkFlowId);
            if (objdbmlBPWFElementLinkViewMsg != null && objdbmlBPWFElementLinkViewMsg.objdbmlStatus.StatusId == 1)
            {
                objdbmlBPWFElementLinkView = objdbmlBPWFElementLinkViewMsg.objdbmlBPWFElementLinkView;
            }
            else
            {
                commonStatic.MessageBoxError(objdbmlBPWFElementLinkViewMsg != null ? objdbmlBPWFElementLinkViewMsg.objdbmlStatus.Status : "Unable to load element rights.");
            }

            // The toolbar buttons are set again in both cases, so the button states follow the
            // workflow even when the rights failed to load.
            objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
        }

        /// <summary>
        /// Puts the form into add mode, but only for a handled business process and only if the
        /// user holds add rights; otherwise nothing happens and no message is shown.
        /// </summary>
        private void oncmdAdd(object obj)
        {
            try
            {
                if (intBusinessProcessId == 1097 && IsRightsForAdd())//Non ICDS
                {
                    EnableControlScheme = false;
                    AddSetting();
                    // For this process the scheme is fixed. The control is locked, and SchemeId is
                    // set to the first scheme category's type on whatever row AddSetting leaves in
                    // rowReleaseOrder.
                    rowReleaseOrder.SchemeId = objdbmlSchemeCategory.FirstOrDefault().SchemeTypeId;
                }
                // The other two processes leave the scheme selectable, so the user chooses it.
                if (intBusinessProcessId == 1226 && IsRightsForAdd()) //Anapurna Welfare
                {
                    EnableControlScheme = true;
                    AddSetting();
                }
                if (intBusinessProcessId == 1100 && IsRightsForAdd()) //ICDS 
                {
                    EnableControlScheme = true;
                    AddSetting();
                }
            }
            catch (Exception Ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, Ex.Message.ToString());
            }
        }

        /// <summary>
        /// Puts the loaded order into edit mode when the user holds edit rights. The three branches
        /// differ only in that the first one also forces SchemeId, and all three lock the scheme
        /// control.
        /// </summary>
        private void oncmdEdit(object obj)
        {
            try
            {
                if (intBusinessProcessId == 1097 && IsRightsForEdit())//Non ICDS
                {
                    EnableControlScheme = false;
                    rowReleaseOrder.SchemeId = objdbmlSchemeCategory.FirstOrDefault().SchemeTypeId;
                    objucButtonControl.EnableDisableActions("edit");
                    IsAddHeader = false;
                    IsEditHeader = true;
                    EnableControl = true;
                    EnablebtnSelectIndent = true;
                    AllowEditingReleaseOrderDetail = true;
                    objucAttachment.EnabledControl = true;
                    blnGridStatus = true;
                    // MVVM Light delivers a token-based send only to recipients registered with
                    // the same token, so this string reaches only listeners that registered under
                    // that token.
                    Messenger.Default.Send<string>("txEditFileNo", "NewGOIAllocationViewModel");
                }
                if (intBusinessProcessId == 1226 && IsRightsForEdit()) //Anapurna Welfar
                {
                    EnableControlScheme = false;
                    objucButtonControl.EnableDisableActions("edit");
                    IsAddHeader = false;
                    IsEditHeader = true;
                    EnableControl = true;
                    EnablebtnSelectIndent = true;
                    AllowEditingReleaseOrderDetail = true;
                    objucAttachment.EnabledControl = true;
                    blnGridStatus = true;
                    Messenger.Default.Send<string>("txEditFileNo", "NewGOIAllocationViewModel");
                }
                if (intBusinessProcessId == 1100 && IsRightsForEdit()) //ICDS
                {
                    EnableControlScheme = false;
                    objucButtonControl.EnableDisableActions("edit");
                    IsAddHeader = false;
                    IsEditHeader = true;
                    EnableControl = true;
                    EnablebtnSelectIndent = true;
                    AllowEditingReleaseOrderDetail = true;
                    objucAttachment.EnabledControl = true;
                    blnGridStatus = true;
                    Messenger.Default.Send<string>("txEditFileNo", "NewGOIAllocationViewModel");
                }
            }
            catch (Exception Ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, Ex.Message.ToString());
            }
        }

        /// <summary>
        /// Deletes the loaded order after confirmation. It needs both a loaded row and a non-zero
        /// id; otherwise the command does nothing.
        /// </summary>
        private void oncmdDelete(object obj)
        {
            try
            {
                if (rowReleaseOrder != null && intPkReleaseOrderId != 0)
                {
                    if (commonStatic.MessageBoxConfirmation("Do you want to Delete.") == MessageBoxResult.Yes)
                    {
                        isBusy = true;
                        // The delete call returns its status directly, and StatusId 1 means
                        // success.
                        returndbmlStatus objdbmlStatus = AgentCommodity.ReleaseOrderDelete(intPkReleaseOrderId);
                        if (objdbmlStatus.objdbmlStatus.StatusId == 1)
                        {
                            // On success, the toolbar and form are reset first, and then the
                            // search view reloads its date-range list so that the deleted order
                            // drops out of it.
                            objucButtonControl.EnableDisableActions("delete");
                            ClearAll();
                            isBusy = false;
                            commonStatic.MessageBoxInformation("Delete Successfully!");
                            objReleaseOrderManifestoSearchView.ReleaseOrderViewGetByFromDateToDate();
                        }
                        else
                        {
                            isBusy = false;
                            commonStatic.MessageBoxError(objdbmlStatus.objdbmlStatus.Status);
                        }

                    }
                }
            }
            catch (Exception Ex)
            {
                // isBusy is cleared on every path that set it, including an exception thrown by
                // the service call.
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, Ex.Message.ToString());
            }
        }

        /// <summary>
        /// Saves only after CheckValidate passes and the user confirms. IsAddHeader is tested
        /// first, so it wins if both flags are set, and when neither is set nothing is saved.
        /// </summary>
        private void oncmdSave(object obj)
        {
            try
            {

                if (CheckValidate())
                {
                    if (commonStatic.MessageBoxConfirmation("Do You Want to Save") == MessageBoxResult.Yes)
                    {
                        if (IsAddHeader)
                        {
                            InsertHeader();
                        }
                        else if (IsEditHeader)
                        {
                            EditHeader();

                        }
                    }

                }
            }
            catch (Exception Ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, Ex.Message.ToString());
            }
        }

        private void oncmdSearch(object obj)
        {
            try
            {
                // Opening the search window is the whole action; any failure is reported through
                // the shared exception dialog.
                ShowSearchWindow(true);
            }
            catch (Exception Ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, Ex.Message.ToString());
            }
        }

        /// <summary>
        /// Leaves add or edit mode. Add mode clears the form, while edit mode puts back the header,
        /// detail and monthly rows from their saved copies.
        /// </summary>
        private void oncmdCancel(object obj)
        {
            try
            {
                if (IsAddHeader)
                {
                    ClearAll();
                    // Resetting IsEditHeader here also keeps the edit branch below from running
                    // after an add is cancelled.
                    IsAddHeader = false;
                    IsEditHeader = false;
                    EnablebtnSelectIndent = false;
                    EnableControl = false;
                    AllowEditingReleaseOrderDetail = false;
                    objucButtonControl.EnableDisableActions("addcancel");
                }

                if (IsEditHeader)
                {
                    IsAddHeader = false;
                    IsEditHeader = false;
                    EnableControl = false;
                    EnablebtnSelectIndent = false;
                    AllowEditingReleaseOrderDetail = false;
                    objucButtonControl.EnableDisableActions("editcancel");
                    // The header and detail rows are overwritten from the global copies, so any
                    // change made during the edit is thrown away.
                    GeneralColl<dbmlReleaseOrder>.CopyObject(rowGlobalReleaseOrder, rowReleaseOrder);
                    GeneralColl<dbmlReleaseOrderDetail>.CopyCollection(listGlobalReleaseOrderDetail, listReleaseOrderDetail);
                    // The monthly rows are restored into the global list and into the visible
                    // list, which Save sends.
                    GeneralColl<dbmlReleaseOrderMonthlyDetail>.CopyCollection(listTempReleaseOrderMonthlyDetail, listGlobalReleaseOrderMonthlyDetail);
                    GeneralColl<dbmlReleaseOrderMonthlyDetail>.CopyCollection(listTempReleaseOrderMonthlyDetail, listReleaseOrderMonthlyDetail);
                }
            }
            catch (Exception Ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, Ex.Message.ToString());
            }
        }

        /// <summary>
        /// Works on the first activity row of the current workflow. An unclaimed pending or
        /// revert-pending row can be accepted by the current user, and an open row owned by the
        /// current user can be released. Any other state does nothing.
        /// </summary>
        private void oncmdAccept(object obj)
        {
            try
            {
                ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityViewTmp = new ObservableCollection<dbmlWorkFlowActivityView>();

                if (objdbmlWorkFlowActivityView != null)
                {
                    dbmlWorkFlowActivityView objWorkFlowActivityActive = new dbmlWorkFlowActivityView();
                    dbmlWorkFlowActivityView objWorkFlowActivityPending = new dbmlWorkFlowActivityView();
                    // Both rows start as copies of the loaded activity, so they carry its
                    // remaining fields such as WorkFlowId, and the loaded row itself is not
                    // changed here.
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objWorkFlowActivityActive);
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objWorkFlowActivityPending);

                    // UserId 0 marks a row that no user has claimed yet.
                    if ((objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetPendingStatus() || objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetRevertPendingStatus()) && objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Accept?") == MessageBoxResult.Yes)
                        {
                            // The handler that runs when the server call completes can read this
                            // value to tell which of the two paths ran.
                            strSubmitOperation = "accept";

                            objWorkFlowActivityActive.OfficeId = SecurityInfoClient.OfficeId;
                            objWorkFlowActivityActive.ActivityPropId = CommonHardCodeFunctions.GetAcceptActivityId();
                            objWorkFlowActivityActive.StatusPropertyId = CommonHardCodeFunctions.GetOpenStatus();
                            objWorkFlowActivityActive.Active = true;
                            objWorkFlowActivityActive.UserId = SecurityInfoClient.UserId;
                            objdbmlWorkFlowActivityViewTmp.Add(objWorkFlowActivityActive);
                            // Accept updates the existing activity row. It claims the row for this
                            // user and office and moves it to open status.
                            AgentCommon.WorkFlowActivityEdit(objdbmlWorkFlowActivityViewTmp, new EventHandler<WorkFlowActivityEditCompletedEventArgs>(WorkFlowActivityEditCompleted));
                        }
                    }
                    else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus() && objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Release?") == MessageBoxResult.Yes)
                        {
                            strSubmitOperation = "release";

                            // WorkFlowActivityId and AuditId are zeroed because both rows are sent
                            // as new inserts and not as edits of the copied row.
                            objWorkFlowActivityActive.WorkFlowActivityId = 0;
                            objWorkFlowActivityActive.AuditId = 0;
                            objWorkFlowActivityActive.OfficeId = SecurityInfoClient.OfficeId;
                            objWorkFlowActivityActive.ActivityPropId = CommonHardCodeFunctions.GetReleaseActivityId();
                            objWorkFlowActivityActive.StatusPropertyId = CommonHardCodeFunctions.GetReleaseStatus();
                            // The release row is stored inactive, and the pending row below
                            // becomes the active one.
                            objWorkFlowActivityActive.Active = false;
                            objWorkFlowActivityActive.UserId = SecurityInfoClient.UserId;

                            objWorkFlowActivityPending.WorkFlowActivityId = 0;
                            objWorkFlowActivityPending.AuditId = 0;
                            objWorkFlowActivityPending.OfficeId = SecurityInfoClient.OfficeId;
                            objWorkFlowActivityPending.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                            objWorkFlowActivityPending.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                            objWorkFlowActivityPending.Active = true;
                            // The pending row gets UserId 0, so it is unclaimed again and can pass
                            // the accept check above for the next user.
                            objWorkFlowActivityPending.UserId = 0;

                            objdbmlWorkFlowActivityViewTmp.Add(objWorkFlowActivityActive);
                            objdbmlWorkFlowActivityViewTmp.Add(objWorkFlowActivityPending);
                            AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityViewTmp, new EventHandler<WorkFlowActivityInsertCompletedEventArgs>(WorkFlowActivityInsertCompleted));
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, Ex.Message.ToString());
            }
        }

        private void oncmdChangeStatus(object obj)
        {
            try
            {
                // Loads the hold status choices and clears the earlier choice and remark, so the
                // dialog opens blank each time.
                lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListHold();
                HoldActionId = null;
                HoldRemark = null;
                ShowChangeStatusWindow(true);
            }
            catch (Exception Ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, Ex.Message.ToString());
            }
        }

        /// <summary>
        /// Prepares the submit dialog for the current workflow step. The step's PropertyId picks
        /// the status list: create steps get the create list, approve and final steps get the
        /// approve list, and all other steps get the general list.
        /// </summary>
        private void oncmdSubmit(object obj)
        {
            try
            {
                if (objdbmlWorkFlowActivityView != null)
                {
                    // The step is looked up by the WorkFlowId of the first activity row, and its
                    // Sequence is kept in intWFSequence for later use.
                    intWFSequence = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().Sequence.Value;
                    int propertyId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;

                    if (propertyId == CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListCreate();
                    }
                    else if (propertyId == CommonHardCodeFunctions.GetApproveWorkTypeFlowId() || propertyId == CommonHardCodeFunctions.GetFinalWorkFlowTypeId())
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListApprove();
                    }
                    else
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusList();
                    }

                    WorkFlowId = null;
                    Remark = null;
                    // The first status in the chosen list is preselected, while the target
                    // workflow and the remark are cleared.
                    ActionId = lstActivityStatus.FirstOrDefault().StatusId;
                    ShowSubmitWindow(true);
                }
            }
            catch (Exception Ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, Ex.Message.ToString());
            }
        }

        private void oncmdClose(object obj)
        {
            try
            {
                // Close only moves the toolbar into its closed state and does not change form
                // data.
                objucButtonControl.EnableDisableActions("close");
            }
            catch (Exception Ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, Ex.Message.ToString());
            }
        }

        /// <summary>
        /// Public, so the view can bind to it; the private setter means only this class can assign
        /// it.
        /// </summary>
        public ICommand cmdSubmitDoc { get; private set; }

        /// <summary>
        /// true opens the submit dialog and false hides it, and a failure is shown through the
        /// shared exception dialog instead of being thrown.
        /// </summary>
        private void ShowSubmitWindow(bool blnShow)
        {
            try
            {
                if (blnShow)
                {
                    objucSubmitWindow.ShowHandlerDialog();
                }
                else
                {
                    objucSubmitWindow.HideHandlerDialog();
                }
            }
            catch (Exception Ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, Ex.Message.ToString());
            }
        }
    }
}
