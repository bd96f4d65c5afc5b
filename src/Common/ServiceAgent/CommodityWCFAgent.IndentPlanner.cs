/*
 * Wraps the service's indent planner operations: the stock and requirement figures used for
 * planning, the saving, deleting and fetching of planner documents, and an OData query over the
 * planner view. Service calls go through Call, and insert and edit send the document through Copy.
 * The id fetch also has a callback form that Raise drives through the synchronous overload.
 */
using System;
using System.Data.Services.Client;
using System.Linq;
using Common.SmartePDSService;
using Common.WCFDataServiceRefrence;

namespace Common.ServiceAgent.CommodityWCFAgent
{
    public partial class CommodityWCFAgent
    {
        /// <summary>
        /// Takes two dates, the plan month first and then the stock tally date; both go to the
        /// service unchanged.
        /// </summary>
        public returndbmlGodownRequirement RequiementGetByPlanMonthStockTallyDate(DateTime planMonth, DateTime stockTallyDate)
        {
            return Call(() => PDSService.RequiementGetByPlanMonthStockTallyDate(planMonth, stockTallyDate));
        }

        public returndbmlGodownStock GetGodownStockAsOnDate(DateTime asOnDate)
        {
            return Call(() => PDSService.GetGodownStockAsOnDate(asOnDate));
        }

        /// <summary>
        /// Returns a plain decimal from Call rather than a result wrapper, so the caller gets the
        /// capacity figure itself.
        /// </summary>
        public decimal AvailableCapacityOfGodownGetByGodownId(int godownId, DateTime asOnDate)
        {
            return Call(() => PDSService.AvailableCapacityOfGodownGetByGodownId(godownId, asOnDate));
        }

        public returndbmlIndentPlanner IndentPlannerInsert(returndbmlIndentPlanner document)
        {
            return Call(() => PDSService.IndentPlannerInsert(Copy(document)));
        }

        public returndbmlIndentPlanner IndentPlannerEdit(returndbmlIndentPlanner document)
        {
            return Call(() => PDSService.IndentPlannerEdit(Copy(document)));
        }

        public returndbmlStatus IndentPlannerDelete(int indentPlannerId)
        {
            return Call(() => PDSService.IndentPlannerDelete(indentPlannerId));
        }

        public returndbmlIndentPlanner IndentPlannerGetByIndentPlannerId(int indentPlannerId)
        {
            return Call(() => PDSService.IndentPlannerGetByIndentPlannerId(indentPlannerId));
        }

        public void IndentPlannerGetByIndentPlannerId(int indentPlannerId, EventHandler<IndentPlannerGetByIndentPlannerIdCompletedEventArgs> callback)
        {
            Raise(callback, () => IndentPlannerGetByIndentPlannerId(indentPlannerId), (r, e) => new IndentPlannerGetByIndentPlannerIdCompletedEventArgs(r, e));
        }

        /// <summary>The indent planner search view's rows of a business process (OData feed).</summary>
        public DataServiceQuery<edmxIndentPlannerView> DSIndentPlannerViewGetByBPId(int bpId)
        {
            // Filtered only by business process, with no OrderBy applied, unlike the other view
            // queries of this agent.
            return (DataServiceQuery<edmxIndentPlannerView>)Query<edmxIndentPlannerView>().Where(p => p.BPId == bpId);
        }
    }
}
