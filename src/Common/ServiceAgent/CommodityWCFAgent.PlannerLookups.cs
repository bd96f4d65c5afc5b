/*
 * Fetches the detail lines of one indent planner, synchronously or through a callback form built
 * on the synchronous overload.
 */
using System;
using Common.SmartePDSService;

namespace Common.ServiceAgent.CommodityWCFAgent
{
    public partial class CommodityWCFAgent
    {
        /// <summary>
        /// The id is nullable and passes on to the service as is, null included.
        /// </summary>
        public returndbmlIndentPlannerDetail IndentPlannerDetailViewGetByIndentPlannerId(int? IndentPlannerId)
        {
            return Call(() => PDSService.IndentPlannerDetailViewGetByIndentPlannerId(IndentPlannerId));
        }

        public void IndentPlannerDetailViewGetByIndentPlannerId(int? IndentPlannerId, EventHandler<IndentPlannerDetailViewGetByIndentPlannerIdCompletedEventArgs> callback)
        {
            Raise(callback, () => IndentPlannerDetailViewGetByIndentPlannerId(IndentPlannerId), (r, e) => new IndentPlannerDetailViewGetByIndentPlannerIdCompletedEventArgs(r, e));
        }
    }
}
