/*
 * Handles the toolbar actions of the issue-order screen: save, delete, cancel, accept or release,
 * change status, submit and close. Save builds one payload from the header row, a single challan
 * and the indent grid, and sends it as an insert or an edit to the commodity service. The edit
 * also carries a workflow activity. The workflow actions copy the first loaded activity row,
 * restamp it, and send it to the common service, setting strSubmitOperation first so that the
 * insert-completion handler knows which follow-up to run. Service replies arrive later in the
 * completion callbacks, which clear isBusy and reset the toolbar. IsAddHeader and IsEditHeader
 * pick the save and cancel branches. The objGlobal snapshots of header, challan and indents must
 * be taken before an edit begins. objdbmlWorkFlow must be loaded before submit is used.
 */
#region USING DIRECTIVES

using System;
using System.Data.Services.Client;
using System.Windows;
using System.Reflection;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Linq;
using GalaSoft.MvvmLight.Command;

using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Events;

using Common;
using Common.SmartePDSService;



#endregion

namespace CommodityModule.ViewModels
{
    public partial class IssueOrderForFPSViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region SAVE METHODS

        /// <summary>
        /// Validates, rejects an empty or duplicated indent grid, asks for confirmation, then
        /// stamps audit fields and starts the service call. It returns without waiting for the
        /// reply, so no outcome is known here.
        /// </summary>
        private void oncmdSave(object obj)
        {
            try
            {
                // New containers are built on every save, so nothing from an earlier save is
                // carried into this payload.
                returndbmlIssueOrderForFPS objreturnRow = new returndbmlIssueOrderForFPS();
                ObservableCollection<dbmlIssueOrderForFPS> objObervableIssueOrderForFPSObject = new ObservableCollection<dbmlIssueOrderForFPS>();
                ObservableCollection<dbmlIssueOrderChallan> issueOrderChallanRows = new ObservableCollection<dbmlIssueOrderChallan>();
                ObservableCollection<dbmlIssueOrderIndent> objdbmlIssueOrderIndent = new ObservableCollection<dbmlIssueOrderIndent>();
                ObservableCollection<dbmlWorkFlowActivityView> objWorkflowRow = new ObservableCollection<dbmlWorkFlowActivityView>();
                // When CheckValidate returns false the method ends without sending anything. A
                // null indent collection would throw at the count check below, and the catch would
                // report it.
                if (CheckValidate(true, false))
                {
                    // An order with no indent lines is never sent to the service, whether it is
                    // being added or edited.
                    if (this.objdbmlIssueOrderIndent.Count == 0)
                    {
                        commonStatic.MessageBoxInformation("Please enter Indent Detail.");
                        return;
                    }
                    // Each line is compared with every line, so n indent lines cost n full scans.
                    // This is fine for grid-sized lists. The this. prefix reaches the field, since
                    // a local with the same name is declared above.
                    foreach (dbmlIssueOrderIndent row in this.objdbmlIssueOrderIndent)
                    {
                        // Two indent lines count as duplicates when both the bag value and the
                        // issued schedule match. Each line counts itself, so a count of 2 or more
                        // means another line matches. With three lines where lines 1 and 3 share
                        // both values, the check stops at line 1 and nothing is saved.
                        int count = this.objdbmlIssueOrderIndent.Where(itm => itm.DurgamPoleBagInIndent == row.DurgamPoleBagInIndent && itm.IssuedSchedule == row.IssuedSchedule).Count();
                        if (count >= 2)
                        {
                            commonStatic.MessageBoxInformation("Please Check Duplicate Record Exist in Issue Order Indent.");
                            return;
                        }
                    }
                    // Answering anything but Yes leaves the add and edit flags as they were, so
                    // the user can correct the data and save again.
                    if (commonStatic.MessageBoxConfirmation("Do You Want to Save?") == MessageBoxResult.Yes)
                    {
                        // Add and edit are separate checks, not an if/else. When both flags are
                        // set, both the insert and the edit call are made.
                        if (IsAddHeader == true)
                        {
                            // isBusy stays true until a completion handler clears it. On a
                            // successful insert that happens only in the reload callback that
                            // follows.
                            isBusy = true;
                            // A new header takes the business process and office of the session,
                            // and both its creation and update stamps use the same user and
                            // objDateTime.
                            objdbmlIssueOrderForFPSRow.BPId = intBusinessProcessId;
                            objdbmlIssueOrderForFPSRow.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlIssueOrderForFPSRow.CreateDate = objDateTime;
                            objdbmlIssueOrderForFPSRow.CreateId = SecurityInfoClient.UserId;
                            objdbmlIssueOrderForFPSRow.UpdateId = SecurityInfoClient.UserId;
                            objdbmlIssueOrderForFPSRow.UpdateDate = objDateTime;

                            // Every indent line gets the same creation and update stamps as the
                            // header, so a new order's rows share one timestamp.
                            foreach (dbmlIssueOrderIndent row in this.objdbmlIssueOrderIndent)
                            {
                                row.CreateDate = objDateTime;
                                row.CreateId = SecurityInfoClient.UserId;
                                row.UpdateId = SecurityInfoClient.UserId;
                                row.UpdateDate = objDateTime;
                            }

                            // A new order carries exactly one challan. It is wrapped in a one-item
                            // list because the insert payload expects collections.
                            objdbmlIssueOrderChallanrow.CreateDate = objDateTime;
                            objdbmlIssueOrderChallanrow.UpdateDate = objDateTime;
                            objdbmlIssueOrderChallanrow.CreateId = SecurityInfoClient.UserId;
                            objdbmlIssueOrderChallanrow.UpdateId = SecurityInfoClient.UserId;

                            // The challan field object itself goes into the list, so later changes
                            // to objdbmlIssueOrderChallanrow also show in the payload until the
                            // call is serialised.
                            issueOrderChallanRows.Add(objdbmlIssueOrderChallanrow);

                            objObervableIssueOrderForFPSObject.Add(objdbmlIssueOrderForFPSRow);
                            objreturnRow.objdbmlIssueOrderChallanList = issueOrderChallanRows;
                            objreturnRow.objdbmlIssueOrderForFPSList = objObervableIssueOrderForFPSObject;
                            // The grid's own indent collection is placed in the payload, so the
                            // rows sent are the ones bound to the screen.
                            objreturnRow.objdbmlIssueOrderIndentList = this.objdbmlIssueOrderIndent;
                            // The reply goes to IssueOrderForFPSInsertCompleted, which locks the
                            // form and reloads the order by the key the service returns.
                            AgentCommodity.IssueOrderForFPSInsert(objreturnRow, new EventHandler<IssueOrderForFPSInsertCompletedEventArgs>(IssueOrderForFPSInsertCompleted));
                        }
                        if (IsEditHeader == true)
                        {
                            isBusy = true;
                            // On edit only the update stamps of header and challan change. Their
                            // creation stamps keep the values loaded with the order.
                            objdbmlIssueOrderForFPSRow.UpdateDate = objDateTime;
                            objdbmlIssueOrderForFPSRow.UpdateId = SecurityInfoClient.UserId;

                            objdbmlIssueOrderChallanrow.UpdateDate = objDateTime;
                            objdbmlIssueOrderChallanrow.UpdateId = SecurityInfoClient.UserId;
 
                            foreach (dbmlIssueOrderIndent row in this.objdbmlIssueOrderIndent)
                            {
                                // Every edited indent line, including ones added during this edit,
                                // takes the creation stamp of the first indent loaded before
                                // editing, so all lines share one original creator and date.
                                row.CreateDate = objGlobaldbmlIssueOrderIndent.FirstOrDefault().CreateDate;
                                // If the snapshot of indents is empty, FirstOrDefault gives null,
                                // reading CreateDate throws, and the catch reports it before
                                // anything is sent.
                                row.CreateId = objGlobaldbmlIssueOrderIndent.FirstOrDefault().CreateId;
                                row.UpdateId = SecurityInfoClient.UserId;
                                row.UpdateDate = objDateTime;
                            }

                            objObervableIssueOrderForFPSObject.Add(objdbmlIssueOrderForFPSRow);
                            issueOrderChallanRows.Add(objdbmlIssueOrderChallanrow);
                            objreturnRow.objdbmlIssueOrderChallanList = issueOrderChallanRows;
                            objreturnRow.objdbmlIssueOrderForFPSList = objObervableIssueOrderForFPSObject;
                            objreturnRow.objdbmlIssueOrderIndentList = this.objdbmlIssueOrderIndent;
                            // This assignment makes objWorkflowRow the same collection as the
                            // field, so the changes below are made on the activity row held by the
                            // view model.
                            objWorkflowRow = this.objdbmlWorkFlowActivityView;
                            // The edit is recorded as a fresh workflow row: zeroing the id and
                            // audit id means the first activity is sent as a new record, stamped
                            // with the edit activity, this office and this user, rather than as a
                            // change to the one loaded.
                            objWorkflowRow.FirstOrDefault().WorkFlowActivityId = 0;
                            objWorkflowRow.FirstOrDefault().AuditId = 0;
                            objWorkflowRow.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                            objWorkflowRow.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetEditActivityId();
                            objWorkflowRow.FirstOrDefault().Active = true;
                            objWorkflowRow.FirstOrDefault().UserId = SecurityInfoClient.UserId;

                            objreturnRow.objdbmlWorkFlowActivityView = objWorkflowRow;
                            // The edit payload is kept on the view model, so the completion
                            // handler can reach what was sent.
                            this.objreturndbmlIssueOrderForFPS = objreturnRow;
                            // IssueOrderForFPSEditCompleted reloads the order by
                            // intPkIssueOrderId, disables the issue-order and challan controls,
                            // and clears isBusy.
                            AgentCommodity.IssueOrderForFPSEdit(objreturnRow, new EventHandler<IssueOrderForFPSEditCompletedEventArgs>(IssueOrderForFPSEditCompleted));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString()
                                                               , MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion SAVE METHODS
        #region DELETE METHODS

        /// <summary>
        /// Asks for confirmation, then asks the service to delete the order with the key held in
        /// intPkIssueOrderId. On success the completion handler disables the controls and clears
        /// the form.
        /// </summary>
        private void oncmdDelete(object obj)
        {
            try
            {
                if (commonStatic.MessageBoxConfirmation("Do you want to Delete.") == MessageBoxResult.Yes)
                {
                    // The delete completion handler clears isBusy in its finally block, so the
                    // screen is released whatever the outcome.
                    isBusy = true;
                    AgentCommodity.IssueOrderForFPSDelete(intPkIssueOrderId, new EventHandler<IssueOrderForFPSDeleteCompletedEventArgs>(IssueOrderForFPSDeleteCompleted));
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString()
                                                              , MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }
        #endregion
        #region CANCEL METHODS

        /// <summary>
        /// Add and edit are tested one after the other. A cancel with both flags set runs the clear
        /// and then the restore, and the restore takes its values from the snapshots.
        /// </summary>
        private void oncmdCancel(object obj)
        {
            try
            {
                // Cancelling an add clears the form and hides both scheme panels. The print
                // buttons stay off because nothing has been saved to print.
                if (IsAddHeader == true)
                {
                    IsEnabledBtnPrintChallan = false;
                    IsEnabledBtnPrintIndet = false; 
                    // ClearAll runs before the toolbar is switched to "addcancel", so the toolbar
                    // change applies to an already empty form.
                    ClearAll();
                    objucButtonControl.EnableDisableActions("addcancel");
                    IsAddHeader = false;
                    IsEditHeader = false;
                    EnableControl = false;
                    StackPanelVisibilityForWelFare = Visibility.Hidden;
                    StackPanelVisibilityForTPDSAnnapurna = Visibility.Hidden;
                    AllowGridEdit = false;
                    // The shop name is cleared separately here, next to ClearAll.
                    txtShopName = string.Empty;
                } 
                if (IsEditHeader == true)
                {
                    // Cancelling an edit copies the snapshots taken before editing back onto the
                    // live header, challan and indent objects. The bound objects keep their
                    // identity, so the screen shows the old values without rebinding.
                    GeneralColl<dbmlIssueOrderForFPS>.CopyObject(objGlobaldbmlIssueOrderForFPSRow, objdbmlIssueOrderForFPSRow);
                    GeneralColl<dbmlIssueOrderChallan>.CopyObject(objGlobaldbmlIssueOrderChallanrow, objdbmlIssueOrderChallanrow);
                    GeneralColl<dbmlIssueOrderIndent>.CopyCollection(objGlobaldbmlIssueOrderIndent,objdbmlIssueOrderIndent);

                    // The toolbar goes to its "editcancel" state, then both header flags are reset
                    // so that a later save sends neither an insert nor an edit until a new add or
                    // edit sets one.
                    objucButtonControl.EnableDisableActions("editcancel");
                    IsAddHeader = false;
                    IsEditHeader = false;
                    EnableControl = false;
                    StackPanelVisibilityForWelFare = Visibility.Hidden;
                    StackPanelVisibilityForTPDSAnnapurna = Visibility.Hidden;
                    AllowGridEdit = false;
                    // After an edit is cancelled, the print buttons come back only when restored
                    // indent lines exist. An order with no indents stays unprintable.
                    if (objdbmlIssueOrderIndent != null)
                    {
                        if (objdbmlIssueOrderIndent.Count > 0)
                        {
                            IsEnabledBtnPrintChallan = true;
                            IsEnabledBtnPrintIndet = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString()
                                                     , MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion
        #region CHANGE STATUS METHODS

        /// <summary>
        /// The first loaded activity decides the action. A pending or revert-pending step with
        /// UserId 0, meaning nobody has claimed it, can be accepted. An open step owned by the
        /// current user can be released. Any other state, or a null activity list, does nothing.
        /// </summary>
        private void oncmdAccept(object obj)
        {
            try
            {
                ObservableCollection<dbmlWorkFlowActivityView> objReturnWFActivity = new ObservableCollection<dbmlWorkFlowActivityView>();
                if (this.objdbmlWorkFlowActivityView != null)
                {
                    dbmlWorkFlowActivityView objWFCurrentActivity = new dbmlWorkFlowActivityView();
                    dbmlWorkFlowActivityView objWFNextActivity = new dbmlWorkFlowActivityView();
                    // Both activity objects start as copies of the current workflow row. Changing
                    // them later leaves the loaded row untouched until the service reply comes
                    // back.
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objWFCurrentActivity);
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objWFNextActivity);
                    //Condition for open status  
                    if ((objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetPendingStatus() ||
                        objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetRevertPendingStatus())
                        && (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0))
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Accept?") == MessageBoxResult.Yes)
                        {
                            // strSubmitOperation tells the shared completion handler which action
                            // finished, since accept, release and submit all report through the
                            // same workflow callbacks.
                            strSubmitOperation = "accept";
                            // Accept keeps the copied WorkFlowActivityId and goes through
                            // WorkFlowActivityEdit, so the existing row is updated to the open
                            // status and assigned to this user and office. The edit completion
                            // handler then sets the "accept" buttons.
                            objWFCurrentActivity.OfficeId = SecurityInfoClient.OfficeId;
                            objWFCurrentActivity.ActivityPropId = CommonHardCodeFunctions.GetAcceptActivityId();
                            objWFCurrentActivity.StatusPropertyId = CommonHardCodeFunctions.GetOpenStatus();
                            objWFCurrentActivity.Active = true;
                            objWFCurrentActivity.UserId = SecurityInfoClient.UserId;
                            objReturnWFActivity.Add(objWFCurrentActivity);
                            AgentCommon.WorkFlowActivityEdit(objReturnWFActivity, new EventHandler<WorkFlowActivityEditCompletedEventArgs>(WorkFlowActivityEditCompleted));
                        }
                    }
                    //Condition for release status
                    else if ((objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus()) &&
                    (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId))
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Release?") == MessageBoxResult.Yes)
                        {
                            // Release inserts two new rows, with ids and audit ids zeroed. The
                            // current step closes with the release status (Active false). The next
                            // step is pending and unassigned (UserId 0), which is exactly the
                            // state the accept branch above looks for.
                            strSubmitOperation = "release";
                            objWFCurrentActivity.WorkFlowActivityId = 0;
                            objWFCurrentActivity.AuditId = 0;
                            objWFCurrentActivity.OfficeId = SecurityInfoClient.OfficeId;
                            objWFCurrentActivity.ActivityPropId = CommonHardCodeFunctions.GetReleaseActivityId();
                            objWFCurrentActivity.StatusPropertyId = CommonHardCodeFunctions.GetReleaseStatus();
                            objWFCurrentActivity.Active = false;
                            objWFCurrentActivity.UserId = SecurityInfoClient.UserId;
                            objWFNextActivity.WorkFlowActivityId = 0;
                            objWFNextActivity.AuditId = 0;
                            objWFNextActivity.OfficeId = SecurityInfoClient.OfficeId;
                            objWFNextActivity.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                            objWFNextActivity.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                            objWFNextActivity.Active = true;
                            objWFNextActivity.UserId = 0;
                          
                            objReturnWFActivity.Add(objWFCurrentActivity);
                            objReturnWFActivity.Add(objWFNextActivity);
                            AgentCommon.WorkFlowActivityInsert(objReturnWFActivity, new EventHandler<WorkFlowActivityInsertCompletedEventArgs>(WorkFlowActivityInsertCompleted));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString()
                                                              , MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion
        #region insert and update commands for Change status windows

        /// <summary>
        /// Only prepares and opens the hold window. No service call is made here. The insert
        /// completion handler's "changestatus" case hides the window and picks the hold or active
        /// button set.
        /// </summary>
        private void oncmdChangeStatus(object obj)
        {
            try
            {
                // Each time the hold window opens, its action and remark are reset so that values
                // from an earlier hold are not reused.
                lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListHold();
                HoldActionId = null;
                HoldRemark = null;
                ShowChangeStatusWindow(true);
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString()
                                                              , MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion
        #region insert and edit for Submit document window 
        /// <summary>
        /// Submit needs a loaded activity and a passing validation. It stops while the challan or
        /// the issue order still has a save pending. Otherwise it picks the status list for the
        /// current workflow type and opens the submit window.
        /// </summary>
        private void oncmdSubmit(object obj)
        {
            try
            {
                int workFlowProperty;
                if (this.objdbmlWorkFlowActivityView !=null)
                {
                    // When the validation fails nothing further happens in this method.
                    if (!CheckValidateChallanIssueOrderSubmitDoc())
                    {
                    }
                    else
                    {
                        // When the challan or the issue order still has an unsaved edit,
                        // submission stops and that part's edit controls stay enabled so the user
                        // saves first.
                        if (objucChallan.IsEnabledBtnSaveChallan)
                        {
                            objucChallan.IsEnabledBtnEditChallan = false;
                            objucChallan.IsEnabledBtnSaveChallan = true;
                            objucChallan.IsEnabledBtnCancelChallan = true;
                            objucChallan.EnabledChllanControl = true;
                            return;
                        }
                        if (IsEnabledBtnSaveIssueOrder)
                        {
                            IsEnabledBtnEditIssueOrder = false;
                            IsEnabledBtnSaveIssueOrder = true;
                            IsEnabledBtnCancelIssueOrder = true;
                            EnabledIssueOrderControl = true; 
                            return;
                        }
                        // The sequence and type of the current workflow step are looked up by the
                        // workflow id of the current activity. The type decides which status
                        // choices the submit window offers.
                        this.intWFSequence = this.objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().Sequence.Value;
                        workFlowProperty = (int)this.objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId;
                        // Create-type workflows offer the create list. Approve and final types
                        // share the approve list. Every other type gets the general list.
                        if (workFlowProperty == CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                        {
                            lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListCreate();
                        }
                        else if (workFlowProperty == CommonHardCodeFunctions.GetApproveWorkTypeFlowId() || workFlowProperty == CommonHardCodeFunctions.GetFinalWorkFlowTypeId())
                        {
                            lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListApprove();
                        }
                        else
                        {
                            lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusList();
                        }
                        WorkFlowId = null;
                        Remark = null;
                        // The first status in the chosen list is preselected, and the workflow and
                        // remark are cleared, so that each submission starts fresh.
                        ActionId = lstActivityStatus.FirstOrDefault().StatusId;
                        ShowSubmitWindow(true);
                    }
                    
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString()
                                   , MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        
        /// <summary>
        /// Shows the submit dialog when blnShow is true and hides it otherwise. The insert
        /// completion handler calls it with false after a successful submit.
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
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString()
                                                                , MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        /// <summary>
        /// The setter is private, so only the view model can assign the command the submit window
        /// binds to.
        /// </summary>
        public ICommand cmdSubmitDoc
        {
            get { return cmdSubmitDocObj; }

            private set { cmdSubmitDocObj = value; }
        }
        /// <summary>
        /// Runs from the submit window. The challan and order are checked again before any activity
        /// is built, then one or two activity rows are inserted, depending on the chosen action.
        /// </summary>
        private void oncmdSubmitDoc(object obj)
        {
            try
            {
                // A null or zero ActionId means no action was chosen, and nothing is sent.
                if (ActionId != null && ActionId != 0)
                {
                    // When the validation fails the window stays open and nothing is sent.
                    if (!CheckValidateChallanIssueOrderSubmitDoc())
                    { 
                    }
                    else if ((ActionId == CommonHardCodeFunctions.GetRevertStatus() || ActionId == CommonHardCodeFunctions.GetRejectStatus()) && (WorkFlowId == null || WorkFlowId == 0))
                    {
                        commonStatic.MessageBoxInformation("Select WorkFlow");
                    }
                    else
                    {
                        ObservableCollection<dbmlWorkFlowActivityView> objWorkflowRow = new ObservableCollection<dbmlWorkFlowActivityView>();
                        dbmlWorkFlowActivityView objWFCurrentActivity = new dbmlWorkFlowActivityView();
                        dbmlWorkFlowActivityView objWFNextActivity = new dbmlWorkFlowActivityView();
                        GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objWFCurrentActivity);
                        GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objWFNextActivity);

                        // Reject and revert close the current step and open a pending step in the
                        // chosen workflow. A revert marks the new step revert-pending, which the
                        // accept path also recognises. PriorUserId records who sent it on.
                        if ((ActionId == CommonHardCodeFunctions.GetRejectStatus() && objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId == objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().WorkFlowId) ||
                            (ActionId == CommonHardCodeFunctions.GetRevertStatus()))                        
                        {
                            // The reject test compares the current workflow id with the id of the
                            // workflow looked up by that same id. It holds whenever
                            // objdbmlWorkFlow contains that workflow. If it does not,
                            // FirstOrDefault gives null and the catch reports the exception.
                            objWFCurrentActivity.WorkFlowActivityId = 0;
                            objWFCurrentActivity.AuditId = 0;
                            objWFCurrentActivity.OfficeId = SecurityInfoClient.OfficeId;
                            objWFCurrentActivity.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                            objWFCurrentActivity.StatusWorkflowId = WorkFlowId;
                            // The closing row records the chosen action as its status and the
                            // target workflow in StatusWorkflowId, with Active false so it is no
                            // longer the live step.
                            objWFCurrentActivity.StatusPropertyId = (int)ActionId;
                            objWFCurrentActivity.Active = false;
                            objWFCurrentActivity.UserId = SecurityInfoClient.UserId;
                            objWFCurrentActivity.Remark = Remark;
                            objWFNextActivity.WorkFlowActivityId = 0;
                            objWFNextActivity.AuditId = 0;
                            objWFNextActivity.OfficeId = SecurityInfoClient.OfficeId;
                            objWFNextActivity.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                            // The cast assumes a workflow was chosen. The revert and reject paths
                            // check this above.
                            objWFNextActivity.WorkFlowId = (int)WorkFlowId;
                            objWFNextActivity.StatusWorkflowId = WorkFlowId;
                            if (ActionId == CommonHardCodeFunctions.GetRevertStatus())
                            {
                                objWFNextActivity.StatusPropertyId = CommonHardCodeFunctions.GetRevertPendingStatus();
                            }
                            else
                            {
                                objWFNextActivity.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                            }
                            objWFNextActivity.Active = true;
                            objWFNextActivity.PriorUserId = SecurityInfoClient.UserId;
                            // The new step is left unassigned, so someone in the target workflow
                            // must accept it before it can be released again.
                            objWFNextActivity.UserId = 0;
                            objWFNextActivity.Remark = Remark;
                            objWorkflowRow.Add(objWFCurrentActivity);
                            objWorkflowRow.Add(objWFNextActivity);
                        }
                        else
                        {
                            // Any other action is a single active activity carrying the chosen
                            // status, with no next step created.
                            objWFCurrentActivity.WorkFlowActivityId = 0;
                            objWFCurrentActivity.AuditId = 0;
                            objWFCurrentActivity.OfficeId = SecurityInfoClient.OfficeId;
                            objWFCurrentActivity.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                            objWFCurrentActivity.StatusPropertyId = (int)ActionId;
                            objWFCurrentActivity.Active = true;
                            objWFCurrentActivity.UserId = SecurityInfoClient.UserId;
                            objWFCurrentActivity.Remark = Remark;
                            objWorkflowRow.Add(objWFCurrentActivity);
                        }
                        // The insert completion handler's "submit" case hides this window,
                        // repositions the workflow control from the first returned row, and
                        // recomputes the rights.
                        strSubmitOperation = "submit";
                        AgentCommon.WorkFlowActivityInsert(objWorkflowRow, new EventHandler<WorkFlowActivityInsertCompletedEventArgs>(WorkFlowActivityInsertCompleted));
                    }
                }
                else
                {
                    commonStatic.MessageBoxInformation("Select Action");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString()
                                   , MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion
        #region CLOSE METHODS

        /// <summary>
        /// Switches the toolbar to its "close" state. No service call is made here.
        /// </summary>
        private void oncmdClose(object obj)
        {
            try
            {
                // Closing only changes the toolbar state to "close". Pending edits are neither
                // saved nor reverted here.
                objucButtonControl.EnableDisableActions("close");
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString()
                                                              , MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion     
        
        #region OBERVABLE ITEM SOURCE
        /// <summary>
        /// Assigning a new collection raises a change notification, so the bound category list
        /// refreshes after a reload.
        /// </summary>
        public ObservableCollection<dbmlCommodityCategory> objdbmlCommodityCategory
        {
            get
            {
                return _objdbmlCommodityCategory;
            }
            set
            {
                _objdbmlCommodityCategory = value;
                RaisePropertyChanged("objdbmlCommodityCategory");
            }
        }
       
        public ObservableCollection<dbmlSchemeCategoryView> objdbmlSchemeCategoryView
        {
            get { return _objdbmlSchemeCategoryView; }
            // This setter raises no change notification, so a new collection assigned after
            // binding does not reach the view.
            set { _objdbmlSchemeCategoryView = value; }
        }

        #endregion OBERVABLE ITEM SOURCE
    }
}
