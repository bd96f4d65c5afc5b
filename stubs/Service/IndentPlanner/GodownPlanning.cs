// Stand-in for the service's godown planning figures that the indent planner reads: the month's requirement per
// godown, commodity, scheme and category, the godowns' stock as on a date and their free space as on a date.
// The requirement is read from the seeded dbmlGodownRequirement rows per plan month (no screen here records it). The
// rest is computed, in quintals, from the stored documents as on the date: stock is the seeded opening balance
// (dbmlGodownStock: a godown's commodity on a date) plus what the stored goods receipts received into the godown after
// it less what the stored goods issue tokens loaded out of it; pending inward is what the approved release orders
// release that the receipts have not received; pending supply is what the approved issue orders order that the tokens
// have not loaded.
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
        /// <summary>
        /// The plan month's requirement rows, each with its godown's stock of the commodity and the pending inward and
        /// pending supply of its godown, commodity, scheme and category as on the tally date.
        /// </summary>
        public static returndbmlGodownRequirement RequiementGetByPlanMonthStockTallyDate(DateTime planMonth, DateTime stockTallyDate)
        {
            var stock = StockAsOnDate(stockTallyDate);
            var pending = PendingAsOnDate(stockTallyDate);
            Func<dbmlGodownRequirement, dbmlGodownRequirement, bool> same = (p, r) => p.GodownId == r.GodownId && p.CommodityId == r.CommodityId && p.SchemeId == r.SchemeId && p.CategoryId == r.CategoryId;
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
                    PendingInwardQty = pending.Where(p => same(p, r)).Sum(p => p.PendingInwardQty ?? 0),
                    PendingSupplyQty = pending.Where(p => same(p, r)).Sum(p => p.PendingSupplyQty ?? 0),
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

        /// <summary>
        /// Each godown's stock of each commodity as on the date: its latest opening balance on or before the date, plus
        /// what the stored receipts received into the godown after that balance up to the date, less what the stored
        /// tokens loaded out of it in that time.
        /// </summary>
        private static IEnumerable<dbmlGodownStock> StockAsOnDate(DateTime asOnDate)
        {
            var day = asOnDate.Date;
            var moves = (from h in Store.Table<dbmlGoodsReceipt>()
                         join l in Store.Table<dbmlGoodsReceiptIndentWiseView>() on h.GoodsReceiptId equals l.GoodsReceiptId
                         select new dbmlGodownStock { GodownId = h.GodownId, CommodityId = l.CommodityId, StockDate = h.ApplicationDate, Balance = Quintals(l.ReceivedQuantity, l.UOMId) })
                .Concat(from g in Store.Table<dbmlGoodsIssue>()
                        join s in Store.Table<dbmlGoodsIssueLoadingSummary>() on g.GoodsIssueId equals s.GoodsIssueId
                        select new dbmlGodownStock { GodownId = g.GodownId, CommodityId = s.CommodityId, StockDate = g.TokenDate, Balance = -Quintals(s.LoadingQuantity, s.UOMId) })
                .Where(m => m.StockDate.HasValue && m.StockDate.Value.Date <= day).ToList();
            var opening = Store.Table<dbmlGodownStock>()
                .Where(s => s.StockDate.HasValue && s.StockDate.Value.Date <= day)
                .GroupBy(s => new { s.GodownId, s.CommodityId })
                .Select(g => g.OrderByDescending(s => s.StockDate).First())
                .ToList();
            return opening.Select(o => new { o.GodownId, o.CommodityId }).Union(moves.Select(m => new { m.GodownId, m.CommodityId }))
                .Select(k =>
                {
                    var o = opening.FirstOrDefault(s => s.GodownId == k.GodownId && s.CommodityId == k.CommodityId);
                    var after = o == null ? DateTime.MinValue : o.StockDate.Value.Date;
                    return new dbmlGodownStock
                    {
                        GodownId = k.GodownId,
                        CommodityId = k.CommodityId,
                        StockDate = day,
                        Balance = (o == null ? 0 : o.Balance ?? 0)
                            + moves.Where(m => m.GodownId == k.GodownId && m.CommodityId == k.CommodityId && m.StockDate.Value.Date > after).Sum(m => m.Balance ?? 0)
                    };
                })
                .ToList();
        }

        /// <summary>
        /// As on the date, per godown, commodity, scheme and category: what the approved release orders dated up to it
        /// release that the receipts made up to it have not received (pending inward), and what the approved issue
        /// orders dated up to it order that the tokens made up to it have not loaded (pending supply).
        /// </summary>
        private static List<dbmlGodownRequirement> PendingAsOnDate(DateTime asOnDate)
        {
            var day = asOnDate.Date;
            var receipts = Store.Table<dbmlGoodsReceipt>().Where(g => g.ApplicationDate.HasValue && g.ApplicationDate.Value.Date <= day).Select(g => g.GoodsReceiptId).ToList();
            var tokens = Store.Table<dbmlGoodsIssue>().Where(g => g.TokenDate.HasValue && g.TokenDate.Value.Date <= day).Select(g => g.GoodsIssueId).ToList();
            var inward = from h in Store.Table<dbmlReleaseOrder>()
                         where h.DocumentDate.HasValue && h.DocumentDate.Value.Date <= day && IsApprovedDocument(h.BPId, h.ReleaseOrderId)
                         join m in Store.Table<dbmlReleaseOrderMonthlyDetail>() on h.ReleaseOrderId equals m.ReleaseOrderId
                         select new dbmlGodownRequirement
                         {
                             GodownId = m.GodownId, CommodityId = m.CommodityId, SchemeId = m.SchemeId ?? h.SchemeId, CategoryId = m.CategoryId,
                             PendingInwardQty = Math.Max(0, Quintals(m.Quantity, m.UOMId) - Store.Table<dbmlGoodsReceiptIndentWiseView>()
                                 .Where(l => l.IndentId == m.ReleaseOrderMonthlyDetailId && receipts.Contains(l.GoodsReceiptId)).Sum(l => Quintals(l.ReceivedQuantity, l.UOMId)))
                         };
            var supply = from o in Store.Table<dbmlIssueOrderForFPS>()
                         where o.IssueOrderDate.HasValue && o.IssueOrderDate.Value.Date <= day && IsApprovedDocument(o.BPId, o.IssueOrderId)
                         join l in Store.Table<dbmlIssueOrderIndent>() on o.IssueOrderId equals l.IssueOrderId
                         select new dbmlGodownRequirement
                         {
                             GodownId = o.GodownId, CommodityId = l.CommodityId, SchemeId = o.SchemeId, CategoryId = l.CategoryId,
                             PendingSupplyQty = Math.Max(0, Quintals(l.ApprovedQuantity ?? l.IndentQuantity, l.UOMId) - Store.Table<dbmlGoodsIssueCommodityCategoryWise>()
                                 .Where(c => c.IndentId == l.IndentId && tokens.Contains(c.GoodsIssueId)).Sum(c => Quintals(c.LoadingQuantity, c.UOMId)))
                         };
            return inward.Concat(supply).ToList();
        }

        /// <summary>A quantity in quintals, the planner's unit, from its own unit (1 kilogram, 2 quintal, 3 ton).</summary>
        private static decimal Quintals(decimal? quantity, int? uomId)
        {
            decimal value = quantity ?? 0;
            return uomId == 1 ? value / 100 : uomId == 3 ? value * 10 : value;
        }
    }
}
