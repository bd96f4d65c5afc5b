/*
 * Connects the payment process screen's child controls, search window and grid double clicks to
 * the view model, and switches the screen between add and edit modes. Controls pass themselves in
 * through commands. Once the attachment control is held, it triggers loading the workflow steps
 * for the business process and, for an existing record, that record's details. A double click on
 * the search grid takes the focused row's id, asks the service for that payment process and hides
 * the search window; the result arrives in a completion callback. Workflow rights and the steps a
 * user may pick next are derived from the current activity's workflow id and the sequence numbers
 * in the business process's workflow list.
 */
using System;
using System.Linq;
using System.Reflection;
using GalaSoft.MvvmLight.Command;
using System.Windows.Input;
using GalaSoft.MvvmLight.Messaging;
using Common;
using Common.SmartePDSService;
using Microsoft.Practices.Prism.Regions;
using System.Windows;
using Common.CustomControls;
using System.Collections.ObjectModel;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;
using CommodityModule.ChildWindow;
using System.Windows.Threading;

namespace CommodityModule.ViewModels
{
    #region Class

    public partial class PaymentProcessViewModel : VMbase, IConfirmNavigationRequest
    {
        #region VariableDeclaration
        #endregion

        /// <summary>
        /// Keeps the first instance of each recognised control type; a later instance of a type
        /// already held is ignored, so each field is filled only once. After the attachment control
        /// is held, each call checks whether the workflow steps and record details still need
        /// loading.
        /// </summary>
        void oncmducAttachment(object obj)
        {
            try
            {
                if (obj != null)
                {
                    if (obj is ucAttachment && objucAttachment == null)
                    {
                        objucAttachment = (ucAttachment)obj;
                        objucAttachment.LoadDocuments(intBusinessProcessId);
                    }
                    if (obj is ucTrack && objucTrack == null)
                    {
                        objucTrack = (ucTrack)obj;
                    }
                    if (obj is ucSubmitWindow && objucSubmitWindow == null)
                    {
                        objucSubmitWindow = (ucSubmitWindow)obj;

                    }
                    if (obj is ucChangeStatusWindow && objucChangeStatusWindow == null)
                    {
                        objucChangeStatusWindow = (ucChangeStatusWindow)obj;

                    }
                    if (objucAttachment != null)
                    {
                        if (objdbmlWorkFlow == null)
                        {
                            // The empty collection is created before the asynchronous call so that
                            // a second control arriving before the callback does not send a
                            // duplicate request.
                            objdbmlWorkFlow = new ObservableCollection<dbmlWorkFlow>();
                            Agent.WorkFlowGetByBPId(intBusinessProcessId, WorkFlowGetByBPIdCompleted);
                        }
                        // A positive header id means this screen was opened for an existing
                        // record, so its details are fetched for the current office, once the
                        // workflow steps have arrived; until then the workflow callback loads it.
                        if (intNavPaymentProcessHeaderId > 0 && objdbmlWorkFlow.Count > 0)
                        {
                            intOfficeId = SecurityInfoClient.OfficeId;
                            GetPaymentProcessDeatilByAckId();
                        }
                    }
                }

            }
            catch (Exception er)
            {
                // Errors are reported in a message box with the assembly, class and method names
                // and are not rethrown.
                ExceptionHandleClass.MessageBoxExceptionHandle(GetType().Assembly.GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, er.Message.ToString());
            }
        }

        /// <summary>
        /// Captures the search view from the event source the first time only, then sets the header
        /// title and the view's business process id for the two ids handled here.
        /// </summary>
        void oncmdGDLoadSearch(RoutedEventArgs obj)
        {
            if (obj != null && objPaymentProcessSearchView == null)
                objPaymentProcessSearchView = (PaymentProcessSearchView)obj.OriginalSource;
            // Cleared first, so a business process id that matches neither branch leaves an empty
            // title rather than a stale one.
            txtHeaderSearch = "";
            if (intBusinessProcessId == 1093)
            {
                txtHeaderSearch = "Payment Process TPDS";
                objPaymentProcessSearchView.BPId = intBusinessProcessId;
            }
            if (intBusinessProcessId == 1224)
            {
                txtHeaderSearch = "Payment Process Annapurna / Welfare Institution";
                objPaymentProcessSearchView.BPId = intBusinessProcessId;
            }
        }


