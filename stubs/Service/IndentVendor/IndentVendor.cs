// Stand-in for the service's indent to vendor (business processes 1095, 1099 and 1225): the indent document (header
// and vendor/godown detail rows), its answer, its operations and its search view on the OData feed.
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Common.SmartePDSService
{
    public partial class dbmlIndentVendor : NotifyingContract
    {
        public int IndentVendorId { get { return Get<int>(); } set { Set(value); } }
        public string DocumentNo { get { return Get<string>(); } set { Set(value); } }
        public DateTime? DocumentDate { get { return Get<DateTime?>(); } set { Set(value); } }
        public string FileNo { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The month indented for: the first day of that month.</summary>
        public DateTime? IndentMonth { get { return Get<DateTime?>(); } set { Set(value); } }
        public DateTime? ExpectedDate { get { return Get<DateTime?>(); } set { Set(value); } }
        /// <summary>The approved indent planner the indent is raised from (none for an indent without planner).</summary>
        public int? IndentPlannerId { get { return Get<int?>(); } set { Set(value); } }
        public int? VendorRegistrationId { get { return Get<int?>(); } set { Set(value); } }
        public int? SchemeId { get { return Get<int?>(); } set { Set(value); } }
        public int? AllocationTypeId { get { return Get<int?>(); } set { Set(value); } }
        public int? PaymentTypeId { get { return Get<int?>(); } set { Set(value); } }
        public int? PaymentStatusId { get { return Get<int?>(); } set { Set(value); } }
        public string MemoNote { get { return Get<string>(); } set { Set(value); } }
        public int? BPId { get { return Get<int?>(); } set { Set(value); } }
        public int OfficeId { get { return Get<int>(); } set { Set(value); } }
        public int CreateId { get { return Get<int>(); } set { Set(value); } }
        public DateTime? CreateDate { get { return Get<DateTime?>(); } set { Set(value); } }
        public int UpdateId { get { return Get<int>(); } set { Set(value); } }
        public DateTime? UpdateDate { get { return Get<DateTime?>(); } set { Set(value); } }
    }

    public partial class dbmlIndentVendorDetail : NotifyingContract
    {
        public int IndentVendorDetailId { get { return Get<int>(); } set { Set(value); } }
        public int IndentVendorId { get { return Get<int>(); } set { Set(value); } }
        public int? SrNo { get { return Get<int?>(); } set { Set(value); } }
        public int? CommodityId { get { return Get<int?>(); } set { Set(value); } }
        public int? SchemeId { get { return Get<int?>(); } set { Set(value); } }
        public int? CategoryId { get { return Get<int?>(); } set { Set(value); } }
        public int? GodownId { get { return Get<int?>(); } set { Set(value); } }
        public int? UOMId { get { return Get<int?>(); } set { Set(value); } }
        public decimal? Quantity { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? Rate { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? Amount { get { return Get<decimal?>(); } set { Set(value); } }
        /// <summary>What is still to be released of the line's quantity.</summary>
        public decimal? PendingQty { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? CancelQty { get { return Get<decimal?>(); } set { Set(value); } }
        /// <summary>The line the row was taken from (a planner, GOI allocation or payment line) and its business process.</summary>
        public int? LinkDetailId { get { return Get<int?>(); } set { Set(value); } }
        public int? LinkBPId { get { return Get<int?>(); } set { Set(value); } }
    }

    public partial class returndbmlIndentVendor : ReturnBase
    {
        public ObservableCollection<dbmlIndentVendor> objdbmlIndentVendor { get; set; }
        public ObservableCollection<dbmlIndentVendorDetail> objdbmlIndentVendorDetail { get; set; }
        /// <summary>The payments made to the indent's vendor for its scheme and month.</summary>
        public ObservableCollection<dbmlPaymentProcessDetailView> objdbmlPaymentProcessDetailView { get; set; }
        /// <summary>The indent's current workflow step (its active activity rows); on edit, the edit activity to store.</summary>
        public ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView { get; set; }
        public dbmlPKTable objdbmlPKTable { get; set; }
    }

    public class IndentVendorGetByIndentVendorIdCompletedEventArgs : CompletedEventArgs<returndbmlIndentVendor>
    {
        public IndentVendorGetByIndentVendorIdCompletedEventArgs(returndbmlIndentVendor result, Exception error) : base(result, error) { }
    }

    public static partial class PDSService
    {
        public static returndbmlIndentVendor IndentVendorInsert(returndbmlIndentVendor document)
        {
            var header = document == null || document.objdbmlIndentVendor == null ? null : document.objdbmlIndentVendor.FirstOrDefault();
            if (header == null)
                return Answer.Fail<returndbmlIndentVendor>("No indent to save.");
            header.IndentVendorId = Store.NextId<dbmlIndentVendor>(r => r.IndentVendorId);
            header.DocumentNo = header.IndentVendorId.ToString();
            Store.Save(header, r => r.IndentVendorId);
            SaveIndentVendorDetails(header.IndentVendorId, document);
            WorkFlowActivityStartDocument(header.BPId ?? 0, header.IndentVendorId, document.objdbmlWorkFlowActivityView,
                header.OfficeId, header.CreateId, OpenStatus, AcceptActivity);
            return new returndbmlIndentVendor { objdbmlPKTable = new dbmlPKTable { PKTableId = header.IndentVendorId } };
        }

        public static returndbmlIndentVendor IndentVendorEdit(returndbmlIndentVendor document)
        {
            var header = document == null || document.objdbmlIndentVendor == null ? null : document.objdbmlIndentVendor.FirstOrDefault();
            if (header == null || !Store.Table<dbmlIndentVendor>().Any(r => r.IndentVendorId == header.IndentVendorId))
                return Answer.Fail<returndbmlIndentVendor>("Indent not found.");
            Store.Save(header, r => r.IndentVendorId);
            SaveIndentVendorDetails(header.IndentVendorId, document);
            // The edit activity the screen sent becomes the indent's current step.
            if (document.objdbmlWorkFlowActivityView != null && document.objdbmlWorkFlowActivityView.Count > 0)
            {
                foreach (var activity in document.objdbmlWorkFlowActivityView)
                {
                    activity.BusinessProcessId = header.BPId ?? 0;
                    activity.DocId = header.IndentVendorId;
                }
                WorkFlowActivityInsert(document.objdbmlWorkFlowActivityView);
            }
            return new returndbmlIndentVendor { objdbmlPKTable = new dbmlPKTable { PKTableId = header.IndentVendorId } };
        }

        public static returndbmlStatus IndentVendorDelete(int indentVendorId)
        {
            var header = Store.Table<dbmlIndentVendor>().FirstOrDefault(r => r.IndentVendorId == indentVendorId);
            if (header == null)
                return Answer.Fail<returndbmlStatus>("Indent not found.");
            Store.Table<dbmlIndentVendor>().Remove(header);
            Store.Table<dbmlIndentVendorDetail>().RemoveAll(r => r.IndentVendorId == indentVendorId);
            Store.Table<dbmlWorkFlowActivityView>().RemoveAll(a => a.BusinessProcessId == (header.BPId ?? 0) && a.DocId == indentVendorId);
            return new returndbmlStatus();
        }

        public static returndbmlIndentVendor IndentVendorGetByIndentVendorId(int indentVendorId)
        {
            var header = Store.Table<dbmlIndentVendor>().FirstOrDefault(r => r.IndentVendorId == indentVendorId);
            if (header == null)
                return Answer.Fail<returndbmlIndentVendor>("Indent not found.");
            var answer = new returndbmlIndentVendor
            {
                objdbmlIndentVendor = new ObservableCollection<dbmlIndentVendor> { header },
                objdbmlIndentVendorDetail = new ObservableCollection<dbmlIndentVendorDetail>(
                    Store.Table<dbmlIndentVendorDetail>().Where(r => r.IndentVendorId == indentVendorId).OrderBy(r => r.SrNo)),
                objdbmlPaymentProcessDetailView = new ObservableCollection<dbmlPaymentProcessDetailView>(),
                objdbmlWorkFlowActivityView = WorkFlowActivitiesOfDocument(header.BPId ?? 0, indentVendorId),
            };
            if (header.SchemeId != null && header.IndentMonth != null && header.VendorRegistrationId != null)
                answer.objdbmlPaymentProcessDetailView = PaymentProcessViewGetBySchemeIdMonthVendorId(
                    header.SchemeId.Value, header.IndentMonth.Value, header.VendorRegistrationId.Value).objdbmlPaymentProcessDetailView;
            return answer;
        }

        /// <summary>Replaces the indent's stored detail rows with the document's: a row keeps its id (a new row gets the
        /// next one) and gets the indent's id, and all of its quantity not cancelled is pending release.</summary>
        private static void SaveIndentVendorDetails(int indentVendorId, returndbmlIndentVendor document)
        {
            var table = Store.Table<dbmlIndentVendorDetail>();
            var rows = (document.objdbmlIndentVendorDetail ?? new ObservableCollection<dbmlIndentVendorDetail>()).ToList();
            table.RemoveAll(r => r.IndentVendorId == indentVendorId);
            table.RemoveAll(r => rows.Any(k => k.IndentVendorDetailId > 0 && k.IndentVendorDetailId == r.IndentVendorDetailId));
            foreach (var row in rows.Where(r => r.IndentVendorDetailId > 0))
                table.Add(row);
            foreach (var row in rows.Where(r => r.IndentVendorDetailId <= 0))
            {
                row.IndentVendorDetailId = Store.NextId<dbmlIndentVendorDetail>(r => r.IndentVendorDetailId);
                table.Add(row);
            }
            foreach (var row in rows)
            {
                row.IndentVendorId = indentVendorId;
                row.PendingQty = (row.Quantity ?? 0) - (row.CancelQty ?? 0);
            }
        }

        /// <summary>What the stored indent rows already take of a linked line (planner, GOI allocation or payment line).</summary>
        private static decimal IndentedQtyOfLink(int? linkBPId, int? linkDetailId)
        {
            return Store.Table<dbmlIndentVendorDetail>()
                .Where(d => (d.LinkBPId ?? 0) == (linkBPId ?? 0) && d.LinkDetailId == linkDetailId)
                .Sum(d => d.Quantity ?? 0);
        }
    }
}

namespace Common.WCFDataServiceRefrence
{
    using Common.SmartePDSService;

    /// <summary>The indent to vendor search view: one row per stored indent.</summary>
    [System.Data.Services.Common.DataServiceKey("IndentVendorId")]
    public partial class edmxIndentVendorView
    {
        public int IndentVendorId { get; set; }
        public string DocumentNo { get; set; }
        public DateTime? DocumentDate { get; set; }
        public string FileNo { get; set; }
        public DateTime? IndentMonth { get; set; }
        public DateTime? ExpectedDate { get; set; }
        public int? VendorRegistrationId { get; set; }
        public string VendorName { get; set; }
        public int? SchemeId { get; set; }
        public string SchemeName { get; set; }
        public int? BPId { get; set; }
        public int OfficeId { get; set; }
        public decimal? TotalQuantity { get; set; }
        public decimal? TotalAmount { get; set; }
    }

    public partial class PDSDataContext
    {
        /// <summary>
        /// A WCF Data Services client context exposes each entity set as a query that the service
        /// runs when it is enumerated. In this stub, the getter instead builds every view row in
        /// memory on each read. It takes the vendor's name and the scheme's name from the first
        /// matching stored row, and sums the indent's detail Quantity and Amount, counting a null
        /// as zero. It then returns the finished list as a queryable, so any later filter or
        /// ordering runs locally on that list.
        /// </summary>
        public IQueryable<edmxIndentVendorView> edmxIndentVendorView
        {
            get
            {
                var details = Store.Table<dbmlIndentVendorDetail>();
                var vendors = Store.Table<dbmlVendorRegistrationView>();
                var schemes = Store.Table<dbmlSchemeCategory>();
                return Store.Table<dbmlIndentVendor>().Select(h => new edmxIndentVendorView
                {
                    IndentVendorId = h.IndentVendorId,
                    DocumentNo = h.DocumentNo,
                    DocumentDate = h.DocumentDate,
                    FileNo = h.FileNo,
                    IndentMonth = h.IndentMonth,
                    ExpectedDate = h.ExpectedDate,
                    VendorRegistrationId = h.VendorRegistrationId,
                    VendorName = vendors.Where(v => v.VendorId == h.VendorRegistrationId).Select(v => v.VendorName).FirstOrDefault(),
                    SchemeId = h.SchemeId,
                    SchemeName = schemes.Where(c => c.SchemeTypeId == h.SchemeId).Select(c => c.SchemeTypeName).FirstOrDefault(),
                    BPId = h.BPId,
                    OfficeId = h.OfficeId,
                    TotalQuantity = details.Where(d => d.IndentVendorId == h.IndentVendorId).Sum(d => d.Quantity ?? 0),
                    TotalAmount = details.Where(d => d.IndentVendorId == h.IndentVendorId).Sum(d => d.Amount ?? 0),
                }).ToList().AsQueryable();
            }
        }
    }
}
