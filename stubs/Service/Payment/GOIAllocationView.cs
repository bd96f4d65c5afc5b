// Stand-in for the OData feed's GOI allocation list (edmxGOIAllocationView): the Government of India's allocation
// orders of a business process, read by the payment screen and the GOI allocation search.
using System;
using System.Linq;
using Common.SmartePDSService;

namespace Common.WCFDataServiceRefrence
{
    [System.Data.Services.Common.DataServiceKey("GOIAllocationId")]
    public partial class edmxGOIAllocationView
    {
        public int GOIAllocationId { get; set; }
        public int BPId { get; set; }
        public int? DocumentNo { get; set; }
        public DateTime? DocumentDate { get; set; }
        public string FileNo { get; set; }
        public int? AllocationTypeId { get; set; }
        public int? SchemeId { get; set; }
    }
}
