// Stand-in for the service's indent planner (business process 1094): the planner document (header, detail rows,
// godown and commodity summaries), its answer, its operations and its search view on the OData feed.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Common.SmartePDSService
{
    public partial class dbmlIndentPlanner : NotifyingContract
    {
        public int IndentPlannerId { get { return Get<int>(); } set { Set(value); } }
        public string DocumentNo { get { return Get<string>(); } set { Set(value); } }
        public DateTime DocumentDate { get { return Get<DateTime>(); } set { Set(value); } }
        public string FileNo { get { return Get<string>(); } set { Set(value); } }
        /// <summary>The month planned for: the first day of that month.</summary>
        public DateTime? PlannerMonth { get { return Get<DateTime?>(); } set { Set(value); } }
        public DateTime? StockTallyDate { get { return Get<DateTime?>(); } set { Set(value); } }
        public int? BPId { get { return Get<int?>(); } set { Set(value); } }
        public int OfficeId { get { return Get<int>(); } set { Set(value); } }
        public int CreateId { get { return Get<int>(); } set { Set(value); } }
        public DateTime? CreateDate { get { return Get<DateTime?>(); } set { Set(value); } }
        public int UpdateId { get { return Get<int>(); } set { Set(value); } }
        public DateTime? UpdateDate { get { return Get<DateTime?>(); } set { Set(value); } }
    }

    public partial class dbmlIndentPlannerDetail : NotifyingContract
    {
        public int IndentPlannerDetailId { get { return Get<int>(); } set { Set(value); } }
        public int IndentPlannerId { get { return Get<int>(); } set { Set(value); } }
        public int? SrNo { get { return Get<int?>(); } set { Set(value); } }
        public int? GodownId { get { return Get<int?>(); } set { Set(value); } }
        public int? SchemeId { get { return Get<int?>(); } set { Set(value); } }
        public int? CommodityId { get { return Get<int?>(); } set { Set(value); } }
        public int? CategoryId { get { return Get<int?>(); } set { Set(value); } }
        public int? UOMId { get { return Get<int?>(); } set { Set(value); } }
        public decimal? RequiredQty { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? StockQty { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? PendingInwardQty { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? PendingSupplyQty { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? IndentQty { get { return Get<decimal?>(); } set { Set(value); } }
    }

    public partial class dbmlIndentPlannerGodownSummary : NotifyingContract
    {
        public int Id { get { return Get<int>(); } set { Set(value); } }
        public int IndentPlannerId { get { return Get<int>(); } set { Set(value); } }
        public int? SrNo { get { return Get<int?>(); } set { Set(value); } }
        public int? GodownId { get { return Get<int?>(); } set { Set(value); } }
        public int? UOMId { get { return Get<int?>(); } set { Set(value); } }
        public decimal? Capacity { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? AvailableCapacitySpace { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? StockQty { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? RequiredQty { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? PendingInwardQty { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? PendingSupplyQty { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? IndentQty { get { return Get<decimal?>(); } set { Set(value); } }
        /// <summary>The row's colour: whether the indent fits the godown's available space.</summary>
        public string ZZColor { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class dbmlIndentPlannerCommoditySummary : NotifyingContract
    {
        public int IndentPlannerCommoditySummaryId { get { return Get<int>(); } set { Set(value); } }
        public int IndentPlannerId { get { return Get<int>(); } set { Set(value); } }
        public int? SrNo { get { return Get<int?>(); } set { Set(value); } }
        public int? CommodityCodeId { get { return Get<int?>(); } set { Set(value); } }
        public int? CommodityId { get { return Get<int?>(); } set { Set(value); } }
        public int? SchemeId { get { return Get<int?>(); } set { Set(value); } }
        public int? CategoryId { get { return Get<int?>(); } set { Set(value); } }
        public int? UOMId { get { return Get<int?>(); } set { Set(value); } }
        public decimal? AllocationQty { get { return Get<decimal?>(); } set { Set(value); } }
        public decimal? IndentQty { get { return Get<decimal?>(); } set { Set(value); } }
        /// <summary>The row's colour: whether the indent fits the GOI allocation.</summary>
        public string ZZColor { get { return Get<string>(); } set { Set(value); } }
    }

    public partial class returndbmlIndentPlanner : ReturnBase
    {
        public ObservableCollection<dbmlIndentPlanner> objdbmlIndentPlanner { get; set; }
        public ObservableCollection<dbmlIndentPlannerDetail> objdbmlIndentPlannerDetail { get; set; }
        public ObservableCollection<dbmlIndentPlannerGodownSummary> objdbmlIndentPlannerGodownSummary { get; set; }
        public ObservableCollection<dbmlIndentPlannerCommoditySummary> objdbmlIndentPlannerCommoditySummary { get; set; }
        public dbmlPKTable objdbmlPKTable { get; set; }
        /// <summary>The planner's current workflow rows (GetByIndentPlannerId); on Edit, the edit activity to record.</summary>
        public ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView { get; set; }
    }

    public partial class dbmlWorkFlow
    {
        /// <summary>The step a new document of the business process starts on.</summary>
        public bool? IsPrimary { get; set; }
    }

    public class IndentPlannerGetByIndentPlannerIdCompletedEventArgs : CompletedEventArgs<returndbmlIndentPlanner>
    {
        public IndentPlannerGetByIndentPlannerIdCompletedEventArgs(returndbmlIndentPlanner result, Exception error) : base(result, error) { }
    }

    public static partial class PDSService
    {
        public static returndbmlIndentPlanner IndentPlannerInsert(returndbmlIndentPlanner document)
        {
            var header = document == null || document.objdbmlIndentPlanner == null ? null : document.objdbmlIndentPlanner.FirstOrDefault();
            if (header == null)
                return Answer.Fail<returndbmlIndentPlanner>("No indent planner to save.");
            header.IndentPlannerId = Store.NextId<dbmlIndentPlanner>(r => r.IndentPlannerId);
            header.DocumentNo = header.IndentPlannerId.ToString();
            Store.Save(header, r => r.IndentPlannerId);
            SaveIndentPlannerChildren(header.IndentPlannerId, document);
            // The new planner opens on its business process's first step, held by its creator.
            WorkFlowActivityStartDocument(header.BPId.GetValueOrDefault(), header.IndentPlannerId, document.objdbmlWorkFlowActivityView,
                header.OfficeId, header.CreateId, OpenStatus, AcceptActivity);
            return new returndbmlIndentPlanner { objdbmlPKTable = new dbmlPKTable { PKTableId = header.IndentPlannerId } };
        }


        public static returndbmlIndentPlanner IndentPlannerEdit(returndbmlIndentPlanner document)
        {
            var header = document == null || document.objdbmlIndentPlanner == null ? null : document.objdbmlIndentPlanner.FirstOrDefault();
            if (header == null || !Store.Table<dbmlIndentPlanner>().Any(r => r.IndentPlannerId == header.IndentPlannerId))
                return Answer.Fail<returndbmlIndentPlanner>("Indent planner not found.");
            Store.Save(header, r => r.IndentPlannerId);
            SaveIndentPlannerChildren(header.IndentPlannerId, document);
            // The edit is recorded as the planner's new current workflow row.
            if (document.objdbmlWorkFlowActivityView != null && document.objdbmlWorkFlowActivityView.Count > 0)
                WorkFlowActivityInsert(document.objdbmlWorkFlowActivityView);
            return new returndbmlIndentPlanner { objdbmlPKTable = new dbmlPKTable { PKTableId = header.IndentPlannerId } };
        }

        public static returndbmlStatus IndentPlannerDelete(int indentPlannerId)
        {
            var header = Store.Table<dbmlIndentPlanner>().FirstOrDefault(r => r.IndentPlannerId == indentPlannerId);
            if (header == null)
                return Answer.Fail<returndbmlStatus>("Indent planner not found.");
            Store.Table<dbmlIndentPlanner>().Remove(header);
            RemoveIndentPlannerChildren(indentPlannerId);
            Store.Table<dbmlWorkFlowActivityView>().RemoveAll(a => a.BusinessProcessId == header.BPId.GetValueOrDefault() && a.DocId == indentPlannerId);
            return new returndbmlStatus();
        }

        public static returndbmlIndentPlanner IndentPlannerGetByIndentPlannerId(int indentPlannerId)
        {
            var header = Store.Table<dbmlIndentPlanner>().FirstOrDefault(r => r.IndentPlannerId == indentPlannerId);
            if (header == null)
                return Answer.Fail<returndbmlIndentPlanner>("Indent planner not found.");
            return new returndbmlIndentPlanner
            {
                objdbmlIndentPlanner = new ObservableCollection<dbmlIndentPlanner> { header },
                objdbmlIndentPlannerDetail = new ObservableCollection<dbmlIndentPlannerDetail>(
                    Store.Table<dbmlIndentPlannerDetail>().Where(r => r.IndentPlannerId == indentPlannerId).OrderBy(r => r.SrNo)),
                objdbmlIndentPlannerGodownSummary = new ObservableCollection<dbmlIndentPlannerGodownSummary>(
                    Store.Table<dbmlIndentPlannerGodownSummary>().Where(r => r.IndentPlannerId == indentPlannerId).OrderBy(r => r.SrNo)),
                objdbmlIndentPlannerCommoditySummary = new ObservableCollection<dbmlIndentPlannerCommoditySummary>(
                    Store.Table<dbmlIndentPlannerCommoditySummary>().Where(r => r.IndentPlannerId == indentPlannerId).OrderBy(r => r.SrNo)),
                objdbmlWorkFlowActivityView = WorkFlowActivitiesOfDocument(header.BPId.GetValueOrDefault(), indentPlannerId),
            };
        }

        /// <summary>Replaces the planner's stored child rows with the document's; each row gets its id and the planner's.</summary>
        private static void SaveIndentPlannerChildren(int indentPlannerId, returndbmlIndentPlanner document)
        {
            RemoveIndentPlannerChildren(indentPlannerId);
            foreach (var row in document.objdbmlIndentPlannerDetail ?? new ObservableCollection<dbmlIndentPlannerDetail>())
            {
                row.IndentPlannerId = indentPlannerId;
                row.IndentPlannerDetailId = Store.NextId<dbmlIndentPlannerDetail>(r => r.IndentPlannerDetailId);
                Store.Save(row, r => r.IndentPlannerDetailId);
            }
            foreach (var row in document.objdbmlIndentPlannerGodownSummary ?? new ObservableCollection<dbmlIndentPlannerGodownSummary>())
            {
                row.IndentPlannerId = indentPlannerId;
                row.Id = Store.NextId<dbmlIndentPlannerGodownSummary>(r => r.Id);
                Store.Save(row, r => r.Id);
            }
            foreach (var row in document.objdbmlIndentPlannerCommoditySummary ?? new ObservableCollection<dbmlIndentPlannerCommoditySummary>())
            {
                row.IndentPlannerId = indentPlannerId;
                row.IndentPlannerCommoditySummaryId = Store.NextId<dbmlIndentPlannerCommoditySummary>(r => r.IndentPlannerCommoditySummaryId);
                Store.Save(row, r => r.IndentPlannerCommoditySummaryId);
            }
        }

        private static void RemoveIndentPlannerChildren(int indentPlannerId)
        {
            Store.Table<dbmlIndentPlannerDetail>().RemoveAll(r => r.IndentPlannerId == indentPlannerId);
            Store.Table<dbmlIndentPlannerGodownSummary>().RemoveAll(r => r.IndentPlannerId == indentPlannerId);
            Store.Table<dbmlIndentPlannerCommoditySummary>().RemoveAll(r => r.IndentPlannerId == indentPlannerId);
        }
    }
}

namespace Common.WCFDataServiceRefrence
{
    using Common.SmartePDSService;

    /// <summary>The indent planner search view: one row per stored planner.</summary>
    [System.Data.Services.Common.DataServiceKey("IndentPlannerId")]
    public partial class edmxIndentPlannerView
    {
        public int IndentPlannerId { get; set; }
        public string DocumentNo { get; set; }
        public DateTime DocumentDate { get; set; }
        public string FileNo { get; set; }
        public DateTime? PlannerMonth { get; set; }
        public DateTime? StockTallyDate { get; set; }
        public int? BPId { get; set; }
        public int OfficeId { get; set; }
    }

    public partial class PDSDataContext
    {
        public IQueryable<edmxIndentPlannerView> edmxIndentPlannerView
        {
            get
            {
                return Store.Table<dbmlIndentPlanner>().Select(p => new edmxIndentPlannerView
                {
                    IndentPlannerId = p.IndentPlannerId,
                    DocumentNo = p.DocumentNo,
                    DocumentDate = p.DocumentDate,
                    FileNo = p.FileNo,
                    PlannerMonth = p.PlannerMonth,
                    StockTallyDate = p.StockTallyDate,
                    BPId = p.BPId,
                    OfficeId = p.OfficeId,
                }).ToList().AsQueryable();
            }
        }
    }
}
