/*
 * Wraps the service's release order operations: insert and edit send the order through Copy,
 * delete and fetch take its id, and a view lookup takes a business process and a date range. The
 * fetch and the range lookup also have callback forms in which Raise runs the synchronous overload
 * and builds the event args from its result.
 */
using System;
using Common.SmartePDSService;

namespace Common.ServiceAgent.CommodityWCFAgent
{
    public partial class CommodityWCFAgent
    {
        public returndbmlReleaseOrder ReleaseOrderInsert(returndbmlReleaseOrder releaseOrder)
        {
            return Call(() => PDSService.ReleaseOrderInsert(Copy(releaseOrder)));
        }

        public returndbmlReleaseOrder ReleaseOrderEdit(returndbmlReleaseOrder releaseOrder)
        {
            return Call(() => PDSService.ReleaseOrderEdit(Copy(releaseOrder)));
        }

        public returndbmlStatus ReleaseOrderDelete(int releaseOrderId)
        {
            return Call(() => PDSService.ReleaseOrderDelete(releaseOrderId));
        }

        public returndbmlReleaseOrder ReleaseOrderGetByReleaseOrderId(int releaseOrderId)
        {
            return Call(() => PDSService.ReleaseOrderGetByReleaseOrderId(releaseOrderId));
        }

        public void ReleaseOrderGetByReleaseOrderId(int releaseOrderId, EventHandler<ReleaseOrderGetByReleaseOrderIdCompletedEventArgs> callback)
        {
            Raise(callback, () => ReleaseOrderGetByReleaseOrderId(releaseOrderId), (r, e) => new ReleaseOrderGetByReleaseOrderIdCompletedEventArgs(r, e));
        }

        /// <summary>The business process's release orders dated From to To (either may be left open).</summary>
        public returndbmlReleaseOrderView ReleaseOrderViewGetByFromDateToDate(int BPId, DateTime? FromDate, DateTime? ToDate)
        {
            // Both bounds are nullable and reach the service unchanged, null included. Unlike the
            // indent vendor search, no date part is taken on the client, so any time of day in
            // ToDate is sent as given.
            return Call(() => PDSService.ReleaseOrderViewGetByFromDateToDate(BPId, FromDate, ToDate));
        }

        public void ReleaseOrderViewGetByFromDateToDate(int BPId, DateTime? FromDate, DateTime? ToDate, EventHandler<ReleaseOrderViewGetByFromDateToDateCompletedEventArgs> callback)
        {
            Raise(callback, () => ReleaseOrderViewGetByFromDateToDate(BPId, FromDate, ToDate), (r, e) => new ReleaseOrderViewGetByFromDateToDateCompletedEventArgs(r, e));
        }
    }
}
