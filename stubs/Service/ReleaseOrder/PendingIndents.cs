// Stand-in for the service's pending vendor indents of the release order screen: the vendor's indent lines of a scheme
// and a span of months, with what is still to be released of each. The indent lines are the stored indents to vendor
// (dbmlIndentVendor headers and their dbmlIndentVendorDetail rows, as the indent screens save them) once approved on
// their last step (IsApprovedDocument); what is released is summed over the stored release orders' monthly detail rows.
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Common.SmartePDSService
{
    /// <summary>A vendor indent line as the release order's pending-indent pop-up shows it.</summary>
    public partial class dbmlIndentVendorDetailView : NotifyingContract
    {
        public int? IndentVendorDetailId { get { return Get<int?>(); } set { Set(value); } }
        public int IndentVendorId { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The indent's document number and date.</summary>
        public string DocumentNo { get { return Get<string>(); } set { Set(value); } }
        public DateTime? DocumentDate { get { return Get<DateTime?>(); } set { Set(value); } }
        /// <summary>The month indented for (its first day).</summary>
        public DateTime? IndentMonth { get { return Get<DateTime?>(); } set { Set(value); } }
        public int? VendorId { get { return Get<int?>(); } set { Set(value); } }
        public int? SchemeId { get { return Get<int?>(); } set { Set(value); } }
        public int? CategoryId { get { return Get<int?>(); } set { Set(value); } }
        public int? CommodityId { get { return Get<int?>(); } set { Set(value); } }
        public int? GodownId { get { return Get<int?>(); } set { Set(value); } }
        public int? UOMId { get { return Get<int?>(); } set { Set(value); } }
        /// <summary>The quantity indented (less what the indent cancelled).</summary>
        public decimal? IndentQty { get { return Get<decimal?>(); } set { Set(value); } }
        /// <summary>What is still to be released of the indented quantity.</summary>
        public decimal? PendingQty { get { return Get<decimal?>(); } set { Set(value); } }
        /// <summary>Ticked in the pop-up to be released.</summary>
        public bool ZZSelect { get { return Get<bool>(); } set { Set(value); } }
    }

    public partial class returndbmlIndentVendorDetail : ReturnBase
    {
        public ObservableCollection<dbmlIndentVendorDetailView> objdbmlIndentVendorDetailView { get; set; }
    }

    public static partial class PDSService
    {
        /// <summary>
        /// The lines of the vendor's approved indents of the scheme for the months From to To, each with its pending
        /// quantity: the quantity indented less what the stored release orders release of it. Lines with nothing pending
        /// are left out, except those on the given release order (being edited), which the screen shows with what it
        /// already releases.
        /// </summary>
        public static returndbmlIndentVendorDetail IndentVendorDetailViewGetByVendorIdSchemeIdFromToMonth(int? VendorId, int SchemeId, DateTime FromMonth, DateTime ToMonth, int ReleaseOrderId)
        {
            DateTime from = new DateTime(FromMonth.Year, FromMonth.Month, 1);
            DateTime to = new DateTime(ToMonth.Year, ToMonth.Month, 1);
            var released = Store.Table<dbmlReleaseOrderMonthlyDetail>().ToList();
            var rows = new ObservableCollection<dbmlIndentVendorDetailView>();
            var approved = Store.Table<dbmlIndentVendor>().Where(h => IsApprovedDocument(h.BPId ?? 0, h.IndentVendorId));
            foreach (var line in Store.Table<dbmlIndentVendorDetail>().Join(approved, d => d.IndentVendorId, h => h.IndentVendorId,
                             (d, h) => new dbmlIndentVendorDetailView { IndentVendorDetailId = d.IndentVendorDetailId, IndentVendorId = h.IndentVendorId,
                                 DocumentNo = h.DocumentNo, DocumentDate = h.DocumentDate, IndentMonth = h.IndentMonth, VendorId = h.VendorRegistrationId,
                                 SchemeId = d.SchemeId ?? h.SchemeId, CategoryId = d.CategoryId, CommodityId = d.CommodityId, GodownId = d.GodownId,
                                 UOMId = d.UOMId, IndentQty = (d.Quantity ?? 0) - (d.CancelQty ?? 0) })
                         .Where(r => r.VendorId == VendorId && r.SchemeId == SchemeId && r.IndentMonth != null
                                     && r.IndentMonth.Value >= from && r.IndentMonth.Value < to.AddMonths(1))
                         .OrderBy(r => r.IndentMonth).ThenBy(r => r.IndentVendorDetailId))
            {
                var releases = released.Where(m => m.IndentVendorDetailId == line.IndentVendorDetailId).ToList();
                decimal pending = (line.IndentQty ?? 0) - releases.Sum(m => m.Quantity);
                if (pending <= 0 && !releases.Any(m => m.ReleaseOrderId == ReleaseOrderId))
                    continue;
                rows.Add(new dbmlIndentVendorDetailView
                {
                    IndentVendorDetailId = line.IndentVendorDetailId,
                    IndentVendorId = line.IndentVendorId,
                    DocumentNo = line.DocumentNo,
                    DocumentDate = line.DocumentDate,
                    IndentMonth = line.IndentMonth,
                    VendorId = line.VendorId,
                    SchemeId = line.SchemeId,
                    CategoryId = line.CategoryId,
                    CommodityId = line.CommodityId,
                    GodownId = line.GodownId,
                    UOMId = line.UOMId,
                    IndentQty = line.IndentQty,
                    PendingQty = Math.Max(pending, 0)
                });
            }
            return new returndbmlIndentVendorDetail { objdbmlIndentVendorDetailView = rows };
        }
    }
}
