/*
 * Loads a goods receipt document into this view model and sets which controls and actions the user
 * gets for it. The document comes from the server result in objreturndbmlGoodsReceipt, and the
 * rights come from objdbmlBPWFElementLinkView. The search path first resets everything with
 * ClearAll and DisableControls. It then copies the header, indent-wise, unloading and RO-wise rows
 * into working and Global collections, points the workflow, attachment and track controls at the
 * document, and chooses a button set from the current workflow activity. SetSavedDocument and
 * SetRightsAfterChangeStatus do smaller parts of this work, and BindWorkFlow builds the list of
 * target workflow steps for the action the user picked.
 */
using System;
using System.Linq;
using Microsoft.Practices.Prism.Regions;
using Common.SmartePDSService;
using System.Collections.ObjectModel;
using System.Data.Services.Client;
using Microsoft.Practices.Prism.Commands;
using Common;
using System.Windows;
using DevExpress.Xpf.Grid;
using CommodityModule.DataControls.GoodsReceipt;
using DevExpress.Xpf.Editors;


namespace CommodityModule.ViewModels
{
    public partial class GoodsReceiptViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region "DSOpenToken"
        /// <summary>
        /// Backing field for the open-token query. The setter raises property change so that bound
        /// controls query it again.
        /// </summary>
        DataServiceQuery<Common.SmartePDSService.dbmlBPToken> _DSOpenToken;
        public DataServiceQuery<Common.SmartePDSService.dbmlBPToken> DSOpenToken
        {
            get
            {
                return _DSOpenToken;
            }
            set
            {
                _DSOpenToken = value;
                RaisePropertyChanged("DSOpenToken");
            }
        }
        private void GoodsIssueGetOpenToken()
        {
            // The "as" cast leaves DSOpenToken null if the agent returns anything other than a
            // DataServiceQuery of dbmlBPToken.
            DSOpenToken = AgentCommodity.DSGoodsIssueGetOpenToken(intBusinessProcessId) as DataServiceQuery<dbmlBPToken>;
        }
        #endregion

        //For Assign The focused Grid Column
        private void SetFocusedGridColumn(string strColumnFieldName)
        {
            // Makes the column with the given field name current, then opens its editor, so the
            // next keystroke goes straight into that cell.
            propGrd.CurrentColumn = propGrd.Columns[strColumnFieldName];
            propGrd.View.ShowEditor();
        }


