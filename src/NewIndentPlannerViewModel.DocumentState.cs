/*
 * Loads an indent planner document into the screen, stamps it before saving, and decides which
 * workflow steps and buttons the current user gets. SetSearchedDocument and SetSavedDocument read
 * the service result held in objreturndbmlIndentPlanner, so that field must be filled first. They
 * put the planner id into intPKIndentPlannerId and pass it to the workflow and attachment
 * controls. The rights checks read objdbmlBPWFElementLinkView, which RefreshWorkFlowElementLink
 * fills, and objdbmlWorkFlowActivityView, whose first row stands for the document's current
 * workflow activity. BindWorkFlow narrows objdbmlWorkFlow to the steps the chosen action may move
 * to.
 */
using System;
using System.Linq;

using System.Collections.ObjectModel;
using System.Data;

using Common;
using Common.SmartePDSService;
using DevExpress.Xpf.Grid;


using Microsoft.Practices.Prism.Regions;
using System.Windows;
using System.ComponentModel.DataAnnotations;

using System.Windows.Controls;
using System.Reflection;

using System.Linq.Expressions;

using Microsoft.Win32;

namespace CommodityModule.ViewModels
{
    public partial class NewIndentPlannerViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Private Methods

        /// <summary>
        /// CheckIndentQty
        /// </summary>
        private void CheckIndentQty()
        {
            // The four working values are overwritten for each row, so no total builds up across
            // rows.
            decimal _decAvailableQty = 0;
            decimal _decIndentQty = 0;

            decimal _decAllocationQty = 0;
            decimal _decIndentCommodityQty = 0;

            // Nothing is colored until at least one detail line exists, even if the summary lists
            // already have rows.
            if (objdbmlIndentPlannerDetailList != null && objdbmlIndentPlannerDetailList.Count > 0)
            {
                if (objdbmlIndentPlannerGodownSummaryList != null && objdbmlIndentPlannerGodownSummaryList.Count > 0)
                {
                    // For each row, the inner filter picks every row with the same Id (the row
                    // itself included). Each picked row is colored by its own free space.
                    foreach (var item in objdbmlIndentPlannerGodownSummaryList)
                    {
                        foreach (var itm in objdbmlIndentPlannerGodownSummaryList.Where(itm => itm.Id == item.Id))
                        {
                            _decAvailableQty = Convert.ToDecimal(itm.AvailableCapacitySpace);
                            _decIndentQty = Convert.ToDecimal(itm.IndentQty);
                            // For example, capacity 500 and indent 450 leave 50, which takes the
                            // greater-than color. Indent 520 leaves -20, which takes the less-than
                            // color. Equal values count as fitting.
                            if ((_decAvailableQty - _decIndentQty) >= 0)
                            {
                                itm.ZZColor = CommonHardCodeFunctions.GetZZColorGreaterThan();
                            }
                            else
                            {
                                itm.ZZColor = CommonHardCodeFunctions.GetZZColorLessThan();
                            }
                        }
                    }
                }

                if (objdbmlIndentPlannerCommoditySummaryList != null && objdbmlIndentPlannerCommoditySummaryList.Count > 0)
                {
                    foreach (var item in objdbmlIndentPlannerCommoditySummaryList)
                    {
                        // The commodity rows are grouped by CommodityCodeId in the same way and
                        // compare allocation with indent instead of godown capacity.
                        foreach (var itm in objdbmlIndentPlannerCommoditySummaryList.Where(itm => itm.CommodityCodeId == item.CommodityCodeId))
                        {
                            _decAllocationQty = Convert.ToDecimal(itm.AllocationQty);
                            _decIndentCommodityQty = Convert.ToDecimal(itm.IndentQty);
                            // For example, allocation 1000 and indent 1000 give 0 and take the
                            // greater-than color, because only a negative difference is marked.
                            if ((_decAllocationQty - _decIndentCommodityQty) >= 0)
                            {
                                itm.ZZColor = CommonHardCodeFunctions.GetZZColorGreaterThan();
                            }
                            else
                            {
                                itm.ZZColor = CommonHardCodeFunctions.GetZZColorLessThan();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// SetValue
        /// </summary>
        private void SetValue()
        {
            // Any exception, including one from a null list, is shown in a message box and
            // swallowed. The steps after the failing one are skipped, and the caller still goes
            // on.
            try
            {
                foreach (var item in objdbmlIndentPlannerDetailList)
                {
                    // In add or edit mode, every detail and summary row gets the header's
                    // IndentPlannerId. In any other mode the rows keep their ids, but the audit
                    // fields below are still stamped.
                    if (IsAddHeader || IsEditHeader)
                    {
                        item.IndentPlannerId = objdbmlIndentPlannerRow.IndentPlannerId;
                    }
                }

                foreach (var item in objdbmlIndentPlannerGodownSummaryList)
                {
                    if (IsAddHeader || IsEditHeader)
                    {
                        item.IndentPlannerId = objdbmlIndentPlannerRow.IndentPlannerId;
                    }
                }

                foreach (var item in objdbmlIndentPlannerCommoditySummaryList)
                {
                    if (IsAddHeader || IsEditHeader)
                    {
                        item.IndentPlannerId = objdbmlIndentPlannerRow.IndentPlannerId;
                    }
                }

                // Creation and update stamps are both set to the current time and user on every
                // call, so an edited header also gets a new CreateDate and CreateId.
                objdbmlIndentPlannerRow.CreateDate = System.DateTime.Now;
                objdbmlIndentPlannerRow.UpdateId = SecurityInfoClient.UserId;
                objdbmlIndentPlannerRow.UpdateDate = System.DateTime.Now;
                objdbmlIndentPlannerRow.CreateId = SecurityInfoClient.UserId;
                objdbmlIndentPlannerRow.OfficeId = SecurityInfoClient.OfficeId;

                // The business process id links the header to the same process that the workflow
                // and attachment calls use.
                objdbmlIndentPlannerRow.BPId = intBusinessProcessId;
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// SetFocusedGridColumn
        /// </summary>
        /// <param name="strColumnFieldName"></param>
        private void SetFocusedGridColumn(string strColumnFieldName)
        {
            // The column is looked up by its field name, made current, and its editor is opened at
            // once so the user can type into that cell.
            propGrd.CurrentColumn = propGrd.Columns[strColumnFieldName];
            propGrd.View.ShowEditor();
        }

        /// <summary>
        /// SetSavedDocument
        /// </summary>
        private void SetSavedDocument()
        {
            try
            {
                // The attachment control is turned on only when the user's element rights for the
                // current workflow step include the attachment element.
                if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIndentPlannerAttachmentElementId()).ToList().Count > 0)
                {
                    objucAttachment.EnabledControl = true;
                }

                // After a save the IndentPlannerId becomes the key used for the workflow and
                // attachment controls.
                intPKIndentPlannerId = Convert.ToInt32(objreturndbmlIndentPlanner.objdbmlIndentPlanner.FirstOrDefault().IndentPlannerId);

                // The workflow control is then set from the first activity row the save returned:
                // its step, status and assigned user.
                objdbmlWorkFlowActivityView = objreturndbmlIndentPlanner.objdbmlWorkFlowActivityView;

                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId,
                                                intPKIndentPlannerId,
                                                objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId,
                                                objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId,
                                                objdbmlWorkFlowActivityView.FirstOrDefault().UserId);

                // After a save, the button bar is switched to the "accept" action set. Then the
                // attachment list is reloaded for the new document id.
                objucButtonControl.EnableDisableActions("accept");
                objucAttachment.DocId = intPKIndentPlannerId;
                objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, intPKIndentPlannerId);
            }
            catch (Exception)
            {
                // If either returned list is empty, FirstOrDefault gives null and the member
                // access throws. The catch only rethrows, so the caller handles it.
                throw;
            }
        }

        /// <summary>
        /// BindWorkFlow
        /// </summary>
        private void BindWorkFlow()
        {
            // The workflow picker starts locked. Only the revert action unlocks it, so the user
            // can choose a step by hand there.
            EnabledWF = false;

            // With no action chosen or no workflow steps loaded, the method returns with the
            // picker locked and the list and selection left as they were.
            if (_ActionId.HasValue && objdbmlWorkFlow != null && objdbmlWorkFlow.Count > 0)
            {
                // The activity's step is compared with the step that has the highest Sequence. For
                // example, with steps of sequence 1, 2 and 3 and the document at step 3, forward
                // or approve keeps the list at step 3 alone.
                if (((_ActionId == CommonHardCodeFunctions.GetForwardStatus() || _ActionId == CommonHardCodeFunctions.GetApproveStatus()))
                    && objdbmlWorkFlowActivityView != null
                    && objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId ==
                    objdbmlWorkFlow.Where(itm => itm.Sequence == objdbmlWorkFlow.Max(seq => seq.Sequence)).FirstOrDefault().WorkFlowId)
                {
                    /*filter list*/
                    dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId));
                    // Convert.ToInt32 turns the current step's id into the selected WorkFlowId.
                    WorkFlowId = Convert.ToInt32(objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
                }
                else if ((_ActionId == CommonHardCodeFunctions.GetForwardStatus() || _ActionId == CommonHardCodeFunctions.GetApproveStatus()))
                {
                    /*filter list*/
                    dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence == intWFSequence + 1));

                    // When no step has the sequence after intWFSequence, the list is left empty
                    // and WorkFlowId keeps its earlier value. For example, intWFSequence 1 selects
                    // the step with sequence 2.
                    if (dbmlLstWorkFlow.Count > 0)
                        WorkFlowId = Convert.ToInt32(dbmlLstWorkFlow.FirstOrDefault().WorkFlowId);
                }

                // Revert offers every step with a lower sequence and clears the selection. For
                // example, intWFSequence 3 lists steps 1 and 2 with none chosen.
                if (_ActionId == CommonHardCodeFunctions.GetRevertStatus())
                {
                    /*filter list*/
                    dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence < intWFSequence));

                    EnabledWF = true;
                    WorkFlowId = null;
                }

                // Reject keeps the list to steps with the same sequence as intWFSequence and
                // preselects the first one.
                if (_ActionId == CommonHardCodeFunctions.GetRejectStatus())
                {
                    /*filter list*/
                    dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence == intWFSequence));

