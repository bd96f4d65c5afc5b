/*
 * Builds and sends the workflow submission for a goods issue document, wires the view's commands,
 * reads a double-clicked search-grid row, checks element rights and narrows the workflow list for
 * the chosen action. BindWorkFlow uses _ActionId, the current activity row and intWFSequence to
 * fill dbmlLstWorkFlow and pick WorkFlowId. oncmdSubmitDoc then reads ActionId, WorkFlowId and
 * Remark, turns the first activity row into one or two new activity records and hands them to the
 * service. The service replies asynchronously through WorkFlowActivityInsertCompleted. The command
 * properties are assigned only in InitializeCommands, which also starts three asynchronous
 * lookups. SetSavedDocument expects objreturndbmlGoodsIssue to already hold the saved document's
 * workflow activity.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Common;
using Common.CustomControls;
using Common.SmartePDSService;
using Common.ServiceAgent.CommonWCFAgent;
using Common.ServiceAgent.MasterWCFAgent;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;

namespace CommodityModule.ViewModels
{
     public partial class GoodsIssueViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
     {

         #region Delegate Commands
         /// <summary>
         /// Handler for cmdSubmitDoc: checks the action and workflow selection, builds workflow
         /// activity records from the current activity row and inserts them, but only when loading
         /// detail rows exist.
         /// </summary>
         private void oncmdSubmitDoc(object obj)
         {
             try
             {

                 if (ActionId != null && ActionId != 0 && ActionId != null)
                 {
                     // A revert with no workflow selected is let through on purpose; any other
                     // action without a workflow stops at the message below.
                     if (ActionId == Common.CommonHardCodeFunctions.GetRevertStatus() && (WorkFlowId == null || WorkFlowId == 0))
                     {

                     }
                     else if (ActionId != Common.CommonHardCodeFunctions.GetRevertStatus() && (WorkFlowId == null || WorkFlowId == 0))
                     {
                         commonStatic.MessageBoxInformation("Select WorkFlow");
                         return;
                     }
                     // This collection is what gets sent to the service and holds either one
                     // record or two.
                     ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityViewSubmit = new ObservableCollection<dbmlWorkFlowActivityView>();
                     dbmlWorkFlowActivityView objdbmlWorkFlowActivityViewCurrent = new dbmlWorkFlowActivityView();
                     dbmlWorkFlowActivityView objdbmlWorkFlowActivityViewNext = new dbmlWorkFlowActivityView();

                     // Both records start as field-by-field copies of the first current activity
                     // row, so any field not overwritten below keeps that row's value.
                     GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityViewCurrent);
                     GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityViewNext);

                     // The two-record path runs on any revert, or on a reject while the document
                     // sits on the checked workflow with the highest Sequence. For example, with
                     // checked sequences 1 to 3 and the document on sequence 3, a reject takes
                     // this path; on sequence 2 it takes the single-record path.
                     if ((ActionId == Common.CommonHardCodeFunctions.GetRejectStatus() && this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId == this.objdbmlWorkFlow.Where(itm => (itm.Sequence == this.objdbmlWorkFlow.Max(seq => seq.Sequence)) && itm.IsCheck).FirstOrDefault().WorkFlowId) || ActionId == Common.CommonHardCodeFunctions.GetRevertStatus())
                     {


                         // Ids are reset to 0 so the copy does not carry over the existing row's
                         // identity.
                         objdbmlWorkFlowActivityViewCurrent.WorkFlowActivityId = 0;
                         objdbmlWorkFlowActivityViewCurrent.AuditId = 0;
                         objdbmlWorkFlowActivityViewCurrent.OfficeId = SecurityInfoClient.OfficeId;
                         objdbmlWorkFlowActivityViewCurrent.ActivityPropId = Common.CommonHardCodeFunctions.GetSubmitActivityId();
                         objdbmlWorkFlowActivityViewCurrent.StatusWorkflowId = WorkFlowId;
                         objdbmlWorkFlowActivityViewCurrent.StatusPropertyId = (int)ActionId;
                         // The current record is closed (Active false) and the next record below
                         // is opened, so the step moves from the submitter to a pending step.
                         objdbmlWorkFlowActivityViewCurrent.Active = false;
                         objdbmlWorkFlowActivityViewCurrent.UserId = SecurityInfoClient.UserId;
                         objdbmlWorkFlowActivityViewCurrent.Remark = Remark;

                         objdbmlWorkFlowActivityViewNext.WorkFlowActivityId = 0;
                         objdbmlWorkFlowActivityViewNext.AuditId = 0;
                         objdbmlWorkFlowActivityViewNext.OfficeId = SecurityInfoClient.OfficeId;
                         // The next record is a pending activity on the selected workflow, with no
                         // user assigned yet (UserId 0) and the submitter kept as PriorUserId.
                         objdbmlWorkFlowActivityViewNext.ActivityPropId = Common.CommonHardCodeFunctions.GetPendingActivityId();
                         objdbmlWorkFlowActivityViewNext.WorkFlowId = (int)WorkFlowId;
                         objdbmlWorkFlowActivityViewNext.StatusWorkflowId = WorkFlowId;

                         // A revert gets the revert-pending status so it can be told apart from an
                         // ordinary pending step.
                         if (ActionId == Common.CommonHardCodeFunctions.GetRevertStatus())
                         {
                             objdbmlWorkFlowActivityViewNext.StatusPropertyId = Common.CommonHardCodeFunctions.GetRevertPendingStatus();
                         }
                         else
                         {
                             objdbmlWorkFlowActivityViewNext.StatusPropertyId = Common.CommonHardCodeFunctions.GetPendingStatus();
                         }
                         objdbmlWorkFlowActivityViewNext.Active = true;
                         objdbmlWorkFlowActivityViewNext.PriorUserId = SecurityInfoClient.UserId;
                         objdbmlWorkFlowActivityViewNext.UserId = 0;

                         objdbmlWorkFlowActivityViewNext.Remark = Remark;
                         objdbmlWorkFlowActivityViewSubmit.Add(objdbmlWorkFlowActivityViewCurrent);
                         objdbmlWorkFlowActivityViewSubmit.Add(objdbmlWorkFlowActivityViewNext);
                     }
                     else
                     {
                         // Single-record path: the activity stays active and only its status, user
                         // and remark change; WorkFlowId and StatusWorkflowId keep the copied
                         // values.
                         objdbmlWorkFlowActivityViewCurrent.WorkFlowActivityId = 0;
                         objdbmlWorkFlowActivityViewCurrent.AuditId = 0;
                         objdbmlWorkFlowActivityViewCurrent.OfficeId = SecurityInfoClient.OfficeId;
                         objdbmlWorkFlowActivityViewCurrent.ActivityPropId = Common.CommonHardCodeFunctions.GetSubmitActivityId();
                         objdbmlWorkFlowActivityViewCurrent.StatusPropertyId = (int)ActionId;
                         objdbmlWorkFlowActivityViewCurrent.Active = true;
                         objdbmlWorkFlowActivityViewCurrent.UserId = SecurityInfoClient.UserId;
                         objdbmlWorkFlowActivityViewCurrent.Remark = Remark;
                         objdbmlWorkFlowActivityViewSubmit.Add(objdbmlWorkFlowActivityViewCurrent);
                     }
                     // The operation flag is set before the insert check, so it is set even when
                     // the insert is skipped.
                     strSubmitOperation = "submit";
                     // The insert is skipped when listGoodsIssueLoadingDetail is null or empty. In
                     // that case the user is told and the submit window is closed instead.
                     if (listGoodsIssueLoadingDetail != null && listGoodsIssueLoadingDetail.Count > 0)
                     {
                         // Asynchronous call; the result is handled in
                         // WorkFlowActivityInsertCompleted, not on return.
                         AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityViewSubmit, WorkFlowActivityInsertCompleted);
                        
                     }
                     else
                     {
                         commonStatic.MessageBoxInformation("Goods Issue Loading Detail in Data not available.");
                         ShowSubmitWindow(false);
                     }
                 }
                 else
                 {
                     commonStatic.MessageBoxInformation("Select Action");
                 }
             }
             catch (Exception ex)
             {
                 // Any exception is reported with the assembly, class and method names and the
                 // message; nothing is rethrown.
                 ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                  MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
             }
         }
         #endregion

         #region Generic Events and Methods

        

         /// <summary>
         /// Creates every command the view binds to, pairing each with its handler, then starts the
         /// initial service lookups.
         /// </summary>
         public void InitializeCommands()
         {
             try
             {
                 cmdPrint = new DelegateCommand<object>(oncmdPrint);
                 cmdSearchOperation = new DelegateCommand<object>(oncmdSearchOperation);
                 cmdOpenTokenNo = new DelegateCommand<object>(oncmdOpenTokenNo);

                 cmdLoadingDetail = new DelegateCommand<object>(oncmdLoadingDetail);
                 cmdbtnFPSNo = new DelegateCommand<object>(oncmdbtnFPSNo);
                 cmdAdd = new DelegateCommand<object>(oncmdAdd);
                 
                 // Commands that take typed event args use RelayCommand; commands that take a
                 // plain object parameter use DelegateCommand<object>.
                 cmdtxtTokenNoKeyDown = new RelayCommand<KeyEventArgs>(oncmdtxtTokenNoKeyDown);
                 cmdClosePopUp = new DelegateCommand<object>(oncmdClosePopUp);
                 cmdClosePopUpFPS = new DelegateCommand<object>(oncmdClosePopUpFPS);
                 cmdEdit = new DelegateCommand<object>(oncmdEdit);
                 cmdDelete = new DelegateCommand<object>(oncmdDelete);
                 cmdSave = new DelegateCommand<object>(oncmdSave);
                 cmdCancel = new DelegateCommand<object>(oncmdCancel);
                 cmdSearch = new DelegateCommand<object>(oncmdSearch);
                

                 cmdAccept = new DelegateCommand<object>(oncmdAccept);
                 cmdChangeStatus = new DelegateCommand<object>(oncmdChangeStatus);
                 cmdSubmit = new DelegateCommand<object>(oncmdSubmit);
                 cmdClose = new DelegateCommand<object>(oncmdClose);


                 cmdEditCategoryWise = new DelegateCommand<object>(oncmdEditCategoryWise);
                 cmdSaveCategoryWise = new DelegateCommand<object>(oncmdSaveCategoryWise);
                 cmdCancelCategoryWise = new DelegateCommand<object>(oncmdCancelCategoryWise);

                 cmducButtonControl = new RelayCommand<RoutedEventArgs>(oncmducButtonControl);
                 cmducWorkFlow = new RelayCommand<RoutedEventArgs>(oncmducWorkFlow);
                 cmducAttachment = new RelayCommand<object>(oncmducAttachment);

                 cmdRefreshlkp = new DelegateCommand<object>(oncmdRefreshlkp);
                 cmdMouseDoubleClickPopup = new DelegateCommand<object>(oncmdMouseDoubleClickPopup);
                 cmdGDLoadPop = new RelayCommand<RoutedEventArgs>(oncmdGDLoadPop);
                 cmdReportViewerLoad = new RelayCommand<RoutedEventArgs>(oncmdReportViewerLoad);
                 cmdGDLoadPopFPSNO = new RelayCommand<RoutedEventArgs>(oncmdGDLoadPopFPSNO);
                 cmdEditValueChanged = new RelayCommand<EditValueChangedEventArgs>(oncmdEditValueChanged);
                 cmdDocStatusChange = new DelegateCommand<object>(oncmdDocStatusChange);
                 cmdSubmitDoc = new DelegateCommand<object>(oncmdSubmitDoc);
                 cmdRCTabItemChanged = new RelayCommand<object>(oncmdRCTabItemChanged);
                 // Three asynchronous service calls start here, after the commands exist; their
                 // results arrive later through the named completion callbacks.
                 Agent.GetServerDate(GetServerDateCompleted);
                 Agent.MDMContractorGetAll(MDMContractorGetAllCompleted);
                 Agent.ICDSContractorGetAll(ICDSContractorGetAllCompleted);
             }
             catch (Exception ex)
             {
                 ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                 MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                   MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
             }

         }

         #endregion
         #region Search Button
         /// <summary>
         /// Exposes the double-click command for the search grid. It can be set only from inside
         /// the class.
         /// </summary>
         public System.Windows.Input.ICommand cmdMouseDoubleClickSearch
         {
             get { return _cmdMouseDoubleClickSearch; }
             private set { _cmdMouseDoubleClickSearch = value; }
         }


         private void oncmdGDLoadSearch(RoutedEventArgs obj)
         {
         }
         private void ShowSearchWindow(bool blnShow)
         {
             try
             {
                 if (blnShow)
                 {
                 }
                 else
                 {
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
         /// On a double-click in the grdOpenToken grid, takes GoodsIssueId from the focused row
         /// into intPkGoodsIssueId.
         /// </summary>
         private void oncmdMouseDoubleClickSearch(object obj)
         {
             try
             {
                 if (obj != null)
                 {
                     GridControl objGrd = obj as GridControl;
                     Type objType = obj.GetType();
                     // The check compares the runtime type name exactly, so only an object whose
                     // type is named GridControl passes, not a subclass of it.
                     if (objType.Name == "GridControl")
                     {
                         if (objGrd.Name == "grdOpenToken")
                         {
                             // A negative FocusedRowHandle means no data row is focused; a null
                             // cell value is also rejected before the int cast.
                             if (objGrd.View.FocusedRowHandle >= 0 && objGrd.GetFocusedRowCellValue("GoodsIssueId") != null)
                             {
                                 intPkGoodsIssueId = (int)(objGrd.GetFocusedRowCellValue("GoodsIssueId"));
                             }
                             else
                             {
                                 ShowSearchWindow(true);
                             }
                         }
                     }
                 }
                 // Runs after every branch, including the ShowSearchWindow(true) call above, so
                 // the search window always ends up asked to hide.
                 ShowSearchWindow(false);
             }
             catch (Exception ex)
             {
                 ShowSearchWindow(false);
                 ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                 MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                   MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
             }
         }
         #endregion
        #region Private Methods
         /// <summary>
         /// Returns true only when the add-rights link list is non-null and holds at least one link
         /// for the goods issue loading detail element.
         /// </summary>
         private bool IsRightsForAdd()
         {
             bool blnReturn = false;
             if (objdbmlBPWFElementLinkViewForAdd != null)
             {
                 if (objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == Common.CommonHardCodeFunctions.GetGoodIssueLodingDetailElementId()).ToList().Count > 0)
                 {
                     blnReturn = true;
                 }
             }
             return blnReturn;
         }
         /// <summary>
         /// Same test as IsRightsForAdd but against objdbmlBPWFElementLinkView; returns false when
         /// that list is null or has no matching link.
         /// </summary>
         private bool IsRightsForEdit()
         {
             bool blnEditReturn = false;
             if (objdbmlBPWFElementLinkView != null)
             {
                 if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == Common.CommonHardCodeFunctions.GetGoodIssueLodingDetailElementId()).ToList().Count > 0)
                 {
                     blnEditReturn = true;
                 }
             }
             return blnEditReturn;
         }
         /// <summary>
         /// Moves grid focus to the column with the given field name and opens its editor, so
         /// typing goes straight into that cell.
         /// </summary>
         private void SetFocusedGridColumn(string strColumnFieldName)
         {
             this.propGrd.CurrentColumn = this.propGrd.Columns[strColumnFieldName];
             this.propGrd.View.ShowEditor();
         }
         /// <summary>
         /// Refreshes the screen after a save: turns on attachments when rights allow, takes the
         /// saved workflow activity and moves the workflow and button controls to match.
         /// </summary>
         private void SetSavedDocument()
         {
             try
             {
                 // The same element-rights test as IsRightsForEdit, but with no null check on the
                 // list.
                 if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == Common.CommonHardCodeFunctions.GetGoodIssueLodingDetailElementId()).ToList().Count > 0)
                     objucAttachment.EnabledControl = true;

                 // The saved document's activity list replaces the local one, and later submits
                 // copy from it.
                 objdbmlWorkFlowActivityView = objreturndbmlGoodsIssue.objdbmlWorkFlowActivityView;
                 // The workflow control is fed the business process, document id and the first
                 // activity row's workflow, status and user.
                 objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, intPkGoodsIssueId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);

                 // Switches the button control to its "accept" action set.
                 objucButtonControl.EnableDisableActions("accept");
             }
             catch (Exception)
             {
                 // Exceptions are rethrown to the caller, which does the reporting.
                 throw;
             }
         }
       
         /// <summary>
         /// Fills dbmlLstWorkFlow with the workflow steps allowed for the chosen action and picks
         /// WorkFlowId. The list is editable only on revert.
         /// </summary>
         void BindWorkFlow()
         {
             // Reset first, so the workflow picker stays locked unless the revert branch below
             // unlocks it.
             EnabledWF = false;
             // Nothing changes when no action is chosen or the workflow list is null or empty; the
             // picker stays locked and the list and WorkFlowId keep their values.
             if (_ActionId != null && objdbmlWorkFlow != null && objdbmlWorkFlow.Count > 0)
             {
                 // When forwarding or approving while the document is already on the
                 // highest-Sequence workflow, the list is reduced to that same workflow. Unlike
                 // the submit check, IsCheck is not considered here.
                 if (((_ActionId == Common.CommonHardCodeFunctions.GetForwardStatus()) || (_ActionId == Common.CommonHardCodeFunctions.GetApproveStatus())) && (this.objdbmlWorkFlowActivityView != null && this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId == objdbmlWorkFlow.Where(itm => itm.Sequence == objdbmlWorkFlow.Max(seq => seq.Sequence)).FirstOrDefault().WorkFlowId))
                 {
                     dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.WorkFlowId == this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId));
                     WorkFlowId = this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
                 }
                 else
                 {
                     if (((_ActionId == Common.CommonHardCodeFunctions.GetForwardStatus()) || (_ActionId == Common.CommonHardCodeFunctions.GetApproveStatus())))
                     {
                         // Forward or approve offers the next step. For example, intWFSequence 2
                         // gives the sequence 3 workflows. If none exist, WorkFlowId keeps its
                         // previous value.
                         dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence == intWFSequence + 1));
                         if (dbmlLstWorkFlow.Count > 0)
                             WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                     }
                     if (_ActionId == Common.CommonHardCodeFunctions.GetRevertStatus())
                     {
                         // Revert offers every earlier step (for sequence 3: steps 1 and 2),
                         // unlocks the picker and clears WorkFlowId, so the user must choose.
                         dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence < intWFSequence));
                         EnabledWF = true;
                         WorkFlowId = null;
                     }
                     if (_ActionId == Common.CommonHardCodeFunctions.GetRejectStatus())
                     {
                         // Reject offers the workflows at the current sequence and selects the
                         // first one, if any.
                         dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence == intWFSequence));
                         if (dbmlLstWorkFlow.Count > 0)
                             WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                     }
                 }
             }
         }
         #endregion
     }
}
