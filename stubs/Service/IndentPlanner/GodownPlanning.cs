// Stand-in for the service's godown planning figures that the indent planner reads: the month's requirement per
// godown, commodity, scheme and category, the godowns' stock as on a date and their free space as on a date.
// The database computes these from its transactions; here they come from the stand-in's own seeded tables:
// dbmlGodownRequirement rows per plan month, and dbmlGodownStock rows as a stock register (closing balance of a
// godown's commodity on a date).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Common.SmartePDSService
{
    public partial class dbmlGodownRequirement
    {
        public DateTime? PlanMonth { get; set; }
        public int? GodownId { get; set; }
        public int? CommodityId { get; set; }
        public int? SchemeId { get; set; }
        public int? CategoryId { get; set; }
        public decimal? RequiredQty { get; set; }
        public decimal? StockQty { get; set; }
        public decimal? PendingInwardQty { get; set; }
        public decimal? PendingSupplyQty { get; set; }
    }

    public partial class returndbmlGodownRequirement : ReturnBase
    {
        public ObservableCollection<dbmlGodownRequirement> objdbmlGodownRequirement { get; set; }
    }

    public partial class dbmlGodownStock
    {
        public int GodownId { get; set; }
        public int? CommodityId { get; set; }
        public DateTime? StockDate { get; set; }
        public decimal? Balance { get; set; }
    }

    public partial class returndbmlGodownStock : ReturnBase
    {
        public ObservableCollection<dbmlGodownStock> objdbmlGodownStock { get; set; }
    }

    public static partial class PDSService
    {
        /// <summary>The plan month's requirement rows, each with its godown's stock of the commodity as on the tally date.</summary>
        public static returndbmlGodownRequirement RequiementGetByPlanMonthStockTallyDate(DateTime planMonth, DateTime stockTallyDate)
        {
            var stock = StockAsOnDate(stockTallyDate);
            var rows = Store.Table<dbmlGodownRequirement>()
                .Where(r => r.PlanMonth.HasValue && r.PlanMonth.Value.Year == planMonth.Year && r.PlanMonth.Value.Month == planMonth.Month)
                .Select(r => new dbmlGodownRequirement
                {
                    PlanMonth = r.PlanMonth,
                    GodownId = r.GodownId,
                    CommodityId = r.CommodityId,
                    SchemeId = r.SchemeId,
                    CategoryId = r.CategoryId,
                    RequiredQty = r.RequiredQty,
                    StockQty = stock.Where(s => s.GodownId == r.GodownId && s.CommodityId == r.CommodityId).Sum(s => s.Balance ?? 0),
                    PendingInwardQty = r.PendingInwardQty,
                    PendingSupplyQty = r.PendingSupplyQty,
                });
            return new returndbmlGodownRequirement { objdbmlGodownRequirement = new ObservableCollection<dbmlGodownRequirement>(rows) };
        }

        /// <summary>Each godown's stock (all commodities) as on the date.</summary>
        public static returndbmlGodownStock GetGodownStockAsOnDate(DateTime asOnDate)
        {
            var rows = StockAsOnDate(asOnDate)
                .GroupBy(s => s.GodownId)
                .Select(g => new dbmlGodownStock { GodownId = g.Key, StockDate = asOnDate.Date, Balance = g.Sum(s => s.Balance ?? 0) });
            return new returndbmlGodownStock { objdbmlGodownStock = new ObservableCollection<dbmlGodownStock>(rows) };
        }

        /// <summary>The godown's free space as on the date: its available capacity less its stock (all commodities) on that date.</summary>
        public static decimal AvailableCapacityOfGodownGetByGodownId(int godownId, DateTime asOnDate)
        {
            var godown = Store.Table<dbmlGodown>().FirstOrDefault(g => g.GodownId == godownId);
            decimal capacity = godown == null ? 0 : godown.AvailableCapicity.GetValueOrDefault();
            return capacity - StockAsOnDate(asOnDate).Where(s => s.GodownId == godownId).Sum(s => s.Balance ?? 0);
        }

        /// <summary>The register's latest balance of each godown's commodity on or before the date.</summary>
        private static IEnumerable<dbmlGodownStock> StockAsOnDate(DateTime asOnDate)
        {
            return Store.Table<dbmlGodownStock>()
                .Where(s => s.StockDate.HasValue && s.StockDate.Value.Date <= asOnDate.Date)
                .GroupBy(s => new { s.GodownId, s.CommodityId })
                .Select(g => g.OrderByDescending(s => s.StockDate).First())
                .ToList();
        }
    }
}
