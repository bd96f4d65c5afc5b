/*
 * Builds and maintains the working data of the indent planner screen: resetting it, totalling
 * planner detail rows into godown and commodity summaries, binding categories, and reacting to the
 * file number, month and add commands. Detail rows are grouped with LINQ and summed, then enriched
 * with capacity, stock and allocation figures fetched synchronously through AgentCommodity, where
 * StatusId 1 is treated as success and any other status is shown as an error. The month handler
 * rebuilds the commodity summary from allocation rows, and PrepareCommoditySummary only updates
 * rows already in that list. Add resets state through ClearAll, sets the add-mode flags and
 * defaults the document and stock tally dates, which the month handler then compares. Most methods
 * catch exceptions and show them in a message box instead of throwing.
 */
#region Namespaces

using System;
using System.Windows.Input;
using System.Collections.ObjectModel;

using Microsoft.Practices.Prism.Regions;

using DevExpress.Xpf.Editors;

using GalaSoft.MvvmLight.Command;

using Common;
using Common.SmartePDSService;
using Common.CustomControls;
using Common.ServiceAgent.CommodityWCFAgent;
using Common.ServiceAgent.MasterWCFAgent;

using System.Linq;

#endregion

namespace CommodityModule.ViewModels
{
    public partial class NewIndentPlannerViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region "General Methods"