        #region "CommonMethods"
        /// <summary>
        /// Runs after a save. It takes the first returned goods receipt row as the document and its
        /// id, then points the workflow control at the first workflow activity. The attachment
        /// control is enabled only when the rights list holds the goods receipt element id. Both
        /// returned lists must have at least one entry, because FirstOrDefault yields null on an
        /// empty list and the member access then throws.
        /// </summary>
        private void SetSavedDocument()
        {
            try
            {
                //Fetch Rights
                #region Attachment
                if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetGoodReceiptElementId()).ToList().Count > 0)
                {
                    objucAttachment.EnabledControl = true;
                }
                #endregion
                intPKGoodsReceiptId = objreturndbmlGoodsReceipt.objdbmlGoodsReceipt.FirstOrDefault().GoodsReceiptId;
                rowGoodsReceipt = objreturndbmlGoodsReceipt.objdbmlGoodsReceipt.FirstOrDefault();
                objdbmlWorkFlowActivityView = objreturndbmlGoodsReceipt.objdbmlWorkFlowActivityView;
                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, intPKGoodsReceiptId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId,
                                                                               objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                objucButtonControl.EnableDisableActions("accept");
            }
            catch (Exception)
            {
                // A bare throw rethrows with the original stack trace. Failures here reach the
                // caller, unlike in ClearAll.
                throw;
            }
        }
        /// <summary>
        /// Fills dbmlLstWorkFlow and WorkFlowId for the chosen action, measured from intWFSequence.
        /// Say the steps have sequences 1, 2 and 3 and the current sequence is 2. Forward or
        /// approve offers step 3, revert offers step 1, and reject offers step 2. If the current
        /// activity already sits on the highest-sequence step, forward or approve offers only that
        /// step. EnabledWF is reset to false first, and only revert turns it back on.
        /// </summary>
        private void BindWorkFlow()
        {
            EnabledWF = false;
            if (_ActionId.HasValue && objdbmlWorkFlow != null && objdbmlWorkFlow.Count > 0)
            {
                // Sequence is nullable, and the Max call reads it through .Value, so every step
                // needs a sequence for this comparison to work.
                if ((_ActionId == CommonHardCodeFunctions.GetForwardStatus() || _ActionId == CommonHardCodeFunctions.GetApproveStatus())
                    && objdbmlWorkFlowActivityView != null && objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId == objdbmlWorkFlow.Where(itm => itm.Sequence == objdbmlWorkFlow.Max(seq => seq.Sequence).Value).FirstOrDefault().WorkFlowId)
                {
                    dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId));
                    WorkFlowId = objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
                }
                else
                {
                    if (_ActionId == CommonHardCodeFunctions.GetForwardStatus() || _ActionId == CommonHardCodeFunctions.GetApproveStatus())
                    {
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence == intWFSequence + 1));
                        // WorkFlowId is set only when a matching step exists. Otherwise it keeps
                        // its previous value.
                        if (dbmlLstWorkFlow.Count > 0)
                            WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                    }
                    if (_ActionId == CommonHardCodeFunctions.GetRevertStatus())
                    {
                        // On revert, WorkFlowId is cleared and the step picker is enabled, so the
                        // user chooses which earlier step to return to.
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence < intWFSequence));
                        EnabledWF = true;
                        WorkFlowId = null;
                    }
                    if (_ActionId == CommonHardCodeFunctions.GetRejectStatus())
                    {
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence == intWFSequence));
                        if (dbmlLstWorkFlow.Count > 0)
                            WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                    }
                }
            }
        }
        /// <summary>
        /// Shows a document found by search. Everything is cleared and disabled first, so no state
        /// from the previous document survives. Only the unloading-detail Add button and the
        /// unloading detail area are switched back on. Then the server result is copied in, the
        /// workflow and attachment controls are bound, and a button set is chosen.
        /// </summary>
        private void SetSearchedDocument()
        {
            try
            {
                ClearAll();
                if (IsLoadPreData)
                {
                    // The pre-data flag is turned off so that a searched document does not keep
                    // the pre-load behaviour.
                    IsLoadPreData = false;
                }
                DisableControls();
                IsAddHeader = false;
                IsEditHeader = false;
                EnableControl = false;
                EnableDisableUnLoadingDetailButtonControl(true, false, false, false, false);
                IsEnabledGoodsIssueUnLoadingDetail = true;

                intPKGoodsReceiptId = objreturndbmlGoodsReceipt.objdbmlGoodsReceipt.FirstOrDefault().GoodsReceiptId;
                rowGoodsReceipt = objreturndbmlGoodsReceipt.objdbmlGoodsReceipt.FirstOrDefault();
                GeneralColl<dbmlGoodsReceipt>.CopyObject(objreturndbmlGoodsReceipt.objdbmlGoodsReceipt.FirstOrDefault(), rowGoodsReceipt);
                // The indent-wise, header and unloading data are each copied into both a working
                // copy and its Global counterpart.
                GeneralColl<dbmlGoodsReceiptIndentWiseView>.CopyCollection(objreturndbmlGoodsReceipt.objdbmlGoodsReceiptIndentWiseView, listGoodsReceiptIndentWiseView);
                GeneralColl<dbmlGoodsReceiptIndentWiseView>.CopyCollection(objreturndbmlGoodsReceipt.objdbmlGoodsReceiptIndentWiseView, listGlobalGoodsReceiptIndentWiseView);
                GeneralColl<dbmlGoodsReceiptUnloading>.CopyCollection(objreturndbmlGoodsReceipt.objdbmlGoodsReceiptUnloading, listGoodsReceiptUnloading);
                GeneralColl<dbmlGoodsReceipt>.CopyObject(rowGoodsReceipt, rowGlobalGoodsReceipt);
                GeneralColl<dbmlGoodsReceiptUnloading>.CopyCollection(listGoodsReceiptUnloading, listGlobalGoodsReceiptUnloading);

                objdbmlWorkFlowActivityView = objreturndbmlGoodsReceipt.objdbmlWorkFlowActivityView;
                // The Global RO-wise list holds the returned list itself, while the working list
                // gets a copy of its rows.
                listGlobleGoodsReceiptROWiseDetail = objreturndbmlGoodsReceipt.listGoodsReceiptROWiseDetail;
                GeneralColl<dbmlGoodsReceiptROWiseDetail>.CopyCollection(listGlobleGoodsReceiptROWiseDetail, listGoodsReceiptROWiseDetail);


                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, intPKGoodsReceiptId,
                                                                        objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId,
                                                                       objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId,
                                                                        objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                objucAttachment.DocId = intPKGoodsReceiptId;
                // The attachment control gets the document id and loads the documents already
                // attached to this business process and document.
                objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, intPKGoodsReceiptId);




                objdbmlWorkFlowActivityView = objreturndbmlGoodsReceipt.objdbmlWorkFlowActivityView;
                objucTrack.DSQueryTrack = null;
                dbmlWorkFlow rowWorkFlow = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();
                // ClearAll left an empty unloading row. It is replaced by the first loaded row
                // only when the server returned unloading rows.
                if (objreturndbmlGoodsReceipt.objdbmlGoodsReceiptUnloading != null && objreturndbmlGoodsReceipt.objdbmlGoodsReceiptUnloading.Count > 0)
                {
                    rowGoodsReceiptUnloading = listGoodsReceiptUnloading.FirstOrDefault();
                }




                // Button sets follow who holds the current activity. If it is this user, the
                // choice goes by status: open (attachments are also enabled when rights allow),
                // hold, or any other status. If the activity's UserId is 0, the pending set is
                // used; otherwise the set for other users.
                if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                {
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                    {
                        if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetGoodReceiptElementId()).ToList().Count > 0)
                        {
                            objucAttachment.EnabledControl = true;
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
                else if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
                {
                    objucButtonControl.EnableDisableActions("Pendingsearch");
                }
                else
                {
                    objucButtonControl.EnableDisableActions("Othersearch");
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Resets the header, unloading, indent-wise, summary and list collections to new empty
        /// instances, and clears attachments and tracking. Errors are shown in a message box and
        /// not rethrown, so callers carry on after a failed clear.
        /// </summary>
        private void ClearAll()
        {
            try
            {
                 dtUpDate = null;
                rowGoodsReceipt = new dbmlGoodsReceipt();
                listGoodsReceiptUnloading = new ObservableCollection<dbmlGoodsReceiptUnloading>();
                rowGoodsReceiptUnloading = new dbmlGoodsReceiptUnloading();
                listGoodsReceipt = new ObservableCollection<dbmlGoodsReceipt>();
                listGoodsReceiptIndentWiseView = new ObservableCollection<dbmlGoodsReceiptIndentWiseView>();
                objucAttachment.ClearDocuments();
                listGoodsReceiptSummary = new ObservableCollection<dbmlGoodsReceiptSummary>();
                objucTrack.DSQueryTrack = null;
            }

            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());

            }
        }
        /// <summary>
        /// Picks the same button set as SetSearchedDocument from the in-memory workflow activity,
        /// without reloading the document. It disables all controls first, so only what the chosen
        /// set enables stays active.
        /// </summary>
        private void SetRightsAfterChangeStatus()
        {
            try
            {
                dbmlWorkFlow rowWorkFlow = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();
                DisableControls();

                if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                {
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                    {
                        if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetGoodReceiptElementId()).ToList().Count > 0)
                        {
                            objucAttachment.EnabledControl = true;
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
                else if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
                {
                    objucButtonControl.EnableDisableActions("Pendingsearch");
                }
                else
                {
                    objucButtonControl.EnableDisableActions("Othersearch");
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Reloads the element rights for the document's current workflow step, because rights can
        /// change when the step changes. StatusId 1 is treated as success. On any other result the
        /// old rights are kept and the error is shown. If the call returns null, a general error
        /// is shown.
        /// </summary>
        private void RefreshWorkFlowElementLink()
        {
            // The rights are requested for the workflow id of the first activity, so that activity
            // must exist.
            var wfid = objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
            returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkViewLocal = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, wfid);
            if (objreturndbmlBPWFElementLinkViewLocal != null && objreturndbmlBPWFElementLinkViewLocal.objdbmlStatus.StatusId == 1)
            {
                objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkViewLocal.objdbmlBPWFElementLinkView;
            }
            else
            {
                isBusy = false;
                // The busy flag is cleared before the message box, so the screen is not left in a
                // busy state.
                commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkViewLocal != null ? objreturndbmlBPWFElementLinkViewLocal.objdbmlStatus.Status : "Unable to load element rights.");
            }
            // Page-load actions are refreshed for the current workflow step whether or not the
            // rights call succeeded.
            objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
        }

        /// <summary>
        /// Add rights come from the separate ForAdd rights list. A null list or one without the
        /// goods receipt element id gives false.
        /// </summary>
        private bool IsRightsForAdd()
        {
            bool RDValue = false;
            if (objdbmlBPWFElementLinkViewForAdd != null && objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetGoodReceiptElementId()).ToList().Count > 0)
            {
                RDValue = true;
            }
            return RDValue;
        }
        /// <summary>
        /// Edit rights come from the current step's rights list, which RefreshWorkFlowElementLink
        /// replaces. A null list gives false.
        /// </summary>
        private bool IsRightsForEdit()
        {
            bool RDValue = false;
            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetGoodReceiptElementId()).ToList().Count > 0)
            {
                RDValue = true;
            }
            return RDValue;
        }
        /// <summary>
        /// Turns off every header, grid, commodity, attachment and unloading-detail edit flag and
        /// hides the label. Callers then enable only what the document's state allows.
        /// </summary>
        private void DisableControls()
        {
            EnableControl = false;
            EnableDisableUnLoadingDetailButtonControl(false, false, false, false, false);
            IsAddHeader = false;
            IsEditHeader = false;
            objucAttachment.EnabledControl = false;
            AllowGridEdit = false;
            IsAddUnLoadingDetail = false;
            IsEditUnLoadingDetail = false;
            IsDeleteUnLoadingDetail = false;
            IsEnabledGoodsIssueUnLoadingDetail = false;
            EnableControlCommodity = false;
            IsVisibilitylbl = Visibility.Hidden;

        }
        /// <summary>
        /// The flags are given in the order add, edit, delete, save, cancel, and the assignments
        /// below are written in a different order. For example, (true, false, false, false, false)
        /// enables only the Add button.
        /// </summary>
        private void EnableDisableUnLoadingDetailButtonControl(bool blnAddUnLoadingDetail, bool blnEditUnLoadingDetail, bool blnDeleteUnLoadingDetail, bool blnSaveUnLoadingDetail,
            bool blnCancelUnLoadingDetail)
        {
            IsEnabledbtnAddUnLoadingDetail = blnAddUnLoadingDetail;
            IsEnabledbtnEditUnLoadingDetail = blnEditUnLoadingDetail;
            IsEnabledbtnSaveUnLoadingDetail = blnSaveUnLoadingDetail;
            IsEnabledbtnCancelUnLoadingDetail = blnCancelUnLoadingDetail;
            IsEnabledbtnDeleteUnLoadingDetail = blnDeleteUnLoadingDetail;
        }
        #endregion
    }
}
