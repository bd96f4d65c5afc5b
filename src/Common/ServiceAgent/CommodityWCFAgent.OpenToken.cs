using System.Data.Services.Client;
using System.Linq;
using Common.SmartePDSService;

namespace Common.ServiceAgent.CommodityWCFAgent
{
    public partial class CommodityWCFAgent
    {
        /// <summary>The open tokens of a business process, newest first, from the OData feed.</summary>
        public DataServiceQuery<dbmlBPToken> DSGoodsIssueGetOpenToken(int businessProcessId)
        {
            return (DataServiceQuery<dbmlBPToken>)Query<dbmlBPToken>()
                .Where(t => t.BPId == businessProcessId && t.IsClosed == false)
                .OrderByDescending(t => t.TokenNo);
        }
    }
}