                    if (dbmlLstWorkFlow.Count > 0)
                        WorkFlowId = Convert.ToInt32(dbmlLstWorkFlow.FirstOrDefault().WorkFlowId);
                }
            }
        }

        /// <summary>
        /// RefreshWorkFlowElementLink
        /// </summary>
        private void RefreshWorkFlowElementLink()
        {
            // The current step's rights are fetched for this business process and step. This
            // throws if the activity view is empty.
            int _WorkFlowId = Convert.ToInt32(objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
            returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, _WorkFlowId);

            // StatusId 1 is taken as success. On any other status, or a null result, the error is
            // shown and the earlier rights list stays in place.
            if (objreturndbmlBPWFElementLinkView != null && (objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1))
            {
                objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
            }
            else
            {
                commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView != null ? objreturndbmlBPWFElementLinkView.objdbmlStatus.Status : "Unable to load element rights.");
            }
            // The button bar is refreshed for the current step whether or not the rights loaded.
            objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
        }

        /// <summary>
        /// SetSearchedDocument
        /// </summary>
        private void SetSearchedDocument()
        {
            try
            {
                // The screen is cleared and locked before the loaded values are copied in, so
                // nothing from the earlier document stays editable.
                ClearAll();
                if (IsLoadPreData)
                {
                    IsLoadPreData = false;
                }

                DisableControl();

                // The first returned header gives the document key. The header and its three lists
                // are then copied into the bound objects rather than replacing them.
                intPKIndentPlannerId = Convert.ToInt32(objreturndbmlIndentPlanner.objdbmlIndentPlanner.FirstOrDefault().IndentPlannerId);
                GeneralColl<dbmlIndentPlanner>.CopyObject(objreturndbmlIndentPlanner.objdbmlIndentPlanner.FirstOrDefault(), objdbmlIndentPlannerRow);
                GeneralColl<dbmlIndentPlannerDetail>.CopyCollection(objreturndbmlIndentPlanner.objdbmlIndentPlannerDetail, objdbmlIndentPlannerDetailList);
                GeneralColl<dbmlIndentPlannerGodownSummary>.CopyCollection(objreturndbmlIndentPlanner.objdbmlIndentPlannerGodownSummary, objdbmlIndentPlannerGodownSummaryList);
                GeneralColl<dbmlIndentPlannerCommoditySummary>.CopyCollection(objreturndbmlIndentPlanner.objdbmlIndentPlannerCommoditySummary, objdbmlIndentPlannerCommoditySummaryList);

                /*Copy Global*/
                GeneralColl<dbmlIndentPlanner>.CopyObject(objdbmlIndentPlannerRow, objGlobaldbmlIndentPlannerRow);
                // The loaded values are copied a second time into the Global objects, so they hold
                // their own copy of the document as it was when loaded.
                GeneralColl<dbmlIndentPlannerDetail>.CopyCollection(objdbmlIndentPlannerDetailList, objGlobaldbmlIndentPlannerDetailList);
                GeneralColl<dbmlIndentPlannerGodownSummary>.CopyCollection(objdbmlIndentPlannerGodownSummaryList, objGLobaldbmlIndentPlannerGodownSummaryList);
                GeneralColl<dbmlIndentPlannerCommoditySummary>.CopyCollection(objdbmlIndentPlannerCommoditySummaryList, objGlobaldbmlIndentPlannerCommoditySummaryList);


                // BindCategory runs after the header has been filled, so it sees the loaded
                // document's values.
                BindCategory();

                objdbmlWorkFlowActivityView = objreturndbmlIndentPlanner.objdbmlWorkFlowActivityView;

                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId,
                            intPKIndentPlannerId,
                            objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId,
                            objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId,
                            objdbmlWorkFlowActivityView.FirstOrDefault().UserId);

                // The attachment control takes the document id and then loads the files stored for
                // that process and document.
                objucAttachment.DocId = intPKIndentPlannerId;
                objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, intPKIndentPlannerId);

                objdbmlWorkFlowActivityView = objreturndbmlIndentPlanner.objdbmlWorkFlowActivityView;

                // Clearing DSQueryTrack empties the track control's data for the newly loaded
                // document.
                objucTrack.DSQueryTrack = null;

                var wf = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();

                // The button set depends on who holds the current activity. The holder at open
                // status gets editing (if their rights allow) and "Acceptsearch". At hold status
                // the holder gets "holdchangestatus", and at any other status "submitsearch".
                if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                {
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                    {
                        // The header becomes editable only when the rights list holds the header
                        // element, and the attachment control only when it holds the attachment
                        // element.
                        if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIndentPlannerHeaderElementId()).ToList().Count > 0)
                        {
                            EnableControl = true;
                        }
                        if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIndentPlannerAttachmentElementId()).ToList().Count > 0)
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
        /// DisableControl
        /// </summary>
        private void DisableControl()
        {
            // Clearing add and edit mode also stops SetValue from writing the header id onto
            // detail and summary rows.
            IsAddHeader = false;
            IsEditHeader = false;
            EnableControl = false;
            AllowGridEdit = false;
            // The requirement button, the grid and the header fields are all locked together.
            // Later rights checks may turn the header fields back on.
            IsEnabledbtnGetRequirment = false;
        }

        /// <summary>
        /// SetRightsAfterChangeStatus
        /// </summary>
        private void SetRightsAfterChangeStatus()
        {
            try
            {
                // After a status change, the same holder-and-status check as a document load is
                // run on the refreshed activity, without reloading the document.
                var wf = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();

                if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                {
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                    {
                        if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIndentPlannerAttachmentElementId()).ToList().Count > 0)
                        {
                            objucAttachment.EnabledControl = true;
                        }
                        if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetIndentPlannerHeaderElementId()).ToList().Count > 0)
                        {
                            EnableControl = true;
                        }

                        // At open status the owner gets the "Acceptsearch" buttons, as on load,
                        // after attachment and header editing have been enabled from the rights
                        // list.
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
                // Errors, including an empty activity view, are rethrown to the calling action.
                throw;
            }
        }

        #endregion
    }
}
