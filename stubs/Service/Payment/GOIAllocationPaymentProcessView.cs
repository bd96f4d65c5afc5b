// Stand-in for the service's GOI allocation lines open for payment: the monthly commodity allocations of the
// Government of India, built from the stored GOI allocations (dbmlGOIAllocation with its dbmlGOILinkCommodityAllocation
// rows, as the GOI allocation screen saves them), each with the quantity still due for payment (allocated less what
// stored payments pay).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Common.SmartePDSService
{
    /// <summary>A GOI allocation's monthly commodity line, as the payment screen's GOI pop-up picks it.</summary>
    public partial class dbmlGOIAllocationPaymentProcessView
    {
        public int GOIAllocationPaymentProcessViewId { get; set; }
        public int? GOILinkCommodityLinkMonthyAllocationId { get; set; }
        public int? GOIAllocationId { get; set; }
        public string DocumentNo { get; set; }
        public int? AllocationTypeId { get; set; }
        public int? SchemeId { get; set; }
        public int? CommodityId { get; set; }
        public int? CategoryId { get; set; }
        public DateTime? StartDate { get; set; }
        public int? UOMId { get; set; }
        public decimal? AllocationQty { get; set; }
        public decimal? Rate { get; set; }
        /// <summary>What is still to be paid of the line: allocated less what stored payments pay.</summary>
        public decimal? PaymentDueQty { get; set; }
        /// <summary>Ticked in the GOI pop-up: the line is to be paid.</summary>
        public bool ZZSelect { get; set; }
    }

    public partial class returndbmlGOIAllocationPaymentProcessView : ReturnBase
    {
        public ObservableCollection<dbmlGOIAllocationPaymentProcessView> objGOIAllocationPaymentProcessView { get; set; }
    }

    public class GOIAllocationPaymentProcessViewGetByGOIAllocationIdWefDateCompletedEventArgs : CompletedEventArgs<returndbmlGOIAllocationPaymentProcessView>
    {
        public GOIAllocationPaymentProcessViewGetByGOIAllocationIdWefDateCompletedEventArgs(returndbmlGOIAllocationPaymentProcessView result, Exception error) : base(result, error) { }
    }

    public static partial class PDSService
    {
        /// <summary>
        /// The monthly lines of the stored GOI allocations: one per commodity row and month of its allocation's period,
        /// with the row's monthly quantity, the commodity rate in force in that month and the allocation's business
        /// process. A line's id is its commodity row's id times 100 plus the month's place in the period (1 for the
        /// first month): the id that stored payment lines (GoIAllocationDetailId) and indent rows (LinkDetailId) hold.
        /// </summary>
        internal static List<dbmlGOIAllocationPaymentProcessView> GOIAllocationMonthlyLines()
        {
            var lines = new List<dbmlGOIAllocationPaymentProcessView>();
            foreach (var a in Store.Table<dbmlGOIAllocation>().Where(a => a.PeriodFrom.HasValue && a.PeriodTo.HasValue).OrderBy(a => a.GOIAllocationId))
            {
                var first = new DateTime(a.PeriodFrom.Value.Year, a.PeriodFrom.Value.Month, 1);
                foreach (var d in Store.Table<dbmlGOILinkCommodityAllocation>().Where(d => d.GOIAllocationId == a.GOIAllocationId).OrderBy(d => d.SrNo))
                    for (int i = 0; first.AddMonths(i) <= a.PeriodTo.Value.Date; i++)
                    {
                        var month = first.AddMonths(i);
                        int id = d.GOILinkCommodityAllocationId * 100 + i + 1;
                        lines.Add(new dbmlGOIAllocationPaymentProcessView
                        {
                            GOIAllocationPaymentProcessViewId = id,
                            GOILinkCommodityLinkMonthyAllocationId = id,
                            GOIAllocationId = a.GOIAllocationId,
                            DocumentNo = a.DocumentNo.ToString(),
                            BusinessProcessId = a.BusinessProcessId,
                            AllocationTypeId = a.AllocationTypePropertyId,
                            SchemeId = a.SchemeCategoryTypeId,
                            CommodityId = d.CommodityId,
                            CategoryId = d.CategoryId,
                            StartDate = month,
                            UOMId = d.UOMId,
                            AllocationQty = d.MonthlyQty,
                            Rate = GetCommodityRate(d.CommodityId ?? 0, a.SchemeCategoryTypeId ?? 0, d.CategoryId ?? 0, month).objdbmlCommodityRate?.Select(r => r.Rate).FirstOrDefault()
                        });
                    }
            }
            return lines;
        }

        /// <summary>
        /// The allocation lines of an allocation type and scheme that start on or before the reference date, each with
        /// the quantity still due: allocated less what every stored payment pays against the line. Lines fully paid are
        /// left out, except those the given payment pays (so that editing it shows its own lines).
        /// </summary>
        public static returndbmlGOIAllocationPaymentProcessView GOIAllocationPaymentProcessViewGetByAllocationTypeIdRefDate(int allocationTypeId, int schemeId, DateTime refDate, int paymentProcessId)
        {
            var details = Store.Table<dbmlPaymentProcessDetail>();
            var lines = GOIAllocationMonthlyLines()
                .Where(l => l.AllocationTypeId == allocationTypeId && l.SchemeId == schemeId && l.StartDate <= refDate)
                .OrderBy(l => l.StartDate).ThenBy(l => l.GOIAllocationId).ThenBy(l => l.GOIAllocationPaymentProcessViewId)
                .Select(l => new dbmlGOIAllocationPaymentProcessView
                {
                    GOIAllocationPaymentProcessViewId = l.GOIAllocationPaymentProcessViewId,
                    GOILinkCommodityLinkMonthyAllocationId = l.GOILinkCommodityLinkMonthyAllocationId,
                    GOIAllocationId = l.GOIAllocationId,
                    DocumentNo = l.DocumentNo,
                    AllocationTypeId = l.AllocationTypeId,
                    SchemeId = l.SchemeId,
                    CommodityId = l.CommodityId,
                    CategoryId = l.CategoryId,
                    StartDate = l.StartDate,
                    UOMId = l.UOMId,
                    AllocationQty = l.AllocationQty,
                    Rate = l.Rate,
                    PaymentDueQty = (l.AllocationQty ?? 0) - details.Where(d => d.GoIAllocationDetailId == l.GOIAllocationPaymentProcessViewId).Sum(d => d.PaymentQty ?? 0)
                })
                .Where(l => l.PaymentDueQty > 0 || details.Any(d => d.PaymentProcessId == paymentProcessId && paymentProcessId > 0 && d.GoIAllocationDetailId == l.GOIAllocationPaymentProcessViewId));
            return new returndbmlGOIAllocationPaymentProcessView { objGOIAllocationPaymentProcessView = new ObservableCollection<dbmlGOIAllocationPaymentProcessView>(lines) };
        }
    }
}
