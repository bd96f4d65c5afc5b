// Stand-in for the service's indent-planner look-ups that the indent to vendor reads: the approved planners on the
// OData feed and a planner's detail view. Both are computed from the indent planner screen's stored planners
// (dbmlIndentPlanner and its dbmlIndentPlannerDetail rows): a planner is approved when its current workflow row is an
// Approve on its workflow's last step (IsApprovedDocument); a line's rate is the commodity rate in force in the
// planner's month; what a planner line is already indented for is computed from the stored indent rows linked to it.
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Common.SmartePDSService
{
    public partial class dbmlIndentPlannerDetailView
    {
        public int IndentPlannerDetailId { get; set; }
        public int IndentPlannerId { get; set; }
        public int? GodownId { get; set; }
        public int? SchemeId { get; set; }
        public int? CommodityId { get; set; }
        public int? CategoryId { get; set; }
        public int? UOMId { get; set; }
        public decimal? IndentQty { get; set; }
        /// <summary>What stored indents to vendors already take of the line.</summary>
        public decimal? LinkIndentQty { get; set; }
        public decimal? Rate { get; set; }
    }

    public partial class returndbmlIndentPlannerDetail : ReturnBase
    {
        public ObservableCollection<dbmlIndentPlannerDetailView> objdbmlIndentPlannerDetailView { get; set; }
    }

    public class IndentPlannerDetailViewGetByIndentPlannerIdCompletedEventArgs : CompletedEventArgs<returndbmlIndentPlannerDetail>
    {
        public IndentPlannerDetailViewGetByIndentPlannerIdCompletedEventArgs(returndbmlIndentPlannerDetail result, Exception error) : base(result, error) { }
    }

    public static partial class PDSService
    {
        /// <summary>The planner's detail lines with their rate and what indents already take of each (linked through business process 1094).</summary>
        public static returndbmlIndentPlannerDetail IndentPlannerDetailViewGetByIndentPlannerId(int? indentPlannerId)
        {
            var month = Store.Table<dbmlIndentPlanner>().Where(p => p.IndentPlannerId == indentPlannerId).Select(p => p.PlannerMonth).FirstOrDefault();
            var rows = Store.Table<dbmlIndentPlannerDetail>().Where(r => r.IndentPlannerId == indentPlannerId).OrderBy(r => r.SrNo).Select(d => new dbmlIndentPlannerDetailView
            {
                IndentPlannerDetailId = d.IndentPlannerDetailId, IndentPlannerId = d.IndentPlannerId, GodownId = d.GodownId, SchemeId = d.SchemeId,
                CommodityId = d.CommodityId, CategoryId = d.CategoryId, UOMId = d.UOMId, IndentQty = d.IndentQty,
                LinkIndentQty = IndentedQtyOfLink(1094, d.IndentPlannerDetailId),
                Rate = month == null ? null : GetCommodityRate(d.CommodityId ?? 0, d.SchemeId ?? 0, d.CategoryId ?? 0, month.Value).objdbmlCommodityRate?.Select(r => r.Rate).FirstOrDefault()
            }).ToList();
            return new returndbmlIndentPlannerDetail { objdbmlIndentPlannerDetailView = new ObservableCollection<dbmlIndentPlannerDetailView>(rows) };
        }
    }
}

namespace Common.WCFDataServiceRefrence
{
    using Common.SmartePDSService;

    /// <summary>A stored indent planner as the feed lists it, with whether its workflow has approved it.</summary>
    [System.Data.Services.Common.DataServiceKey("IndentPlannerId")]
    public partial class edmxIndentPlanner
    {
        public int IndentPlannerId { get; set; }
        public string DocumentNo { get; set; }
        public DateTime? DocumentDate { get; set; }
        public string FileNo { get; set; }
        public DateTime? PlannerMonth { get; set; }
        public bool IsApproved { get; set; }
    }

    public partial class PDSDataContext
    {
        public IQueryable<edmxIndentPlanner> edmxIndentPlanner
        {
            get
            {
                return Store.Table<dbmlIndentPlanner>().Select(p => new edmxIndentPlanner
                {
                    IndentPlannerId = p.IndentPlannerId, DocumentNo = p.DocumentNo, DocumentDate = p.DocumentDate, FileNo = p.FileNo, PlannerMonth = p.PlannerMonth,
                    IsApproved = PDSService.IsApprovedDocument(p.BPId.GetValueOrDefault(), p.IndentPlannerId)
                }).ToList().AsQueryable();
            }
        }
    }
}
