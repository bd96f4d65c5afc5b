/*
 * Handles header edits, workflow routing and action rights for an indent-to-vendor document in
 * this view model. The edit handlers write the chosen scheme or file number into the header row,
 * but only while add or edit mode is on. Loading a saved or searched document copies the header,
 * details and workflow activity out of objreturndbmlIndentVendor, binds the workflow, attachment
 * and track controls, then picks a button set from the activity's user and status. BindWorkFlow
 * builds the list of selectable workflow steps from the chosen action and the current sequence,
 * and the element-rights lists decide when attachments and adding are allowed.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.Regions;
using System.Windows;
using Common.SmartePDSService;
using Common;
using DevExpress.Xpf.Grid;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Data.Services.Client;
using System.Windows.Threading;
using System.Reflection;

namespace CommodityModule.ViewModels
{
    public partial class IndentWithoutPlannerViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        /// <summary>
        /// Stores the picked scheme id on the header row and then rebinds categories, so the
        /// category list always follows the scheme. Outside add or edit mode the selection is
        /// ignored. The (int?) cast throws if the editor holds a non-integer value, and that
        /// exception ends up in the message box below.
        /// </summary>
        private void oncmdEditValueChangedScheme(DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            try
            {
                if (IsAddHeader || IsEditHeader)
                {
                    if (e.NewValue == null) return; //means blank selected
                    if (e.NewValue == e.OldValue) return; //means same value is selected

                    objdbmlIndentVendorRow.SchemeId = (int?)e.NewValue;

                    BindCategory();
                }
            }
            catch (Exception ex)
            {
                // Failures are shown to the user with assembly, class and method names and are not
                // rethrown, so the header keeps whatever was set before the failing step.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        public RelayCommand<DevExpress.Xpf.Editors.EditValueChangedEventArgs> cmdEditValueChangedFileNo { get; private set; }
        /// <summary>
        /// Copies the typed file number into the header in upper case, for example "ab/12" becomes
        /// "AB/12". A non-string value turns into null through the as cast, and null or
        /// whitespace-only text leaves FileNo unchanged. This runs only in add or edit mode.
        /// </summary>
        private void oncmdEditValueChangedFileNo(DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            try
            {
                if (IsAddHeader || IsEditHeader)
                {
                    if (e.NewValue == null) return; //means blank selected

                    if (e.NewValue != null)
                    {
                        string txtBox = e.NewValue as string;
                        if (!string.IsNullOrWhiteSpace(txtBox))
                        {
                            objdbmlIndentVendorRow.FileNo = txtBox.ToUpper();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #region "RefreshWorkFlowElementLink"
        /// <summary>
        /// Expects objdbmlWorkFlowActivityView to hold at least one row, because the first row's
        /// WorkFlowId is read directly. Together with intBusinessProcessId, that id selects the
        /// element-rights rows fetched through Agent.
        /// </summary>
        private void RefreshWorkFlowElementLink()
        {
            //to refresh the work flow active or not
            //to refresh the element ids to enable rights
            int intWorkFlowIdHeader = (from itm in objdbmlWorkFlowActivityView select itm).FirstOrDefault().WorkFlowId;

            returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, intWorkFlowIdHeader);
            
            // A StatusId of 1 counts as success and replaces objdbmlBPWFElementLinkView. On
            // failure the previous rights list stays in place, the busy flag is cleared, and the
            // server's status text (or the fallback text when nothing came back) is shown.
            if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
            {
                objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
            }
            else
            {
                isBusy = false;
                commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView != null ? objreturndbmlBPWFElementLinkView.objdbmlStatus.Status : "Unable to load element rights.");
            }
            
            // Button states are refreshed for the same workflow id whether or not the rights call
            // succeeded.
            objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, (from itm in objdbmlWorkFlowActivityView select itm).FirstOrDefault().WorkFlowId);
        }
        #endregion
        /// <summary>
        /// Prepares a blank document for entry. ClearAll must run first because it creates the new
        /// header row that receives DocumentDate below. Attachments stay disabled in add mode.
        /// </summary>
        private void AddSettings()
        {
            ClearAll();
            objucButtonControl.EnableDisableActions("add");
            objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);

            EnableControl = true;
            objucAttachment.EnabledControl = false;

            IsAddHeader = true;
            EnabledbtnGetGOIAllocation = true;
            IsEditHeader = false;
            AllowGridEdit = false;

            EnabledbtnGetCommodityDetail = true;

            // The date comes from the server through Agent, not from the local clock.
            objdbmlIndentVendorRow.DocumentDate = Agent.GetServerDate();

            // Sends the string through the MVVM Light default messenger with the token shown, so
            // only recipients registered for that token receive it.
            Messenger.Default.Send<string>("txtCode", "FPSWelfareInstitutionsLicenseViewModel");
        }
        #region "SetFocusedGridColumn"

        /// <summary>
        /// Moves the grid's current column to the named field and opens its editor. It does nothing
        /// while the grid has no current column or no view.
        /// </summary>
        private void SetFocusedGridColumn(string strColumnFieldName)
        {
            if (propGrd.CurrentColumn == null || propGrd.View == null) return;
            propGrd.CurrentColumn = propGrd.Columns[strColumnFieldName];
            propGrd.View.ShowEditor();

        }
        #endregion
        /// <summary>
        /// Binds the document returned by a save. Attachments are enabled when the rights list
        /// contains the indent-to-vendor element id. The header, id and workflow activity are then
        /// taken from the save result, which must contain at least one header row and one activity
        /// row. The button set switches to "accept". Exceptions are rethrown to the caller.
        /// </summary>
        private void SetSavedDocument()
        {
            try
            {
                // Reads objdbmlBPWFElementLinkView, the list filled by RefreshWorkFlowElementLink,
                // so a stale list gives stale attachment rights.
                if (objdbmlBPWFElementLinkView.ToList().Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIndentToVendorElementId()).ToList().Count > 0)
                {
                    objucAttachment.EnabledControl = true;
                }

                intPkIndentVendorId = objreturndbmlIndentVendor.objdbmlIndentVendor.FirstOrDefault().IndentVendorId;

                //bind the header
                objdbmlIndentVendorRow = objreturndbmlIndentVendor.objdbmlIndentVendor.FirstOrDefault();

                //bind the workflow 
                objdbmlWorkFlowActivityView = objreturndbmlIndentVendor.objdbmlWorkFlowActivityView;

                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(
                    intBusinessProcessId,
                    intPkIndentVendorId,
                    objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId,
                    objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId,
                    objdbmlWorkFlowActivityView.FirstOrDefault().UserId);

                objucButtonControl.EnableDisableActions("accept");
            }
            catch (Exception ex)
            {
                throw;
            }

        }
        /// <summary>
        /// Fills dbmlLstWorkFlow and WorkFlowId for the chosen action. Choosing a step by hand is
        /// only allowed for revert. Without an action id or workflow rows, only EnabledWF is reset
        /// and the list is left as it was. An action matching none of the branches also leaves the
        /// list unchanged.
        /// </summary>
        private void BindWorkFlow()
        {
            EnabledWF = false;
            if (_ActionId.HasValue && objdbmlWorkFlow != null && objdbmlWorkFlow.Count > 0)
            {
                // For forward or approve, the document may already sit on the step with the
                // highest Sequence. With steps 1, 2 and 3, for example, a current workflow at
                // sequence 3 has no next step, so the list holds only that current step and
                // WorkFlowId stays on it.
                if ((_ActionId == CommonHardCodeFunctions.GetForwardStatus()
                    || _ActionId == CommonHardCodeFunctions.GetApproveStatus())
                    && objdbmlWorkFlowActivityView != null &&
                    objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId == objdbmlWorkFlow.Where(itm => itm.Sequence == objdbmlWorkFlow.Max(seq => seq.Sequence).Value).FirstOrDefault().WorkFlowId)
                {
                    dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(
                        from itm in objdbmlWorkFlow
                        where itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId
                        select itm);

                    WorkFlowId = objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
                }
                else
                {
                    if (_ActionId == CommonHardCodeFunctions.GetForwardStatus()
                        || _ActionId == CommonHardCodeFunctions.GetApproveStatus())
                    {
                        // Forward or approve before the last step picks the step numbered one
                        // above the current sequence, for example intWFSequence 2 gives the step
                        // with Sequence 3.
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(
                            from itm in objdbmlWorkFlow
                            where itm.Sequence == intWFSequence + 1
                            select itm);

                        // If no step has the next sequence, the list is empty and WorkFlowId keeps
                        // its earlier value.
                        if (dbmlLstWorkFlow.Count > 0)
                            WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                    }
                    if (_ActionId == CommonHardCodeFunctions.GetRevertStatus())
                    {
                        // Revert offers every earlier step, for example intWFSequence 3 gives
                        // steps 1 and 2. WorkFlowId is cleared and the choice enabled, so the user
                        // must pick one.
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(
                            from itm in objdbmlWorkFlow
                            where itm.Sequence < intWFSequence
                            select itm);

                        EnabledWF = true;
                        WorkFlowId = null;
                    }
                    if (_ActionId == CommonHardCodeFunctions.GetRejectStatus())
                    {
                        // Reject keeps the document on the step with the current sequence.
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(
                            from itm in objdbmlWorkFlow
                            where itm.Sequence == intWFSequence
                            select itm);
                        if (dbmlLstWorkFlow.Count > 0)
                            WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                    }
                }
            }
        }

        /// <summary>
        /// Shows a document found by search in read-only mode. It clears earlier state, turns off
        /// editing, and reads the header, details and activity rows from objreturndbmlIndentVendor.
        /// It then binds the workflow, attachments and rights. Exceptions are rethrown.
        /// </summary>
        private void SetSearchedDocument()
        {
            try
            {
                //to skip the first loading when set data randomly
                ClearAll();
                if (IsLoadPreData) IsLoadPreData = false;
                IsAddHeader = false;
                IsEditHeader = false;
                DisableControl();
                EnableControl = false;

                intPkIndentVendorId = objreturndbmlIndentVendor.objdbmlIndentVendor.FirstOrDefault().IndentVendorId;
                objdbmlIndentVendorRow = objreturndbmlIndentVendor.objdbmlIndentVendor.FirstOrDefault();
                objdbmlIndentVendorDetail = objreturndbmlIndentVendor.objdbmlIndentVendorDetail;
                objdbmlWorkFlowActivityView = objreturndbmlIndentVendor.objdbmlWorkFlowActivityView;

                // From here on objreturndbmlIndentVendor refers to objreturndbmlIndentVendorLocal,
                // so the payment details and the activity rows reassigned further down come from
                // that object, not from the one read above.
                objreturndbmlIndentVendor = objreturndbmlIndentVendorLocal;
                objdbmlIndentVendor = objreturndbmlIndentVendorLocal.objdbmlIndentVendor;
                // The header and detail collections are passed to GeneralColl.CopyCollection, with
                // the ForCancel collections as targets.
                objdbmlIndentVendorRowForCancel = objreturndbmlIndentVendorLocal.objdbmlIndentVendor.FirstOrDefault();

                // Payment process detail rows are loaded only for business process 1225, and a
                // copy goes into the global list.
                if (intBusinessProcessId == 1225)
                {
                    objdbmlPaymentProcessDetailViewlist = objreturndbmlIndentVendor.objdbmlPaymentProcessDetailView;
                    GeneralColl<dbmlPaymentProcessDetailView>.CopyCollection(objdbmlPaymentProcessDetailViewlist, objdbmlPaymentProcessDetailViewGloballist);
                    
                }

                GeneralColl<dbmlIndentVendor>.CopyCollection(objdbmlIndentVendor, objdbmlIndentVendorForCancel);
                GeneralColl<dbmlIndentVendorDetail>.CopyCollection(objdbmlIndentVendorDetail, objdbmlIndentVendorDetailForCancel);

                //bind the workflow 
                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(
                    intBusinessProcessId,
                    intPkIndentVendorId,
                    objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId,
                    objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId,
                    objdbmlWorkFlowActivityView.FirstOrDefault().UserId);

                //bind the attachment in attachment control
                objucAttachment.DocId = intPkIndentVendorId;
                // Attachments are loaded by business process and document id, which must be set
                // before this call.
                objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, intPkIndentVendorId);

                //bind the document history
                objdbmlWorkFlowActivityView = objreturndbmlIndentVendor.objdbmlWorkFlowActivityView;

                objucTrack.DSQueryTrack = null;
                dbmlWorkFlow objdbmlWorkFlowvariable = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();

                /* Set Rights */
                if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)//current login gets the rights
                {
                    // The logged-in user holds the document. In open status, attachments are
                    // enabled when the rights list contains the element for the current business
                    // process (one element for 1225, another for 1099), and "Acceptsearch" buttons
                    // are shown. Hold status gives "holdchangestatus", and any other status gives
                    // "submitsearch". An activity UserId of 0 gives "Pendingsearch", and another
                    // user gives "Othersearch".
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                    {
                        if (intBusinessProcessId == 1225)
                        {
                            if (objdbmlBPWFElementLinkView.ToList().Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIndentToVendorAnnapurnaElementId()).ToList().Count > 0)
                            {
                                objucAttachment.EnabledControl = true;
                            }
                        }
                        if (intBusinessProcessId == 1099)
                        {
                            if (objdbmlBPWFElementLinkView.ToList().Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIndentToVendorMDMICDSElementId()).ToList().Count > 0)
                            {
                                objucAttachment.EnabledControl = true;
                            }
                        }
                        objucButtonControl.EnableDisableActions("Acceptsearch");
                    }
                    else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetHoldStatus())
                    {
                        objucButtonControl.EnableDisableActions("holdchangestatus");
                    }
                    else
                    {
                        objucButtonControl.EnableDisableActions("submitsearch");
                    }
                }
                else if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0) //no body gets the rights
                {
                    objucButtonControl.EnableDisableActions("Pendingsearch");
                }
                else
                {
                    objucButtonControl.EnableDisableActions("Othersearch");
                }

                /* Set Rights */

            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Switches off the add and edit flags and every editing switch set here. The attachment
        /// control is left as it is.
        /// </summary>
        private void DisableControl()
        {
            IsAddHeader = false;
            IsEditHeader = false;
            EnableControl = false;
            EnabledbtnGetGOIAllocation = false;
            AllowGridEdit = false;
            EnableControlScheme = false;
            EnabledbtnGetCommodityDetail = false;
        }
        #region "common functions"
        //This is to clear all the objects
        private void ClearAll()
        {
            // Replaces each collection and the header row with new empty instances instead of
            // clearing them in place, so anything still holding the old references keeps the old
            // items. Attachments and the track data source are also reset. Failures are reported
            // in a message box and not rethrown.
            try
            {
                objdbmlIndentVendorDetailRow = new dbmlIndentVendorDetail();
                objdbmlIndentVendorDetail = new ObservableCollection<dbmlIndentVendorDetail>();
                listGlobalIndentVendorDetail = new ObservableCollection<dbmlIndentVendorDetail>();
                objdbmlIndentVendorRow = new dbmlIndentVendor();
                objdbmlIndentPlannerDetailView = new ObservableCollection<dbmlIndentPlannerDetailView>();
                
                objdbmlPaymentProcessDetailViewlist = new ObservableCollection<dbmlPaymentProcessDetailView>();

                objucAttachment.ClearDocuments();

                objucTrack.DSQueryTrack = null;
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region "SetRights"
        /// <summary>
        /// Repeats the rights decision used for searched documents after a status change. The
        /// attachment control then follows the button control's IsBaseEdit, which is read after the
        /// button set is chosen and overrides the element-based setting above. A workflow row
        /// matching the activity's WorkFlowId must exist, because its PropertyId is read.
        /// Exceptions are rethrown.
        /// </summary>
        private void SetRightsAfterChangeStatus()
        {
            try
            {

                dbmlWorkFlow objdbmlWorkFlowvariable = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();

                /* Set Rights */
                if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)//current login gets the rights
                {
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                    {
                        if (intBusinessProcessId == 1225)
                        {
                            if (objdbmlBPWFElementLinkView.ToList().Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIndentToVendorAnnapurnaElementId()).ToList().Count > 0)
                            {
                                objucAttachment.EnabledControl = true;
                            }
                        }
                        if (intBusinessProcessId == 1099)
                        {
                            if (objdbmlBPWFElementLinkView.ToList().Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIndentToVendorMDMICDSElementId()).ToList().Count > 0)
                            {
                                objucAttachment.EnabledControl = true;
                            }
                        }
                        objucButtonControl.EnableDisableActions("Acceptsearch");
                    }
                    else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetHoldStatus())
                    {
                        objucButtonControl.EnableDisableActions("holdchangestatus");
                    }
                    else
                    {
                        objucButtonControl.EnableDisableActions("submitsearch");
                    }
                }
                else if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0) //no body gets the rights
                {
                    objucButtonControl.EnableDisableActions("Pendingsearch");
                }
                else
                {
                    objucButtonControl.EnableDisableActions("Othersearch");
                }

                if (objucButtonControl.IsBaseEdit)
                {
                    objucAttachment.EnabledControl = true;

                    if (objdbmlWorkFlowvariable.PropertyId == CommonHardCodeFunctions.GetInspectionWorkFlowTypeId())
                    {
                    }
                }
                else
                {
                    objucAttachment.EnabledControl = false;
                    if (objdbmlWorkFlowvariable.PropertyId == CommonHardCodeFunctions.GetInspectionWorkFlowTypeId())
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns true when the add-rights list contains either the MDMICDS or the Annapurna
        /// indent-to-vendor element id. A null list or a list with neither id gives false.
        /// </summary>
        private bool IsRightsForAdd()
        {
            bool blnRet = false;
            if (objdbmlBPWFElementLinkViewForAdd != null && objdbmlBPWFElementLinkViewForAdd.ToList().Where(
                itm => itm.ElementId == CommonHardCodeFunctions.GetIndentToVendorMDMICDSElementId()).ToList().Count > 0)
            {
                blnRet = true;
            }
            if (objdbmlBPWFElementLinkViewForAdd != null && objdbmlBPWFElementLinkViewForAdd.ToList().Where(
                itm => itm.ElementId == CommonHardCodeFunctions.GetIndentToVendorAnnapurnaElementId()).ToList().Count > 0)
            {
                blnRet = true;
            }
            return blnRet;
        }

        #endregion
        
    }

}
