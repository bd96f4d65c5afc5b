/*
 * Fetches all ration-card categories through PDSService as returndbmlStockCategoryView. The
 * callback form hands Raise the synchronous overload and an event-args factory.
 */
using System;
using Common.SmartePDSService;

namespace Common.ServiceAgent.MasterWCFAgent
{
    public partial class MasterWCFagent
    {
        public returndbmlStockCategoryView RationCardCategoryGetAll()
        {
            return Call(() => PDSService.RationCardCategoryGetAll());
        }

        public void RationCardCategoryGetAll(EventHandler<RationCardCategoryGetAllCompletedEventArgs> callback)
        {
            Raise(callback, RationCardCategoryGetAll, (r, e) => new RationCardCategoryGetAllCompletedEventArgs(r, e));
        }
    }
}
