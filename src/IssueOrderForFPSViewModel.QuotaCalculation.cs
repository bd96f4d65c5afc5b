/*
 * Computes issue-order indent quantities and amounts as the indent grid is edited, and builds
 * indent rows from welfare allocations. When a grid editor closes, oncmdHiddenEditor fetches
 * quota, earlier issues, rate, rebate and margin for the edited row through AgentCommodity. From
 * these it derives eligible, indent, approved and issued quantities and the row amount. The rebate
 * and margin percentages from the last successful lookup are kept in decRebateFromFunCall and
 * decFPSMarginFromFunCall so later recalculations can reuse them. oncmdGetData checks the workflow
 * status for the FPS and indent date before requesting monthly welfare allocations, and
 * PrepareIndentSummary turns such allocations into a fresh indent collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Regions;
using Common;
using DevExpress.Xpf.Grid;
using Common.SmartePDSService;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows;
using Microsoft.Practices.Prism.Commands;
using System.Reflection;
namespace CommodityModule.ViewModels
{
    public partial class IssueOrderForFPSViewModel : VMbase, IConfirmNavigationRequest
    {
        #region Events And Events Function
        /// <summary>
        /// Handles two keys. Ctrl+Delete removes the selected indent row after a confirmation, but
        /// only while the header is being added or edited. Enter on the Rebate column of the last
        /// visible row commits the pending cell edit.
        /// </summary>
        private void oncmdPreviewKeyDown(KeyEventArgs obj)
        {
            try
            {
                if (IsAddHeader || IsEditHeader)
                {
                    // Modifiers must equal Control exactly, so Ctrl+Shift+Delete or
                    // Ctrl+Alt+Delete does not remove a row.
                    if (obj.Key == Key.Delete && obj.KeyboardDevice.Modifiers == ModifierKeys.Control && objdbmlIssueOrderIndentRow != null)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do you want to Delete") == MessageBoxResult.Yes)
                        {
                            // Removal is from objdbmlIssueOrderIndent, the same collection that
                            // oncmdHiddenEditor later copies into listIssueOrderIndentBkp for its
                            // duplicate check.
                            objdbmlIssueOrderIndent.Remove(objdbmlIssueOrderIndentRow);
                        }
                    }
                }
                if (obj.Key == Key.Return)
                {
                    if (propGrd != null)
                    {
                        if (propGrd.View != null)
                        {
                            if (propGrd.CurrentColumn == propGrd.Columns["Rebate"])
                            {
                                // Only the last visible row qualifies. For example, with 5 visible
                                // rows the focused handle must be 4.
                                if (propGrd.View.FocusedRowHandle == propGrd.VisibleRowCount - 1)
                                {
                                    propGrd.View.CommitEditing(true, true);
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {

                // The error is shown to the user with the assembly, class and method names, and is
                // not rethrown, so the key event simply ends.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                            MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(),
                            MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }

        /// <summary>
        /// Recalculates the edited indent row when a grid cell editor closes, choosing its formulas
        /// by intBusinessProcessId and by the field that was edited. It writes its results straight
        /// into the row and may refresh the cached rebate and margin percentages. Any exception,
        /// including a failed cast of the row or a null AllocationTypeId in a lookup, is caught and
        /// shown.
        /// </summary>
        private void oncmdHiddenEditor(EditorEventArgs obj)
        {

            try
            {
                if (propGrd == null || obj==null)
                {
                    return;
                }
                if (propGrd!=null)
                {   
                    #region coding for Validate indent and Rate
                    dbmlIssueOrderIndent objDbmlIssurOrderForFpsIndent = new dbmlIssueOrderIndent();
                    // The fresh instance created on the previous line is discarded at once. The
                    // cast yields null for a null row, which the check below handles, and throws
                    // for a row of any other type.
                    objDbmlIssurOrderForFpsIndent = (dbmlIssueOrderIndent)obj.Row;
                    if (objdbmlIssueOrderForFPSRow == null)
                    {
                        return;
                    }
                    if (objDbmlIssurOrderForFpsIndent==null)
                    {
                        return;
                    }
                   
                    // Nothing is recalculated until the header has both an FPS and a scheme, with
                    // zero treated as not chosen.
                    if (objdbmlIssueOrderForFPSRow.FPSId != 0 && objdbmlIssueOrderForFPSRow.SchemeId != 0)
                    {
                        // Commodity, category and month are all arguments of the quota lookup, so
                        // a row missing any of them is left as it is.
                        if (objDbmlIssurOrderForFpsIndent.CommodityId == 0 || objDbmlIssurOrderForFpsIndent.CategoryId == 0 || commonStatic.IsDateNull(objDbmlIssurOrderForFpsIndent.Month))
                        {
                            return;
                        }
                        // Setting a missing rebate to 0 keeps the nullable rebate-plus-margin sum
                        // in the 1113 branch from becoming null.
                        if (objDbmlIssurOrderForFpsIndent.Rebate == null)
                        {
                            objDbmlIssurOrderForFpsIndent.Rebate = 0;
                        }
                        // Business processes 1111 and 1228 share the quota-driven calculation
                        // below.
                        if (intBusinessProcessId == 1111 || intBusinessProcessId == 1228)
                        {
                            //Regular
                            if (((Column)obj.Column).FieldName == "CommodityId" || ((Column)obj.Column).FieldName == "CategoryId" || ((Column)obj.Column).FieldName == "Month" || ((Column)obj.Column).FieldName == "OpeningStock")
                            {
                                // This counts rows in listIssueOrderIndentBkp that share the
                                // edited row's commodity and category. The list is refreshed from
                                // objdbmlIssueOrderIndent at the end of this branch. More than one
                                // match stops the lookup with a message.
                                int intCount = listIssueOrderIndentBkp.Where(a => a.CommodityId == objDbmlIssurOrderForFpsIndent.CommodityId && a.CategoryId == objDbmlIssurOrderForFpsIndent.CategoryId).Count();
                                if (intCount > 1)
                                {
                                    commonStatic.MessageBoxInformation("Please Check Duplicate Record Exist in Issue Order Indent.");
                                    return;
                                }
                                // Subtracting the day of the month from Month gives the last day
                                // of the previous month. For example, a Month on the 15th of March
                                // steps back 15 days to the last day of February. That date and
                                // Month itself are both passed to the lookup.
                                int Day = Convert.ToDateTime(objDbmlIssurOrderForFpsIndent.Month).Day;
                                DateTime MOnth = Convert.ToDateTime(objDbmlIssurOrderForFpsIndent.Month).AddDays(-Day);
                                // The lookup takes the FPS, commodity, allocation type, scheme,
                                // category, previous-month end, Month and the current issue order
                                // id, and returns a status plus quota records.
                                returndbmlFPSQuotaOpStockEarIssue objRDFPQ = AgentCommodity.FPSQuotaOpStockEarlierIssueGetBySchemeIdCategoryId(objdbmlIssueOrderForFPSRow.FPSId,
                                objDbmlIssurOrderForFpsIndent.CommodityId, (int)objDbmlIssurOrderForFpsIndent.AllocationTypeId,
                                Convert.ToInt32(objdbmlIssueOrderForFPSRow.SchemeId), objDbmlIssurOrderForFpsIndent.CategoryId,
                                MOnth, Convert.ToDateTime(objDbmlIssurOrderForFpsIndent.Month), objdbmlIssueOrderForFPSRow.IssueOrderId);
                                // StatusId 1 is treated as success. Any other status shows the
                                // service's status text and leaves the row unchanged.
                                if (objRDFPQ.objdbmlStatus.StatusId == 1)
                                {
                                    // Only the first returned record supplies quota, earlier
                                    // issue, rate, rebate and margin. An empty list leaves the row
                                    // untouched.
                                    if (objRDFPQ.objdbmlFPSQuotaOpStockEarIssue.Count > 0)
                                    {
                                        objDbmlIssurOrderForFpsIndent.Quota = objRDFPQ.objdbmlFPSQuotaOpStockEarIssue.FirstOrDefault().Quota;
                                        objDbmlIssurOrderForFpsIndent.AllreadyLifted = objRDFPQ.objdbmlFPSQuotaOpStockEarIssue.FirstOrDefault().EarlierIssued;
                                        if (objDbmlIssurOrderForFpsIndent.AllreadyLifted == null)
                                        {
                                            objDbmlIssurOrderForFpsIndent.AllreadyLifted = 0;
                                        }
                                        // Eligible is Quota minus (already lifted + opening
                                        // stock). For example, quota 100, lifted 30 and stock 20
                                        // give 50, and indent, approved and issued quantities all
                                        // start at 50. A null opening stock makes eligible null,
                                        // and Convert.ToDecimal then turns that null into 0 for
                                        // the indent quantity.
                                        objDbmlIssurOrderForFpsIndent.EligibleQuantity = (objDbmlIssurOrderForFpsIndent.Quota) - (objDbmlIssurOrderForFpsIndent.AllreadyLifted + objDbmlIssurOrderForFpsIndent.OpeningStock);
                                        objDbmlIssurOrderForFpsIndent.IndentQuantity = Convert.ToDecimal(objDbmlIssurOrderForFpsIndent.EligibleQuantity);
                                        objDbmlIssurOrderForFpsIndent.ApprovedQuantity = Convert.ToDecimal(objDbmlIssurOrderForFpsIndent.IndentQuantity);
                                        objDbmlIssurOrderForFpsIndent.IssuedQuantity = objDbmlIssurOrderForFpsIndent.IndentQuantity;
                                        objDbmlIssurOrderForFpsIndent.Rate = Convert.ToDecimal(objRDFPQ.objdbmlFPSQuotaOpStockEarIssue.FirstOrDefault().Rate);
                                        // When earlier issues plus opening stock exceed the quota,
                                        // the subtraction above goes negative. In that case every
                                        // quantity is forced to zero instead. A total exactly equal
                                        // to the quota gives zero through the formula already.
                                        if ((objDbmlIssurOrderForFpsIndent.AllreadyLifted + objDbmlIssurOrderForFpsIndent.OpeningStock) > objDbmlIssurOrderForFpsIndent.Quota)
                                        {
                                            objDbmlIssurOrderForFpsIndent.EligibleQuantity = 0;
                                            objDbmlIssurOrderForFpsIndent.IssuedQuantity = 0;
                                            objDbmlIssurOrderForFpsIndent.ApprovedQuantity = 0;
                                            objDbmlIssurOrderForFpsIndent.IndentQuantity = 0;
                                        }
                                        decimal decimalEQ = 0;
                                        // The quantity goes through a string and TryParse, so a
                                        // null issued quantity parses to 0 instead of throwing.
                                        decimal.TryParse(Convert.ToString(objDbmlIssurOrderForFpsIndent.IssuedQuantity), out decimalEQ);
                                        decimal decimalRebate = 0;
                                        decimal.TryParse(Convert.ToString(objRDFPQ.objdbmlFPSQuotaOpStockEarIssue.FirstOrDefault().Rebate), out decimalRebate);
                                        // The rebate is a percentage of the issued quantity. For
                                        // example, an issued quantity of 50 at rebate 2 gives 1.
                                        decimal Rebate = decimalEQ / 100 * decimalRebate;
                                        // The cached value is the percentage, not the computed
                                        // rebate, so later recalculations can apply it to a new
                                        // quantity.
                                        decRebateFromFunCall = decimalRebate;
                                        objDbmlIssurOrderForFpsIndent.Rebate = Rebate;
                                        decimal FPSMargib = 0;
                                        decimal.TryParse(Convert.ToString(objRDFPQ.objdbmlFPSQuotaOpStockEarIssue.FirstOrDefault().FPSMargin), out FPSMargib);
                                        decimal decFPSMargin = decimalEQ / 100 * FPSMargib;
                                        // The margin percentage is cached the same way as the
                                        // rebate, for reuse when no fresh figure is used.
                                        decFPSMarginFromFunCall = FPSMargib;
                                        objDbmlIssurOrderForFpsIndent.FPSMargin = decFPSMargin;
                                        decimal Amout = 0;
                                        Amout = Rebate + decFPSMargin;
                                        // Amount is approved quantity times rate, less rebate and
                                        // margin. For example, 50 × 20 = 1000, less 1 and 1.5,
                                        // gives 997.5. A null rate makes the whole expression
                                        // null, which Convert.ToDecimal turns into 0.
                                        objDbmlIssurOrderForFpsIndent.Amount = Convert.ToDecimal(Convert.ToDecimal((objDbmlIssurOrderForFpsIndent.ApprovedQuantity) * (objDbmlIssurOrderForFpsIndent.Rate) - Amout));
                                    }
                                }
                                else
                                {
                                    commonStatic.MessageBoxError(objRDFPQ.objdbmlStatus.Status);
                                }
                                //Commodity copy to backup object
                                if (objdbmlIssueOrderIndent.Count>0)
                                { GeneralColl<dbmlIssueOrderIndent>.CopyCollection(objdbmlIssueOrderIndent, listIssueOrderIndentBkp); }
                                else
                                {
                                    // With no rows left, the backup is emptied so stale rows
                                    // cannot trigger the duplicate message. Otherwise it is filled
                                    // from the current collection.
                                    listIssueOrderIndentBkp.Clear();
                                }
                            }
                            else if (((Column)obj.Column).FieldName == "OpeningStock")
                            {
                                objDbmlIssurOrderForFpsIndent.EligibleQuantity = (objDbmlIssurOrderForFpsIndent.Quota) - (objDbmlIssurOrderForFpsIndent.AllreadyLifted + objDbmlIssurOrderForFpsIndent.OpeningStock);
                                objDbmlIssurOrderForFpsIndent.IndentQuantity = Convert.ToDecimal(objDbmlIssurOrderForFpsIndent.EligibleQuantity);
                                objDbmlIssurOrderForFpsIndent.ApprovedQuantity = Convert.ToDecimal(objDbmlIssurOrderForFpsIndent.IndentQuantity);
                                objDbmlIssurOrderForFpsIndent.IssuedQuantity = objDbmlIssurOrderForFpsIndent.IndentQuantity;
                                decimal decimalEQ = 0;
                                decimal.TryParse(Convert.ToString(objDbmlIssurOrderForFpsIndent.IssuedQuantity), out decimalEQ);
                                decimal decimalRebate = 0;
                                // This branch does no lookup. It applies the cached rebate and
                                // margin percentages from the last successful fetch to the
                                // recalculated quantity.
                                decimal.TryParse(Convert.ToString(decRebateFromFunCall), out decimalRebate);
                                decimal Rebate = decimalEQ / 100 * decimalRebate;
                                objDbmlIssurOrderForFpsIndent.Rebate = Rebate;
                                decimal FPSMargib = 0;
                                decimal.TryParse(Convert.ToString(decFPSMarginFromFunCall), out FPSMargib);
                                decimal decFPSMargin = decimalEQ / 100 * FPSMargib;
                                objDbmlIssurOrderForFpsIndent.FPSMargin = decFPSMargin;
                                decimal Amout = 0;
                                Amout = Rebate + decFPSMargin;
                                objDbmlIssurOrderForFpsIndent.Amount = Convert.ToDecimal(Convert.ToDecimal((objDbmlIssurOrderForFpsIndent.ApprovedQuantity) * (objDbmlIssurOrderForFpsIndent.Rate) - Amout));
                            }
                            else if (((Column)obj.Column).FieldName == "IndentQuantity" || ((Column)obj.Column).FieldName == "Rate")
                            {
                                // An indent above the eligible quantity is capped at eligible. For
                                // example, eligible 50 and indent 60 leave indent at 50. A lower
                                // indent is kept as entered.
                                if (objDbmlIssurOrderForFpsIndent.EligibleQuantity < objDbmlIssurOrderForFpsIndent.IndentQuantity && objDbmlIssurOrderForFpsIndent.EligibleQuantity != null)
                                {
                                    objDbmlIssurOrderForFpsIndent.IndentQuantity = Convert.ToDecimal(objDbmlIssurOrderForFpsIndent.EligibleQuantity);
                                }
                                // Approved and issued quantities always follow the possibly capped
                                // indent quantity.
                                objDbmlIssurOrderForFpsIndent.ApprovedQuantity = Convert.ToDecimal(objDbmlIssurOrderForFpsIndent.IndentQuantity);
                                objDbmlIssurOrderForFpsIndent.IssuedQuantity = objDbmlIssurOrderForFpsIndent.IndentQuantity;
                                decimal decimalEQ = 0;
                                decimal.TryParse(Convert.ToString(objDbmlIssurOrderForFpsIndent.IssuedQuantity), out decimalEQ);

                                decimal decimalRebate = 0;
                                int Day = Convert.ToDateTime(objDbmlIssurOrderForFpsIndent.Month).Day;
                                DateTime MOnth = Convert.ToDateTime(objDbmlIssurOrderForFpsIndent.Month).AddDays(-Day);
                                // A fresh lookup is made here only to obtain the rebate and
                                // margin. Quota and rate are not taken from it, so an edited Rate
                                // stays in place.
                                returndbmlFPSQuotaOpStockEarIssue objRDFPQ = AgentCommodity.FPSQuotaOpStockEarlierIssueGetBySchemeIdCategoryId(
                                objdbmlIssueOrderForFPSRow.FPSId, objDbmlIssurOrderForFpsIndent.CommodityId, (int)objDbmlIssurOrderForFpsIndent.AllocationTypeId,
                                Convert.ToInt32(objdbmlIssueOrderForFPSRow.SchemeId), objDbmlIssurOrderForFpsIndent.CategoryId,
                                MOnth, Convert.ToDateTime(objDbmlIssurOrderForFpsIndent.Month), objdbmlIssueOrderForFPSRow.IssueOrderId);

                                // When the service returns no usable record, the rates cached by
                                // the last service fetch are used instead.
                                var rowQuota = (objRDFPQ != null && objRDFPQ.objdbmlStatus != null && objRDFPQ.objdbmlStatus.StatusId == 1 && objRDFPQ.objdbmlFPSQuotaOpStockEarIssue != null) ? objRDFPQ.objdbmlFPSQuotaOpStockEarIssue.FirstOrDefault() : null;
                                // Percentages read from rowQuota are used only for this row and do
                                // not update decRebateFromFunCall or decFPSMarginFromFunCall.
                                if (rowQuota != null)
                                    decimal.TryParse(Convert.ToString(rowQuota.Rebate), out decimalRebate);
                                else
                                    decimal.TryParse(Convert.ToString(decRebateFromFunCall), out decimalRebate);
                                decimal Rebate = decimalEQ / 100 * decimalRebate;
                                objDbmlIssurOrderForFpsIndent.Rebate = Rebate;
                                decimal FPSMargib = 0;
                                if (rowQuota != null)
                                    decimal.TryParse(Convert.ToString(rowQuota.FPSMargin), out FPSMargib);
                                else
                                    decimal.TryParse(Convert.ToString(decFPSMarginFromFunCall), out FPSMargib);
                                decimal decFPSMargin = decimalEQ / 100 * FPSMargib;
                                objDbmlIssurOrderForFpsIndent.FPSMargin = decFPSMargin;
                                decimal Amout = 0;
                                Amout = Rebate + decFPSMargin;
                                // The amount uses the rate now on the row, including a rate the
                                // user just typed.
                                objDbmlIssurOrderForFpsIndent.Amount = Convert.ToDecimal(Convert.ToDecimal((objDbmlIssurOrderForFpsIndent.ApprovedQuantity) * (objDbmlIssurOrderForFpsIndent.Rate) - Amout));
                            }
                        }
                        // For process 1113, only indent or rate edits recalculate. There is no
                        // quota, eligibility or cap, so any indent quantity is accepted.
                        if (intBusinessProcessId == 1113)
                        {
                            //AAY
                            if (((Column)obj.Column).FieldName == "IndentQuantity" || ((Column)obj.Column).FieldName == "Rate")
                            {
                                //Approved Quantity .. =  Indent Quantity
                                objDbmlIssurOrderForFpsIndent.ApprovedQuantity = Convert.ToDecimal(objDbmlIssurOrderForFpsIndent.IndentQuantity);
                                //Issue Quantity..
                                objDbmlIssurOrderForFpsIndent.IssuedQuantity = objDbmlIssurOrderForFpsIndent.IndentQuantity;
                                //Amount
                                decimal Amout = Convert.ToDecimal(objDbmlIssurOrderForFpsIndent.Rebate + objDbmlIssurOrderForFpsIndent.FPSMargin);
                                // A provisional amount is computed from the rebate and margin
                                // already on the row. It stays if the lookup below does not return
                                // status 1, and no message is shown in that case.
                                objDbmlIssurOrderForFpsIndent.Amount = Convert.ToDecimal(Convert.ToDecimal((objDbmlIssurOrderForFpsIndent.ApprovedQuantity) * (objDbmlIssurOrderForFpsIndent.Rate) - Amout));
                                int Day = Convert.ToDateTime(objDbmlIssurOrderForFpsIndent.Month).Day;
                                DateTime MOnth = Convert.ToDateTime(objDbmlIssurOrderForFpsIndent.Month).AddDays(-Day);
                                returndbmlFPSQuotaOpStockEarIssue objRDFPQ = AgentCommodity.FPSQuotaOpStockEarlierIssueGetBySchemeIdCategoryId(objdbmlIssueOrderForFPSRow.FPSId,
                                    objDbmlIssurOrderForFpsIndent.CommodityId, (int)objDbmlIssurOrderForFpsIndent.AllocationTypeId,
                                    Convert.ToInt32(objdbmlIssueOrderForFPSRow.SchemeId), objDbmlIssurOrderForFpsIndent.CategoryId,
                                    MOnth, Convert.ToDateTime(objDbmlIssurOrderForFpsIndent.Month), objdbmlIssueOrderForFPSRow.IssueOrderId);
                                // On success, the rebate and margin are recomputed from the first
                                // record's percentages applied to the issued quantity, the caches
                                // are refreshed, and the amount from the previous step is
                                // overwritten.
                                if (objRDFPQ.objdbmlStatus.StatusId == 1)
                                {
                                    decimal decimalEQ = 0;
                                    decimal.TryParse(Convert.ToString(objDbmlIssurOrderForFpsIndent.IssuedQuantity), out decimalEQ);
                                    decimal decimalRebate = 0;
                                    decimal.TryParse(Convert.ToString(objRDFPQ.objdbmlFPSQuotaOpStockEarIssue.FirstOrDefault().Rebate), out decimalRebate);
                                    decimal Rebate = decimalEQ / 100 * decimalRebate;
                                    decRebateFromFunCall = decimalRebate;
                                    objDbmlIssurOrderForFpsIndent.Rebate = Rebate;
                                    decimal FPSMargib = 0;
                                    decimal.TryParse(Convert.ToString(objRDFPQ.objdbmlFPSQuotaOpStockEarIssue.FirstOrDefault().FPSMargin), out FPSMargib);
                                    decimal decFPSMargin = decimalEQ / 100 * FPSMargib;
                                    decFPSMarginFromFunCall = FPSMargib;
                                    objDbmlIssurOrderForFpsIndent.FPSMargin = decFPSMargin;
                                    decimal AmoutG = 0;
                                    AmoutG = Rebate + decFPSMargin;
                                    objDbmlIssurOrderForFpsIndent.Amount = Convert.ToDecimal(Convert.ToDecimal((objDbmlIssurOrderForFpsIndent.ApprovedQuantity) * (objDbmlIssurOrderForFpsIndent.Rate) - AmoutG));
                                }
                            }
                        }
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is shown rather than rethrown, so a failed calculation leaves the row
                // with whatever values were already assigned before the exception.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                            MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(),
                            MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #region classical Command
        /// <summary>
        /// Exposed for binding. The private setter means only this class can assign the command.
        /// </summary>
        public ICommand cmdGetData
        {
            get { return _cmdGetData; }
            private set
            {
                _cmdGetData = value;
            }
        }
        #endregion commmand
        /// <summary>
        /// Starts loading indent data for the header row, but only while adding or editing and
        /// after CheckValidate(false, true) passes. Only process 1113 does any work here. It first
        /// queries the workflow status for this business process, FPS and indent date. It then
        /// requests the monthly welfare allocation unless that status blocks it. IndentDate is cast
        /// from a nullable value, so a missing date throws and is shown by the catch.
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
                        if (intBusinessProcessId == 1111 && IsRightsForAdd())
                        {//Regular Foodgrains
                        }
                        if (intBusinessProcessId == 1113 && IsRightsForAdd())
                        {
                            //Welfare Schemes Allocation AAY (Antyodaya Anna yojana)
                            Loding.WaitClass.showPleaseWait(2);
                            returndbmlIssurOrderForFPSWorkFlowStatusView rdBIS = AgentCommodity.IssurOrderForFPSWorkFlowStatusGetbyBPIdFPSIdIndentDate(intBusinessProcessId, objdbmlIssueOrderForFPSRow.FPSId, (DateTime)objdbmlIssueOrderForFPSRow.IndentDate);
                            if (rdBIS != null)
                            {
                                // Status 5 with at least one row is treated as an indent already
                                // in process. The first row's acknowledgement, date, user,
                                // workflow and status are shown, and the request stops.
                                if (rdBIS.listdbmlIssurOrderForFPSWorkFlowStatusView.Count > 0 && rdBIS.Status.StatusId == 5)
                                {
                                    //this Function is used to Check Indent Is Pending 
                                    rowCheckIndent = rdBIS.listdbmlIssurOrderForFPSWorkFlowStatusView.FirstOrDefault();
                                    int intFPSId = rowCheckIndent.FPSId;
                                    int intAcknowledgementId = rowCheckIndent.AcknowledgementId;
                                    string strZZStatus = rowCheckIndent.ZZStatus;
                                    string strUserName = rowCheckIndent.ZZUserName;
                                    string strZZWorkFlowName = rowCheckIndent.ZZWorkFlowName;
                                    DateTime dtlIndentdate = rowCheckIndent.IndentDate;
                                    Loding.WaitClass.closePleaseWait();
                                    commonStatic.MessageBoxInformation("Indent Already under process for the Month of FPS \n Acknowledgment No. : " + intAcknowledgementId + "\n Indent Date :" + dtlIndentdate + " \n User Name : " + strUserName + "\n Workflow Name : " + strZZWorkFlowName + "\n WorkFlow status :" + strZZStatus + "");
                                    return;
                                }
                                else if (rdBIS.Status.StatusId == 2)
                                {
                                    Loding.WaitClass.closePleaseWait();
                                    // Status 2 shows a notice, and the flow continues to the
                                    // allocation request whatever the user answers.
                                    commonStatic.MessageBoxConfirmation("This is Last Indent for the Month of FPS");
                                }
                                else if (rdBIS.Status.StatusId == 3)
                                {
                                    Loding.WaitClass.closePleaseWait();
                                    //this function is used permit generate Indent at a time 3 Records.
                                    commonStatic.MessageBoxInformation("Indent not generate.\n Already Three times indent generated for the Month of FPS..");
                                    return;
                                }
                            }
                            else
                            {
                                Loding.WaitClass.closePleaseWait();
                                commonStatic.MessageBoxError(rdBIS.Status.Status);
                                return;
                            }

                            // Uses the dtMonth field, not the header's indent date, and passes
                            // WelfareInstitutionMonthalyAllocationGetByFPSIdMonthCompleted as the
                            // callback that receives the allocations.
                            AgentCommodity.WelfareInstitutionMonthalyAllocationGetByFPSIdMonth(objdbmlIssueOrderForFPSRow.FPSId,
                            Convert.ToDateTime(dtMonth), objdbmlIssueOrderForFPSRow.IssueOrderId,
                            WelfareInstitutionMonthalyAllocationGetByFPSIdMonthCompleted);
                        }
                        if (intBusinessProcessId == 1228 && IsRightsForAdd())
                        {
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                            MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(),
                            MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                // Closes the wait indicator on every path, including after an exception, even
                // where a branch has already closed it.
                Loding.WaitClass.closePleaseWait();
            }
        }
        #endregion

        #region Function
        /// <summary>
        /// Replaces objdbmlIssueOrderIndent with one indent row per distinct commodity, month,
        /// category and unit, with Quota set to the summed allocation quantity. A null or empty
        /// list leaves the existing collection untouched.
        /// </summary>
        private void PrepareIndentSummary(ObservableCollection<dbmlWelfareInstitutionMonthalyAllocationView> objdbmlWelfareInstitutionMonthalyAllocationViewList)
        {
            try
            {
                if (objdbmlWelfareInstitutionMonthalyAllocationViewList != null)
                {
                    if (objdbmlWelfareInstitutionMonthalyAllocationViewList.Count > 0)
                    {
                        int intSrNo = 1;
                        // A new collection is assigned, not the old one cleared, and only when
                        // there is at least one allocation row.
                        objdbmlIssueOrderIndent = new ObservableCollection<dbmlIssueOrderIndent>();
                        // Grouping on the four keys merges allocation lines. For example, two
                        // lines for the same commodity, month, category and unit with quantities
                        // 10 and 15 become one row with Quota 25.
                        var result = from p in objdbmlWelfareInstitutionMonthalyAllocationViewList
                                     group p by new
                                     {
                                         p.CommodityId,
                                         p.Month,
                                         p.CategoryId,
                                         p.UOMId
                                     } into g
                                     select new
                                     {
                                         CommodityId = g.Key.CommodityId,
                                         CategoryId = g.Key.CategoryId,
                                         TotalIndentQty = g.Sum(p => p.Quantity),
                                         Month = g.Key.Month,
                                         UOMId = g.Key.UOMId
                                     };
                        //Prepare Indent
                        foreach (var r in result)
                        {
                            // Serial numbers count from 1 in grouping order. UpdateDate holds
                            // today's date without a time. Quantities, rate and amounts keep their
                            // defaults until the editor handler fills them.
                            objdbmlIssueOrderIndent.Add(new dbmlIssueOrderIndent()
                            {
                                CommodityId = r.CommodityId,
                                CategoryId = r.CategoryId,
                                Month = r.Month,
                                UOMId = r.UOMId,
                                Quota = r.TotalIndentQty,
                                UpdateId = SecurityInfoClient.UserId,
                                UpdateDate = DateTime.Now.Date,
                                SrNo = intSrNo++
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is shown rather than rethrown. If it occurs partway through the loop,
                // the new collection keeps only the rows added before the exception.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                        MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(),
                        MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion
     }
   
}
