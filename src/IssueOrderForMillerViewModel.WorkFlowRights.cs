/*
 * Decides which parts of the issue order screen the current user may use, based on the loaded
 * workflow activity and the element links of the business process. SetSearchedDocument loads a
 * fetched document into the view model's fields and child controls, then applies those rights.
 * SetRightsAfterChangeStatus reapplies the rights after a status change: it resets through
 * DisableControl, then adjusts by the button control's IsBaseEdit flag. BindWorkFlow fills the
 * list of target workflows for the chosen action, relative to intWFSequence. Both rights paths
 * read the first row of objdbmlWorkFlowActivityView and look up objdbmlWorkFlow, so those
 * collections must be filled before they run.
 */
using System;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using System.Collections.ObjectModel;
using System.Data.Services.Client;
using System.Data;
using DevExpress.Xpf.Grid;
using Common;
using Common.SmartePDSService;
using System.Reflection;

namespace CommodityModule.ViewModels
{
    public partial class IssueOrderForMillerViewModel : VMbase, IConfirmNavigationRequest
    {
        #region [IConfirmNavigationRequest SetRightsAfterChangeStatus]

        /// <summary>
        /// Recomputes control rights from the first activity row, in three stages: reset, then
        /// rights by owner and status, then the IsBaseEdit override.
        /// </summary>
        void SetRightsAfterChangeStatus()
        {
            try
            {
                // Finds the workflow definition of the current activity; its PropertyId decides
                // below whether IsBaseEdit switches the challan control or the issue order edit
                // button.
                dbmlWorkFlow dbmlobjWorkFlow = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();

                // Everything starts disabled, so each branch only turns on what it allows; without
                // this, rights from the previous status would stay active.
                DisableControl();

                // Only the user the current activity is assigned to gets element-based rights; the
                // other branches just choose a button set.
                if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                {
                    // For an open activity, each tab is enabled only when its element is linked
                    // for intBusinessProcessId; an empty objdbmlBPWFElementLinkView enables none
                    // of them.
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                    {
                        //Attachment
                        if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIssueOrderForFPSAttachmentElementId(intBusinessProcessId)).ToList().Count > 0)
                        {
                            //make attachment tab enabled
                            objucAttachment.EnabledControl = true;
                        }
                        //Bank Details
                        if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIssueOrderForFPSBankDeatilElementId(intBusinessProcessId)).ToList().Count > 0)
                        {
                            TabControlMainIndex = 1;
                            //make bank detail tab enabled
                            objucChallan.IsEnabled = true;
                            objucChallan.IsEnabledBtnEditChallan = true;
                        }
                        //Issue Order
                        if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIssueOrderForFPSIssueOrderElementId(intBusinessProcessId)).ToList().Count > 0)
                        {
                            // This is set after the bank detail check, so when both elements are
                            // linked the issue order tab (index 2) ends up selected instead of
                            // index 1.
                            TabControlMainIndex = 2;
                            //make issue order tab enabled
                            IsEnableIssueOrderMain = true;
                            IsEnabledBtnEditIssueOrder = true;
                        }
                        //common
                        //accept the document searched by others
                        objucButtonControl.EnableDisableActions("Acceptsearch");
                    }
                    else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetHoldStatus())
                    {
                        // A held activity gets only the hold button set; any other status of an
                        // owned activity falls through to submitsearch.
                        objucButtonControl.EnableDisableActions("holdchangestatus");
                    }
                    else
                    {
                        objucButtonControl.EnableDisableActions("submitsearch");
                    }
                }
                else if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
                {
                    // An activity whose UserId is 0 gets the Pendingsearch set; one assigned to
                    // another user gets Othersearch.
                    objucButtonControl.EnableDisableActions("Pendingsearch");
                }
                else
                {
                    objucButtonControl.EnableDisableActions("Othersearch");
                }

                // IsBaseEdit is read after EnableDisableActions has run, and both branches
                // override the attachment right set above. Example: with a workflow whose
                // PropertyId equals the bank detail type id, true enables the challan control and
                // leaves IsEnabledBtnEditIssueOrder as it was.
                if (objucButtonControl.IsBaseEdit)
                {
                    objucAttachment.EnabledControl = true;
                    if (dbmlobjWorkFlow.PropertyId == CommonHardCodeFunctions.GetBankDetailWorkFlowTypeId())
                    {
                        objucChallan.IsEnabled = true;
                    }

                    if (dbmlobjWorkFlow.PropertyId == CommonHardCodeFunctions.GetFinalWorkFlowTypeId())
                    {
                        IsEnabledBtnEditIssueOrder = true;
                    }
                }
                else
                {
                    //disable controls
                    objucAttachment.EnabledControl = false;
                    if (dbmlobjWorkFlow.PropertyId == CommonHardCodeFunctions.GetBankDetailWorkFlowTypeId())
                    {
                        objucChallan.IsEnabled = false;
                    }

                    if (dbmlobjWorkFlow.PropertyId == CommonHardCodeFunctions.GetFinalWorkFlowTypeId())
                    {
                        IsEnabledBtnEditIssueOrder = false;
                    }
                }

            }
            catch (Exception)
            {
                // Rethrows unchanged, so the caller receives the original exception and stack
                // trace.
                throw;
            }
        }

        #endregion [IConfirmNavigationRequest SetRightsAfterChangeStatus]

        #region private properties/methods

        //permission for edit
        private bool IsRightsForEdit()
        {
            // Edit right means the header element of this business process appears in
            // objdbmlBPWFElementLinkView; a null list yields false.
            bool blnrights = false;
            //for owner(who use edit search or created by)
            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIssueOrderForFPSHeaderElementId(intBusinessProcessId)).ToList().Count > 0)
            {
                blnrights = true;
            }
            return blnrights;
        }

        /// <summary>
        /// Same header-element test as IsRightsForEdit, but against the separate
        /// objdbmlBPWFElementLinkViewForAdd list.
        /// </summary>
        private bool IsRightsForAdd()
        {
            bool blnrights = false;
            //for owner(who use edit search or created by)
            if (objdbmlBPWFElementLinkViewForAdd != null && objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIssueOrderForFPSHeaderElementId(intBusinessProcessId)).ToList().Count > 0)
            {
                blnrights = true;
            }
            return blnrights;
        }

        void GetIndentToVenderGetByAKcId()
        {
            // isBusy stays set until the completion callback handles the loaded issue order.
            isBusy = true;
            AgentCommodity.IssueOrderForFPSGetByIssueOrderId(intNavPkIssueOrderId, IssueOrderForFPSGetByIssueOrderIdCompleted);
            // The id has already been passed by value to the request, so clearing it here does not
            // change what is fetched; it only keeps a later call from reusing the same navigation
            // id.
            intNavPkIssueOrderId = 0;
        }

        void SetFocusedGridColumn(string strColumnFieldName)
        {
            // The column must be made current before ShowEditor, because the editor opens on the
            // grid's current column.
            propGrd.CurrentColumn = propGrd.Columns[strColumnFieldName];
            propGrd.View.ShowEditor();
        }
        #endregion
        #region public methods/properties

        /// <summary>
        /// Builds dbmlLstWorkFlow, the workflows the document can move to for _ActionId. It also
        /// sets WorkFlowId and decides whether the user may pick from the list (EnabledWF).
        /// </summary>
        void BindWorkFlow()
        {
            // The list is locked by default; only the revert branch unlocks it.
            EnabledWF = false;

            if (_ActionId.HasValue && objdbmlWorkFlow != null && objdbmlWorkFlow.Count > 0)
            {
                // Forward and approve normally move to the next sequence. An activity already on
                // the highest-sequence workflow stays on that workflow instead.
                if (_ActionId == CommonHardCodeFunctions.GetForwardStatus() || _ActionId == CommonHardCodeFunctions.GetApproveStatus())
                {
                    //this work flow corresponds to the last sequence
                    if ((objdbmlWorkFlowActivityView != null) && (objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId == objdbmlWorkFlow.Where(itm => itm.Sequence == objdbmlWorkFlow.Max(seq => seq.Sequence)).FirstOrDefault().WorkFlowId))
                    {
                        // At the last step there is no further sequence, so the list holds only
                        // the current workflow and it is preselected.
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId));
                        WorkFlowId = objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
                    }
                    else if (_ActionId == CommonHardCodeFunctions.GetForwardStatus() || _ActionId == CommonHardCodeFunctions.GetApproveStatus())
                    {
                        // Example: with sequences 1, 2 and 3 and intWFSequence 1, only sequence-2
                        // workflows are listed and the first one is preselected. If none exist,
                        // WorkFlowId keeps its previous value.
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence == intWFSequence + 1));
                        if (dbmlLstWorkFlow.Count > 0) WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                    }

                }
                else if (_ActionId == CommonHardCodeFunctions.GetRevertStatus())
                {
                    // Revert lists every earlier sequence (for intWFSequence 3, sequences 1 and 2)
                    // and leaves WorkFlowId null, so the user has to choose one.
                    dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence < intWFSequence));
                    EnabledWF = true;
                    WorkFlowId = null;
                }
                else if (_ActionId == CommonHardCodeFunctions.GetRejectStatus())
                {
                    // Reject keeps the document at its own sequence, preselecting the first
                    // workflow found there.
                    dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence == intWFSequence));
                    if (dbmlLstWorkFlow.Count > 0) WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                }
            }

        }


        /// <summary>
        /// Resets header, bank detail and issue order editing and the indent and challan print
        /// buttons to off. It leaves objucChallan.IsEnabled, IsEnableIssueOrderMain and the
        /// attachment control unchanged.
        /// </summary>
        void DisableControl()
        {
            //Header
            IsAddHeader = false;
            IsEditHeader = false;
            StackPanelVisibilityForWelFare = Visibility.Hidden;
            StackPanelVisibilityForTPDSAnnapurna = Visibility.Hidden;
            EnableControl = false;
            //Bank detail
            objucChallan.IsEnabledBtnEditChallan = false;
            objucChallan.EnabledChllanControl = false;
            //Issue Order
            EnabledIssueOrderControl = false;
            IsEnabledBtnEditIssueOrder = false;
            IsEnabledBtnSaveIssueOrder = false;
            IsEnabledBtnCancelIssueOrder = false;

            IsEnabledBtnPrintIndet = false;
            IsEnabledBtnPrintChallan = false;
        }
        /// <summary>
        /// Loads objreturndbmlIssueOrderForFPS into the view model, then applies rights from its
        /// activity. The rights logic matches SetRightsAfterChangeStatus but has no IsBaseEdit
        /// stage.
        /// </summary>
        void SetSearchedDocument()
        {
            try
            {
                ClearAll();
                // After this step IsLoadPreData is false, whatever its value was before.
                if (IsLoadPreData)
                {
                    IsLoadPreData = false;
                }
                //Clear the bkp oc collection
                listIssueOrderIndentBkp.Clear();
                //Clear Observable Collection
                objGlobaldbmlIssueOrderForFPSRow = new dbmlIssueOrderForFPS();
                // The global copies get fresh instances, so the copies below do not write into
                // objects left over from an earlier document.
                objGlobaldbmlIssueOrderIndent = new ObservableCollection<dbmlIssueOrderIndent>();
                objGlobaldbmlIssueOrderChallanrow = new dbmlIssueOrderChallan();
                //Header
                IsAddHeader = false;
                IsEditHeader = false;
                StackPanelVisibilityForWelFare = Visibility.Hidden;
                StackPanelVisibilityForTPDSAnnapurna = Visibility.Hidden;
                EnableControl = false;
                IsEnableIssueOrderMain = false;
                //Challan detail
                objucChallan.IsEnabled = false;
                //Issue Order
                EnabledIssueOrderControl = false;
                IsEnabledBtnEditIssueOrder = false;
                IsEnabledBtnSaveIssueOrder = false;
                IsEnabledBtnCancelIssueOrder = false;
                //-----------------------------------------------------//
                //for search document
                intPkIssueOrderId = objreturndbmlIssueOrderForFPS.objdbmlIssueOrderForFPSList.FirstOrDefault().IssueOrderId;
                // Only the first header row of the result is used; intPkIssueOrderId above comes
                // from that same row.
                objdbmlIssueOrderForFPSRow = objreturndbmlIssueOrderForFPS.objdbmlIssueOrderForFPSList.FirstOrDefault();

                objdbmlIssueOrderIndent = objreturndbmlIssueOrderForFPS.objdbmlIssueOrderIndentList;
                objdbmlIssueOrderChallanrow = objreturndbmlIssueOrderForFPS.objdbmlIssueOrderChallanList.FirstOrDefault();

                // objdbmlIssueOrderList receives the indents only when the header already has an
                // issue order number.
                if (objdbmlIssueOrderForFPSRow.IssueOrderNo != null)
                {
                    Common.GeneralColl<dbmlIssueOrderIndent>.CopyCollection(objdbmlIssueOrderIndent, objdbmlIssueOrderList);
                }

                // The loaded rows are copied into the separate global objects, so later edits to
                // one set do not touch the other.
                Common.GeneralColl<dbmlIssueOrderForFPS>.CopyObject(objdbmlIssueOrderForFPSRow, objGlobaldbmlIssueOrderForFPSRow);
                Common.GeneralColl<dbmlIssueOrderIndent>.CopyCollection(objdbmlIssueOrderIndent, objGlobaldbmlIssueOrderIndent);
                if (objdbmlIssueOrderChallanrow != null)
                {
                    Common.GeneralColl<dbmlIssueOrderChallan>.CopyObject(objdbmlIssueOrderChallanrow, objGlobaldbmlIssueOrderChallanrow);
                }
                BindCategory();
                // The print buttons and the indent backup are set only when at least one indent
                // row was loaded.
                if (objdbmlIssueOrderIndent != null && objdbmlIssueOrderIndent.Count > 0)
                {
                    IsEnabledBtnPrintChallan = true;
                    IsEnabledBtnPrintIndet = true;
                    Common.GeneralColl<dbmlIssueOrderIndent>.CopyCollection(objdbmlIssueOrderIndent, listIssueOrderIndentBkp);
                }

                //(Bank Details)
                objucChallan.LoadChallanData(intPkIssueOrderId, intBusinessProcessId, objreturndbmlIssueOrderForFPS.objdbmlWorkFlowActivityView, objreturndbmlIssueOrderForFPS);
                // The challan row is assigned after LoadChallanData has run with the full result.
                objucChallan.objdbmlIssueOrderChallanRow = objreturndbmlIssueOrderForFPS.objdbmlIssueOrderChallanList.FirstOrDefault();
                //workflow specific
                objdbmlWorkFlowActivityView = objreturndbmlIssueOrderForFPS.objdbmlWorkFlowActivityView;
                // The workflow control is set only when the result carries an activity row.
                if (objdbmlWorkFlowActivityView.Count > 0)
                {
                    objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, intPkIssueOrderId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                    // An approved order prints its issue order, as on the FPS screen.
                    IsEnabledBtnPrintIssueOrder = objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetApproveStatus();
                }

                objucAttachment.DocId = intPkIssueOrderId;
                objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, intPkIssueOrderId);

                // Clears any track data still shown from the previous document.
                objucTrack.DSQueryTrack = null;

                // Without an activity row, no rights are applied, so the controls keep the
                // disabled state set above.
                if (objdbmlWorkFlowActivityView.Count == 0)
                {
                    return;
                }

                dbmlWorkFlow dbmlobjWorkFlow = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();

                // Same owner and status branches as SetRightsAfterChangeStatus, here starting from
                // the resets at the top of this method instead of DisableControl.
                if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                {
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                    {
                        //Attachment
                        if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIssueOrderForFPSAttachmentElementId(intBusinessProcessId)).ToList().Count > 0)
                        {
                            //make attachment tab enabled
                            objucAttachment.EnabledControl = true;
                        }
                        //Bank Details
                        if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIssueOrderForFPSBankDeatilElementId(intBusinessProcessId)).ToList().Count > 0)
                        {
                            TabControlMainIndex = 1;
                            //make bank detail tab enabled
                            objucChallan.IsEnabled = true;
                            objucChallan.IsEnabledBtnEditChallan = true;
                        }
                        //Issue Order
                        if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIssueOrderForFPSIssueOrderElementId(intBusinessProcessId)).ToList().Count > 0)
                        {
                            TabControlMainIndex = 2;
                            //make issue order tab enabled
                            IsEnableIssueOrderMain = true;
                            IsEnabledBtnEditIssueOrder = true;
                        }
                        //common
                        //accept the document searched by others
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
                    // Unlike SetRightsAfterChangeStatus, this pending branch also switches off the
                    // challan control and the issue order edit button explicitly.
                    objucButtonControl.EnableDisableActions("Pendingsearch");

                    //Bank Details Edit
                    objucChallan.IsEnabled = false;
                    IsEnabledBtnEditIssueOrder = false;
                }
                else
                {
                    objucButtonControl.EnableDisableActions("Othersearch");
                }
            }
            catch (Exception ex)
            {
                // Errors are not rethrown here; they are shown in a message box naming the
                // assembly, the declaring type, the method and the exception message.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }



        #endregion

    }


}