        /// <summary>
        /// Gives the working header, detail and summary lists and their Global counterparts fresh
        /// empty instances, empties the attachment control and drops the tracking data. The lists
        /// are replaced rather than cleared, so code still holding the old collections keeps its
        /// old rows.
        /// </summary>
        private void ClearAll()
        {
            try
            {
                objucAttachment.ClearDocuments();
                objucAttachment.EnabledControl = false;

                objdbmlIndentPlannerRow = new dbmlIndentPlanner();
                objdbmlIndentPlannerDetailList = new ObservableCollection<dbmlIndentPlannerDetail>();
                objdbmlIndentPlannerGodownSummaryList = new ObservableCollection<dbmlIndentPlannerGodownSummary>();
                objdbmlIndentPlannerCommoditySummaryList = new ObservableCollection<dbmlIndentPlannerCommoditySummary>();

                objGlobaldbmlIndentPlannerRow = new dbmlIndentPlanner();
                objGlobaldbmlIndentPlannerDetailList = new ObservableCollection<dbmlIndentPlannerDetail>();
                objGLobaldbmlIndentPlannerGodownSummaryList = new ObservableCollection<dbmlIndentPlannerGodownSummary>();
                objGlobaldbmlIndentPlannerCommoditySummaryList = new ObservableCollection<dbmlIndentPlannerCommoditySummary>();

                objucTrack.DSQueryTrack = null;
            }
            catch (Exception ex)
            {
                // Shows the assembly, class and method name with the exception text; the exception
                // is not rethrown, so the caller carries on as if the reset had finished.
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                                                               System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                               System.Reflection.MethodBase.GetCurrentMethod().Name,
                                                               ex.Message.ToString());
            }
        }

        /// <summary>
        /// Rebuilds the godown summary from the given detail rows in three passes: totals per
        /// godown and UOM, then capacity from objdbmlGodownList, then stock balance as on the stock
        /// tally date.
        /// </summary>
        private void PrepareGodownSummary(ObservableCollection<dbmlIndentPlannerDetail> objdbmlIndentPlannerDetailList)
        {
            try
            {
                // A null or empty detail list leaves the previous godown summary list untouched.
                if (objdbmlIndentPlannerDetailList != null && objdbmlIndentPlannerDetailList.Count > 0)
                {
                    int rowCounter = 1;
                    objdbmlIndentPlannerGodownSummaryList = new ObservableCollection<dbmlIndentPlannerGodownSummary>();

                    // Example: details (godown 5, UOM 1, IndentQty 10), (5, 1, 15) and (5, 2, 4)
                    // give two rows, (5, 1) with IndentQty 25 and (5, 2) with IndentQty 4; the
                    // other three quantities are summed the same way.
                    var result = from p in objdbmlIndentPlannerDetailList
                                 group p by new { p.GodownId, p.UOMId } into g
                                 select new
                                 {
                                     GodownId = g.Key.GodownId,
                                     UOMId = g.Key.UOMId,
                                     TotalIndentQty = g.Sum(p => p.IndentQty),
                                     TotPendingInwardQty = g.Sum(p => p.PendingInwardQty),
                                     TotRequiredQty = g.Sum(p => p.RequiredQty),
                                     TotPendingSupplyQty = g.Sum(p => p.PendingSupplyQty)
                                 };

                    foreach (var r in result)
                    {
                        dbmlIndentPlannerGodownSummary objdbmlIndentPlannerGodownSummary = new dbmlIndentPlannerGodownSummary();

                        objdbmlIndentPlannerGodownSummary.GodownId = r.GodownId;
                        objdbmlIndentPlannerGodownSummary.UOMId = r.UOMId;
                        objdbmlIndentPlannerGodownSummary.IndentQty = r.TotalIndentQty;
                        objdbmlIndentPlannerGodownSummary.PendingInwardQty = r.TotPendingInwardQty;
                        objdbmlIndentPlannerGodownSummary.RequiredQty = r.TotRequiredQty;
                        objdbmlIndentPlannerGodownSummary.PendingSupplyQty = r.TotPendingSupplyQty;
                        // Groups come out in the order their key first appears in the detail list,
                        // so SrNo runs 1, 2, 3 in that order.
                        objdbmlIndentPlannerGodownSummary.SrNo = rowCounter;

                        // One service call per group, so a godown with rows in two UOMs is queried
                        // twice with the same date.
                        decimal AvailableCapacitySpace = AgentCommodity.AvailableCapacityOfGodownGetByGodownId(Convert.ToInt32(r.GodownId), Convert.ToDateTime(objdbmlIndentPlannerRow.StockTallyDate));

                        objdbmlIndentPlannerGodownSummary.AvailableCapacitySpace = AvailableCapacitySpace;
                        objdbmlIndentPlannerGodownSummaryList.Add(objdbmlIndentPlannerGodownSummary);
                        rowCounter = rowCounter + 1;
                    }

                    // Capacity is matched on GodownId only, so every UOM row of a godown gets the
                    // same value; godowns without a summary row are skipped.
                    foreach (var item in objdbmlGodownList)
                    {
                        foreach (dbmlIndentPlannerGodownSummary objdbmlIndentPlannerGodownSummary in objdbmlIndentPlannerGodownSummaryList.Where(p => p.GodownId == item.GodownId))
                        {
                            objdbmlIndentPlannerGodownSummary.Capacity = item.AvailableCapicity;
                        }
                    }

                    // A single call returns stock for all godowns as on the stock tally date, and
                    // it is matched to summary rows by GodownId.
                    returndbmlGodownStock Objreturn = AgentCommodity.GetGodownStockAsOnDate(Convert.ToDateTime(objdbmlIndentPlannerRow.StockTallyDate));

                    if (Objreturn.objdbmlStatus.StatusId == 1)
                    {
                        ObservableCollection<dbmlGodownStock> objdbmlGodownStock = new ObservableCollection<dbmlGodownStock>();

                        objdbmlGodownStock = Objreturn.objdbmlGodownStock;

                        if (objdbmlGodownStock != null && objdbmlGodownStock.Count > 0)
                        {
                            foreach (dbmlGodownStock Godownitem in objdbmlGodownStock)
                            {
                                // All UOM rows of a godown receive the same Balance; if the stock
                                // list holds a godown more than once, the last entry wins.
                                foreach (dbmlIndentPlannerGodownSummary objdbmlIndentPlannerGodownSummary in objdbmlIndentPlannerGodownSummaryList.Where(p => p.GodownId == Godownitem.GodownId))
                                {
                                    objdbmlIndentPlannerGodownSummary.StockQty = Godownitem.Balance;
                                }
                            }
                        }
                    }
                    else
                    {
                        // On a failed status the list is already built with capacity filled, but
                        // StockQty is left unset.
                        commonStatic.MessageBoxError(Objreturn.objdbmlStatus.Status);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                                                               System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                               System.Reflection.MethodBase.GetCurrentMethod().Name,
                                                               ex.Message.ToString());
            }
        }

        /// <summary>
        /// Writes IndentQty totals into commodity summary rows that already exist; it never adds or
        /// removes rows.
        /// </summary>
        private void PrepareCommoditySummary(ObservableCollection<dbmlIndentPlannerDetail> objdbmlIndentPlannerDetailList)
        {
            try
            {
                // The check is on the summary list, not the detail list, so nothing happens until
                // the summary has rows. A null detail list with a non-empty summary makes the
                // query throw, which ends up in the catch block.
                if (objdbmlIndentPlannerCommoditySummaryList != null && objdbmlIndentPlannerCommoditySummaryList.Count > 0)
                {
                    // Example: details with key (commodity 3, scheme 2, category 7, UOM 1) and
                    // IndentQty 40 and 60 total 100, which replaces IndentQty on the matching
                    // summary row.
                    var result = from p in objdbmlIndentPlannerDetailList
                                 group p by new { p.CommodityId, p.SchemeId, p.CategoryId, p.UOMId } into g
                                 select new { CommodityId = g.Key.CommodityId, SchemeId = g.Key.SchemeId, CategoryId = g.Key.CategoryId, UOMId = g.Key.UOMId, TotalIndentQty = g.Sum(p => p.IndentQty), TotalAlloctQty = g.Key.SchemeId };


                    foreach (var item in result)
                    {
                        // A summary row whose key matches no detail group keeps its earlier
                        // IndentQty.
                        foreach (dbmlIndentPlannerCommoditySummary objdbmlIndentPlannerCommoditySummary in objdbmlIndentPlannerCommoditySummaryList.Where(p => p.CommodityId == item.CommodityId
                                                                                                                       && p.SchemeId == item.SchemeId
                                                                                                                       && p.CategoryId == item.CategoryId
                                                                                                                       && p.UOMId == item.UOMId))
                        {
                            objdbmlIndentPlannerCommoditySummary.IndentQty = item.TotalIndentQty;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                                                               System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                               System.Reflection.MethodBase.GetCurrentMethod().Name,
                                                               ex.Message.ToString());
            }
        }

        /// <summary>
        /// Replaces the commodity summary with one row per commodity, scheme, category and UOM
        /// group, totalling IndentQty and fetching an allocation for each group. It has no
        /// try/catch, so a service or conversion failure reaches the caller.
        /// </summary>
        private void OldCommoditySummary(ObservableCollection<dbmlIndentPlannerDetail> objdbmlIndentPlannerDetailList)
        {
            int rowCounter = 1;
            objdbmlIndentPlannerCommoditySummaryList = new ObservableCollection<dbmlIndentPlannerCommoditySummary>();

            var result = from p in objdbmlIndentPlannerDetailList
                         group p by new { p.CommodityId, p.SchemeId, p.CategoryId, p.UOMId } into g
                         select new { CommodityId = g.Key.CommodityId, SchemeId = g.Key.SchemeId, CategoryId = g.Key.CategoryId, UOMId = g.Key.UOMId, TotalIndentQty = g.Sum(p => p.IndentQty) };

            foreach (var item in result)
            {
                dbmlIndentPlannerCommoditySummary objdbmlIndentPlannerCommoditySummary = new dbmlIndentPlannerCommoditySummary();

                objdbmlIndentPlannerCommoditySummary.CommodityId = item.CommodityId;
                objdbmlIndentPlannerCommoditySummary.SchemeId = item.SchemeId;
                objdbmlIndentPlannerCommoditySummary.UOMId = item.UOMId;
                objdbmlIndentPlannerCommoditySummary.CategoryId = item.CategoryId;
                objdbmlIndentPlannerCommoditySummary.IndentQty = item.TotalIndentQty;

                // The allocation query is by planner month and the group's scheme only, so groups
                // sharing a scheme get the same response.
                returnGOILinkCommodityAllocation Objreturn = AgentCommodity.GOIAllocationDetailViewGetByMonthSchemeIdAllocationTypeId(Convert.ToDateTime(objdbmlIndentPlannerRow.PlannerMonth), Convert.ToInt32(item.SchemeId), CommonHardCodeFunctions.GetGOIAllocationTypeId());

                if (Objreturn.objdbmlStatus.StatusId == 1)
                {
                    if (Objreturn.objdbmlGOIAllocationDetailView.Count > 0)
                    {
                        // Only the first returned row is used, whatever its commodity or category;
                        // with no rows AllocationQty stays at its default.
                        objdbmlIndentPlannerCommoditySummary.AllocationQty =
                            Objreturn.objdbmlGOIAllocationDetailView.FirstOrDefault().AllocationQty;
                    }
                }
                else
                {
                    // A failed status shows an error but the row is still numbered and added
                    // below.
                    commonStatic.MessageBoxError(Objreturn.objdbmlStatus.Status);
                }
                objdbmlIndentPlannerCommoditySummary.SrNo = rowCounter;
                objdbmlIndentPlannerCommoditySummaryList.Add(objdbmlIndentPlannerCommoditySummary);
                rowCounter = rowCounter + 1;
            }
        }

        /// <summary>
        /// Rebuilds the category list from the scheme category view rows whose SchemeTypeId equals
        /// intSchemeId. A null or empty view leaves the current list as it is.
        /// </summary>
        private void BindCategory()
        {
            if (objdbmlSchemeCategoryView != null && objdbmlSchemeCategoryView.Count > 0)
            {
                objdbmlCommodityCategory = new ObservableCollection<dbmlCommodityCategory>();
                // CategoryId.Value throws if a matching row has no category id; there is no catch
                // here.
                foreach (dbmlSchemeCategoryView item in objdbmlSchemeCategoryView.Where(a => a.SchemeTypeId == intSchemeId).ToList())
                {
                    objdbmlCommodityCategory.Add(new dbmlCommodityCategory()
                    {
                        CategoryId = item.CategoryId.Value,
                        Category = item.Category
                    });
                }
            }
        }

        private void BusinessProcessWise()
        {
            // Both loads run only for this business process id; for any other id nothing is
            // requested.
            if (intBusinessProcessId == 1094)
            {
                // Both calls are asynchronous and take the same scheme type id list; their results
                // arrive in the named completion callbacks, in no guaranteed order.
                AgentCommodity.DistinctSchemeCategoryViewGetBySchemeTypeIdsInList(
                        CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsTPDS(),
                        DistinctSchemeCategoryViewGetBySchemeTypeIdsInListCompleted);

                AgentCommodity.CommodityCategoryGetBySchemeTypeIdsInList(CommonHardCodeFunctions.GetDistinctSchemeCategoryViewGetBySchemeTypeIdsTPDS(),
                    CommodityCategoryGetBySchemeTypeIdsInListCompleted);
            }
        }

        #endregion

        #region "Relay command"

        /// <summary>
        /// The setter is private, so the command instance can only be assigned inside this view
        /// model.
        /// </summary>
        public RelayCommand<EditValueChangedEventArgs> cmdEditValueChangedFileNo
        {
            get { return _cmdEditValueChangedFileNo; }
            private set { _cmdEditValueChangedFileNo = value; }
        }

        /// <summary>
        /// Stores the typed file number in upper case on the working header row, but only while a
        /// header is being added or edited.
        /// </summary>
        private void oncmdEditValueChangedFileNo(EditValueChangedEventArgs e)
        {
            try
            {
                // Outside add or edit mode, edits to the file number box are not copied to the
                // row.
                if (IsAddHeader || IsEditHeader)
                {

                    if (e.NewValue == null)
                    {
                        return;
                    }

                    if (e.NewValue != null)
                    {
                        string FileNo = (e.NewValue as string);
                        // A blank value or one that is not a string is ignored, so clearing the
                        // box keeps the previous FileNo on the row.
                        if (!string.IsNullOrWhiteSpace(FileNo))
                        {
                            objdbmlIndentPlannerRow.FileNo = FileNo.ToUpper();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                                                               System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                               System.Reflection.MethodBase.GetCurrentMethod().Name,
                                                               ex.Message.ToString());
            }
        }

        public ICommand cmdRefreshMonth
        {
            get { return _cmdRefreshMonth; }
            private set { _cmdRefreshMonth = value; }
        }
        private void oncmdRefreshMonth(object obj)
        {
            try
            {
                // A null parameter throws here and is caught below. Only the string parameter
                // lkpMonthYear rebuilds the calendar; any other value does nothing.
                Type type = obj.GetType();

                if (type.Name == "String")
                {
                    if (obj.ToString() == "lkpMonthYear")
                    {
                        CreateCalander();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                                                               System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                               System.Reflection.MethodBase.GetCurrentMethod().Name,
                                                               ex.Message.ToString());
            }
        }

        public RelayCommand<EditValueChangedEventArgs> cmdEditValueChangedMonth
        {
            get { return _cmdEditValueChangedMonth; }
            private set { _cmdEditValueChangedMonth = value; }
        }

        /// <summary>
        /// In add mode, checks the picked planner month against the stock tally date and refills
        /// the commodity summary from that month's allocation rows.
        /// </summary>
        private void oncmdEditValueChangedMonth(EditValueChangedEventArgs e)
        {
            try
            {
                if (IsAddHeader)
                {
                    if (e.NewValue == null)
                    {
                        return;
                    }

                    if (e.NewValue != null)
                    {
                        // PlannerMonth is stored before any check, so a month rejected below still
                        // stays on the row.
                        objdbmlIndentPlannerRow.PlannerMonth = Convert.ToDateTime(e.NewValue);
                        // Without a stock tally date the month is accepted as is and the summary
                        // is left unchanged.
                        if (commonStatic.IsDateNull(objdbmlIndentPlannerRow.StockTallyDate))
                        {
                            return;
                        }
                        if (commonStatic.IsDateNull(objdbmlIndentPlannerRow.PlannerMonth))
                        {
                            return;
                        }
                        // Both dates are cut to the first of their month, so only calendar months
                        // are compared.
                        DateTime StockTallyDate = new DateTime(objdbmlIndentPlannerRow.StockTallyDate.Value.Year, objdbmlIndentPlannerRow.StockTallyDate.Value.Month, 1);
                        DateTime PlannerDate = new DateTime(objdbmlIndentPlannerRow.PlannerMonth.Value.Year, objdbmlIndentPlannerRow.PlannerMonth.Value.Month, 1);
                        // Example: a tally date in January against a planner date anywhere in
                        // January gives equal month starts and is rejected; a February planner
                        // date passes. So the plan must fall in a later month, and on rejection
                        // grid editing is switched off and the old summary rows stay.
                        if (PlannerDate <= StockTallyDate)
                        {
                            AllowGridEdit = false;
                            commonStatic.MessageBoxInformation("Stock tally date must not be greater than plan date.");
                            return;
                        }
                        // SrNo numbering starts at 1 on each call. The summary list is emptied
                        // first, so only rows of the picked month are shown.
                        objdbmlIndentPlannerCommoditySummaryList.Clear();
                        int rowCounter = 1;
                        // Allocation is fetched for the planner month and the current intSchemeId.
                        // On a failed status the summary list has already been cleared, so it
                        // stays empty.
                        returnGOILinkCommodityAllocation Objreturn = AgentCommodity.GOIAllocationDetailViewGetByMonthSchemeIdAllocationTypeId(Convert.ToDateTime(objdbmlIndentPlannerRow.PlannerMonth), intSchemeId, CommonHardCodeFunctions.GetGOIAllocationTypeId());

                        if (Objreturn.objdbmlStatus.StatusId == 1)
                        {
                            if (Objreturn.objdbmlGOIAllocationDetailView.Count > 0)
                            {
                                // Grid editing is turned on only when rows come back; a successful
                                // call with no rows leaves AllowGridEdit as it was.
                                AllowGridEdit = true;
                                foreach (dbmlGOIAllocationDetailView objdbmlGOIAllocationDetailView in Objreturn.objdbmlGOIAllocationDetailView)
                                {
                                    dbmlIndentPlannerCommoditySummary objdbmlIndentPlannerCommoditySummary = new dbmlIndentPlannerCommoditySummary();
                                    objdbmlIndentPlannerCommoditySummary.CommodityId = objdbmlGOIAllocationDetailView.CommodityId;
                                    // The summary's SchemeId is filled from SchemeCategoryTypeId,
                                    // which is the key PrepareCommoditySummary later matches
                                    // detail rows against.
                                    objdbmlIndentPlannerCommoditySummary.SchemeId = objdbmlGOIAllocationDetailView.SchemeCategoryTypeId;
                                    objdbmlIndentPlannerCommoditySummary.CategoryId = objdbmlGOIAllocationDetailView.CategoryId;
                                    objdbmlIndentPlannerCommoditySummary.UOMId = Convert.ToInt32(objdbmlGOIAllocationDetailView.UOMId);
                                    objdbmlIndentPlannerCommoditySummary.AllocationQty = objdbmlGOIAllocationDetailView.AllocationQty;
                                    objdbmlIndentPlannerCommoditySummary.SrNo = rowCounter;
                                    objdbmlIndentPlannerCommoditySummaryList.Add(objdbmlIndentPlannerCommoditySummary);
                                    rowCounter = rowCounter + 1;
                                }
                            }
                        }
                        else
                        {
                            commonStatic.MessageBoxError(Objreturn.objdbmlStatus.Status);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                                                               System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                               System.Reflection.MethodBase.GetCurrentMethod().Name,
                                                               ex.Message.ToString());
            }
        }

        /// <summary>
        /// Starts a new planner header when the user has add rights; without them nothing changes.
        /// </summary>
        void oncmdAdd(object obj)
        {
            try
            {
                if (IsRightsForAdd() == true)
                {
                    // ClearAll runs first, so the working row and lists set below are the fresh
                    // instances.
                    ClearAll();
                    objucButtonControl.EnableDisableActions("add");
                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                    EnableControl = true;
                    objucAttachment.EnabledControl = false;
                    IsAddHeader = true;
                    IsEditHeader = false;

                    IsEnabledbtnGetRequirment = true;

                    // The lists from ClearAll are already empty; objdbmlIndentPlannerList is not
                    // reset there, so it is cleared here.
                    objdbmlIndentPlannerList.Clear();
                    objdbmlIndentPlannerDetailList.Clear();
                    objdbmlIndentPlannerGodownSummaryList.Clear();
                    objdbmlIndentPlannerCommoditySummaryList.Clear();

                    // The document date comes from the server, not the client clock.
                    objdbmlIndentPlannerRow.DocumentDate = Agent.GetServerDate();

                    //-- Stock tally date as the previous month's last day
                    objdbmlIndentPlannerRow.StockTallyDate = Convert.ToDateTime(new DateTime(
                        objdbmlIndentPlannerRow.DocumentDate.Year,
                        objdbmlIndentPlannerRow.DocumentDate.Month, 1)).AddMonths(0).AddDays(-1);

                    // Only recipients registered for the NewIndentPlannerViewModel token receive
                    // the txtFileNo message.
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>("txtFileNo", "NewIndentPlannerViewModel");
                    // Grid editing stays off until a valid planner month with allocation rows is
                    // picked in the month handler.
                    AllowGridEdit = false;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                                                               System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                               System.Reflection.MethodBase.GetCurrentMethod().Name,
                                                               ex.Message.ToString());
            }
        }

        #endregion
    }
}
