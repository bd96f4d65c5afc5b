// Stand-in for the service's GOI allocation detail view (an allocation's commodity rows with its header's
// allocation type, scheme and period) and the operation that reads it for a month, a scheme and an allocation type.
// The rows come from the stand-in's own seeded table dbmlGOIAllocationDetailView.
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Common.SmartePDSService
{
    public partial class dbmlGOIAllocationDetailView
    {
        public int GOIAllocationDetailId { get; set; }
        public int GOIAllocationId { get; set; }
        public int? AllocationTypePropertyId { get; set; }
        public int? SchemeCategoryTypeId { get; set; }
        public DateTime? PeriodFrom { get; set; }
        public DateTime? PeriodTo { get; set; }
        public int? CommodityId { get; set; }
        public int? CategoryId { get; set; }
        public int? UOMId { get; set; }
        public decimal? AllocationQty { get; set; }
    }

    public partial class returnGOILinkCommodityAllocation : ReturnBase
    {
        public ObservableCollection<dbmlGOIAllocationDetailView> objdbmlGOIAllocationDetailView { get; set; }
    }

    public static partial class PDSService
    {
        /// <summary>The allocation rows of the given type and scheme whose period covers the month.</summary>
        public static returnGOILinkCommodityAllocation GOIAllocationDetailViewGetByMonthSchemeIdAllocationTypeId(DateTime month, int schemeId, int allocationTypeId)
        {
            var first = new DateTime(month.Year, month.Month, 1);
            var last = first.AddMonths(1).AddDays(-1);
            var rows = Store.Table<dbmlGOIAllocationDetailView>()
                .Where(r => r.AllocationTypePropertyId == allocationTypeId && r.SchemeCategoryTypeId == schemeId
                         && r.PeriodFrom.HasValue && r.PeriodTo.HasValue
                         && r.PeriodFrom.Value.Date <= last && r.PeriodTo.Value.Date >= first)
                .OrderBy(r => r.GOIAllocationDetailId);
            return new returnGOILinkCommodityAllocation { objdbmlGOIAllocationDetailView = new ObservableCollection<dbmlGOIAllocationDetailView>(rows) };
        }
    }
}
