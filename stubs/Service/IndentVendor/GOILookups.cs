// Stand-in for the service's GOI allocation look-up that the indent without planner reads: the allocation lines of
// an allocation type and scheme for a month, with what is still due to be indented. It reads the stand-in's own
// seeded table dbmlGOIAllocationPaymentProcessView (the GOI allocation's own tables are another area's); the
// quantity already indented is computed from the stored indent rows linked to each line.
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
            var rows = Store.Table<dbmlGOIAllocationPaymentProcessView>()
                .Where(r => r.AllocationTypeId == allocationTypeId && r.SchemeId == schemeId
                         && r.StartDate != null && r.EndDate != null && r.StartDate.Value.Date <= month.Date && r.EndDate.Value.Date >= month.Date)
                .OrderBy(r => r.GOIAllocationPaymentProcessViewId).ToList();
            foreach (var row in rows)
            {
                row.ZZSelect = false;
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
