/*
 * Drives the goods receipt screen's workflow submit step, its search pop-ups, its command wiring
 * and its workflow-load callback. InitializeCommands binds each command property to its handler.
 * The Load commands capture each pop-up control from the event source the first time it loads, and
 * the Show methods later open or hide that same control. Submitting takes two steps: oncmdSubmit
 * checks the document, picks the action list for the current workflow step and opens the submit
 * dialog; oncmdSubmitDoc then turns ActionId, WorkFlowId and Remark into one or two activity
 * records and sends them to WorkFlowActivityInsert. WorkFlowGetByBPIdCompleted stores the
 * process's workflow steps in objdbmlWorkFlow, which both submit handlers query.
 */
using System;
using System.Windows;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight;
using DevExpress.Xpf.Grid;
using Common;
using Common.SmartePDSService;
using Common.ServiceAgent.CommodityWCFAgent;
using Common.ServiceAgent.CommonWCFAgent;
using CommodityModule.ChildWindow;
using Common.ServiceAgent.MasterWCFAgent;
using Common.WCFDataServiceRefrence;
using Common.CustomControls;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using System.Data.Services.Client;
using GalaSoft.MvvmLight.Messaging;
using DevExpress.Xpf.Core;

namespace CommodityModule.ViewModels
{
    public partial class GoodsReceiptViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Initialization
        /// <summary>
        /// First half of the submit flow: it prepares and opens the submit dialog and sends nothing
        /// itself. oncmdSubmitDoc does the sending.
        /// </summary>
        private void oncmdSubmit(object obj)
        {
            try
            {
                // With no current activity rows there is no workflow step to submit from, so the
                // command does nothing.
                if (objdbmlWorkFlowActivityView != null)
                {
                    // Submitting is blocked while an unloading detail is being added, edited or
                    // deleted.
                    if (IsAddUnLoadingDetail || IsEditUnLoadingDetail || IsDeleteUnLoadingDetail)
                    {
                        commonStatic.MessageBoxInformation("Document is in Unloading mode.");
                    }
                    else
                    {
                        // Finds the workflow step whose WorkFlowId matches the first current
                        // activity row and keeps its Sequence in intWFSequence. For example, if
                        // that row has WorkFlowId 7, the step with WorkFlowId 7 supplies both this
                        // value and the PropertyId on the next line.
                        intWFSequence = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().Sequence.Value;
                        int intPropertyID = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;
                        // The action list and dialog are prepared only when CheckValidateSubmitDoc
                        // accepts the document.
                        if (CheckValidateSubmitDoc())
                        {
                            // The step's property type chooses which statuses the dialog offers. A
                            // Create step gets the create list, Approve and Final steps share the
                            // approve list, and any other type gets the general list.
                            if (intPropertyID == CommonHardCodeFunctions.GetCreateWorkFlowTypeId()) //Create
                            {
                                lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListCreate();
                            }
                            else if (intPropertyID == CommonHardCodeFunctions.GetApproveWorkTypeFlowId() || intPropertyID == CommonHardCodeFunctions.GetFinalWorkFlowTypeId()) //Approve
                            {
                                lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListApprove();
                            }
                            else
                            {
                                lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusList();
                            }

                            // Clears the values left by an earlier submit, so that oncmdSubmitDoc
                            // reads only what is chosen this time.
                            this.WorkFlowId = null;
                            this.Remark = null;
                            // Preselects the first status in the chosen list as the action.
                            this.ActionId = lstActivityStatus.FirstOrDefault().StatusId;
                            ShowSubmitWindow(true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Passes the "close" action to the button control, which sets the state of the toolbar
        /// buttons.
        /// </summary>
        private void oncmdClose(object obj)
        {
            try
            {
                objucButtonControl.EnableDisableActions("close");
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Assigned only in InitializeCommands, because the setter is private; runs oncmdSubmitDoc.
        /// </summary>
        public ICommand cmdSubmitDoc
        {
            get { return _cmdSubmitDoc; }
            private set { _cmdSubmitDoc = value; }
        }
        /// <summary>
        /// Opens or hides the submit dialog held in objucSubmitWindow.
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Second half of the submit flow. It builds activity records from the dialog values
        /// ActionId, WorkFlowId and Remark and sends them in one WorkFlowActivityInsert call.
        /// </summary>
        private void oncmdSubmitDoc(object obj)
        {
            try
            {
                // A null or zero ActionId counts as no action chosen.
                if (ActionId != null && ActionId != 0)
                {
                    // Revert needs a target workflow step, so WorkFlowId must be set and non-zero.
                    if (ActionId == CommonHardCodeFunctions.GetRevertStatus() && (WorkFlowId == null || WorkFlowId == 0))
                    {
                        commonStatic.MessageBoxInformation("Select WorkFlow");
                    }
                    else
                    {
                        // Both records start as copies of the first current activity row, so they
                        // keep its document fields, and only the workflow fields are overwritten
                        // below.
                        ObservableCollection<dbmlWorkFlowActivityView> collWorkFlowActivity = new ObservableCollection<dbmlWorkFlowActivityView>();
                        dbmlWorkFlowActivityView objdbmlWorkFlowActivityView_Submit = new dbmlWorkFlowActivityView();
                        dbmlWorkFlowActivityView objdbmlWorkFlowActivityView_Pending = new dbmlWorkFlowActivityView();
                        GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityView_Submit);
                        GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityView_Pending);

                        // Precedence groups this as (Reject and the current step is the Create
                        // step) or Revert. Rejecting at the Create step, or reverting from any
                        // step, writes two records. For example, Reject at an approve step takes
                        // the else branch and writes one record.
                        if (ActionId == CommonHardCodeFunctions.GetRejectStatus() && (objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId == objdbmlWorkFlow.Where(itm => itm.PropertyId == CommonHardCodeFunctions.GetCreateWorkFlowTypeId()).FirstOrDefault().WorkFlowId) || ActionId == CommonHardCodeFunctions.GetRevertStatus())
                        {
                            // Zeroing these ids keeps the copy from carrying the current
                            // activity's ids.
                            objdbmlWorkFlowActivityView_Submit.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityView_Submit.AuditId = 0;
                            objdbmlWorkFlowActivityView_Submit.OfficeId = SecurityInfoClient.OfficeId;
                            // The first record logs the submit action as inactive and names the
                            // chosen action and target step.
                            objdbmlWorkFlowActivityView_Submit.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                            objdbmlWorkFlowActivityView_Submit.StatusWorkflowId = WorkFlowId;
                            objdbmlWorkFlowActivityView_Submit.StatusPropertyId = ActionId.Value;
                            objdbmlWorkFlowActivityView_Submit.Active = false;
                            objdbmlWorkFlowActivityView_Submit.UserId = SecurityInfoClient.UserId;
                            objdbmlWorkFlowActivityView_Submit.Remark = Remark;

                            objdbmlWorkFlowActivityView_Pending.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityView_Pending.AuditId = 0;
                            objdbmlWorkFlowActivityView_Pending.OfficeId = SecurityInfoClient.OfficeId;
                            // The second record opens the new pending activity at the target step.
                            objdbmlWorkFlowActivityView_Pending.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                            // WorkFlowId.Value needs a selected workflow. For Revert the check
                            // above ensures one. For Reject from the Create step it is checked
                            // here, before anything is sent.
                            if (WorkFlowId == null)
                            {
                                commonStatic.MessageBoxInformation("Select WorkFlow");
                                return;
                            }
                            // The pending activity moves to the chosen workflow step.
                            objdbmlWorkFlowActivityView_Pending.WorkFlowId = WorkFlowId.Value;
                            objdbmlWorkFlowActivityView_Pending.StatusWorkflowId = WorkFlowId;
                            // Revert sets a revert-pending status and Reject sets the ordinary
                            // pending status, so the two cases stay apart at the target step.
                            if (ActionId == CommonHardCodeFunctions.GetRevertStatus())
                            {
                                objdbmlWorkFlowActivityView_Pending.StatusPropertyId = CommonHardCodeFunctions.GetRevertPendingStatus();
                            }
                            else
                            {
                                objdbmlWorkFlowActivityView_Pending.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                            }
                            // This is the active record. PriorUserId keeps the submitting user,
                            // and UserId 0 leaves it without an assigned user.
                            objdbmlWorkFlowActivityView_Pending.Active = true;
                            objdbmlWorkFlowActivityView_Pending.PriorUserId = SecurityInfoClient.UserId;
                            objdbmlWorkFlowActivityView_Pending.UserId = 0;
                            objdbmlWorkFlowActivityView_Pending.Remark = Remark;

                            // Submit goes first and Pending second in the insert collection.
                            collWorkFlowActivity.Add(objdbmlWorkFlowActivityView_Submit);
                            collWorkFlowActivity.Add(objdbmlWorkFlowActivityView_Pending);
                        }
                        else
                        {
                            // Other actions write a single submit record that stays active.
                            // StatusWorkflowId is not set, so it keeps the value copied from the
                            // current row.
                            objdbmlWorkFlowActivityView_Submit.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityView_Submit.AuditId = 0;
                            objdbmlWorkFlowActivityView_Submit.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityView_Submit.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                            objdbmlWorkFlowActivityView_Submit.StatusPropertyId = ActionId.Value;
                            objdbmlWorkFlowActivityView_Submit.Active = true;
                            objdbmlWorkFlowActivityView_Submit.UserId = SecurityInfoClient.UserId;
                            objdbmlWorkFlowActivityView_Submit.Remark = Remark;

                            collWorkFlowActivity.Add(objdbmlWorkFlowActivityView_Submit);

                        }
                        // Set before the insert call, so the value is already in place when
                        // WorkFlowActivityInsertCompleted runs.
                        strSubmitOperation = "submit";
                        AgentCommon.WorkFlowActivityInsert(collWorkFlowActivity, WorkFlowActivityInsertCompleted);
                    }

                }
                else
                {
                    commonStatic.MessageBoxInformation("Select Action");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Has to run before the view binds to the commands, because until then each command
        /// property is null. Prism DelegateCommand wraps the plain handlers, and MvvmLight
        /// RelayCommand wraps the handlers that take event arguments such as RoutedEventArgs.
        /// </summary>
        public void InitializeCommands()
        {
            try
            {

                cmdAdd = new DelegateCommand<object>(oncmdAdd);
                cmdEdit = new DelegateCommand<object>(oncmdEdit);
                cmdDelete = new DelegateCommand<object>(oncmdDelete);
                cmdSave = new DelegateCommand<object>(oncmdSave);
                cmdSearch = new DelegateCommand<object>(oncmdSearch);
                cmdCancel = new DelegateCommand<object>(oncmdCancel);
                cmdAccept = new DelegateCommand<object>(oncmdAccept);
                cmdChangeStatus = new DelegateCommand<object>(oncmdChangeStatus);
                cmdSubmit = new DelegateCommand<object>(oncmdSubmit);
                cmdClose = new DelegateCommand<object>(oncmdClose);
                cmducButtonControl = new RelayCommand<RoutedEventArgs>(oncmducButtonControl);
                cmducWorkFlow = new RelayCommand<RoutedEventArgs>(oncmducWorkFlow);
                cmducAttachment = new RelayCommand<object>(oncmducAttachment);
                cmdGDLoadSearchPendingReleaseOrder = new RelayCommand<RoutedEventArgs>(oncmdGDLoadSearchPendingReleaseOrder);
                cmdGDLoadGoodReceiptSearchView = new RelayCommand<RoutedEventArgs>(oncmdGDLoadGoodReceiptSearchView);
                cmdMouseDoubleClick = new DelegateCommand<object>(oncmdMouseDoubleClick);
                cmdDocStatusChange = new DelegateCommand<object>(oncmdDocStatusChange);
                cmdSubmitDoc = new DelegateCommand<object>(oncmdSubmitDoc);
                cmdRCTabItemChanged = new RelayCommand<object>(oncmdRCTabItemChanged);
                cmdClosePopUp = new DelegateCommand<object>(oncmdClosePopUp);
                cmdUnLoadingDetail = new DelegateCommand<object>(oncmdUnLoadingDetail);
                cmdEditValueChanged = new RelayCommand<EditValueChangedEventArgs>(oncmdEditValueChanged);
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Fired when the search pop-up loads; its handler captures the pop-up control.
        /// </summary>
        public RelayCommand<RoutedEventArgs> cmdGDLoadGoodReceiptSearchView
        {
            get { return _cmdGDLoadGoodReceiptSearchView; }
            private set { _cmdGDLoadGoodReceiptSearchView = value; }
        }
        /// <summary>
        /// Only the first load is captured, because later loads find objGoodReceiptSearchView
        /// already set. The BPId is passed on so the pop-up searches within this business process.
        /// </summary>
        private void oncmdGDLoadGoodReceiptSearchView(RoutedEventArgs obj)
        {
            if (obj != null)
            {
                if (objGoodReceiptSearchView == null)
                {
                    objGoodReceiptSearchView = (GoodReceiptSearchView)obj.OriginalSource;
                    objGoodReceiptSearchView.BPId = this.intBusinessProcessId;
                }
            }
        }
        public ICommand cmdClosePopUp
        {
            get { return _cmdClosePopUp; }
            private set { _cmdClosePopUp = value; }
        }
        /// <summary>
        /// The parameter is expected to be the name of the close button as a string; any other type
        /// falls through the outer switch and nothing happens.
        /// </summary>
        private void oncmdClosePopUp(object obj)
        {
            try
            {
                if (obj != null)
                {
                    // Switches on the runtime type's short name, so only a System.String parameter
                    // enters the inner switch.
                    Type objType = obj.GetType();
                    Type tp = obj.GetType();
                    switch (tp.Name)
                    {
                        case "String":
                            switch (obj.ToString())
                            {
                                case "btnClose":
                                    // Both close buttons reset the controls and put the buttons in
                                    // their page-load state for workflow 0 before hiding their
                                    // pop-up.
                                    DisableControls();
                                    objucButtonControl.EnableDisableActionsPageLoad(this.intBusinessProcessId, 0);

                                    this.ShowSearchWindow(false);
                                    break;
                                case "btnClosePendingRO":
                                    DisableControls();
                                    objucButtonControl.EnableDisableActionsPageLoad(this.intBusinessProcessId, 0);
                                    this.ShowSearchWindowPendingReleaseOrder(false);
                                    break;
                            }
                            // A receipt still on the screen is read again, which gives it back its controls and buttons.
                            if (rowGoodsReceipt != null && rowGoodsReceipt.GoodsReceiptId > 0)
                                AgentCommodity.GoodsReceiptGetByGoodsReceiptId(rowGoodsReceipt.GoodsReceiptId, GoodsReceiptGetByGoodsReceiptIdCompleted);
                            // The reload check sits after the inner switch, so it runs for any
                            // string, including names other than the two buttons.
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Sets BPId again before each showing, so the pop-up searches the current business process
        /// even if it changed after the pop-up was captured.
        /// </summary>
        private void ShowSearchWindow(bool blnShow)
        {
            try
            {
                if (blnShow)
                {
                    objGoodReceiptSearchView.BPId = this.intBusinessProcessId;
                    objGoodReceiptSearchView.ShowHandlerDialog();
                }
                else
                {
                    objGoodReceiptSearchView.HideHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Works on the same search pop-up as ShowSearchWindow, but does not set BPId again before
        /// showing it.
        /// </summary>
        private void ShowSearchWindowGoodReceiptDetail(bool blnShow)
        {
            try
            {
                if (blnShow)
                {
                    objGoodReceiptSearchView.ShowHandlerDialog();
                }
                else
                {
                    objGoodReceiptSearchView.HideHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        public RelayCommand<RoutedEventArgs> cmdGDLoadSearchPendingReleaseOrder
        {
            get { return _cmdGDLoadSearchPendingReleaseOrder; }
            private set { _cmdGDLoadSearchPendingReleaseOrder = value; }
        }
        /// <summary>
        /// Only the first load is captured. The pending release order search then starts with
        /// today's date, with no time part, as its upper date.
        /// </summary>
        private void oncmdGDLoadSearchPendingReleaseOrder(RoutedEventArgs obj)
        {
            if (obj != null)
            {
                if (objcwPendingReleaseOrderForGoodsReceiptSearchView == null)
                {
                    ToDate = System.DateTime.Now.Date;
                    objcwPendingReleaseOrderForGoodsReceiptSearchView = (cwPendingReleaseOrderForGoodsReceiptSearchView)obj.OriginalSource;
                    ToDate = System.DateTime.Now.Date;
                    // Writes the date straight into the editor as well as into ToDate.
                    objcwPendingReleaseOrderForGoodsReceiptSearchView.dtToDate.EditValue = ToDate;
                }
            }
        }
        /// <summary>
        /// IsLodingTime is cleared before each showing of the pending release order pop-up.
        /// </summary>
        private void ShowSearchWindowPendingReleaseOrder(bool blnShow)
        {
            try
            {
                if (blnShow)
                {
                    objcwPendingReleaseOrderForGoodsReceiptSearchView.IsLodingTime = false;
                    objcwPendingReleaseOrderForGoodsReceiptSearchView.ShowHandlerDialog();
                }
                else
                {
                    objcwPendingReleaseOrderForGoodsReceiptSearchView.HideHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        public ICommand cmdMouseDoubleClick
        {
            get { return _cmdMouseDoubleClick; }
            private set { _cmdMouseDoubleClick = value; }
        }
        /// <summary>
        /// Handles a double-click in the receipt search grid. A valid row loads that receipt and
        /// closes the pop-up; a click with no usable row leaves the pop-up open.
        /// </summary>
        private void oncmdMouseDoubleClick(object obj)
        {
            try
            {
                if (obj != null)
                {
                    GridControl objGridControl = obj as GridControl;
                    Type objType = obj.GetType();

                    // Matches on the type's short name and the grid's name, so other grids and
                    // other sources skip straight to hiding the search window.
                    if (objType.Name == "GridControl")
                    {
                        if (objGridControl.Name == "grdGoodReceiptSearch")
                        {
                            var objedmxGoodsReceiptView = new edmxGoodsReceiptView();

                            // A negative FocusedRowHandle means no data row is focused. Such rows,
                            // and rows with no GoodsReceiptId, reopen the search window and return
                            // early, so it stays open.
                            if (objGridControl.View.FocusedRowHandle >= 0 && objGridControl.GetFocusedRowCellValue("GoodsReceiptId") != null)
                            {
                                object focusedRow = objGridControl.GetFocusedRow();
                                // The grid hands out its rows wrapped in a DevExpress thread-safe
                                // proxy; OriginalRow unwraps the receipt view row.
                                objedmxGoodsReceiptView = ((DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)(focusedRow)).OriginalRow as edmxGoodsReceiptView;
                                intPKGoodsReceiptId = 0;
                                intPKGoodsReceiptId = (int)objGridControl.GetFocusedRowCellValue("GoodsReceiptId");

                                // isBusy stays set while the receipt is read asynchronously by id.
                                isBusy = true;
                                AgentCommodity.GoodsReceiptGetByGoodsReceiptId(intPKGoodsReceiptId, GoodsReceiptGetByGoodsReceiptIdCompleted);
                            }
                            else
                            {
                                ShowSearchWindow(true);
                                return;
                            }

                        }
                    }
                }
                // Reached after a load starts or for any other source, so the search window is
                // closed in both cases.
                ShowSearchWindow(false);
            }
            catch (Exception ex)
            {
                // The search window is hidden here too, so a failed double-click does not leave it
                // open.
                ShowSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region All Callback Function
        /// <summary>
        /// Callback for loading this business process's workflow steps. A StatusId of 1 counts as
        /// success.
        /// </summary>
        private void WorkFlowGetByBPIdCompleted(object sender, WorkFlowGetByBPIdCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlow objreturndbmlWorkFlow = e.Result;
                if (objreturndbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlStatus.StatusId == 1)
                {
                    // Stored before anything else, because oncmdSubmit and oncmdSubmitDoc look up
                    // steps in this list.
                    this.objdbmlWorkFlow = objreturndbmlWorkFlow.objdbmlWorkFlow;
                    int intWorkFlowId;
                    if (objreturndbmlWorkFlow.objdbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlWorkFlow.Count > 0)
                    {
                        // The first step is the one with the lowest Sequence. For example, with
                        // sequences 3, 1 and 2 the step with Sequence 1 is chosen, and if two
                        // steps share the lowest value the first in the list wins.
                        intWorkFlowId = objreturndbmlWorkFlow.objdbmlWorkFlow.Where(itm => itm.Sequence == objreturndbmlWorkFlow.objdbmlWorkFlow.Min(a => a.Sequence)).FirstOrDefault().WorkFlowId;
                        // This rights lookup returns its result directly instead of through a
                        // callback, so the rights can be checked right after it.
                        returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(this.intBusinessProcessId, intWorkFlowId);
                        // The buttons are set for the first step even if the rights lookup below
                        // fails.
                        this.objucButtonControl.EnableDisableActionsPageLoad(this.intBusinessProcessId, intWorkFlowId);

                        if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                        {
                            // The same rights list is kept in both fields.
                            this.objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                            this.objdbmlBPWFElementLinkViewForAdd = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                        }
                        else
                        {
                            commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView != null ? objreturndbmlBPWFElementLinkView.objdbmlStatus.Status : "Unable to load element rights.");
                        }
                    }
                    // A positive intNavFPSHeaderId starts the follow-on load through
                    // GetIndentToVenderGetByAKcId, after the workflow steps are in place.
                    if (intNavFPSHeaderId > 0)
                    {
                        GetIndentToVenderGetByAKcId();
                    }

                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlWorkFlow.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
            }
        }
        #endregion

    }
}
