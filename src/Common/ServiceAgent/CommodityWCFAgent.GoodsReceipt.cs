/*
 * Wraps the service's goods receipt operations. Insert and edit send the receipt through Copy,
 * fetches and deletes pass only ids, and the pending release order lookup takes a vendor, a godown
 * and a cut-off date. The id fetch and the pending lookup also have callback forms that run their
 * synchronous twin through Raise. The OData method composes a filtered, sorted query and returns
 * it unexecuted.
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
        public returndbmlGoodsReceipt GoodsReceiptInsert(returndbmlGoodsReceipt receipt)
        {
            return Call(() => PDSService.GoodsReceiptInsert(Copy(receipt)));
        }

        public returndbmlGoodsReceipt GoodsReceiptEdit(returndbmlGoodsReceipt receipt)
        {
            return Call(() => PDSService.GoodsReceiptEdit(Copy(receipt)));
        }

        public returndbmlGoodsReceipt GoodsReceiptGetByGoodsReceiptId(int goodsReceiptId)
        {
            return Call(() => PDSService.GoodsReceiptGetByGoodsReceiptId(goodsReceiptId));
        }

        public void GoodsReceiptGetByGoodsReceiptId(int goodsReceiptId, EventHandler<GoodsReceiptGetByGoodsReceiptIdCompletedEventArgs> callback)
        {
            Raise(callback, () => GoodsReceiptGetByGoodsReceiptId(goodsReceiptId), (r, e) => new GoodsReceiptGetByGoodsReceiptIdCompletedEventArgs(r, e));
        }

        public returndbmlStatus GoodsReceiptDelete(int goodsReceiptId)
        {
            return Call(() => PDSService.GoodsReceiptDelete(goodsReceiptId));
        }

        /// <summary>
        /// Deletes by unloading id, a different key from the goods receipt id that
        /// GoodsReceiptDelete takes.
        /// </summary>
        public returndbmlStatus GoodsReceiptUnLoadingDelete(int unloadingId)
        {
            return Call(() => PDSService.GoodsReceiptUnLoadingDelete(unloadingId));
        }

        public returndbmlPendingRO PendingReleaseOrderViewGetByVendorIdGodownId(int vendorId, int godownId, DateTime upToDate)
        {
            return Call(() => PDSService.PendingReleaseOrderViewGetByVendorIdGodownId(vendorId, godownId, upToDate));
        }

        public void PendingReleaseOrderViewGetByVendorIdGodownId(int vendorId, int godownId, DateTime upToDate, EventHandler<PendingReleaseOrderViewGetByVendorIdGodownIdCompletedEventArgs> callback)
        {
            Raise(callback, () => PendingReleaseOrderViewGetByVendorIdGodownId(vendorId, godownId, upToDate), (r, e) => new PendingReleaseOrderViewGetByVendorIdGodownIdCompletedEventArgs(r, e));
        }

        /// <summary>The goods receipts of a business process from the OData feed, newest first.</summary>
        public DataServiceQuery<edmxGoodsReceiptView> DSGoodsReceiptViewGetByBPId(int businessProcessId)
        {
            // Rows are sorted by GoodsReceiptId descending, so a larger id comes first. The cast
            // holds only while the chain remains a DataServiceQuery.
            return (DataServiceQuery<edmxGoodsReceiptView>)Query<edmxGoodsReceiptView>()
                .Where(r => r.BPId == businessProcessId)
                .OrderByDescending(r => r.GoodsReceiptId);
        }
    }
}
