// Stand-in for the OData feed's GOI allocation view: one row per stored allocation header, for the search.
using System;
using System.Linq;
using Common.SmartePDSService;

namespace Common.WCFDataServiceRefrence
{
    [System.Data.Services.Common.DataServiceKey("GOIAllocationId")]
    public partial class edmxGOIAllocationView
    {
        public int GOIAllocationId { get; set; }
        public int BusinessProcessId { get; set; }
        public int? DocumentNo { get; set; }
        public DateTime? DocumentDate { get; set; }
        public string FileNo { get; set; }
        public int? AllocationTypePropertyId { get; set; }
        public int? SchemeCategoryTypeId { get; set; }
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
                    BusinessProcessId = r.BusinessProcessId,
                    DocumentNo = r.DocumentNo,
                    DocumentDate = r.DocumentDate,
                    FileNo = r.FileNo,
                    AllocationTypePropertyId = r.AllocationTypePropertyId,
                    SchemeCategoryTypeId = r.SchemeCategoryTypeId,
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
