/*
 * Wraps the service's indent vendor operations: insert and edit send the record through Copy,
 * delete and fetch take the id, and the fetch has a callback form through Raise. The search method
 * builds an OData query over the indent vendor view step by step, adding a date bound only for
 * each date that is given. A rate lookup returns the commodity rate for a commodity, scheme,
 * category and month.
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
        public returndbmlIndentVendor IndentVendorInsert(returndbmlIndentVendor objreturndbmlIndentVendor)
        {
            return Call(() => PDSService.IndentVendorInsert(Copy(objreturndbmlIndentVendor)));
        }

        public returndbmlIndentVendor IndentVendorEdit(returndbmlIndentVendor objreturndbmlIndentVendor)
        {
            return Call(() => PDSService.IndentVendorEdit(Copy(objreturndbmlIndentVendor)));
        }

        public returndbmlStatus IndentVendorDelete(int IndentVendorId)
        {
            return Call(() => PDSService.IndentVendorDelete(IndentVendorId));
        }

        public returndbmlIndentVendor IndentVendorGetByIndentVendorId(int IndentVendorId)
        {
            return Call(() => PDSService.IndentVendorGetByIndentVendorId(IndentVendorId));
        }

        public void IndentVendorGetByIndentVendorId(int IndentVendorId, EventHandler<IndentVendorGetByIndentVendorIdCompletedEventArgs> callback)
        {
            Raise(callback, () => IndentVendorGetByIndentVendorId(IndentVendorId), (r, e) => new IndentVendorGetByIndentVendorIdCompletedEventArgs(r, e));
        }

        /// <summary>The search: the stored indents of one business process, optionally of documents dated within a
        /// period, newest first.</summary>
        public DataServiceQuery<edmxIndentVendorView> DSIndentVendorViewGetByBPIdFromDateToDate(int BPId, DateTime? FromDate, DateTime? ToDate)
        {
            var query = Query<edmxIndentVendorView>().Where(r => r.BPId == BPId);
            if (FromDate != null)
            {
                // Only the date part is kept, so rows from any time on the FromDate day pass the
                // >= test. The bound is worked out on the client before the filter uses it.
                DateTime from = FromDate.Value.Date;
                query = query.Where(r => r.DocumentDate >= from);
            }
            if (ToDate != null)
            {
                // The upper bound is the midnight after ToDate, used with a strict <. A ToDate of
                // day D at 15:30 becomes the start of D+1, so a row at 23:59 on day D is kept and
                // one at the start of D+1 is not.
                DateTime before = ToDate.Value.Date.AddDays(1);
                query = query.Where(r => r.DocumentDate < before);
            }
            return (DataServiceQuery<edmxIndentVendorView>)query.OrderByDescending(r => r.IndentVendorId);
        }

        public returndbmlCommodityRate GetCommodityRate(int CommodityId, int SchemeId, int CategoryId, DateTime Month)
        {
            return Call(() => PDSService.GetCommodityRate(CommodityId, SchemeId, CategoryId, Month));
        }
    }
}
