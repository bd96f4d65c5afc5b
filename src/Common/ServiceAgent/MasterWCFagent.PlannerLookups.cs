using System.Data.Services.Client;
using System.Linq;
using Common.WCFDataServiceRefrence;

namespace Common.ServiceAgent.MasterWCFAgent
{
    public partial class MasterWCFagent
    {
        /// <summary>The approved indent planners, newest month first (a query of edmxIndentPlanner rows).</summary>
        public DataServiceQuery DSIndentPlannerGetApproved()
        {
            return (DataServiceQuery<edmxIndentPlanner>)Query<edmxIndentPlanner>().Where(p => p.IsApproved).OrderByDescending(p => p.PlannerMonth);
        }
    }
}
