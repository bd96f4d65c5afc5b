using System.Data.Services.Client;
using System.Linq;
using Common.WCFDataServiceRefrence;

namespace Common.ServiceAgent.MasterWCFAgent
{
    public partial class MasterWCFagent
    {
        /// <summary>The GOI allocations of a business process, from the OData feed.</summary>
        public DataServiceQuery<edmxGOIAllocationView> DSGOIAllocationViewGetByBPId(int bpId)
        {
            return (DataServiceQuery<edmxGOIAllocationView>)Query<edmxGOIAllocationView>().Where(g => g.BPId == bpId);
        }
    }
}
