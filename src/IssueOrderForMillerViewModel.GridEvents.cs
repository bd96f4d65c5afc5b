/*
 * Event handlers for the issue order indent grid, plus the service callbacks that follow saving
 * and workflow steps. oncmdGrdLoaded stores the GridControl in propGrd, and the grid handlers that
 * check propGrd do nothing until it is set. When a new row starts, the rows are renumbered and
 * given defaults. Closing a cell editor fetches the rate from the service and recalculates the
 * quantities and the amount. Row validation stamps audit fields and rejects duplicate or
 * incomplete rows. The handlers share the header row objdbmlIssueOrderForFPSRow, the indent
 * collection objdbmlIssueOrderIndent and the last validated row objdbmlIssueOrderIndentRow;
 * Ctrl+Delete later removes that row.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Common;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Microsoft.Practices.Prism.Regions;
using Common.SmartePDSService;
using System.Reflection;
using System.Windows.Controls;

namespace CommodityModule.ViewModels
{
    public partial class IssueOrderForMillerViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region AddRow Events
        /// <summary>
        /// Runs when the grid validates a row. It first writes the audit fields, then checks the
        /// duplicate key, then the required fields in a fixed order: commodity, category, month,
        /// unit, rate. The first check that fails shows a message, puts focus on the column
        /// concerned where it has one, and sets IsValid to false so the row stays in edit. Only a
        /// row that passes every check reaches the quantity cap at the end.
        /// </summary>
        private void OncmdValidateRow(GridRowValidationEventArgs obj)
        {
            try
            {
                int intCount;
                if (obj != null)
                {
                    dbmlIssueOrderIndent objdbmlIssueOrderIndenLocalRow = (dbmlIssueOrderIndent)obj.Row;
                    if (objdbmlIssueOrderIndenLocalRow == null)
                        return;
                    // Stores the row in a class field so that oncmdPreviewKeyDown can delete it
                    // later. Ctrl+Delete therefore removes the row that was last validated here,
                    // whichever row has focus at that moment.
                    objdbmlIssueOrderIndentRow = (dbmlIssueOrderIndent)obj.Row;
                    // Create and update stamps both take objDateTime and the current user, so each
                    // validation overwrites the create stamp as well.
                    objdbmlIssueOrderIndenLocalRow.CreateDate = objDateTime;
                    objdbmlIssueOrderIndenLocalRow.CreateId = SecurityInfoClient.UserId;
                    objdbmlIssueOrderIndenLocalRow.UpdateId = SecurityInfoClient.UserId;
                    objdbmlIssueOrderIndenLocalRow.UpdateDate = objDateTime;
                    intRowHandle = propGrd.View.FocusedRowHandle;
                    // Counts the rows in the whole collection that share this commodity, category
                    // and month. The threshold is above one so that the row can match itself; for
                    // example, two rows both holding commodity 5, category 2 and the same month
                    // give a count of 2 and are rejected.
                    intCount = objdbmlIssueOrderIndent.Where(axi => axi.CommodityId == objdbmlIssueOrderIndenLocalRow.CommodityId && axi.CategoryId == objdbmlIssueOrderIndenLocalRow.CategoryId && axi.Month == objdbmlIssueOrderIndenLocalRow.Month).Count();
                    if (intCount > 1)
                    {
                        commonStatic.MessageBoxInformation("Record already exist.");
                        obj.IsValid = false;
                        return;
                    }
                    if (objdbmlIssueOrderIndenLocalRow.CommodityId == 0)
                    {
                        commonStatic.MessageBoxInformation("Please Commodity.");
                        SetFocusedGridColumn("CommodityId");
                        obj.IsValid = false;
                        return;
                    }
                    if (objdbmlIssueOrderIndenLocalRow.CategoryId == 0)
                    {
                        commonStatic.MessageBoxInformation("Please enter Category.");
                        SetFocusedGridColumn("CategoryId");
                        obj.IsValid = false;
                        return;
                    }
                    if (commonStatic.IsDateNull(objdbmlIssueOrderIndenLocalRow.Month))
                    {
                        commonStatic.MessageBoxInformation("Please Month.");
                        SetFocusedGridColumn("Month");
                        obj.IsValid = false;
                        return;
                    }
                    if (objdbmlIssueOrderIndenLocalRow.UOMId == 0)
                    {
                        commonStatic.MessageBoxInformation("Please select Unit.");
                        SetFocusedGridColumn("UOMId");
                        obj.IsValid = false;
                        return;
                    }
                    if (objdbmlIssueOrderIndenLocalRow.Rate == decimal.Zero)
                    {
                        commonStatic.MessageBoxInformation("Please enter Rate.");
                        SetFocusedGridColumn("Rate");
                        obj.IsValid = false;
                        return;
                    }
                    // Keeps the indent within eligibility. With EligibleQuantity 80 and
                    // IndentQuantity 100 the indent becomes 80, while an indent of 60 stays as it
                    // is. The row remains valid after this adjustment.
                    if (objdbmlIssueOrderIndenLocalRow.EligibleQuantity < objdbmlIssueOrderIndenLocalRow.IndentQuantity)
                    {
                        objdbmlIssueOrderIndenLocalRow.IndentQuantity = (decimal)objdbmlIssueOrderIndenLocalRow.EligibleQuantity;
                    }
                }
            }
            catch (Exception objExp)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                            MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                            MethodBase.GetCurrentMethod().Name, objExp.Message.ToString());
            }
        }

        /// <summary>
        /// Runs when the grid starts a new row. Nothing happens until the header row exists. It
        /// then requires a chosen FPS and scheme: if the FPS id is 0, or the scheme is null or 0,
        /// the indent collection is replaced with an empty one and a prompt is shown.
        /// </summary>
        private void oncmdInitNewRow(InitNewRowEventArgs obj)
        {
            try
            {
                if (propGrd != null)
                {
                    if (objdbmlIssueOrderForFPSRow == null)
                        return;
                    if (objdbmlIssueOrderForFPSRow.FPSId == 0 || objdbmlIssueOrderForFPSRow.SchemeId == null || objdbmlIssueOrderForFPSRow.SchemeId == 0)
                    {
                        objdbmlIssueOrderIndent = new ObservableCollection<dbmlIssueOrderIndent>();
                        commonStatic.MessageBoxInformation("Please select FPS");
                        return;
                    }
                    // Walks every row in the collection, not only the new one. Serial numbers are
                    // rewritten as 1, 2, 3 in collection order, so rows with three entries end up
                    // numbered 1 to 3 even after deletions.
                    int i = 1;
                    foreach (dbmlIssueOrderIndent row in objdbmlIssueOrderIndent)
                    {
                        row.SrNo = i;
                        i = i + 1;
                        // The month and year come from the header IndentDate. When
                        // objdbmlMonthYearList holds an entry with that month and year, its Date
                        // becomes the row Month. For example, an indent date in March of some year
                        // picks that year's March entry. If no entry matches, the row keeps its
                        // existing Month.
                        DateTime dt = Convert.ToDateTime(objdbmlIssueOrderForFPSRow.IndentDate);
                        int intMonth = dt.Month;
                        int intYear = dt.Year;
                        if ((objdbmlMonthYearList.Where(bm => bm.Month == intMonth && bm.Year == intYear)).FirstOrDefault() != null)
                        {
                            row.Month = (objdbmlMonthYearList.Where(bm => bm.Month == intMonth && bm.Year == intYear)).FirstOrDefault().Date;
                        }
                        // The unit is reset to 3 on each row on every call, which overwrites units
                        // already chosen on existing rows.
                        row.UOMId = 3;
                    }
                }
            }
            catch (Exception objExp)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                            MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                            MethodBase.GetCurrentMethod().Name, objExp.Message.ToString());
            }
        }
        #endregion

        #region Other Events

        /// <summary>
        /// Keeps a reference to the grid for the other handlers. A parameter that is not a
        /// GridControl leaves propGrd null, and the handlers that check it then do nothing.
        /// </summary>
        private void oncmdGrdLoaded(object obj)
        {
            propGrd = obj as GridControl;
        }

        /// <summary>
        /// Handles two shortcuts. Ctrl+Delete works only while the header is being added or edited,
        /// and after confirmation it removes the last validated row from the collection. Enter is
        /// handled regardless of mode.
        /// </summary>
        private void oncmdPreviewKeyDown(System.Windows.Input.KeyEventArgs obj)
        {
            try
            {
                if (IsAddHeader || IsEditHeader)
                {
                    if (obj.Key == Key.Delete && obj.KeyboardDevice.Modifiers == ModifierKeys.Control)
                    {
                        if (objdbmlIssueOrderIndentRow != null)
                        {
                            if (commonStatic.MessageBoxConfirmation("Do you want to Delete") == MessageBoxResult.Yes)
                            {
                                objdbmlIssueOrderIndent.Remove(objdbmlIssueOrderIndentRow);
                            }
                        }
                    }
                }
                // Enter pressed in the Rebate column of the last visible row commits the pending
                // edit. With 5 visible rows the last handle is 4, so only handle 4 triggers the
                // commit. In any other row, Enter is left to the grid.
                if (obj.Key == Key.Return)
                {
                    if (propGrd != null && propGrd.View != null)
                    {
                        if (propGrd.CurrentColumn == propGrd.Columns["Rebate"])
                        {
                            if (propGrd.View.FocusedRowHandle == propGrd.VisibleRowCount - 1)
                            {
                                propGrd.View.CommitEditing(true, true);
                            }
                        }
                    }
                }
            }
            catch (Exception objExp)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                            MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                            MethodBase.GetCurrentMethod().Name, objExp.Message.ToString());
            }
        }

        /// <summary>
        /// Runs when a cell editor closes. It needs the grid, the header with a non-zero FPS and
        /// scheme, and a row that has commodity, category and month set. If any of these is missing
        /// it returns without changes.
        /// </summary>
        private void oncmdHiddenEditor(EditorEventArgs obj)
        {
            try
            {
                if (propGrd == null || obj == null)
                {
                    return;
                }
                if (propGrd != null)
                {
                    // The new instance is discarded at once; the row used is always the one passed
                    // in the event.
                    dbmlIssueOrderIndent objdbmlIssueOrderIndenRow = new dbmlIssueOrderIndent();
                    objdbmlIssueOrderIndenRow = (dbmlIssueOrderIndent)obj.Row;
                    if (objdbmlIssueOrderForFPSRow == null)
                    {
                        return;
                    }
                    if (objdbmlIssueOrderIndenRow == null)
                    {
                        return;
                    }
                    if (objdbmlIssueOrderForFPSRow.FPSId == 0 || objdbmlIssueOrderForFPSRow.SchemeId == 0)
                    {
                        return;
                    }
                    if (objdbmlIssueOrderIndenRow.CommodityId == 0 || objdbmlIssueOrderIndenRow.CategoryId == 0 || commonStatic.IsDateNull(objdbmlIssueOrderIndenRow.Month))
                    {
                        return;
                    }
                    // An empty rebate is set to 0 so that later code and saving see a number.
                    if (!objdbmlIssueOrderIndenRow.Rebate.HasValue)
                    {
                        objdbmlIssueOrderIndenRow.Rebate = 0;
                    }
                    // A synchronous service call made on every editor close, whatever column was
                    // edited. The row Month is passed as both dates of the range, and the current
                    // IssueOrderId is passed along with the FPS, commodity, allocation type,
                    // scheme and category.
                    returndbmlFPSQuotaOpStockEarIssue objFPSQuotaOpStockEarlierIssueGetBySchemeIdCategoryId = AgentCommodity.FPSQuotaOpStockEarlierIssueGetBySchemeIdCategoryId(objdbmlIssueOrderForFPSRow.FPSId, objdbmlIssueOrderIndenRow.CommodityId, CommonHardCodeFunctions.GetGOIAllocationTypeId(), Convert.ToInt32(objdbmlIssueOrderForFPSRow.SchemeId), objdbmlIssueOrderIndenRow.CategoryId, Convert.ToDateTime(objdbmlIssueOrderIndenRow.Month), Convert.ToDateTime(objdbmlIssueOrderIndenRow.Month), objdbmlIssueOrderForFPSRow.IssueOrderId);
                    // Status 1 takes the path that uses the result, and the Rate of the first
                    // returned entry replaces the row rate. An empty list leaves the rate as it
                    // was. Any other status shows the returned status text, and the quantity and
                    // amount steps below still run.
                    if (objFPSQuotaOpStockEarlierIssueGetBySchemeIdCategoryId.objdbmlStatus.StatusId == 1)
                    {
                        if (objFPSQuotaOpStockEarlierIssueGetBySchemeIdCategoryId.objdbmlFPSQuotaOpStockEarIssue.Count > 0)
                        {
                            objdbmlIssueOrderIndenRow.Rate = Convert.ToDecimal(objFPSQuotaOpStockEarlierIssueGetBySchemeIdCategoryId.objdbmlFPSQuotaOpStockEarIssue.FirstOrDefault().Rate);
                        }
                    }
                    else
                    {
                        commonStatic.MessageBoxError(objFPSQuotaOpStockEarlierIssueGetBySchemeIdCategoryId.objdbmlStatus.Status);
                    }
                    // Issued and approved quantities are recalculated only when indent quantity or
                    // opening stock was edited. Opening stock is deducted from the indent. Opening
                    // 30 with indent 100 gives 70. Opening 120 with indent 100 gives 0, because
                    // stock already covers it. Opening 0 or below gives the full 100.
                    if (obj.Column.FieldName == "IndentQuantity" || obj.Column.FieldName == "OpeningStock")
                    {
                        if (objdbmlIssueOrderIndenRow.OpeningStock > 0)
                        {
                            if (objdbmlIssueOrderIndenRow.OpeningStock < objdbmlIssueOrderIndenRow.IndentQuantity)
                            {
                                objdbmlIssueOrderIndenRow.IssuedQuantity = objdbmlIssueOrderIndenRow.IndentQuantity - objdbmlIssueOrderIndenRow.OpeningStock;
                                objdbmlIssueOrderIndenRow.ApprovedQuantity = objdbmlIssueOrderIndenRow.IndentQuantity - objdbmlIssueOrderIndenRow.OpeningStock;
                            }
                            else
                            {
                                objdbmlIssueOrderIndenRow.IssuedQuantity = 0;
                                objdbmlIssueOrderIndenRow.ApprovedQuantity = 0;
                            }
                        }
                        else
                        {
                            objdbmlIssueOrderIndenRow.IssuedQuantity = objdbmlIssueOrderIndenRow.IndentQuantity;
                            objdbmlIssueOrderIndenRow.ApprovedQuantity = objdbmlIssueOrderIndenRow.IndentQuantity;
                        }
                    }
                    // The amount is rate times issued quantity, for example 25 × 70 = 1750. It is
                    // refreshed only when indent quantity, opening stock or rate was edited. Edits
                    // to other columns can still change Rate through the service call above, but
                    // they do not recompute Amount.
                    if (obj.Column.FieldName == "IndentQuantity" || obj.Column.FieldName == "OpeningStock" || obj.Column.FieldName == "Rate")
                    {
                        objdbmlIssueOrderIndenRow.Amount = objdbmlIssueOrderIndenRow.Rate * Convert.ToDecimal(objdbmlIssueOrderIndenRow.IssuedQuantity);
                    }
                }
            }
            catch (Exception objExp)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                            MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                            MethodBase.GetCurrentMethod().Name, objExp.Message.ToString());
            }
        }

        /// <summary>
        /// Bound to the view to load data; the private setter means only this class assigns the
        /// command.
        /// </summary>
        public ICommand cmdGetData { get; private set; }

        /// <summary>
        /// Works only in add or edit mode with a header present. After CheckValidate(false, true)
        /// passes, it continues only for business process 1113 when the user has add rights. The
        /// request is asynchronous: it passes the FPS, the selected month dtMonth and the current
        /// IssueOrderId, and the reply arrives in
        /// WelfareInstitutionMonthalyAllocationGetByFPSIdMonthCompleted.
        /// </summary>
        private void oncmdGetData(object obj)
        {
            try
            {
                if (IsAddHeader || IsEditHeader)
                {

                    if (objdbmlIssueOrderForFPSRow == null)
                    {
                        return;
                    }
                    if (CheckValidate(false, true))
                    {
                        if (intBusinessProcessId == 1113 && IsRightsForAdd())
                        {
                            AgentCommodity.WelfareInstitutionMonthalyAllocationGetByFPSIdMonth(objdbmlIssueOrderForFPSRow.FPSId, Convert.ToDateTime(dtMonth), objdbmlIssueOrderForFPSRow.IssueOrderId, WelfareInstitutionMonthalyAllocationGetByFPSIdMonthCompleted);
                        }
                    }
                }
            }
            catch (Exception objExp)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                            MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                            MethodBase.GetCurrentMethod().Name, objExp.Message.ToString());
            }
        }

        /// <summary>
        /// Builds indent rows from allocation rows. A null or empty list leaves the current indent
        /// collection untouched. Otherwise the collection is replaced, so rows added by hand are
        /// discarded.
        /// </summary>
        private void PrepareIndentSummary(ObservableCollection<dbmlWelfareInstitutionMonthalyAllocationView> objdbmlWelfareInstitutionMonthalyAllocationViewList)
        {
            try
            {
                if (objdbmlWelfareInstitutionMonthalyAllocationViewList != null)
                {
                    #region Welfare Institution Monthly Allocation for: Add/Edit
                    if (objdbmlWelfareInstitutionMonthalyAllocationViewList.Count > 0)
                    {
                        int intSrNo = 1;
                        objdbmlIssueOrderIndent = new ObservableCollection<dbmlIssueOrderIndent>();
                        // Groups by commodity, month, category and unit and sums Quantity per
                        // group. For example, allocations of 10 and 15 with the same commodity,
                        // category, month and unit become one row with Quota 25. The same
                        // commodity with a different unit stays a separate row.
                        var list = (
                            from p in objdbmlWelfareInstitutionMonthalyAllocationViewList
                            group p by new { p.CommodityId, p.Month, p.CategoryId, p.UOMId } into g
                            select new { g.Key.CommodityId, g.Key.CategoryId, TotalIndentQty = g.Sum(p => p.Quantity), g.Key.Month, g.Key.UOMId }
                            );
                        foreach (var items in list)
                        {
                            // SrNo is post-incremented, so the rows are numbered from 1 in group
                            // order. UpdateDate keeps only today's date, without the time. The
                            // create fields and the quantity fields are left at their defaults.
                            dbmlIssueOrderIndent newObj = new dbmlIssueOrderIndent()
                            {
                                CommodityId = items.CommodityId,
                                CategoryId = items.CategoryId,
                                Month = items.Month,
                                UOMId = items.UOMId,
                                Quota = items.TotalIndentQty,
                                UpdateId = SecurityInfoClient.UserId,
                                UpdateDate = System.DateTime.Now.Date,
                                SrNo = intSrNo++
                            };
                            objdbmlIssueOrderIndent.Add(newObj);
                        }
                    }
                    #endregion
                }
            }
            catch (Exception objExp)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                            MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                            MethodBase.GetCurrentMethod().Name, objExp.Message.ToString());
            }
        }

        /// <summary>
        /// Callback for the workflow lookup. On status 1 it stores the workflow list and picks the
        /// workflow whose element mapping matches the fixed ids. For that workflow it loads the
        /// element rights synchronously and sets the page-load button states.
        /// </summary>
        private void WorkFlowGetByBPIdCompleted(object sender, WorkFlowGetByBPIdCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlow objreturndbmlWorkFlow = e.Result;
                if (objreturndbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlow = objreturndbmlWorkFlow.objdbmlWorkFlow;
                    if (objreturndbmlWorkFlow.objdbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlWorkFlow.Count > 0)
                    {
                        int intWorkFlowId = objreturndbmlWorkFlow.objdbmlWorkFlow.Where(p => p.PrimaryElementId == 1 && p.ElementId == 1 && p.WorkFlowElementMappingTypeId == 3).FirstOrDefault().WorkFlowId;
                        returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, intWorkFlowId);
                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, intWorkFlowId);
                        if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                        {
                            // The same rights list is kept in two fields, one for general use and
                            // one for the add path, so both refer to the same returned object.
                            objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                            objdbmlBPWFElementLinkViewForAdd = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                        }
                        else
                        {
                            commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView != null ? objreturndbmlBPWFElementLinkView.objdbmlStatus.Status : "Unable to load element rights.");
                        }
                    }
                    // Runs after a successful lookup even when the workflow list is empty.
                    // GetIndentToVenderGetByAKcId is called only when navigation supplied an issue
                    // order id above zero.
                    if (intNavPkIssueOrderId > 0)
                    {
                        GetIndentToVenderGetByAKcId();
                    }
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlWorkFlow.objdbmlStatus.Status);
                }
            }
            catch (Exception objExp)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                                                MethodBase.GetCurrentMethod().Name, objExp.Message.ToString());
            }
            finally
            {
            }
        }

        /// <summary>
        /// Callback after a workflow activity is inserted. On status 1 it stores the activity view
        /// and refreshes the element links. It then branches on strSubmitOperation, lower-cased so
        /// that the match ignores case. A value other than submit, changestatus or release does
        /// nothing more.
        /// </summary>
        private void WorkFlowActivityInsertCompleted(object sender, WorkFlowActivityInsertCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlowActivity objreturndbmlWorkFlowActivity = e.Result;
                if (objreturndbmlWorkFlowActivity != null && objreturndbmlWorkFlowActivity.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlowActivityView = objreturndbmlWorkFlowActivity.objdbmlWorkFlowActivity;
                    RefreshWorkFlowElementLink();
                    switch (strSubmitOperation.ToLower())
                    {
                        case "submit":
                            // Submit closes the submit window, sets the submit button state and
                            // points the workflow control at the first activity's document,
                            // workflow, status and user. It then confirms to the user and resets
                            // rights for the new status.
                            ShowSubmitWindow(false);
                            objucButtonControl.EnableDisableActions("submit");
                            objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                            commonStatic.MessageBoxInformation("Application Submitted Successfully!");
                            SetRightsAfterChangeStatus();
                            break;
                        case "changestatus":
                            ShowChangeStatusWindow(false);
                            // After a status change, the button set depends on whether the first
                            // activity's status equals the hold status from
                            // CommonHardCodeFunctions; any other status gets the active set.
                            if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetHoldStatus())
                            {
                                objucButtonControl.EnableDisableActions("holdchangestatus");
                            }
                            else
                            {
                                objucButtonControl.EnableDisableActions("activechangestatus");
                            }
                            commonStatic.MessageBoxInformation("Application Status Changed Successfully!");
                            SetRightsAfterChangeStatus();
                            break;
                        // Release updates the buttons and the workflow control like submit does,
                        // but it has no window to close.
                        case "release":
                            objucButtonControl.EnableDisableActions("release");
                            objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                            commonStatic.MessageBoxInformation("Application Released Successfully!");
                            SetRightsAfterChangeStatus();
                            break;
                    }
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlWorkFlowActivity.objdbmlStatus.Status);
                }

            }
            catch (Exception objExp)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                                MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                MethodBase.GetCurrentMethod().Name, objExp.Message.ToString());
            }
            finally
            {
            }
        }

        /// <summary>
        /// Callback after a workflow activity is edited, handled as an acceptance. The accept
        /// button state is set before the null check, and the success message is shown even when no
        /// activity view came back. The workflow control and rights are refreshed only when a view
        /// is present.
        /// </summary>
        private void WorkFlowActivityEditCompleted(object sender, WorkFlowActivityEditCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlowActivity objreturndbmlWorkFlowActivity = e.Result;
                if (objreturndbmlWorkFlowActivity != null && objreturndbmlWorkFlowActivity.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlowActivityView = objreturndbmlWorkFlowActivity.objdbmlWorkFlowActivity;
                    objucButtonControl.EnableDisableActions("accept");
                    if (objdbmlWorkFlowActivityView != null)
                    {
                        RefreshWorkFlowElementLink();
                        objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                        SetRightsAfterChangeStatus();
                    }
                    commonStatic.MessageBoxInformation("Application Accepted Successfully!");
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlWorkFlowActivity.objdbmlStatus.Status);
                }

            }
            catch (Exception objExp)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                                MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                MethodBase.GetCurrentMethod().Name, objExp.Message.ToString());
            }
            finally
            {
            }
        }

        /// <summary>
        /// Callback after the issue order is inserted. On success it locks the header controls and
        /// the grid and sets the save button state. It keeps the returned object, then requests the
        /// saved record by its new primary key asynchronously through
        /// IssueOrderForFPSGetByIssueOrderIdCompleted.
        /// </summary>
        private void IssueOrderForFPSInsertCompleted(object sender, IssueOrderForFPSInsertCompletedEventArgs e)
        {
            try
            {
                returndbmlIssueOrderForFPS objreturndbmlIssueOrderForFPS = e.Result;
                if (objreturndbmlIssueOrderForFPS != null && objreturndbmlIssueOrderForFPS.objdbmlStatus.StatusId == 1)
                {
                    EnableControl = false;
                    AllowGridEdit = false;
                    objucButtonControl.EnableDisableActions("save");
                    this.objreturndbmlIssueOrderForFPS = objreturndbmlIssueOrderForFPS;
                    AgentCommodity.IssueOrderForFPSGetByIssueOrderId(objreturndbmlIssueOrderForFPS.objdbmlPKTable.PKTableId, IssueOrderForFPSGetByIssueOrderIdCompleted);
                    ShowSearchWindow(false);
                    commonStatic.MessageBoxInformation("Data Saved Successfully!");
                }
                else
                {
                    // isBusy is cleared here only on failure or on an exception. The success path
                    // leaves it as it is while the follow-up fetch runs.
                    isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlIssueOrderForFPS.objdbmlStatus.Status);
                }
            }
            catch (Exception objExp)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                            MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                            MethodBase.GetCurrentMethod().Name, objExp.Message.ToString());
            }
        }
        #endregion
    }
}
