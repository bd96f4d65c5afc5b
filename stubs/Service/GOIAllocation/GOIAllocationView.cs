// Stand-in for the OData feed's GOI allocation view (edmxGOIAllocationView, its key and first members in
// Payment/GOIAllocationView.cs): one row per stored allocation header (dbmlGOIAllocation), with the letter's
// reference and period for the GOI allocation search.
using System;
using System.Linq;
using Common.SmartePDSService;

namespace Common.WCFDataServiceRefrence
{
    public partial class edmxGOIAllocationView
    {
        public string RefLetterNo { get; set; }
        public DateTime? RefDate { get; set; }
        public DateTime? PeriodFrom { get; set; }
        public DateTime? PeriodTo { get; set; }
        public int OfficeId { get; set; }
    }

    public partial class PDSDataContext
    {
        /// <summary>The view is read from the stored allocation headers.</summary>
        public IQueryable<edmxGOIAllocationView> edmxGOIAllocationView
        {
            get
            {
                return Store.Table<dbmlGOIAllocation>().Select(r => new edmxGOIAllocationView
                {
                    GOIAllocationId = r.GOIAllocationId,
                    BPId = r.BusinessProcessId,
                    DocumentNo = r.DocumentNo,
                    DocumentDate = r.DocumentDate,
                    FileNo = r.FileNo,
                    AllocationTypeId = r.AllocationTypePropertyId,
                    SchemeId = r.SchemeCategoryTypeId,
                    RefLetterNo = r.RefLetterNo,
                    RefDate = r.RefDate,
                    PeriodFrom = r.PeriodFrom,
                    PeriodTo = r.PeriodTo,
                    OfficeId = r.OfficeId,
                }).ToList().AsQueryable();
            }
        }
    }
}