        #region SearchWindowHandling
        /// <summary>
        /// Showing the dialog also asks the view to reload its rows for the business process;
        /// hiding it makes no reload call.
        /// </summary>
        private void ShowSearchWindow(bool blnShow)
        {
            try
            {
                if (blnShow)
                {
                    objPaymentProcessSearchView.ShowHandlerDialog();
                    objPaymentProcessSearchView.PaymentProcessViewGetByBPId();
                }
                else
                {
                    objPaymentProcessSearchView.HideHandlerDialog();
                }
            }
            catch (Exception er)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(GetType().Assembly.GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, er.Message.ToString());
            }
        }

        /// <summary>
        /// Handles double clicks from both the search grid and the allocation grid, and each grid's
        /// branch shows or hides its own window. A row with a PaymentProcessId closes that window,
        /// while a click with no focused data row or an empty id keeps it showing. A grid with any
        /// other name hides both windows.
        /// </summary>
        void oncmdMouseDoubleClickSearch(object obj)
        {

            try
            {
                if (obj != null)
                {
                    // dg is null when obj is not a GridControl. The type-name check that follows
                    // guards every use of dg.
                    GridControl dg = obj as GridControl;
                    Type trr = obj.GetType();
                    // Compares the exact runtime type name, so a subclass of GridControl falls to
                    // the else branch and hides both windows.
                    if (trr.Name == "GridControl")
                    {
                        if (dg.Name == "grdPaymentProcess")
                        {
                            // A negative row handle means no data row is focused; in that case the
                            // search window is shown again, which also reloads its rows.
                            if ((dg.View.FocusedRowHandle >= 0) && (dg.GetFocusedRowCellValue("PaymentProcessId") != null))
                            {
                                // The cell value is unboxed straight to int, so the column must
                                // hold an int; any other boxed type throws, and the catch hides
                                // the search window.
                                intPkPaymentProcessId = (int)dg.GetFocusedRowCellValue("PaymentProcessId");
                                PaymentProcessGetByPaymentProcessId();
                                ShowSearchWindow(false);
                            }
                            else
                                ShowSearchWindow(true);
                        }
                        else
                            ShowSearchWindow(false);


                        // Checked separately from the branch above, so a double click on the
                        // search grid also hides the pop-up window.
                        if (dg.Name == "grdGOIAllocationDetail")
                        {
                            if ((dg.View.FocusedRowHandle >= 0) && (dg.GetFocusedRowCellValue("PaymentProcessId") != null))
                            {
                                // Only the id is stored here; unlike the search grid branch, no
                                // record is requested.
                                intPkPaymentProcessId = (int)dg.GetFocusedRowCellValue("PaymentProcessId");
                                ShowPopUpWindow(false);
                            }
                            else
                                ShowPopUpWindow(true);
                        }
                        else
                            ShowPopUpWindow(false);
                    }
                    else
                    {
                        ShowSearchWindow(false);
                        ShowPopUpWindow(false);
                    }
                }
                // Both windows are hidden when the double click carries no source object.
                if (obj == null)
                {
                    ShowSearchWindow(false);
                    ShowPopUpWindow(false);
                }

            }
            catch (Exception er)
            {
                // On any failure the search window is closed before the message is shown; the
                // pop-up window is not touched.
                ShowSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(GetType().Assembly.GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, er.Message.ToString());

            }

        }

        /// <summary>
        /// Zero means no record is selected, so no request is sent; the loaded record is handled in
        /// PaymentProcessGetByPaymentProcessIdCompleted.
        /// </summary>
        private void PaymentProcessGetByPaymentProcessId()
        {
            if (intPkPaymentProcessId == 0) return;
            AgentCommodity.PaymentProcessGetByPaymentProcessId(intPkPaymentProcessId, PaymentProcessGetByPaymentProcessIdCompleted);
        }

        #endregion

        #region ICommands

        /// <summary>
        /// The private setters mean each command can be assigned only within this class.
        /// </summary>
        public ICommand cmdAdd { get; private set; }

        public ICommand cmdEdit { get; private set; }

        public ICommand cmdDelete { get; private set; }

        public ICommand cmdSave { get; private set; }

        public ICommand cmdSearch { get; private set; }

