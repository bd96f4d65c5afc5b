/*
 * Works out which parts of the issue-order screen are enabled from the current workflow activity,
 * the workflow step definitions and the element-link lists. SetRightsAfterChangeStatus first
 * clears every right through DisableControl. It then switches rights back on according to who
 * holds the activity and its status, and finally applies the button control's IsBaseEdit flag.
 * BindWorkFlow fills the selectable workflow-step list for the chosen action, using step Sequence
 * numbers. The remaining helpers load an issue order by id and move grid focus to a named column.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Regions;
using Common;
using Common.CustomControls;
using Common.ServiceAgent.CommodityWCFAgent;
using Common.SmartePDSService;
using MessageBoxOptions = Common.CommonEnumClass.MessageBoxOptions;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using System.Windows.Controls.Primitives;
using CommodityModule.ChildWindow;
using GalaSoft.MvvmLight.CommandWpf;

namespace CommodityModule.ViewModels
{
    public partial class IssueOrderForFPSViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region SetRightsAfterChangeStatus
        /// <summary>
        /// Requires objdbmlWorkFlowActivityView to hold at least one row, because its first row is
        /// read as the current activity without a null check, and objdbmlWorkFlow to contain that
        /// row's WorkFlowId.
        /// </summary>
        private void SetRightsAfterChangeStatus()
        {
            try
            {

                // The step definition for the current activity; its PropertyId tells which kind of
                // step (create, approve, bank detail, final) the record is at.
                var objdbmlWF = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();

                // Clearing everything first means each branch below only has to switch rights on,
                // so nothing granted under an earlier status is left enabled.
                DisableControl();
                // Three cases pick a named action set on the button control: the activity is
                // assigned to the logged-in user, it is unassigned (UserId 0), or it belongs to
                // someone else.
                if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                {
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                    {
                        // Each element link present for this business process unlocks one section:
                        // attachment, challan (bank detail) or issue order.
                        if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIssueOrderForFPSAttachmentElementId(intBusinessProcessId)).ToList().Count > 0)
                        {
                            objucAttachment.EnabledControl = true;

                        }
                        if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIssueOrderForFPSBankDeatilElementId(intBusinessProcessId)).ToList().Count > 0)
                        {
                            objucChallan.IsEnabled = true;
                            objucChallan.IsEnabledBtnEditChallan = true;
                        }
                        if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIssueOrderForFPSIssueOrderElementId(intBusinessProcessId)).ToList().Count > 0)
                        {
                            IsEnableIssueOrderMain = true;
                            IsEnabledBtnEditIssueOrder = true;
                        }
                        // Challan printing needs both an approve-type step and the issue-order
                        // element; indent printing is reset here and may be switched on by the
                        // next check.
                        if (objdbmlWF.PropertyId == CommonHardCodeFunctions.GetApproveWorkTypeFlowId()
                            && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIssueOrderForFPSIssueOrderElementId(intBusinessProcessId)).ToList().Count > 0
                            )
                        {
                            IsEnabledBtnPrintChallan = true;
                            IsEnabledBtnPrintIndet = false;
                        }
                        else
                        {
                            IsEnabledBtnPrintChallan = false;
                            IsEnabledBtnPrintIndet = false;
                        }
                        // Indent printing is allowed only at a create-type step where the
                        // bank-detail element is linked.
                        if (objdbmlWF.PropertyId == CommonHardCodeFunctions.GetCreateWorkFlowTypeId() && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIssueOrderForFPSBankDeatilElementId(intBusinessProcessId)).ToList().Count > 0)
                        {
                            IsEnabledBtnPrintIndet = true;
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
                // This block runs after the assignee branches, so the values it sets override
                // theirs whichever branch ran.
                if (objucButtonControl.IsBaseEdit)
                {
                    objucAttachment.EnabledControl = true;
                    if (objdbmlWF.PropertyId == CommonHardCodeFunctions.GetBankDetailWorkFlowTypeId())
                    {
                        objucChallan.IsEnabled = true;
                    }
                    if (objdbmlWF.PropertyId == CommonHardCodeFunctions.GetFinalWorkFlowTypeId())
                    {
                        IsEnabledBtnEditIssueOrder = true;
                    }
                    if (objdbmlWF.PropertyId == CommonHardCodeFunctions.GetApproveWorkTypeFlowId() && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIssueOrderForFPSIssueOrderElementId(intBusinessProcessId)).ToList().Count > 0
                               )
                    {
                        IsEnabledBtnPrintChallan = true;
                        IsEnabledBtnPrintIndet = true;
                    }
                }
                else
                {
                    // Without base edit, attachments are switched off even if an element link
                    // enabled them above.
                    objucAttachment.EnabledControl = false;
                    if (objdbmlWF.PropertyId == CommonHardCodeFunctions.GetBankDetailWorkFlowTypeId())
                    {
                        objucChallan.IsEnabled = false;
                    }
                    if (objdbmlWF.PropertyId == CommonHardCodeFunctions.GetFinalWorkFlowTypeId())
                    {
                        IsEnabledBtnEditIssueOrder = false;
                        IsEnabledBtnPrintChallan = false;
                    }
                    // The issue order can be printed only once a final-type step has reached
                    // approved status.
                    if (objdbmlWF.PropertyId == CommonHardCodeFunctions.GetFinalWorkFlowTypeId() && objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetApproveStatus())
                    {
                        IsEnabledBtnPrintIssueOrder = true;
                    }
                }
            }
            catch (Exception )
            {
                // Rethrows the same exception with its stack trace unchanged.
                throw;
            }
        }
        /// <summary>
        /// Returns true only when the edit element-link list exists and contains the header element
        /// for this business process; a null or non-matching list gives false.
        /// </summary>
        private bool IsRightsForEdit()
        {
            bool blnIsRights = false;
            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIssueOrderForFPSHeaderElementId(intBusinessProcessId)).ToList().Count > 0) //Edit
            {
                blnIsRights = true;
            }
            return blnIsRights;
        }
        /// <summary>
        /// Same test as IsRightsForEdit, but against the separate list used for adding.
        /// </summary>
        private bool IsRightsForAdd()
        {
            bool blnIsRights = false;
            if (objdbmlBPWFElementLinkViewForAdd != null && objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIssueOrderForFPSHeaderElementId(intBusinessProcessId)).ToList().Count > 0) //Add
            {
                blnIsRights = true;
            }
            return blnIsRights;
        }
        #endregion SetRightsAfterChangeStatus

        #region GetIndentToVenderGetByAKcId
        private void GetIndentToVenderGetByAKcId()
        {
            // The busy flag is set before the call; the completion callback receives the result.
            isBusy = true;

            AgentCommodity.IssueOrderForFPSGetByIssueOrderId(intNavPkIssueOrderId, IssueOrderForFPSGetByIssueOrderIdCompleted);
            // The int id is passed by value, so clearing the field does not change the request
            // already sent; it ensures later loads do not reuse the id.
            intNavPkIssueOrderId = 0;
        }
        #endregion GetIndentToVenderGetByAKcId

        #region SetFocusedGridColumn
        /// <summary>
        /// The field name must match a grid column; ShowEditor then opens the editor in the newly
        /// focused cell.
        /// </summary>
        private void SetFocusedGridColumn(string strColumnFieldName)
        {

            propGrd.CurrentColumn = propGrd.Columns[strColumnFieldName];
            propGrd.View.ShowEditor();
        }
        #endregion SetFocusedGridColumn

        #region  Workflow

        private void BindWorkFlow()
        {
            // The step selector stays locked unless the action is revert; if the action matches
            // none of the cases below, the list and WorkFlowId keep their previous values.
            EnabledWF = false;
            if (_ActionId != null && objdbmlWorkFlow != null && objdbmlWorkFlow.Count > 0)
            {
                // For forward or approve at the last step (highest Sequence), there is no next
                // step. Example: sequences 1, 2, 3 with the activity at step 3 leave only step 3
                // in the list.
                if ((_ActionId == CommonHardCodeFunctions.GetForwardStatus() || _ActionId == CommonHardCodeFunctions.GetApproveStatus()) && 
                    (objdbmlWorkFlowActivityView != null && objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId == objdbmlWorkFlow.Where(itm => itm.Sequence == objdbmlWorkFlow.Max(seq => seq.Sequence)).FirstOrDefault().WorkFlowId))
                {


                    dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId));
                    WorkFlowId = objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
                }
                else
                {
                    if (_ActionId == CommonHardCodeFunctions.GetForwardStatus() ||
                       _ActionId == CommonHardCodeFunctions.GetApproveStatus())
                    {
                        // Otherwise forward or approve offers the next step. For example,
                        // intWFSequence 2 selects the step with Sequence 3; if no such step
                        // exists, WorkFlowId is left unchanged.
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence == intWFSequence + 1));
                        if (dbmlLstWorkFlow.Count > 0)
                            WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                    }
                    if (_ActionId == CommonHardCodeFunctions.GetRevertStatus())
                    {
                        // Revert offers every earlier step. For example, sequence 3 lists steps 1
                        // and 2, enables the selector and clears WorkFlowId so the user must
                        // choose one.
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence < intWFSequence));
                        EnabledWF = true;
                        WorkFlowId = null;
                    }
                    if (_ActionId == CommonHardCodeFunctions.GetRejectStatus())
                    {
                        // Reject keeps the record at its current step, preselecting that step's id
                        // when one is found.
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence == intWFSequence));
                        if (dbmlLstWorkFlow.Count > 0)
                            WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                    }
                }
            }
        }
        #endregion WorkFlow

        #region DisableControl
        /// <summary>
        /// Resets header add/edit, challan, issue-order and all print flags to false and hides both
        /// stack panels, giving a fully locked baseline before rights are applied.
        /// </summary>
        private void DisableControl()
        {
            IsAddHeader = false;
            IsEditHeader = false;
            StackPanelVisibilityForWelFare = Visibility.Hidden;
            StackPanelVisibilityForTPDSAnnapurna = Visibility.Hidden;
            
            EnableControl = false;
            objucChallan.IsEnabledBtnEditChallan = false;
            objucChallan.EnabledChllanControl = false;
            objucChallan.IsEnabled = false;
            EnabledIssueOrderControl = false;
            IsEnableIssueOrderMain = false;
            IsEnabledBtnEditIssueOrder = false;
            IsEnabledBtnSaveIssueOrder = false;
            IsEnabledBtnCancelIssueOrder = false;
            IsEnabledBtnPrintIndet = false;
            IsEnabledBtnPrintChallan = false;
            IsEnabledBtnPrintIssueOrder = false;
        }
        #endregion DisableControl
    }
}
