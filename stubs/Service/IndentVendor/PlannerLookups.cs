// Stand-in for the service's indent-planner look-ups that the indent to vendor reads: the approved planners on the
// OData feed and a planner's detail view. They read the stand-in's own seeded tables edmxIndentPlanner and
// dbmlIndentPlannerDetailView (the indent planner's own tables are another area's); what a planner line is
// already indented for is computed from the stored indent rows linked to it.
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
        /// <summary>The planner's detail lines with what indents already take of each (linked through business process 1094).</summary>
        public static returndbmlIndentPlannerDetail IndentPlannerDetailViewGetByIndentPlannerId(int? indentPlannerId)
        {
            var rows = Store.Table<dbmlIndentPlannerDetailView>().Where(r => r.IndentPlannerId == indentPlannerId).OrderBy(r => r.IndentPlannerDetailId).ToList();
            foreach (var row in rows)
                row.LinkIndentQty = IndentedQtyOfLink(1094, row.IndentPlannerDetailId);
            return new returndbmlIndentPlannerDetail { objdbmlIndentPlannerDetailView = new ObservableCollection<dbmlIndentPlannerDetailView>(rows) };
        }
    }
}

namespace Common.WCFDataServiceRefrence
{
    using Common.SmartePDSService;

    /// <summary>An indent planner as the feed lists it, with whether its workflow has approved it.</summary>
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
            get { return Store.Table<edmxIndentPlanner>().AsQueryable(); }
        }
    }
}