        public ICommand cmdCancel { get; private set; }

        public ICommand cmdAccept { get; private set; }

        public ICommand cmdChangeStatus { get; private set; }

        public ICommand cmdSubmit { get; private set; }

        public ICommand cmdClose { get; private set; }

        public ICommand CloseCommand { get; private set; }

        public ICommand cmdRefreshlkp { get; private set; }

        /// <summary>
        /// Typed relay commands receive the event arguments themselves, so a handler such as
        /// oncmdGDLoadSearch can read OriginalSource.
        /// </summary>
        public RelayCommand<RoutedEventArgs> cmdGDLoadSearch { get; private set; }

        public RelayCommand<EditorEventArgs> cmdHiddenEditor { get; private set; }

        public RelayCommand<EditorEventArgs> cmdHiddenEditorPayReference { get; private set; }

        public RelayCommand<EditValueChangedEventArgs> cmdEditValueChanged { get; private set; }

        public ICommand cmdMouseDoubleClickSearch { get; private set; }

        public RelayCommand<EditValueChangedEventArgs> cmdEditValueChangedFileNo { get; private set; }
        #endregion


        /// <summary>
        /// Upper-cases the typed file number only while a header is being added or edited; null,
        /// empty and whitespace values leave FileNo unchanged. For example, typing ab/12 sets
        /// rowPaymentProcess.FileNo to AB/12.
        /// </summary>
        private void oncmdEditValueChangedFileNo(EditValueChangedEventArgs e)
        {
            try
            {
                if (IsAddHeader || IsEditHeader)
                {
                    if (e.NewValue == null) { return; }

                    if (e.NewValue != null)
                    {
                        string fileNo = e.NewValue as string;
                        if (string.IsNullOrWhiteSpace(fileNo) == false)
                        {
                            rowPaymentProcess.FileNo = fileNo.ToUpper();
                        }
                    }
                }
            }
            catch (Exception er)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(GetType().Assembly.GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, er.Message.ToString());
            }
        }

        /// <summary>
        /// Fetches element rights for the current workflow step in a synchronous call and keeps
        /// them only when the returned status id is 1. Otherwise it clears the busy flag and shows
        /// the service's status text, or a fixed message when nothing came back. In both cases the
        /// page-load actions are then set for the same workflow id.
        /// </summary>
        private void RefreshWorkFlowElementLink()
        {
            // The first activity row is treated as the current workflow step.
            int intWorkFlowId = objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
            returndbmlBPWFElementLinkView objretdbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, intWorkFlowId);
            if (objretdbmlBPWFElementLinkView != null && objretdbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
            {
                objdbmlBPWFElementLinkView = objretdbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
            }
            else
            {
                isBusy = false;
                commonStatic.MessageBoxError(objretdbmlBPWFElementLinkView != null ? objretdbmlBPWFElementLinkView.objdbmlStatus.Status : "Unable to load element rights.");

            }

            objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
        }


        #region Methods
        /// <summary>
        /// Puts the screen in add mode: fields are cleared, the workflow control is reset for the
        /// business process, and the loaded record is dropped so the document is treated as new.
        /// Attachments stay disabled in this mode.
        /// </summary>
        private void AddSetting()
        {
            ClearAll();
            objucButtonControl.EnableDisableActions("add");
            objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
            objucAttachment.EnabledControl = false;
            IsEditHeader = false;
            EnableControl = true;
            IsAddHeader = true;
            blnGridStatus = true;
            EnabledbtnGOIAllocation = true;
            objreturndbmlPaymentProcess = null;
            // The document date comes from the server rather than the local clock.
            rowPaymentProcess.DocumentDate = Agent.GetServerDate();            
            DisablePaymentOrderReference();
            // Sends the string txEditFileNo with the token PaymentProcessViewModel; only
            // recipients registered with that token receive it.
            Messenger.Default.Send<string>("txEditFileNo", "PaymentProcessViewModel");
        }

        /// <summary>
        /// Unlike add mode, edit mode keeps the loaded record and fields, enables attachments and
        /// allows the payment detail rows to be edited.
        /// </summary>
        private void EditSettings()
        {
            objucButtonControl.EnableDisableActions("edit");
            IsAddHeader = false;
            IsEditHeader = true;
            EnableControl = true;
            EnabledbtnGOIAllocation = true;
            AllowEditingPaymentDetail = true;
            objucAttachment.EnabledControl = true;
            blnGridStatus = true;
            Messenger.Default.Send<string>("txEditFileNo", "PaymentProcessViewModel");
        }

        /// <summary>
        /// Moves the grid's current column to the named field and opens its editor. The three
        /// variants differ only in the grid they act on, and the name must match a column field in
        /// that grid.
        /// </summary>
        private void SetFocusedGridColumn(string strColumnFieldName)
        {
            propGrd.CurrentColumn = propGrd.Columns[strColumnFieldName];
            propGrd.View.ShowEditor();
        }
        private void SetFocusedGridColumnPayOrder(string strColumnFieldName)
        {
            propGrdPayOrder.CurrentColumn = propGrdPayOrder.Columns[strColumnFieldName];
            propGrdPayOrder.View.ShowEditor();
        }
        private void SetFocusedGridColumnPayRef(string strColumnFieldName)
        {
            propGrdPayRef.CurrentColumn = propGrdPayRef.Columns[strColumnFieldName];
            propGrdPayRef.View.ShowEditor();
        }

        /// <summary>
        /// Applies the saved record's workflow state. Attachments are enabled only when the rights
        /// list holds the attachment element for this business process. The workflow control is
        /// then set from the first activity row's workflow, status and user.
        /// </summary>
        private void SetSavedDocument()
        {
            try
            {
                ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLink = objdbmlBPWFElementLinkView;
                if (objdbmlBPWFElementLink.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetWelfareInstitutionAttachmentElementId(intBusinessProcessId)).ToList().Count > 0)
                {
                    objucAttachment.EnabledControl = true;
                }
                // The activity list is replaced with the one returned with the record, so later
                // calls such as BindWorkFlow and RefreshWorkFlowElementLink see the new step.
                objdbmlWorkFlowActivityView = objreturndbmlPaymentProcess.objdbmlWorkFlowActivityView;
                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, intPkPaymentProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                objucButtonControl.EnableDisableActions("accept");
            }
            catch (Exception)
            {

                // The exception is passed up to the caller unchanged.
                throw;
            }
        }


        #endregion

        /// <summary>
        /// Fills dbmlLstWorkFlow with the steps the chosen action may move to, using intWFSequence
        /// as the current position. For example, with sequences 1 to 4 and intWFSequence 2, forward
        /// or approve offers step 3, revert offers step 1 and reject offers step 2.
        /// </summary>
        private void BindWorkFlow()
        {
            // The step picker is disabled by default and enabled only for revert.
            EnabledWF = false;
            // Without an action or any loaded workflow steps, the list and WorkFlowId keep their
            // previous values.
            if (_ActionId.HasValue && objdbmlWorkFlow != null && objdbmlWorkFlow.Count > 0)
            {

                // If the current step already has the highest sequence, forward or approve keeps
                // only that step instead of looking for a next one.
                if (_ActionId == CommonHardCodeFunctions.GetForwardStatus() || _ActionId == CommonHardCodeFunctions.GetApproveStatus())
                {
                    if (objdbmlWorkFlowActivityView != null
                        && objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId == objdbmlWorkFlow.Where(itm => itm.Sequence == objdbmlWorkFlow.Max(seq => seq.Sequence)).FirstOrDefault().WorkFlowId)
                    {
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId));
                        WorkFlowId = objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
                    }
                    else
                    {
                        // When no step has the next sequence, the list is empty and WorkFlowId
                        // keeps its previous value.
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence == intWFSequence + 1));
                        if (dbmlLstWorkFlow.Count > 0)
                            WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                    }
                }
                if (_ActionId == CommonHardCodeFunctions.GetRevertStatus())
                {
                    // Every step with a lower sequence is offered, not just the one before it.
                    dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence < intWFSequence));
                    EnabledWF = true;
                    // Cleared so that no earlier step is preselected.
                    WorkFlowId = null;
                }
                if (_ActionId == CommonHardCodeFunctions.GetRejectStatus())
                {
                    // Reject offers only the step at the current sequence.
                    dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence == intWFSequence));
                    if (dbmlLstWorkFlow.Count > 0)
                        WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                }
            }
        }
    }

    #endregion
}
