/*
 * Runs the toolbar commands of the indent planner screen: edit, delete, save, search, cancel,
 * accept or release, change status, submit and close. The handlers share the view model's header
 * row, its detail and summary lists, and the current workflow activity rows. They persist changes
 * through AgentCommodity or AgentCommon, then pass an action name to
 * objucButtonControl.EnableDisableActions to switch the toolbar state. IsAddHeader and
 * IsEditHeader decide whether Save inserts or edits, and whether Cancel clears the form or
 * restores it from the Global copies. Workflow actions copy the first current activity row into
 * new rows and set strSubmitOperation before the asynchronous insert or edit call.
 */
using System;
using System.Linq;
using System.Reflection;
using GalaSoft.MvvmLight.Command;
using System.Windows.Input;
using System.Collections.ObjectModel;
using Common;
using CommodityModule.Views;
using Microsoft.Practices.Prism.Commands;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using DevExpress.Xpf.Grid;
using Common.SmartePDSService;




namespace CommodityModule.ViewModels
{
    public partial class NewIndentPlannerViewModel : VMbase, Microsoft.Practices.Prism.Regions.IConfirmNavigationRequest, Microsoft.Practices.Prism.Regions.INavigationAware
    {
        #region Local Variable
         /// <summary>
         /// Puts the screen into edit mode: unlocks the header edit flag, attachments, grid editing
         /// and the Get Requirement button, and switches the toolbar to its "edit" state.
         /// </summary>
         private void oncmdEdit(object obj)
        {
            try
            {
                // Edit is allowed only when the element link view contains the indent planner
                // header element; otherwise the command does nothing.
                if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIndentPlannerHeaderElementId()).ToList().Count > 0)
                {
                    // Finds the workflow step matching the WorkFlowId of the first current
                    // activity row. If either lookup finds nothing, the next line throws, and the
                    // catch below reports it.
                    var objWF = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();
                    // While the document sits on an inspection-type workflow step, Edit returns
                    // silently and leaves the screen unchanged.
                    if (objWF.PropertyId == CommonHardCodeFunctions.GetInspectionWorkFlowTypeId())
                    {
                        return;
                    }
                    objucButtonControl.EnableDisableActions("edit");
                    IsAddHeader = false;
                    IsEditHeader = true;
                    // EnableControl is set to false in edit mode as well as in the other modes, so
                    // it is not the flag that unlocks the header fields here; IsEditHeader and
                    // AllowGridEdit are.
                    EnableControl = false;
                    IsEnabledbtnGetRequirment = true;
                    objucAttachment.EnabledControl = true;
                    AllowGridEdit = true;

                    // Broadcasts the string "txtFileNo" through the MVVM Light messenger, using
                    // "NewIndentPlannerViewModel" as the token, so only recipients registered with
                    // that token receive it.
                    Messenger.Default.Send<string>("txtFileNo", "NewIndentPlannerViewModel");
                }
            }
            catch (Exception ex)
            {
                // The same reporting pattern appears in every handler: it passes the assembly
                // name, the declaring type name, the method name and the exception message to the
                // shared message-box handler, and nothing is rethrown.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                   MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

         /// <summary>
         /// Deletes the loaded indent planner after a confirmation. Nothing happens when no header
         /// row is loaded or the user answers No.
         /// </summary>
         private void oncmdDelete(object obj)
         {
             try
             {


                 if (objdbmlIndentPlannerRow != null)
                 {

                     if (commonStatic.MessageBoxConfirmation("Do you want to Delete.") == MessageBoxResult.Yes)
                     {
                         isBusy = true;
                         // The delete call is synchronous. A StatusId of 1 is the only result
                         // treated as success; any other status shows the Status text returned by
                         // the service.
                         var objreturnStatus = AgentCommodity.IndentPlannerDelete(objdbmlIndentPlannerRow.IndentPlannerId);
                         if (objreturnStatus.objdbmlStatus.StatusId == 1)
                         {
                             objucButtonControl.EnableDisableActions("delete");
                             // On success the form is cleared and the toolbar switches to its
                             // "delete" state; isBusy is reset on every path, including the catch.
                             ClearAll();
                             isBusy = false;
                             commonStatic.MessageBoxInformation("Delete Successfully!");
                         }
                         else
                         {
                             isBusy = false;
                             commonStatic.MessageBoxError(objreturnStatus.objdbmlStatus.Status);
                         }
                     }

                 }
             }
             catch (Exception ex)
             {
                 isBusy = false;
                 ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
               MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
             }
         }


         /// <summary>
         /// Saves the header, detail, godown summary and commodity summary together as one
         /// returndbmlIndentPlanner package. It inserts when IsAddHeader is set and edits when
         /// IsEditHeader is set; if neither is set, nothing is sent after the confirmation.
         /// </summary>
         private void oncmdSave(object obj)
         {
             try
             {
                 // CheckValidateHeader gates the whole save. If it fails, no confirmation is shown
                 // and nothing is sent.
                 if (CheckValidateHeader())
                 {
                     ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityViewList = new ObservableCollection<dbmlWorkFlowActivityView>();

                     returndbmlIndentPlanner objIndentPlanner = new returndbmlIndentPlanner();
                     ObservableCollection<dbmlIndentPlanner> objdbmlIndentPlannerlist = new ObservableCollection<dbmlIndentPlanner>();
                     // The service package carries the header as a one-element list that wraps the
                     // current objdbmlIndentPlannerRow; the three child lists are passed as the
                     // live collections, not copies.
                     objdbmlIndentPlannerlist.Add(objdbmlIndentPlannerRow);
                     objIndentPlanner.objdbmlIndentPlanner = objdbmlIndentPlannerlist;
                     objIndentPlanner.objdbmlIndentPlannerDetail = objdbmlIndentPlannerDetailList;
                     objIndentPlanner.objdbmlIndentPlannerGodownSummary = objdbmlIndentPlannerGodownSummaryList;
                     objIndentPlanner.objdbmlIndentPlannerCommoditySummary = objdbmlIndentPlannerCommoditySummaryList;

                     #region IsAddHeader
                     if (commonStatic.MessageBoxConfirmation("Do you want to Save") == MessageBoxResult.Yes)
                     {
                         if (IsAddHeader)
                         {
                             isBusy = true;
                             // SetValue runs after the user confirms and before the package is
                             // sent. It therefore acts on the same row and list objects that were
                             // already placed in objIndentPlanner above.
                             SetValue();

                             var objreturndbmlIndentPlanner = AgentCommodity.IndentPlannerInsert(objIndentPlanner);
                             if (objreturndbmlIndentPlanner.objdbmlStatus.StatusId == 1)
                             {
                                 // Clearing both mode flags puts the screen back into view mode
                                 // once the insert reports StatusId 1.
                                 IsAddHeader = IsEditHeader = false;
                                 objucButtonControl.EnableDisableActions("save");
                                 // The new primary key from objdbmlPKTable is kept in
                                 // intPKIndentPlannerId and used to reload the saved planner
                                 // asynchronously, with IndentPlannerGetByIndentPlannerIdCompleted
                                 // as the callback.
                                 intPKIndentPlannerId = objreturndbmlIndentPlanner.objdbmlPKTable.PKTableId;
                                 AgentCommodity.IndentPlannerGetByIndentPlannerId(intPKIndentPlannerId, IndentPlannerGetByIndentPlannerIdCompleted);

                                 commonStatic.MessageBoxInformation("Data Saved Successfully!");
                             }
                             else
                             {
                                 isBusy = false;
                                 commonStatic.MessageBoxError(objreturndbmlIndentPlanner.objdbmlStatus.Status);
                             }
                         }
                         #endregion

                         #region IsEditHeader
                         else if (IsEditHeader)
                         {
                             isBusy = true;
                             SetValue();
                             // This assigns the same collection object, not a copy, so the field
                             // changes on the following lines modify the first row of
                             // objdbmlWorkFlowActivityView itself.
                             objdbmlWorkFlowActivityViewList = objdbmlWorkFlowActivityView;
                             // WorkFlowActivityId and AuditId are set to 0, and the activity is
                             // stamped with the current office, the current user and the Edit
                             // activity id. This row goes with the edit call as the workflow
                             // activity for the change.
                             objdbmlWorkFlowActivityViewList.FirstOrDefault().WorkFlowActivityId = 0;
                             objdbmlWorkFlowActivityViewList.FirstOrDefault().AuditId = 0;
                             objdbmlWorkFlowActivityViewList.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                             objdbmlWorkFlowActivityViewList.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetEditActivityId();
                             objdbmlWorkFlowActivityViewList.FirstOrDefault().Active = true;
                             objdbmlWorkFlowActivityViewList.FirstOrDefault().UserId = SecurityInfoClient.UserId;
                             objIndentPlanner.objdbmlWorkFlowActivityView = objdbmlWorkFlowActivityViewList;

                             var objreturndbmlIndentPlanner = AgentCommodity.IndentPlannerEdit(objIndentPlanner);
                             // A null result is checked before its status is read. In the else
                             // branch, however, the Status text is read from that same result.
                             if (objreturndbmlIndentPlanner != null && objreturndbmlIndentPlanner.objdbmlStatus.StatusId == 1)
                             {
                                 objucButtonControl.EnableDisableActions("save");
                                 EnableControl = false;
                                 AllowGridEdit = false;
                                 // The planner id for the reload is taken from the view model's
                                 // objreturndbmlIndentPlanner field, through this., rather than
                                 // from the edit result held in the local variable of the same
                                 // name.
                                 intPKIndentPlannerId = this.objreturndbmlIndentPlanner.objdbmlIndentPlanner.FirstOrDefault().IndentPlannerId;
                                 AgentCommodity.IndentPlannerGetByIndentPlannerId(intPKIndentPlannerId, IndentPlannerGetByIndentPlannerIdCompleted);
                                 isBusy = false;
                                 commonStatic.MessageBoxInformation("Data Saved Successfully!");
                             }
                             else
                             {
                                 isBusy = false;
                                 commonStatic.MessageBoxError(objreturndbmlIndentPlanner.objdbmlStatus.Status);
                             }
                         }
                     }

                     #endregion

                 }
             }
             catch (Exception ex)
             {
                 isBusy = false;
                 ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                 MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
             }

         }
      
         /// <summary>
         /// Opens the search dialog; selection and loading happen outside this handler.
         /// </summary>
         private void oncmdSearch(object obj)
         {
             try
             {
                 ShowSearchWindow(true);
             }
             catch (Exception ex)
             {
                 ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                 MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
             }
         }

         /// <summary>
         /// Leaves add or edit mode. Both branches clear IsAddHeader and IsEditHeader, so at most
         /// one of them runs in a single call.
         /// </summary>
         private void oncmdCancel(object obj)
         {
             try
             {
                 if (IsAddHeader)
                 {
                     // Cancelling an add discards the unsaved entry by clearing the form, because
                     // there is nothing saved to restore.
                     ClearAll();
                     objucButtonControl.EnableDisableActions("addcancel");
                     IsAddHeader = false;
                     IsEditHeader = false;
                     EnableControl = false;
                     AllowGridEdit = false;
                     IsEnabledbtnGetRequirment = false;
                 }

                 if (IsEditHeader)
                 {
                     objucButtonControl.EnableDisableActions("editcancel");
                     IsAddHeader = false;
                     IsEditHeader = false;
                     EnableControl = false;
                     AllowGridEdit = false;
                     IsEnabledbtnGetRequirment = false;
                     // Cancelling an edit copies the Global snapshots back into the working header
                     // row and lists. The first argument is the source, the same order used in
                     // oncmdAccept, so unsaved grid and header changes are overwritten.
                     GeneralColl<dbmlIndentPlanner>.CopyObject(objGlobaldbmlIndentPlannerRow, objdbmlIndentPlannerRow);
                     GeneralColl<dbmlIndentPlannerDetail>.CopyCollection(objGlobaldbmlIndentPlannerDetailList, objdbmlIndentPlannerDetailList);
                     GeneralColl<dbmlIndentPlannerGodownSummary>.CopyCollection(objGLobaldbmlIndentPlannerGodownSummaryList, objdbmlIndentPlannerGodownSummaryList);
                     GeneralColl<dbmlIndentPlannerCommoditySummary>.CopyCollection(objGlobaldbmlIndentPlannerCommoditySummaryList, objdbmlIndentPlannerCommoditySummaryList);

                 }
             }
             catch (Exception ex)
             {
                 ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                 MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
             }
         }




         /// <summary>
         /// Handles two workflow steps from one button. An unassigned pending or revert-pending
         /// activity is accepted by the current user; an open activity owned by the current user is
         /// released back to the pool. In any other state the command does nothing.
         /// </summary>
         private void oncmdAccept(object obj)
         {
             try
             {
                 // Starts empty and receives one row for Accept or two rows for Release.
                 ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityViewList = new ObservableCollection<dbmlWorkFlowActivityView>();

                 if (objdbmlWorkFlowActivityView != null)
                 {
                     dbmlWorkFlowActivityView objLastPendingRow = new dbmlWorkFlowActivityView();
                     dbmlWorkFlowActivityView objPendingRow = new dbmlWorkFlowActivityView();
                     // Both work rows start as field copies of the first current activity row, so
                     // WorkFlowId and the other values not set below carry over from the existing
                     // activity.
                     GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objLastPendingRow);
                     GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objPendingRow);


                     // UserId 0 marks an activity that nobody has taken yet; only such rows can be
                     // accepted.
                     if ((objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetPendingStatus() ||
                         objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetRevertPendingStatus()) &&
                         objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
                     {
                         if (commonStatic.MessageBoxConfirmation("Do You Want to Accept?") == MessageBoxResult.Yes)
                         {
                             // strSubmitOperation records which operation was sent, for use when
                             // the asynchronous call completes.
                             strSubmitOperation = "accept";
                             // Accept keeps the existing WorkFlowActivityId and sends the row
                             // through WorkFlowActivityEdit. The same activity is updated to Open,
                             // assigned to the current user and tagged with the Accept activity.
                             objLastPendingRow.OfficeId = SecurityInfoClient.OfficeId;
                             objLastPendingRow.ActivityPropId = CommonHardCodeFunctions.GetAcceptActivityId();
                             objLastPendingRow.StatusPropertyId = CommonHardCodeFunctions.GetOpenStatus();
                             objLastPendingRow.Active = true;
                             objLastPendingRow.UserId = SecurityInfoClient.UserId;
                             objdbmlWorkFlowActivityViewList.Add(objLastPendingRow);

                             AgentCommon.WorkFlowActivityEdit(objdbmlWorkFlowActivityViewList, WorkFlowActivityEditCompleted);
                         }
                     }
                     else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus() &&
                        objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                     {
                         if (commonStatic.MessageBoxConfirmation("Do You Want to Release?") == MessageBoxResult.Yes)
                         {
                             // Release inserts two new rows, so both get WorkFlowActivityId and
                             // AuditId 0. The first closes the current hold with the Release
                             // status and Active false; the second reopens the step as Pending,
                             // Active, with UserId 0, so any user can accept it again.
                             strSubmitOperation = "release";
                             objLastPendingRow.WorkFlowActivityId = 0;
                             objLastPendingRow.AuditId = 0;
                             objLastPendingRow.OfficeId = SecurityInfoClient.OfficeId;
                             objLastPendingRow.ActivityPropId = CommonHardCodeFunctions.GetReleaseActivityId();
                             objLastPendingRow.StatusPropertyId = CommonHardCodeFunctions.GetReleaseStatus();
                             objLastPendingRow.Active = false;
                             objLastPendingRow.UserId = SecurityInfoClient.UserId;
                             objPendingRow.WorkFlowActivityId = 0;
                             objPendingRow.AuditId = 0;
                             objPendingRow.OfficeId = SecurityInfoClient.OfficeId;
                             objPendingRow.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                             objPendingRow.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                             objPendingRow.Active = true;
                             objPendingRow.UserId = 0;
                             objdbmlWorkFlowActivityViewList.Add(objLastPendingRow);
                             objdbmlWorkFlowActivityViewList.Add(objPendingRow);


                             AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityViewList, WorkFlowActivityInsertCompleted);

                         }
                     }

                 }
             }
             catch (Exception ex)
             {
                 ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                 MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
             }
         }

         private void oncmdChangeStatus(object obj)
         {
             try
             {
                 // Loads the hold status choices and clears the previous hold action and remark,
                 // so the change-status dialog always opens blank.
                 lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListHold();
                 HoldActionId = null;
                 HoldRemark = null;
                 ShowChangeStatusWindow(true);

             }
             catch (Exception ex)
             {
                 ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                 MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
             }
         }

         /// <summary>
         /// Prepares the submit dialog for the current workflow step. The status list offered
         /// depends on the step's PropertyId: create steps get the create list, approve and final
         /// steps get the approve list, and every other step gets the general list.
         /// </summary>
         private void oncmdSubmit(object obj)
         {
             try
             {
                 int intWFPropertyId;
                 if (objdbmlWorkFlowActivityView != null)
                 {
                     // Sequence and PropertyId are read with .Value; a step with a null Sequence
                     // or PropertyId throws here and is reported by the catch. intWFSequence is
                     // stored on the view model rather than locally.
                     intWFSequence = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().Sequence.Value;
                     intWFPropertyId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;
                     if (intWFPropertyId == CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                     {
                         lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListCreate();
                     }
                     else if (intWFPropertyId == CommonHardCodeFunctions.GetApproveWorkTypeFlowId() ||
                         intWFPropertyId == CommonHardCodeFunctions.GetFinalWorkFlowTypeId())
                     {
                         lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListApprove();
                     }
                     else
                     {
                         lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusList();
                     }
                     // WorkFlowId and Remark are reset, and ActionId defaults to the first status
                     // in the chosen list. An empty list makes FirstOrDefault return null, and
                     // reading StatusId then throws.
                     WorkFlowId = null;
                     Remark = null;
                     ActionId = lstActivityStatus.FirstOrDefault().StatusId;
                     ShowSubmitWindow(true);
                 }
             }
             catch (Exception ex)
             {
                 ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                 MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
             }
         }


        #endregion
        #region Submit Document


         /// <summary>
         /// Command bound to the submit dialog's confirm action; it can be set only from inside the
         /// view model.
         /// </summary>
         public ICommand cmdSubmitDoc
         {
             get { return _cmdSubmitDoc; }
             private set { _cmdSubmitDoc = value; }
         }

        /// <summary>
        /// Shows the submit dialog when blnShow is true and hides it when it is false; failures are
        /// reported, not thrown.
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
             catch (System.Exception ex)
             {
                 ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                 MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
             }
         }

         /// <summary>
         /// Writes the action chosen in the submit dialog as workflow activity rows and inserts
         /// them asynchronously. A null or zero ActionId only shows "Select Action".
         /// </summary>
         private void oncmdSubmitDoc(object obj)
         {
             try
             {
                 if (ActionId != 0 && ActionId != null)
                 {
                     // Revert must name the workflow step to go back to. Without a WorkFlowId, or
                     // with 0, the user is prompted and nothing is sent.
                     if ((ActionId == CommonHardCodeFunctions.GetRevertStatus()) && (WorkFlowId == null || WorkFlowId == 0))
                     {
                         commonStatic.MessageBoxInformation("Select WorkFlow");
                         return;
                     }
                     ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityViewList = new ObservableCollection<dbmlWorkFlowActivityView>();
                     dbmlWorkFlowActivityView objCurrentRow = new dbmlWorkFlowActivityView();
                     dbmlWorkFlowActivityView objNewRow = new dbmlWorkFlowActivityView();
                     // Both rows begin as copies of the first current activity row and are then
                     // changed into new records on the lines below.
                     GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objCurrentRow);
                     GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objNewRow);

                     // Two rows are written for an action other than Reject on a step after the
                     // first (Sequence 1), and for Revert on any step. A Reject, or another action
                     // on the first step, is written as one active row.
                     if ((ActionId != CommonHardCodeFunctions.GetRejectStatus() &&
                         objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId != objdbmlWorkFlow.Where(itm => itm.Sequence == 1).FirstOrDefault().WorkFlowId) ||
                         ActionId == CommonHardCodeFunctions.GetRevertStatus())
                     {
                         // The current row is written as a new, inactive record that carries the
                         // chosen status, the acting user, the remark and the target step in
                         // StatusWorkflowId, so it closes the current step.
                         objCurrentRow.WorkFlowActivityId = 0;
                         objCurrentRow.AuditId = 0;
                         objCurrentRow.OfficeId = SecurityInfoClient.OfficeId;
                         objCurrentRow.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                         objCurrentRow.StatusWorkflowId = WorkFlowId;
                         objCurrentRow.StatusPropertyId = (int)ActionId;
                         objCurrentRow.Active = false;
                         objCurrentRow.UserId = SecurityInfoClient.UserId;
                         objCurrentRow.Remark = Remark;

                         // The new row opens the target step in WorkFlowId as an active,
                         // unassigned (UserId 0) pending record. PriorUserId keeps who sent it.
                         // For example, with ActionId equal to the revert status, its
                         // StatusPropertyId becomes revert-pending rather than pending.
                         objNewRow.WorkFlowActivityId = 0;
                         objNewRow.AuditId = 0;
                         objNewRow.OfficeId = SecurityInfoClient.OfficeId;
                         objNewRow.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                         // The cast of the nullable WorkFlowId throws when it is null; the catch
                         // below then reports the error and no rows are inserted.
                         objNewRow.WorkFlowId = (int)WorkFlowId;
                         objNewRow.StatusWorkflowId = WorkFlowId;
                         if (ActionId == CommonHardCodeFunctions.GetRevertStatus())
                         {
                             objNewRow.StatusPropertyId = CommonHardCodeFunctions.GetRevertPendingStatus();
                         }
                         else
                         {
                             objNewRow.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                         }

                         objNewRow.Active = true;
                         objNewRow.PriorUserId = SecurityInfoClient.UserId;
                         objNewRow.UserId = 0;
                         objNewRow.Remark = Remark;

                         objdbmlWorkFlowActivityViewList.Add(objCurrentRow);
                         objdbmlWorkFlowActivityViewList.Add(objNewRow);
                     }
                     else
                     {
                         // In the single-row case StatusWorkflowId and WorkFlowId are not
                         // assigned, so they keep the values copied from the current activity, and
                         // the row stays active.
                         objCurrentRow.WorkFlowActivityId = 0;
                         objCurrentRow.AuditId = 0;
                         objCurrentRow.OfficeId = SecurityInfoClient.OfficeId;
                         objCurrentRow.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                         objCurrentRow.StatusPropertyId = (int)ActionId;
                         objCurrentRow.Active = true;
                         objCurrentRow.UserId = SecurityInfoClient.UserId;
                         objCurrentRow.Remark = Remark;

                         objdbmlWorkFlowActivityViewList.Add(objCurrentRow);
                     }

                     // Marks the operation as "submit" before the asynchronous insert, which uses
                     // the same completion callback as Release.
                     strSubmitOperation = "submit";

                     AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityViewList, WorkFlowActivityInsertCompleted);

                   

                 }
                 else
                 {
                     commonStatic.MessageBoxInformation("Select Action");
                 }
             }
             catch (Exception ex)
             {
                 ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                 MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
             }
         }
        #endregion

        #region For Grid Control GridValidation

         /// <summary>
         /// Command raised when the grid finishes loading; the grid it receives is kept for later
         /// use by the view model.
         /// </summary>
         public RelayCommand<object> cmdGrdLoaded
         {
             get { return _cmdGrdLoaded; }
             private set { _cmdGrdLoaded = value; }
         }

         private void oncmdGrdLoaded(object obj)
         {
            // The "as" cast stores null when the argument is not a DevExpress GridControl. This
            // handler has no exception handling.
            propGrd = obj as DevExpress.Xpf.Grid.GridControl;
          
         }

         /// <summary>
         /// validation of each row of the grid control
         /// </summary>
         public RelayCommand<GridRowValidationEventArgs> cmdValidateRow
         {
             // Backing field for the row validation command; it is assigned only from inside the
             // view model.
             get { return _cmdValidateRow; }
             private set { _cmdValidateRow = value; }
         }


        #endregion


        #region Common
         /// <summary>
         /// Close changes only the toolbar state, through the "close" action; it does not clear
         /// data or ask about unsaved changes.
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
                MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
             }
         }
        #endregion
        
    }
}
