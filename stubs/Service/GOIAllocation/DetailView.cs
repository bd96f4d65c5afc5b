// Stand-in for the service's GOI allocation detail view (each stored allocation's commodity rows with their
// allocation's type, scheme and period) and the operation that reads it for a month, a scheme and an allocation type.
// The view is built from the stored GOI allocations (dbmlGOIAllocation with its dbmlGOILinkCommodityAllocation rows).
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Common.SmartePDSService
{
    public partial class dbmlGOIAllocationDetailView
    {
        public int GOIAllocationId { get; set; }
        public int? AllocationTypePropertyId { get; set; }
        public int? SchemeCategoryTypeId { get; set; }
        public DateTime? PeriodFrom { get; set; }
        public DateTime? PeriodTo { get; set; }
        public int? CommodityId { get; set; }
        public int? CategoryId { get; set; }
        public int? UOMId { get; set; }
        /// <summary>The allocation's monthly quantity of the commodity for the category.</summary>
        public decimal? AllocationQty { get; set; }
    }

    public partial class returnGOILinkCommodityAllocation : ReturnBase
    {
        public ObservableCollection<dbmlGOIAllocationDetailView> objdbmlGOIAllocationDetailView { get; set; }
    }

    public static partial class PDSService
    {
        /// <summary>The commodity rows of the stored allocations of the given type and scheme whose period covers the month.</summary>
        public static returnGOILinkCommodityAllocation GOIAllocationDetailViewGetByMonthSchemeIdAllocationTypeId(DateTime month, int schemeId, int allocationTypeId)
        {
            var first = new DateTime(month.Year, month.Month, 1);
            var last = first.AddMonths(1).AddDays(-1);
            var rows = from a in Store.Table<dbmlGOIAllocation>()
                       where a.AllocationTypePropertyId == allocationTypeId && a.SchemeCategoryTypeId == schemeId
                          && a.PeriodFrom.HasValue && a.PeriodTo.HasValue
                          && a.PeriodFrom.Value.Date <= last && a.PeriodTo.Value.Date >= first
                       join d in Store.Table<dbmlGOILinkCommodityAllocation>() on a.GOIAllocationId equals d.GOIAllocationId
                       orderby a.GOIAllocationId, d.SrNo
                       select new dbmlGOIAllocationDetailView
                       {
                           GOIAllocationId = a.GOIAllocationId,
                           AllocationTypePropertyId = a.AllocationTypePropertyId,
                           SchemeCategoryTypeId = a.SchemeCategoryTypeId,
                           PeriodFrom = a.PeriodFrom,
                           PeriodTo = a.PeriodTo,
                           CommodityId = d.CommodityId,
                           CategoryId = d.CategoryId,
                           UOMId = d.UOMId,
                           AllocationQty = d.MonthlyQty,
                       };
            return new returnGOILinkCommodityAllocation { objdbmlGOIAllocationDetailView = new ObservableCollection<dbmlGOIAllocationDetailView>(rows) };
        }
    }
}
