// Stand-in for the service reference's GOI allocation / payment process view: a GOI allocation's monthly commodity
// line as the indent and payment screens pick it (the payment screen adds its own members in its own file).
using System;
using System.Collections.ObjectModel;

namespace Common.SmartePDSService
{
    public partial class dbmlGOIAllocationPaymentProcessView
    {
        public int GOIAllocationPaymentProcessViewId { get; set; }
        /// <summary>The business process of the allocation (1092, 1118, 1223): an indent row links back through it.</summary>
        public int? BusinessProcessId { get; set; }
        public int? GOIAllocationId { get; set; }
        public string DocumentNo { get; set; }
        public int? GOILinkCommodityLinkMonthyAllocationId { get; set; }
        public int? AllocationTypeId { get; set; }
        public int? SchemeId { get; set; }
        /// <summary>The allocation's month: its first and last day.</summary>
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public int? CommodityId { get; set; }
        public int? CategoryId { get; set; }
        public int? GodownId { get; set; }
        public int? UOMId { get; set; }
        public decimal? AllocationQty { get; set; }
        /// <summary>What stored indents already take of the line, and what is left to indent.</summary>
        public decimal? IndentQty { get; set; }
        public decimal? IndentDueQty { get; set; }
        public decimal? Rate { get; set; }
        /// <summary>Ticked in a pick list.</summary>
        public bool ZZSelect { get; set; }
    }

    public partial class returndbmlGOIAllocationPaymentProcessView : ReturnBase
    {
        public ObservableCollection<dbmlGOIAllocationPaymentProcessView> objGOIAllocationPaymentProcessView { get; set; }
    }
}
