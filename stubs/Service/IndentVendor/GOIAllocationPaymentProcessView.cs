// Stand-in for the service reference's GOI allocation / payment process view: the members the indent without
// planner reads of a GOI allocation's monthly commodity line (the line itself is the payment area's contract).
namespace Common.SmartePDSService
{
    public partial class dbmlGOIAllocationPaymentProcessView
    {
        /// <summary>The business process of the line's allocation (1092, 1118, 1223): an indent row links back through it.</summary>
        public int? BusinessProcessId { get; set; }
        public int? GodownId { get; set; }
        /// <summary>What stored indents already take of the line, and what is left to indent.</summary>
        public decimal? IndentQty { get; set; }
        public decimal? IndentDueQty { get; set; }
    }
}
