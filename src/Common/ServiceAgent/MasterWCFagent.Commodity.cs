/*
 * Fetches all commodities through PDSService, either synchronously via Call or, with a callback,
 * via Raise given the synchronous overload and a factory building
 * CommodityGetAllCompletedEventArgs.
 */
using System;
using Common.SmartePDSService;

namespace Common.ServiceAgent.MasterWCFAgent
{
    public partial class MasterWCFagent
    {
        public returndbmlCommodity CommodityGetAll()
        {
            return Call(() => PDSService.CommodityGetAll());
        }

        public void CommodityGetAll(EventHandler<CommodityGetAllCompletedEventArgs> callback)
        {
            Raise(callback, CommodityGetAll, (r, e) => new CommodityGetAllCompletedEventArgs(r, e));
        }
    }
}
