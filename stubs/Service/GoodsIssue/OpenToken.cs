// Stand-in for the service's business-process tokens (the gate tokens of goods issue and goods receipt) and their
// entity set on the OData feed, which DSGoodsIssueGetOpenToken queries.
using System;
using System.Linq;

namespace Common.SmartePDSService
{
    /// <summary>A token issued for a document of a business process; open until it is closed.</summary>
    [System.Data.Services.Common.DataServiceKey("BPTokenId")]
    public partial class dbmlBPToken
    {
        public int BPTokenId { get; set; }
        public int BPId { get; set; }
        public int TokenNo { get; set; }
        public DateTime? TokenDate { get; set; }
        /// <summary>The document the token was issued for (the goods issue or goods receipt id).</summary>
        public int DocId { get; set; }
        public bool IsClosed { get; set; }
    }
}

namespace Common.WCFDataServiceRefrence
{
    public partial class PDSDataContext
    {
        public IQueryable<Common.SmartePDSService.dbmlBPToken> dbmlBPToken
        {
            get { return Common.SmartePDSService.Store.Table<Common.SmartePDSService.dbmlBPToken>().AsQueryable(); }
        }
    }
}
