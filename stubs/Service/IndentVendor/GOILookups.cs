// Stand-in for the service's GOI allocation look-up that the indent without planner reads: the monthly allocation
// lines (dbmlGOIAllocationPaymentProcessView, built from the stored GOI allocations by GOIAllocationMonthlyLines) of an
// allocation type and scheme for a month, each with its allocation's business process, what stored indents already
// take of it (the indent rows linked to the line) and what is still due to be indented.
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Common.SmartePDSService
{
    public class GOIAllocationPaymentProcessViewForIndentGetBySchemeIdAllocationTypeIdCompletedEventArgs : CompletedEventArgs<returndbmlGOIAllocationPaymentProcessView>
    {
        public GOIAllocationPaymentProcessViewForIndentGetBySchemeIdAllocationTypeIdCompletedEventArgs(returndbmlGOIAllocationPaymentProcessView result, Exception error) : base(result, error) { }
    }

    public static partial class PDSService
    {
        public static returndbmlGOIAllocationPaymentProcessView GOIAllocationPaymentProcessViewForIndentGetBySchemeIdAllocationTypeId(int allocationTypeId, int schemeId, DateTime month)
        {
            var rows = GOIAllocationMonthlyLines()
                .Where(r => r.AllocationTypeId == allocationTypeId && r.SchemeId == schemeId
                         && r.StartDate != null && r.StartDate.Value.Year == month.Year && r.StartDate.Value.Month == month.Month)
                .OrderBy(r => r.GOIAllocationPaymentProcessViewId).ToList();
            foreach (var row in rows)
            {
                row.IndentQty = IndentedQtyOfLink(row.BusinessProcessId, row.GOILinkCommodityLinkMonthyAllocationId);
                row.IndentDueQty = (row.AllocationQty ?? 0) - row.IndentQty;
            }
            return new returndbmlGOIAllocationPaymentProcessView
            {
                objGOIAllocationPaymentProcessView = new ObservableCollection<dbmlGOIAllocationPaymentProcessView>(rows)
            };
        }
    }
}
