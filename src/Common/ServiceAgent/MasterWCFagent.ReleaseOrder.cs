/*
 * Fetches all commodity categories from PDSService through Call; its callback form appears with
 * the goods-receipt operations.
 */
using Common.SmartePDSService;

namespace Common.ServiceAgent.MasterWCFAgent
{
    public partial class MasterWCFagent
    {
        public returndbmlCommodityCategory CommodityCategoryGetAll()
        {
            return Call(() => PDSService.CommodityCategoryGetAll());
        }
    }
}
