// Stand-in for the service's release order (business processes 1097 TPDS, 1100 MDM / ICDS and 1226 Annapurna / welfare
// institution): the release order header, its detail rows (one per godown and commodity), its monthly detail rows (one
// per vendor indent line released), the search list, and the operations over the stand-in's in-memory tables.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Common.SmartePDSService
{
    /// <summary>A release order: goods the vendor releases to the godowns against its indents of the months From to To.</summary>
    public partial class dbmlReleaseOrder : NotifyingContract
    {
        public int ReleaseOrderId { get { return Get<int>(); } set { Set(value); } }
        public int BPId { get { return Get<int>(); } set { Set(value); } }
        public int OfficeId { get { return Get<int>(); } set { Set(value); } }
        public int DocumentNo { get { return Get<int>(); } set { Set(value); } }
        public DateTime? DocumentDate { get { return Get<DateTime?>(); } set { Set(value); } }
        public string FileNo { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The vendor's own release order number.</summary>
        public string RefReleaseOrderNo { get { return Get<string>(); } set { Set(value); } }
        public int? VendorId { get { return Get<int?>(); } set { Set(value); } }
        public int? SchemeId { get { return Get<int?>(); } set { Set(value); } }
        /// <summary>The first and last indent months released (the first day of each month).</summary>
        public DateTime? FromMonth { get { return Get<DateTime?>(); } set { Set(value); } }
        public DateTime? ToMonth { get { return Get<DateTime?>(); } set { Set(value); } }
        public int CreateId { get { return Get<int>(); } set { Set(value); } }
        public DateTime? CreateDate { get { return Get<DateTime?>(); } set { Set(value); } }
        public int UpdateId { get { return Get<int>(); } set { Set(value); } }
        public DateTime? UpdateDate { get { return Get<DateTime?>(); } set { Set(value); } }
    }

    /// <summary>A release order's line for one godown and commodity: the quantity released and the bags and weights.</summary>
    public partial class dbmlReleaseOrderDetail : NotifyingContract
    {
        public int ReleaseOrderDetailId { get { return Get<int>(); } set { Set(value); } }
        public int ReleaseOrderId { get { return Get<int>(); } set { Set(value); } }
        public int? SrNo { get { return Get<int?>(); } set { Set(value); } }
        public int? IndentId { get { return Get<int?>(); } set { Set(value); } }
        public int? GodownId { get { return Get<int?>(); } set { Set(value); } }
        public int? CommodityId { get { return Get<int?>(); } set { Set(value); } }
        public int? UOMId { get { return Get<int?>(); } set { Set(value); } }
        public int? NoofBags { get { return Get<int?>(); } set { Set(value); } }
        public decimal? TotalQty { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? GrossWeight { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? TareWeight { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? NetWeight { get { return Get<decimal?>(); } set { Set(value); } }
        public string Remark { get { return Get<string>(); } set { Set(value); } }
    }

    /// <summary>A release order's line for one vendor indent line (its month, godown, commodity, scheme and category).</summary>
    public partial class dbmlReleaseOrderMonthlyDetail : NotifyingContract
    {
        public int ReleaseOrderMonthlyDetailId { get { return Get<int>(); } set { Set(value); } }
        public int ReleaseOrderId { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The detail row (same godown and commodity) the line adds up to.</summary>
        public int ReleaseOrderDetailId { get { return Get<int>(); } set { Set(value); } }
        public int IndentVendorDetailId { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The indent's document number.</summary>
        public string DocumentNo { get { return Get<string>(); } set { Set(value); } }
        public DateTime? IndentMonth { get { return Get<DateTime?>(); } set { Set(value); } }
        public int GodownId { get { return Get<int>(); } set { Set(value); } }
        public int? SchemeId { get { return Get<int?>(); } set { Set(value); } }
        public int CategoryId { get { return Get<int>(); } set { Set(value); } }
        public int CommodityId { get { return Get<int>(); } set { Set(value); } }
        public int? UOMId { get { return Get<int?>(); } set { Set(value); } }
        public decimal Quantity { get { return Get<decimal>(); } set { Set(value); } }
    }

    public partial class returndbmlReleaseOrder : ReturnBase
    {
        public ObservableCollection<dbmlReleaseOrder> objdbmlROList { get; set; }
        public ObservableCollection<dbmlReleaseOrderDetail> objdbmlRODetailList { get; set; }
        public ObservableCollection<dbmlReleaseOrderMonthlyDetail> objdbmlROMonDetailList { get; set; }
        /// <summary>The release order's current workflow step (its active activity rows).</summary>
        public ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView { get; set; }
        public dbmlPKTable objdbmlPKTable { get; set; }
    }

    public class ReleaseOrderGetByReleaseOrderIdCompletedEventArgs : CompletedEventArgs<returndbmlReleaseOrder>
    {
        public ReleaseOrderGetByReleaseOrderIdCompletedEventArgs(returndbmlReleaseOrder result, Exception error) : base(result, error) { }
    }

    /// <summary>A row of the release order search list: the header with the total of its lines and its workflow state.</summary>
    public partial class dbmlReleaseOrderView
    {
        public int ReleaseOrderId { get; set; }
        public int BPId { get; set; }
        public int DocumentNo { get; set; }
        public DateTime? DocumentDate { get; set; }
        public string FileNo { get; set; }
        public string RefReleaseOrderNo { get; set; }
        public int? VendorId { get; set; }
        public int? SchemeId { get; set; }
        public DateTime? FromMonth { get; set; }
        public DateTime? ToMonth { get; set; }
        public decimal TotalQty { get; set; }
        public string WorkFlowName { get; set; }
        public string StatusName { get; set; }
    }

    public partial class returndbmlReleaseOrderView : ReturnBase
    {
        public ObservableCollection<dbmlReleaseOrderView> objdbmlReleaseOrderView { get; set; }
    }

    public class ReleaseOrderViewGetByFromDateToDateCompletedEventArgs : CompletedEventArgs<returndbmlReleaseOrderView>
    {
        public ReleaseOrderViewGetByFromDateToDateCompletedEventArgs(returndbmlReleaseOrderView result, Exception error) : base(result, error) { }
    }

    public partial class dbmlWorkFlow
    {
        /// <summary>1 for a step in use in the office's workflow (IsCheck), 0 for one left out.</summary>
        public int StatusId { get { return IsCheck ? 1 : 0; } }
        /// <summary>The workflow's last step (no step follows it): a revert from it sends the step chosen to return to
        /// (NewReleaseOrderViewModel's two-row revert); from an earlier step the one prior step is the only choice.</summary>
        public bool beginWorkFlow { get { return !Store.Table<dbmlWorkFlow>().Any(w => w.PriorWorkFlowId == WorkFlowId); } }
    }

    public static partial class PDSService
    {
        /// <summary>
        /// Stores a new release order: the header gets the next id and the business process's next document number; its
        /// detail and monthly detail rows get their ids and the header's id; the document opens on the first step of its
        /// business process's workflow. Answers with the new id.
        /// </summary>
        public static returndbmlReleaseOrder ReleaseOrderInsert(returndbmlReleaseOrder order)
        {
            dbmlReleaseOrder header = order == null || order.objdbmlROList == null ? null : order.objdbmlROList.FirstOrDefault();
            if (header == null)
                return Answer.Fail<returndbmlReleaseOrder>("No release order to save.");
            var headers = Store.Table<dbmlReleaseOrder>();
            header.ReleaseOrderId = Store.NextId<dbmlReleaseOrder>(r => r.ReleaseOrderId);
            header.DocumentNo = headers.Where(r => r.BPId == header.BPId).Select(r => r.DocumentNo).DefaultIfEmpty(0).Max() + 1;
            headers.Add(header);
            SaveReleaseOrderLines(header.ReleaseOrderId, order);
            WorkFlowActivityStartDocument(header.BPId, header.ReleaseOrderId, order.objdbmlWorkFlowActivityView, header.OfficeId, header.CreateId, OpenStatus, AcceptActivity);
            return new returndbmlReleaseOrder { objdbmlPKTable = new dbmlPKTable { PKTableId = header.ReleaseOrderId } };
        }

        /// <summary>
        /// Replaces a stored release order's header, detail and monthly detail rows with those sent, and records the edit
        /// activity row sent with them as the document's current workflow row.
        /// </summary>
        public static returndbmlReleaseOrder ReleaseOrderEdit(returndbmlReleaseOrder order)
        {
            dbmlReleaseOrder header = order == null || order.objdbmlROList == null ? null : order.objdbmlROList.FirstOrDefault();
            dbmlReleaseOrder stored = header == null ? null : Store.Table<dbmlReleaseOrder>().FirstOrDefault(r => r.ReleaseOrderId == header.ReleaseOrderId);
            if (stored == null)
                return Answer.Fail<returndbmlReleaseOrder>("Release order not found.");
            header.BPId = stored.BPId;
            header.DocumentNo = stored.DocumentNo;
            header.CreateId = stored.CreateId;
            header.CreateDate = stored.CreateDate;
            Store.Save(header, r => r.ReleaseOrderId);
            SaveReleaseOrderLines(header.ReleaseOrderId, order);
            if (order.objdbmlWorkFlowActivityView != null && order.objdbmlWorkFlowActivityView.Count > 0)
                WorkFlowActivityInsert(order.objdbmlWorkFlowActivityView);
            return new returndbmlReleaseOrder { objdbmlPKTable = new dbmlPKTable { PKTableId = header.ReleaseOrderId } };
        }

        /// <summary>
        /// Replaces the order's stored detail and monthly detail rows with those sent: a row the order already had keeps
        /// its id, a new one gets the next id; each monthly row is linked to the detail row of its godown and commodity
        /// (the detail rows are the monthly rows summed by godown and commodity).
        /// </summary>
        private static void SaveReleaseOrderLines(int releaseOrderId, returndbmlReleaseOrder order)
        {
            var details = Store.Table<dbmlReleaseOrderDetail>();
            var keptDetailIds = new HashSet<int>(details.Where(r => r.ReleaseOrderId == releaseOrderId).Select(r => r.ReleaseOrderDetailId));
            details.RemoveAll(r => r.ReleaseOrderId == releaseOrderId);
            var sentDetails = (order.objdbmlRODetailList ?? new ObservableCollection<dbmlReleaseOrderDetail>()).ToList();
            foreach (var row in sentDetails.Where(r => keptDetailIds.Contains(r.ReleaseOrderDetailId)))
            {
                row.ReleaseOrderId = releaseOrderId;
                details.Add(row);
            }
            foreach (var row in sentDetails.Where(r => !keptDetailIds.Contains(r.ReleaseOrderDetailId)))
            {
                row.ReleaseOrderDetailId = Store.NextId<dbmlReleaseOrderDetail>(r => r.ReleaseOrderDetailId);
                row.ReleaseOrderId = releaseOrderId;
                details.Add(row);
            }

            var monthly = Store.Table<dbmlReleaseOrderMonthlyDetail>();
            var keptMonthlyIds = new HashSet<int>(monthly.Where(r => r.ReleaseOrderId == releaseOrderId).Select(r => r.ReleaseOrderMonthlyDetailId));
            monthly.RemoveAll(r => r.ReleaseOrderId == releaseOrderId);
            var sentMonthly = (order.objdbmlROMonDetailList ?? new ObservableCollection<dbmlReleaseOrderMonthlyDetail>()).ToList();
            foreach (var row in sentMonthly.Where(r => keptMonthlyIds.Contains(r.ReleaseOrderMonthlyDetailId)).Concat(sentMonthly.Where(r => !keptMonthlyIds.Contains(r.ReleaseOrderMonthlyDetailId))))
            {
                if (!keptMonthlyIds.Contains(row.ReleaseOrderMonthlyDetailId))
                    row.ReleaseOrderMonthlyDetailId = Store.NextId<dbmlReleaseOrderMonthlyDetail>(r => r.ReleaseOrderMonthlyDetailId);
                row.ReleaseOrderId = releaseOrderId;
                var detail = sentDetails.FirstOrDefault(d => d.GodownId == row.GodownId && d.CommodityId == row.CommodityId);
                row.ReleaseOrderDetailId = detail == null ? 0 : detail.ReleaseOrderDetailId;
                monthly.Add(row);
            }
        }

        /// <summary>Removes a release order with its detail, monthly detail and workflow rows.</summary>
        public static returndbmlStatus ReleaseOrderDelete(int releaseOrderId)
        {
            dbmlReleaseOrder header = Store.Table<dbmlReleaseOrder>().FirstOrDefault(r => r.ReleaseOrderId == releaseOrderId);
            if (header == null)
                return Answer.Fail<returndbmlStatus>("Release order not found.");
            Store.Table<dbmlReleaseOrder>().Remove(header);
            Store.Table<dbmlWorkFlowActivityView>().RemoveAll(a => a.BusinessProcessId == header.BPId && a.DocId == releaseOrderId);
            Store.Table<dbmlReleaseOrderDetail>().RemoveAll(r => r.ReleaseOrderId == releaseOrderId);
            Store.Table<dbmlReleaseOrderMonthlyDetail>().RemoveAll(r => r.ReleaseOrderId == releaseOrderId);
            return new returndbmlStatus();
        }

        /// <summary>A stored release order: its header, detail rows in serial order, monthly detail rows and current workflow rows.</summary>
        public static returndbmlReleaseOrder ReleaseOrderGetByReleaseOrderId(int releaseOrderId)
        {
            dbmlReleaseOrder header = Store.Table<dbmlReleaseOrder>().FirstOrDefault(r => r.ReleaseOrderId == releaseOrderId);
            if (header == null)
                return Answer.Fail<returndbmlReleaseOrder>("Release order not found.");
            return new returndbmlReleaseOrder
            {
                objdbmlROList = new ObservableCollection<dbmlReleaseOrder> { header },
                objdbmlRODetailList = new ObservableCollection<dbmlReleaseOrderDetail>(
                    Store.Table<dbmlReleaseOrderDetail>().Where(r => r.ReleaseOrderId == releaseOrderId).OrderBy(r => r.SrNo).ThenBy(r => r.ReleaseOrderDetailId)),
                objdbmlROMonDetailList = new ObservableCollection<dbmlReleaseOrderMonthlyDetail>(
                    Store.Table<dbmlReleaseOrderMonthlyDetail>().Where(r => r.ReleaseOrderId == releaseOrderId).OrderBy(r => r.ReleaseOrderMonthlyDetailId)),
                objdbmlWorkFlowActivityView = WorkFlowActivitiesOfDocument(header.BPId, header.ReleaseOrderId)
            };
        }

        /// <summary>
        /// The business process's stored release orders dated From to To (either left open when not given), newest first,
        /// with the total of their detail rows and their current workflow step and status.
        /// </summary>
        public static returndbmlReleaseOrderView ReleaseOrderViewGetByFromDateToDate(int BPId, DateTime? FromDate, DateTime? ToDate)
        {
            var details = Store.Table<dbmlReleaseOrderDetail>();
            return new returndbmlReleaseOrderView
            {
                objdbmlReleaseOrderView = new ObservableCollection<dbmlReleaseOrderView>(Store.Table<dbmlReleaseOrder>()
                    .Where(r => r.BPId == BPId
                                && (FromDate == null || (r.DocumentDate != null && r.DocumentDate.Value.Date >= FromDate.Value.Date))
                                && (ToDate == null || (r.DocumentDate != null && r.DocumentDate.Value.Date <= ToDate.Value.Date)))
                    .OrderByDescending(r => r.DocumentDate).ThenByDescending(r => r.ReleaseOrderId)
                    .Select(r => new dbmlReleaseOrderView
                    {
                        ReleaseOrderId = r.ReleaseOrderId,
                        BPId = r.BPId,
                        DocumentNo = r.DocumentNo,
                        DocumentDate = r.DocumentDate,
                        FileNo = r.FileNo,
                        RefReleaseOrderNo = r.RefReleaseOrderNo,
                        VendorId = r.VendorId,
                        SchemeId = r.SchemeId,
                        FromMonth = r.FromMonth,
                        ToMonth = r.ToMonth,
                        TotalQty = details.Where(d => d.ReleaseOrderId == r.ReleaseOrderId).Sum(d => d.TotalQty ?? 0),
                        WorkFlowName = WorkFlowActivitiesOfDocument(r.BPId, r.ReleaseOrderId).Select(a => a.WorkFlowName).FirstOrDefault(),
                        StatusName = WorkFlowActivitiesOfDocument(r.BPId, r.ReleaseOrderId).Select(a => a.StatusName).FirstOrDefault()
                    }))
            };
        }

        /// <summary>Every commodity (ration-card) category of the scheme types, once each.</summary>
        public static returndbmlCommodityCategory CommodityCategoryGetAll()
        {
            return new returndbmlCommodityCategory
            {
                objdbmlCommodityCategory = new ObservableCollection<dbmlCommodityCategory>(Store.Table<dbmlSchemeCategoryView>()
                    .Where(c => c.CategoryId != null)
                    .GroupBy(c => c.CategoryId.Value).OrderBy(g => g.Key)
                    .Select(g => new dbmlCommodityCategory { CategoryId = g.Key, Category = g.First().Category }))
            };
        }
    }
}
